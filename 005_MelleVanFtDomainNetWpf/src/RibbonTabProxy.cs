/*
 * Proxies a WPF RibbonTab as a headered items control, changing only the role it reports.
 */
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls.Ribbon;
using MelleVan.Ft.Domain;
using MelleVan.Ft.Domain.Net;
using MelleVan.Ft.Util;
using MelleVan.Ft.Vp;



namespace MelleVan.Ft.Domain.Net.Wpf {
	[ThreadingModel(ThreadingModel.Slave)]
	public class RibbonTabProxy : HeaderedItemsControlProxy {
		
        private RibbonTab ribbonTab;
        
        public RibbonTabProxy(NetTestDomainImplementation domain, IChannel channel, object theTestObject) : 
                base(domain, channel, theTestObject) {
            // The field is set only for a RibbonTab; other types leave it null.
            if (theTestObject is RibbonTab) {
                ribbonTab = theTestObject as RibbonTab;
            }
        }
        
        public override string GetRole() {
            // Fixed role string, independent of the tab's header.
            return "RibbonTab";
        }
    }
}
