/*
 * Wraps a mapped combo box for test scripts. It inherits from SelectGuiSubitemTestObject and adds
 * a text-entry action that forwards its string through the inherited proxy call.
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
	/// Unlike most wrappers in this namespace, the base is SelectGuiSubitemTestObject rather than
	/// GuiTestObject, so everything it inherits comes from that class instead.
	/// </summary>
	public class DojoComboboxTestObject : SelectGuiSubitemTestObject {
	/// <summary>
	/// Every constructor passes its arguments unchanged to the base constructor of the same shape.
	/// </summary>
	public DojoComboboxTestObject(MelleVan.Ft.Object.Map.SpyMappedTestObject mappedObject) : base(mappedObject) {
	}  
	public DojoComboboxTestObject(MelleVan.Ft.Object.Map.SpyMappedTestObject mappedObject, TestObject anchor) : base(mappedObject, anchor) {
	}  
	public DojoComboboxTestObject(MelleVan.Ft.Object.Map.SpyMappedTestObject mappedObject, TestObject anchor, long scriptCommandFlags) : base(mappedObject, anchor, scriptCommandFlags) {
	}  
	public DojoComboboxTestObject(MelleVan.Ft.Object.TestObjectReference @ref) : base(@ref) {
	}  
	public DojoComboboxTestObject(TestObject obj) : base(obj) {
	}  

	/// <summary>
	/// Forwards the text as the single argument under the name "setText" with a one-string
	/// descriptor.
	/// </summary>
	public virtual void SetText(string textValue) {
		this.InvokeProxyWithGuiDelay("setText", "(L.String;)V", new object[] { textValue });
	}
}
}
