/*
 * Wraps a text-area control as a test object, with one method that forwards text to the proxy.
 */
using System;
namespace MelleVan.Ft.Object.Interfaces.Siebel
{
	public class SiebTextAreaTestObject: SiebTestObject
	{
		public const string CLASSNAME = "SiebTextArea";
		public SiebTextAreaTestObject(MelleVan.Ft.Object.Map.SpyMappedTestObject mappedObject): base(mappedObject)
		{}
		public SiebTextAreaTestObject(MelleVan.Ft.Object.Map.SpyMappedTestObject mappedObject, TestObject anchor): base(mappedObject, anchor)
		{}
		public SiebTextAreaTestObject(MelleVan.Ft.Object.Map.SpyMappedTestObject mappedObject, TestObject anchor, long scriptCommandFlags): base(mappedObject, anchor, scriptCommandFlags)
		{}
		public SiebTextAreaTestObject(MelleVan.Ft.Object.TestObjectReference ref_Renamed): base(ref_Renamed)
		{}
		public SiebTextAreaTestObject(TestObject obj): base(obj)
		{}
		public virtual void SetText(string Text)
		{
			object[] parms = new object[]{Text};
			// Text is sent as the single string argument. Any return value is ignored.
			InvokeProxyWithGuiDelay("SetText", "(L.String;)", parms);
		}
	}}
