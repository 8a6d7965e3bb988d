using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using MelleVan.Ft.Util;
using MelleVan.Ft.Repository;
using MelleVan.Ft.Object.Interfaces;
using MelleVan.Ft.Script;
using MelleVan.Ft.Sys;
using MelleVan.Ft.Sys.Graphical;
using MelleVan.Ft.Vp;
using MelleVan.Ft.Vp.Impl;
using MelleVan.Ft.Domain.Net;
using MelleVan.Ft.Domain.Win;
using Point = System.Drawing.Point;

namespace MelleVan.Ft.Domain.Net.PB
{
	using Object = System.Object;
	/// <summary>
	/// RichEditControlProxy is a class representing a .NET RichEditControl.
	/// RichEditControls are used for simple text entry.
	/// Intended for use on completion of recording.
	/// </summary>
	[ThreadingModelAttribute(ThreadingModel.UI_Thread_Only)]
	public class RichEditControlProxy : ControlProxy
	{	
		public RichEditControlProxy(NetTestDomainImplementation domain, IChannel channel, Object theTestObject) :
			base(domain, channel, theTestObject) {}


		/// <summary>
		/// overridden to make sure an disabled text control gets correctly added to object map
		/// </summary>
		public override bool IsEnabled()
		{
			return ((Control)theTestObject).Enabled;
		}

		/// <summary>
		/// overridden to make sure an disabled text control gets correctly added to object map
		/// </summary>
		public override bool IsShowing()
		{
			return ((Control)theTestObject).Visible;
		}
		//Find the child at this point in system coordinates for Win32Layer window
		public override Object GetChildAtPoint(Point pt)
		{
			Object childControl = null;

			MelleVan.Ft.Sys.Graphical.Point point;
			point.x = pt.X;
			point.y = pt.Y;

			IntPtr cHandle = Win32Layer.WindowFromPoint(point);
			// If the window under the point is the control itself, the result is null. Any other
			// window, such as an inner child, is wrapped as a Win32 object identified by its
			// handle.
			if (cHandle != ((Control)theTestObject).Handle)
				childControl = new Win32DescribedObject(cHandle.ToInt64());

			return childControl;
		}//End GetChildAtPoint

		/// <summary>
		/// Returns true so that the control is always mapped.
		/// </summary>
		public override bool ShouldBeMapped()
		{
			return true;
		}

		public override ProxyTestObject[] GetChildren()
		{
			ProxyTestObject[] children = null;
			// The result is null, not an empty array, when the control has no child windows.
			ArrayList hwnd = Win32Layer.GetChildren(((Control)theTestObject).Handle);
			if (hwnd != null && hwnd.Count > 0)
			{
				children = new ProxyTestObject[hwnd.Count];
				for (int i = 0; i < hwnd.Count; i++)
				{
					children[i] = new Win32DescribedObject(((IntPtr)hwnd[i]).ToInt64());
				}
			}
			return children;
		}
	}
}
