/*
 * Wraps a WPF Menu as a test proxy that runs on the render thread, takes all its behavior from
 * MenuBaseProxy, and keeps a typed reference to the menu.
 */
using System.Windows.Controls;
using System.Windows.Automation.Peers;

using MelleVan.Ft;
using MelleVan.Ft.Domain;
using MelleVan.Ft.Domain.Net;
using MelleVan.Ft.Sys;
using MelleVan.Ft.Vp;
using MelleVan.Ft.Script;
using MelleVan.Ft.Value;
using MelleVan.Ft.Util;

using MelleVan.Ft.Object.Interfaces;

using MelleVan.Ft.Domain.Net.Wpf.Utils;
using MelleVan.Ft.Object.Impl.Wpf;
namespace MelleVan.Ft.Domain.Net.Wpf
{
    [ThreadingModel(ThreadingModel.RenderThread)]
    public class MenuProxy : MenuBaseProxy
    {
        private System.Windows.Controls.Menu myMenuObject;
        public MenuProxy(NetTestDomainImplementation domain, IChannel channel, object theTestObject) : base (domain, channel, theTestObject)
        {
            // If the test object is not a Menu, this cast throws InvalidCastException, so
            // construction fails.
            myMenuObject = (Menu)theTestObject;
        }
	}

}
