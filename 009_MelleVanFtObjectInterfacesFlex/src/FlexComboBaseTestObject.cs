namespace MelleVan.Ft.Object.Interfaces.Flex
{
	using System;
	
	using global::MelleVan.Ft.Object;
	using global::MelleVan.Ft.Object.Map;
	using global::MelleVan.Ft.Script;
   
	/// <summary>
	/// Represents a base class for a comboBox and colorPickerflex controls
	/// </summary>
	public class FlexComboBaseTestObject : FlexObjectTestObject
	{
		/// <summary>
		/// Constructs a FlexComboBaseTestObject
		/// </summary>
		/// <param name="mappedObject">The MappedTestObject of the TestObject</param>
		public FlexComboBaseTestObject(SpyMappedTestObject mappedObject):base(mappedObject){}
        
		/// <summary>
		/// Constructs a FlexComboBaseTestObject
		/// </summary>
		/// <param name="mappedObject">MappedTestObject of the TestObject</param>
		/// <param name="anchor">The parent container of the test object</param>
		public FlexComboBaseTestObject(SpyMappedTestObject mappedObject, TestObject anchor):base(mappedObject, anchor){}
        
		/// <summary>
		/// Constructs a FlexComboBaseTestObject
		/// </summary>
		/// <param name="mappedObject">MappedTestObject of the TestObject</param>
		/// <param name="anchor">The parent container of the test object</param>
		/// <param name="scriptCommandFlags">The flags instructing how commands against this object are to be executed</param>
		public FlexComboBaseTestObject(SpyMappedTestObject mappedObject, TestObject anchor, long scriptCommandFlags) : base(mappedObject , anchor, scriptCommandFlags){}
        
		/// <summary>
		/// Constructs a FlexComboBaseTestObject
		/// </summary>
		/// <param name="ref_Renamed">TestObjectReference for the test object</param>
		public FlexComboBaseTestObject(TestObjectReference ref_Renamed) : base(ref_Renamed){}
        
		/// <summary>
		/// Constructs a FlexComboBaseTestObject.
		/// </summary>
		/// <param name="obj">The other FlexComboBaseTestObject object</param>
		public FlexComboBaseTestObject(TestObject obj) :base(obj){}
        
		/// <summary>
		/// This method closes the drop down menu of a Combo Box.
		/// </summary>
		public virtual void  close()
		{
			// Sends the no-argument form of close, so the proxy chooses the trigger event; no
			// signature string is passed because there are no parameters to describe.
			InvokeProxyWithGuiDelay("close");
		}
        
		/// <summary>
		/// This method closes the Combo Box using the specified trigger event.
		/// </summary>
		/// <param name="triggerEvent">The name of the trigger event (such as Left Double Click). All trigger event variables are called properties of the MelleVan.Ft.Script.FlexTriggerEvents class.To close the Combo Box using accessibility you can use one of FlexTriggerEvents.ACCESSIBILITY_CLICK, FlexTriggerEvents.ACCESSIBILITY_OPEN, FlexTriggerEvents.ACCESSIBILITY_CLOSE.</param>
		public virtual void  close(System.String triggerEvent)
		{
			// The trigger event name is turned into its key number from FlexTriggerEvents and then
			// into a string, because the proxy method takes a single string parameter; appending
			// "" gives the decimal text of the number.
			System.String triggerEventKeyNumber = MelleVan.Ft.Script.FlexTriggerEvents.getKeyNumber(triggerEvent) + "";
			
			// The signature string must match the argument array exactly: one string, sent as the
			// key number rather than the event name.
			InvokeProxyWithGuiDelay("close", "(Ljava.lang.String;)", new System.Object[]{triggerEventKeyNumber});
		}
        
		/// <summary>
		/// This method opens the Combo Box using the default trigger event.
		/// </summary>
		public virtual void  open()
		{
			// Sends the no-argument form of open, so the proxy chooses the trigger event.
			InvokeProxyWithGuiDelay("open");
		}
        
		/// <summary>
		/// This method opens the Combo Box using the specified trigger event.
		/// </summary>
		/// <param name="triggerEvent">This is the name of the trigger event (such as Left Double Click). All trigger event variables are called properties of the MelleVan.Ft.Script.FlexTriggerEvents class. To open the Combo Box using accessibility you can use one of FlexTriggerEvents.ACCESSIBILITY_CLICK, FlexTriggerEvents.ACCESSIBILITY_OPEN, FlexTriggerEvents.ACCESSIBILITY_CLOSE.</param>
		public virtual void  open(System.String triggerEvent)
		{
			// As in close, the event name becomes its key number in string form before it is sent,
			// so open and close send the same kind of value to the proxy.
			System.String triggerEventKeyNumber = MelleVan.Ft.Script.FlexTriggerEvents.getKeyNumber(triggerEvent) + "";
			
			// The proxy receives the key number text, not the event name that was passed in.
			InvokeProxyWithGuiDelay("open", "(Ljava.lang.String;)", new System.Object[]{triggerEventKeyNumber});
		}
        
		/// <summary>
		/// Types specified text into the text field of ComboBox. This method works only editable comboBoxes.
		/// <pre>Setting <code>FtDll.FLEX_COMBOBOX_USE_TYPE_FOR_INPUT</code> 
		/// will force <code>input</code> to use <code>type</code> for entering text. 
		/// This may be useful for backwards compatibility or for entering large strings. 
		/// By default, <code>input</code> is triggered via an accessibility 
		/// setValue call on the text field.</pre>
		/// </summary>
		/// <param name="itemName">The text to insert into the ComboBox</param>
		public virtual void  input(System.String itemName)
		{
			// The text is passed through unchanged; whether it is set directly or typed is decided
			// by the proxy.
			InvokeProxyWithGuiDelay("input", "(Ljava.lang.String;)", new System.Object[]{itemName});
		}
        
		/// <summary>
		/// Initiates scrolling inside the drop down list.
		/// If the comboBox list is open, the scroll is done within the drop down list.
		/// Throws an exception if the drop down list is not opened.
		/// </summary>
		/// <param name="position">Position in pixels on the object to move the mouse to first, before issuing the scroll key event</param>
		/// <param name="scrollDirection">The direction in which to scroll</param>
		public virtual void  scroll(int position, System.String scrollDirection)
		{
			// The int goes into the "I" slot of the signature and is boxed into the argument
			// array; the order of the array has to follow the signature.
			InvokeProxyWithGuiDelay("scroll", "(ILjava.lang.String;)", new System.Object[]{position, scrollDirection});
		}
        
		/// <summary>
		/// Initiates scrolling inside the drop down list.  If the comboBox list is open,
		/// then scroll is done within the drop down list.  Throws an exception if the
		/// drop down list is not opened.
		/// </summary>
		/// <param name="position">Position in pixels on the object to move the mouse to first, before issuing the scroll key event</param>
		/// <param name="scrollDirection">The direction in which to scroll</param>
		/// <param name="scrollDetails">The number of times to scroll</param>
		public virtual void  scroll(int position, System.String scrollDirection, System.String scrollDetails)
		{
			// scrollDetails is a string even though it holds a count, because the signature
			// declares it as a string; the count is never parsed here.
			InvokeProxyWithGuiDelay("scroll", "(ILjava.lang.String;Ljava.lang.String;)", new System.Object[]{position, scrollDirection, scrollDetails});
		}
        
		/// <summary>
		/// Selects a range of text within this object.
		/// If this object has no native text, then this method does nothing.
		/// <br/>For example, the following code will select a ComboBox's textfield:
		/// <pre> comboBox.selectText(new Point(1, Integer.MAX_VALUE));</pre>
		/// </summary>
		/// <param name="point"> The selection range. In the Point object,
		/// x specifies the starting point of the text selection; the default value is 0.
		/// y specifies the length of the selection; the default value is the number of characters in the text.
		/// If the values specified in <code>point</code> are larger than the number of characters in the 
		/// text, then the selection will be the same as if you specified 
		/// "new Point(0, Integer.MAX_VALUE)".
		/// </param>
		public virtual void  selectText(System.Drawing.Point point)
		{
			// The System.Drawing.Point is sent under a java.awt.Point signature, so X is the start
			// and Y is the length; large values are left for the proxy to clamp.
			InvokeProxyWithGuiDelay("selectText", "(Ljava.awt.Point;)", new System.Object[]{point});
		}
        
		/// <summary>
		/// The keyboard entry that corresponds to the key name specified in keyCode.
		/// </summary>
		/// <param name="keyCode">The name to use for the key to press. For example AP_9 or AP_b.
		/// Use one from the table in the static class <see cref="MelleVan.Ft.Script.Keywords"/>.</param>
		public virtual void  inputKeys(System.String keyCode)
		{
			// The key name is sent as it is, with no check against Keywords.
			InvokeProxyWithGuiDelay("inputKeys", "(Ljava.lang.String;)", new System.Object[]{keyCode});
		}
        
		/// <summary>
		/// Sends the specified keyboard input to the object, with the specified modifier (such as CONTROL or SHIFT).
		/// </summary>
		/// <param name="keyCode">The name to use for the key to press. For example AP_9 or AP_b.
		/// Use one from the table in the static class <see cref="MelleVan.Ft.Script.Keywords"/>.</param>
		/// <param name="keyModifier">The key to press at the same time as keyCode (for example, CONTROL-keyCode or SHIFT-keyCode).
		///  Use the constants of the <see cref="MelleVan.Ft.Script.Modifier"/> class.</param>
		public virtual void  inputKeys(System.String keyCode, int keyModifier)
		{
			// The modifier is sent as an int to match the "I" in the signature; the cast changes
			// nothing because the value is already an int.
			InvokeProxyWithGuiDelay("inputKeys", "(Ljava.lang.String;I)", new System.Object[]{keyCode, (int) keyModifier});
		}
        
		/// <summary>
		/// The keyboard entry that corresponds to the key name specified in keyCode.
		/// </summary>
		/// <param name="keyCode">The name to use for the key to press. For example AP_9 or AP_b.
		/// Use one from the table in the static class <see cref="MelleVan.Ft.Script.Keywords"/>.</param>
		public virtual void  type(System.String keyCode)
		{
			// type sends the same proxy call as inputKeys, so the two methods behave the same; a
			// change to one should be made to the other as well.
			InvokeProxyWithGuiDelay("inputKeys", "(Ljava.lang.String;)", new System.Object[]{keyCode});
		}
        
		/// <summary>
		/// Sends the specified keyboard input to the object, with the specified modifier (such as CONTROL or SHIFT).
		/// </summary>
		/// <param name="keyCode">The name to use for the key to press. For example AP_9 or AP_b.
		/// Use one from the table in the static class <see cref="MelleVan.Ft.Script.Keywords"/>.</param>
		/// <param name="keyModifier">The key to press at the same time as keyCode (for example, CONTROL-keyCode or SHIFT-keyCode).
		/// Use the constants of the <see cref="MelleVan.Ft.Script.Modifier"/> class.</param>
		public virtual void  type(System.String keyCode, int keyModifier)
		{
			// This is the same call as the two-argument inputKeys, under another name.
			InvokeProxyWithGuiDelay("inputKeys", "(Ljava.lang.String;I)", new System.Object[]{keyCode, (int) keyModifier});
		}
        
		/// <summary>
		/// Initiates scrolling for the specified subitem of this object.
		/// If the drop down list is open the scrolling is done within the drop down list.
		/// Throws an exception if the drop down list is not open.
		/// </summary>
		/// <param name="subitem">The item used to identify the child subitem (Index, Item, Position, or Text)</param>
		/// <param name="scrollDirection">The direction to scroll</param>
		public virtual void  scroll(Subitem subitem, string scrollDirection)
		{
			// This overload picks the scroll target with a Subitem instead of a pixel position;
			// the proxy tells the overloads apart by the signature string.
			InvokeProxyWithGuiDelay("scroll", "(Lcom.rational.test.ft.script.Subitem;Ljava.lang.String;)", new object[]{subitem, scrollDirection});
		}
        
		/// <summary>
		/// Initiates scrolling for the specified subitem of this object.
		/// If the drop down list is open the scrolling is done within the drop down list.
		/// Throws an exception if the drop down list is not open.
		/// </summary>
		/// <param name="subitem">The item used to identify the child subitem (Index, Item, Position, or Text)</param>
		/// <param name="scrollDirection">The direction to scroll</param>
		/// <param name="scrollDetails">The number of times to scroll</param>
		public virtual void  scroll(Subitem subitem, string scrollDirection, string scrollDetails)
		{
			// This overload adds a scroll count, sent as a string.
			InvokeProxyWithGuiDelay("scroll", "(Lcom.rational.test.ft.script.Subitem;Ljava.lang.String;Ljava.lang.String;)", new object[]{subitem, scrollDirection, scrollDetails});
		}
	}
}
