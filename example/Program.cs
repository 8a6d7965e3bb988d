// Does the host's part: starts the host stand-in's test context, then loads each part's domain
// through that part's own entry.
using System;
using MelleVan.Ft.Sys;

namespace Example
{
	public static class Program
	{
		public static int Main(string[] args)
		{
			TestContext context = TestContext.GetRunningTestContext();
			Console.WriteLine("host test context running: " + (context != null));
			UIADomain.Load(context);
			SiebelDomain.Load();
			SapDomain.Load(context);
			NetDomain.Load(context);
			WpfProxies.Load(context);
			NetPBDomain.Load(context);
			return 0;
		}
	}
}
