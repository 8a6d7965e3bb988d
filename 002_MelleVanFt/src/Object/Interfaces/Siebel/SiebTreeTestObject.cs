/*
 * Wraps a tree control as a test object. Most members take a Subitem path or index and send it
 * with the "(L.script.Subitem;)" signature through the inherited InvokeProxyWithGuiDelay, casting
 * the result to int, string or bool where they return one. Paging actions send only a proxy name,
 * and Select has both a string overload and a Subitem overload.
 */
using System;
namespace MelleVan.Ft.Object.Interfaces.Siebel
{
	public class SiebTreeTestObject: SiebTestObject
	{
		public const string CLASSNAME = "SiebTree";
		public SiebTreeTestObject(MelleVan.Ft.Object.Map.SpyMappedTestObject mappedObject): base(mappedObject)
		{}
		public SiebTreeTestObject(MelleVan.Ft.Object.Map.SpyMappedTestObject mappedObject, TestObject anchor): base(mappedObject, anchor)
		{}
		public SiebTreeTestObject(MelleVan.Ft.Object.Map.SpyMappedTestObject mappedObject, TestObject anchor, long scriptCommandFlags): base(mappedObject, anchor, scriptCommandFlags)
		{}
		public SiebTreeTestObject(MelleVan.Ft.Object.TestObjectReference ref_Renamed): base(ref_Renamed)
		{}
		public SiebTreeTestObject(TestObject obj): base(obj)
		{}
		public virtual int GetChildCount(MelleVan.Ft.Script.Subitem PathOrIndex)
		{
			object[] parms = new object[]{PathOrIndex};
			// Unboxing to int throws when the result is null or not a boxed int.
			return (int)InvokeProxyWithGuiDelay("GetChildCount", "(L.script.Subitem;)", parms);
		}
		public virtual string GetTreeItemName(MelleVan.Ft.Script.Subitem PathOrIndex)
		{
			object[] parms = new object[]{PathOrIndex};
			// A non-string result makes this cast throw InvalidCastException, while null passes
			// through.
			return (string)InvokeProxyWithGuiDelay("GetTreeItemName", "(L.script.Subitem;)", parms);
		}
		public virtual void NextPage()
		{
			// NextPage and PreviousPage send no arguments and no signature.
			InvokeProxyWithGuiDelay("NextPage");
		}
		public virtual void PreviousPage()
		{
			InvokeProxyWithGuiDelay("PreviousPage");
		}
		public virtual void Expand(MelleVan.Ft.Script.Subitem PathOrIndex)
		{
			object[] parms = new object[]{PathOrIndex};
			// Expand and Collapse share the same Subitem signature and differ only in the proxy
			// name.
			InvokeProxyWithGuiDelay("Expand", "(L.script.Subitem;)", parms);
		}
		public virtual void Collapse(MelleVan.Ft.Script.Subitem PathOrIndex)
		{
			object[] parms = new object[]{PathOrIndex};
			InvokeProxyWithGuiDelay("Collapse", "(L.script.Subitem;)", parms);
		}
		public virtual void Select(string Position)
		{
			object[] parms = new object[]{Position};
			// This string overload sends a "(L.String;)" signature, so the proxy receives a
			// different parameter type than the Subitem overload below.
			InvokeProxyWithGuiDelay("Select", "(L.String;)", parms);
		}
		public virtual void Select(MelleVan.Ft.Script.Subitem PathOrIndex)
		{
			object[] parms = new object[]{PathOrIndex};
			// C# overload resolution picks this version when a Subitem is passed, and the string
			// version when a string is passed.
			InvokeProxyWithGuiDelay("Select", "(L.script.Subitem;)", parms);
		}
		public virtual bool IsExpanded(MelleVan.Ft.Script.Subitem PathOrIndex)
		{
			object[] parms = new object[]{PathOrIndex};
			// The three Is… queries unbox to bool, so a null or non-bool result throws.
			return (bool)InvokeProxyWithGuiDelay("IsExpanded", "(L.script.Subitem;)", parms);
		}
		public virtual bool IsSelected(MelleVan.Ft.Script.Subitem PathOrIndex)
		{
			object[] parms = new object[]{PathOrIndex};
			return (bool)InvokeProxyWithGuiDelay("IsSelected", "(L.script.Subitem;)", parms);
		}
		public virtual bool IsExists(MelleVan.Ft.Script.Subitem PathOrIndex)
		{
			object[] parms = new object[]{PathOrIndex};
			return (bool)InvokeProxyWithGuiDelay("IsExists", "(L.script.Subitem;)", parms);
		}
	}}
