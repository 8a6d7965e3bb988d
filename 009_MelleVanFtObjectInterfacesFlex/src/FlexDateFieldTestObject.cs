namespace MelleVan.Ft.Object.Interfaces.Flex
{
	using global::MelleVan.Ft;
	using global::MelleVan.Ft.Object;
	using global::MelleVan.Ft.Object.Map;
	using global::MelleVan.Ft.Script;
	
	
	
	/// <summary>
	/// Represents a test object for the DateField control.
	/// </summary>
	public class FlexDateFieldTestObject : FlexComboBaseTestObject
	{
		/// <summary>
		/// Constructs a FlexDateFieldTestObject.
		/// </summary>
		/// <param name="mappedObject">The MappedTestObject of the TestObject.</param>
		public FlexDateFieldTestObject(SpyMappedTestObject mappedObject) : base(mappedObject)
		{

		}
		
		/// <summary>
		/// Constructs a FlexDateFieldTestObject.
		/// </summary>
		/// <param name="mappedObject">The MappedTestObject of the TestObject</param>
		/// <param name="anchor">The parent container of the test object.</param>
		public FlexDateFieldTestObject(SpyMappedTestObject mappedObject, TestObject anchor) : base(mappedObject, anchor)
		{

		}
		
		/// <summary>
		/// Constructs a FlexDateFieldTestObject.
		/// </summary>
		/// <param name="mappedObject">The MappedTestObject of the TestObject.</param>
		/// <param name="anchor">The parent container of the test object.</param>
		/// <param name="scriptCommandFlags">The flags instructing how commands against this object are to be executed.</param>
		public FlexDateFieldTestObject(SpyMappedTestObject mappedObject, TestObject anchor, long scriptCommandFlags) : base(mappedObject, anchor, scriptCommandFlags)
		{

		}
		
		/// <summary>
		/// Constructs a FlexDateFieldTestObject.
		/// </summary>
		/// <param name="ref_Renamed">The TestObjectReference for the test object.</param>
		public FlexDateFieldTestObject(TestObjectReference ref_Renamed) : base(ref_Renamed)
		{

		}
		
		/// <summary>
		/// Constructs a FlexDateFieldTestObject.
		/// </summary>
		/// <param name="obj">The other FlexDateFieldTestObject object.</param>
		public FlexDateFieldTestObject(TestObject obj) : base(obj)
		{

		}
		
		/// <summary>
		/// Inserts a date, in the format used by the operating system, into the field. For example, if this field has a 
		/// date displayed as "1/1/00", you could use this method to enter a new date of "5/15/02" into the field.
		/// <pre>Setting <code>FtDll.FLEX_DATEFIELD_USE_TYPE_FOR_CHANGE</code> 
		/// will force <code>change</code> to use <code>type</code> for entering text into the underlying 
		/// <code>TextField</code>. This may be useful for backwards compatibility. By default, <code>change</code> is
		/// triggered via Accessibility or Script calls.</pre>
		/// </summary>
		/// <param name="itemName">The new date to be inserted into this field.</param>
		public virtual void  change(string itemName)
		{
			// Like DateChooser.change, this sends the date text unchanged to the proxy.
			InvokeProxyWithGuiDelay("change", "(Ljava.lang.String;)", new object[]{itemName});
		}
		
		/// <summary>
		/// Scrolls a date in the FlexDateField, by switching from the current date to an older or more recent date.
		/// </summary>
		/// <param name="dateScrollDetails">How many days or months you want to increment.</param>
		public virtual void  scroll(string dateScrollDetails)
		{
			// The scroll amount is sent as a string and is not checked here. This class is based
			// on the combo base, so the open, close and scroll overloads from that class also
			// apply here.
			InvokeProxyWithGuiDelay("scroll", "(Ljava.lang.String;)", new object[]{dateScrollDetails});
		}
	}
}
