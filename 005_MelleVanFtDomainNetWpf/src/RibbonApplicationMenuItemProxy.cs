/*
 * Proxies a ribbon application menu item on top of RibbonMenuItemProxy, changing only the role it
 * reports and the child lookup by point.
 */
using MelleVan.Ft.Domain;
using MelleVan.Ft.Domain.Net;
using MelleVan.Ft.Domain.Net.Wpf;
using MelleVan.Ft.Util;
using MelleVan.Ft.Vp;
using MelleVan.Ft.Vp.Impl;
using System.Windows.Controls.Ribbon;
using System.Windows.Automation.Peers;
using System.Windows.Controls;

namespace MelleVan.Ft.Domain.Net.Wpf {
	[ThreadingModelAttribute(ThreadingModel.Slave)]
	public class RibbonApplicationMenuItemProxy: RibbonMenuItemProxy {
		
		private RibbonApplicationMenuItem ribbonApplicationMenuItem;
		
        public RibbonApplicationMenuItemProxy(NetTestDomainImplementation domain, IChannel channel, object theTestObject) : 
                base(domain, channel, theTestObject) {
            // A test object of another type leaves the field null instead of throwing.
            if (theTestObject is RibbonApplicationMenuItem) {
                ribbonApplicationMenuItem = (RibbonApplicationMenuItem)theTestObject;
            }
        }
 
 		public override string GetRole() {
            return "RibbonApplicationMenuItem";
        }
		
		/// <summary>
		/// Always null, so no child is reported for any point, whatever the base class would
		/// return.
		/// </summary>
		public override object GetChildAtPoint(MelleVan.Ft.Value.DPoint pt) {
			return null;
		}
        
	}

}
