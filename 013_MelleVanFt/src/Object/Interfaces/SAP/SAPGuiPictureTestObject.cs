using System;
using MelleVan.Ft.Object;
using MelleVan.Ft.Object.Map;

namespace MelleVan.Ft.Object.Interfaces.SAP
{
	//$BEGIN_GEN$
	/// <summary>
	/// Domain type for SAP GUI Picture.
	/// </summary>
	public class SAPGuiPictureTestObject : GuiTestObject
	{

		/// <summary>
		/// Constructs a <see cref="SAPGuiPictureTestObject"/> instance based on a mapped object.
		/// </summary>
		/// <param name="mappedObject">Defines the mapped implementation object</param>
		public SAPGuiPictureTestObject(SpyMappedTestObject mappedObject) : 
				base(mappedObject)
		{
		}

		/// <summary>
		/// Constructs a <see cref="SAPGuiPictureTestObject"/> instance based on a mapped object.
		/// </summary>
		/// <param name="mappedObject">Defines the mapped implementation object</param>
		/// <param name="anchor">Define the anchor to this mapped object</param>
		public SAPGuiPictureTestObject(SpyMappedTestObject mappedObject, TestObject anchor) : 
				base(mappedObject, anchor)
		{
		}

		/// <summary>
		/// Constructs a <see cref="SAPGuiPictureTestObject"/> instance based on a mapped object.
		/// </summary>
		/// <param name="mappedObject">Defines the mapped implementation object</param>
		/// <param name="anchor">Define the anchor to this mapped object</param>
		/// <param name="scriptCommandFlags">Define the internal flags of this mapped object</param>
		public SAPGuiPictureTestObject(SpyMappedTestObject mappedObject, TestObject anchor, long scriptCommandFlags) : 
				base(mappedObject, anchor, scriptCommandFlags)
		{
		}

		/// <summary>
		/// Constructs a <see cref="SAPGuiPictureTestObject"/> instance based on a test object.
		/// </summary>
		/// <param name="obj">Defines the mapped test object</param>
		public SAPGuiPictureTestObject(TestObject obj) : base(obj)
		{
		}

		/// <summary>
		/// Constructs a <see cref="SAPGuiPictureTestObject"/> instance based on a <see cref="TestObjectReference"/> instance.
		/// </summary>
		/// <param name="obj">Defines the test object reference</param>
		public SAPGuiPictureTestObject(TestObjectReference obj) : base(obj)
		{
		}

		/// <summary>
		/// Invoke
		/// 
		/// Invoking methods or properties.
		/// The method may be complex in the form of myMethod(1);
		/// It may also be simple and contain only the method name, myMethod.
		/// This method can also trigger events of the Java proxy.
		/// </summary>
		/// <param name="method">Method or event to be performed</param>
		public override object Invoke(string method)
		{	
			// The method text travels as a single string argument to the proxy's own Invoke. A
			// complex form such as myMethod(1) is therefore parsed on the client side, not here.
			return InvokeProxyWithGuiDelay("Invoke", "(L.String;)", new object[1] { method });
		}
		/// <summary>
		/// Invoke
		/// 
		/// Invoking methods or properties.
		/// The method may be complex in the form of myMethod(1);
		/// It may also be simple and contain only the method name, myMethod.
		/// This method can also trigger events of the Java proxy.
		/// </summary>
		/// <param name="method">Method or event to be performed</param>
		/// <param name="methodSignature">Internal method signature</param>
		/// <param name="args">Optional arguments of the method</param>
		public override object Invoke(string method, string methodSignature, object[] args)
		{	
			// The caller's args array is nested as the third element rather than spread out, which
			// is what the "[L.Object;" array descriptor expects.
			return InvokeProxyWithGuiDelay("Invoke", "(L.String;L.String;[L.Object;)", new object[3] { method, methodSignature, args });
		}

