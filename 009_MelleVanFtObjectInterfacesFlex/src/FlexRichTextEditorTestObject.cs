namespace MelleVan.Ft.Object.Interfaces.Flex
{
	using System;

	using global::MelleVan.Ft;
	using global::MelleVan.Ft.Object;
	using global::MelleVan.Ft.Object.Map;
	using global::MelleVan.Ft.Script;
	
	
	
	/// <summary>
	/// Represents a Test Object for the  <code>com.rational.test.ft.object.interfaces.flex.RichTextEditor</code> controls.
	/// </summary>
	public class FlexRichTextEditorTestObject : FlexContainerTestObject
	{
		/// <summary>
		/// Constructs a FlexRichTextEditorTestObject
		/// </summary>
		/// <param name="mappedObject">the MappedTestObject of the TestObject</param>
		public FlexRichTextEditorTestObject(SpyMappedTestObject mappedObject) : base(mappedObject)
		{}
		
		/// <summary>
		/// Constructs a FlexRichTextEditorTestObject
		/// </summary>
		/// <param name="mappedObject">MappedTestObject of the TestObject</param>
		/// <param name="anchor">The parent container of the test object.</param>
		public FlexRichTextEditorTestObject(SpyMappedTestObject mappedObject, TestObject anchor) : base(mappedObject, anchor)
		{}
		
		/// <summary>
		/// Constructs a FlexRichTextEditorTestObject
		/// </summary>
		/// <param name="mappedObject">MappedTestObject of the TestObject</param>
		/// <param name="anchor">The parent container of the test object.</param>
		/// <param name="scriptCommandFlags">The flags instructing how commands against this object are to be executed.</param>
		public FlexRichTextEditorTestObject(SpyMappedTestObject mappedObject, TestObject anchor, long scriptCommandFlags) : base(mappedObject, anchor, scriptCommandFlags)
		{}
		
		/// <summary>
		/// Constructs a FlexRichTextEditorTestObject
		/// </summary>
		/// <param name="obj">The other FlexRichTextEditorTestObject</param>
		public FlexRichTextEditorTestObject(TestObject obj) : base(obj)
		{}
		
		/// <summary>
		/// Constructs a FlexRichTextEditorTestObject
		/// </summary>
		/// <param name="obj">TestObjectReference for the test object</param>
		public FlexRichTextEditorTestObject(TestObjectReference obj) : base(obj)
		{}
		
		/// <summary>
		/// This method inserts the specified text into the FlexRichTextEditor.
		/// </summary>
		/// <param name="text">The text that you want to replace text in the FlexRichTextEditor.</param>
		public void  setText(System.String text)
		{
			// setText replaces the editor's text with the given string. The string is forwarded
			// unchanged, and formatting is left to the proxy.
			InvokeProxyWithGuiDelay("setText", "(Ljava.lang.String;)", new System.Object[]{text});
		}
	}
}
