// Stand-in for the host test tool: what the SAP test objects (part 013) take from the host's
// script side: the test-object bases of text controls and toggles, and the listener by which a test
// object reaches its proxy under the tag the host knows it by.
using MelleVan.Ft.Object.Map;

namespace MelleVan.Ft.Object.Interfaces
{
	public partial class TextGuiTestObject : GuiTestObject
	{
		public TextGuiTestObject(SpyMappedTestObject mappedObject) : base(mappedObject) { }
		public TextGuiTestObject(SpyMappedTestObject mappedObject, TestObject anchor) : base(mappedObject, anchor) { }
		public TextGuiTestObject(SpyMappedTestObject mappedObject, TestObject anchor, long scriptCommandFlags) : base(mappedObject, anchor, scriptCommandFlags) { }
		public TextGuiTestObject(TestObjectReference reference) : base(reference) { }
		public TextGuiTestObject(TestObject obj) : base(obj) { }
	}

	public partial class ToggleGUITestObject : GuiTestObject
	{
		public ToggleGUITestObject(SpyMappedTestObject mappedObject) : base(mappedObject) { }
		public ToggleGUITestObject(SpyMappedTestObject mappedObject, TestObject anchor) : base(mappedObject, anchor) { }
		public ToggleGUITestObject(SpyMappedTestObject mappedObject, TestObject anchor, long scriptCommandFlags) : base(mappedObject, anchor, scriptCommandFlags) { }
		public ToggleGUITestObject(TestObjectReference reference) : base(reference) { }
		public ToggleGUITestObject(TestObject obj) : base(obj) { }
	}
}

namespace MelleVan.Ft.Object
{
	public partial class TestObject
	{
		private static readonly ProxyListener listener = new ProxyListener();

		/// <summary>The tag the host knows this test object by; here the test object itself.</summary>
		protected object UniqueTag
		{
			get { return this; }
		}

		/// <summary>The host's listener that sends a call to the proxy of a tagged test object.</summary>
		protected ProxyListener proxyListener
		{
			get { return listener; }
		}
	}

	/// <summary>Sends a call to the proxy of the test object that a tag names (here the tag is the test object).</summary>
	public partial class ProxyListener
	{
		public object InvokeProxy(object uniqueTag, string method)
		{
			return ((TestObject)uniqueTag).InvokeProxy(method);
		}

		public object InvokeProxy(object uniqueTag, string method, string methodSignature, object[] args)
		{
			return ((TestObject)uniqueTag).InvokeProxy(method, methodSignature, args);
		}
	}
}
