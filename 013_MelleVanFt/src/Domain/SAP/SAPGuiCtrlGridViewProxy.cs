/*
 * Wraps an SAP grid view shell for testing. Value properties such as row counts and the current
 * cell are read by name through Submit and ConvertProperty. Column order and selections come back
 * as SAP collections, which GetProperty flattens into string arrays. The many one-line members
 * forward grid calls through Invoke. GetTestData builds on these pieces to list rows, selections,
 * the current cell or toolbar texts, and GetRowsData reads cells column by column in display order
 * under titles cached by GetColumnTitle in the public columnTitles field.
 */
using System;
using System.Collections;
using MelleVan.Ft.Domain;
using MelleVan.Ft;
using MelleVan.Ft.Script;
using MelleVan.Ft.Sys;
using MelleVan.Ft.Util;
using MelleVan.Ft.Vp;
using MelleVan.Ft.Vp.Impl;
using Interop.SAPScripting;

namespace MelleVan.Ft.Domain.SAP
{
	public class SAPGuiCtrlGridViewProxy : SAPGuiShellProxy
	{
		#region Attribute Fields
		/// <summary>
		/// These grid property names are sent unchanged to the SAP grid by Submit.
		/// </summary>
		protected const string PROPERTY_CURRENTCELLROW 			= "CurrentCellRow";
		protected const string PROPERTY_CURRENTCELLCOLUMN 		= "CurrentCellColumn";
		protected const string PROPERTY_SELECTEDCOLUMNS    		= "SelectedColumns";
		protected const string PROPERTY_SELECTEDROWS			= "SelectedRows";
		protected const string PROPERTY_FIRSTVISIBLEROW 		= "FirstVisibleRow";
		protected const string PROPERTY_FIRSTVISIBLECOLUMN 		= "FirstVisibleColumn";
		protected const string PROPERTY_SELECTEDCELLS    		= "SelectedCells";
		protected const string PROPERTY_COLUMNORDER = "ColumnOrder";
		protected const string PROPERTY_TITLE = "Title";
		protected const string PROPERTY_TOOLBARBUTTONCOUNT = "ToolbarButtonCount";
		protected const string PROPERTY_FROZENCOLUMNCOUNT = "FrozenColumnCount";
		protected const string PROPERTY_ROWCOUNT = "RowCount";
		protected const string PROPERTY_COLUMNCOUNT = "ColumnCount";
		protected const string PROPERTY_SELECTIONMODE = "SelectionMode";
		protected const string PROPERTY_VISIBLEROWCOUNT = "VisibleRowCount";

		// Test Data Types
		protected  const string TESTDATA_LIST 						= "list";
		/// <summary>
		/// Keys of the test data types that GetTestDataTypes offers and GetTestData handles; each
		/// key has a description read from message resources.
		/// </summary>
		protected  const string TESTDATA_SELECTED 					= "selected";		
		protected  const string TESTDATA_CURRENTCELL 				= "currentcell";
		protected  const string TESTDATA_SELECTED_FREE				= "selectedcells";
		protected  const string TESTDATA_TOOLBARITEMS 				= "toolbaritems";

		/// <summary>
		/// These are instance readonly fields, so Message.Fmt runs for each new proxy rather than
		/// once per class.
		/// </summary>
		protected readonly string TESTDATA_LIST_DESCRIPTION = Message.Fmt("sap.control.datavp_list");
		protected readonly string TESTDATA_SELECTED_DESCRIPTION = Message.Fmt("sap.grid.datavp_selected");
		protected readonly string TESTDATA_CURRENTCELL_DESCRIPTION = Message.Fmt("sap.grid.datavp_currentcell");
		protected readonly string TESTDATA_SELECTED_DESCRIPTION_FREE = Message.Fmt("sap.grid.datavp_selectedcells"); 
		protected readonly string TESTDATA_TOOLBARITEMS_DESCRIPTION = Message.Fmt("sap.grid.datavp_toolbaritems"); 
	
