using System;
using MelleVan.Ft.Sys;
using MelleVan.Ft.Sys.Graphical;
using MelleVan.Ft.Vp;
using MelleVan.Ft.Vp.Impl;
using MelleVan.Ft.Script;
using MelleVan.Ft.Util;
using System.Drawing;

namespace MelleVan.Ft.Domain.Siebel
{
	/// <summary>
	/// Proxy for SiebelTestObject with Application.
	/// </summary>
	/// <include file='Applications/Com/ComDomainProxies/comdomainproxies.xml'
	/// path='Members[@name="Ncom"]/*'/>

    public class SiebApplicationProxy : SiebelObjectProxy
	{
		/// <summary>
		/// TestObject Class designation.
		/// </summary>
		public const string OBJECT_CLASSNAME = "SiebApplicationTestObject";

		/// <summary>
        /// <include file='Applications/Siebel/Common/SiebelCommon.xml'  
        ///  path='Members[@name="Nconstructor"]/*'/> 
        /// </summary>
		public SiebApplicationProxy(SiebelTestDomainImplementation domain, IChannel channel,object theObject): base(domain, channel, theObject)
		{
			Log("SiebApplicationProxy created:"+this.GetObjectClassName());
		}

		/// <summary>
        /// <include file='Applications/Siebel/Common/SiebelCommon.xml'  
        ///  path='Members[@name="NgetTestObjectClassName"]/*'/> 
		/// </summary>
		public override string GetTestObjectClassName()
		{
			return OBJECT_CLASSNAME;
		}
		
		/// <summary>
        /// <include file='Applications/HTML/HTMLDomainProxies/htmldomainproxies.xml'
		/// path='Members[@name="NisEnabled"]/*'/>
		/// </summary>
		public override bool IsEnabled()
		{
			return true;
		}

		/// <summary>
        /// <include file='Applications/HTML/HTMLDomainProxies/htmldomainproxies.xml'
		/// path='Members[@name="NisShowing"]/*'/>
		/// </summary>
		public override bool IsShowing()
		{
			return true;
		}

		// TestObject specific COM Methods
		/// <summary>
        /// Processes the keyboard accelerator based on the Siebel Key that is 
        /// passed to the method. This allows you to issue specific keyboard commands
        /// to the Siebel Client that emulate a user pressing accelerator keys
        /// </summary>
        /// <param name="Keys">Key Sequence. For example: {DOWN}, {RIGHT}, {UP}, {LEFT} </param>
        public void ProcessKeyboardAccelerator(string Keys)
        {
            SiebelWrapperObject aObj = this.theTestObject as SiebelWrapperObject;
	        if (aObj == null) 
	        {
	            Log("SiebApplication::ProcessKeyboardAccelerator testObj is null. returning");
	            return ;
	        }
            this.Submit(aObj.ODS, "ProcessKeyboardAccelerator", Keys);
        }

		/// <summary>
        /// Queries Siebel Client until SujCommand Manager, SUC, Application State
        /// and Pending service requests are and are complete.
        /// </summary>
        public void Sync()
        {
            // Other proxies call Sync after a synchronous Submit so that later actions see the
            // client's settled state.
            SiebelWrapperObject aObj = this.theTestObject as SiebelWrapperObject;
	        if (aObj == null) 
	        {
	            Log("SiebApplication::Sync testObj is null. returning");
	            return ;
	        }
            // Sync passes no arguments, hence the null argument list.
            this.Submit(aObj.ODS, "Sync", null);
        }

        /// <summary>
        /// Returns the number of occurrences of the "TypeOfControl" (number of buttons, 
        /// menus, etc.) that have been defined in the Siebel application.
        /// </summary>
        /// <param name="ClassName">Specifies the type of the object for which to count 
        /// the controls (id est, EditBox). Class names can be obtained using the 
        /// GetClassName() method. This method does not retrieve the String Name as defined 
        /// in the
        /// configuration; use GetRepositoryName() to obtain this.</param>
        /// <returns>The number of occurrences</returns>
        public int GetClassCount(string ClassName)
        {
            SiebelWrapperObject aObj = this.theTestObject as SiebelWrapperObject;
	        if (aObj == null) 
	        {
	            Log("SiebApplication::GetClassCount testObj is null. returning");
	            return -1;
	        }
            System.Object returnValue = this.Submit(aObj.ODS, "GetClassCount", ClassName);

            if(returnValue == null)
            {
                return -1;
            }
            return (int)returnValue;
        }

