/*
 * Wraps a threadbar control as a test object. It has one navigation action and two queries, and
 * each forwards its single argument with a matching signature through the inherited
 * InvokeProxyWithGuiDelay and casts any result.
 */
using System;
namespace MelleVan.Ft.Object.Interfaces.Siebel
{
	public class SiebThreadbarTestObject: SiebTestObject
	{
		public const string CLASSNAME = "SiebThreadbar";
		public SiebThreadbarTestObject(MelleVan.Ft.Object.Map.SpyMappedTestObject mappedObject): base(mappedObject)
		{}
		public SiebThreadbarTestObject(MelleVan.Ft.Object.Map.SpyMappedTestObject mappedObject, TestObject anchor): base(mappedObject, anchor)
		{}
		public SiebThreadbarTestObject(MelleVan.Ft.Object.Map.SpyMappedTestObject mappedObject, TestObject anchor, long scriptCommandFlags): base(mappedObject, anchor, scriptCommandFlags)
		{}
		public SiebThreadbarTestObject(MelleVan.Ft.Object.TestObjectReference ref_Renamed): base(ref_Renamed)
		{}
		public SiebThreadbarTestObject(TestObject obj): base(obj)
		{}
		public virtual void Goto(string ThreadbarLinkName)
		{
			object[] parms = new object[]{ThreadbarLinkName};
			InvokeProxyWithGuiDelay("Goto", "(L.String;)", parms);
		}
		public virtual string GetThreadItemByIndex(int Index)
		{
			object[] parms = new object[]{Index};
			// Index is an int, so the signature uses "I;". A non-string result makes the cast
			// throw.
			return (string)InvokeProxyWithGuiDelay("GetThreadItemByIndex", "(I;)", parms);
		}
		public virtual bool IsExists(string ThreadbarLinkName)
		{
			object[] parms = new object[]{ThreadbarLinkName};
			// A null or non-bool result makes this unboxing cast throw.
			return (bool)InvokeProxyWithGuiDelay("IsExists", "(L.String;)", parms);
		}
	}}