		/// <summary>
		/// Cache of column titles by display position, filled by GetColumnTitle; it stays null
		/// until first use.
		/// </summary>
		public string [] columnTitles = null;
		#endregion

		#region Construction
		public SAPGuiCtrlGridViewProxy(SAPTestDomainImplementation domain, IChannel channel, object theTestObject) : 
                    base(domain, channel, theTestObject)
		{
		}
		#endregion

		public override string GetTestObjectClassName()
		{
			return "SAPGuiCtrlGridViewTestObject";
		}

		public override string GetRole()
		{
			return "Grid";
		}
		public override bool ShouldBeMapped()
		{
			return true;
		}

		public override Hashtable  GetProperties()
		{
			Hashtable props = (Hashtable) base.GetProperties();

			// Each Add throws if the base table already has the key, so these names must not
			// overlap the base properties.
			props.Add(PROPERTY_CURRENTCELLROW, GetPropertyInternal(PROPERTY_CURRENTCELLROW));
			props.Add(PROPERTY_CURRENTCELLCOLUMN, GetPropertyInternal(PROPERTY_CURRENTCELLCOLUMN));
			props.Add(PROPERTY_SELECTEDROWS, GetPropertyInternal(PROPERTY_SELECTEDROWS));
			props.Add(PROPERTY_FIRSTVISIBLEROW, GetPropertyInternal(PROPERTY_FIRSTVISIBLEROW));
			props.Add(PROPERTY_FIRSTVISIBLECOLUMN, GetPropertyInternal(PROPERTY_FIRSTVISIBLECOLUMN));
			props.Add(PROPERTY_TITLE, GetPropertyInternal(PROPERTY_TITLE));
			props.Add(PROPERTY_TOOLBARBUTTONCOUNT, GetPropertyInternal(PROPERTY_TOOLBARBUTTONCOUNT));
			props.Add(PROPERTY_FROZENCOLUMNCOUNT, GetPropertyInternal(PROPERTY_FROZENCOLUMNCOUNT));
			props.Add(PROPERTY_ROWCOUNT, GetPropertyInternal(PROPERTY_ROWCOUNT));
			props.Add(PROPERTY_COLUMNCOUNT, GetPropertyInternal(PROPERTY_COLUMNCOUNT));
			props.Add(PROPERTY_SELECTIONMODE, GetPropertyInternal(PROPERTY_SELECTIONMODE));
			props.Add(PROPERTY_VISIBLEROWCOUNT, GetPropertyInternal(PROPERTY_VISIBLEROWCOUNT));
			
		
			return props;
		}
		public override Hashtable GetNonValueProperties()
		{
			Hashtable ht = (Hashtable) base.GetNonValueProperties();
			// The three collection properties go in the non-value table, and GetProperty returns
			// them as string arrays.
			ht.Add(PROPERTY_SELECTEDCOLUMNS, GetPropertyInternal(PROPERTY_SELECTEDCOLUMNS));
			ht.Add(PROPERTY_SELECTEDCELLS, GetPropertyInternal(PROPERTY_SELECTEDCELLS));
			ht.Add(PROPERTY_COLUMNORDER, GetPropertyInternal(PROPERTY_COLUMNORDER));

			return ht;
		}


