/*
 * Wraps a task-link control as a test object, with one action that forwards a proxy call.
 */
using System;
namespace MelleVan.Ft.Object.Interfaces.Siebel
{
	public class SiebTaskLinkTestObject: SiebTestObject
	{
		public const string CLASSNAME = "SiebTaskLink";
		public SiebTaskLinkTestObject(MelleVan.Ft.Object.Map.SpyMappedTestObject mappedObject): base(mappedObject)
		{}
		public SiebTaskLinkTestObject(MelleVan.Ft.Object.Map.SpyMappedTestObject mappedObject, TestObject anchor): base(mappedObject, anchor)
		{}
		public SiebTaskLinkTestObject(MelleVan.Ft.Object.Map.SpyMappedTestObject mappedObject, TestObject anchor, long scriptCommandFlags): base(mappedObject, anchor, scriptCommandFlags)
		{}
		public SiebTaskLinkTestObject(MelleVan.Ft.Object.TestObjectReference ref_Renamed): base(ref_Renamed)
		{}
		public SiebTaskLinkTestObject(TestObject obj): base(obj)
		{}
		public virtual void PerformAction()
		{
			// This sends only the proxy name: no arguments, no signature, and the result is
			// discarded.
			InvokeProxyWithGuiDelay("PerformAction");
		}
	}}
