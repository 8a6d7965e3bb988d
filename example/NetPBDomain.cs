// The host's part for part 007: hands the .NET domain (loaded for part 003) the PowerBuilder .NET
// proxy registrations besides the ones it has.
using System;
using System.Collections;
using System.IO;
using MelleVan.Ft.Domain.Net;
using MelleVan.Ft.Sys;

namespace Example
{
	public static class NetPBDomain
	{
		public static void Load(TestContext context)
		{
			NetTestDomainImplementation net = (NetTestDomainImplementation)context.FindDomainImplementation(NetTestDomainImplementation.DOMAIN_NAME);
			ArrayList registrations = new ArrayList(net.GetProxyRegistrations());
			registrations.AddRange(ProxyRegistrations.Read(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "MelleVan.Ft.Domain.Net.PB.proxies.txt")));
			net.RegisterProxies(registrations.GetEnumerator());
			Console.WriteLine("domain " + net.GetName() + " with the PowerBuilder .NET proxies: " + net.GetProxyRegistrations().Count + " proxy registrations");
		}
	}
}
