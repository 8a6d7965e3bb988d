/*
 * Wraps a mapped calendar widget for test scripts. Its one action forwards an inherited proxy call
 * with no descriptor and no arguments, and lookup and all other behavior come from GuiTestObject.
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
	/// Declares no fields of its own, so all state lives in the base.
	/// </summary>
	public class DojoCalendarTestObject : GuiTestObject {
	/// <summary>
	/// The five constructors pass their arguments straight to the matching base constructors.
	/// </summary>
	public DojoCalendarTestObject(MelleVan.Ft.Object.Map.SpyMappedTestObject mappedObject) : base(mappedObject) {
	}  
	public DojoCalendarTestObject(MelleVan.Ft.Object.Map.SpyMappedTestObject mappedObject, TestObject anchor) : base(mappedObject, anchor) {
	}  
	public DojoCalendarTestObject(MelleVan.Ft.Object.Map.SpyMappedTestObject mappedObject, TestObject anchor, long scriptCommandFlags) : base(mappedObject, anchor, scriptCommandFlags) {
	}  
	public DojoCalendarTestObject(MelleVan.Ft.Object.TestObjectReference @ref) : base(@ref) {
	}  
	public DojoCalendarTestObject(TestObject obj) : base(obj) {
	}  

	/// <summary>
	/// Passes null for both the descriptor and the argument array, the pattern used here for
	/// actions without parameters. The name sent is "Hide" with a capital H.
	/// </summary>
	public virtual void Hide() {
		this.InvokeProxyWithGuiDelay("Hide",null,null);
	}
}
}