        /// <summary>
        /// Retrieves the name (String Name in Siebel Tools) of the UI object (textbox, 
        /// list of values, menu, and so on) of Class "Object"
        /// in the current screen according to the Index given, or null if the 
        /// implemented controls of the class specified are fewer than the specified Index. 
        /// This method be useful when you know only the class of the rendered control. 
        /// </summary>
        /// <param name="ClassName">The class name of the render control (textbox, menu...)</param>
        /// <param name="Index">The index number of the control</param>
        /// <returns>A string contaning the control name as the value of the 'name' attribute in the metatags .swe file. 
        /// Returns null if the the implemented controls of the class specified are fewer than 
        /// the specified Index.</returns>
        public string GetRepositoryNameByIndex(string ClassName, int Index)
        {
            SiebelWrapperObject aObj = this.theTestObject as SiebelWrapperObject;
	        if (aObj == null) 
	        {
	            Log("SiebApplication::GetRepositoryNameByIndex testObj is null. returning");
	            return null;
	        }

            // The count is fetched first so an out-of-range index fails locally with a clear
            // message instead of reaching the client.
            int nMaxCount = this.GetClassCount(ClassName);

            // Valid indices are 0 to count-1. With a count of 3, index 3 throws and the message
            // shows range [0..2]. A count of -1 (no object or null reply) makes every index
            // invalid.
            if((Index < 0) || (Index >= nMaxCount))
                throw new SiebelItemNotFoundException(string.Format("SiebApplication.GetRepositoryNameByIndex(\"{2}\", {0}), Index {0} is not valid for \"{2}\" class; Valid range is [0..{1}];", Index,nMaxCount-1, ClassName));
            
            System.Object returnValue = this.Submit(aObj.ODS, "GetRepositoryNameByIndex", ClassName, Index);

            if(returnValue == null)
            {
                // A null reply maps to "" here, whereas the applet version returns null in the
                // same case.
                return "";
            }
            return (string)returnValue;
        }

        /// <summary>
        /// Retrieves the name of the UI object (textbox, list of values, menu, 
        /// and so on) in the current screen that is assigned the window caption 
        /// "UIName" and that belongs to Class "ClassName." 
        /// </summary>
        /// <param name="ClassName">The class name of the UI object (control).</param>
        /// <param name="UIName">The window caption.</param>
        /// <returns>A string contaning the control name as the value of the 'name' attribute in the metatags .swe file. 
        /// Returns an empty string if there are more than one object with the UIName window caption.</returns>
        public string GetRepositoryName(string ClassName, string UIName)
        {
            SiebelWrapperObject aObj = this.theTestObject as SiebelWrapperObject;
	        if (aObj == null) 
	        {
	            Log("SiebApplication::GetRepositoryName testObj is null. returning");
	            return null;
	        }
            System.Object returnValue = this.Submit(aObj.ODS, "GetRepositoryName", ClassName, UIName);

            if(returnValue == null)
            {
                return "";
            }
            return (string)returnValue;
        }

        /// <summary>
        /// A numeric code that indicates the result of the last call to the SiebApplication. 
        /// </summary>
        /// <returns>0 - The method was successful
        ///<para>-1 - Invalid method</para> 
        ///<para>-2 - Number of arguments invalid</para>
        ///<para>-3 - Type of arguments invalid</para>
        ///<para>-4 - Unknown object type</para>
        ///<para>-5 - Unable to retrieve interface method</para>
        ///<para>-6 - Number of arguments returned by method invalid</para>
        ///<para>-7 - Server returned an error code</para>
        ///<para>1000 - Exception thrown</para> 
        ///</returns>
        public int GetLastErrorCode()
        {

            // -1 is also one of the documented client error codes (invalid method), so a missing
            // test object cannot be told apart from that code.
            SiebelWrapperObject aObj = this.theTestObject as SiebelWrapperObject;
	        if (aObj == null) 
	        {
	            Log("SiebApplication::GetLastErrorCode testObj is null. returning");
	            return -1;
	        }
            System.Object returnValue = this.Submit(aObj.ODS, "GetLastErrorCode", null);
            if(returnValue == null)
            {
                return -1;
            }
            return (int)returnValue;
        }
        
        /// <summary>
        /// A string that contains the error text of the last error that has occurred. 
        /// </summary>
        /// <returns>Error string determined by result of the last command</returns>
        public string GetLastErrorMessage()
        {
            SiebelWrapperObject aObj = this.theTestObject as SiebelWrapperObject;
	        if (aObj == null) 
	        {
	            Log("SiebApplication::GetLastErrorMessage testObj is null. returning");
	            return null;
	        }
            System.Object returnValue = this.Submit(aObj.ODS, "GetLastErrorMessage", null);
            if(returnValue == null)
            {
                return "";
            }
            return (string)returnValue;
        }

