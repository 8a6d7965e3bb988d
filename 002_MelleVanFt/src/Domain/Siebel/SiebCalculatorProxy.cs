using System;
using MelleVan.Ft.Sys;
using MelleVan.Ft.Vp;
using MelleVan.Ft.Vp.Impl;
using MelleVan.Ft.Script;
using MelleVan.Ft.Util;

namespace MelleVan.Ft.Domain.Siebel
{
	/// <summary>
	/// Proxy for SiebelTestObject representing a calculator control.
	/// </summary>
	/// <include file='Applications/Com/ComDomainProxies/comdomainproxies.xml'
	/// path='Members[@name="Ncom"]/*'/>
	public class SiebCalculatorProxy : SiebelObjectProxy {
		/// <summary>
        /// <include file='Applications/Siebel/Common/SiebelCommon.xml'  
        ///  path='Members[@name="Nconstructor"]/*'/> 
		/// </summary>
        public SiebCalculatorProxy(SiebelTestDomainImplementation domain, IChannel channel, object theObject) : base(domain, channel, theObject)
        {
			Log("SiebCalculatorProxy created:"+this.GetObjectClassName());
		}

		/// <summary>
        /// <include file='Applications/Siebel/Common/SiebelCommon.xml'  
        ///  path='Members[@name="NgetTestObjectClassName"]/*'/> 
		/// </summary>
		public override string GetTestObjectClassName() {
			return SIEBCALCULATOROBJECT_CLASSNAME;
		}

		/// <summary>
        /// <include file='Applications/HTML/HTMLDomainProxies/htmldomainproxies.xml'
		/// path='Members[@name="NisEnabled"]/*'/>
		/// </summary>
		public override bool IsEnabled() {
			return (bool) GetProperty("IsEnabled");
		}

		/// <summary>
        /// <include file='Applications/HTML/HTMLDomainProxies/htmldomainproxies.xml'
		/// path='Members[@name="NisShowing"]/*'/>
		/// </summary>
		public override bool IsShowing() {
			return true;
		}

		/// <summary>
        /// <include file='Applications/HTML/HTMLDomainProxies/htmldomainproxies.xml'
		/// path='Members[@name="NgetDataDrivableCommand"]/*'/>
		/// </summary>
		public override MethodSpecification GetDataDrivableCommand() {
			// A missing Text value becomes "", so the datapool reference is always built with a
			// string.
			String value = GetProperty("Text") as String;
			if (value == null ) 
			{
				value = "";
			}
			return MethodSpecification.
							ProxyMethod(this,
							"SetText",
							MethodSpecification.DatapoolRef(value));   
		}

		/// <summary>
        /// <include file='Applications/Com/ComDomainProxies/comdomainproxies.xml'
		/// path='Members[@name="NgetMethodSpecification"]/*'/>
		/// </summary>
		protected override MethodSpecification GetMethodSpecification(
			string method, object[] args, ScriptCommandFlags flags) {
            // Recorded ClickKey and ClickKeys actions are replayed as PerformAction and
            // PerformActions, which submit the original client method names.
            if (method == "ClickKey") 
            {
				method = "PerformAction";
			}

            if (method == "ClickKeys") 
            {
				method = "PerformActions";
			}
            
			return base.GetMethodSpecification(method, args, flags);
		}
		
		/// <summary>
        /// Set Calculator text, pressing Calc ENTER key after the text.
        /// </summary>
        /// <param name="Text">Text to set</param> 
        public void SetText(string Text)
        {
            SiebelWrapperObject aObj = this.theTestObject as SiebelWrapperObject;
	        if (aObj == null) 
	        {
	            Log("SiebCalculator::SetText testObj is null. returning");
	            return ;
	        }
            // The client appends the calculator ENTER key after the text, so no separate key press
            // is sent here.
            this.Submit(aObj.ODS, "SetText", Text);
        }

		/// <summary>
        /// Open calculator popup
        /// </summary>
        public void OpenPopup()
        {
            SiebelWrapperObject aObj = this.theTestObject as SiebelWrapperObject;
	        if (aObj == null) 
	        {
	            Log("SiebCalculator::OpenPopup testObj is null. returning");
	            return ;
	        }
            this.Submit(aObj.ODS, "OpenPopup", null);
        }

        /// <summary>
		/// Pressing calculator key button.
		/// </summary>
        /// <param name="Key">Name of the Key to be pressed</param>
        public void PerformAction(string Key)
        {
            SiebelWrapperObject aObj = this.theTestObject as SiebelWrapperObject;
	        if (aObj == null) 
	        {
	            Log("SiebCalculator::ClickKey testObj is null. returning");
	            return ;
	        }
            this.Submit(aObj.ODS, "ClickKey", Key);
        }

        /// <summary>
		/// Pressing calculator key buttons.
		/// </summary>
        /// <param name="Keys">Sequence of keys to be pressed</param>
        public void PerformActions(string Keys)
        {
            SiebelWrapperObject aObj = this.theTestObject as SiebelWrapperObject;
	        if (aObj == null) 
	        {
	            Log("SiebCalculator::ClickKeys testObj is null. returning");
	            return ;
	        }
            this.Submit(aObj.ODS, "ClickKeys", Keys);
        }
        /// <summary>
		/// Clicks the mentioned key on the calculator control.
		/// </summary>
        /// <param name="KeyName">Name of the Key to be clicked</param>
        public void ProcessKey(string KeyName)
        {
            // Version 7.7 and earlier throw before the test object is even checked.
            if(compareVersion(SiebelWrapperObject.GetVersion(), siebel77Version) <= 0)
                throw new SiebelInvalidMethodException(String.Format("ProcessKey() API is supported only from " +
                    "Siebel 7.8 onwards for SiebCalculator Control"));

            SiebelWrapperObject aObj = this.theTestObject as SiebelWrapperObject;
	        if (aObj == null) 
	        {
	            Log("SiebCalculator::ProcessKey testObj is null. returning");
	            return ;
	        }
            this.Submit(aObj.ODS, "ProcessKey", KeyName);
        }

		/// <summary>
		/// IsEnabled and Text must stay listed because IsEnabled() and GetDataDrivableCommand read
		/// them through GetProperty.
		/// </summary>
		static private object[] m_properties = new object[]
		{ CLASS_NAME, REPOSITORY_NAME, "UIName", "IsEnabled", "IsRequired", 
		  "IsOpen", "Text" };

		protected override object[] GetPropertyNames() {
			return m_properties;
		}

		/**
		* GetDataMethods() is a subcall of GetDataVPTypes()  it allows a default implementation 
		* that is able to read definitions from data rather than code.  Each row in the table
		* returned by subclass in GetDataVPTypes must have the same number of columns; and iff
		* the VP requires values in enumerable columns ALL the columns must be unique
		* (ie, unless null). 
		*/
		static protected string[,]m_defaultTextDataMethods = new string[,]
		{ 
			{"Text", "Text", TESTDATA_TEXT,"Visible Text", "0",} 
		};

		/// <summary>
		/// One row defines a single "Text" data verification point. Rows must keep the same column
		/// count, per the note above.
		/// </summary>
		protected override string[,] GetDataMethods() 
		{
			return m_defaultTextDataMethods;
		}
	}
}
