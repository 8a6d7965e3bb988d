using System;
using System.Security.Principal;
using MelleVan.Ft.ZenbeRo;
using MelleVan.Ft;
using MelleVan.Ft.Util;
using MelleVan.Ft.Script;
using MelleVan.Ft.Object;
using MelleVan.Ft.Domain;
using MelleVan.Ft.Vp;
using MelleVan.Ft.Object.Interfaces.SAP;

namespace MelleVan.Ft.Object.Interfaces.SAP
{
	public class SAPGuiCtrlToolbarTestObject : GuiTestObject
	{
		public SAPGuiCtrlToolbarTestObject(MelleVan.Ft.Object.Map.SpyMappedTestObject mappedObject) : base(mappedObject) { }
		public SAPGuiCtrlToolbarTestObject(MelleVan.Ft.Object.Map.SpyMappedTestObject mappedObject, TestObject anchor) : base(mappedObject, anchor) { }
		public SAPGuiCtrlToolbarTestObject(MelleVan.Ft.Object.Map.SpyMappedTestObject mappedObject, TestObject anchor, long scriptCommandFlags) : base(mappedObject, anchor, scriptCommandFlags) { }
		public SAPGuiCtrlToolbarTestObject(MelleVan.Ft.Object.TestObjectReference obj) : base(obj) { }
		public SAPGuiCtrlToolbarTestObject(TestObject obj) : base(obj) { }

		/// <summary>Perform a direct call to the method with no arguments.</summary>
		/// <param name="method">The method name.</param>
		/// <returns>The result of calling the method.</returns>
		/// <exception cref="MelleVan.Ft.Object.Interfaces.SAP.SAPException">If there are any errors.</exception>
		public override System.Object Invoke(String method)
		{
			return InvokeProxyWithGuiDelay("Invoke", "(L.String;)", new System.Object[] { method });
		}

		/// <summary>Perform a direct call to the specified SAP method.</summary>
		/// <param name="method">The method to invoke.</param>
		/// <param name="methodSignature">The JNI signature for the method and arguments.</param>
		/// <param name="args">The arguments to pass.</param>
		/// <returns>The method result.</returns>
		/// <exception cref="MelleVan.Ft.Object.Interfaces.SAP.SAPException">If there are any errors.</exception>
		public override System.Object Invoke(String method, String methodSignature, System.Object[] args)
		{
			// args is wrapped as a single element of the outer array, so it arrives as one
			// Object[] argument, which is what [L.Object; in the signature describes.
			return InvokeProxyWithGuiDelay("Invoke", "(L.String;L.String;[L.Object;)", new System.Object[] { method, methodSignature, args });
		}

		/// <summary>Simulates the selection of a button with the specified ID. 
		/// If the button ID is not present on this ToolbarControl object, or if the same ID 
		/// is defined both on a normal and on a context ToolbarControl object, use the special 
		/// methods GuiToolbarControl.PressButton and GuiToolbarControl.PressContextButton.</summary>
		/// <param name="id">Button ID</param>
		public virtual void PressButton(String id)
		{
			InvokeProxyWithGuiDelay("PressButton", "(L.String;)", new System.Object[] { id });
		}

		/// <summary>Simulates the selection of a context menu button with the specified ID.</summary>
		/// <param name="id">Button ID</param>
		public virtual void PressContextButton(String id)
		{
			InvokeProxyWithGuiDelay("PressContextButton", "(L.String;)", new System.Object[] { id });
		}

		/// <summary>Returns the ID of the menu item from toolbar controlès menu at a given position.</summary>
		/// <param name="pos">Position in child menu</param>
		/// <returns>ID of the menu item</returns>
		// GetMenuItemIdFromPosition Method
		public virtual String GetMenuItemIdFromPosition(int pos)
		{
			// A direct string cast lets a null result through as null, but a result of any other
			// type throws InvalidCastException. The same holds for the other string getters.
			return (String)InvokeProxyWithGuiDelay("GetMenuItemIdFromPosition", "(I)", new System.Object[] { pos });
		}

