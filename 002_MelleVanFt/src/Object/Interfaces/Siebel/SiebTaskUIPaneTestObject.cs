using System;
namespace MelleVan.Ft.Object.Interfaces.Siebel
{
	/// <summary>
	/// Task UI pane element; it can start or close tasks and look up children by class.
	/// </summary>
	public class SiebTaskUIPaneTestObject: SiebTestObject
	{
		public const string CLASSNAME = "SiebTaskUIPane";
		public SiebTaskUIPaneTestObject(MelleVan.Ft.Object.Map.SpyMappedTestObject mappedObject): base(mappedObject)
		{}
		public SiebTaskUIPaneTestObject(MelleVan.Ft.Object.Map.SpyMappedTestObject mappedObject, TestObject anchor): base(mappedObject, anchor)
		{}
		public SiebTaskUIPaneTestObject(MelleVan.Ft.Object.Map.SpyMappedTestObject mappedObject, TestObject anchor, long scriptCommandFlags): base(mappedObject, anchor, scriptCommandFlags)
		{}
		public SiebTaskUIPaneTestObject(MelleVan.Ft.Object.TestObjectReference ref_Renamed): base(ref_Renamed)
		{}
		public SiebTaskUIPaneTestObject(TestObject obj): base(obj)
		{}
		public virtual string GetRepositoryNameByIndex(string ClassName, int Index)
		{
			object[] parms = new object[]{ClassName, Index};
			return (string)InvokeProxyWithGuiDelay("GetRepositoryNameByIndex", "(L.String;I;)", parms);
		}
		public virtual int GetClassCount(string ClassName)
		{
			object[] parms = new object[]{ClassName};
			return (int)InvokeProxyWithGuiDelay("GetClassCount", "(L.String;)", parms);
		}
		public virtual void Start(string taskName, string taskGroup)
		{
			object[] parms = new object[]{taskName, taskGroup};
			// Both the task name and the task group are passed as strings, in that order.
			InvokeProxyWithGuiDelay("Start", "(L.String;L.String;)", parms);
		}
		public virtual void Close()
		{
			InvokeProxyWithGuiDelay("Close");
		}
		/// <summary>
		/// This sends the proxy method "Close", the same call made by Close().
		/// </summary>
		public virtual void GotoInBox()
		{
			InvokeProxyWithGuiDelay("Close");
		}
		/// <summary>
		/// This sends "GetClassCount" with an int signature, and the result is unboxed as int.
		/// </summary>
		public virtual int GetTaskByIndex(int taskIndex)
		{
			object[] parms = new object[]{taskIndex};
			return (int)InvokeProxyWithGuiDelay("GetClassCount", "(I;)", parms);
		}
		/// <summary>
		/// This also sends "GetClassCount" with "(I;)", the same call made by GetTaskByIndex.
		/// </summary>
		public virtual int GetStepByIndex(int stepIndex)
		{
			object[] parms = new object[]{stepIndex};
			return (int)InvokeProxyWithGuiDelay("GetClassCount", "(I;)", parms);
		}
	}}
