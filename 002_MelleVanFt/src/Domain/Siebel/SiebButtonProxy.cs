/*
 * Wraps a Siebel push-button test object for recording, playback and verification. Recorded Click
 * actions are rewritten to PerformAction, which submits Click in one of two ways: synchronously,
 * followed by an application Sync and a focus clear, or asynchronously with no wait. A registry
 * setting or the mode passed in decides which. Enablement reads as true throughout recording and
 * otherwise comes from the IsEnabled property. For data verification the button offers a single
 * text type built from its UIName.
 */
using System;
using System.Collections;
using System.Xml;
using MelleVan.Ft.Sys;
using MelleVan.Ft.Vp;
using MelleVan.Ft.Vp.Impl;
using MelleVan.Ft.Script;
using MelleVan.Ft.Util;

namespace MelleVan.Ft.Domain.Siebel
{
	using Object = System.Object;
	/// <summary>
	/// Proxy for SiebelObject with Role=Push Button.
	/// </summary>
	/// <include file='Applications/Com/ComDomainProxies/comdomainproxies.xml'
	/// path='Members[@name="Ncom"]/*'/>

	public class SiebButtonProxy : SiebelObjectProxy {
		/// <summary>
		/// TestObject Class designation.
		/// </summary>
        public const string OBJECT_CLASSNAME = "SiebButtonTestObject";

        /// <summary>
        /// <include file='Applications/Siebel/Common/SiebelCommon.xml'  
        ///  path='Members[@name="Nconstructor"]/*'/> 
        /// </summary>
        public SiebButtonProxy(SiebelTestDomainImplementation domain, IChannel channel, object theObject) :  base(domain, channel, theObject) {
			Log("SiebButtonProxy created:" + this.GetObjectClassName());
		}

		/// <summary>
        /// <include file='Applications/Siebel/Common/SiebelCommon.xml'  
        ///  path='Members[@name="NgetTestObjectClassName"]/*'/> 
		/// </summary>
		public override string GetTestObjectClassName() {
			return SiebButtonProxy.OBJECT_CLASSNAME;
		}

		/// <summary>
        /// <include file='Applications/DotNet/dnall_doc.xml'  
		/// path='Members[@name="NgetRole"]/*'/>
		/// </summary>
		public override string GetRole() {
			return "Button";
		}

        /// <summary>
        /// <include file='Applications/HTML/HTMLDomainProxies/htmldomainproxies.xml'
		/// path='Members[@name="NisEnabled"]/*'/>
		/// </summary>
		public override bool IsEnabled() 
		{
            if (SiebelInfoProviderHelper.GetSiebelCASInfoProvider().IsRecording())
            { //Always returns TRUE while recording regardless of IsEnabled is "Y" or "N".
                return true;
            }
            else
            {
                // Outside recording the cast unboxes the property, so a null or non-bool value
                // throws.
                return (bool) GetProperty("IsEnabled");
            }

		}

		/// <summary>
        /// <include file='Applications/HTML/HTMLDomainProxies/htmldomainproxies.xml'
		/// path='Members[@name="NisShowing"]/*'/>
		/// </summary>
		public override bool IsShowing() {
			return true;
		}

		/// <summary>
        /// <include file='Applications/Com/ComDomainProxies/comdomainproxies.xml'
		/// path='Members[@name="NgetMethodSpecification"]/*'/>
		/// </summary>
		protected override MethodSpecification GetMethodSpecification(
			string method, object[] args, ScriptCommandFlags flags) {
			// Mapping Click to PerformAction makes playback use the registry-aware path below
			// instead of a direct click.
			if (method == "Click") {
				method = "PerformAction";
			}
			return base.GetMethodSpecification(method, args, flags);
		}
        /// <summary>
        /// <include file='Applications/Html/HTMLDomainProxies/HTMLDomainProxies.xml'
        /// path='Members[@name="Nclick"]/*'/>
        /// </summary>
	    public void PerformAction(string mode) {
            Log("SiebButton::PerformActionAsync->Start");
            // Only the exact, case-sensitive string "sync" falls back to the blocking overload;
            // any other mode submits asynchronously, and a null mode throws on this call.
            if (mode.Equals("sync"))
            {
                Log("SiebButton::PerformActionAsync Call to go sync... fall back to default");
                this.PerformAction();
                return;
            }
	        SiebelWrapperObject aObj = this.theTestObject as SiebelWrapperObject;
	        if (aObj == null) 
	        {
	            Log("SiebButton::Click testObj is null. returning");
	            return;
	        }

            Log("SiebButton::PerformActionAsync->SubmitAsync");
            // The async path does not Sync the application or clear focus, so the script continues
            // before the click's effects are known.
            this.SubmitAsync(aObj.ODS, "Click", null);
            Log("SiebButton::PerformActionAsync->End");
	    }