		/// <summary>Returns the ID of the button with the specified position.</summary>
		/// <param name="pos">Position in child menu</param>
		/// <returns>ID of the button</returns>
		// GetButtonId Method
		public virtual String GetButtonId(int pos)
		{
			return (String)InvokeProxyWithGuiDelay("GetButtonId", "(I)", new System.Object[] { pos });
		}

		/// <summary>Returns the ID of the button's icon with the specified position.</summary>
		/// <param name="pos">Position in child menu</param>
		/// <returns>ID of the icon</returns>
		// GetButtonIcon Method
		public virtual String GetButtonIcon(int pos)
		{
			return (String)InvokeProxyWithGuiDelay("GetButtonIcon", "(I)", new System.Object[] { pos });
		}

		/// <summary> Returns the type of the button with the specified position. </summary>
		/// <param name="pos">Position in child menu</param>
		/// <returns>Type of the button</returns>
		// GetButtonType Method
		public virtual String GetButtonType(int pos)
		{
			return (String)InvokeProxyWithGuiDelay("GetButtonType", "(I)", new System.Object[] { pos });
		}

		/// <summary>Returns a boolean to indicate if the button with the given out of the position
		///  is enabled or disabled.</summary>
		/// <param name="pos">Position of the button</param>
		/// <returns>state of the button</returns>
		// GetButtonEnabled Method
		public virtual bool GetButtonEnabled(int pos)
		{
			// Unboxing to bool means a null result throws NullReferenceException and a non-boolean
			// result throws InvalidCastException, rather than either yielding false.
			// GetButtonChecked behaves the same way.
			return (bool)InvokeProxyWithGuiDelay("GetButtonEnabled", "(I)", new System.Object[] { pos });
		}

		/// <summary>Returns the text of the button with the specified position</summary>
		/// <param name="pos">Position in child menu</param>
		/// <returns>text of the button</returns>
		// GetButtonText Method
		public virtual String GetButtonText(int pos)
		{
			return (String)InvokeProxyWithGuiDelay("GetButtonText", "(I)", new System.Object[] { pos });
		}

		/// <summary>Returns a boolean to indicate if the button with the given out of the position
		///  is checked or not.</summary>
		/// <param name="pos">Position of the button</param>
		/// <returns>state of the button</returns>
		// GetButtonChecked Method
		public virtual bool GetButtonChecked(int pos)
		{
			return (bool)InvokeProxyWithGuiDelay("GetButtonChecked", "(I)", new System.Object[] { pos });
		}

		/// <summary>Returns the tooltip of the button with the specified position</summary>
		/// <param name="pos">Position in child menu</param>
		/// <returns>tooltip of the button</returns>
		// GetButtonTooltip Method
		public virtual String GetButtonTooltip(int pos)
		{
			return (String)InvokeProxyWithGuiDelay("GetButtonTooltip", "(I)", new System.Object[] { pos });
		}

		/// <summary>Simulates the selection of a menu item with the specified function code</summary>
		/// <param name="id"> The ID of the button that has the menu, without the number for menu id </param>
		// SelectMenuItem Method
		public virtual void SelectMenuItem(String id)
		{
			InvokeProxyWithGuiDelay("SelectMenuItem", "(L.String;)", new System.Object[] { id });
		}

		/// <summary>Simulates the selection of a menu item with the specified text.</summary>
		/// <param name="text"> The text of the button that has the menu </param>
		// SelectMenuItemByText Method
		public virtual void SelectMenuItemByText(String text)
		{
			InvokeProxyWithGuiDelay("SelectMenuItemByText", "(L.String;)", new System.Object[] { text });
		}

		/// <summary>Simulates the selection of button, found in the context menu by the button function code.</summary>
		/// <param name="functionCode">Function code of button</param>
		// SelectContextMenuItem Method
		public virtual void SelectContextMenuItem(String functionCode)
		{
			InvokeProxyWithGuiDelay("SelectContextMenuItem", "(L.String;)", new System.Object[] { functionCode });
		}

		/// <summary>Simulates the selection of an context menu item in the specified position.</summary>
		/// <param name="positionDesc">Description of context position</param>
		// SelectContextMenuItemByPosition Method
		public void SelectContextMenuByPosition(String positionDesc)
		{
			// The proxy-side name includes "Item" but this method's name does not. The string, not
			// the C# name, selects the remote method, so renaming this method does not change what
			// is called.
			InvokeProxyWithGuiDelay("SelectContextMenuItemByPosition", "(L.String;)", new System.Object[] { positionDesc });
		}

