/*
 * Wraps a Siebel calendar control so scripts can set its text, time, day, month, year and time
 * zone, page months, and open, cancel or close its popup. Each action checks that the test object
 * is a SiebelWrapperObject and submits the same-named method against its ODS. Cancelling and
 * closing the popup also Sync the top-level application and clear focus. While recording, a static
 * flag shared by all calendar proxies tracks whether a month was picked after the year. That flag
 * lets a SetYear step be inserted before the next day pick or popup close. Data-driven playback
 * replays the visible text through SetText.
 */
using System;
using System.Collections;
using MelleVan.Ft.Sys;
using MelleVan.Ft.Vp;
using MelleVan.Ft.Vp.Impl;
using MelleVan.Ft.Script;
using MelleVan.Ft.Util;

namespace MelleVan.Ft.Domain.Siebel
{
	/// <summary>
	/// Proxy for SiebelTestObject with Role=Calendar.
	/// </summary>
	/// <include file='Applications/Com/ComDomainProxies/comdomainproxies.xml'
	/// path='Members[@name="Ncom"]/*'/>
	public class SiebCalendarProxy : SiebelObjectProxy {
		/// <summary>
        /// <include file='Applications/Siebel/Common/SiebelCommon.xml'  
        ///  path='Members[@name="Nconstructor"]/*'/> 
		/// </summary>
		public SiebCalendarProxy(SiebelTestDomainImplementation domain, IChannel channel,object theObject) : base(domain, channel, theObject)
		{
			Log("SiebCalendarProxy created:"+this.GetObjectClassName());
		}

		/// <summary>
        /// <include file='Applications/Siebel/Common/SiebelCommon.xml'  
        ///  path='Members[@name="NgetTestObjectClassName"]/*'/> 
		/// </summary>
		public override string GetTestObjectClassName()
		{
			return SIEBCALENDAROBJECT_CLASSNAME;
		}

		/// <summary>
        /// <include file='Applications/DotNet/dnall_doc.xml'  
		/// path='Members[@name="NgetRole"]/*'/>
		/// </summary>
		public override string GetRole()
		{
			return "Calendar";
		}

		/// <summary>
        /// <include file='Applications/Siebel/Common/SiebelCommon.xml'
		/// path='Members[@name="NisEnabled"]/*'/>
		/// </summary>
		public override bool IsEnabled()
		{
			// Unboxing cast: a null or non-bool IsEnabled value throws.
			return (bool) GetProperty("IsEnabled");
		}

		/// <summary>
        /// <include file='Applications/Siebel/Common/SiebelCommon.xml'
		/// path='Members[@name="NisShowing"]/*'/>
		/// </summary>
		public override bool IsShowing()
		{
			return true;
		}
		
		/// <summary>
        /// <include file='Applications/Siebel/Common/SiebelCommon.xml'
		/// path='Members[@name="NgetDataDrivableCommand"]/*'/>
		/// </summary>
		public override MethodSpecification GetDataDrivableCommand()
		{
			// A missing or non-string Text property becomes an empty string, so the datapool
			// reference always has a value.
			String value = GetProperty("Text") as String;
			if (value == null ) 
			{
				value = "";
			}
			// The generated command calls SetText on this proxy with the value as a datapool
			// reference, letting playback substitute datapool rows for the recorded text.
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
			// Code for calendar Day/Month/Year Popup
			if( String.Compare(method, "SetMonth", true)==0)
				isYearAtTheEnd = true;
			// Method names are compared case-insensitively; SetMonth raises the flag and SetYear
			// lowers it, so the flag is true only when a month was recorded after the last year.
			if( String.Compare(method, "SetYear", true)==0)
				isYearAtTheEnd = false;
				
			// The result is always a sequence, holding either just the recorded call or a SetYear
			// call followed by it.
			ArrayList subs = new ArrayList();
			// Example: record SetMonth(3), then SetDay(14). The first call sets the flag and
			// yields [SetMonth(3)]. The second finds the flag set, clears it, and yields
			// [SetYear(y), SetDay(14)], where y is the calendar's current Year property. A
			// ClosePopup in place of SetDay is handled the same way.
			if (String.Compare(method, "SetDay", true)==0 && isYearAtTheEnd	||
				String.Compare(method, "ClosePopup", true)==0 && isYearAtTheEnd)
			{
				// Clearing the flag first means the year is injected at most once per recorded
				// month change.
				isYearAtTheEnd = false;
				// get calendar 'Year' poperty value
				int CaldendarYear = Convert.ToInt32(GetProperty("Year"));
				// Convert.ToInt32 accepts a number or numeric string from the property and turns a
				// null into 0; non-numeric text throws.
				subs.Add(base.GetMethodSpecification("SetYear", new object[]{(int)CaldendarYear, }, flags));
			}

			// The recorded call itself always comes last, after any injected SetYear.
			subs.Add(base.GetMethodSpecification(method, args, flags));
			return MethodSpecification.Sequence(subs);
		}
		
