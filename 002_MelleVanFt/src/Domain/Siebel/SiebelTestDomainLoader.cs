/*
 * Keeps at most one Siebel domain implementation in the running test context and counts its users.
 * Load creates and registers one only if the context has none, and then turns on the timeout flag,
 * which Find uses to send SetTimeOut once. Each Load adds one to the count; Unload takes one off,
 * and once the count drops below one it clears the flag and tears down the context.
 */
using MelleVan.Ft.Object.Map;
using MelleVan.Ft.Sys;
using MelleVan.Ft.Util;

namespace MelleVan.Ft.Domain.Siebel
{
	/// <summary>
	/// SiebelTestDomainLoader
	/// </summary>
	public class SiebelTestDomainLoader
	{
		public const string SIEBEL_DOMAIN_NAME = "Siebel";

		static TestContext testCtx;
		static int m_refCount = 0;

		static FtDebug debug = new FtDebug("SiebelDomain");
		
		public SiebelTestDomainLoader()
		{
			// Left blank intentially
		}

		public static void Load()
		{
			if(testCtx == null)
				testCtx = TestContext.GetRunningTestContext();

			// Create a new Domain Implementation if it doesnt already exist
			//Siebel Domain Implementation
			TestDomainImplementation testDomainImpl = testCtx.FindDomainImplementation(SIEBEL_DOMAIN_NAME);
		
			if(testDomainImpl == null)	// If the domain Implementation doesnt exist, create one.
			{
				debug.Verbose("Load, REAL Loading siebel domain : RefCount: {0}", m_refCount);
				testCtx.AddDomainImplementation(new SiebelTestDomainImplementation());
				SiebelTestDomainImplementation.SetSiebApplicationTimeOut(true);
			}

			m_refCount++;
			debug.Verbose("Load, Loading siebel domain : RefCount: {0}", m_refCount);
		}


		public static void Unload()
		{
			m_refCount--;
			if(m_refCount < 1 && testCtx != null)
			{
				debug.Verbose("Unload(), REAL Unloading siebel domain : RefCount:{0}", m_refCount);
				SiebelTestDomainImplementation.SetSiebApplicationTimeOut(false);
				// The whole test context is deleted, not just the domain, and testCtx is nulled so
				// the next Load fetches a fresh running context.
				TestContext.Delete();
				testCtx = null;
			}
			debug.Verbose("Unload(), Unloading siebel domain : RefCount:{0}", m_refCount);
		}

	}
}
