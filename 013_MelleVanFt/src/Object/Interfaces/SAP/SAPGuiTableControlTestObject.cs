using System;
using MelleVan.Ft.Object;
using MelleVan.Ft.Object.Map;
using MelleVan.Ft.Script;

namespace MelleVan.Ft.Object.Interfaces.SAP
{
	//$BEGIN_GEN$
	/// <summary>
	/// Domain type for SAP GUI Tablecontrol.
	/// </summary>
	public class SAPGuiTableControlTestObject : GuiTestObject
	{

		/// <summary>
		/// Constructs a <see cref="SAPGuiTableControlTestObject"/> instance based on a mapped object.
		/// </summary>
		/// <param name="mappedObject">Defines the mapped implementation object</param>
		public SAPGuiTableControlTestObject(SpyMappedTestObject mappedObject) : 
				base(mappedObject)
		{
		}

		/// <summary>
		/// Constructs a <see cref="SAPGuiTableControlTestObject"/> instance based on a mapped object.
		/// </summary>
		/// <param name="mappedObject">Defines the mapped implementation object</param>
		/// <param name="anchor">Define the anchor to this mapped object</param>
		public SAPGuiTableControlTestObject(SpyMappedTestObject mappedObject, TestObject anchor) : 
				base(mappedObject, anchor)
		{
		}

		/// <summary>
		/// Constructs a <see cref="SAPGuiTableControlTestObject"/> instance based on a mapped object.
		/// </summary>
		/// <param name="mappedObject">Defines the mapped implementation object</param>
		/// <param name="anchor">Define the anchor to this mapped object</param>
		/// <param name="scriptCommandFlags">Define the internal flags of this mapped object</param>
		public SAPGuiTableControlTestObject(SpyMappedTestObject mappedObject, TestObject anchor, long scriptCommandFlags) : 
				base(mappedObject, anchor, scriptCommandFlags)
		{
		}

		/// <summary>
		/// Constructs a <see cref="SAPGuiTableControlTestObject"/> instance based on a <see cref="TestObjectReference"/> instance.
		/// </summary>
		/// <param name="obj">Defines the test object reference</param>
		public SAPGuiTableControlTestObject(TestObjectReference obj) : base(obj)
		{
		}

		/// <summary>
		/// Constructs a <see cref="SAPGuiTableControlTestObject"/> instance based on a test object.
		/// </summary>
		/// <param name="obj">Defines the mapped test object</param>
		public SAPGuiTableControlTestObject(TestObject obj) : base(obj)
		{
		}

		/// <summary>
		/// Invoke uses InvokeProxy, without the GUI delay that every other call in this class goes
		/// through.
		/// </summary>
		public override object Invoke(string method)
		{	
			return InvokeProxy("Invoke", "(L.String;)", new object[1] { method });
		}
		
		public override object Invoke(string method, string methodSignature, object[] args)
		{	
			return InvokeProxy("Invoke", "(L.String;L.String;[L.Object;)", new object[3] { method, methodSignature, args });
		}

		/// <summary>
		/// SelectRow
		/// 
		/// Selects a particular row.
		/// </summary>
		/// <param name="subitem">Alternatively specify the row by content</param>
		public virtual void SelectRow(Subitem subitem)
		{	
			// The row is sent as one Subitem reference. The "L.script.Subitem;" descriptor must
			// name the type actually held in the array.
			InvokeProxyWithGuiDelay("SelectRow", "(L.script.Subitem;)", new object[1] { subitem });
		}

		/// <summary>
		/// DeselectRow
		/// 
		/// Deselects a particular row.
		/// </summary>
		/// <param name="subitem">Alternatively specify the row by content</param>
		public virtual void DeselectRow(Subitem subitem)
		{	
			InvokeProxyWithGuiDelay("DeselectRow", "(L.script.Subitem;)", new object[1] { subitem });
		}

		/// <summary>
		/// SelectColumn
		/// 
		/// Selects a particular column.
		/// </summary>
		/// <param name="subitem">Alternatively specify the column by content</param>
		public virtual void SelectColumn(Subitem subitem)
		{	
			InvokeProxyWithGuiDelay("SelectColumn", "(L.script.Subitem;)", new object[1] { subitem });
		}

