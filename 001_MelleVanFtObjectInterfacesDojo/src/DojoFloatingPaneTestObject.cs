/*
 * Wraps a mapped floating pane for test scripts as a TopLevelTestObject rather than a
 * GuiTestObject. It adds one action that forwards a string item through the inherited proxy call.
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
	/// Derives from TopLevelTestObject, so its inherited members differ from those of the
	/// GuiTestObject-based wrappers in this namespace.
	/// </summary>
	public class DojoFloatingPaneTestObject : TopLevelTestObject {
	/// <summary>
	/// Each constructor hands its arguments to the base constructor with the same parameters.
	/// </summary>
	public DojoFloatingPaneTestObject(MelleVan.Ft.Object.Map.SpyMappedTestObject mappedObject) : base(mappedObject) {
	}  
	public DojoFloatingPaneTestObject(MelleVan.Ft.Object.Map.SpyMappedTestObject mappedObject, TestObject anchor) : base(mappedObject, anchor) {
	}  
	public DojoFloatingPaneTestObject(MelleVan.Ft.Object.Map.SpyMappedTestObject mappedObject, TestObject anchor, long scriptCommandFlags) : base(mappedObject, anchor, scriptCommandFlags) {
	}  
	public DojoFloatingPaneTestObject(MelleVan.Ft.Object.TestObjectReference @ref) : base(@ref) {
	}  
	public DojoFloatingPaneTestObject(TestObject obj) : base(obj) {
	}  

	/// <summary>
	/// Sends "select" with a one-string descriptor and the item as the only argument, the same call
	/// shape the accordion and tab container wrappers use.
	/// </summary>
	public virtual void Select(string item) {
		this.InvokeProxyWithGuiDelay("select", "(L.String;)V", new object[] { item });
	}
}
}
