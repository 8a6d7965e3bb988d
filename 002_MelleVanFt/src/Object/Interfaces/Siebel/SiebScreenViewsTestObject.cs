/*
 * Wraps a screen-views control as a test object. Each method puts its arguments into an object
 * array and hands it, with a proxy method name and a signature string, to the inherited
 * InvokeProxyWithGuiDelay, then casts any result to the declared return type. The constructors
 * only pass their arguments to the base class.
 */
using System;
namespace MelleVan.Ft.Object.Interfaces.Siebel
{
	public class SiebScreenViewsTestObject: SiebTestObject
	{
		public const string CLASSNAME = "SiebScreenViews";
		public SiebScreenViewsTestObject(MelleVan.Ft.Object.Map.SpyMappedTestObject mappedObject): base(mappedObject)
		{}
		public SiebScreenViewsTestObject(MelleVan.Ft.Object.Map.SpyMappedTestObject mappedObject, TestObject anchor): base(mappedObject, anchor)
		{}
		public SiebScreenViewsTestObject(MelleVan.Ft.Object.Map.SpyMappedTestObject mappedObject, TestObject anchor, long scriptCommandFlags): base(mappedObject, anchor, scriptCommandFlags)
		{}
		public SiebScreenViewsTestObject(MelleVan.Ft.Object.TestObjectReference ref_Renamed): base(ref_Renamed)
		{}
		public SiebScreenViewsTestObject(TestObject obj): base(obj)
		{}
		public virtual void Goto(string View, string Level)
		{
			object[] parms = new object[]{View, Level};
			// The signature has one entry for each array element, in the same order, so View and
			// Level must keep the first and second slots.
			InvokeProxyWithGuiDelay("Goto", "(L.String;L.String;)", parms);
		}
		public virtual string GetRepositoryName(string ViewUIName, string Level)
		{
			object[] parms = new object[]{ViewUIName, Level};
			return (string)InvokeProxyWithGuiDelay("GetRepositoryName", "(L.String;L.String;)", parms);
		}
		public virtual string GetRepositoryNameByIndex(int Index, string Level)
		{
			object[] parms = new object[]{Index, Level};
			// Index comes first here, so the signature starts with the int entry "I;". If the
			// array order changes, the signature must change with it.
			return (string)InvokeProxyWithGuiDelay("GetRepositoryNameByIndex", "(I;L.String;)", parms);
		}
		public virtual string GetUIName(string ViewRepositoryName, string Level)
		{
			object[] parms = new object[]{ViewRepositoryName, Level};
			// A cast to string lets null through but throws InvalidCastException for any other
			// non-string result.
			return (string)InvokeProxyWithGuiDelay("GetUIName", "(L.String;L.String;)", parms);
		}
		public virtual bool IsExists(string ViewRepositoryName, string Level)
		{
			object[] parms = new object[]{ViewRepositoryName, Level};
			// Unboxing to bool throws if the proxy returns null or a value that is not a bool.
			return (bool)InvokeProxyWithGuiDelay("IsExists", "(L.String;L.String;)", parms);
		}
	}}
