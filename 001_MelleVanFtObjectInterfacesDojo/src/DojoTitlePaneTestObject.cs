/*
 * Wraps a mapped title pane for test scripts with parameterless open and close actions. Each is
 * forwarded through the inherited proxy call with a null descriptor and null arguments.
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
	public class DojoTitlePaneTestObject : GuiTestObject {
	/// <summary>
	/// The constructors pass their arguments straight through to the base.
	/// </summary>
	public DojoTitlePaneTestObject(MelleVan.Ft.Object.Map.SpyMappedTestObject mappedObject) : base(mappedObject) {
	}  
	public DojoTitlePaneTestObject(MelleVan.Ft.Object.Map.SpyMappedTestObject mappedObject, TestObject anchor) : base(mappedObject, anchor) {
	}  
	public DojoTitlePaneTestObject(MelleVan.Ft.Object.Map.SpyMappedTestObject mappedObject, TestObject anchor, long scriptCommandFlags) : base(mappedObject, anchor, scriptCommandFlags) {
	}  
	public DojoTitlePaneTestObject(MelleVan.Ft.Object.TestObjectReference @ref) : base(@ref) {
	}  
	public DojoTitlePaneTestObject(TestObject obj) : base(obj) {
	}  

	/// <summary>
	/// Sends "Close" with a capital C, whereas the dialog and tab container wrappers send "close".
	/// </summary>
	public virtual void Close() {
		this.InvokeProxyWithGuiDelay("Close",null,null);
	}

	/// <summary>
	/// Counterpart of Close, sending "Open" with no descriptor or arguments.
	/// </summary>
	public virtual void Open() {
		this.InvokeProxyWithGuiDelay("Open",null,null);
	}
}
}
