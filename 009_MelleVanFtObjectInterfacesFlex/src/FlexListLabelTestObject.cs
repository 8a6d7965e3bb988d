namespace MelleVan.Ft.Object.Interfaces.Flex
{
	using System;

	using global::MelleVan.Ft.Object;
	using global::MelleVan.Ft.Object.Map;
	using global::MelleVan.Ft.Script;
	
	
	
	/// <summary>
	/// Represent a Test Object for the <TT> com.rational.test.ft.object.interfaces.ListLabel</TT> controls.
	/// </summary>
	public class FlexListLabelTestObject : FlexObjectTestObject
	{
		/// <summary>
		/// Constructs an instance of FlexListLabelTestObject</summary>
		/// <param name="mappedObject">the MappedTestObject of the TestObject</param>
		public FlexListLabelTestObject(SpyMappedTestObject mappedObject) : base(mappedObject)
		{

		}
		
		/// <summary>
		/// Constructs an instance of FlexListLabelTestObject</summary>
		/// <param name="mappedObject">the MappedTestObject of the TestObject.</param>
		/// <param name="anchor">The parent container of the test object.</param>
		public FlexListLabelTestObject(SpyMappedTestObject mappedObject, TestObject anchor) : base(mappedObject, anchor)
		{

		}
		
		/// <summary>
		/// Constructs an instance of FlexListLabelTestObject</summary>
		/// <param name="mappedObject">the MappedTestObject of the TestObject.</param>
		/// <param name="anchor">The parent container of the test object.</param>
		/// <param name="scriptCommandFlags">The flags instructing how commands against this object are to be executed.</param>
		public FlexListLabelTestObject(SpyMappedTestObject mappedObject, TestObject anchor, long scriptCommandFlags):base(mappedObject, anchor, scriptCommandFlags)
		{}
		
		/// <summary>
		/// Constructs an instance of FlexListLabelTestObject</summary>
		/// <param name="obj">the FlexListLabelTestObject object</param>
		public FlexListLabelTestObject(TestObject obj) : base(obj)
		{}

		/// <summary>
		/// Constructs an instance of FlexListLabelTestObject from a TestObjectReference. NOTE: Client should never have to invoke this method.</summary>
		/// <param name="obj">TestObjectReference</param>
		public FlexListLabelTestObject(TestObjectReference obj) : base(obj)
		{}
	}
}
