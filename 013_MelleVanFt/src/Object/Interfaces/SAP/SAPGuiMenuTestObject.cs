/*
 * Wraps a remote menu entry so a script can select it or run arbitrary remote methods. Every call,
 * including the two Invoke overrides, goes through the inherited InvokeProxyWithGuiDelay, and the
 * constructors only pass their arguments to GuiTestObject.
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

	public class SAPGuiMenuTestObject : GuiTestObject
	{
		public SAPGuiMenuTestObject(SpyMappedTestObject mappedObject) : base(mappedObject) {}

		public SAPGuiMenuTestObject(SpyMappedTestObject mappedObject, TestObject anchor) : base(mappedObject, anchor) {}

		public SAPGuiMenuTestObject(SpyMappedTestObject mappedObject, TestObject anchor, long scriptCommandFlags) : base(mappedObject, anchor, scriptCommandFlags) {}

		public SAPGuiMenuTestObject(TestObject obj) : base(obj) {}

		public SAPGuiMenuTestObject(TestObjectReference obj) : base(obj) {}

		public virtual void  Select()
		{
			// Sends just the remote method name, with no signature string or arguments, and
			// discards any reply.
			InvokeProxyWithGuiDelay("Select"); 
		}

		public override object  Invoke(string method)
		{
			return InvokeProxyWithGuiDelay("Invoke", "(L.String;)", method); 
		}

		public override object  Invoke(string method, string methodSignature, object[] args)
		{
			return InvokeProxyWithGuiDelay("Invoke", "(L.String;L.String;[L.Object;)", method, methodSignature,args); 
		}
	}
}
