/*
 * Exposes a Siebel button as a test object with two PerformAction forms. One forwards the bare
 * method name. The other turns a bool into a mode string and sends that string as its single
 * argument. Constructors only pass their arguments through to SiebTestObject.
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
	public class SiebButtonTestObject : SiebTestObject 
	{
		public const string CLASSNAME = "SiebButton";
		
		public SiebButtonTestObject( SpyMappedTestObject mappedObject ) : 
				base( mappedObject )
		{
		}

		public SiebButtonTestObject( SpyMappedTestObject mappedObject, TestObject anchor ) : 
				base( mappedObject, anchor )
		{
		}

		public SiebButtonTestObject( SpyMappedTestObject mappedObject, TestObject anchor, long scriptCommandFlags ) : 
				base( mappedObject, anchor, scriptCommandFlags )
		{
		}

		public SiebButtonTestObject( TestObjectReference ref1 ) : 
				base( ref1 )
		{
		}
		
		public SiebButtonTestObject( TestObject obj ) : base (obj)
		{
		}
		
		// Methods
		virtual public void PerformAction()
		{
			InvokeProxyWithGuiDelay( "PerformAction" );
		}

		public void PerformAction( bool Asynchronous )
		{
			// The default is "sync", so false sends "sync" and true sends "async".
			string laction = "sync";

			if ( Asynchronous )
				laction = "async";

			// The mode string is passed directly rather than in an explicit object array, as the
			// other methods do.
			InvokeProxyWithGuiDelay( "PerformAction", "(L.String;)V", laction );
		}
	}
}
