using System;
using MelleVan.Ft.Object.Map;
using MelleVan.Ft;
using MelleVan.Ft.Object;
using MelleVan.Ft.Object.Interfaces;
using MelleVan.Ft.Util;
using MelleVan.Ft.Script;
using MelleVan.Ft.Vp;
using MelleVan.Ft.Sys;

namespace MelleVan.Ft.Object.Interfaces.Flex
{
	public class FlexObjectTestObject : GuiTestObject
	{

		private const string DELAY_BEFORE_FLEX_GUI_ACTION = "rt.time.delay_before_flex_gui_action";
		private const double FLEX_DEFAULT_GUI_ACTION_DELAY = 0.25;

		public FlexObjectTestObject(SpyMappedTestObject mappedObject) : base(mappedObject)
		{}

		public FlexObjectTestObject(SpyMappedTestObject mappedObject, TestObject anchor) : base(mappedObject, anchor)
		{}

		public FlexObjectTestObject(SpyMappedTestObject mappedObject, TestObject anchor, long scriptCommandFlags) : base(mappedObject, anchor, scriptCommandFlags)
		{}

		public FlexObjectTestObject(TestObjectReference @ref) : base(@ref)
		{}

		public FlexObjectTestObject(TestObject obj) : base(obj)
		{}

		/// <summary>
		/// Override of InvokeProxyWithGuiDelay for all Flex object test objects.
		/// In addition to the normal delay which taking place in MelleVan.Ft.Object.TestObject,
		/// we put another delay here since Flex object have different Gui Delay which is a non-integer.
		/// </summary>
		/// <param name="method">
		/// method thru which will be executed thru invoke proxy </param>
		/// <param name="methodSignature">
		/// methodSignature for the given method </param>
		/// <param name="args">
		/// array of arguments for the connected methodSignature </param>
		/// <returns> output of the given method
		/// @since RPF 7.6.1 </returns>
		protected internal virtual object InvokeProxyWithGuiDelay(string method, string methodSignature, params object[] args)
		{
			// The option is read in seconds on every call, so a change made while the script runs
			// applies to the next action.
			double delay = OptionManager.GetDouble(DELAY_BEFORE_FLEX_GUI_ACTION);
			// Anything at or below 0.25 seconds, including zero, negative or an unset option,
			// falls back to the 0.25 second floor. A value equal to the floor takes the else
			// branch and sleeps the same 250 ms.
			if (delay > FLEX_DEFAULT_GUI_ACTION_DELAY)
			{
				// The cast truncates toward zero, so 1.2345 seconds sleeps 1234 ms and 0.3 seconds
				// sleeps 300 ms.
				Transaction.Sleep((int)(delay * 1000));
			}
			else
			{
				// 0.25 * 1000 converts to 250 ms.
				Transaction.Sleep(Convert.ToInt32(FLEX_DEFAULT_GUI_ACTION_DELAY * 1000));
			}
			// This sleep runs before the base call, and the base applies its own GUI delay as
			// well, so the two waits add up.
			return base.InvokeProxyWithGuiDelay(method, methodSignature, args);
		}

		/// <summary>
		/// Override of InvokeProxyWithGuiDelay for all Flex object test objects.
		/// In addition to the normal delay which taking place in MelleVan.Ft.Object.TestObject,
		/// we put another delay here since Flex object have different Gui Delay which is a non-integer.
		/// </summary>
		/// <param name="method">
		/// method thru which will be executed thru invoke proxy </param>
		/// <returns> output of the given method </returns>
		protected internal virtual object InvokeProxyWithGuiDelay(string method)
		{
			// Null signature and null arguments select the no-argument form of the proxy method.
			return InvokeProxyWithGuiDelay(method, null, null);
		}

		/// <summary>
		/// The click method performs a click on the Flex Object.
		/// </summary>
		public virtual void click()
		{
		   InvokeProxyWithGuiDelay("click");
		}

		/// <summary>
		/// Same as click(), except a modifier key is pressed during the mouse click. This method
		/// simulates behavior such as special-clicking the left mouse button while
		/// the SHIFT key is pressed, which selects a range of text.
		/// </summary>
		public virtual void click(MouseModifiers modifiers)
		{
			// Each signature string lists the argument types in order, and the args array must
			// hold values in that same order.
			InvokeProxyWithGuiDelay("click", "(L.MouseMods;)", new object[]{modifiers});
		}

		/// <summary>
		/// The setFocus method gives the focus to the Flex Object.
		/// </summary>
		public virtual void setFocus()
		{
		   InvokeProxyWithGuiDelay("setFocus");
		}

