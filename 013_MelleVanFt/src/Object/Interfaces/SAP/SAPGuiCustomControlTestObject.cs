/*
 * Wraps a remote custom-control object for test scripts. The constructors hand their arguments to
 * GuiTestObject, and each method forwards a remote method name, type-code signature and arguments
 * to the inherited InvokeProxyWithGuiDelay.
 */
using System;
using MelleVan.Ft;
using MelleVan.Ft.Object;
using MelleVan.Ft.Object.Interfaces;
using MelleVan.Ft.Object.Interfaces.SAP;
using MelleVan.Ft.Object.Map;
using MelleVan.Ft.RemotePlayback;
namespace MelleVan.Ft.Object.Interfaces.SAP
{

	public class SAPGuiCustomControlTestObject : GuiTestObject
	{
		/// <summary>
		/// CLASSNAME is a compile-time constant, so other assemblies that reference it copy its
		/// value into themselves when they are built.
		/// </summary>
		public const string CLASSNAME = "SAPGuiCustomControl";
		public SAPGuiCustomControlTestObject(SpyMappedTestObject mappedObject) : base(mappedObject) {}

		public SAPGuiCustomControlTestObject(SpyMappedTestObject mappedObject, TestObject anchor) : base(mappedObject, anchor) {}

		public SAPGuiCustomControlTestObject(SpyMappedTestObject mappedObject, TestObject anchor, long scriptCommandFlags) : base(mappedObject, anchor, scriptCommandFlags) {}

		public SAPGuiCustomControlTestObject(TestObject obj) : base(obj) {}

		public SAPGuiCustomControlTestObject(TestObjectReference obj) : base(obj) {}

		public override object  Invoke(string method)
		{
			return InvokeProxyWithGuiDelay("Invoke", "(L.String;)", method); 
		}

		public override object  Invoke(string method, string methodSignature, object[] args)
		{
			return InvokeProxyWithGuiDelay("Invoke", "(L.String;L.String;[L.Object;)", method, methodSignature,args); 
		}

		public virtual void  SetFocus()
		{
			InvokeProxyWithGuiDelay("SetFocus"); 
		}

		public TestObject[] DumpState(string innerObject)
		{
			// A hard cast is used here. A null reply comes back as null, and any non-array reply
			// throws InvalidCastException.
			return (TestObject[])InvokeProxyWithGuiDelay("DumpState", "(L.String;)", innerObject); 
		}

		public bool Visualize(bool on, string innerObject)
		{
			return (bool)InvokeProxyWithGuiDelay("Visualize", "(ZL.String;)", on, innerObject); 
		}
	}
}
