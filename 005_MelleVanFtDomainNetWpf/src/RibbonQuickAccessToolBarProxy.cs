/*
 * Proxies a ribbon quick access toolbar as an items control and reports it under the generic
 * ToolBar role.
 */
using System.Windows.Controls.Ribbon;
using MelleVan.Ft.Domain;
using MelleVan.Ft.Domain.Net;
using MelleVan.Ft.Util;

namespace MelleVan.Ft.Domain.Net.Wpf {
    [ThreadingModel(ThreadingModel.Slave)]
    public class RibbonQuickAccessToolBarProxy : ItemsControlProxy {
        private RibbonQuickAccessToolBar qat;
        
        public RibbonQuickAccessToolBarProxy(NetTestDomainImplementation domain, IChannel channel, object theTestObject) : 
                base(domain, channel, theTestObject) {
            // Other object types leave the field null without throwing.
            if (theTestObject is RibbonQuickAccessToolBar) {
                qat = theTestObject as RibbonQuickAccessToolBar;
            }
        }
        
        public override string GetRole() {
            // The role is ToolBar rather than a ribbon-specific name.
            return "ToolBar";
        }
    }
}