        /// <summary>
        /// One debug channel shared by all button proxies, used for verbose tracing of which submit
        /// path was taken.
        /// </summary>
        private static FtDebug debug = new FtDebug("SiebButtonProxy");

        /// <summary>
        /// <include file='Applications/Html/HTMLDomainProxies/HTMLDomainProxies.xml'
        /// path='Members[@name="Nclick"]/*'/>
        /// </summary>
        public void PerformAction() {
            Log("SiebButton::PerformAction->Start");
	        SiebelWrapperObject aObj = this.theTestObject as SiebelWrapperObject;
	        if (aObj == null) 
	        {
	            Log("SiebButton::Click testObj is null. returning");
	            return;
	        }

            Log("SiebButton::PerformAction->Submit( testObj.ODS, Click, null )");
            string regValue = @"HKEY_LOCAL_MACHINE\SOFTWARE\Rational Software\MelleVan\8\Custom\EnableSiebelSubmitAsync";
            string registryEnebleAsyncSubmit = null;
            try
            {
                registryEnebleAsyncSubmit = MelleVan.Ft.Sys.OperatingSystem.GetRegistryValue(regValue);
            }
            catch(MelleVan.Ft.NoSuchRegistryKeyException)
            {
                registryEnebleAsyncSubmit = null;
            }
                
            // Async submission needs the value to be exactly "1"; a missing key, a null value or
            // any other text such as "true" keeps the synchronous path.
            if((null != registryEnebleAsyncSubmit) && (registryEnebleAsyncSubmit.CompareTo("1") == 0))
            {
                debug.Verbose("SiebButton::Click  registryEnebleAsyncSubmit = TRUE");
                this.SubmitAsync(aObj.ODS, "Click", null);
            }
            else
            {
                // The synchronous path waits for the click, then asks the top-level application
                // proxy, when it is one, to Sync, and only then clears focus.
                this.Submit(aObj.ODS, "Click", null);
                SiebApplicationProxy siebApp = this.GetTopParent() as SiebApplicationProxy;
                if (siebApp != null)
                    siebApp.Sync();
                this.ClearFocus();
            }
            
            Log("SiebButton::PerformAction->End");
	    }

#region Interface to be implemented by Datatyped proxies

		public override Hashtable GetTestDataTypes() 
		{
			// Exactly one verification data type is offered, keyed by the text constant with its
			// localized description.
			Hashtable dataTypes = new HashtableEx();
			dataTypes.Add(TESTDATA_TEXT, TESTDATA_TEXT_DESCRIPTION);
			return dataTypes;
		}

		protected readonly String TESTDATA_TEXT_DESCRIPTION = 
			Message.Fmt("siebel.button.datavp_text");
		protected const String TESTDATA_TEXT = "text";

		public override ITestData GetTestData(String testDataType) 
		{
			ITestData vp = null;
			switch (testDataType)
			{

				case TESTDATA_TEXT : 
					// The button text is its UIName property; ToString is called on it directly,
					// so a null UIName throws rather than yielding empty text.
					Object text = GetProperty("UIName");
					vp = new TestDataText(text.ToString());
					break;
				default :
					// Any type other than text is left to the base proxy.
					vp = base.GetTestData(testDataType);
					break;
			}
			return vp;
		}// GetTestData
#endregion

		/// <summary>
		/// Decides from an ODS XML string whether a click targets a delete-record button: it walks
		/// down through LastChild from the document's last node to the deepest element and checks
		/// its repository-name attribute.
		/// </summary>
		private bool NeedsAsync(string ods) {
			
			if (ods == null ) return false;

			try 
			{

				XmlDocument doc = new XmlDocument();
				doc.LoadXml(ods);
				XmlElement docElement = doc.LastChild as XmlElement;
				// Descent stops at the first element with no children; if a last child is not an
				// element, the cast yields null, and the resulting exception is caught and logged,
				// giving false.
				while (docElement.HasChildNodes)
				{
					docElement = docElement.LastChild as XmlElement;
				}

				// String.Compare here is case-sensitive, so only the exact name "DeleteRecord"
				// returns true.
				if (String.Compare( docElement.GetAttribute(REPOSITORY_NAME),"DeleteRecord" ) == 0 ) 
				{
					return true;
				}
			} catch (Exception e ) 
			{
				Log ("SiebButton::NeedsAsync() - Exception caught : "+e.ToString());
			}
			return false;
		}
		
		
		/// <summary>
		/// The four properties reported by GetPropertyNames for every button proxy.
		/// </summary>
		static private object[] m_properties = new object[]
		{ "ClassName", "RepositoryName", "UIName", "IsEnabled" };

		protected override object[] GetPropertyNames() {
			return m_properties;
		}

	}
}