		/// <summary>
		/// The value properties are read from the grid by name; SelectedColumns, SelectedCells and
		/// ColumnOrder are collections, given as string arrays.
		/// </summary>
		public override object GetProperty(string propertyName)
		{
			switch (propertyName)
			{
				case PROPERTY_CURRENTCELLROW:
				case PROPERTY_CURRENTCELLCOLUMN:
				case PROPERTY_SELECTEDROWS:
				case PROPERTY_FIRSTVISIBLEROW:
				case PROPERTY_FIRSTVISIBLECOLUMN:
				case PROPERTY_TITLE:
				case PROPERTY_TOOLBARBUTTONCOUNT:
				case PROPERTY_FROZENCOLUMNCOUNT:
				case PROPERTY_ROWCOUNT:
				case PROPERTY_COLUMNCOUNT:
				case PROPERTY_SELECTIONMODE:
				case PROPERTY_VISIBLEROWCOUNT:
					// Each value property costs one getproperty submit, and the answer passes
					// through ConvertProperty.
					return ConvertProperty(Submit(propertyName, "getproperty", null));
				case PROPERTY_SELECTEDCOLUMNS:
				case PROPERTY_SELECTEDCELLS:
				case PROPERTY_COLUMNORDER:
					// The cast expects a GuiCollection. Each element becomes text through
					// ToString, so an empty collection gives an empty array.
					GuiCollection collection = (GuiCollection)Submit(propertyName, "getproperty", null);
					string[] values = new string[collection.Length];
					for (int i = 0; i < values.Length; i++)
					{
						values[i] = collection.ElementAt(i).ToString();
					}
					return values;
			}
			// Any other name is resolved by the shell base class.
			return base.GetProperty(propertyName);
		}

