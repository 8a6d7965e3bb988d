namespace MelleVan.Ft.Object.Interfaces.Flex
{
	using System;

	using global::MelleVan.Ft;
	using global::MelleVan.Ft.Object;
	using global::MelleVan.Ft.Object.Map;
	using global::MelleVan.Ft.Script;
	
	
	
	/// <summary>
	/// FlexLinkBarTestObject represents a TestObject corresponding to a LinkBar in flex.
	/// </summary>
	public class FlexLinkBarTestObject : FlexNavigationBarTestObject
	{
		/// <summary>
		/// Constructs a FlexLinkBarTestObject
		/// </summary>
		/// <param name="mappedObject">The MappedTestObject of the TestObject</param>
		public FlexLinkBarTestObject(SpyMappedTestObject mappedObject):base(mappedObject)
		{}
        
		/// <summary>
		/// Constructs a FlexLinkBarTestObject
		/// </summary>
		/// <param name="mappedObject">MappedTestObject of the TestObject</param>
		/// <param name="anchor">The parent container of the test object.</param>
		public FlexLinkBarTestObject(SpyMappedTestObject mappedObject, TestObject anchor):base(mappedObject, anchor)
		{}
        
		/// <summary>
		/// Constructs a FlexLinkBarTestObject
		/// </summary>
		/// <param name="mappedObject">MappedTestObject of the TestObject</param>
		/// <param name="anchor">The parent container of the test object.</param>
		/// <param name="scriptCommandFlags">The flags instructing how commands against this object are to be executed.</param>
		public FlexLinkBarTestObject(SpyMappedTestObject mappedObject, TestObject anchor, long scriptCommandFlags) : base(mappedObject , anchor, scriptCommandFlags)
		{}
        
		/// <summary>
		/// Constructs a flexLinkBarTestObject
		/// </summary>
		/// <param name="ref_Renamed">TestObjectReference for the test object.</param>
		public FlexLinkBarTestObject(TestObjectReference ref_Renamed) : base(ref_Renamed)
		{}
        
		/// <summary>
		/// Constructs a flexLinkBarTestObject
		/// </summary>
		/// <param name="obj">The other FlexLinkBarTestObject object.</param>
		public FlexLinkBarTestObject(TestObject obj) : base(obj)
		{}
	}
}
