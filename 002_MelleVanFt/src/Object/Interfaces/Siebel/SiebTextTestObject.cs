/*
 * Wraps a text field as a test object. Its three actions set text, open a popup and send a key,
 * and each forwards a proxy name, plus its string argument when it has one, through the inherited
 * InvokeProxyWithGuiDelay.
 */
using System;
namespace MelleVan.Ft.Object.Interfaces.Siebel
{
	public class SiebTextTestObject: SiebTestObject
	{
		public const string CLASSNAME = "SiebText";
		public SiebTextTestObject(MelleVan.Ft.Object.Map.SpyMappedTestObject mappedObject): base(mappedObject)
		{}
		public SiebTextTestObject(MelleVan.Ft.Object.Map.SpyMappedTestObject mappedObject, TestObject anchor): base(mappedObject, anchor)
		{}
		public SiebTextTestObject(MelleVan.Ft.Object.Map.SpyMappedTestObject mappedObject, TestObject anchor, long scriptCommandFlags): base(mappedObject, anchor, scriptCommandFlags)
		{}
		public SiebTextTestObject(MelleVan.Ft.Object.TestObjectReference ref_Renamed): base(ref_Renamed)
		{}
		public SiebTextTestObject(TestObject obj): base(obj)
		{}
		public virtual void SetText(string Text)
		{
			object[] parms = new object[]{Text};
			InvokeProxyWithGuiDelay("SetText", "(L.String;)", parms);
		}
		public virtual void OpenPopup()
		{
			// This sends only the name, with no argument array.
			InvokeProxyWithGuiDelay("OpenPopup");
		}
		public virtual void ProcessKey(string KeyName)
		{
			object[] parms = new object[]{KeyName};
			// The key is sent as a string name, not a key code, so the signature holds one string
			// entry.
			InvokeProxyWithGuiDelay("ProcessKey", "(L.String;)", parms);
		}
	}}
