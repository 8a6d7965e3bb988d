/*
 * Drives a text field: SetText, SetCaretPosition, focus, context menu and the state calls each
 * forward a method name, a signature string and an argument array to InvokeProxyWithGuiDelay on
 * the TextGuiTestObject base, with no state kept here.
 */
namespace MelleVan.Ft.Object.Interfaces.SAP
{
	using System;
	using MelleVan.Ft.Object;
	using MelleVan.Ft.Object.Map;
	using MelleVan.Ft.Script;
	using MelleVan.Ft.Vu;
	using MelleVan.Ft.Wswplugin;


	
	public class SAPGuiTextTestObject : TextGuiTestObject
	{
		
		public virtual void  SetCaretPosition(System.Int32 position)
		{
			// (I) marks the single Int32 argument. The position is sent without any range check in
			// this class.
			InvokeProxyWithGuiDelay("SetCaretPosition", "(I)", new System.Object[]{position});
		}
		
		public virtual void  SetFocus()
		{
			InvokeProxyWithGuiDelay("SetFocus");
		}
		
		public virtual void  SetText(System.String text)
		{
			InvokeProxyWithGuiDelay("SetText", "(L.String;)", new System.Object[]{text});
		}
		
		
		public SAPGuiTextTestObject(SpyMappedTestObject mappedObject):base(mappedObject)
		{
		}
		
		
		public SAPGuiTextTestObject(SpyMappedTestObject mappedObject, TestObject anchor):base(mappedObject, anchor)
		{
		}
		
		
		public SAPGuiTextTestObject(SpyMappedTestObject mappedObject, TestObject anchor, long scriptCommandFlags):base(mappedObject, anchor, scriptCommandFlags)
		{
		}

		public SAPGuiTextTestObject(TestObjectReference obj):base(obj)
		{
		}
		

		public SAPGuiTextTestObject(TestObject obj):base(obj)
		{
		}
		
		/// <summary>
		/// Here both Invoke overloads use InvokeProxyWithGuiDelay, so a dynamic call takes the same
		/// path as the named actions.
		/// </summary>
		public override object Invoke(System.String method)
		{
			return InvokeProxyWithGuiDelay("Invoke", "(L.String;)", new System.Object[]{method});
		}
		
		public override object Invoke(System.String method, System.String methodSignature, System.Object[] args)
		{
			// The caller's args array is nested as the third element, matching [L.Object; at the
			// end of the outer signature.
			return InvokeProxyWithGuiDelay("Invoke", "(L.String;L.String;[L.Object;)", new System.Object[]{method, methodSignature, args});
		}
		
		public TestObject[] DumpState(System.String innerObject)
		{
			// A null reply is returned as null, while any reply that is not a TestObject[] throws
			// InvalidCastException.
			return (TestObject[]) InvokeProxyWithGuiDelay("DumpState", "(L.String;)", new System.Object[]{innerObject});
		}
		
		public System.Boolean Visualize(System.Boolean on, System.String innerObject)
		{
			return (System.Boolean) InvokeProxyWithGuiDelay("Visualize", "(ZL.String;)", new System.Object[]{(System.Boolean) on, innerObject});
		}
		
		public virtual void  ShowContextMenu()
		{
			InvokeProxyWithGuiDelay("ShowContextMenu");
		}
	}
}
