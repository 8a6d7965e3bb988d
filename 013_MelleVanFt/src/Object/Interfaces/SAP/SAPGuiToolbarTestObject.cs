/*
 * Exposes a toolbar's child lookup, focus and state calls to test scripts by forwarding each one
 * to InvokeProxyWithGuiDelay on the GuiTestObject base. The single finders return null through an
 * as cast when the reply is not a TestObject. The FindAll variants return an empty array instead,
 * so callers test for null with the first kind and check Length with the second. The constructors
 * only pass their arguments to the base.
 */
namespace MelleVan.Ft.Object.Interfaces.SAP
{
	using System;
	using MelleVan.Ft.Object;
	using MelleVan.Ft.Object.Map;
	using MelleVan.Ft.Script;
	using MelleVan.Ft.Vu;
	using MelleVan.Ft.Wswplugin;

	
	
	public class SAPGuiToolbarTestObject : GuiTestObject
	{
		
		
		public const System.String CLASSNAME = "SAPGuiToolbar";
		
		
		public SAPGuiToolbarTestObject(SpyMappedTestObject mappedObject):base(mappedObject)
		{
		}
		
		
		public SAPGuiToolbarTestObject(SpyMappedTestObject mappedObject, TestObject anchor):base(mappedObject, anchor)
		{
		}
		
		
		public SAPGuiToolbarTestObject(SpyMappedTestObject mappedObject, TestObject anchor, long scriptCommandFlags):base(mappedObject, anchor, scriptCommandFlags)
		{
		}
		

		public SAPGuiToolbarTestObject(TestObject obj):base(obj)
		{
		}
		

		public SAPGuiToolbarTestObject(TestObjectReference obj):base(obj)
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
			// (L.String;Z) pairs the id with the Boolean raiseEx flag. Whatever raiseEx is set to,
			// a non-TestObject reply still becomes null here rather than an exception.
			return InvokeProxyWithGuiDelay("FindById", "(L.String;Z)", new System.Object[]{id, raiseEx}) as TestObject;
		}
		
		public TestObject FindByNameEx(System.String name, System.Int64 type)
		{
			// J marks the Int64 type argument, unlike FindByName, whose type is a string.
			return InvokeProxyWithGuiDelay("FindByNameEx", "(L.String;J)", new System.Object[]{name, type}) as TestObject;
		}
		
		public TestObject[] FindAllByName(System.String name, System.String type)
		{
			// The empty default keeps the return non-null when the reply is null or of another
			// type.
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
		
		public virtual void  SetFocus()
		{
			InvokeProxyWithGuiDelay("SetFocus");
		}
		
		public TestObject[] DumpState(System.String innerObject)
		{
			// Unlike the finders, a reply of the wrong type throws InvalidCastException here,
			// while a null reply is returned as null.
			return (TestObject[]) InvokeProxyWithGuiDelay("DumpState", "(L.String;)", new System.Object[]{innerObject});
		}
		
		public System.Boolean Visualize(System.Boolean on, System.String innerObject)
		{
			return (System.Boolean) InvokeProxyWithGuiDelay("Visualize", "(ZL.String;)", new System.Object[]{(System.Boolean) on, innerObject});
		}
	}
}
