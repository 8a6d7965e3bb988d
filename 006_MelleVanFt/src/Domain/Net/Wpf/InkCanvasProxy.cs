/*
 * Treats a WPF InkCanvas as a panel. Its children are the canvas's UIElement children, in
 * collection order, each wrapped as a proxy on this proxy's channel.
 */
using System;
using System.Collections;
using System.Windows;
using System.Windows.Controls;

using MelleVan.Ft.Domain;
using MelleVan.Ft.Sys;
using MelleVan.Ft.Script;
using MelleVan.Ft.Util;
using MelleVan.Ft.Value;
using MelleVan.Ft.Value.Configure;
using MelleVan.Ft.Value.Configure.Impl;
using MelleVan.Ft.Value.TestData;
using MelleVan.Ft.Value.TestData.Impl;
using MelleVan.Ft.Value.Translate;
using MelleVan.Ft.Vp;
using MelleVan.Ft.Vp.Impl;
using MelleVan.Rpttest.ss.dlldom;
using MelleVan.Ft.Wscript;
using MelleVan.Ft.Value.Translate.DomainSpecific;

using MelleVan.Ft.Log;
using MelleVan.Ft.Services;
using MelleVan.Ft.Domain.Net.Wpf;
using MelleVan.Ft.Associator.Wpf;

namespace MelleVan.Ft.Domain.Net.Wpf
{
    /// <summary>
    /// Provides proxy support for InkCanvas and subclasses.
    /// </summary>
    /// <date>12/21/2006</date>
    /// <category>VP</category>
    /// <category>Verification Points</category>
    /// <category>Associator</category>
    /// <category>Recognition</category>
    [ThreadingModel(ThreadingModel.MAIN_THREAD)]
    public class InkCanvasProxy : FrameworkElementProxy {
        public InkCanvasProxy(NetTestDomainImplementation domain, IChannel channel, object theTestObject) : base(domain, channel, theTestObject) {
        }

        /// <summary>
        /// Reports the fixed role "Panel" whatever the canvas holds.
        /// </summary>
        public override string GetRole() {
            return "Panel";
        }

        /// <summary>
        /// An empty canvas returns null. This override never defers to the base children, unlike
        /// the other proxies here.
        /// </summary>
        public override ProxyTestObject[] GetChildren() {
            InkCanvas theControl = (System.Windows.Controls.InkCanvas)theTestObject;
            ProxyTestObject[] willReturn = null;
            ArrayList children = new ArrayList();
            for(int i = 0; i < theControl.Children.Count; i++){
                UIElement uiElement = theControl.Children[i];
                children.Add(domain.GetProxy(uiElement, channel));
            }
            if(children.Count > 0){
                willReturn = new ProxyTestObject[children.Count];
                children.CopyTo(willReturn);
            }
            return willReturn;
        }
    }
}