		/// <summary>
		/// changeFocus moves the "focus" from one Flex Object to another.
		/// <para>
		/// By default, changeFocus moves the focus from the current Flex 
		/// Object to the next Flex Object by pressing the Tab key.
		/// A Flex Object has the focus when it receives all input.
		/// </para>
		/// </summary>
		public void changeFocus()
		{
			// Defaults to no SHIFT and the TAB key. Passing true for shiftKey through the other
			// overloads moves focus backwards.
			changeFocus(false, "TAB");
		}


		/// <summary>
		/// changeFocus may specify a modifier key (for example, <i>SHIFT</i>) to
		/// manipulate the default key action (for example, <i>TAB</i>). For example, you
		/// may specify a <i>SHIFT</i> modifier with the <i>TAB</i> key to move the focus
		/// from the current Flex Object to the previous Flex Object.
		/// <para>
		/// The changeFocus method performs similar to how using the 
		/// Tab key moves the focus between Flex Objects in an active window.
		/// </para>
		/// </summary>
		/// <param name="shiftKey"> Changes the behavior of the shortcut key being pressed, from
		/// moving the focus to the next Flex Object, to moving the focus to the previous Flex
		/// Object when combined with the SHIFT key.
		/// </param>
		/// <param name="keyCode"> Specifies the shortcut key that is pressed to move the focus
		/// to the next or previous Flex Object in the application. </param>
		public virtual void changeFocus(bool shiftKey, string keyCode)
		{
			// The SHIFT flag goes first and the key name second, matching the Z then L.String
			// order in the signature.
			object[] args = new object[2];
			args[0] = shiftKey;
			args[1] = keyCode;
		    InvokeProxyWithGuiDelay("changeFocus", "(ZL.String;)", args);
		}

		public void changeFocus(string keyCode)
		{
			changeFocus(false, keyCode);
		}

		public virtual void changeFocus(bool shiftKey)
		{
			changeFocus(shiftKey, "TAB");
		}


		/// <summary>
		/// getAutomationChildAt returns a test object used to test an automation child
		/// of the Flex Object.
		/// </summary>
		/// <param name="childIndex"> Integer index specifying the child who the method will return.
		/// </param>
		/// <returns> Returns the test object for the child, or null. </returns>
	    public virtual FlexObjectTestObject getAutomationChildAt(int childIndex)
		{
			// The "(I)" signature marks an integer index argument.
			object obj = InvokeProxyWithGuiDelay("getAutomationChildAt", "(I)", new object[]{childIndex});
			// A null result from the proxy is returned as null rather than being cast.
			if (obj != null)
			{
				return (FlexObjectTestObject)(obj);
			}
			return null;
		}

		/// <summary>
		/// Override of PerformTest for all Flex object test objects.
		/// In addition to the normal delay which taking place in MelleVan.Ft.Object.TestObject,
		/// we put another delay here since Flex object have different Gui Delay which is a non-integer.
		/// </summary>
		/// <param name="baseline">verification point with the expected data
		/// @since RPF 7.6.2 </param>
		/// <returns> true if the test passes; false otherwise </returns>
		public virtual bool PerformTest(IFtVerificationPoint baseline)
		{
			// This uses the same floor and truncation as InvokeProxyWithGuiDelay. With the option
			// at 0.1, a verification point still waits 250 ms before comparing.
			double delay = OptionManager.GetDouble(DELAY_BEFORE_FLEX_GUI_ACTION);
			if (delay > FLEX_DEFAULT_GUI_ACTION_DELAY)
			{
				Transaction.Sleep((int)(delay * 1000));
			}
			else
			{
				Transaction.Sleep(Convert.ToInt32(FLEX_DEFAULT_GUI_ACTION_DELAY * 1000));
			}
			// The delay comes before the comparison so the Flex control has settled when the
			// baseline is checked.
			return base.PerformTest(baseline);
		}

		/// <summary>
		/// Runs a simulated Flex event to a specific <b>FlexObject</b> script object.
		/// <para>
		/// The available events are different for each object type.
		/// </para>
		/// </summary>
		/// <param name="eventName"> The name of the event you want to issue on the Flex Object.
		/// For example, to issue a click event, a script should contain the
		/// following statement: <br>
		/// performAction("click");
		/// </param>
		public virtual void performAction(string eventName)
		{
			// The event name is passed through as given, and which names a control accepts depends
			// on its object type.
			InvokeProxyWithGuiDelay("performAction", "(L.String;)", new object[]{eventName});
		}

