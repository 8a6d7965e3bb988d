/*
 * Wraps a screen's user area: context-menu selection, scrolling, focus and child lookup each
 * forward a name, a signature string and an argument array to the inherited proxy methods. Most
 * calls use InvokeProxyWithGuiDelay, and only FindByLabel uses InvokeProxy. No state is held, and
 * the constructors only pass their arguments to GuiTestObject.
 */
namespace MelleVan.Ft.Object.Interfaces.SAP
{
	using System;
	using MelleVan.Ft.Object;
	using MelleVan.Ft.Object.Map;
	using MelleVan.Ft.Script;
	using MelleVan.Ft.Vu;
	using MelleVan.Ft.Wswplugin;


	
	public class SAPGuiUserAreaTestObject : GuiTestObject
	{
		
		public void  SelectContextMenuItem(System.String functionCode)
		{
			InvokeProxyWithGuiDelay("SelectContextMenuItem", "(L.String;)", new System.Object[]{functionCode});
		}
		
		/// <summary>
		/// The proxy is called with the name SelectContextMenuItemByPosition, which differs from
		/// this method's name. The position description string is sent as given.
		/// </summary>
		public void  SelectContextMenuByPosition(System.String positionDesc)
		{
			InvokeProxyWithGuiDelay("SelectContextMenuItemByPosition", "(L.String;)", new System.Object[]{positionDesc});
		}
		
		/// <summary>
		/// Builds the two-element argument array step by step. The result has the same shape as the
		/// inline arrays used elsewhere, with Text first and Type second to match the signature.
		/// </summary>
		public virtual TestObject FindByLabel(System.String Text, System.String Type)
		{
			System.Object[] args;
			System.String methodSignature;
			args = new System.Object[2];
			args[0] = (System.Object) (Text);
			args[1] = (System.Object) (Type);
			methodSignature = "(L.String;L.String;)";
			// Goes through InvokeProxy rather than InvokeProxyWithGuiDelay. The as cast yields
			// null for any reply that is not a TestObject.
			return InvokeProxy("FindByLabel", methodSignature, args) as TestObject;
		}
		
		public virtual void  SetVerticalScrollBar(Position pos)
		{
			// The Position object is passed unchanged under the (L.script.Position;) signature.
			// The vertical and horizontal setters differ only in the proxy name.
			InvokeProxyWithGuiDelay("SetVerticalScrollBar", "(L.script.Position;)", new System.Object[]{pos});
		}
		
		public virtual void  SetHorizontalScrollBar(Position pos)
		{
			InvokeProxyWithGuiDelay("SetHorizontalScrollBar", "(L.script.Position;)", new System.Object[]{pos});
		}
		
		public virtual void  SetFocus()
		{
			InvokeProxyWithGuiDelay("SetFocus");
		}
		
		
		public SAPGuiUserAreaTestObject(SpyMappedTestObject mappedObject):base(mappedObject)
		{
		}
		
		
		public SAPGuiUserAreaTestObject(SpyMappedTestObject mappedObject, TestObject anchor):base(mappedObject, anchor)
		{
		}
		
		
		public SAPGuiUserAreaTestObject(SpyMappedTestObject mappedObject, TestObject anchor, long scriptCommandFlags):base(mappedObject, anchor, scriptCommandFlags)
		{
		}
		

		public SAPGuiUserAreaTestObject(TestObject obj):base(obj)
		{
		}
		

		public SAPGuiUserAreaTestObject(TestObjectReference obj):base(obj)
		{
		}
		
		public override object Invoke(System.String method)
		{
			return InvokeProxyWithGuiDelay("Invoke", "(L.String;)", new System.Object[]{method});
		}
		
		public override object Invoke(System.String method, System.String methodSignature, System.Object[] args)
		{
			return InvokeProxyWithGuiDelay("Invoke", "(L.String;L.String;[L.Object;)", new System.Object[]{method, methodSignature, args});
		}
		
		public TestObject FindByName(System.String name, System.String type)
		{
			return InvokeProxyWithGuiDelay("FindByName", "(L.String;L.String;)", new System.Object[]{name, type}) as TestObject;
		}
		
		public TestObject FindById(System.String id, System.Boolean raiseEx)
		{
			// The id goes first and raiseEx second, coded as Z. A non-TestObject reply becomes
			// null through the as cast.
			return InvokeProxyWithGuiDelay("FindById", "(L.String;Z)", new System.Object[]{id, raiseEx}) as TestObject;
		}
		
		public TestObject FindByNameEx(System.String name, System.Int64 type)
		{
			return InvokeProxyWithGuiDelay("FindByNameEx", "(L.String;J)", new System.Object[]{name, type}) as TestObject;
		}
		
		public TestObject[] FindAllByName(System.String name, System.String type)
		{
			// An empty array is returned when the reply is null or not a TestObject[], so callers
			// can iterate without a null check.
			TestObject[] result = new TestObject[0];
			System.Object response =  InvokeProxyWithGuiDelay("FindAllByName", "(L.String;L.String;)", new System.Object[]{name, type});
			if (response is TestObject[])
				result = (TestObject[]) response;
			return result;
		}
		
		public TestObject[] FindAllByNameEx(System.String name, System.Int64 type)
		{
			TestObject[] result = new TestObject[0];
			System.Object response =  InvokeProxyWithGuiDelay("FindAllByNameEx", "(L.String;J)", new System.Object[]{name, type});
			if (response is TestObject[])
				result = (TestObject[]) response;
			return result;
		}
		
		public TestObject[] DumpState(System.String innerObject)
		{
			// A null reply is returned as null, but any other non-array reply throws
			// InvalidCastException.
			return (TestObject[]) InvokeProxyWithGuiDelay("DumpState", "(L.String;)", new System.Object[]{innerObject});
		}
		
		public System.Boolean Visualize(System.Boolean on, System.String innerObject)
		{
			// The on flag is boxed first to match Z. Unboxing the reply throws
			// NullReferenceException on null and InvalidCastException on a value of another type.
			return (System.Boolean) InvokeProxyWithGuiDelay("Visualize", "(ZL.String;)", new System.Object[]{(System.Boolean) on, innerObject});
		}
	}
}
