/*
 * Wraps a remote menu bar for test scripts. Construction is passed to GuiTestObject, and each call
 * is sent by remote name, type-code signature and arguments through the inherited
 * InvokeProxyWithGuiDelay.
 */
using System;
using MelleVan.Ft;
using MelleVan.Ft.Object;
using MelleVan.Ft.Object.Interfaces;
using MelleVan.Ft.Object.Interfaces.SAP;
using MelleVan.Ft.Object.Map;
using MelleVan.Ft.RemotePlayback;
using MelleVan.Ft.Script;
namespace MelleVan.Ft.Object.Interfaces.SAP
{

	public class SAPGuiMenubarTestObject : GuiTestObject
	{
		public SAPGuiMenubarTestObject(SpyMappedTestObject mappedObject) : base(mappedObject) {}

		public SAPGuiMenubarTestObject(SpyMappedTestObject mappedObject, TestObject anchor) : base(mappedObject, anchor) {}

		public SAPGuiMenubarTestObject(SpyMappedTestObject mappedObject, TestObject anchor, long scriptCommandFlags) : base(mappedObject, anchor, scriptCommandFlags) {}

		public SAPGuiMenubarTestObject(TestObject obj) : base(obj) {}

		public SAPGuiMenubarTestObject(TestObjectReference obj) : base(obj) {}

		public override object  Invoke(string method)
		{
			return InvokeProxyWithGuiDelay("Invoke", "(L.String;)", method); 
		}

		public override object  Invoke(string method, string methodSignature, object[] args)
		{
			return InvokeProxyWithGuiDelay("Invoke", "(L.String;L.String;[L.Object;)", method, methodSignature,args); 
		}

		public void  SelectMenuItem(Subitem menuHierarchy)
		{
			// The menu route is passed as one Subitem argument (L.script.Subitem;) rather than as
			// separate names. The method is not virtual, so a subclass cannot override it.
			InvokeProxyWithGuiDelay("SelectMenuItem", "(L.script.Subitem;)", menuHierarchy); 
		}
	}
}