		/// <summary>
		/// Runs a simulated Flex event to a specific <b>FlexObject</b> script object.
		/// <para>
		/// The available events are different for each object type.
		/// </para>
		/// </summary>
		/// <param name="eventName"> The name of the event you want to issue on the Flex Object. </param>
		/// <param name="eventArgs"> A list of arguments that are passed with the event.
		/// @since RPF 8.5.1.2 </param>
		public virtual void performAction(string eventName, object[] eventArgs)
		{
			// The whole eventArgs array is passed as one argument, matching the single
			// object-array slot in the signature.
			InvokeProxyWithGuiDelay("performAction", "(L.String;[L.Object;)", new object[]{eventName, eventArgs});
		}

		public virtual void performAction(string eventName, string eventArgs)
		{
			// The string overloads of performAction each select a separate proxy signature, one
			// L.String entry per argument.
			InvokeProxyWithGuiDelay("performAction", "(L.String;L.String;)", new object[]{eventName, eventArgs});
		}

		public virtual void performAction(string eventName, string arg1, string arg2)
		{
			InvokeProxyWithGuiDelay("performAction", "(L.String;L.String;L.String;)", new object[]{eventName, arg1, arg2});
		}

		public virtual void performAction(string eventName, string arg1, string arg2, string arg3)
		{
			InvokeProxyWithGuiDelay("performAction", "(L.String;L.String;L.String;L.String;)", new object[]{eventName, arg1, arg2, arg3});
		}

		public virtual void performAction(string eventName, string arg1, string arg2, string arg3, string arg4)
		{
			InvokeProxyWithGuiDelay("performAction", "(L.String;L.String;L.String;L.String;L.String;)", new object[]{eventName, arg1, arg2, arg3, arg4});
		}

	}

	public class FlexContainerTestObject : FlexObjectTestObject
	{

		public FlexContainerTestObject(SpyMappedTestObject mappedObject) : base(mappedObject)
		{}

		public FlexContainerTestObject(SpyMappedTestObject mappedObject, TestObject anchor) : base(mappedObject, anchor)
		{}

		public FlexContainerTestObject(SpyMappedTestObject mappedObject, TestObject anchor, long scriptCommandFlags) : base(mappedObject, anchor, scriptCommandFlags)
		{}

		public FlexContainerTestObject(TestObjectReference @ref) : base(@ref)
		{}

		public FlexContainerTestObject(TestObject obj) : base(obj)
		{}

		/// <summary>
		/// The dragCancel method stimulate the drag being canceled.
		/// <para>
		/// A drag operation must have been started with dragStart.
		/// </para>
		/// </summary>
		public virtual void dragCancel()
		{
		   // This expects a drag started earlier with dragStart on this object.
		   InvokeProxyWithGuiDelay("dragCancel");
		}

	   /// <summary>
	   /// dragCancel may optionally specify a key modifier to stop the drag
	   ///  operation. For example, only stop the drag when the 'CTRL' key
	   ///  (keyModifer="CTRL") is active.
	   /// </summary>
	   /// <param name="keyModifier"> A string argument representing a keyboard key which should be
	   /// active to cancel the drag. </param>
		public virtual void dragCancel(string keyModifier)
		{
			InvokeProxyWithGuiDelay("dragCancel", "(L.String;)", new object[]{keyModifier});
		}

		/// <summary>
		/// The dragDrop() method performs the drop after
		/// a dragStart method has been issued on a test object. This method is used in conjunction
		/// with dragStart to generate a drag and drop event.
		/// </summary>
		public void dragDrop()
		{
			// This completes a drag begun with dragStart. Without a prior dragStart there is
			// nothing to drop.
			InvokeProxyWithGuiDelay("dragDrop");
		}

		/// <summary>
		/// dragDrop may specify the type of drag {'drag' | 'select'}:
		/// </summary>
		/// <param name="dragAction"> The type of drag. </param>
		public virtual void dragDrop(string dragAction)
		{
			InvokeProxyWithGuiDelay("dragDrop", "(L.String;)", new object[]{dragAction});
		}

		/// <summary>
		/// dragDrop may specify the type of drag {'drag' | 'select'}:
		///  and define the item that was dragged for multi-item select
		///  controls. 
		/// </summary>		
		/// <param name="draggedItem"> A multi-item select object being dragged.
		/// @since RPF 7.6.1 </param>
		public virtual void dragDrop(string dragAction, string draggedItem)
		{
			// dragAction comes first and draggedItem second, in signature order.
			InvokeProxyWithGuiDelay("dragDrop", "(L.String;L.String;)", new object[]{dragAction, draggedItem});
		}

