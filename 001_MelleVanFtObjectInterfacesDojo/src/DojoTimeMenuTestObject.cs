/*
 * Wraps a mapped time menu for test scripts, adding one parameterless action forwarded through the
 * inherited proxy call. The rest comes from GuiTestObject.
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
	/// Declares no fields of its own.
	/// </summary>
	public class DojoTimeMenuTestObject : GuiTestObject {
	/// <summary>
	/// The five constructors forward their arguments unchanged to the base.
	/// </summary>
	public DojoTimeMenuTestObject(MelleVan.Ft.Object.Map.SpyMappedTestObject mappedObject) : base(mappedObject) {
	}  
	public DojoTimeMenuTestObject(MelleVan.Ft.Object.Map.SpyMappedTestObject mappedObject, TestObject anchor) : base(mappedObject, anchor) {
	}  
	public DojoTimeMenuTestObject(MelleVan.Ft.Object.Map.SpyMappedTestObject mappedObject, TestObject anchor, long scriptCommandFlags) : base(mappedObject, anchor, scriptCommandFlags) {
	}  
	public DojoTimeMenuTestObject(MelleVan.Ft.Object.TestObjectReference @ref) : base(@ref) {
	}  
	public DojoTimeMenuTestObject(TestObject obj) : base(obj) {
	}  

	/// <summary>
	/// Sends "Hide" with a capital H and a null descriptor and arguments, the same call the
	/// calendar wrapper makes.
	/// </summary>
	public virtual void Hide() {
		this.InvokeProxyWithGuiDelay("Hide",null,null);
	}
}
}
