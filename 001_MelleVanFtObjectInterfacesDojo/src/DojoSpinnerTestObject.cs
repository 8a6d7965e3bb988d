/*
 * Wraps a mapped spinner for test scripts. Its two parameterless actions forward a proxy call by
 * name alone, leaving the descriptor and arguments null, and all other behavior is inherited from
 * GuiTestObject.
 */
using System;
using ZenbeRo.Util;
using MelleVan.Ft.Script;
using MelleVan.Ft.Log;
using MelleVan.Ft.Vp;
using MelleVan.Ft.Value;
using MelleVan.Ft.Wrappings;
using MelleVan.Ft.Async;
using MelleVan.Ft.Datapool;
using MelleVan.Ft.Applet;
using MelleVan.Ft;
using MelleVan.Ft.Object.Interfaces;
using MelleVan.Ft.Object.Interfaces.GUI;

namespace MelleVan.Ft.Object.Interfaces.Dojo {
	/// <summary>
	/// Declares no fields.
	/// </summary>
	public class DojoSpinnerTestObject : GuiTestObject {
	/// <summary>
	/// Each constructor forwards its arguments unchanged to the base.
	/// </summary>
	public DojoSpinnerTestObject(MelleVan.Ft.Object.Map.SpyMappedTestObject mappedObject) : base(mappedObject) {
	}  
	public DojoSpinnerTestObject(MelleVan.Ft.Object.Map.SpyMappedTestObject mappedObject, TestObject anchor) : base(mappedObject, anchor) {
	}  
	public DojoSpinnerTestObject(MelleVan.Ft.Object.Map.SpyMappedTestObject mappedObject, TestObject anchor, long scriptCommandFlags) : base(mappedObject, anchor, scriptCommandFlags) {
	}  
	public DojoSpinnerTestObject(MelleVan.Ft.Object.TestObjectReference @ref) : base(@ref) {
	}  
	public DojoSpinnerTestObject(TestObject obj) : base(obj) {
	}  

	/// <summary>
	/// Sends "increment" with a null descriptor and a null argument array. Each invocation issues
	/// one call, so stepping several times means calling this repeatedly.
	/// </summary>
	public virtual void increment() {
		this.InvokeProxyWithGuiDelay("increment",null,null);
	}

	/// <summary>
	/// Mirror of increment, sending "decrement" with the same null descriptor and arguments.
	/// </summary>
	public virtual void decrement() {
		this.InvokeProxyWithGuiDelay("decrement",null,null);
	}
}
}
