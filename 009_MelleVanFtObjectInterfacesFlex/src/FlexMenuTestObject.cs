namespace MelleVan.Ft.Object.Interfaces.Flex
{
	using System;

	using MelleVan.Ft;
	using MelleVan.Ft.Object;
	using MelleVan.Ft.Object.Map;
	using MelleVan.Ft.Script;
	
	
	
	/// <summary>
	/// Represents a Test Object for the  <code>com.rational.test.ft.object.interfaces.flex.Menu</code> controls.
	/// </summary>
	public class FlexMenuTestObject : FlexListTestObject
	{
		/// <summary>
		/// Constructs a FlexMenuTestObject
		/// </summary>
		/// <param name="mappedObject">the MappedTestObject of the TestObject</param>
		public FlexMenuTestObject(SpyMappedTestObject mappedObject) : base(mappedObject)
		{
			
		}
		
		/// <summary>
		/// Constructs a FlexMenuTestObject
		/// </summary>
		/// <param name="mappedObject">MappedTestObject of the TestObject</param>
		/// <param name="anchor">The parent container of the test object.</param>
		public FlexMenuTestObject(SpyMappedTestObject mappedObject, TestObject anchor) : base(mappedObject, anchor)
		{
			
		}
		
		/// <summary>
		/// Constructs a FlexMenuTestObject
		/// </summary>
		/// <param name="mappedObject">MappedTestObject of the TestObject</param>
		/// <param name="anchor">The parent container of the test object.</param>
		/// <param name="scriptCommandFlags">The flags instructing how commands against this object are to be executed.</param>
		public FlexMenuTestObject(SpyMappedTestObject mappedObject, TestObject anchor, long scriptCommandFlags) : base(mappedObject, anchor, scriptCommandFlags)
		{}
		
		/// <summary>
		/// Constructs a FlexMenuTestObject
		/// </summary>
		/// <param name="ref_Renamed">TestObjectReference for the test object</param>
		public FlexMenuTestObject(TestObjectReference ref_Renamed) : base(ref_Renamed)
		{}
		
		/// <summary>
		/// Constructs a FlexMenuTestObject</summary>
		/// <param name="obj">The other FlexMenuTestObject</param>
		public FlexMenuTestObject(TestObject obj):base(obj)
		{}
	}
}
