/*
 * Wraps a mapped tree for test scripts, turning clicks, double clicks, repeated clicks, expansion
 * and collapse into proxy calls addressed by a Subitem path. Every action goes through the
 * inherited proxy call with a name, a descriptor and an argument array whose order the descriptor
 * mirrors. Overloads with modifiers put them ahead of the path, and the repeated-click forms put
 * the count first. GuiTestObject supplies the rest.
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
	/// Inherits from GuiTestObject rather than a subitem base, and adds no fields.
	/// </summary>
	public class DojoTreeTestObject : GuiTestObject {
	/// <summary>
	/// Each constructor forwards its arguments unchanged to the base.
	/// </summary>
	public DojoTreeTestObject(MelleVan.Ft.Object.Map.SpyMappedTestObject mappedObject) : base(mappedObject) {
	}  
	public DojoTreeTestObject(MelleVan.Ft.Object.Map.SpyMappedTestObject mappedObject, TestObject anchor) : base(mappedObject, anchor) {
	}  
	public DojoTreeTestObject(MelleVan.Ft.Object.Map.SpyMappedTestObject mappedObject, TestObject anchor, long scriptCommandFlags) : base(mappedObject, anchor, scriptCommandFlags) {
	}  
	public DojoTreeTestObject(MelleVan.Ft.Object.TestObjectReference @ref) : base(@ref) {
	}  
	public DojoTreeTestObject(TestObject obj) : base(obj) {
	}  

	/// <summary>
	/// The path is the only argument, described by a single Subitem entry.
	/// </summary>
	public virtual void Click(MelleVan.Ft.Script.Subitem Path) {
		this.InvokeProxyWithGuiDelay("Click", "(L.script.Subitem;)", new object[] { Path });
	}

	/// <summary>
	/// Sends the modifiers and then the path, in that order in both the descriptor and the array.
	/// </summary>
	public virtual void Click(MelleVan.Ft.Script.MouseModifiers modifiers, MelleVan.Ft.Script.Subitem Path) {
		this.InvokeProxyWithGuiDelay("Click", "(L.MouseMods;L.script.Subitem;)", new object[] { modifiers, Path });
	}

	/// <summary>
	/// The C# method name is lowercase, but the call sends "Expand".
	/// </summary>
	public virtual void expand(MelleVan.Ft.Script.Subitem path) {
		this.InvokeProxyWithGuiDelay("Expand", "(L.script.Subitem;)", new object[] { path });
	}

	/// <summary>
	/// Likewise sends "Collapse" with a capital C.
	/// </summary>
	public virtual void collapse(MelleVan.Ft.Script.Subitem path) {
		this.InvokeProxyWithGuiDelay("Collapse", "(L.script.Subitem;)", new object[] { path });
	}

	/// <summary>
	/// Sent as "doubleClick", spelled the same as the method.
	/// </summary>
	public virtual void doubleClick(MelleVan.Ft.Script.Subitem path) {
		this.InvokeProxyWithGuiDelay("doubleClick", "(L.script.Subitem;)", new object[] { path });
	}

	/// <summary>
	/// Puts the modifiers ahead of the path, as in the modifier click.
	/// </summary>
	public virtual void doubleClick(MelleVan.Ft.Script.MouseModifiers modifiers, MelleVan.Ft.Script.Subitem path) {
		this.InvokeProxyWithGuiDelay("doubleClick", "(L.MouseMods;L.script.Subitem;)", new object[] { modifiers, path });
	}

	public virtual void nClick(int count, MelleVan.Ft.Script.Subitem path) {
		this.InvokeProxyWithGuiDelay("nClick", "(IL.script.Subitem;)", new object[] { count, path });
	}

	/// <summary>
	/// The order is count, modifiers, path, matching I, MouseMods and Subitem in the descriptor.
	/// </summary>
	public virtual void nClick(int count, MelleVan.Ft.Script.MouseModifiers modifiers, MelleVan.Ft.Script.Subitem path) {
		this.InvokeProxyWithGuiDelay("nClick", "(IL.MouseMods;L.script.Subitem;)", new object[] { count, modifiers, path });
	}
}
}