		/// <summary>
		/// dragDrop may specify the type of drag {'drag' | 'select'}:
		///  and define the item that was dragged for multi-item select
		///  controls. 
		/// </summary>		
		/// <param name="draggedItem"> A multi-item select object being dragged. </param>
		/// <param name="keyModifier"> Multi-item select objects often support using a key modifier
		/// with the drag operation:"CTRL," "SHIFT," or "CTRL+SHIFT." 
		/// @since RPF 7.6.1 </param>
		public virtual void dragDrop(string dragAction, string draggedItem, string keyModifier)
		{
			// keyModifier takes values such as "CTRL", "SHIFT" or "CTRL+SHIFT" for multi-item
			// select controls.
			InvokeProxyWithGuiDelay("dragDrop", "(L.String;L.String;L.String;)", new object[]{dragAction, draggedItem, keyModifier});
		}

		/// <summary>
		/// dragStart() starts a drag on a test object. This method
		/// is used in conjunction with dragDrop to generate a drag and drop
		/// event.
		/// </summary>
		public virtual void dragStart()
		{
		   InvokeProxyWithGuiDelay("dragStart");
		}

		/// <summary>
		/// dragStart may target a selected item.
		/// @since RPF 7.6.1
		/// 
		/// </summary>
		public virtual void dragStart(string draggedItem)
		{
			InvokeProxyWithGuiDelay("dragStart", "(L.String;)", new object[]{draggedItem});
		}

		/// <summary>
		/// dragStart may target a selected item and start dragging using a key modifier such as "CTRL".
		/// @since RPF 7.6.1
		/// 
		/// 
		/// </summary>
		public virtual void dragStart(string draggedItem, string keyModifier)
		{
			// The dragged item comes before the modifier. Swapping them would send the modifier as
			// the item name.
			InvokeProxyWithGuiDelay("dragStart", "(L.String;L.String;)", new object[]{draggedItem, keyModifier});
		}

		/// <summary>
		/// A mouse scroll is generated for FlexObject(s) with scroll bars.
		/// 
		/// @since RPF 8.0.0.4
		/// </summary>
		/// <param name="delta"> A positive delta means mouse will be scrolled down and a negative
		/// delta means mouse will be scrolled up. </param>
		public virtual void mouseScroll(int delta)
		{
			// The proxy method name is the all-lowercase string written here, so renaming this C#
			// method does not change what is invoked. A positive delta scrolls down and a negative
			// one scrolls up.
			InvokeProxyWithGuiDelay("mousescroll", "(I)", new object[]{delta});
		}

		/// <summary>
		/// FlexObject scrolling is used to locate data not in view.
		/// <para>
		/// The script must indicate the direction to scroll:
		/// </para> </summary>
		/// <param name="scrollDirection"> One of {"Up" | "Down" | "Left" | "Right"}
		///  case insensitive.
		/// @since RPF 7.6.1	 </param>
		public virtual void scroll(Subitem subitem, string scrollDirection)
		{
			// The direction is one of Up, Down, Left or Right, in any case.
			InvokeProxyWithGuiDelay("scroll", "(L.script.Subitem;L.String;)", new object[]{subitem, scrollDirection});
		}

		/// <summary>
		/// scrollDetails may specify the type of scrolling for a scroll event.
		/// @since RPF 7.6.1
		/// 
		/// </summary>
		public virtual void scroll(Subitem subitem, string scrollDirection, string scrollDetails)
		{
			InvokeProxyWithGuiDelay("scroll", "(L.script.Subitem;L.String;L.String;)", new object[]{subitem, scrollDirection, scrollDetails});
		}
	}

	public class FlexAccordionTestObject : FlexContainerTestObject
	{

		public FlexAccordionTestObject(SpyMappedTestObject mappedObject) : base(mappedObject)
		{}

		public FlexAccordionTestObject(SpyMappedTestObject mappedObject, TestObject anchor) : base(mappedObject, anchor)
		{}

		public FlexAccordionTestObject(SpyMappedTestObject mappedObject, TestObject anchor, long scriptCommandFlags) : base(mappedObject, anchor, scriptCommandFlags)
		{}

		public FlexAccordionTestObject(TestObject obj) : base(obj)
		{}

		public FlexAccordionTestObject(TestObjectReference obj) : base(obj)
		{}

		public void change(string relatedObject)
		{
			// The related object is sent as a plain string, not as a Subitem.
			InvokeProxyWithGuiDelay("change", "(L.String;)", new object[]{relatedObject});
		}
	}

	/// <summary>
	/// FlexScrollBaseTestObject can performs scroll operations on vertical and horizontal
	///  scroll bars.
	/// <para>
	/// FlexScrollBaseTestObject is a sub-class of toplevel flex object. It supports all
	///  methods supplied by parent.
	/// </para> </summary>
	public class FlexScrollBaseTestObject : FlexObjectTestObject
	{

