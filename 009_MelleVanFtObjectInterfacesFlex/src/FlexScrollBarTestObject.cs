namespace MelleVan.Ft.Object.Interfaces.Flex
{
	using System;

	using global::MelleVan.Ft;
	using global::MelleVan.Ft.Object;
	using global::MelleVan.Ft.Object.Map;
	using global::MelleVan.Ft.Script;
	
	
	
	/// <summary>
	/// Represents a test object for the  ScrollBar object.
	/// </summary>
	public class FlexScrollBarTestObject : FlexObjectTestObject
	{
		/// <summary>
		/// Constructs a flexScrollBarTestObject
		/// </summary>
		/// <param name="mappedObject">the MappedTestObject of the TestObject</param>
		public FlexScrollBarTestObject(SpyMappedTestObject mappedObject) : base(mappedObject)
		{}
		
		/// <summary>
		/// Constructs a flexScrollBarTestObject
		/// </summary>
		/// <param name="mappedObject">the MappedTestObject of the TestObject</param>
		/// <param name="anchor">The parent container of the test object.</param>
		public FlexScrollBarTestObject(SpyMappedTestObject mappedObject, TestObject anchor) : base(mappedObject, anchor)
		{}
		
		/// <summary>
		/// Constructs a flexScrollBarTestObject
		/// </summary>
		/// <param name="mappedObject">the MappedTestObject of the TestObject</param>
		/// <param name="anchor">The parent container of the test object.</param>
		/// <param name="scriptCommandFlags">The flags instructing how commands against this object are to be executed.</param>
		public FlexScrollBarTestObject(SpyMappedTestObject mappedObject, TestObject anchor, long scriptCommandFlags) : base(mappedObject, anchor, scriptCommandFlags)
		{}
		
		/// <summary>
		/// Constructs a FlexScrollBarTestObject
		/// </summary>
		/// <param name="obj">the FlexScrollBarTestObject</param>
		public FlexScrollBarTestObject(TestObject obj) : base(obj)
		{}
		
		/// <summary>
		/// Constructs a FlexScrollBarTestObject
		/// </summary>
		/// <param name="obj">TestObjectReference for the test object</param>
		public FlexScrollBarTestObject(TestObjectReference obj) : base(obj)
		{}

		/// <summary>
		/// Initiates scroll of the ScollBar
		/// </summary>
		/// <param name="subitem">The item used to identify the child subitem(current item, start, end, etc..)</param>
		/// <param name="scrollDirection">The direction in which to scroll</param>
		public virtual void  scroll(Subitem subitem, System.String scrollDirection)
		{
			// The Subitem picks which part of the scroll bar to act on, and the direction is sent
			// as a string.
			InvokeProxyWithGuiDelay("scroll", "(Lcom.rational.test.ft.script.Subitem;Ljava.lang.String;)", new object[]{subitem, scrollDirection});
		}

		/// <summary>
		/// Initiates scroll of the ScollBar
		/// </summary>
		/// <param name="subitem">The item used to identify the child subitem(current item, start, end, etc..)</param>
		/// <param name="scrollDirection">The direction in which to scroll</param>
		/// <param name="scrollDetails">How man keys to scroll in one direction</param>
		public virtual void  scroll(Subitem subitem, System.String scrollDirection, System.String scrollDetails)
		{
			// The scroll count is sent as a string, as the signature requires, and is not parsed
			// here.
			InvokeProxyWithGuiDelay("scroll", "(Lcom.rational.test.ft.script.Subitem;Ljava.lang.String;Ljava.lang.String;)", new object[]{subitem, scrollDirection, scrollDetails});
		}

		/// <summary>
		/// Scrolls the contents of the FlexScrollBarTestObject. This method takes as an argument a Subitem which represents the scroll point. This method works on horizontal and vertical scrollbars.
		/// </summary>
		/// <param name="itemname">The scrollpoint.</param>
		public virtual void  change(Subitem itemname)
		{
			// change moves to a scroll point given as a Subitem. It is sent under its own proxy
			// method name, separate from scroll, and is not a relative scroll.
			InvokeProxyWithGuiDelay("change", "(Lcom.rational.test.ft.script.Subitem;)", new object[]{itemname});
		}
	}
}
