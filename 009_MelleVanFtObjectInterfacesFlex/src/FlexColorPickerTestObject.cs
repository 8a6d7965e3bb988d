namespace MelleVan.Ft.Object.Interfaces.Flex
{
	using System;

	using global::MelleVan.Ft;
	using global::MelleVan.Ft.Object;
	using global::MelleVan.Ft.Object.Map;
	using global::MelleVan.Ft.Script;
	
	
	
	/// <summary>
	/// Represents a Test Object for a ColorPicker control.
	/// </summary>
	public class FlexColorPickerTestObject : FlexComboBaseTestObject
	{
		/// <summary>
		/// Constructs the FlexColorPickerTestObject.
		/// </summary>
		/// <param name="mappedObject">The MappedTestObject of the TestObject.</param>
		public FlexColorPickerTestObject(SpyMappedTestObject mappedObject) : base(mappedObject)
		{
		}
		
		/// <summary>
		/// Constructs the FlexColorPickerTestObject.
		/// </summary>
		/// <param name="mappedObject">The MappedTestObject of the TestObject.</param>
		/// <param name="anchor">The parent container of the test object.</param>
		public FlexColorPickerTestObject(SpyMappedTestObject mappedObject, TestObject anchor) : base(mappedObject, anchor)
		{
		}
		
		/// <summary>
		/// Constructs a FlexColorPickerTestObject.
		/// </summary>
		/// <param name="mappedObject">The MappedTestObject of the TestObject.</param>
		/// <param name="anchor">The parent container of the test object.</param>
		/// <param name="scriptCommandFlags">The flags instructing how commands against this object are to be executed.</param>
		public FlexColorPickerTestObject(SpyMappedTestObject mappedObject, TestObject anchor, long scriptCommandFlags) : base(mappedObject, anchor, scriptCommandFlags)
		{
		}
		
		/// <summary>
		/// Constructs a FlexColorPicker TestObject.
		/// </summary>
		/// <param name="ref_Renamed">The TestObjectReference for the test object.</param>
		public FlexColorPickerTestObject(TestObjectReference ref_Renamed) : base(ref_Renamed)
		{
		}
		
		/// <summary>
		/// Constructs the FlexColorPickerTestObject.
		/// </summary>
		/// <param name="obj">The other FlexColorPickerTestObject object.</param>
		public FlexColorPickerTestObject(TestObject obj) : base(obj)
		{
		}
		
		/// <summary>
		/// Selects a particular item in the displayed ColorPicker. This method takes as an argument a <code>String</code> 
		/// which represents the value of the item to be selected. 
		/// <pre>Setting <code>FtDll.FLEX_COLORPICKER_USE_TYPE_FOR_CHANGE</code> 
		/// will force <code>change</code> to use <code>type</code> for entering text into the underlying 
		/// <code>TextField</code>. This may be useful for backwards compatibility. By default, <code>change</code> is
		/// triggered via Accessibility or Script calls.</pre>
		/// </summary>
		/// <param name="itemName">The value of the item to be selected.</param>
		public virtual void  change(string itemName)
		{
			// The value is sent as text; the proxy decides how to apply it, for example by typing
			// when FLEX_COLORPICKER_USE_TYPE_FOR_CHANGE is set, so no colour format is checked
			// here. The text is passed through unchanged.
			InvokeProxyWithGuiDelay("change", "(Ljava.lang.String;)", new object[]{itemName});
		}
	}
}
