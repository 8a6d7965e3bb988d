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
	/// No fields are added to the base.
	/// </summary>
	public class DojoSplitContainerTestObject : GuiTestObject {
	/// <summary>
	/// Each of the five constructors passes its arguments straight to the base.
	/// </summary>
	public DojoSplitContainerTestObject(MelleVan.Ft.Object.Map.SpyMappedTestObject mappedObject) : base(mappedObject) {
	}  
	public DojoSplitContainerTestObject(MelleVan.Ft.Object.Map.SpyMappedTestObject mappedObject, TestObject anchor) : base(mappedObject, anchor) {
	}  
	public DojoSplitContainerTestObject(MelleVan.Ft.Object.Map.SpyMappedTestObject mappedObject, TestObject anchor, long scriptCommandFlags) : base(mappedObject, anchor, scriptCommandFlags) {
	}  
	public DojoSplitContainerTestObject(MelleVan.Ft.Object.TestObjectReference @ref) : base(@ref) {
	}  
	public DojoSplitContainerTestObject(TestObject obj) : base(obj) {
	}  

	/// <summary>
	/// Sends one int argument with the descriptor "(I)"; no sizer index is sent in this form.
	/// </summary>
	public virtual void SetSizerPosition(int sizerPosition) {
		this.InvokeProxyWithGuiDelay("SetSizerPosition", "(I)", new object[] { sizerPosition });
	}

	/// <summary>
	/// The index comes before the position in both the array and the "(II)" descriptor. For
	/// example, SetSizerPosition(1, 300) sends {1, 300}.
	/// </summary>
	public virtual void SetSizerPosition(int sizerIndex, int sizerPosition) {
		this.InvokeProxyWithGuiDelay("SetSizerPosition", "(II)", new object[] { sizerIndex, sizerPosition });
	}
}
}
