/*
 * Wraps a task control as a test object. It has the same three repository-name and count queries
 * as the task-step wrapper, and each forwards its array and signature through the inherited
 * InvokeProxyWithGuiDelay and casts the result.
 */
using System;
namespace MelleVan.Ft.Object.Interfaces.Siebel
{
	public class SiebTaskTestObject: SiebTestObject
	{
		public const string CLASSNAME = "SiebTask";
		public SiebTaskTestObject(MelleVan.Ft.Object.Map.SpyMappedTestObject mappedObject): base(mappedObject)
		{}
		public SiebTaskTestObject(MelleVan.Ft.Object.Map.SpyMappedTestObject mappedObject, TestObject anchor): base(mappedObject, anchor)
		{}
		public SiebTaskTestObject(MelleVan.Ft.Object.Map.SpyMappedTestObject mappedObject, TestObject anchor, long scriptCommandFlags): base(mappedObject, anchor, scriptCommandFlags)
		{}
		public SiebTaskTestObject(MelleVan.Ft.Object.TestObjectReference ref_Renamed): base(ref_Renamed)
		{}
		public SiebTaskTestObject(TestObject obj): base(obj)
		{}
		public virtual string GetRepositoryName(string ClassName, string UIName)
		{
			object[] parms = new object[]{ClassName, UIName};
			return (string)InvokeProxyWithGuiDelay("GetRepositoryName", "(L.String;L.String;)", parms);
		}
		public virtual string GetRepositoryNameByIndex(string ClassName, int Index)
		{
			object[] parms = new object[]{ClassName, Index};
			// The array order is ClassName then Index, matching the string-then-int signature.
			return (string)InvokeProxyWithGuiDelay("GetRepositoryNameByIndex", "(L.String;I;)", parms);
		}
		public virtual int GetClassCount(string ClassName)
		{
			object[] parms = new object[]{ClassName};
			// The (int) cast unboxes, so a null or non-int result throws instead of giving zero.
			return (int)InvokeProxyWithGuiDelay("GetClassCount", "(L.String;)", parms);
		}
	}}
