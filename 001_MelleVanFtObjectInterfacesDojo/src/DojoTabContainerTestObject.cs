/*
 * Wraps a mapped tab container for test scripts, forwarding each tab action through the inherited
 * proxy call. Label-based actions carry one string under a one-string descriptor. Navigation
 * actions send only a name, with the descriptor and arguments left null.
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
	/// Inherits from GuiTestObject and adds no fields.
	/// </summary>
	public class DojoTabContainerTestObject : GuiTestObject {
	/// <summary>
	/// The constructors forward their arguments unchanged to the matching base constructors.
	/// </summary>
	public DojoTabContainerTestObject(MelleVan.Ft.Object.Map.SpyMappedTestObject mappedObject) : base(mappedObject) {
	}  
	public DojoTabContainerTestObject(MelleVan.Ft.Object.Map.SpyMappedTestObject mappedObject, TestObject anchor) : base(mappedObject, anchor) {
	}  
	public DojoTabContainerTestObject(MelleVan.Ft.Object.Map.SpyMappedTestObject mappedObject, TestObject anchor, long scriptCommandFlags) : base(mappedObject, anchor, scriptCommandFlags) {
	}  
	public DojoTabContainerTestObject(MelleVan.Ft.Object.TestObjectReference @ref) : base(@ref) {
	}  
	public DojoTabContainerTestObject(TestObject obj) : base(obj) {
	}  

	/// <summary>
	/// Sends "select" with the tab label as the only argument.
	/// </summary>
	public virtual void Select(string tabLabel) {
		this.InvokeProxyWithGuiDelay("select", "(L.String;)V", new object[] { tabLabel });
	}

	/// <summary>
	/// Same one-string shape as select, sent under the name "close".
	/// </summary>
	public virtual void close(string tabLabel) {
		this.InvokeProxyWithGuiDelay("close", "(L.String;)V", new object[] { tabLabel });
	}

	/// <summary>
	/// Takes no parameters, so the descriptor and the argument array are both null.
	/// </summary>
	public virtual void next() {
		this.InvokeProxyWithGuiDelay("next",null,null);
	}

	/// <summary>
	/// Counterpart of next, sending "prev".
	/// </summary>
	public virtual void prev() {
		this.InvokeProxyWithGuiDelay("prev",null,null);
	}

	/// <summary>
	/// Sends "launchMenu" with no descriptor or arguments.
	/// </summary>
	public virtual void launchMenu() {
		this.InvokeProxyWithGuiDelay("launchMenu",null,null);
	}
}
}
