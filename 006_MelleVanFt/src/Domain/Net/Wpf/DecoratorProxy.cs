/*
 * Gives any WPF Decorator a single child proxy, which is its decorated Child. When there is no
 * child, it falls back to the FrameworkElement behaviour.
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

namespace MelleVan.Ft.Domain.Net.Wpf {
	/// <summary>
	/// Provides proxy support for Decorator and subclasses.
	/// </summary>
	/// <date>12/21/2006</date>
	/// <category>VP</category>
	/// <category>Verification Points</category>
	/// <category>Associator</category>
	/// <category>Recognition</category>
	[ThreadingModel(ThreadingModel.MAIN_THREAD)]
	public class DecoratorProxy : FrameworkElementProxy {
		public DecoratorProxy(NetTestDomainImplementation domain, IChannel channel, object theTestObject) : base(domain, channel,theTestObject) {
		}

		/// <summary>
		/// Returns a one-element array when Child is set. Subclasses such as BulletDecoratorProxy
		/// reach this method only after finding Child null.
		/// </summary>
		public override ProxyTestObject[] GetChildren() {
			ProxyTestObject[] children = null;
			Decorator theDecorator = (System.Windows.Controls.Decorator)theTestObject;
			if (theDecorator.Child != null) {
				children = new ProxyTestObject[1];
				children[0] = domain.GetProxy(theDecorator.Child, channel);
			}  else {
				children = base.GetChildren();
			}
			return children;
		}
	}
}
