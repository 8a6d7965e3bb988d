using System;
using MelleVan.Ft.Object;
using MelleVan.Ft.Object.Map;

namespace MelleVan.Ft.Object.Interfaces.SAP
{
	//$BEGIN_GEN$
	/// <summary>
	/// Domain type for SAP GUI Tabset.
	/// </summary>
	public class SAPGuiTabStripTestObject : GuiTestObject
	{
		/// <summary>
		/// Constructs a <see cref="SAPGuiTabStripTestObject"/> instance based on a mapped object.
		/// </summary>
		/// <param name="mappedObject">Defines the mapped implementation object</param>
		public SAPGuiTabStripTestObject(SpyMappedTestObject mappedObject) : 
				base(mappedObject)
		{
		}

		/// <summary>
		/// Constructs a <see cref="SAPGuiTabStripTestObject"/> instance based on a mapped object.
		/// </summary>
		/// <param name="mappedObject">Defines the mapped implementation object</param>
		/// <param name="anchor">Define the anchor to this mapped object</param>
		public SAPGuiTabStripTestObject(SpyMappedTestObject mappedObject, TestObject anchor) : 
				base(mappedObject, anchor)
		{
		}

		/// <summary>
		/// Constructs a <see cref="SAPGuiTabStripTestObject"/> instance based on a mapped object.
		/// </summary>
		/// <param name="mappedObject">Defines the mapped implementation object</param>
		/// <param name="anchor">Define the anchor to this mapped object</param>
		/// <param name="scriptCommandFlags">Define the internal flags of this mapped object</param>
		public SAPGuiTabStripTestObject(SpyMappedTestObject mappedObject, TestObject anchor, long scriptCommandFlags) : 
				base(mappedObject, anchor, scriptCommandFlags)
		{
		}

		/// <summary>
		/// Constructs a <see cref="SAPGuiTabStripTestObject"/> instance based on a test object.
		/// </summary>
		/// <param name="obj">Defines the mapped test object</param>
		public SAPGuiTabStripTestObject(TestObject obj) : base(obj)
		{
		}

		/// <summary>
		/// Constructs a <see cref="SAPGuiTabStripTestObject"/> instance based on a <see cref="TestObjectReference"/> instance.
		/// </summary>
		/// <param name="obj">Defines the test object reference</param>
		public SAPGuiTabStripTestObject(TestObjectReference obj) : base(obj)
		{
		}

		/// <summary>
		/// Both Invoke overloads use InvokeProxy, whereas the finder, focus and selection calls
		/// below use InvokeProxyWithGuiDelay.
		/// </summary>
		public override object Invoke(string method)
		{	
			return InvokeProxy("Invoke", "(L.String;)", new object[1] { method });
		}
		
		public override object Invoke(string method, string methodSignature, object[] args)
		{	
			// The caller's args array is nested as the third element to match the "[L.Object;"
			// descriptor.
			return InvokeProxy("Invoke", "(L.String;L.String;[L.Object;)", new object[3] { method, methodSignature, args });
		}

		/// <summary>
		/// Finds a object within its children by its name if existing.
		/// </summary>
		public TestObject FindByName(string name, string type)
		{	
			// `as` turns a result that is not a TestObject, null included, into null instead of
			// throwing.
			return InvokeProxyWithGuiDelay("FindByName", "(L.String;L.String;)", new object[2] { name, type }) as TestObject;
		}

		/// <summary>
		/// Finds a object within its children by its id.
		/// </summary>
		public TestObject FindById(string id, bool raiseEx)
		{	
			return InvokeProxyWithGuiDelay("FindById", "(L.String;Z)", new object[2] { id, raiseEx }) as TestObject;
		}

		/// <summary>
		/// Finds a object within its children by its name and type if existing.
		/// </summary>
		public TestObject FindByNameEx(string name, long type)
		{	
			return InvokeProxyWithGuiDelay("FindByNameEx", "(L.String;J)", new object[2] { name, type }) as TestObject;
		}

		/// <summary>
		/// Finds all objects within its children by its name if existing.
		/// </summary>
		public TestObject[] FindAllByName(string name, string type)
		{	
			// This starts empty so callers never get null: any result that is not a TestObject[]
			// leaves the empty array.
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
			// A null result passes through; any other non-array type throws InvalidCastException.
			return (TestObject[])InvokeProxyWithGuiDelay("DumpState", "(L.String;)", new object[1] { innerObject });
		}

		/// <summary>
		/// Visualizes the object on/off - optionaly only an inner object.
		/// </summary>
		/// <param name="on">Switch visualizing on or off</param>
		/// <param name="innerObject">Name of the inner object to visualize optionaly</param>
		public bool Visualize(bool on, string innerObject)
		{	
			// Unboxing throws NullReferenceException on null and InvalidCastException on a
			// non-bool result.
			return (bool)InvokeProxyWithGuiDelay("Visualize", "(ZL.String;)", new object[2] { on, innerObject });
		}

		/// <summary>
		/// Activates a tab.
		/// </summary>
		public void SelectTab(string tabText)
		{	
			// The tab is chosen by its text, sent as a single string argument.
			InvokeProxyWithGuiDelay("SelectTab", "(L.String;)", new object[1] { tabText });
		}
	}
	//$END_GEN$
}
