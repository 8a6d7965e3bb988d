// Loads the UI Automation domain (part 004) as the host does: creates it, hands it the proxy
// registrations shipped beside the part, and adds it to the running test context. UI Automation
// itself does not exist under Mono, so asking the domain for its top-level windows reports that.
using System;
using System.Collections;
using System.IO;
using MelleVan.Ft.Domain.UIA;
using MelleVan.Ft.Sys;

namespace Example
{
	public static class UIADomain
	{
		public static void Load(TestContext context)
		{
			UIATestDomainImplementation domain = new UIATestDomainImplementation();
			ProxyRegistrations.RegisterWith(domain, Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "UIAProxyRegistrations.txt"));
			context.AddDomainImplementation(domain);
			Console.WriteLine("UIA domain loaded: " + context.FindDomainImplementation(UIATestDomainImplementation.NAME).GetName()
				+ ", domain proxy " + domain.GetProxy(domain).GetType().Name);
			try
			{
				int count = 0;
				for (IEnumerator tops = domain.GetTopLevelObjects(); tops.MoveNext(); )
					++count;
				Console.WriteLine("UIA domain: " + count + " top-level windows");
			}
			catch (Exception e) when (e is FileNotFoundException || e is TypeLoadException)
			{
				Console.WriteLine("UIA domain: UI Automation is not available here (" + e.GetType().Name + ")");
			}
		}
	}
}
