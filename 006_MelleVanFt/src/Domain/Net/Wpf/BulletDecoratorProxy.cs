/*
 * Exposes a WPF BulletDecorator to the test domain as a proxy whose child list holds the bullet
 * first and the decorated child second. Each of them is wrapped through the domain's proxy lookup
 * on this proxy's channel.
 */
using System;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Collections;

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
	/// Provides proxy support of BulletDecorator
	/// </summary>
	/// <date>12/21/2006</date>
	/// <category>VP</category>
	/// <category>Verification Points</category>
	/// <category>Associator</category>
	/// <category>Recognition</category>
	[ThreadingModel(ThreadingModel.MAIN_THREAD)]
	public class BulletDecoratorProxy : DecoratorProxy {
		public BulletDecoratorProxy(NetTestDomainImplementation domain, IChannel channel, object theTestObject) : base(domain, channel, theTestObject) {
		}

		/// <summary>
		/// Builds a list of zero to two proxies: the Bullet first, then the Child, and skips either
		/// one when it is null. When both are null, the call falls to DecoratorProxy.GetChildren.
		/// That method finds Child null too and passes the call on to its own base, so a bare
		/// decorator gets the generic FrameworkElement children.
		/// </summary>
		public override ProxyTestObject[] GetChildren() {
			ProxyTestObject[] children = null;
			ArrayList childList = new ArrayList();
			BulletDecorator theDecorator = (System.Windows.Controls.Primitives.BulletDecorator)theTestObject;
			if (theDecorator.Bullet != null) {
				childList.Add(domain.GetProxy(theDecorator.Bullet, channel));
			} 
			if(theDecorator.Child != null){
				childList.Add(domain.GetProxy(theDecorator.Child, channel));
			}
			// The ArrayList is copied into a typed array only when it holds something, so an empty
			// result never comes back as a zero-length array.
			if (childList.Count > 0) {
				children = new ProxyTestObject[childList.Count];
				childList.CopyTo(children);
			}  else {
				children = base.GetChildren();
			}
			return children;
		}
	}
}
