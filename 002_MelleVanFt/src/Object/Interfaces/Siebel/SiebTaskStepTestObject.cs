/*
 * Wraps a task-step control as a test object with three queries. Each packs its arguments into an
 * array, forwards them with a proxy name and signature through the inherited
 * InvokeProxyWithGuiDelay, and casts the result.
 */
using System;
namespace MelleVan.Ft.Object.Interfaces.Siebel
{
	public class SiebTaskStepTestObject: SiebTestObject
	{
		public const string CLASSNAME = "SiebTaskStep";
		public SiebTaskStepTestObject(MelleVan.Ft.Object.Map.SpyMappedTestObject mappedObject): base(mappedObject)
		{}
		public SiebTaskStepTestObject(MelleVan.Ft.Object.Map.SpyMappedTestObject mappedObject, TestObject anchor): base(mappedObject, anchor)
		{}
		public SiebTaskStepTestObject(MelleVan.Ft.Object.Map.SpyMappedTestObject mappedObject, TestObject anchor, long scriptCommandFlags): base(mappedObject, anchor, scriptCommandFlags)
		{}
		public SiebTaskStepTestObject(MelleVan.Ft.Object.TestObjectReference ref_Renamed): base(ref_Renamed)
		{}
		public SiebTaskStepTestObject(TestObject obj): base(obj)
		{}
		public virtual string GetRepositoryName(string ClassName, string UIName)
		{
			object[] parms = new object[]{ClassName, UIName};
			// ClassName and UIName are both strings, so the signature has two string entries in
			// that order.
			return (string)InvokeProxyWithGuiDelay("GetRepositoryName", "(L.String;L.String;)", parms);
		}
		public virtual string GetRepositoryNameByIndex(string ClassName, int Index)
		{
			object[] parms = new object[]{ClassName, Index};
			// The string comes first and the int second, so the signature is "(L.String;I;)" and
			// the array must keep the same order.
			return (string)InvokeProxyWithGuiDelay("GetRepositoryNameByIndex", "(L.String;I;)", parms);
		}
		public virtual int GetClassCount(string ClassName)
		{
			object[] parms = new object[]{ClassName};
			// Unboxing to int throws if the proxy returns null or a value that is not a boxed int.
			return (int)InvokeProxyWithGuiDelay("GetClassCount", "(L.String;)", parms);
		}
	}}