	/// <summary>Returns the first object under this object that has the given identifier 
	///  and type; if there is no such object,
	///  <see langword="null" /> is returned.</summary>
	/// <param name="name">The name that control has</param>
	/// <param name="type">Type of the child to look for.</param>
	/// <returns>The named and typed child, or null if not found.</returns>
	// FindByName Method
		public TestObject FindByName(String name, String type)
		{
			// "as" turns a null result, or one that is not a TestObject, into null instead of
			// throwing, so callers must check for null.
			return InvokeProxyWithGuiDelay("FindByName", "(L.String;L.String;)", new System.Object[] { name, type }) as TestObject;
	}

	/// <summary>Returns the first object under this object that has the given Id
	/// and type; if there is no such object,
	/// <see langword="null" /> is returned if raiseEx is false.</summary>
	/// <param name="id">The Id that control has. Under the script recording mode, 
	///				if this parameter is not specified(empty), it will be auto-generated.</param>
	/// <param name="raiseEx">Should the exception be raised when the returned object is unaccessible</param>
	/// <returns>The named and typed child, or null if not found\not accessible.</returns>
		public TestObject FindById(String id, bool raiseEx)
		{
			// raiseEx is boxed as a bool to match Z in the signature. Whether a miss throws or
			// returns null is decided on the proxy side, but any result that is not a TestObject
			// still comes back as null here.
			return InvokeProxyWithGuiDelay("FindById", "(L.String;Z)", new System.Object[] { id, raiseEx }) as TestObject;
	}

	/// <summary>Returns the first object under this object that has the given name and type; if 
	///  there is no such object, <see langword="null" /> is returned. Use this function
	///  when you need to find components with the type unable to be expressed by String (type > 32767)</summary>
	/// <param name="name">The name that control has</param>
	/// <param name="type">Type of the child to look for.</param>
	/// <returns>The named and typed child, or null if not found.</returns>
		public TestObject FindByNameEx(String name, long type)
		{
			// type is boxed as a long to match J, which is how type codes above 32767 are passed.
			return InvokeProxyWithGuiDelay("FindByNameEx", "(L.String;J)", new System.Object[] { name, type }) as TestObject;
	}

	/// <summary>Returns an array of all objects under this object that have the given name and type; if 
	///  there are no such objects, an empty collection is returned. If name is empty, all child objects with the specified type are returned.</summary>
	/// <param name="name">The name to look for.</param>
	/// <param name="type">The type of the child to look for.</param>
		public TestObject[] FindAllByName(String name, String type)
		{
			// Starting from an empty array means callers never receive null, even when the proxy
			// returns nothing.
			TestObject[] ret = new TestObject[0];
			System.Object tmp = InvokeProxyWithGuiDelay("FindAllByName", "(L.String;L.String;)", new System.Object[] { name, type });
			// A null result, or anything that is not a TestObject array, leaves the empty array in
			// place. Array covariance lets an array of a TestObject subclass pass this check and
			// the cast unchanged.
			if (tmp is TestObject[]) ret = (TestObject[])tmp;
			return ret;
		}

	/// <summary>Returns an array of all objects under this object that have the given name and type; if 
	///  there are no such objects, an empty collection is returned. If name is empty, all child objects with the specified type are returned. Use this function
	///  when you need to find components with the type unable to be expressed by String (type > 32767) </summary>
	/// <param name="name">The name to look for.</param>
	/// <param name="type">The type of the child to look for.</param>
		public TestObject[] FindAllByNameEx(String name, long type)
		{
			TestObject[] ret = new TestObject[0];
			System.Object tmp = InvokeProxyWithGuiDelay("FindAllByNameEx", "(L.String;J)", new System.Object[] { name, type });
			// Same fallback as FindAllByName: a result that is not a TestObject array yields an
			// empty array.
			if (tmp is TestObject[]) ret = (TestObject[])tmp;
			return ret;
		}
	
	}
}
