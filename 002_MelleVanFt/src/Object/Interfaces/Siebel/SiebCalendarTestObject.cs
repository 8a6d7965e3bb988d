/*
 * Exposes a Siebel calendar control as a test object. Text, time and time-zone setters forward one
 * string with the "(L.String;)" signature. Day, month and year setters forward one int with
 * "(I;)". Popup and month-navigation calls forward only the method name. All of them go through
 * InvokeProxyWithGuiDelay. The class holds no state, and the ints are not range-checked before
 * they are sent.
 */
using System;

using MelleVan.Ft.Object.Map;
using MelleVan.Ft.Object.Interfaces;
using MelleVan.Ft.Object.Interfaces.Html;
using MelleVan.Ft.Object.Interfaces.Java;
using MelleVan.Ft.Object.Interfaces.NET;
using MelleVan.Ft.Object.Interfaces.Siebel;
using MelleVan.Ft.Object.Interfaces.VPSyntax;
using MelleVan.Ft.Object.Interfaces.Web;
using MelleVan.Ft.Object.Interfaces.WebServices;

using MelleVan.Ft.Script;

namespace MelleVan.Ft.Object.Interfaces.Siebel
{
	public class SiebCalendarTestObject : SiebTestObject 
	{
		public const string CLASSNAME = "SiebCalendar";
		
		public SiebCalendarTestObject( SpyMappedTestObject mappedObject ) : 
				base( mappedObject )
		{
		}

		public SiebCalendarTestObject( SpyMappedTestObject mappedObject, TestObject anchor ) : 
				base( mappedObject, anchor )
		{
		}

		public SiebCalendarTestObject( SpyMappedTestObject mappedObject, TestObject anchor, long scriptCommandFlags ) : 
				base( mappedObject, anchor, scriptCommandFlags )
		{
		}

		public SiebCalendarTestObject( TestObjectReference ref1 ) : 
				base( ref1 )
		{
		}
		
		public SiebCalendarTestObject( TestObject obj ) : base (obj)
		{
		}
		
		// Methods
		virtual public void SetText( string Text )
		{
			object[] args = new object[]{ Text };
			InvokeProxyWithGuiDelay( "SetText", "(L.String;)", args );
		}
		virtual public void SetTime( string Time )
		{
			object[] args = new object[]{ Time };
			InvokeProxyWithGuiDelay( "SetTime", "(L.String;)", args );
		}
		virtual public void SetDay(int Day)
		{
			// The int is boxed into the object array, matching the "I;" entry in the signature,
			// and values such as 0 or 32 are sent as given.
			object[] args = new object[]{ Day };
			InvokeProxyWithGuiDelay( "SetDay", "(I;)", args );
		}
		virtual public void SetMonth(int Month)
		{
			object[] args = new object[]{ Month };
			InvokeProxyWithGuiDelay( "SetMonth", "(I;)", args );
		}
		virtual public void SetYear(int Year)
		{
			object[] args = new object[]{ Year };
			InvokeProxyWithGuiDelay( "SetYear", "(I;)", args );
		}
		virtual public void SelectTimeZone(string ItemName)
		{
			object[] args = new object[]{ ItemName };
			InvokeProxyWithGuiDelay( "SelectTimeZone", "(L.String;)", args );
		}
		virtual public void NextMonth()
		{
			// Navigation calls carry no argument array or signature string.
			InvokeProxyWithGuiDelay( "NextMonth" );
		}
		virtual public void PrevMonth()
		{
			InvokeProxyWithGuiDelay( "PrevMonth" );
		}
		virtual public void OpenPopup()
		{
			InvokeProxyWithGuiDelay( "OpenPopup" );
		}
		/// <summary>
		/// CancelPopup and ClosePopup are separate forwarded names, and this class neither relates
		/// them to OpenPopup nor requires a popup to be opened first.
		/// </summary>
		virtual public void CancelPopup()
		{
			InvokeProxyWithGuiDelay( "CancelPopup" );
		}
		virtual public void ClosePopup()
		{
			InvokeProxyWithGuiDelay( "ClosePopup" );
		}
		virtual public void ProcessKey(string KeyName)
		{
			object[] args = new object[]{ KeyName };
			InvokeProxyWithGuiDelay( "ProcessKey", "(L.String;)", args );
		}
	}
}
