/*
 * Wraps a task UI pane as a test object with index and count queries, starting and closing tasks,
 * and moving to the inbox. Each member forwards a proxy name, plus an argument array and signature
 * when it has arguments, to the inherited InvokeProxyWithGuiDelay and casts any result.
 */
using System;
namespace MelleVan.Ft.Object.Interfaces.Siebel
{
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
			// Here the class name comes before the int index, so the signature is "(L.String;I;)".
			return (string)InvokeProxyWithGuiDelay("GetRepositoryNameByIndex", "(L.String;I;)", parms);
		}
		public virtual int GetClassCount(string ClassName)
		{
			object[] parms = new object[]{ClassName};
			// Unboxing to int throws when the result is null or not a boxed int.
			return (int)InvokeProxyWithGuiDelay("GetClassCount", "(L.String;)", parms);
		}
		public virtual void Start(string taskName, string taskGroup)
		{
			object[] parms = new object[]{taskName, taskGroup};
			// The array holds taskName then taskGroup, which lines up with the two string entries
			// of the signature.
			InvokeProxyWithGuiDelay("Start", "(L.String;L.String;)", parms);
		}
		public virtual void Close()
		{
			// Close sends only its name, with no arguments.
			InvokeProxyWithGuiDelay("Close");
		}
		/// <summary>
		/// This sends the proxy method "GotoInbox".
		/// </summary>
		public virtual void GotoInBox()
		{
			// The C# name capitalises the B, but the string sent keeps a lowercase b, and the
			// proxy is called by this string.
			InvokeProxyWithGuiDelay("GotoInbox");
		}
		/// <summary>
		/// This sends "GetTaskByIndex" with an int signature; the result is the task's name.
		/// </summary>
		public virtual string GetTaskByIndex(int taskIndex)
		{
			object[] parms = new object[]{taskIndex};
			// The index goes as one int entry. A non-string result makes the cast throw
			// InvalidCastException, while null passes through.
			return (string)InvokeProxyWithGuiDelay("GetTaskByIndex", "(I;)", parms);
		}
		/// <summary>
		/// This sends "GetStepByIndex" with "(I;)"; the result is the step's name.
		/// </summary>
		public virtual string GetStepByIndex(int stepIndex)
		{
			object[] parms = new object[]{stepIndex};
			// This works like GetTaskByIndex but sends a different proxy name.
			return (string)InvokeProxyWithGuiDelay("GetStepByIndex", "(I;)", parms);
		}
	}}
