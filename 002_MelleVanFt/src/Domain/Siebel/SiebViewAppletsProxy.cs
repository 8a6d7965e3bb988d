using System;
using MelleVan.Ft;
using MelleVan.Ft.Script;
using MelleVan.Ft.Sys;
using MelleVan.Ft.Vp;

namespace MelleVan.Ft.Domain.Siebel {

	/// <summary>
	/// Remarks: IsEnabled and IsShowing return static 
	///          values so they will work with Test Datapool wizard 
	/// </summary>
	public class SiebViewAppletsProxy : SiebelObjectProxy {
		public SiebViewAppletsProxy(SiebelTestDomainImplementation domain, IChannel channel, object theObject) :
			base(domain, channel, theObject) {
			this.Log("SiebViewAppletsProxy created:"+this.GetObjectClassName());
		}
		#region naive patterns

        //if the properties start with "IS...." always make sure it is a "boolean" return type
        //"Enabled" returns the object's Enabled state
        //"Showing" returns its visible or needs to be scrolled into view
		public override string GetTestObjectClassName() {
			return  SIEBVIEWAPPLETSOBJECT_CLASSNAME;
		}

		/// <summary>
		/// Gets the role name to use in script generation
		/// </summary>
		/// <returns></returns>
		public override string GetRole() {
			return "Applet";
		}

		//----------------------------- IPropertiesTestObject -------------------
        ///<summary>
        ///Is the Object Enabled for events.
        ///</summary>
		public override bool IsEnabled() {
			return true;
		}
		
		//----------------------------- IPropertiesTestObject -------------------
        ///<summary>
        ///Object visible on screen (or showing).
        ///</summary>
		public override bool IsShowing() {
			return true;
		}
		
		//returns drivable command for the Object
		public override MethodSpecification GetDataDrivableCommand() {
			// The active applet becomes the datapool value and "" stands in for null, so the
			// recorded Select always has an argument.
			string activeApplet = GetProperty("ActiveApplet") as string;
			if(activeApplet == null) {
				activeApplet = "";
			}
            return MethodSpecification.ProxyMethod(this, "Select", new object[]{MethodSpecification.DatapoolRef(activeApplet)});
		}
		
		#endregion
		
		#region public methods
		public void Select(string AppletName) {
			SiebelWrapperObject wrapped = theTestObject as SiebelWrapperObject;

			if(wrapped == null) {
				this.Log("SiebViewApplets::Select testObj is null. returning");
				return ;
			}

			// Checked first so that an unknown name raises SiebelItemNotFoundException instead of
			// sending Select.
			if(!this.IsExists(AppletName) ) {
				throw new SiebelItemNotFoundException(
					string.Format("SiebViewApplet.Select(\"{0}\"), Applet item \"{0}\" is not valid", AppletName));
			}
			Submit(wrapped.ODS, "Select",
				   new object[]{AppletName});			
		}

		//This is more like Has the given applet been finished loading
		//since it is contained in the containe 
		public bool IsExists(string AppletName) {
			SiebelWrapperObject wrapped = theTestObject as SiebelWrapperObject;

			if(wrapped == null) {
				this.Log("SiebViewApplets::IsExists testObj is null. returning");
				return false;
			}
			object ret = null;			
			ret = Submit(wrapped.ODS, "IsExists",
						 new object[]{AppletName});
			// A null reply is taken as not loaded and gives false.
			if(ret == null) {
				return false;
			}
			return (bool) ret;
		}

		public string GetRepositoryName(string AppletUIName) {
			SiebelWrapperObject wrapped = theTestObject as SiebelWrapperObject;

			if(wrapped == null) {
				this.Log("SiebViewApplets::GetRepositoryName testObj is null. returning");
				return null;
			}

			// Unlike GetUIName, this does not check existence first; an unknown name comes back as
			// whatever the reply holds, or null.
			object ret = null;			
			ret = Submit(wrapped.ODS, "GetRepositoryName",
						 new object[]{AppletUIName});
			if(ret == null) {
				return null;
			}
			return (string) ret;
		}

		public string GetUIName(string AppletRepName) {
			SiebelWrapperObject wrapped = theTestObject as SiebelWrapperObject;

			if(wrapped == null) {
				this.Log("SiebViewApplets::GetUIName testObj is null. returning");
				return null;
			}

			if(!this.IsExists(AppletRepName) ) {
				throw new SiebelItemNotFoundException(
					string.Format("SiebViewApplet.GetUIName(\"{0}\"), Applet item \"{0}\" is not valid", AppletRepName));
			}
			object ret = null;			
			ret = Submit(wrapped.ODS, "GetUIName",
						 new object[]{AppletRepName});
			if(ret == null) {
				return null;
			}
			return (string) ret;
		}

		public string GetRepositoryNameByIndex(int AppletIndex) {
			SiebelWrapperObject wrapped = theTestObject as SiebelWrapperObject;

			if(wrapped == null) {
				this.Log("SiebViewApplets::GetRepositoryNameByIndex testObj is null. returning");
				return null;
			}
			// Count is read again on each call, so the valid range is 0..Count-1 at that moment;
			// Count 0 rejects every index.
			int maxIndex = System.Convert.ToInt32(GetProperty("Count"));
			if( (AppletIndex < 0 ) ||
				(AppletIndex >= maxIndex) ) {
				throw new SiebelItemNotFoundException(
					string.Format("SiebViewApplet.GetRepositoryNameByIndex({0}), Index {0} is not valid; Valid range is [0..{1}];", 
					AppletIndex, maxIndex-1));
			}
			object ret = null;			
			ret = Submit(wrapped.ODS, "GetRepositoryNameByIndex",
						 new object[]{AppletIndex});
			if(ret == null) {
				return null;
			}
			return (string) ret;
		}
		#endregion	

		#region Overriden methods

		/// <summary>
		/// Array of proerty names for this object
		/// </summary>
		/// <returns></returns>
		protected override object[] GetPropertyNames() {
			return m_properties;
		}
		#endregion
		static object[] m_properties =
	                new object[] {"ClassName",
	                              "RepositoryName",
	                              "UIName",
	                              "Count",
	                              "ActiveApplet"};
	}
}
