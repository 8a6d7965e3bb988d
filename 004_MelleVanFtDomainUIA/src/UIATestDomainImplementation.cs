using System;
using System.Collections;
using System.Windows.Automation;
using MelleVan.Ft.Util;

namespace MelleVan.Ft.Domain.UIA
{
	using Object = System.Object;
	/// <summary>
	/// The UI Automation test domain. The host hands it the proxy registrations (control type
	/// programmatic name, e.g. "ControlType.Button", to proxy class), and asks it for the proxies of
	/// the desktop's top-level elements and of any AutomationElement. Every proxy is built with
	/// this domain and its element.
	/// </summary>
	public class UIATestDomainImplementation : TestDomainImplementation
	{
		/// <summary>
		/// Name of the domain; recognition attributes are looked up under it.
		/// </summary>
		public const string NAME = "UIA";

		private static FtDebug debug = new FtDebug("UIATestDomain");

		private UIAProxyMap proxyMap = null;

		public UIATestDomainImplementation() : base(NAME)
		{
			debug.Debug("UIA Domain created");
		}

		public override string GetImplementationName()
		{
			return GetName();
		}

		/// <summary>
		/// Replaces any earlier map; GetProxy depends on it being set.
		/// </summary>
		public override void RegisterProxies(IEnumerator proxies)
		{
			proxyMap = new UIAProxyMap(proxies);
		}

		/// <summary>
		/// The proxy of an AutomationElement (the registered one, else one of the class mapped to
		/// its control type, else the generic AutomationElementProxy). The domain itself gives the
		/// domain proxy; any other object gives null.
		/// </summary>
		public override ProxyTestObject GetProxy(Object theObject)
		{
			if (theObject == null)
				return null;
			if (theObject == this)
				return GetDomainProxy();
			return proxyMap.GetProxy(this, theObject);
		}

		/// <summary>
		/// The proxies of the desktop's children in the control view: the top-level windows.
		/// </summary>
		public override IEnumerator GetTopLevelObjects()
		{
			ArrayList result = new ArrayList();
			ArrayList tops = UIAHelper.GetChildren(AutomationElement.RootElement);
			for (int i = 0; i < tops.Count; i++)
			{
				ProxyTestObject proxy = GetProxy(tops[i]);
				if (proxy != null)
					result.Add(proxy);
			}
			if (FtDebug.DEBUG) debug.Debug("GetTopLevelObjects : " + result.Count);
			return result.GetEnumerator();
		}

		public override DomainProxy GetDomainProxy()
		{
			return new UIADomainProxy(this);
		}
	}
}
