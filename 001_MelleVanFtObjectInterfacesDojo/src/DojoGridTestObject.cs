/*
 * Wraps a mapped grid for test scripts. It inherits from StatelessGuiSubitemTestObject and adds a
 * scroll action that passes two System.Drawing.Point values through the inherited proxy call.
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
	/// Shares its StatelessGuiSubitemTestObject base with the menu wrapper and adds no fields.
	/// </summary>
	public class DojoGridTestObject : StatelessGuiSubitemTestObject {
	/// <summary>
	/// All five constructors forward their arguments unchanged to the base.
	/// </summary>
	public DojoGridTestObject(MelleVan.Ft.Object.Map.SpyMappedTestObject mappedObject) : base(mappedObject) {
	}  
	public DojoGridTestObject(MelleVan.Ft.Object.Map.SpyMappedTestObject mappedObject, TestObject anchor) : base(mappedObject, anchor) {
	}  
	public DojoGridTestObject(MelleVan.Ft.Object.Map.SpyMappedTestObject mappedObject, TestObject anchor, long scriptCommandFlags) : base(mappedObject, anchor, scriptCommandFlags) {
	}  
	public DojoGridTestObject(MelleVan.Ft.Object.TestObjectReference @ref) : base(@ref) {
	}  
	public DojoGridTestObject(TestObject obj) : base(obj) {
	}  

	/// <summary>
	/// The descriptor names two Point parameters, matching the array order of fromPt then toPt. For
	/// example, fromPt (10, 200) and toPt (10, 50) are sent in exactly that order.
	/// </summary>
	public virtual void scroll(System.Drawing.Point fromPt, System.Drawing.Point toPt) {
		this.InvokeProxyWithGuiDelay("scroll", "(L.Point;L.Point;)V", new object[] { fromPt, toPt });
	}
}
}