		public FlexScrollBaseTestObject(SpyMappedTestObject mappedObject) : base(mappedObject)
		{}

		public FlexScrollBaseTestObject(SpyMappedTestObject mappedObject, TestObject anchor) : base(mappedObject, anchor)
		{}

		public FlexScrollBaseTestObject(SpyMappedTestObject mappedObject, TestObject anchor, long scriptCommandFlags) : base(mappedObject, anchor, scriptCommandFlags)
		{}

		public FlexScrollBaseTestObject(TestObjectReference @ref) : base(@ref)
		{}

		public FlexScrollBaseTestObject(TestObject obj) : base(obj)
		{}

		/// <summary>
		/// Scrolls the object in the given direction.
		/// </summary>
		/// <param name="scrollDirection"> a String representing one of Up | Down | Left | Right. 
		/// @since RPF 7.6.1 </param>
		public virtual void scroll(Subitem subitem, string scrollDirection)
		{

			// This sends the same proxy call and signature as FlexContainerTestObject.scroll,
			// because scroll-base controls do not derive from the container class.
			InvokeProxyWithGuiDelay("scroll", "(L.script.Subitem;L.String;)", new object[]{subitem, scrollDirection});
		}

		/// <summary>
		/// </summary>
		/// <param name="scrollDirection"> a String representing one of Up | Down | Left | Right. </param>
		/// <param name="scrollDetails"> a String representing a combination of scrollCode and amount. </param>
		/// <param name="subitem"> subitem defining location of widget to scroll within object.
		/// @since RPF 7.6.1 </param>
		public virtual void scroll(Subitem subitem, string scrollDirection, string scrollDetails)
		{
			InvokeProxyWithGuiDelay("scroll", "(L.script.Subitem;L.String;L.String;)", new object[]{subitem, scrollDirection, scrollDetails});
		}
	}

	/// <summary>
	/// FlexListBaseTestObject encapsulates methods which perform operations common 
	///  to list type controls.
	/// </summary>
	public class FlexListBaseTestObject : FlexScrollBaseTestObject
	{

		public FlexListBaseTestObject(SpyMappedTestObject mappedObject) : base(mappedObject)
		{}

		public FlexListBaseTestObject(SpyMappedTestObject mappedObject, TestObject anchor) : base(mappedObject, anchor)
		{}

		public FlexListBaseTestObject(SpyMappedTestObject mappedObject, TestObject anchor, long scriptCommandFlags) : base(mappedObject, anchor, scriptCommandFlags)
		{}

		public FlexListBaseTestObject(TestObjectReference @ref) : base(@ref)
		{}

		public FlexListBaseTestObject(TestObject obj) : base(obj)
		{}


		/// <summary>
		/// Performs a click on the item located by the path subitem.
		/// </summary>
		public virtual void click(Subitem path)
		{
			// The Subitem path identifies the list item, so the click lands on that item rather
			// than on the control as a whole.
			InvokeProxyWithGuiDelay("click", "(L.script.Subitem;)", new object[]{path});
		}


		/// <summary>
		/// Performs a click with modifier keys on the item located by the path subitem.
		/// </summary>
		/// <param name="modifiers"> A mouse button modifier (for example, SHIFT) </param>
		/// <param name="path"> The item to click. </param>
		public virtual void click(MouseModifiers modifiers, Subitem path)
		{

			// The modifiers come before the path, in signature order.
			InvokeProxyWithGuiDelay("click", "(L.MouseMods;L.script.Subitem;)", new object[]{modifiers, path});
		}

		/// <summary>
		/// The select(text) method selects a specified item by clicking the item
		/// with the given text.
		/// </summary>
		/// <param name="textClicked"> The text to be clicked </param>
		public virtual void select(string textClicked)
		{
			// The text is wrapped as a Text subitem, so select reuses the click-on-path proxy call
			// instead of a separate select call.
			Text path = new Text(textClicked);

			InvokeProxyWithGuiDelay("click", "(L.script.Subitem;)", new object[]{path});
		}

		/// <summary>
		/// The inputKeys method generates key events for the characters in the text string.
		/// </summary>
		/// <param name="keyCode"> A text string specifying the sequence of characters to generate a
		/// series of key events. </param>
		public virtual void inputKeys(string keyCode)
		{
			InvokeProxyWithGuiDelay("inputKeys", "(L.String;)", new object[]{keyCode});
		}

