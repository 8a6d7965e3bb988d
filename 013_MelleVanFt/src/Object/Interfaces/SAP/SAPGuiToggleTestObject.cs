/*
 * Drives a toggle control by forwarding Press, SetFocus and SetSelected to InvokeProxyWithGuiDelay
 * on the ToggleGUITestObject base, while the generic Invoke overloads use plain InvokeProxy. No
 * state is kept here, and the constructors only forward to the base.
 */
namespace MelleVan.Ft.Object.Interfaces.SAP
{
	using System;
	using MelleVan.Ft.Object;
	using MelleVan.Ft.Object.Map;
	using MelleVan.Ft.Script;
	using MelleVan.Ft.Vu;
	using MelleVan.Ft.Wswplugin;

	
	
	public class SAPGuiToggleTestObject : ToggleGUITestObject
	{
		
		public virtual void  Press()
		{
			InvokeProxyWithGuiDelay("Press");
		}
		
		public virtual void  SetFocus()
		{
			InvokeProxyWithGuiDelay("SetFocus");
		}
		
		public virtual void  SetSelected(System.Boolean select)
		{
			// Both SetSelected overloads send the same proxy name. Only the signature tells them
			// apart: (Z) here and (L.script.State;) below.
			InvokeProxyWithGuiDelay("SetSelected", "(Z)", new System.Object[]{(System.Boolean) select});
		}

		public virtual void  SetSelected(State select)
		{
			InvokeProxyWithGuiDelay("SetSelected", "(L.script.State;)", new System.Object[]{select});
		}
		
		
		public SAPGuiToggleTestObject(SpyMappedTestObject mappedObject):base(mappedObject)
		{
		}
		
		
		public SAPGuiToggleTestObject(SpyMappedTestObject mappedObject, TestObject anchor):base(mappedObject, anchor)
		{
		}
		
		
		public SAPGuiToggleTestObject(SpyMappedTestObject mappedObject, TestObject anchor, long scriptCommandFlags):base(mappedObject, anchor, scriptCommandFlags)
		{
		}

		public SAPGuiToggleTestObject(TestObjectReference obj):base(obj)
		{
		}
		

		public SAPGuiToggleTestObject(TestObject obj):base(obj)
		{
		}
		
		public override object Invoke(System.String method)
		{
			return InvokeProxy("Invoke", "(L.String;)", new System.Object[]{method});
		}
		
		public override object Invoke(System.String method, System.String methodSignature, System.Object[] args)
		{
			// The outer signature (L.String;L.String;[L.Object;) describes the three wrapper
			// elements, not the inner call. The caller's args array is nested as the third
			// element.
			return InvokeProxy("Invoke", "(L.String;L.String;[L.Object;)", new System.Object[]{method, methodSignature, args});
		}
		
		public TestObject[] DumpState(System.String innerObject)
		{
			// A null reply comes back as null, while a reply of another type throws
			// InvalidCastException.
			return (TestObject[]) InvokeProxyWithGuiDelay("DumpState", "(L.String;)", new System.Object[]{innerObject});
		}
		
		public System.Boolean Visualize(System.Boolean on, System.String innerObject)
		{
			// The on flag is boxed to match Z. Unboxing the reply throws on null or on a
			// non-Boolean value.
			return (System.Boolean) InvokeProxyWithGuiDelay("Visualize", "(ZL.String;)", new System.Object[]{(System.Boolean) on, innerObject});
		}
	}
}
