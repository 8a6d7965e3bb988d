namespace MelleVan.Ft.Object.Interfaces.Flex
{
	using System;

	using global::MelleVan.Ft;
	using global::MelleVan.Ft.Object;
	using global::MelleVan.Ft.Object.Map;
	using global::MelleVan.Ft.Script;
	
	
	
	/// <summary>
	/// Represents a test object for a FlexDateChooserTestObject control.
	/// </summary>
	public class FlexDateChooserTestObject : FlexObjectTestObject
	{
		/// <summary>
		/// Constructs a FlexDateChooserTestObject.
		/// </summary>
		/// <param name="mappedObject">The MappedTestObject of the TestObject.</param>
		public FlexDateChooserTestObject(SpyMappedTestObject mappedObject) : base(mappedObject)
		{
		}
		
		/// <summary>
		/// Constructs a FlexDateChooserTestObject.
		/// </summary>
		/// <param name="mappedObject">The MappedTestObject of the TestObject</param>
		/// <param name="anchor">The parent container of the test object.</param>
		public FlexDateChooserTestObject(SpyMappedTestObject mappedObject, TestObject anchor) : base(mappedObject, anchor)
		{
		}
		
		/// <summary>
		/// Constructs a FlexDateChooserTestObject.
		/// </summary>
		/// <param name="mappedObject">The MappedTestObject of the TestObject.</param>
		/// <param name="anchor">The parent container of the test object.</param>
		/// <param name="scriptCommandFlags">The flags instructing how commands against this object are to be executed.</param>
		public FlexDateChooserTestObject(SpyMappedTestObject mappedObject, TestObject anchor, long scriptCommandFlags) : base(mappedObject, anchor, scriptCommandFlags)
		{
		}
		
		/// <summary>
		/// Constructs a FlexDateChooserTestObject.
		/// </summary>
		/// <param name="ref_Renamed">The TestObjectReference for the test object.</param>
		public FlexDateChooserTestObject(TestObjectReference ref_Renamed) : base(ref_Renamed)
		{
		}
		
		/// <summary>
		/// Constructs a FlexDateChooserTestObject.
		/// </summary>
		/// <param name="obj">The other FlexDateChooserTestObject object.</param>
		public FlexDateChooserTestObject(TestObject obj) : base(obj)
		{
		}
		
		/// <summary>
		/// Inserts a date, in the format used by the operating system, into the field. For example, if this field has a 
		/// date displayed as "1/1/00", you could use this method to enter a new date of "5/15/02" into the field.
		/// <pre>Setting <code>FtDll.FLEX_DATECHOOSER_USE_TYPE_FOR_CHANGE</code> 
		/// will force <code>change</code> to use <code>type</code> for entering text into the underlying 
		/// TextField. This may be useful for backwards compatibility. By default, change is
		/// triggered via Accessibility or Script calls.</pre>
		/// </summary>
		/// <param name="itemName">The new date that you want to have inserted into this field.</param>
		public virtual void  change(string itemName)
		{
			// The date text is sent unchanged; it is neither parsed nor formatted here, so it has
			// to match the form the control expects.
			InvokeProxyWithGuiDelay("change", "(Ljava.lang.String;)", new object[]{itemName});
		}
		
		/// <summary>
		/// Scrolls a date in the flexDateChooser, by switching from the current date to an older or more recent date.
		/// </summary>
		/// <param name="dateScrollDetails">Specify the number of days or months to increment.</param>
		public virtual void  scroll(string dateScrollDetails)
		{
			// The scroll amount is a string with no count parsed from it; how it is read is left
			// to the proxy.
			InvokeProxyWithGuiDelay("scroll", "(Ljava.lang.String;)", new object[]{dateScrollDetails});
		}
		
		/// <summary>
		/// Input the specified keyboard character into this dateChooser table field. Key input should be in the form you would type it into a 
		/// text field.<p/>You can use it as follows:
		/// Enter 11/10 in the date field to display 11/10 / ??? for the current year in the Date Chooser DateField. This is fully platform independent & uses the logic executing on platform itself.
		/// <tt>dateChooserObj.inputKeys("11/10");</tt> 
		/// </summary>
		/// <param name="keyCode">The name to use for the key to press. For example AP_9 or AP_b. Use one from the table in the static class <seealso cref="com.rational.test.ft.script.Keywords"/></param>
		public virtual void  inputKeys(string keyCode)
		{
			// The text is forwarded as a key string, for example "11/10", so a partial date can be
			// typed.
			InvokeProxyWithGuiDelay("inputKeys", "(Ljava.lang.String;)", new object[]{keyCode});
		}
		
		/// <summary>
		/// Input the specified keyboard character into this dateChooser table field with the modifier Key.Key input
		/// should be in the form you would type it into a text field.
		/// </summary>
		/// <param name="keyCode">The name to use for the key to press. For example AP_9 or AP_b. Use one from the table in the static class <seealso cref="com.rational.test.ft.script.Keywords"/></param>
		/// <param name="keyModifier">The key to press at the same time as keyCode (for example, CONTROL-keyCode or SHIFT-keyCode). Use the constants of the Modifier class</param>
		public virtual void  inputKeys(string keyCode, int keyModifier)
		{
			// This overload leaves out the int cast used in the other classes; it sends the same
			// value.
			InvokeProxyWithGuiDelay("inputKeys", "(Ljava.lang.String;I)", new object[]{keyCode, keyModifier});
		}


		/// <summary>
		/// Input the specified keyboard character into this dateChooser table field.Key input
		/// should be in the form you would type it into a text field.
		/// </summary>
		/// <param name="keyCode">The name to use for the key to press. For example AP_9 or AP_b. Use one from the table in the static class <seealso cref="com.rational.test.ft.script.Keywords"/></param>
		public virtual void  type(string keyCode)
		{
			// type and inputKeys send the same proxy call.
			InvokeProxyWithGuiDelay("inputKeys", "(Ljava.lang.String;)", new object[]{keyCode});
		}
		
		/// <summary>
		/// Input the specified keyboard character into this dateChooser table field with the modifier Key.Key input
		/// should be in the form you would type it into a text field.
		/// </summary>
		/// <param name="keyCode">The name to use for the key to press. For example AP_9 or AP_b. Use one from the table in the static class <seealso cref="com.rational.test.ft.script.Keywords"/></param>
		/// <param name="keyModifier">The key to press at the same time as keyCode (for example, CONTROL-keyCode or SHIFT-keyCode). Use the constants of the Modifier class</param>
		public virtual void  type(string keyCode, int keyModifier)
		{
			// This overload sends the same call as the two-argument inputKeys.
			InvokeProxyWithGuiDelay("inputKeys", "(Ljava.lang.String;I)", new object[]{keyCode, keyModifier});
		}
	}
}