		/// <summary>
		///  This method also accepts a Subitem as the second argument for the item
		///  the input is directed to. </summary>
		/// <param name="keyCode"> A text string specifying the sequence of characters to generate a
		/// series of key events. </param>
		/// <param name="path"> Flex List Control Item. </param>
		/// <seealso cref= #inputKeys(String keyCode) </seealso>
		public virtual void inputKeys(string keyCode, Subitem path)
		{
			// The Subitem directs the keys to one list item, not to the control as a whole.
			InvokeProxyWithGuiDelay("inputKeys", "(L.String;L.script.Subitem;)", new object[]{keyCode, path});
		}

		/// <summary>
		/// Alias for inputKeys, inputKeys()
		/// </summary>
		/// <param name="keyCode"> A text string specifying the sequence of characters to generate a
		/// series of key events. </param>
		public virtual void type(string keyCode)
		{
			// type is an alias and sends the same inputKeys proxy call as inputKeys.
			InvokeProxyWithGuiDelay("inputKeys", "(L.String;)", new object[]{keyCode});
		}

		/// <summary>
		///  This method also accepts a Subitem as the second argument for the item
		///  the input is directed to. </summary>
		/// <param name="keyCode"> A text string specifying the sequence of characters to generate a
		/// series of key events. </param>
		/// <param name="path"> Flex List Control Item. </param>
		/// <seealso cref= #type(String keyCode) </seealso>
		public virtual void type(string keyCode, Subitem path)
		{
			// This is the same inputKeys call as the two-argument inputKeys overload.
			InvokeProxyWithGuiDelay("inputKeys", "(L.String;L.script.Subitem;)", new object[]{keyCode, path});
		}

		public virtual void change(string itemname)
		{
			InvokeProxyWithGuiDelay("change", "(L.String;)", new object[]{itemname});
		}
	}

	public class FlexAdvancedDataGridTestObject : FlexListBaseTestObject
	{

		public FlexAdvancedDataGridTestObject(SpyMappedTestObject mappedObject) : base(mappedObject)
		{}

		public FlexAdvancedDataGridTestObject(SpyMappedTestObject mappedObject, TestObject anchor) : base(mappedObject, anchor)
		{}

		public FlexAdvancedDataGridTestObject(SpyMappedTestObject mappedObject, TestObject anchor, long scriptCommandFlags) : base(mappedObject, anchor, scriptCommandFlags)
		{}

		public FlexAdvancedDataGridTestObject(TestObject obj) : base(obj)
		{}

		public FlexAdvancedDataGridTestObject(TestObjectReference obj) : base(obj)
		{}

		public virtual void headerClick(Subitem index)
		{
			InvokeProxyWithGuiDelay("headerClick", "(L.script.Subitem;)", new object[]{index});
		}

		public virtual void headerShift(Subitem newIndex, Subitem oldIndex)
		{
			// The new index is sent before the old one.
			InvokeProxyWithGuiDelay("headerShift", "(L.script.Subitem;L.script.Subitem;)", new object[]{newIndex, oldIndex});
		}

		public virtual void resizeColumns(Subitem index, Subitem position)
		{
			InvokeProxyWithGuiDelay("resizeColumns", "(L.script.Subitem;L.script.Subitem;)", new object[]{index, position});
		}

		public virtual void columnStretch(int index, int position)
		{
			// The ints are wrapped as Index and Position subitems, so this sends the same
			// resizeColumns call as the Subitem overload.
			InvokeProxyWithGuiDelay("resizeColumns", "(L.script.Subitem;L.script.Subitem;)", new object[]{new Index(index), new Position(position)});
		}

		/// <summary>
		/// Change focus to the specified cell in the advanced DataGrid. </summary>
		public virtual void changeFocus()
		{
			// This declaration hides the non-virtual base changeFocus(). A call through a
			// FlexObjectTestObject reference still runs the base version, which sends TAB with no
			// SHIFT. A call through this type sends changeFocus with no arguments.
			InvokeProxyWithGuiDelay("changeFocus");
		}

		public virtual void columnShift(Subitem indexTo, Subitem indexFrom)
		{
			// The target column is sent before the source column.
			InvokeProxyWithGuiDelay("columnShift", "(L.script.Subitem;L.script.Subitem;)", new object[]{indexTo, indexFrom});
		}

		public virtual void collapse(Subitem groupName)
		{
			// groupName selects which grouped row is collapsed or expanded.
			InvokeProxyWithGuiDelay("collapse", "(L.script.Subitem;)", new object[]{groupName});
		}

		public virtual void expand(Subitem groupName)
		{
			InvokeProxyWithGuiDelay("expand", "(L.script.Subitem;)", new object[]{groupName});
		}

		public virtual void headerClick(Subitem colHeader, Subitem headerPart)
		{
			// With no key modifier given, the text "0" is sent.
			string keyModifer = Convert.ToString(0L);
			headerClick(colHeader, keyModifer, headerPart);
		}