		// The grid's own calls, passed on to the SAP grid view by name.
		public void SetCurrentCellRow(int row) { Invoke("set_CurrentCellRow", null, new object[] { row }); }
		/// <summary>
		/// These setters reach the grid's property setters by their set_ accessor names through
		/// Invoke.
		/// </summary>
		public void SetCurrentCellColumn(string column) { Invoke("set_CurrentCellColumn", null, new object[] { column }); }
		public void SetSelectedRows(string rows) { Invoke("set_SelectedRows", null, new object[] { rows }); }
		public void SetFirstVisibleRow(int row) { Invoke("set_FirstVisibleRow", null, new object[] { row }); }
		public void SetFirstVisibleColumn(string column) { Invoke("set_FirstVisibleColumn", null, new object[] { column }); }
		/// <summary>
		/// Cell calls here take the row first and the column as a name, the reverse of the argument
		/// order used by the APO grid proxy.
		/// </summary>
		public void SetCurrentCell(int row, string column) { Invoke("SetCurrentCell", null, new object[] { row, column }); }
		public void SetColumnWidth(string column, int width) { Invoke("SetColumnWidth", null, new object[] { column, width }); }
		public void SelectColumn(string column) { Invoke("SelectColumn", null, new object[] { column }); }
		public void DeselectColumn(string column) { Invoke("DeselectColumn", null, new object[] { column }); }
		/// <summary>
		/// Calls without arguments use the one-argument Invoke overload.
		/// </summary>
		public void SelectAll() { Invoke("SelectAll"); }
		public void ClearSelection() { Invoke("ClearSelection"); }
		public void SelectionChanged() { Invoke("SelectionChanged"); }
		public void CurrentCellMoved() { Invoke("CurrentCellMoved"); }
		public void Click(int row, string column) { Invoke("Click", null, new object[] { row, column }); }
		public void DoubleClick(int row, string column) { Invoke("DoubleClick", null, new object[] { row, column }); }
		public void PressButton(int row, string column) { Invoke("PressButton", null, new object[] { row, column }); }
		public void PressTotalRow(int row, string column) { Invoke("PressTotalRow", null, new object[] { row, column }); }
		public void ClickCurrentCell() { Invoke("ClickCurrentCell"); }
		public void DoubleClickCurrentCell() { Invoke("DoubleClickCurrentCell"); }
		public void PressButtonCurrentCell() { Invoke("PressButtonCurrentCell"); }
		public void PressTotalRowCurrentCell() { Invoke("PressTotalRowCurrentCell"); }
		public void PressColumnHeader(string column) { Invoke("PressColumnHeader", null, new object[] { column }); }
		public void PressEnter() { Invoke("PressEnter"); }
		public void PressF1() { Invoke("PressF1"); }
		public void PressF4() { Invoke("PressF4"); }
		public void ContextMenu() { Invoke("ContextMenu"); }
		public void PressToolbarButton(string id) { Invoke("PressToolbarButton", null, new object[] { id }); }
		public void PressToolbarContextButton(string id) { Invoke("PressToolbarContextButton", null, new object[] { id }); }
		public void SelectToolbarMenuItem(string id) { Invoke("SelectToolbarMenuItem", null, new object[] { id }); }
		public void ModifyCell(int row, string column, string value) { Invoke("ModifyCell", null, new object[] { row, column, value }); }
		public void ModifyCheckBox(int row, string column, bool check) { Invoke("ModifyCheckBox", null, new object[] { row, column, check }); }
		public void InsertRows(string rows) { Invoke("InsertRows", null, new object[] { rows }); }
		public void DeleteRows(string rows) { Invoke("DeleteRows", null, new object[] { rows }); }
		public void DuplicateRows(string rows) { Invoke("DuplicateRows", null, new object[] { rows }); }
		/// <summary>
		/// MoveRows passes the three row numbers in the order given.
		/// </summary>
		public void MoveRows(int fromRow, int toRow, int destRow) { Invoke("MoveRows", null, new object[] { fromRow, toRow, destRow }); }
		/// <summary>
		/// The string getters use a reference cast, so null passes through. The bool and int
		/// getters unbox, so a null answer throws.
		/// </summary>
		public string GetCellValue(int row, string column) { return (string)Invoke("GetCellValue", null, new object[] { row, column }); }
		public string GetCellType(int row, string column) { return (string)Invoke("GetCellType", null, new object[] { row, column }); }
		public bool GetCellChangeable(int row, string column) { return (bool)Invoke("GetCellChangeable", null, new object[] { row, column }); }
		public bool GetCellCheckBoxChecked(int row, string column) { return (bool)Invoke("GetCellCheckBoxChecked", null, new object[] { row, column }); }
		public int GetCellMaxLength(int row, string column) { return (int)Invoke("GetCellMaxLength", null, new object[] { row, column }); }
		public int GetRowTotalLevel(int row) { return (int)Invoke("GetRowTotalLevel", null, new object[] { row }); }
		public int GetColumnPosition(string column) { return (int)Invoke("GetColumnPosition", null, new object[] { column }); }
		public string GetDisplayedColumnTitle(string column) { return (string)Invoke("GetDisplayedColumnTitle", null, new object[] { column }); }
		/// <summary>
		/// Toolbar buttons are addressed by position; GetTestData counts them from 0 up to
		/// ToolbarButtonCount.
		/// </summary>
		public string GetToolbarButtonId(int buttonPos) { return (string)Invoke("GetToolbarButtonId", null, new object[] { buttonPos }); }
		public string GetToolbarButtonText(int buttonPos) { return (string)Invoke("GetToolbarButtonText", null, new object[] { buttonPos }); }
		public string GetToolbarButtonType(int buttonPos) { return (string)Invoke("GetToolbarButtonType", null, new object[] { buttonPos }); }
		public bool GetToolbarButtonEnabled(int buttonPos) { return (bool)Invoke("GetToolbarButtonEnabled", null, new object[] { buttonPos }); }
		public bool GetToolbarButtonChecked(int buttonPos) { return (bool)Invoke("GetToolbarButtonChecked", null, new object[] { buttonPos }); }

		/// <summary>
		/// The name of the first column (in display order) whose title is columnTitle, or null.
		/// </summary>
		public string GetColumnName(string columnTitle)
		{
			// Every title is fetched again on each call, and the columnTitles cache is not used
			// here. If two columns share a title, the first one in display order wins.
			foreach (string column in (string[])GetProperty(PROPERTY_COLUMNORDER))
			{
				if (columnTitle == GetDisplayedColumnTitle(column))
					return column;
			}
			return null;
		}