		/// <summary>
		/// DeselectColumn
		/// 
		/// Deselects a particular column.
		/// </summary>
		/// <param name="subitem">Alternatively specify the column by content</param>
		public virtual void DeselectColumn(Subitem subitem)
		{	
			InvokeProxyWithGuiDelay("DeselectColumn", "(L.script.Subitem;)", new object[1] { subitem });
		}

		/// <summary>
		/// SetColumnWidth
		/// 
		/// Width of the column may be changed.
		/// </summary>
		/// <param name="subitem">Specify the column by content</param>
		/// <param name="width">New width in number of columns</param>
		public virtual void SetColumnWidth(Subitem subitem, int width)
		{	
			// Subitem comes first, then the int width. The order in the array and in the
			// descriptor must agree.
			InvokeProxyWithGuiDelay("SetColumnWidth", "(L.script.Subitem;I)", new object[2] { subitem, width });
		}

		/// <summary>
		/// SetVerticalScrollbar
		/// 
		/// Position of the vertical scrollbar may be changed.
		/// </summary>
		/// <param name="subitem">Alternatively specify the row by content</param>
		public virtual void SetVerticalScrollBar(Subitem subitem)
		{	
			InvokeProxyWithGuiDelay("SetVerticalScrollBar", "(L.script.Subitem;)", new object[1] { subitem });
		}

		/// <summary>
		/// SetHorizontalScrollBar
		/// 
		/// Position of the horizontal scrollbar may be changed.
		/// </summary>
		/// <param name="subitem">Specify the last col. on the left-hand side</param>
		public virtual void SetHorizontalScrollBar(Subitem subitem)
		{	
			InvokeProxyWithGuiDelay("SetHorizontalScrollBar", "(L.script.Subitem;)", new object[1] { subitem });
		}

		/// <summary>
		/// GetAbsoluteRow
		/// 
		/// Returns the absolute row at absolute position.
		/// </summary>
		/// <param name="index">Absolute row number</param>
		public virtual TestObject GetAbsoluteRow(int index)
		{	
			return (TestObject)InvokeProxyWithGuiDelay("GetAbsoluteRow", "(I)", new object[1] { index });
		}

		/// <summary>
		/// ConfigureLayout
		/// 
		/// Opens the dialog for layout configuration.
		/// </summary>
		public virtual void ConfigureLayout()
		{	
			InvokeProxyWithGuiDelay("ConfigureLayout");
		}

		/// <summary>
		/// ReorderTable
		/// 
		/// Reorders the columns of a table
		/// </summary>
		public virtual void ReorderTable(string Permutation)
		{	
			// Permutation is forwarded as one string, with no validation on this side.
			InvokeProxyWithGuiDelay("ReorderTable", "(L.String;)", new object[1] { Permutation });
		}

		/// <summary>
		/// SelectAllColumns
		/// 
		/// Selects all columns.
		/// </summary>
		public virtual void SelectAllColumns()
		{	
			InvokeProxyWithGuiDelay("SelectAllColumns");
		}

		/// <summary>
		/// DeselectAllColumns
		/// 
		/// Deselects all columns.
		/// </summary>
		public virtual void DeselectAllColumns()
		{	
			InvokeProxyWithGuiDelay("DeselectAllColumns");
		}

		/// <summary>
		/// Finds a object within its children by its name if existing.
		/// </summary>
		public TestObject FindByName(string name, string type)
		{	
			// `as` yields null for any non-TestObject result.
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
			// type stays a long so the boxed value matches the J descriptor.
			return InvokeProxyWithGuiDelay("FindByNameEx", "(L.String;J)", new object[2] { name, type }) as TestObject;
		}

		/// <summary>
		/// Finds all objects within its children by its name if existing.
		/// </summary>
		public TestObject[] FindAllByName(string name, string type)
		{	
			// This starts empty so a non-array or null result never reaches the caller as null.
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
			// Same empty-array default as FindAllByName.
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
			// Unboxing throws on a null result and on any type other than bool.
			return (bool)InvokeProxyWithGuiDelay("Visualize", "(ZL.String;)", new object[2] { on, innerObject });
		}

	}
	//$END_GEN$
}