		/// <summary>
        /// <include file='Applications/Siebel/Common/SiebelCommon.xml'
        /// path='Members[@name="NSetText"]/*'/>
        /// </summary>
        public void SetText(string Text)
        {
	        // Like every action below, a test object that is not a SiebelWrapperObject is logged
	        // and the call returns without submitting.
	        SiebelWrapperObject aObj = this.theTestObject as SiebelWrapperObject;
	        if (aObj == null) 
	        {
	            Log("SiebCalendar::SetText testObj is null. returning");
	            return ;
	        }
            // The text is passed unchanged to the Siebel side in one submit.
            this.Submit(aObj.ODS, "SetText", Text);
        }
        
        /// <summary>
        /// <include file='Applications/Siebel/Common/SiebelCommon.xml'
        /// path='Members[@name="NSetTime"]/*'/>
        /// </summary>
        public void SetTime(string Time)
        {
            SiebelWrapperObject aObj = this.theTestObject as SiebelWrapperObject;
	        if (aObj == null) 
	        {
	            Log("SiebCalendar::SetTime testObj is null. returning");
	            return ;
	        }
            this.Submit(aObj.ODS, "SetTime", Time);
        }

        /// <summary>
        /// <include file='Applications/Siebel/Common/SiebelCommon.xml'
        /// path='Members[@name="NSetDay"]/*'/>
        /// </summary>
        public void SetDay(int Day)
        {
            SiebelWrapperObject aObj = this.theTestObject as SiebelWrapperObject;
	        if (aObj == null) 
	        {
	            Log("SiebCalendar::SetDay testObj is null. returning");
	            return ;
	        }
            // Day, month and year are sent as separate integer submits, and no range check happens
            // on this side.
            this.Submit(aObj.ODS, "SetDay", Day);
        }

        /// <summary>
        /// <include file='Applications/Siebel/Common/SiebelCommon.xml'
        /// path='Members[@name="NSetMonth"]/*'/>
        /// </summary>
        public void SetMonth(int Month)
        {
            SiebelWrapperObject aObj = this.theTestObject as SiebelWrapperObject;
	        if (aObj == null) 
	        {
	            Log("SiebCalendar::SetMonth testObj is null. returning");
	            return ;
	        }
            this.Submit(aObj.ODS, "SetMonth", Month);
        }

        /// <summary>
        /// <include file='Applications/Siebel/Common/SiebelCommon.xml'
        /// path='Members[@name="NSetYear"]/*'/>
        /// </summary>
        public void SetYear(int Year)
        {
            SiebelWrapperObject aObj = this.theTestObject as SiebelWrapperObject;
	        if (aObj == null) 
	        {
	            Log("SiebCalendar::SetYear testObj is null. returning");
	            return ;
	        }
            this.Submit(aObj.ODS, "SetYear", Year);
        }

        /// <summary>
        /// <include file='Applications/Siebel/Common/SiebelCommon.xml'
        /// path='Members[@name="NSelectTimeZone"]/*'/>
        /// </summary>
        public void SelectTimeZone(string ItemName)
        {
            SiebelWrapperObject aObj = this.theTestObject as SiebelWrapperObject;
	        if (aObj == null) 
	        {
	            Log("SiebCalendar::SelectTimeZone testObj is null. returning");
	            return ;
	        }
            this.Submit(aObj.ODS, "SelectTimeZone", ItemName);
        }

        /// <summary>
        /// <include file='Applications/Siebel/Common/SiebelCommon.xml'
        /// path='Members[@name="NNextMonth"]/*'/>
        /// </summary>
        public void NextMonth()
        {
            SiebelWrapperObject aObj = this.theTestObject as SiebelWrapperObject;
	        if (aObj == null) 
	        {
	            Log("SiebCalendar::NextMonth testObj is null. returning");
	            return ;
	        }
            this.Submit(aObj.ODS, "NextMonth", null);
        }