        /// <summary>
        /// Sets time, in seconds, that a playback script waits for a
        /// command response from Siebel during playback. Default is
        /// 200 seconds. If the Siebel Client does not respond to a
        /// command in this time period, an error is  generated and
        /// the script will fail.
        /// </summary>
        /// <param name="NewTimeOutInSecs">Response time</param>
        public int SetTimeOut(int NewTimeOutInSecs)
        {
            SiebelWrapperObject aObj = this.theTestObject as SiebelWrapperObject;
	        if (aObj == null) 
	        {
	            Log("SiebApplication::SetTimeOut testObj is null. returning");
	            return -1;
	        }
            // The reply is taken as an int from the client; -1 signals a missing object or a null
            // reply, not a timeout value.
            System.Object returnValue = this.Submit(aObj.ODS, "SetTimeOut", NewTimeOutInSecs);

            if(returnValue == null)
            {
                return -1;
            }
            return (int)returnValue;
        }

        /// <summary>
        /// Number of seconds, up to 999, that the last operation
        /// took to complete, or 9999 if the operation
        /// was not successful.
        /// </summary>
        /// <returns>Last operation time</returns>
        public int GetLastOpTime()
        {
            SiebelWrapperObject aObj = this.theTestObject as SiebelWrapperObject;
	        if (aObj == null) 
	        {
	            Log("SiebApplication::GetLastOpTime testObj is null. returning");
	            return -1;
	        }
            System.Object returnValue = this.Submit(aObj.ODS, "GetLastOpTime", null);

            if(returnValue == null)
            {
                return -1;
            }
            return (int)returnValue;
        }
       
        /// <summary>
        /// Total number of seconds of machine time that all
        /// operations performed up to this time took to complete.
        /// </summary>
        /// <returns>Total time</returns>
        public int GetBusyTime()
        {
            SiebelWrapperObject aObj = this.theTestObject as SiebelWrapperObject;
	        if (aObj == null) 
	        {
	            Log("SiebApplication::GetBusyTime testObj is null. returning");
	            return -1;
	        }
            System.Object returnValue = this.Submit(aObj.ODS, "GetBusyTime", null);

            if(returnValue == null)
            {
                return -1;
            }
            return (int)returnValue;
        }

        /// <summary>
        /// A 10-digit string to indicate uniquely the last operation
        /// performed
        /// </summary>
        /// <returns>Operation string</returns>
        public string GetLastOpId()
        {
            SiebelWrapperObject aObj = this.theTestObject as SiebelWrapperObject;
	        if (aObj == null) 
	        {
	            Log("SiebApplication::GetLastOpId testObj is null. returning");
	            return null;
	        }
            System.Object returnValue = this.Submit(aObj.ODS, "GetLastOpId", null);

            if(returnValue == null)
            {
                return "";
            }
            return (string)returnValue;
        }
        
        /// <summary>
        /// ID of the session created when the Siebel Web Client
        /// connects to the Siebel Application
        /// </summary>
        /// <returns>Session id</returns>
        public string GetSessionId()
        {
            SiebelWrapperObject aObj = this.theTestObject as SiebelWrapperObject;
	        if (aObj == null) 
	        {
	            Log("SiebApplication::GetSessionId testObj is null. returning");
	            return null;
	        }
            System.Object returnValue = this.Submit(aObj.ODS, "GetSessionId", null);

            if(returnValue == null)
            {
                return "";
            }
            return (string)returnValue;
        }

        /// <summary>
        /// The point is relative to the browser and is shifted by the browser window's Left/Top to
        /// get screen coordinates before clicking.
        /// </summary>
        private void Click(System.Drawing.Point pt)
        {
            // The cast yields null if the connected browser is not an IWebBrowser2, and the next
            // line would then throw.
            Interop.Shdocvw.IWebBrowser2 webBrowser2 = SiebelInfoProviderHelper.GetSiebelCASInfoProvider().GetConnectedBrowser() 
                                                                    as Interop.Shdocvw.IWebBrowser2;
            pt.X = pt.X + webBrowser2.Left;
            pt.Y = pt.Y + webBrowser2.Top;
            Screen.Get().Click(pt);
        }

        static private object[] m_properties = new object[]
		{ "ClassName", "RepositoryName", "UIName" };
		protected override object[] GetPropertyNames() {
			return m_properties;
		}
	}	
}
