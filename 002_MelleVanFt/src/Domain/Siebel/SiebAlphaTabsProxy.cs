/*
 * Wraps a Siebel page-tab test object so scripts can query and click it. Enablement comes from the
 * Siebel side, while showing is always reported as true. A recorded Click is rewritten into a
 * PerformAction call. That call submits Click against the wrapped object's ODS, then waits on the
 * top-level application through its Sync, then clears focus, in that order.
 */
using MelleVan.Ft;
using MelleVan.Ft.Vp;
using MelleVan.Ft.Vp.Impl;
using MelleVan.Ft.Sys;
using MelleVan.Ft.Sys.Graphical;
using MelleVan.Ft.Script;
using MelleVan.Ft.Util;

namespace MelleVan.Ft.Domain.Siebel
{
	/// <summary>
	/// Proxy for SiebelTestObject with Role=PageTab.
	/// </summary>
	/// <include file='Applications/Com/ComDomainProxies/comdomainproxies.xml'
	/// path='Members[@name="Ncom"]/*'/>
	///
	public class SiebAlphaTabsProxy : SiebelObjectProxy
	{
        /// <summary>
        /// <include file='Applications/Siebel/Common/SiebelCommon.xml'  
        ///  path='Members[@name="Nconstructor"]/*'/> 
        /// </summary>
        public SiebAlphaTabsProxy(SiebelTestDomainImplementation domain, IChannel channel, object theObject) : base(domain, channel, theObject)
        {
            Log("SiebAlphaTabsProxy created:" + GetObjectClassName());
        }

        /// <summary>
        /// <include file='Applications/Siebel/Common/SiebelCommon.xml'  
        ///  path='Members[@name="NgetTestObjectClassName"]/*'/> 
        /// </summary>
		public override string GetTestObjectClassName()
		{
			return SIEBALPHATABSOBJECT_CLASSNAME;
		}

        /// <summary>
        /// <include file='Applications/DotNet/dnall_doc.xml'  
		/// path='Members[@name="NgetRole"]/*'/>
        /// </summary>
		public override string GetRole()
		{
			return "PageTab";
		}

		/// <summary>
        /// <include file='Applications/HTML/HTMLDomainProxies/htmldomainproxies.xml'
		/// path='Members[@name="NisEnabled"]/*'/>
		/// </summary>
		public override bool IsEnabled()
		{
			// The cast unboxes the property value, so a null or non-bool result throws instead of
			// returning false.
			return (bool)this.GetProperty("IsEnabled");
		}

		/// <summary>
        /// <include file='Applications/HTML/HTMLDomainProxies/htmldomainproxies.xml'
		/// path='Members[@name="NisShowing"]/*'/>
		/// </summary>
		public override bool IsShowing()
		{
			return true;
		}

		/// <summary>
        /// <include file='Applications/Com/ComDomainProxies/comdomainproxies.xml'
		/// path='Members[@name="NgetMethodSpecification"]/*'/>
		/// </summary>
		protected override MethodSpecification GetMethodSpecification(
			string method, object[] args, ScriptCommandFlags flags)
		{
			// Click is recorded as PerformAction so that playback goes through the method below
			// rather than a plain Click; other method names pass through unchanged.
			if (method == "Click")
			{
				method = "PerformAction";
			}
			return base.GetMethodSpecification(method, args, flags);
		}
        /// <summary>
        /// <include file='Applications/Html/HTMLDomainProxies/HTMLDomainProxies.xml'
        /// path='Members[@name="Nclick"]/*'/>
        /// </summary>
	    public void PerformAction()
	    {
	        SiebelWrapperObject aObj = this.theTestObject as SiebelWrapperObject;
	        // Without a SiebelWrapperObject there is no ODS to submit against, so the call is only
	        // logged and nothing is clicked.
	        if (aObj == null) 
	        {
	            Log("SiebTaskLink::Click testObj is null. returning");
	            return;
	        }
	            
	        this.Submit(aObj.ODS, "Click", null);
	        // Sync only runs when the topmost parent is the application proxy; for any other top
	        // parent the click is not waited on before focus is cleared.
	        SiebApplicationProxy siebApp = this.GetTopParent() as SiebApplicationProxy;
	        if (siebApp != null)
	            siebApp.Sync();
	            
	        this.ClearFocus();
	    }
		
        /// <summary>
        /// These four names are what GetPropertyNames reports, shared by every tab proxy.
        /// </summary>
        static private object[] m_properties = new object[]
		{ "ClassName", "RepositoryName", "UIName", "IsEnabled" };

		protected override object[] GetPropertyNames() {
			return m_properties;
		}

	}
}
