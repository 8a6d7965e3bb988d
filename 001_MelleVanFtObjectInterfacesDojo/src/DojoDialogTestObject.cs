/*
 * Wraps a mapped dialog for test scripts. Its single action forwards a proxy call with no
 * arguments, and all other behavior is inherited from GuiTestObject.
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
	/// Holds no fields, so everything is inherited.
	/// </summary>
	public class DojoDialogTestObject : GuiTestObject {
	/// <summary>
	/// The five constructors each forward their arguments unchanged to the matching base
	/// constructor.
	/// </summary>
	public DojoDialogTestObject(MelleVan.Ft.Object.Map.SpyMappedTestObject mappedObject) : base(mappedObject) {
	}  
	public DojoDialogTestObject(MelleVan.Ft.Object.Map.SpyMappedTestObject mappedObject, TestObject anchor) : base(mappedObject, anchor) {
	}  
	public DojoDialogTestObject(MelleVan.Ft.Object.Map.SpyMappedTestObject mappedObject, TestObject anchor, long scriptCommandFlags) : base(mappedObject, anchor, scriptCommandFlags) {
	}  
	public DojoDialogTestObject(MelleVan.Ft.Object.TestObjectReference @ref) : base(@ref) {
	}  
	public DojoDialogTestObject(TestObject obj) : base(obj) {
	}  

	/// <summary>
	/// The C# method and the name it sends are both lowercase "close". The descriptor and the
	/// argument array are both null because the call takes no parameters.
	/// </summary>
	public virtual void close() {
		this.InvokeProxyWithGuiDelay("close",null,null);
	}
}
}
