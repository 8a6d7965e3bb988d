namespace MelleVan.Ft.Object.Interfaces.Flex
{
	using System;

	using MelleVan.Ft;
	using MelleVan.Ft.Object;
	using MelleVan.Ft.Object.Map;
	using MelleVan.Ft.Script;
	
	
	
	/// <summary>
	/// Represents a Test Object for the <TT> com.rational.test.ft.object.interfaces.NumericStepper</TT> controls.
	/// </summary>
	public class FlexNumericStepperTestObject : FlexObjectTestObject
	{
		/// <summary>
		/// Constructs an instance of FlexNumericStepperTestObject</summary>
		/// <param name="mappedObject">the MappedTestObject of the TestObject</param>
		public FlexNumericStepperTestObject(SpyMappedTestObject mappedObject) : base(mappedObject)
		{
			
		}
		
		/// <summary>
		/// Constructs an instance of FlexNumericStepperTestObject</summary>
		/// <param name="mappedObject">the MappedTestObject of the TestObject.</param>
		/// <param name="anchor">The parent container of the test object.</param>
		public FlexNumericStepperTestObject(SpyMappedTestObject mappedObject, TestObject anchor) : base(mappedObject, anchor)
		{
			
		}
		
		/// <summary>
		/// Constructs an instance of FlexNumericStepperTestObject</summary>
		/// <param name="mappedObject">the MappedTestObject of the TestObject.</param>
		/// <param name="anchor">The parent container of the test object.</param>
		/// <param name="scriptCommandFlags">The flags instructing how commands against this object are to be executed.</param>
		public FlexNumericStepperTestObject(SpyMappedTestObject mappedObject, TestObject anchor, long scriptCommandFlags) : base(mappedObject, anchor, scriptCommandFlags)
		{}
		
		/// <summary>
		/// Constructs an instance of FlexNumericStepperTestObject</summary>
		/// <param name="ref_Renamed">TestObjectReference</param>
		public FlexNumericStepperTestObject(TestObjectReference ref_Renamed) : base(ref_Renamed)
		{}
		
		/// <summary>
		/// Constructs an instance of FlexNumericStepperTestObject</summary>
		/// <param name="obj">FlexNumericStepperTestObject</param>
		public FlexNumericStepperTestObject(TestObject obj) : base(obj)
		{}
		
		/// <summary>
		/// Sets the value of NumericStepper to the specified value
		/// <pre>Setting <code>FtDll.FLEX_NUMERICSTEEPER_USE_TYPE_FOR_CHANGE</code> 
		/// will force <code>change</code> to use <code>type</code> for entering text into the underlying 
		/// TextField. This may be useful for backwards compatibility. By default, change is
		/// triggered via Accessibility or Script calls.</pre>
		/// </summary>
		/// <param name="itemName">The value of items in the form of string, to set to NumericStepper</param>
		public virtual void  change(System.String itemName)
		{
			// The value is sent as a string, even when it is numeric, because the signature takes
			// one string; it is neither parsed nor range-checked here.
			InvokeProxyWithGuiDelay("change", "(Ljava.lang.String;)", new System.Object[]{itemName});
		}

		/// <summary>
		/// This method types the specified character into the DisplayedText portion of a NumericStepper. 
		/// <br/><strong>Note:</strong> 
		/// Before calling this method, your code needs to explicitly select 
		/// the text in the NumericStepper's DisplayedText field
		/// that you want to replace with the value passed into this method. 
		/// </summary>
		/// <param name="itemName">The text to type into the NumericStepper field.</param>
		public virtual void  input(System.String itemName)
		{
			// input types into whatever text is currently selected, so the caller must call
			// selectText first, or the new text is added to the old value.
			InvokeProxyWithGuiDelay("input", "(Ljava.lang.String;)", new System.Object[]{itemName});
		}

		/// <summary>
		/// This method invokes a mouse press on the specified portion of a text selection 
		/// within a NumericStepper. 
		/// For example: <pre><code>numericStepper.selectText(new Point(0, 3))</code></pre> 
		/// </summary>
		/// <param name="selectPoint">
		/// 	<ul><li>The first argument specifies part of the text where the selection starts.</li>
		/// <li>The second argument specifies what part of the text to select, relative to the point given in the
		/// first argument.</li></ul>
		/// </param>
		public virtual void  selectText(System.Drawing.Point selectPoint)
		{
			// X is where the selection starts, and Y is the length counted from X; for example,
			// (0, 3) selects the first three characters.
			InvokeProxyWithGuiDelay("selectText", "(Ljava.awt.Point;)", new System.Object[]{selectPoint});
		}

		/// <summary>
		/// The keyboard entry that corresponds to the key name specified in keyCode.
		/// </summary>
		/// <param name="keyCode">The name to use for the key to press. For example AP_9 or AP_b. Use one from the table in the static class <seealso cref="com.rational.test.ft.script.Keywords"/></param>
		public virtual void  inputKeys(System.String keyCode)
		{
			// The key name is sent without being checked against Keywords.
			InvokeProxyWithGuiDelay("inputKeys", "(Ljava.lang.String;)", new System.Object[]{keyCode});
		}

		/// <summary>
		/// The keyboard entry that corresponds to the key name specified in keyCode with keyModifier.
		/// </summary>
		/// <param name="keyCode">The name to use for the key to press. For example AP_9 or AP_b. Use one from the table in the static class <seealso cref="com.rational.test.ft.script.Keywords"/></param>
		/// <param name="keyModifier">The key to press at the same time as keyCode (for example, CONTROL-keyCode or SHIFT-keyCode). Use the constants of the Modifier class</param>
		public virtual void  inputKeys(System.String keyCode, int keyModifier)
		{
			// The modifier is sent as an int, as the "I" in the signature requires.
			InvokeProxyWithGuiDelay("inputKeys", "(Ljava.lang.String;I)", new System.Object[]{keyCode, (int) keyModifier});
		}

		/// <summary>
		/// The keyboard entry that corresponds to the key name specified in keyCode.
		/// </summary>
		/// <param name="keyCode">The name to use for the key to press. For example AP_9 or AP_b. Use one from the table in the static class <seealso cref="com.rational.test.ft.script.Keywords"/></param>
		public virtual void  type(System.String keyCode)
		{
			// type sends the same proxy call as inputKeys, so the two methods have to stay the
			// same.
			InvokeProxyWithGuiDelay("inputKeys", "(Ljava.lang.String;)", new System.Object[]{keyCode});
		}

		/// <summary>
		/// The keyboard entry that corresponds to the key name specified in keyCode with keyModifier.
		/// </summary>
		/// <param name="keyCode">The name to use for the key to press. For example AP_9 or AP_b. Use one from the table in the static class <seealso cref="com.rational.test.ft.script.Keywords"/></param>
		/// <param name="keyModifier">The key to press at the same time as keyCode (for example, CONTROL-keyCode or SHIFT-keyCode). Use the constants of the Modifier class</param>
		public virtual void  type(System.String keyCode, int keyModifier)
		{
			// This is the same call as the two-argument inputKeys.
			InvokeProxyWithGuiDelay("inputKeys", "(Ljava.lang.String;I)", new System.Object[]{keyCode, (int) keyModifier});
		}
	}
}
