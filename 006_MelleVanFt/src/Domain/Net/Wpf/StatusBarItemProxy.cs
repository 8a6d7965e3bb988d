/*
 * Proxy for WPF StatusBarItems. It keeps every content-control behaviour, including text, content
 * test data and subitems, but reports through ShouldBeMapped that these items are not to be
 * mapped.
 */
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
    /// Provides proxy support for StatusBarItem and subclasses.
    /// </summary>
    /// <date>12/21/2006</date>
    /// <category>VP</category>
    /// <category>Verification Points</category>
    /// <category>Associator</category>
    /// <category>Recognition</category>
    [ThreadingModel(ThreadingModel.MAIN_THREAD)]
    public class StatusBarItemProxy : ContentControlProxy {

        public StatusBarItemProxy(NetTestDomainImplementation domain, IChannel channel, object theTestObject) : base(domain, channel, theTestObject) {
        }

        /// <summary>
        /// Fixed answer that holds for every status bar item, whatever its content.
        /// </summary>
        public override bool ShouldBeMapped() {
            return false;
        }
    }
}