		/// <summary>
		/// ClickControlArea
		/// 
		/// This method is performed when a user clicks on a picture control area.
		/// It triggers the associated logic like a user had operated a dynamically
		/// programmed picture.
		/// </summary>
		/// <param name="x">Position in X-Direction of control picture.</param>
		/// <param name="y">Position in Y-Direction of control picture.</param>
		public virtual void ClickControlArea(int x, int y)
		{	
			object[] args;
			string signature;

			args = new object[2];
			args[0] = x;
			args[1] = y;


			// Two ints, x then y. Swapping the array entries would swap the coordinates without
			// any error.
			signature = "(II)";
		
			InvokeProxyWithGuiDelay("ClickControlArea", signature, args);
		}

		/// <summary>
		/// ClickPictureArea
		/// 
		/// This method is performed when a user clicks on a picture area.
		/// It triggers the associated logic like a user had operated a dynamically
		/// programmed picture.
		/// </summary>
		/// <param name="x">Position in X-Direction of control picture.</param>
		/// <param name="y">Position in Y-Direction of control picture.</param>
		public virtual void ClickPictureArea(int x, int y)
		{	
			object[] args;
			string signature;

			args = new object[2];
			args[0] = x;
			args[1] = y;


			signature = "(II)";
		
			InvokeProxyWithGuiDelay("ClickPictureArea", signature, args);
		}

		/// <summary>
		/// ContextMenu
		/// 
		/// By setting meaning to -1 and possitioning this method in
		/// regard of its meaning a context menu may be depicted in the frontend.
		/// If all three not requested parameter are suppressed (-1) a context menu
		/// for the cursor position is requested. Please note, while the context
		/// menu window is shown any handling in the main window is blocked until
		/// the context menu is closed after the event occurred.
		/// 
		/// See also
		/// DoubleClickPictureArea
		/// DoubleClickControlArea
		/// ClickPictureArea
		/// ClickControlArea
		/// SelectContextMenuByPosition
		/// SelectContextMenu
		/// 
		/// </summary>
		/// <param name="x">Position in X-Direction of picture area.</param>
		/// <param name="y">Position in Y-Direction of picture area.</param>
		public virtual void ContextMenu(int x, int y)
		{	
			object[] args;
			string signature;

			// Values such as -1 mentioned in the summary pass through unchanged; no coordinate is
			// checked here.
			args = new object[2];
			args[0] = x;
			args[1] = y;


			signature = "(II)";
		
			InvokeProxyWithGuiDelay("ContextMenu", signature, args);
		}

		/// <summary>
		/// DoubleClickControlArea
		/// 
		/// This method is performed when a user double clicks on a picture
		/// control area. It triggers the associated logic like a user had
		/// operated a dynamically programmed picture.
		/// </summary>
		/// <param name="x">Position in X-Direction of control picture.</param>
		/// <param name="y">Position in Y-Direction of control picture.</param>
		public virtual void DoubleClickControlArea(int x, int y)
		{	
			object[] args;
			string signature;

			args = new object[2];
			args[0] = x;
			args[1] = y;


			signature = "(II)";
		
			InvokeProxyWithGuiDelay("DoubleClickControlArea", signature, args);
		}

		/// <summary>
		/// DoubleClickPictureArea
		/// 
		/// This method is performed when a user double clicks on a picture
		/// area. It triggers the associated logic like a user had operated
		/// a dynamically programmed picture.
		/// </summary>
		/// <param name="x">Position in X-Direction of control picture.</param>
		/// <param name="y">Position in Y-Direction of control picture.</param>
		public virtual void DoubleClickPictureArea(int x, int y)
		{	
			object[] args;
			string signature;

			args = new object[2];
			args[0] = x;
			args[1] = y;


			signature = "(II)";
		
			InvokeProxyWithGuiDelay("DoubleClickPictureArea", signature, args);
		}

		/// <summary>
		/// SelectMenuItemByText
		/// 
		/// This method is performed when a user selects a context menu item
		/// by its text. It triggers the associated logic like a user had
		/// selected a context menu item.
		/// </summary>
		/// <param name="text">Text of context menu item.</param>
		public virtual void SelectMenuItemByText(string text)
		{	
			InvokeProxyWithGuiDelay("SelectMenuItemByText", "(L.String;)", new object[1] { text });
		}

