/*
 * Wraps a mapped accordion control for test scripts. It turns a pane selection into an inherited
 * proxy call made of a method name, a parameter-type descriptor and an argument array. Everything
 * else, including how the target is located, comes from the GuiTestObject base.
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
	/// Adds no fields, so every instance holds only the state its base constructor sets up.
	/// </summary>
	public class DojoAccordionTestObject : GuiTestObject {
	/// <summary>
	/// Each of the five constructors hands its arguments unchanged to the base constructor with the
	/// same parameter list.
	/// </summary>
	public DojoAccordionTestObject(MelleVan.Ft.Object.Map.SpyMappedTestObject mappedObject) : base(mappedObject) {
	}  
	public DojoAccordionTestObject(MelleVan.Ft.Object.Map.SpyMappedTestObject mappedObject, TestObject anchor) : base(mappedObject, anchor) {
	}  
	public DojoAccordionTestObject(MelleVan.Ft.Object.Map.SpyMappedTestObject mappedObject, TestObject anchor, long scriptCommandFlags) : base(mappedObject, anchor, scriptCommandFlags) {
	}  
	public DojoAccordionTestObject(MelleVan.Ft.Object.TestObjectReference @ref) : base(@ref) {
	}  
	public DojoAccordionTestObject(TestObject obj) : base(obj) {
	}  

	/// <summary>
	/// Sends the lowercase name "select" with a one-string descriptor and the label as the single
	/// argument.
	/// </summary>
	public virtual void Select(string paneLabel) {
		this.InvokeProxyWithGuiDelay("select", "(L.String;)V", new object[] { paneLabel });
	}

	/// <summary>
	/// The descriptor lists the modifiers type before the string, matching the order of the
	/// argument array, so the two must be edited together.
	/// </summary>
	public virtual void Select(MelleVan.Ft.Script.MouseModifiers modifiers, string paneLabel) {
		this.InvokeProxyWithGuiDelay("select", "(L.MouseMods;L.String;)V", new object[] { modifiers, paneLabel });
	}
}
}
