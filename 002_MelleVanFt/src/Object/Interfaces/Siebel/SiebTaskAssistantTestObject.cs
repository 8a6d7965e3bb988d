/*
 * Wraps a task-assistant control as a test object. Each action forwards a proxy method name to the
 * inherited InvokeProxyWithGuiDelay, with arguments and a signature string when it has any. No
 * result is returned.
 */
using System;
namespace MelleVan.Ft.Object.Interfaces.Siebel
{
	public class SiebTaskAssistantTestObject: SiebTestObject
	{
		public const string CLASSNAME = "SiebTaskAssistant";
		public SiebTaskAssistantTestObject(MelleVan.Ft.Object.Map.SpyMappedTestObject mappedObject): base(mappedObject)
		{}
		public SiebTaskAssistantTestObject(MelleVan.Ft.Object.Map.SpyMappedTestObject mappedObject, TestObject anchor): base(mappedObject, anchor)
		{}
		public SiebTaskAssistantTestObject(MelleVan.Ft.Object.Map.SpyMappedTestObject mappedObject, TestObject anchor, long scriptCommandFlags): base(mappedObject, anchor, scriptCommandFlags)
		{}
		public SiebTaskAssistantTestObject(MelleVan.Ft.Object.TestObjectReference ref_Renamed): base(ref_Renamed)
		{}
		public SiebTaskAssistantTestObject(TestObject obj): base(obj)
		{}
		public virtual void Start(string TaskIndex)
		{
			object[] parms = new object[]{TaskIndex};
			// TaskIndex is sent as a string, not an int, so the signature holds one string entry.
			InvokeProxyWithGuiDelay("Start", "(L.String;)", parms);
		}
		public virtual void Step(string StepNum)
		{
			object[] parms = new object[]{StepNum};
			// StepNum is also a string, and Step and StepView differ only in the proxy name they
			// send.
			InvokeProxyWithGuiDelay("Step", "(L.String;)", parms);
		}
		public virtual void StepView(string StepNum)
		{
			object[] parms = new object[]{StepNum};
			InvokeProxyWithGuiDelay("StepView", "(L.String;)", parms);
		}
		public virtual void Close()
		{
			// Parameterless actions pass only the name, with no signature or argument array.
			InvokeProxyWithGuiDelay("Close");
		}
		public virtual void Done()
		{
			InvokeProxyWithGuiDelay("Done");
		}
		public virtual void Next()
		{
			InvokeProxyWithGuiDelay("Next");
		}
	}}
