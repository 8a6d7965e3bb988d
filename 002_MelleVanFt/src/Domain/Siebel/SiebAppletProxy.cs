using System;
using MelleVan.Ft.Sys;
using MelleVan.Ft.Vp;
using MelleVan.Ft.Vp.Impl;
using MelleVan.Ft.Script;
using MelleVan.Ft.Util;

namespace MelleVan.Ft.Domain.Siebel
{	
	using Object = System.Object;
	/// <summary>
	/// Proxy for SiebelAppletObject TestObject.
	/// </summary>
	/// <include file='Applications/Com/ComDomainProxies/comdomainproxies.xml'
	/// path='Members[@name="Ncom"]/*'/>
	public class SiebAppletProxy : SiebelObjectProxy {
		/// <summary>
		/// TestObject Class designation.
		/// </summary>
        public const string OBJECT_CLASSNAME = "SiebAppletTestObject";

        /// <summary>
        /// <include file='Applications/Siebel/Common/SiebelCommon.xml'  
        ///  path='Members[@name="Nconstructor"]/*'/> 
        /// </summary>
        public SiebAppletProxy(SiebelTestDomainImplementation domain, IChannel channel,  object theObject) :  base(domain, channel, theObject) {
			Log("SiebAppletProxy created:" + this.GetObjectClassName());
		}

		/// <summary>
        /// <include file='Applications/Siebel/Common/SiebelCommon.xml'  
        ///  path='Members[@name="NgetTestObjectClassName"]/*'/> 
		/// </summary>
		public override string GetTestObjectClassName() {
			return OBJECT_CLASSNAME;
		}

		/// <summary>
        /// <include file='Applications/DotNet/dnall_doc.xml'  
		/// path='Members[@name="NgetRole"]/*'/>
		/// </summary>
		public override string GetRole() {
			return "Applet";
		}
		
		/// <summary>
        /// <include file='Applications/HTML/HTMLDomainProxies/htmldomainproxies.xml'
		/// path='Members[@name="NisEnabled"]/*'/>
		/// </summary>
		public override bool IsEnabled() {
			return true;
		}

		/// <summary>
        /// <include file='Applications/HTML/HTMLDomainProxies/htmldomainproxies.xml'
		/// path='Members[@name="NisShowing"]/*'/>
		/// </summary>
		public override bool IsShowing() {
			return true;
		}

		// TestObject specific COM Methods
		/// <summary>
        /// GetActiveControlName returns the repository name of the active
        /// control in current applet.
        /// </summary>
        public string GetActiveControlName()
        {
		    SiebelWrapperObject aObj = this.theTestObject as SiebelWrapperObject;
	        if (aObj == null) 
	        {
	            Log("SiebApplet::GetActiveControlName testObj is null. returning");
	            return null;
	        }
            // A null reply becomes an empty string here, while the null-object case above returns
            // null, so callers can tell the two apart.
            Object returnValue = this.Submit(aObj.ODS, "GetActiveControlName", null);
            if(returnValue == null)
            {
                return String.Empty;
            }
            return (string)returnValue;
		}

		/// <summary>
        /// GetRepositoryNameByIndex Returns the Repository Name from the Given Class
        /// and Located at the given index
        /// </summary>
        /// <param name="ClassName"> Class Name</param>
        /// <param name="Index">Index</param>
        /// <returns>String</returns>
        public string GetRepositoryNameByIndex(string ClassName, int Index)
        {
            SiebelWrapperObject aObj = this.theTestObject as SiebelWrapperObject;
	        if (aObj == null) 
	        {
	            Log("SiebApplet::GetRepositoryNameByIndex testObj is null. returning");
	            return null;
	        }
            // Unlike the application-level version, the index is passed through without any range
            // check against GetClassCount.
            System.Object returnValue = this.Submit(aObj.ODS, "GetRepositoryNameByIndex", ClassName, Index);

            if(returnValue == null)
            {
                return null;
            }
            return (string)returnValue;
        }

        /// <summary>
        /// GetRepositoryName Returns Repository Name with the given ClassName and UIName
        /// </summary>
        /// <param name="ClassName">Class Name</param>
        /// <param name="UIName">UIName of the Control</param>
        /// <returns>String</returns>
        public string GetRepositoryName(string ClassName, string UIName)
        {
            SiebelWrapperObject aObj = this.theTestObject as SiebelWrapperObject;
	        if (aObj == null) 
	        {
	            Log("SiebApplet::GetRepositoryName testObj is null. returning");
	            return null;
	        }
            System.Object returnValue = this.Submit(aObj.ODS, "GetRepositoryName", ClassName, UIName);

            if(returnValue == null)
            {
                return null;
            }
            return (string)returnValue;
        }

        /// <summary>
        /// Determines whether the specified Control Name exists in the current Applet 
        /// or not
        /// </summary>
        /// <param name="ControlName">repository name of the control name</param>
        /// <returns>Boolean</returns>
        public bool IsControlExists(string ControlName)
        {
            SiebelWrapperObject aObj = this.theTestObject as SiebelWrapperObject;
	        if (aObj == null) 
	        {
	            Log("SiebApplet::IsControlExists testObj is null. returning");
	            return false;
	        }
            System.Object returnValue = this.Submit(aObj.ODS, "IsControlExists", ControlName);

            if(returnValue == null)
            {
                // A null reply is treated as "does not exist" rather than as an error.
                return false;
            }
            return (bool)returnValue;
        }

        /// <summary>
        /// Returns the number of controls for the specified Class Name
        /// </summary>
        /// <param name="ClassName">class name</param>
        /// <returns>Integer</returns>
        public int GetClassCount(string ClassName)
        {
            SiebelWrapperObject aObj = this.theTestObject as SiebelWrapperObject;
	        if (aObj == null) 
	        {
	            Log("SiebApplet::GetClassCount testObj is null. returning");
	            // -1 marks both a missing test object and a null reply, so it never means a real
	            // count.
	            return -1;
	        }
            System.Object returnValue = this.Submit(aObj.ODS, "GetClassCount", (object) ClassName);

            if(returnValue == null)
            {
                return -1;
            }
            return (int)returnValue;
        }

        /// <summary>
        /// Sets the active control in a SiebApplet using the repository name
        /// </summary>
        /// <include file='Applications/Siebel/Common/SiebelCommon.xml'  
        ///  path='Members[@name="NSetActiveControlOnSiebApplet"]/*'/> 
        /// <param name="ControlRepName">Control Repository Name</param>
        public void SetActiveControl(string ControlRepName)
        {
            // Clients reporting version 7.7 or earlier reject this call before anything is
            // submitted, even when the test object is missing.
            if (compareVersion(SiebelWrapperObject.GetVersion(), siebel77Version) <= 0)
                throw new SiebelInvalidMethodException(String.Format("SetActiveControl() API is supported only from " +
                        "Siebel 7.8 onwards for SiebApplet Control"));

            SiebelWrapperObject aObj = this.theTestObject as SiebelWrapperObject;
	        if (aObj == null) 
	        {
	            Log("SiebView::GetRepositoryName testObj is null. returning");
	            return;
	        }

            this.Submit(aObj.ODS, "SetActiveControl", ControlRepName);
        }
        
        /// <summary>
        /// RecordCounter and IsPopupApplet are applet-only additions to the common ClassName,
        /// RepositoryName and UIName set.
        /// </summary>
        static private object[] m_properties = new object[]
		{ "ClassName", "RepositoryName", "UIName", "IsPopupApplet",
		  "RecordCounter"};

		protected override object[] GetPropertyNames() {
			return m_properties;
		}
	}
}
