using System.Drawing;
using System;
using System.Windows.Automation;
using MelleVan.Ft.Script;
using MelleVan.Ft.Util;
using MelleVan.Ft.Sys;
using MelleVan.Ft.Vp;

namespace MelleVan.Ft.Domain.UIA
{
    using Object = System.Object;
    /// <summary>
    /// Proxy for a UIA image; it is always mapped and uses base behaviour for everything else.
    /// </summary>
    public class ImageProxy : AutomationElementProxy
    {
        public ImageProxy(UIATestDomainImplementation domain, Object theTestObject) :
            base(domain, theTestObject)
        {
            // Kept as an AutomationElement so that later calls can use the UIA API on it directly.
            myTestObject = (AutomationElement)theTestObject;
        }

        public override string GetRole()
        {
            return "Image";
        }

        /**
         * This should be overriden by subclasses to return true
         * for those ProxyTestObjects that should be part of a generated object map
         * by default, eg., only return true for TreeProxy, ButtonProxy etc,,
         * and not for those worker ProxyTestObject like MenuPopupProxy,TreeItemProxy which are meant to
         * be used for handling test actions.
         */
        public override bool ShouldBeMapped()
        {
            return true;
        }

    }
}
