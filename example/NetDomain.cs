// The host's part for part 003: loads the .NET (Windows Forms) domain with the part's proxy
// registrations.
using System;
using System.IO;
using MelleVan.Ft.Domain.Net;
using MelleVan.Ft.Sys;

namespace Example
{
	public static class NetDomain
	{
		public static void Load(TestContext context)
		{
			NetTestDomainImplementation net = new NetTestDomainImplementation();
			ProxyRegistrations.RegisterWith(net, Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "MelleVan.Ft.Domain.Net.proxies.txt"));
			context.AddDomainImplementation(net);
			Console.WriteLine("domain " + net.GetName() + ": " + net.GetProxyRegistrations().Count + " proxy registrations");
		}
	}
}
