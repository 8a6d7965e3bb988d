// Does the host's part: starts the host stand-in's test context, then loads each part's domain
// through that part's own entry.
using System;
using System.IO;
using MelleVan.Ft.Domain.Net;
using MelleVan.Ft.Sys;

namespace Example
{
	public static class Program
	{
		public static int Main(string[] args)
		{
			TestContext context = TestContext.GetRunningTestContext();
			Console.WriteLine("host test context running: " + (context != null));

			// 003: the .NET (Windows Forms) domain, with the part's proxy registrations.
			NetTestDomainImplementation net = new NetTestDomainImplementation();
			ProxyRegistrations.RegisterWith(net, Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "MelleVan.Ft.Domain.Net.proxies.txt"));
			context.AddDomainImplementation(net);
			Console.WriteLine("domain " + net.GetName() + ": " + net.GetProxyRegistrations().Count + " proxy registrations");
			return 0;
		}
	}
}
