// Stand-in for the host test tool: the running test context of this process, which the host
// starts before it loads the domains.
namespace MelleVan.Ft.Sys
{
	public class TestContext
	{
		private static TestContext running;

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
	}
}
