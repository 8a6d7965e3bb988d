/*
 * Wraps a toolbar as a test object. Each member acts on or queries a toolbar item by name or
 * index, and passes its single argument through the inherited InvokeProxyWithGuiDelay with a
 * one-entry signature. Queries cast the proxy result to bool or string, so a result of another
 * type throws, and for bool so does null.
 */
using System;
namespace MelleVan.Ft.Object.Interfaces.Siebel
{
	public class SiebToolbarTestObject: SiebTestObject
	{
		public const string CLASSNAME = "SiebToolbar";
		public SiebToolbarTestObject(MelleVan.Ft.Object.Map.SpyMappedTestObject mappedObject): base(mappedObject)
		{}
		public SiebToolbarTestObject(MelleVan.Ft.Object.Map.SpyMappedTestObject mappedObject, TestObject anchor): base(mappedObject, anchor)
		{}
		public SiebToolbarTestObject(MelleVan.Ft.Object.Map.SpyMappedTestObject mappedObject, TestObject anchor, long scriptCommandFlags): base(mappedObject, anchor, scriptCommandFlags)
		{}
		public SiebToolbarTestObject(MelleVan.Ft.Object.TestObjectReference ref_Renamed): base(ref_Renamed)
		{}
		public SiebToolbarTestObject(TestObject obj): base(obj)
		{}
		public virtual void PerformAction(string ItemName)
		{
			object[] parms = new object[]{ItemName};
			// The item is picked by ItemName, while the Is… queries take a repository name.
			InvokeProxyWithGuiDelay("PerformAction", "(L.String;)", parms);
		}
		public virtual bool IsControlExists(string ItemRepositoryName)
		{
			object[] parms = new object[]{ItemRepositoryName};
			return (bool)InvokeProxyWithGuiDelay("IsControlExists", "(L.String;)", parms);
		}
		public virtual string GetRepositoryNameByIndex(int Index)
		{
			object[] parms = new object[]{Index};
			// This is the only toolbar member that takes an int, so its signature is "I;".
			return (string)InvokeProxyWithGuiDelay("GetRepositoryNameByIndex", "(I;)", parms);
		}
		public virtual string GetRepositoryName(string ItemUIName)
		{
			object[] parms = new object[]{ItemUIName};
			// GetRepositoryName and GetUIName send the same signature and differ only in the proxy
			// name.
			return (string)InvokeProxyWithGuiDelay("GetRepositoryName", "(L.String;)", parms);
		}
		public virtual string GetUIName(string ItemRepositoryName)
		{
			object[] parms = new object[]{ItemRepositoryName};
			return (string)InvokeProxyWithGuiDelay("GetUIName", "(L.String;)", parms);
		}
		public virtual bool IsControlEnabled(string ItemRepositoryName)
		{
			object[] parms = new object[]{ItemRepositoryName};
			// Unboxing to bool throws when the proxy returns null or a value that is not a bool.
			return (bool)InvokeProxyWithGuiDelay("IsControlEnabled", "(L.String;)", parms);
		}
	}}
