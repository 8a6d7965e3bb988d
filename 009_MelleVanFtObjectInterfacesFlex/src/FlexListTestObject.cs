namespace MelleVan.Ft.Object.Interfaces.Flex
{
	using System;

	using global::MelleVan.Ft;
	using global::MelleVan.Ft.Object;
	using global::MelleVan.Ft.Object.Map;
	using global::MelleVan.Ft.Script;


	/// <summary>
	/// Represents a Test Object for <TT> com.rational.test.ft.object.interfaces.List</TT> controls.
	/// </summary>
	public class FlexListTestObject : FlexListBaseTestObject
	{
		/// <summary>
		/// Constructs a FlexListTestObject</summary>
		/// <param name="mappedObject">The MappedTestObject of the TestObject</param>
		public FlexListTestObject(SpyMappedTestObject mappedObject) : base(mappedObject)
		{}
		
		/// <summary>
		/// Constructs a FlexListTestObject</summary>
		/// <param name="mappedObject">MappedTestObject of the TestObject</param>
		/// <param name="anchor">The parent container of the test object.</param>
		public FlexListTestObject(SpyMappedTestObject mappedObject, TestObject anchor) : base(mappedObject, anchor)
		{}
		
		/// <summary>
		/// Constructs a FlexListTestObject</summary>
		/// <param name="mappedObject">MappedTestObject of the TestObject</param>
		/// <param name="anchor">The parent container of the test object.</param>
		/// <param name="scriptCommandFlags">The flags instructing how commands against this object are to be executed.</param>
		public FlexListTestObject(SpyMappedTestObject mappedObject, TestObject anchor, long scriptCommandFlags) : base(mappedObject, anchor, scriptCommandFlags)
		{}
		
		/// <summary>
		/// Constructs a FlexListTestObject</summary>
		/// <param name="ref_Renamed">TestObjectReference for the test object</param>
		public FlexListTestObject(TestObjectReference ref_Renamed) : base(ref_Renamed)
		{}
		
		/// <summary>
		/// Constructs a FlexListTestObject</summary>
		/// <param name="obj">The other FlexListTestObject</param>
		public FlexListTestObject(TestObject obj) : base(obj)
		{}

		/// <summary>
		/// Clicks at the specified location in the list. The center of the text is where the click occurs. 
		/// </summary>
		/// <param name="option">The text to find within this List which specifies clickable location. </param>
		public virtual void  select(System.String option)
		{
			// select makes no proxy call of its own. It wraps the option in a Text subitem and
			// passes it to click, so it matches by text, and a missing option fails in click. The
			// cast makes the compiler pick the Subitem overload of click.
			click((Subitem) new MelleVan.Ft.Script.Text(option));
		}
	}
}