		/// <summary>
		/// Reads a column number out of an id text. It takes the comma-separated part before the
		/// last one and then the text after that part's last '['. For "x[4,2]" the parts are "x[4"
		/// and "2]", so the result is 4. A null id, a text without a comma, or a part that is not
		/// an integer gives -1.
		/// </summary>
		public int GetColumnNumberFromIdProperty(string id)
		{	
			int colIndex = -1;
			if(id == null)
			{
				return colIndex;
			}
			string[] split = id.Split(',');
			// A single part has no part before the last, so colIndex stays -1.
			if(split.Length > 1)
			{
				string tmp = split[split.Length-2];
				string[] split2 = tmp.Split('[');
				string s;
				if(split2.Length > 0)
				{
					s = split2[split2.Length-1];
					try
					{
						// A FormatException or OverflowException from int.Parse is swallowed, and
						// colIndex keeps -1.
						colIndex = int.Parse(s);
					}
					catch(Exception)
					{
						// do nothing
					}
				}
			}
			return colIndex;
		}

		/// <summary>
		/// The title of the column at a position in display order, or null for a position out of
		/// range. The titles are read once into columnTitles, as the table control does.
		/// </summary>
		public string GetColumnTitle(int colIndex)
		{
			// A negative position returns before the cache is touched.
			if (colIndex < 0)
				return null;
			// The cache is filled on first use and refilled only when the index is past its end.
			// Once filled, later column changes within that length are not seen.
			if (columnTitles == null || colIndex >= columnTitles.Length)
			{
				// "as GuiCollection" gives null for any other answer, and the method then returns
				// null without caching.
				GuiCollection columns = Submit(PROPERTY_COLUMNORDER, "getproperty", null) as GuiCollection;
				if (columns == null)
					return null;
				columnTitles = new string[columns.Length];
				for (int i = 0; i < columns.Length; i++)
				{
					// Each title comes from a GetDisplayedColumnTitle method submit with the
					// column name; a non-string answer is stored as null.
					columnTitles[i] = Submit("GetDisplayedColumnTitle", "method", new object[] { columns.ElementAt(i) }) as string;
				}
			}
			// After a refill the index may still be past the end; index 5 with three columns gives
			// null.
			return colIndex < columnTitles.Length ? columnTitles[colIndex] : null;
		}

		public override Hashtable GetTestDataTypes()
		{
			// The base class's data types are not merged into this table.
			Hashtable ht = new HashtableEx();
			ht.Add(TESTDATA_LIST, TESTDATA_LIST_DESCRIPTION);
			ht.Add(TESTDATA_SELECTED, TESTDATA_SELECTED_DESCRIPTION);
			ht.Add(TESTDATA_CURRENTCELL, TESTDATA_CURRENTCELL_DESCRIPTION);
			ht.Add(TESTDATA_SELECTED_FREE, TESTDATA_SELECTED_DESCRIPTION_FREE);
			ht.Add(TESTDATA_TOOLBARITEMS, TESTDATA_TOOLBARITEMS_DESCRIPTION);
			return ht;
		}

