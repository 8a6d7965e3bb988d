namespace MelleVan.Ft.Object.Interfaces.Flex
{
	using System;

	using global::MelleVan.Ft;
	using global::MelleVan.Ft.Object;
	using global::MelleVan.Ft.Object.Map;
	using global::MelleVan.Ft.Script;


	/// <summary>
	/// Represents a test object for a DataGrid control.
	/// </summary>
	public class FlexDataGridTestObject : FlexListBaseTestObject
	{
		/// <summary>
		/// Constructs the flexDataGridTestObject.
		/// </summary>
		/// <param name="mappedObject">The MappedTestObject of the TestObject.</param>
		public FlexDataGridTestObject(SpyMappedTestObject mappedObject) : base(mappedObject)
		{
		}

		/// <summary>
		/// Constructs the FlexDataGridTestObject.
		/// </summary>
		/// <param name="mappedObject">The MappedTestObject of the TestObject.</param>
		/// <param name="anchor">The parent container of the test object.</param>
		public FlexDataGridTestObject(SpyMappedTestObject mappedObject, TestObject anchor) : base(mappedObject, anchor)
		{
		}

		/// <summary>
		/// Constructs the FlexDataGridTestObject.
		/// </summary>
		/// <param name="mappedObject">The MappedTestObject of the TestObject.</param>
		/// <param name="anchor">The parent container of the test object.</param>
		/// <param name="scriptCommandFlags">The flags instructing how commands against this object are to be executed.</param>
		public FlexDataGridTestObject(SpyMappedTestObject mappedObject, TestObject anchor, long scriptCommandFlags) : base(mappedObject, anchor, scriptCommandFlags)
		{
		}

		/// <summary>
		/// Constructs a FlexDataGridTestObject.</summary>
		/// <param name="ref_Renamed">The TestObjectReference for the test object.</param>
		public FlexDataGridTestObject(TestObjectReference ref_Renamed) : base(ref_Renamed)
		{
		}

		/// <summary>
		/// Constructs the FlexDataGridTestObject.
		/// </summary>
		/// <param name="obj">The other FlexDataGridTestObject object.</param>
		public FlexDataGridTestObject(TestObject obj) : base(obj)
		{
		}

		/// <summary>
		/// Clicks on a column header in a DataGrid.
		/// </summary>
		/// <param name="index">The subitem used to identify the column header in this DataGrid (Index or Text)</param>
		public virtual void  headerClick(Subitem index)
		{
			// The column is identified by a Subitem, which may be an Index or a Text.
			InvokeProxyWithGuiDelay("headerClick", "(Lcom.rational.test.ft.script.Subitem;)", new object[]{index});
		}
		
		/// <summary>
		/// Shifts a column in a DataGrid from one position to another.  Position 0 is an invalid position because it represents the position of the 'normal selector', which cannot be moved in the data grid.
		/// </summary>
		/// <param name="newIndex">The new position for the column.</param>
		/// <param name="oldIndex">The current position for the column.</param>
		public virtual void  headerShift(Subitem newIndex, Subitem oldIndex)
		{
			// The new position comes first in both the signature and the array, ahead of the old
			// one; swapping them would move the wrong column.
			InvokeProxyWithGuiDelay("headerShift", "(Lcom.rational.test.ft.script.Subitem;Lcom.rational.test.ft.script.Subitem;)", new object[]{newIndex, oldIndex});
		}
		
		/// <summary>
		/// Resizes the column in a DataGrid.
		/// </summary>
		/// <param name="index">The column to resize.</param>
		/// <param name="position">The new total width of the column.</param>
		public virtual void  resizeColumns(Subitem index, Subitem position)
		{
			// The width is wrapped in a Subitem, so a script can pass a Position.
			InvokeProxyWithGuiDelay("resizeColumns", "(Lcom.rational.test.ft.script.Subitem;Lcom.rational.test.ft.script.Subitem;)", new object[]{index, position});
		}
		
		/// <summary>
		/// Resizes the column in a DataGrid.
		/// <para> If you have locked columns, you use the index specified at <tt>com.rational.test.ft.FtDll.FLEX_INDEX_SCOPE_VISIBLE_INDICES</tt></para>
		/// <para> On the other hand when you select columns by clicking on the column header indexing specified at <tt>com.rational.test.ft.FtDll.FLEX_INDEX_SCOPE_UNFIXED_INDICES</tt> will be considered.</para>
		/// </summary>
		/// <param name="index">The index of the column to resize. Position 0 cannot be sized.</param>
		/// <param name="position">The new total width of the column that you want.</param>
		public virtual void  columnStretch(int index, int position)
		{
			// columnStretch has no proxy method of its own. It calls resizeColumns, wrapping the
			// ints in Index and Position; for example, columnStretch(2, 150) sends the same call
			// as resizeColumns(new Index(2), new Position(150)).
			InvokeProxyWithGuiDelay("resizeColumns", "(Lcom.rational.test.ft.script.Subitem;Lcom.rational.test.ft.script.Subitem;)", new object[]{new Index(index), new Position(position)});
		}
		
		/// <summary>
		/// Changes the focus from the selected item in a dataGrid to a different location.  Please note that this API is different from FlexListBaseTestObject.moveFocus(int direction) which takes direction as a param.
		/// </summary>
		public virtual void  changeFocus()
		{
			// This call takes no arguments, unlike moveFocus on the list base, which takes a
			// direction.
			InvokeProxyWithGuiDelay("changeFocus");
		}
		
		/// <summary>
		/// Invokes a double-click event on the specified item in a DataGrid.
		/// </summary>
		/// <param name="path">The location to double-click.</param>
		public virtual void  doubleClick(Subitem path)
		{
			// The cell or item to double-click is identified by a Subitem path.
			InvokeProxyWithGuiDelay("doubleClick", "(Lcom.rational.test.ft.script.Subitem;)", new object[]{path});
		}
	}
}
