/*
 * Wraps a Siebel alpha-tabs control as a test object. Its one added operation forwards a
 * parameterless PerformAction request through InvokeProxyWithGuiDelay. Lookup and state handling
 * come from SiebTestObject, and each constructor only passes its arguments to the matching base
 * constructor.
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
	public class SiebAlphaTabsTestObject : SiebTestObject 
	{
		public const string CLASSNAME = "SiebAlphaTabs";
		
		public SiebAlphaTabsTestObject( SpyMappedTestObject mappedObject ) : 
				base( mappedObject )
		{
		}

		public SiebAlphaTabsTestObject( SpyMappedTestObject mappedObject, TestObject anchor ) : 
				base( mappedObject, anchor )
		{
		}

		public SiebAlphaTabsTestObject( SpyMappedTestObject mappedObject, TestObject anchor, long scriptCommandFlags ) : 
				base( mappedObject, anchor, scriptCommandFlags )
		{
		}

		public SiebAlphaTabsTestObject( TestObjectReference ref1 ) : 
				base( ref1 )
		{
		}
		
		public SiebAlphaTabsTestObject( TestObject obj ) : base (obj)
		{
		}
		
		// Methods
		virtual public void PerformAction()
		{
			// No argument array or signature string is passed here, unlike the typed calls in
			// sibling classes, so the request carries only the method name.
			InvokeProxyWithGuiDelay( "PerformAction" );
		}
	}
}
