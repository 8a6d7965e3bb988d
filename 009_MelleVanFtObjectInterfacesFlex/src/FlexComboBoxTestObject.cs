namespace MelleVan.Ft.Object.Interfaces.Flex
{
	using System;

	using global::MelleVan.Ft;
	using global::MelleVan.Ft.Object;
	using global::MelleVan.Ft.Object.Map;
	using global::MelleVan.Ft.Script;
	
	
	
	/// <summary>
	/// Represents a test object for a ComboBox control.
	/// </summary>
	public class FlexComboBoxTestObject : FlexComboBaseTestObject
	{
		/// <summary>
		/// Constructs the FlexComboBoxTestObject.
		/// </summary>
		/// <param name="mappedObject">The MappedTestObject of the TestObject.</param>
		public FlexComboBoxTestObject(SpyMappedTestObject mappedObject) : base(mappedObject)
		{
		}
		
		/// <summary>
		/// Constructs the FlexComboBoxTestObject.
		/// </summary>
		/// <param name="mappedObject">The MappedTestObject of the TestObject.</param>
		/// <param name="anchor">The parent container of the test object.</param>
		public FlexComboBoxTestObject(SpyMappedTestObject mappedObject, TestObject anchor) : base(mappedObject, anchor)
		{
		}
		
		/// <summary>
		/// Constructs the FlexComboBoxTestObject.
		/// </summary>
		/// <param name="mappedObject">The MappedTestObject of the TestObject.</param>
		/// <param name="anchor">The parent container of the test object.</param>
		/// <param name="scriptCommandFlags">The flags instructing how commands against this object are to be executed.</param>
		public FlexComboBoxTestObject(SpyMappedTestObject mappedObject, TestObject anchor, long scriptCommandFlags) : base(mappedObject, anchor, scriptCommandFlags)
		{
		}
		
		/// <summary>
		/// Constructs a FlexComboBoxTestObject</summary>
		/// <param name="ref_Renamed">The TestObjectReference for the test object.</param>
		public FlexComboBoxTestObject(TestObjectReference ref_Renamed) : base(ref_Renamed)
		{
		}
		
		/// <summary>
		/// Constructs the FlexComboBoxTestObject.
		/// </summary>
		/// <param name="obj">The other FlexComboBoxTestObject object.</param>
		public FlexComboBoxTestObject(TestObject obj) : base(obj)
		{
		}
		
		/// <summary>
		/// Use this to select an item in the combo box based on item's value 
		/// (an option string displayed).  The text you pass is the exact string (no regular 
		/// expression is allowed) of the option within this comboBox list. 
		/// </summary>
		/// <param name="itemName">The exact text string of the item in the combo box list item to select</param>
		public virtual void  select(string itemName)
		{
			// The item is chosen by its exact text. This overload and the index overload have the
			// same proxy method name and differ only in the signature string.
			InvokeProxyWithGuiDelay("select", "(Ljava.lang.String;)", new object[]{itemName});
		}
		
		/// <summary>
		/// Use this to select an item in the Combo Box based on item's index, 
		/// which must of course be valid.  If called on a non-editable comboBox, it
		/// also closes the list after making the selection.
		/// </summary>
		/// <param name="itemIndex">An integer that serves as the index of the item in the Combo Box list to select.</param>
		public virtual void  select(int itemIndex)
		{
			// The index is sent as an int under the "I" signature. Range is not checked here, so
			// an invalid index is left for the proxy to report.
			InvokeProxyWithGuiDelay("select", "(I)", new object[]{itemIndex});
		}
	}
}
