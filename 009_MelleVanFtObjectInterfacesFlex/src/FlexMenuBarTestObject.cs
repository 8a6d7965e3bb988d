namespace MelleVan.Ft.Object.Interfaces.Flex
{
	using System;

	using global::MelleVan.Ft;
	using global::MelleVan.Ft.Object;
	using global::MelleVan.Ft.Object.Map;
	using global::MelleVan.Ft.Script;
	
	
	
	/// <summary>
	/// Represents a Test Object for the MenuBar control.
	/// </summary>
	public class FlexMenuBarTestObject : FlexObjectTestObject
	{
		/// <summary>
		/// Constructs a FlexMenuBarTestObject.
		/// </summary>
		/// <param name="mappedObject">The MappedTestObject for the TestObject.</param>
		public FlexMenuBarTestObject(SpyMappedTestObject mappedObject) : base(mappedObject)
		{
		}
		
		/// <summary>
		/// Constructs a FlexMenuBarTestObject.
		/// </summary>
		/// <param name="mappedObject">The MappedTestObject for the TestObject</param>
		/// <param name="anchor">The parent container of the test object.</param>
		public FlexMenuBarTestObject(SpyMappedTestObject mappedObject, TestObject anchor) : base(mappedObject, anchor)
		{
		}
		
		/// <summary>
		/// Constructs a FlexMenuBarTestObject.
		/// </summary>
		/// <param name="mappedObject">The MappedTestObject for the TestObject.</param>
		/// <param name="anchor">The parent container of the test object.</param>
		/// <param name="scriptCommandFlags">The flags instructing how commands against this object are to be executed.</param>
		public FlexMenuBarTestObject(SpyMappedTestObject mappedObject, TestObject anchor, long scriptCommandFlags) : base(mappedObject, anchor, scriptCommandFlags)
		{
		}
		
		/// <summary>
		/// Constructs a FlexMenuBarTestObject.
		/// </summary>
		/// <param name="ref_Renamed">The TestObjectReference for the test object.</param>
		public FlexMenuBarTestObject(TestObjectReference ref_Renamed) : base(ref_Renamed)
		{
		}
		
		/// <summary>
		/// Constructs a FlexMenuBarTestObject.</summary>
		/// <param name="obj">The other FlexMenuBarTestObject</param>
		public FlexMenuBarTestObject(TestObject obj) : base(obj)
		{
		}
		
		/// <summary>
		/// This method clicks a particular menu item within a FlexMenuBarTestObject.
		/// </summary>
		/// <param name="path">The text used to identify the item to be clicked</param>
		public virtual void  click(Subitem path)
		{
			// This new method hides the base click for Subitem paths and sends the path straight
			// to the proxy, with the GUI delay.
			InvokeProxyWithGuiDelay("click", "(Lcom.rational.test.ft.script.Subitem;)", new object[]{path});
		}
	}
}
