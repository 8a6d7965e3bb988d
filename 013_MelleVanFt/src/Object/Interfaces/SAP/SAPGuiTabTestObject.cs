/*
 * Drives a tab control from test scripts. Each method packs its arguments into an object array,
 * pairs the array with a signature string whose codes follow the C# parameter order, and forwards
 * the call by name through the inherited InvokeProxy or InvokeProxyWithGuiDelay. No state is kept
 * here, and the constructors only pass their arguments to GuiTestObject. Each reply comes back as
 * object and is converted with as, is or a direct cast, and that choice decides whether a bad
 * reply gives null, an empty array or an exception.
 */
namespace MelleVan.Ft.Object.Interfaces.SAP
{
	using System;
	using MelleVan.Ft.Object;
	using MelleVan.Ft.Object.Map;
	using MelleVan.Ft.Script;
	using MelleVan.Ft.Vu;
	using MelleVan.Ft.Wswplugin;


	
	public class SAPGuiTabTestObject : GuiTestObject
	{
		
		public virtual void  ScrollToLeft()
		{
			InvokeProxyWithGuiDelay("ScrollToLeft");
		}
		
		public virtual void Select()
		{
			InvokeProxyWithGuiDelay("Select");
		}
		
		
		public SAPGuiTabTestObject(SpyMappedTestObject mappedObject):base(mappedObject)
		{
		}
		
		
		public SAPGuiTabTestObject(SpyMappedTestObject mappedObject, TestObject anchor):base(mappedObject, anchor)
		{
		}
		
		
		public SAPGuiTabTestObject(SpyMappedTestObject mappedObject, TestObject anchor, long scriptCommandFlags):base(mappedObject, anchor, scriptCommandFlags)
		{
		}

		public SAPGuiTabTestObject(TestObjectReference obj):base(obj)
		{
		}
		

		public SAPGuiTabTestObject(TestObject obj):base(obj)
		{
		}
		
		/// <summary>
		/// Unlike the finders below, both Invoke overloads go through InvokeProxy rather than
		/// InvokeProxyWithGuiDelay.
		/// </summary>
		public override object Invoke(System.String method)
		{
			return InvokeProxy("Invoke", "(L.String;)", new System.Object[]{method});
		}
		
		public override object Invoke(System.String method, System.String methodSignature, System.Object[] args)
		{
			return InvokeProxy("Invoke", "(L.String;L.String;[L.Object;)", new System.Object[]{method, methodSignature, args});
		}
		
		public TestObject FindByName(System.String name, System.String type)
		{
			// The as cast turns any reply that is not a TestObject, null included, into null
			// instead of throwing.
			return InvokeProxyWithGuiDelay("FindByName", "(L.String;L.String;)", new System.Object[]{name, type}) as TestObject;
		}
		
		public TestObject FindById(System.String id, System.Boolean raiseEx)
		{
			return InvokeProxyWithGuiDelay("FindById", "(L.String;Z)", new System.Object[]{id, raiseEx}) as TestObject;
		}
		
		public TestObject FindByNameEx(System.String name, System.Int64 type)
		{
			return InvokeProxyWithGuiDelay("FindByNameEx", "(L.String;J)", new System.Object[]{name, type}) as TestObject;
		}
		
		public TestObject[] FindAllByName(System.String name, System.String type)
		{
			// Starts as an empty array, so a null or non-array reply yields zero elements and
			// never null.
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
		
		public virtual void SetFocus()
		{
			InvokeProxyWithGuiDelay("SetFocus");
		}
		
		public TestObject[] DumpState(System.String innerObject)
		{
			// Direct cast: a null reply passes through as null, but a reply of another type throws
			// InvalidCastException.
			return (TestObject[]) InvokeProxyWithGuiDelay("DumpState", "(L.String;)", new System.Object[]{innerObject});
		}
		
		public System.Boolean Visualize(System.Boolean on, System.String innerObject)
		{
			// The signature (ZL.String;) puts the Boolean first and the string second, matching
			// the array. Unboxing the reply throws if it is null or not a Boolean.
			return (System.Boolean) InvokeProxyWithGuiDelay("Visualize", "(ZL.String;)", new System.Object[]{(System.Boolean) on, innerObject});
		}
	}
}
