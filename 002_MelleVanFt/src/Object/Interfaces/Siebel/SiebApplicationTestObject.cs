/*
 * Exposes the Siebel application object as a test object. Its methods forward operations such as
 * error queries, timeouts and timings to InvokeProxyWithGuiDelay and cast the returned object to
 * the declared type. GetSiebelApplication locates an application directly under the root test
 * object. The Screens, Toolbars, MenuItems and TabPage properties search the application's
 * immediate Siebel children by class name each time they are read and feed the results to per-type
 * dictionary factories.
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
	public class SiebApplicationTestObject : SiebTestObject 
	{
		public const string CLASSNAME = "SiebApplication";
		
		public SiebApplicationTestObject( SpyMappedTestObject mappedObject ) : 
				base( mappedObject )
		{
		}

		public SiebApplicationTestObject( SpyMappedTestObject mappedObject, TestObject anchor ) : 
				base( mappedObject, anchor )
		{
		}

		public SiebApplicationTestObject( SpyMappedTestObject mappedObject, TestObject anchor, long scriptCommandFlags ) : 
				base( mappedObject, anchor, scriptCommandFlags )
		{
		}

		public SiebApplicationTestObject( TestObjectReference ref1 ) : 
				base( ref1 )
		{
		}
		
		public SiebApplicationTestObject( TestObject obj ) : base (obj)
		{
		}
		
		// Methods
		virtual public void ProcessKeyboardAccelerator(string Keys)
		{
			object[] args = new object[]{ Keys };
			InvokeProxyWithGuiDelay( "ProcessKeyboardAccelerator", "(L.String;)", args );
		}
		virtual public void Sync()
		{
			InvokeProxyWithGuiDelay( "Sync" );
		}
		virtual public int GetClassCount(string ClassName)
		{
			object[] args = new object[]{ ClassName };
			object result = InvokeProxyWithGuiDelay( "GetClassCount", "(L.String;)", args );
			return (int) result;
		}
		virtual public string GetRepositoryNameByIndex(string ClassName, int Index)
		{
			object[] args = new object[]{ ClassName, Index };
			object result = InvokeProxyWithGuiDelay( "GetRepositoryNameByIndex", "(L.String;I;)", args );
			return (string) result;
		}
		virtual public string GetRepositoryName(string ClassName, string UIName)
		{
			object[] args = new object[]{ ClassName, UIName };
			object result = InvokeProxyWithGuiDelay( "GetRepositoryName", "(L.String;L.String;)", args );
			return (string) result;
		}
		virtual public int GetLastErrorCode()
		{
			object result = InvokeProxyWithGuiDelay( "GetLastErrorCode" );
			return (int) result;
		}
		virtual public string GetLastErrorMessage()
		{
			object result = InvokeProxyWithGuiDelay( "GetLastErrorMessage" );
			return (string) result;
		}
		virtual public int SetTimeOut(int NewTimeOutInSecs)
		{
			object[] args = new object[]{ NewTimeOutInSecs };
			object result = InvokeProxyWithGuiDelay( "SetTimeOut", "(I;)", args );
			// The int from the proxy is passed straight back, and the cast throws if the proxy
			// returns null.
			return (int) result;
		}
		virtual public int GetLastOpTime()
		{
			object result = InvokeProxyWithGuiDelay( "GetLastOpTime" );
			return (int) result;
		}
		virtual public int GetBusyTime()
		{
			object result = InvokeProxyWithGuiDelay( "GetBusyTime" );
			return (int) result;
		}
		virtual public string GetLastOpId()
		{
			object result = InvokeProxyWithGuiDelay( "GetLastOpId" );
			return (string) result;
		}
		virtual public string GetSessionId()
		{
			object result = InvokeProxyWithGuiDelay( "GetSessionId" );
			return (string) result;
		}

		/// <summary>
		/// Returns null in three cases: there is no root test object; the root does not have
		/// exactly one child of class SiebApplication with that repository name; or the match is
		/// not a SiebApplicationTestObject, since the as-cast yields null instead of throwing.
		/// </summary>
		public static SiebApplicationTestObject GetSiebelApplication( string applicationName )
		{
			SiebApplicationTestObject app = null;
			RootTestObject root = RootTestObject.GetRootTestObject();
			if ( root != null )
			{
				// The static finder demands a single match, so two applications sharing a name
				// give null rather than either one.
				TestObject appObj = GetChildOfNameAndType( root, applicationName, CLASSNAME );
				if ( appObj != null )
				{
					app = appObj as SiebApplicationTestObject;
				}
			}
			return app;
		}
		// Data Accessors
		public SiebScreenTestObjectDictionary Screens
		{
			get
			{
				// The filter is the ClassName value "SiebScreen" at child level, so screens nested
				// deeper than the immediate children are not included.
				TestObject[] children = SiebTestObject.GetChildrenOfType( this, "SiebScreen" );
				return SiebScreenTestObjectDictionary.CreateDictionary( children );
			}
		}

		// Data Accessors
		public SiebToolbarTestObjectDictionary Toolbars
		{
			get
			{
				TestObject[] children = SiebTestObject.GetChildrenOfType( this, "SiebToolbar" );
				return SiebToolbarTestObjectDictionary.CreateDictionary( children );
			}
		}
		// Data Accessors
		public SiebMenuTestObjectDictionary MenuItems
		{
			get
			{
				TestObject[] children = SiebTestObject.GetChildrenOfType( this, "SiebMenu" );
				return SiebMenuTestObjectDictionary.CreateDictionary( children );
			}
		}

		// Data Accessors
		public SiebPageTabsTestObject TabPage
		{
			get
			{
				TestObject[] children = SiebTestObject.GetChildrenOfType( this, "SiebPageTabs" );
				// we should only get 1 page and it is used for on every action.
				if ( ( children != null ) && ( children.Length == 1 ) )
				{
					// With zero or several SiebPageTabs children the property yields null, so a
					// null result does not say which case occurred. A matching child of another
					// type makes this cast throw.
					return (SiebPageTabsTestObject) children[0];
				}
				else
				{
					return null;
				}
			}
		}
	}
}