        /// <summary>
        /// <include file='Applications/Siebel/Common/SiebelCommon.xml'
        /// path='Members[@name="NPrevMonth"]/*'/>
        /// </summary>
        public void PrevMonth()
        {
            SiebelWrapperObject aObj = this.theTestObject as SiebelWrapperObject;
	        if (aObj == null) 
	        {
	            Log("SiebCalendar::PrevMonth testObj is null. returning");
	            return ;
	        }
            this.Submit(aObj.ODS, "PrevMonth", null);
        }

        /// <summary>
        /// <include file='Applications/Siebel/Common/SiebelCommon.xml'
        /// path='Members[@name="NOpenPopup"]/*'/>
        /// </summary>
        public void OpenPopup()
        {
            SiebelWrapperObject aObj = this.theTestObject as SiebelWrapperObject;
	        if (aObj == null) 
	        {
	            Log("SiebCalendar::OpenPopup testObj is null. returning");
	            return ;
	        }
            this.Submit(aObj.ODS, "OpenPopup", null);
        }
        
        /// <summary>
        /// <include file='Applications/Siebel/Common/SiebelCommon.xml'
        /// path='Members[@name="NCancelPopup"]/*'/>
        /// </summary>
        public void CancelPopup()
        {
            SiebelWrapperObject aObj = this.theTestObject as SiebelWrapperObject;
	        if (aObj == null) 
	        {
	            Log("SiebCalendar::CancelPopup testObj is null. returning");
	            return ;
	        }
            // After cancelling the popup, the call waits on the top-level application when it is a
            // SiebApplicationProxy, then clears focus, the same order the tab and button
            // PerformAction use.
            this.Submit(aObj.ODS, "CancelPopup", null);
	        
	        SiebApplicationProxy siebApp = this.GetTopParent() as SiebApplicationProxy;
	        if (siebApp != null)
	            siebApp.Sync();
	            
	        this.ClearFocus();
        }
        
        /// <summary>
        /// <include file='Applications/Siebel/Common/SiebelCommon.xml'
        /// path='Members[@name="NClosePopup"]/*'/>
        /// </summary>
        public void ClosePopup()
        {
            SiebelWrapperObject aObj = this.theTestObject as SiebelWrapperObject;
	        if (aObj == null) 
	        {
	            Log("SiebCalendar::ClosePopup testObj is null. returning");
	            return ;
	        }
            // Closing follows the same submit, Sync, clear-focus order as CancelPopup.
            this.Submit(aObj.ODS, "ClosePopup", null);
	        
	        SiebApplicationProxy siebApp = this.GetTopParent() as SiebApplicationProxy;
	        if (siebApp != null)
	            siebApp.Sync();
	            
	        this.ClearFocus();
        }

        /// <summary>
		/// Clicks the mentioned key on the calendar control.
		/// </summary>
        /// <param name="KeyName">Name of the Key to be clicked</param>
        public void ProcessKey(string KeyName)
        {
            // The version check comes before the null-object check, so on versions that compare at
            // or below siebel77Version this throws even when there is no test object.
            if(compareVersion(SiebelWrapperObject.GetVersion(), siebel77Version) <= 0)
                throw new SiebelInvalidMethodException(String.Format("ProcessKey() API is supported only from " +
                    "Siebel 7.8 onwards for SiebCalendar  Control"));

            SiebelWrapperObject aObj = this.theTestObject as SiebelWrapperObject;
	        if (aObj == null) 
	        {
	            Log("SiebCalendar::ProcessKey testObj is null. returning");
	            return ;
	        }
            this.Submit(aObj.ODS, "ProcessKey", KeyName);
        }

		/// <summary>
		/// Fourteen property names reported for every calendar proxy, from the class-name and
		/// repository-name constants through CalendarType.
		/// </summary>
		static private object[] m_properties = new object[]
		{ CLASS_NAME, REPOSITORY_NAME, "UIName", "IsEnabled", "IsRequired", 
		  "Text", "Day", "Month", "Year", "Time", "TimeZone", "TimeZoneCount", "IsOpen",  
		  "CalendarType"};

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
		
		private static bool isYearAtTheEnd = false;
		
		/// <summary>
		/// A single five-column row binding the Text property to the text verification type,
		/// labelled Visible Text.
		/// </summary>
		static protected string[,]m_defaultTextDataMethods = new string[,]
		{ 
			{"Text", "Text", TESTDATA_TEXT,"Visible Text", "0",} 
		};
		/// <summary>
		/// Returns the shared static table itself, so a change to it affects every calendar proxy.
		/// </summary>
		protected override string[,] GetDataMethods() 
		{
			return m_defaultTextDataMethods;
		}
	}
}
