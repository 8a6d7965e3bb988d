namespace MelleVan.Ft.Object.Interfaces.Flex
{
	using System;

	using global::MelleVan.Ft;
	using global::MelleVan.Ft.Object;
	using global::MelleVan.Ft.Object.Map;
	using global::MelleVan.Ft.Script;
	
	
	
	/// <summary>
	/// Represents a Test Object for the DividedBox control.
	/// </summary>
	public class FlexDividedBoxTestObject : FlexContainerTestObject
	{
		/// <summary>
		/// Constructs a flexDividedBoxTestObject.
		/// </summary>
		/// <param name="mappedObject">The MappedTestObject of the TestObject.</param>
		public FlexDividedBoxTestObject(SpyMappedTestObject mappedObject) : base(mappedObject)
		{
		}
		
		/// <summary>
		/// Constructs a flexDividedBoxTestObject.
		/// </summary>
		/// <param name="mappedObject">MappedTestObject of the TestObject.</param>
		/// <param name="anchor">The parent container of the test object.</param>
		public FlexDividedBoxTestObject(SpyMappedTestObject mappedObject, TestObject anchor) : base(mappedObject, anchor)
		{
		}
		
		/// <summary>
		/// Constructs a flexDividedBoxTestObject.
		/// </summary>
		/// <param name="mappedObject">MappedTestObject of the TestObject.</param>
		/// <param name="anchor">The parent container of the test object.</param>
		/// <param name="scriptCommandFlags">The flags instructing how commands against this object are to be executed.</param>
		public FlexDividedBoxTestObject(SpyMappedTestObject mappedObject, TestObject anchor, long scriptCommandFlags) : base(mappedObject, anchor, scriptCommandFlags)
		{
		}
		
		/// <summary>
		/// Constructs a FlexDividedBoxTestObject.
		/// </summary>
		/// <param name="ref_Renamed">TestObjectReference for the test object.</param>
		public FlexDividedBoxTestObject(TestObjectReference ref_Renamed) : base(ref_Renamed)
		{
		}
		
		/// <summary>
		/// Constructs a flexDividedBoxTestObject.
		/// </summary>
		/// <param name="obj">The other flexDividedBoxTestObject object.</param>
		public FlexDividedBoxTestObject(TestObject obj) : base(obj)
		{
		}
		
		/// <summary>
		/// Drags the divider to a new position to resize the container. This method takes a single argument - a <code>Point</code> object that specifies the number of pixels to move in each dimension. The Point function accepts two arguments, both of which are required; the first argument indicates the number of pixels to move horizontally, and the second argument indicates the number of pixels to move vertically. When a container is resized, the boxes inside the container are also resized.
		/// </summary>
		/// <param name="point">Number of pixels to drag the division.</param>
		public void  drag(System.Drawing.Point point)
		{
			// The Point holds a relative offset, not a screen position: for example, (20, 0) drags
			// the divider 20 pixels to the right.
			InvokeProxyWithGuiDelay("drag", "(Ljava.awt.Point;)", new object[]{point});
		}
	}
}
