/*
 * Exposes a Siebel calculator control as a test object. Each method either forwards a bare method
 * name or packs one string into an object array and forwards it with the one-string signature
 * "(L.String;)" through InvokeProxyWithGuiDelay. No state is kept here, and every call goes
 * straight through.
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
	public class SiebCalculatorTestObject : SiebTestObject 
	{
		public const string CLASSNAME = "SiebCalculator";
		
		public SiebCalculatorTestObject( SpyMappedTestObject mappedObject ) : 
				base( mappedObject )
		{
		}

		public SiebCalculatorTestObject( SpyMappedTestObject mappedObject, TestObject anchor ) : 
				base( mappedObject, anchor )
		{
		}

		public SiebCalculatorTestObject( SpyMappedTestObject mappedObject, TestObject anchor, long scriptCommandFlags ) : 
				base( mappedObject, anchor, scriptCommandFlags )
		{
		}

		public SiebCalculatorTestObject( TestObjectReference ref1 ) : 
				base( ref1 )
		{
		}
		
		public SiebCalculatorTestObject( TestObject obj ) : base (obj)
		{
		}
		
		// Methods
		virtual public void SetText(string Text)
		{
			object[] args = new object[]{ Text };
			InvokeProxyWithGuiDelay( "SetText", "(L.String;)", args );
		}
		virtual public void OpenPopup()
		{
			// OpenPopup takes no arguments, so only the method name is forwarded.
			InvokeProxyWithGuiDelay( "OpenPopup" );
		}
		virtual public void PerformAction(string Key)
		{
			object[] args = new object[]{ Key };
			// PerformAction and PerformActions share the same one-string signature and differ only
			// in the method name they forward. Any interpretation of the string happens on the
			// receiving side.
			InvokeProxyWithGuiDelay( "PerformAction", "(L.String;)", args );
		}
		virtual public void PerformActions(string Keys)
		{
			object[] args = new object[]{ Keys };
			InvokeProxyWithGuiDelay( "PerformActions", "(L.String;)", args );
		}
		virtual public void ProcessKey(string KeyName)
		{
			object[] args = new object[]{ KeyName };
			InvokeProxyWithGuiDelay( "ProcessKey", "(L.String;)", args );
		}
	}
}