		public virtual void headerClick(Subitem colHeader, string keyModifier)
		{
			// With no header part given, an empty Text subitem is sent.
			Text headerPart = new Text("");
			headerClick(colHeader, keyModifier, headerPart);
		}

		public virtual void headerClick(Subitem colHeader, string keyModifier, Subitem headerPart)
		{
			// With no trigger event given, the text "1" is sent. Every headerClick overload that
			// has a header part ends in the four-argument form.
			string triggerEvent = Convert.ToString(1L);
			headerClick(colHeader, keyModifier, headerPart, triggerEvent);
		}

		public virtual void headerClick(Subitem colHeader, string keyModifier, Subitem headerPart, string triggerEvent)
		{
			// All four values are strings or Subitems, in the order colHeader, keyModifier,
			// headerPart, triggerEvent.
			InvokeProxyWithGuiDelay("headerClick", "(L.script.Subitem;L.String;L.script.Subitem;L.String;)", new object[]{colHeader, keyModifier, headerPart, triggerEvent});
		}
	}

	public class FlexApplicationTestObject : FlexContainerTestObject
	{

		public FlexApplicationTestObject(SpyMappedTestObject mappedObject) : base(mappedObject)
		{}

		public FlexApplicationTestObject(SpyMappedTestObject mappedObject, TestObject anchor) : base(mappedObject, anchor)
		{}

		public FlexApplicationTestObject(SpyMappedTestObject mappedObject, TestObject anchor, long scriptCommandFlags) : base(mappedObject, anchor, scriptCommandFlags)
		{}

		public FlexApplicationTestObject(TestObject obj) : base(obj)
		{}

		public FlexApplicationTestObject(TestObjectReference obj) : base(obj)
		{}
	}

	/// <summary>
	/// The NavigationBarTestObject scripting interface is defined to test
	/// Actionscript NavigationBar objects in a Flex application
	/// </summary>
	public class FlexNavigationBarTestObject : FlexContainerTestObject
	{

		public FlexNavigationBarTestObject(SpyMappedTestObject mappedObject) : base(mappedObject)
		{}

		public FlexNavigationBarTestObject(SpyMappedTestObject mappedObject, TestObject anchor) : base(mappedObject, anchor)
		{}

		public FlexNavigationBarTestObject(SpyMappedTestObject mappedObject, TestObject anchor, long scriptCommandFlags) : base(mappedObject, anchor, scriptCommandFlags)
		{}

		public FlexNavigationBarTestObject(TestObjectReference @ref) : base(@ref)
		{}

		public FlexNavigationBarTestObject(TestObject obj) : base(obj)
		{}

		/// <summary>
		/// </summary>
		/// <param name="objectRelated"> a String representing an ActionScript object. </param>
		public void change(string objectRelated)
		{
			// The related object is sent as a string naming an ActionScript object.
			InvokeProxyWithGuiDelay("change", "(L.String;)", new object[]{objectRelated});
		}

		/// <summary>
		/// Generates key events on the navigation bar.
		/// @since RPF 7.6.1 </summary>
		public virtual void inputKeys(string keyCode)
		{
			InvokeProxyWithGuiDelay("inputKeys", "(L.String;)", new object[]{keyCode});
		}

		/// <seealso cref= #inputKeys(String keyCode) </seealso>
		public virtual void inputKeys(string keyCode, int keyModifier)
		{
			InvokeProxyWithGuiDelay("inputKeys", "(L.String;I)", new object[]{keyCode, keyModifier});
		}

		/// <seealso cref= #inputKeys(String keyCode) </seealso>
		public virtual void type(string keyCode)
		{
			// type is an alias and sends the same inputKeys proxy call as inputKeys.
			InvokeProxyWithGuiDelay("inputKeys", "(L.String;)", new object[]{keyCode});
		}

		/// <seealso cref= #inputKeys(String keyCode) </seealso>
		public virtual void type(string keyCode, int keyModifier)
		{
			InvokeProxyWithGuiDelay("inputKeys", "(L.String;I)", new object[]{keyCode, keyModifier});
		}
	}

	/// <summary>
	/// The FlexButtonBarTestObject scripting interface is defined to test
	/// Actionscript ButtonBar objects in a Flex application
	/// </summary>
	public class FlexButtonBarTestObject : FlexNavigationBarTestObject
	{

		public FlexButtonBarTestObject(SpyMappedTestObject mappedObject) : base(mappedObject)
		{}

		public FlexButtonBarTestObject(SpyMappedTestObject mappedObject, TestObject anchor) : base(mappedObject, anchor)
		{}