		/// <summary>
		/// list: every row's cell values under the column titles; selected: the same for the
		/// selected rows; currentcell: the current cell's value; selectedcells: the selected cells'
		/// values; toolbaritems: the texts of the grid's toolbar buttons.
		/// </summary>
		public override ITestData GetTestData(string testDataType)
		{
			switch (testDataType)
			{
				case TESTDATA_LIST:
					// A RowCount of 3 gives rows 0, 1 and 2, so every row is read.
					int[] rows = new int[(int)Submit(PROPERTY_ROWCOUNT, "getproperty", null)];
					for (int r = 0; r < rows.Length; r++)
					{
						rows[r] = r;
					}
					return GetRowsData(rows);
				case TESTDATA_SELECTED:
					// An empty SelectedRows text means nothing is selected and gives a table with
					// headers but no rows. Any other text is expanded by GetSelectedRows.
					string selectedRows = (string)Submit(PROPERTY_SELECTEDROWS, "getproperty", null);
					return GetRowsData(selectedRows.Length == 0 ? new int[0] : GetSelectedRows(selectedRows));
				case TESTDATA_CURRENTCELL:
					// The current row and column are read in two separate submits, and the value
					// is then fetched through GetCellValue.
					return new TestDataText(GetCellValue((int)Submit(PROPERTY_CURRENTCELLROW, "getproperty", null), (string)Submit(PROPERTY_CURRENTCELLCOLUMN, "getproperty", null)));
				case TESTDATA_SELECTED_FREE:
					string[] selectedCells = (string[])GetProperty(PROPERTY_SELECTEDCELLS);
					object[] values = new object[selectedCells.Length];
					for (int i = 0; i < values.Length; i++)
					{
						// Each selected cell text is split at commas: part one is the row number
						// and part two the column name, so "2,C" gives GetCellValue(2, "C").
						string[] cell = selectedCells[i].Split(',');
						values[i] = GetCellValue(int.Parse(cell[0]), cell[1]);
					}
					return new TestDataList(new TestDataElementList(values));
				case TESTDATA_TOOLBARITEMS:
					// ToolbarButtonCount sets how many positions, counted from 0, are read.
					object[] texts = new object[(int)Submit(PROPERTY_TOOLBARBUTTONCOUNT, "getproperty", null)];
					for (int i = 0; i < texts.Length; i++)
					{
						texts[i] = GetToolbarButtonText(i);
					}
					return new TestDataList(new TestDataElementList(texts));
			}
			// Any other type is handled by the base class.
			return base.GetTestData(testDataType);
		}

		/// <summary>
		/// The values of the given rows' cells, columns in display order, under the column titles.
		/// </summary>
		private TestDataTable GetRowsData(int[] rows)
		{
			TestDataTable table = new TestDataTable();
			// Headers come from GetColumnTitle by position, so they match ColumnOrder only while
			// the cached titles match the current order.
			string[] columns = (string[])GetProperty(PROPERTY_COLUMNORDER);
			for (int c = 0; c < columns.Length; c++)
			{
				table.SetColumnHeader(c, GetColumnTitle(c));
			}
			foreach (int r in rows)
			{
				object[] cells = new object[columns.Length];
				for (int c = 0; c < columns.Length; c++)
				{
					// Cells are read one at a time, so a table of r rows and c columns costs r
					// times c GetCellValue calls.
					cells[c] = GetCellValue(r, columns[c]);
				}
				table.Add(cells);
			}
			return table;
		}

		/// <summary>
		/// Expands a selection text such as "1-3,5" into the row numbers 1, 2, 3 and 5. Each number
		/// is appended with a trailing comma, building "1,2,3,5,", and that text is then split
		/// again.
		/// </summary>
		private int[] GetSelectedRows(string selectedRowsString)
		{
			string delim = "";
			string[] preArray = selectedRowsString.Split(',');
			for(int i=0; i < preArray.Length; i++)
			{
				if(preArray[i].LastIndexOf("-") >= 0)
				{
					string[] test = preArray[i].Split('-');
					// Ranges are inclusive, and a range whose start exceeds its end adds no rows.
					for(int z = System.Convert.ToInt32(test[0]); z <= System.Convert.ToInt32(test[1]); z++)
					{
						delim = delim + z.ToString() + ","; 
					}
				}
				else
				{
					delim = delim + preArray[i] + ","; 
				}
			}
			string[] dataArray = delim.Split(',');
			// The trailing comma leaves an empty last element after Split, which the length minus
			// one leaves out.
			int[] rows = new int[dataArray.Length-1];
			for(int i=0; i < dataArray.Length-1; i++)
			{
				rows[i] = System.Convert.ToInt32(dataArray[i]);				
			}
			return rows;
		}
	}
}
