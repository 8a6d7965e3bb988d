// Stand-in for the host test tool: the GUI test-object bases that the script-side parts derive from.
using MelleVan.Ft.Object.Map;

namespace MelleVan.Ft.Object.Interfaces
{
	public partial class GuiTestObject : TestObject
	{
		public GuiTestObject(SpyMappedTestObject mappedObject) : base(mappedObject) { }
		public GuiTestObject(SpyMappedTestObject mappedObject, TestObject anchor) : base(mappedObject, anchor) { }
		public GuiTestObject(SpyMappedTestObject mappedObject, TestObject anchor, long scriptCommandFlags) : base(mappedObject, anchor, scriptCommandFlags) { }
		public GuiTestObject(TestObjectReference reference) : base(reference) { }
		public GuiTestObject(TestObject obj) : base(obj) { }
	}

	public partial class GuiSubitemTestObject : GuiTestObject
	{
		public GuiSubitemTestObject(SpyMappedTestObject mappedObject) : base(mappedObject) { }
		public GuiSubitemTestObject(SpyMappedTestObject mappedObject, TestObject anchor) : base(mappedObject, anchor) { }
		public GuiSubitemTestObject(SpyMappedTestObject mappedObject, TestObject anchor, long scriptCommandFlags) : base(mappedObject, anchor, scriptCommandFlags) { }
		public GuiSubitemTestObject(TestObjectReference reference) : base(reference) { }
		public GuiSubitemTestObject(TestObject obj) : base(obj) { }
	}

	public partial class StatelessGuiSubitemTestObject : GuiSubitemTestObject
	{
		public StatelessGuiSubitemTestObject(SpyMappedTestObject mappedObject) : base(mappedObject) { }
		public StatelessGuiSubitemTestObject(SpyMappedTestObject mappedObject, TestObject anchor) : base(mappedObject, anchor) { }
		public StatelessGuiSubitemTestObject(SpyMappedTestObject mappedObject, TestObject anchor, long scriptCommandFlags) : base(mappedObject, anchor, scriptCommandFlags) { }
		public StatelessGuiSubitemTestObject(TestObjectReference reference) : base(reference) { }
		public StatelessGuiSubitemTestObject(TestObject obj) : base(obj) { }
	}

	public partial class SelectGuiSubitemTestObject : GuiSubitemTestObject
	{
		public SelectGuiSubitemTestObject(SpyMappedTestObject mappedObject) : base(mappedObject) { }
		public SelectGuiSubitemTestObject(SpyMappedTestObject mappedObject, TestObject anchor) : base(mappedObject, anchor) { }
		public SelectGuiSubitemTestObject(SpyMappedTestObject mappedObject, TestObject anchor, long scriptCommandFlags) : base(mappedObject, anchor, scriptCommandFlags) { }
		public SelectGuiSubitemTestObject(TestObjectReference reference) : base(reference) { }
		public SelectGuiSubitemTestObject(TestObject obj) : base(obj) { }
	}

	public partial class TopLevelTestObject : GuiTestObject
	{
		public TopLevelTestObject(SpyMappedTestObject mappedObject) : base(mappedObject) { }
		public TopLevelTestObject(SpyMappedTestObject mappedObject, TestObject anchor) : base(mappedObject, anchor) { }
		public TopLevelTestObject(SpyMappedTestObject mappedObject, TestObject anchor, long scriptCommandFlags) : base(mappedObject, anchor, scriptCommandFlags) { }
		public TopLevelTestObject(TestObjectReference reference) : base(reference) { }
		public TopLevelTestObject(TestObject obj) : base(obj) { }
	}
}
