/*
 * Wraps a mapped color palette for test scripts, exposing one action that forwards a color name
 * through the inherited proxy call. Lookup, anchoring and command flags are handled by the
 * GuiTestObject constructors it chains to.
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
	/// No fields are added, so instances carry only base state.
	/// </summary>
	public class DojoColorPaletteTestObject : GuiTestObject {
	/// <summary>
	/// All five constructors forward their arguments unchanged to the base.
	/// </summary>
	public DojoColorPaletteTestObject(MelleVan.Ft.Object.Map.SpyMappedTestObject mappedObject) : base(mappedObject) {
	}  
	public DojoColorPaletteTestObject(MelleVan.Ft.Object.Map.SpyMappedTestObject mappedObject, TestObject anchor) : base(mappedObject, anchor) {
	}  
	public DojoColorPaletteTestObject(MelleVan.Ft.Object.Map.SpyMappedTestObject mappedObject, TestObject anchor, long scriptCommandFlags) : base(mappedObject, anchor, scriptCommandFlags) {
	}  
	public DojoColorPaletteTestObject(MelleVan.Ft.Object.TestObjectReference @ref) : base(@ref) {
	}  
	public DojoColorPaletteTestObject(TestObject obj) : base(obj) {
	}  

	/// <summary>
	/// The color name goes through as the only array entry, matching the one-string descriptor,
	/// under the name "selectColor".
	/// </summary>
	public virtual void SelectColor(string colorName) {
		this.InvokeProxyWithGuiDelay("selectColor", "(L.String;)V", new object[] { colorName });
	}
}
}