		/// <summary>
		/// SelectContextMenuItem
		/// 
		/// This method is performed when a user selects a context menu item
		/// by its functioncode. It triggers the associated logic like a user
		/// had selected a context menu item.
		/// </summary>
		/// <param name="functionCode">FunctionCode of context menu item.</param>
		public virtual void SelectContextMenuItem(string functionCode)
		{	
			InvokeProxyWithGuiDelay("SelectContextMenuItem", "(L.String;)", new object[1] { functionCode });
		}

		/// <summary>
		/// The C# name differs from the client method it drives. The call is forwarded as
		/// SelectContextMenuItemByPosition, so renaming either side on its own breaks the lookup by
		/// name.
		/// </summary>
		public void SelectContextMenuByPosition(string positionDesc)
		{
			InvokeProxyWithGuiDelay("SelectContextMenuItemByPosition", "(L.String;)", new object[1] { positionDesc });
		}
		/// <summary>
		/// Finds a object within its children by its name if existing.
		/// </summary>
		public TestObject FindByName(string name, string type)
		{	
			// `as` turns any non-TestObject result, null included, into null instead of an
			// exception.
			return InvokeProxyWithGuiDelay("FindByName", "(L.String;L.String;)", new object[2] { name, type }) as TestObject;
		}

		/// <summary>
		/// Finds a object within its children by its id.
		/// </summary>
		public TestObject FindById(string id, bool raiseEx)
		{	
			// raiseEx is forwarded as a Z bool. Because of `as`, a result that is not a TestObject
			// still comes back as null here.
			return InvokeProxyWithGuiDelay("FindById", "(L.String;Z)", new object[2] { id, raiseEx }) as TestObject;
		}

		/// <summary>
		/// Finds a object within its children by its name and type if existing.
		/// </summary>
		public TestObject FindByNameEx(string name, long type)
		{	
			// type is a long to match the J descriptor, which names a 64-bit integer. Narrowing
			// the parameter to int would box a different type than the signature states.
			return InvokeProxyWithGuiDelay("FindByNameEx", "(L.String;J)", new object[2] { name, type }) as TestObject;
		}

		/// <summary>
		/// Finds all objects within its children by its name if existing.
		/// </summary>
		public TestObject[] FindAllByName(string name, string type)
		{	
			// This starts empty so callers never receive null. Any result that is not a
			// TestObject[], null included, leaves the empty array in place.
			TestObject[] children = new TestObject[0];
			object objChildren = InvokeProxyWithGuiDelay("FindAllByName", "(L.String;L.String;)", new object[2] { name, type });
			if (objChildren is TestObject[])
			{
				children = (TestObject[])objChildren;
			}
			return children;
		}

		/// <summary>
		/// Finds all objects within its children by its name and type if existing.
		/// </summary>
		public TestObject[] FindAllByNameEx(string name, long type)
		{	
			// Same rule as FindAllByName: a non-array or null result yields an empty array.
			TestObject[] children = new TestObject[0];
			object objChildren = InvokeProxyWithGuiDelay("FindAllByNameEx", "(L.String;J)", new object[2] { name, type });
			if (objChildren is TestObject[])
			{
				children = (TestObject[])objChildren;
			}
			return children;
		}
	
		public virtual void SetFocus()
		{	
			InvokeProxyWithGuiDelay("SetFocus");
		}

		/// <summary>
		/// Dumps the internal state of the object - optionaly only an inner object.
		/// </summary>
		/// <param name="innerObject">Name of the inner object to dump alternatively</param>
		public TestObject[] DumpState(string innerObject)
		{	
			// Direct cast: a null result passes through as null, but any other non-array type
			// throws InvalidCastException.
			return (TestObject[])InvokeProxyWithGuiDelay("DumpState", "(L.String;)", new object[1] { innerObject });
		}

		/// <summary>
		/// Visualizes the object on/off - optionaly only an inner object.
		/// </summary>
		/// <param name="on">Switch visualizing on or off</param>
		/// <param name="innerObject">Name of the inner object to visualize optionaly</param>
		public bool Visualize(bool on, string innerObject)
		{	
			// Unboxing to bool throws NullReferenceException on a null result and
			// InvalidCastException on any other type.
			return (bool)InvokeProxyWithGuiDelay("Visualize", "(ZL.String;)", new object[2] { on, innerObject });
		}

	}
	//$END_GEN$
}
