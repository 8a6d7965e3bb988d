using System;
using System.Drawing;
using Interop.SAPScripting;

using MelleVan.Ft.Sys.Graphical;

namespace MelleVan.Ft.Domain.SAP
{
    using Point = System.Drawing.Point;
    using Object = System.Object;
    /// <summary>
    /// The dialog shell's title, its owner (the frame window it belongs to) and its own native
    /// window.
    /// </summary>
    public partial class SAPGuiDialogShellProxy
    {
        /// <summary>
        /// Title is read from the SAP dialog shell by name; null when it has none.
        /// </summary>
        public override Object GetProperty(string propertyName)
        {
            if (propertyName == PROPERTY_TITLE)
            {
                return ConvertProperty(Submit(PROPERTY_TITLE, "getproperty", null));
            }
            return base.GetProperty(propertyName);
        }

        /// <summary>
        /// The frame window that the dialog shell belongs to: its nearest frame window ancestor,
        /// or null.
        /// </summary>
        public override ProxyTestObject GetOwner()
        {
            ProxyTestObject owner = GetParent();
            while (owner != null && !(owner is SAPGuiFrameWindowProxy))
            {
                owner = owner.GetParent();
            }
            return owner;
        }

        /// <summary>
        /// The native window of the dialog: the top-level window at the dialog's centre, when its
        /// owner is the owning frame's window and its caption is the dialog's title (as
        /// SAPTestDomainImplementation.GetTopLevelObject matches them). Null when no such window
        /// is there.
        /// </summary>
        protected TopLevelWindow GetWindow()
        {
            Window window = new Window(GetScreenPoint(GetScreenPoint()));
            for (Window parent = window.GetParentWindow(); parent != null; parent = parent.GetParentWindow())
            {
                window = parent;
            }
            SAPGuiFrameWindowProxy owner = GetOwner() as SAPGuiFrameWindowProxy;
            Window ownerWindow = window.GetOwnerWindow();
            if (window.GetHandle() == 0 || owner == null || ownerWindow == null
                || !new IntPtr(ownerWindow.GetHandle()).ToInt32().Equals(owner.GetProperty("Handle")))
            {
                return null;
            }
            String title = GetProperty(PROPERTY_TITLE) as String;
            String caption = window.GetWindowCaption();
            if ((title == null || title.Length == 0) ? caption != null && caption.Length > 0 : !title.Equals(caption))
            {
                return null;
            }
            return new TopLevelWindow(window.GetHandle());
        }
    }
}
