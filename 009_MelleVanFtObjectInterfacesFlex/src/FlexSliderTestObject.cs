/*
 * Wraps a slider control for test scripts. Its five constructors hand their arguments unchanged to
 * FlexObjectTestObject. Each change overload passes three things to InvokeProxyWithGuiDelay: the
 * name "change", a type-signature string and an argument array.
 */
using System;
using System.Runtime.CompilerServices;
using MelleVan.Ft.Script;
using MelleVan.Ft.Io;
using MelleVan.Ft.Object;
using MelleVan.Ft.Valid;
using MelleVan.Ft.Object.Interfaces;
using MelleVan.Ft.Object.Map;
using MelleVan.Ft.Vp;
namespace MelleVan.Ft.Object.Interfaces.Flex
{
	public class FlexSliderTestObject : FlexObjectTestObject
	{
		public FlexSliderTestObject(SpyMappedTestObject mappedObject) : base(mappedObject)
		{
		}
		public FlexSliderTestObject(SpyMappedTestObject mappedObject, TestObject anchor) : base(mappedObject, anchor)
		{
		}
		public FlexSliderTestObject(SpyMappedTestObject mappedObject, TestObject anchor, long scriptCommandFlags) : base(mappedObject, anchor, scriptCommandFlags)
		{
		}
		public FlexSliderTestObject(TestObjectReference ref_Renamed) : base(ref_Renamed)
		{
		}
		public FlexSliderTestObject(TestObject obj) : base(obj)
		{
		}
		public virtual void change(Subitem itemName)
		{
			this.InvokeProxyWithGuiDelay("change", "(L.script.Subitem;)", new object[]{itemName});
		}
		public virtual void change(Subitem subitem, int thumbIndex)
		{
			this.InvokeProxyWithGuiDelay("change", "(L.script.Subitem;I)", new object[]{subitem, thumbIndex});
		}
		public virtual void change(Subitem subitem, int thumbIndex, string clickTarget)
		{
			// Each added parameter appends one entry to both the signature and the array, so the
			// two must always be edited together to stay matched.
			this.InvokeProxyWithGuiDelay("change", "(L.script.Subitem;IL.String;)", new object[]{subitem, thumbIndex, clickTarget});
		}
		public virtual void change(Subitem subitem, int thumbIndex, string clickTarget, string triggerEvent)
		{
			this.InvokeProxyWithGuiDelay("change", "(L.script.Subitem;IL.String;L.String;)", new object[]{subitem, thumbIndex, clickTarget, triggerEvent});
		}
	}
}
