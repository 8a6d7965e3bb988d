// Stand-in for the host test tool: the running test context of this process, which the host
// starts before it loads the domains. It holds the domains (by name), the registered objects,
// the base channel and whether the recorder runs. Delete() drops it all; the next
// GetRunningTestContext() starts afresh.
using System.Collections;
using MelleVan.Ft.Domain;

namespace MelleVan.Ft.Sys
{
	public partial class TestContext
	{
		private static TestContext running;

		private readonly RegisteredObjects registeredObjects = new RegisteredObjects();
		private readonly ArrayList domains = new ArrayList();
		private readonly BaseChannel baseChannel = new BaseChannel();
		private bool recorderRunning;

		public static TestContext GetRunningTestContext()
		{
			lock (typeof(TestContext))
			{
				if (running == null)
					running = new TestContext();
				return running;
			}
		}

		public static void Delete()
		{
			lock (typeof(TestContext))
				running = null;
		}

		public RegisteredObjects GetRegisteredObjects()
		{
			return registeredObjects;
		}

		/// <summary>Adds a domain; it is found by its name (TestDomain.GetName()).</summary>
		public void AddDomainImplementation(TestDomainImplementation domain)
		{
			lock (domains)
				if (!domains.Contains(domain))
					domains.Add(domain);
		}

		/// <summary>The domain named <paramref name="name"/>, or null.</summary>
		public TestDomainImplementation FindDomainImplementation(string name)
		{
			lock (domains)
				foreach (TestDomainImplementation domain in domains)
					if (domain.GetName() == name)
						return domain;
			return null;
		}

		public TestDomainImplementation[] GetDomainImplementations()
		{
			lock (domains)
				return (TestDomainImplementation[])domains.ToArray(typeof(TestDomainImplementation));
		}

		/// <summary>The host's own channel in the running context.</summary>
		public static IChannel GetBaseChannel()
		{
			return GetRunningTestContext().baseChannel;
		}

		/// <summary>True while the recorder records (set by whoever plays the recorder's part).</summary>
		public static bool IsRecorderRunning()
		{
			return GetRunningTestContext().recorderRunning;
		}

		public static void SetRecorderRunning(bool value)
		{
			GetRunningTestContext().recorderRunning = value;
		}
	}
}