		public FlexButtonBarTestObject(SpyMappedTestObject mappedObject, TestObject anchor, long scriptCommandFlags) : base(mappedObject, anchor, scriptCommandFlags)
		{}

		public FlexButtonBarTestObject(TestObjectReference @ref) : base(@ref)
		{}

		public FlexButtonBarTestObject(TestObject obj) : base(obj)
		{}
	}

	public class FlexButtonTestObject : FlexObjectTestObject
	{

		public FlexButtonTestObject(SpyMappedTestObject mappedObject) : base(mappedObject)
		{}

		public FlexButtonTestObject(SpyMappedTestObject mappedObject, TestObject anchor) : base(mappedObject, anchor)
		{}

		public FlexButtonTestObject(SpyMappedTestObject mappedObject, TestObject anchor, long scriptCommandFlags) : base(mappedObject, anchor, scriptCommandFlags)
		{}

		public FlexButtonTestObject(TestObjectReference @ref) : base(@ref)
		{}

		public FlexButtonTestObject(TestObject obj) : base(obj)
		{}

		/// <summary>
		/// @since RPF 7.6.1 </summary>
		public virtual void inputKeys(string keyCode)
		{
			InvokeProxyWithGuiDelay("inputKeys", "(L.String;)", new object[]{keyCode});
		}

		/// <seealso cref= #inputKeys(String keyCode) </seealso>
		public virtual void inputKeys(string keyCode, int keyModifier)
		{
			// The modifier is an integer, as in the navigation bar.
			InvokeProxyWithGuiDelay("inputKeys", "(L.String;I)", new object[]{keyCode, keyModifier});
		}

		/// <seealso cref= #inputKeys(String keyCode) </seealso>
		public virtual void type(string keyCode)
		{
			InvokeProxyWithGuiDelay("inputKeys", "(L.String;)", new object[]{keyCode});
		}

		/// <seealso cref= #inputKeys(String keyCode) </seealso>
		public virtual void type(string keyCode, int keyModifier)
		{
			InvokeProxyWithGuiDelay("inputKeys", "(L.String;I)", new object[]{keyCode, keyModifier});
		}
	}

	/// <summary>
	/// FlexChartSeriesTestObject class which derives from FlexObjectTestObject. It provides
	/// capabilities to operate on FlexChartSeries of a flex chart.
	/// </summary>

	public class FlexChartSeriesTestObject : FlexObjectTestObject
	{

		public FlexChartSeriesTestObject(SpyMappedTestObject mappedObject) : base(mappedObject)
		{}

		public FlexChartSeriesTestObject(SpyMappedTestObject mappedObject, TestObject anchor) : base(mappedObject, anchor)
		{}

		public FlexChartSeriesTestObject(SpyMappedTestObject mappedObject, TestObject anchor, long scriptCommandFlags) : base(mappedObject, anchor, scriptCommandFlags)
		{}

		public FlexChartSeriesTestObject(TestObjectReference @ref) : base(@ref)
		{}

		public FlexChartSeriesTestObject(TestObject obj) : base(obj)
		{}

		public virtual void itemRollOver(string hitdata)
		{
			// hitdata is a string sent unchanged to the proxy to pick the chart item.
			InvokeProxyWithGuiDelay("itemRollOver", "(L.String;)", new object[]{hitdata});
		}

		public virtual void click(string hitdata)
		{
			// This overload takes hit data in place of a modifier, so it adds to the inherited
			// click overloads rather than replacing them.
			InvokeProxyWithGuiDelay("click", "(L.String;)", new object[]{hitdata});
		}
	}

	/// <summary>
	/// FlexChartTestObject class which derives from FlexObjectTestObject. It provides
	/// capabilities to open chart utility.
	/// </summary>
	public class FlexChartTestObject : FlexObjectTestObject
	{

		public FlexChartTestObject(SpyMappedTestObject mappedObject) : base(mappedObject)
		{}

		public FlexChartTestObject(SpyMappedTestObject mappedObject, TestObject anchor) : base(mappedObject, anchor)
		{}

		public FlexChartTestObject(SpyMappedTestObject mappedObject, TestObject anchor, long scriptCommandFlags) : base(mappedObject, anchor, scriptCommandFlags)
		{}

		public FlexChartTestObject(TestObjectReference @ref) : base(@ref)
		{}

		public FlexChartTestObject(TestObject obj) : base(obj)
		{}

		public virtual void open()
		{
			InvokeProxyWithGuiDelay("open");
		}

		public virtual void select(string itemName)
		{
			// The item name is sent as a plain string.
			InvokeProxyWithGuiDelay("select", "(L.String;)", new object[]{itemName});
		}
	}

}
