/*
 * Wraps a view's applet list as a test object. It has one selection action and queries between
 * applet UI names and repository names, and each forwards its single argument with a one-entry
 * signature through the inherited InvokeProxyWithGuiDelay, casting any result.
 */
using System;
namespace MelleVan.Ft.Object.Interfaces.Siebel
{
	public class SiebViewAppletsTestObject: SiebTestObject
	{
		public const string CLASSNAME = "SiebViewApplets";
		public SiebViewAppletsTestObject(MelleVan.Ft.Object.Map.SpyMappedTestObject mappedObject): base(mappedObject)
		{}
		public SiebViewAppletsTestObject(MelleVan.Ft.Object.Map.SpyMappedTestObject mappedObject, TestObject anchor): base(mappedObject, anchor)
		{}
		public SiebViewAppletsTestObject(MelleVan.Ft.Object.Map.SpyMappedTestObject mappedObject, TestObject anchor, long scriptCommandFlags): base(mappedObject, anchor, scriptCommandFlags)
		{}
		public SiebViewAppletsTestObject(MelleVan.Ft.Object.TestObjectReference ref_Renamed): base(ref_Renamed)
		{}
		public SiebViewAppletsTestObject(TestObject obj): base(obj)
		{}
		public virtual void Select(string AppletName)
		{
			object[] parms = new object[]{AppletName};
			// The applet is picked by name as a string, and any proxy result is discarded.
			InvokeProxyWithGuiDelay("Select", "(L.String;)", parms);
		}
		public virtual bool IsExists(string AppletName)
		{
			object[] parms = new object[]{AppletName};
			// A null or non-bool result makes the unboxing cast throw.
			return (bool)InvokeProxyWithGuiDelay("IsExists", "(L.String;)", parms);
		}
		public virtual string GetRepositoryName(string AppletUIName)
		{
			object[] parms = new object[]{AppletUIName};
			// This maps a UI name to a repository name, and GetUIName below sends the reverse
			// query under a different proxy name.
			return (string)InvokeProxyWithGuiDelay("GetRepositoryName", "(L.String;)", parms);
		}
		public virtual string GetUIName(string AppletRepName)
		{
			object[] parms = new object[]{AppletRepName};
			return (string)InvokeProxyWithGuiDelay("GetUIName", "(L.String;)", parms);
		}
		public virtual string GetRepositoryNameByIndex(int AppletIndex)
		{
			object[] parms = new object[]{AppletIndex};
			// The index is sent as an int with signature "I;". A non-string result makes the cast
			// throw.
			return (string)InvokeProxyWithGuiDelay("GetRepositoryNameByIndex", "(I;)", parms);
		}
	}}
