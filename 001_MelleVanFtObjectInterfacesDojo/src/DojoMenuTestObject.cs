/*
 * Wraps a mapped menu for test scripts. Clicks and hovers are addressed by a Subitem and forwarded
 * through the inherited proxy call as a name, a descriptor whose types mirror the argument order,
 * and the arguments. StatelessGuiSubitemTestObject supplies the rest.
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
	public class DojoMenuTestObject : StatelessGuiSubitemTestObject {
	/// <summary>
	/// The constructors pass their arguments through to the matching base constructors.
	/// </summary>
	public DojoMenuTestObject(MelleVan.Ft.Object.Map.SpyMappedTestObject mappedObject) : base(mappedObject) {
	}  
	public DojoMenuTestObject(MelleVan.Ft.Object.Map.SpyMappedTestObject mappedObject, TestObject anchor) : base(mappedObject, anchor) {
	}  
	public DojoMenuTestObject(MelleVan.Ft.Object.Map.SpyMappedTestObject mappedObject, TestObject anchor, long scriptCommandFlags) : base(mappedObject, anchor, scriptCommandFlags) {
	}  
	public DojoMenuTestObject(MelleVan.Ft.Object.TestObjectReference @ref) : base(@ref) {
	}  
	public DojoMenuTestObject(TestObject obj) : base(obj) {
	}  

	/// <summary>
	/// Sends "Click" with a descriptor naming one Subitem, passing the Subitem as-is as the only
	/// argument.
	/// </summary>
	public virtual void Click(MelleVan.Ft.Script.Subitem PathOrIndex) {
		this.InvokeProxyWithGuiDelay("Click", "(L.script.Subitem;)", new object[] { PathOrIndex });
	}

	/// <summary>
	/// Modifiers come first in both the descriptor and the array, followed by the Subitem; keep the
	/// two in the same order when editing.
	/// </summary>
	public virtual void Click(MelleVan.Ft.Script.MouseModifiers modifiers, MelleVan.Ft.Script.Subitem Path) {
		this.InvokeProxyWithGuiDelay("Click", "(L.MouseMods;L.script.Subitem;)", new object[] { modifiers, Path });
	}

	/// <summary>
	/// Same shape as the one-argument click, but sent under the name "Hover".
	/// </summary>
	public virtual void Hover(MelleVan.Ft.Script.Subitem PathOrIndex) {
		this.InvokeProxyWithGuiDelay("Hover", "(L.script.Subitem;)", new object[] { PathOrIndex });
	}
}
}
