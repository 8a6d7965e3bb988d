// Stand-in for SAP GUI's scripting object model: the grid view (SubType "GridView"), reached
// late-bound by name. Rows count from 0; columns are named; a set of rows is written "0,2-4". Each
// call that changes the grid is reported as {M, name, args...} (properties: {SP, name, value}).
using System;
using System.Collections.Generic;
using System.Text;

namespace Interop.SAPScripting
{
	public class GuiGridViewClass : GuiShellBase
	{
		public class Cell
		{
			public string Value = "";
			/// <summary>"Normal", "Button", "CheckBox", "ValueList", "RadioButton" or "Link".</summary>
			public string Type = "Normal";
			public bool Changeable;
			public bool Checked;
			public int MaxLength;
		}

		private readonly List<string[]> columns = new List<string[]>();
		private readonly Dictionary<string, int> columnWidths = new Dictionary<string, int>();
		private readonly List<string> columnOrder = new List<string>();
		private readonly List<Dictionary<string, Cell>> rows = new List<Dictionary<string, Cell>>();
		private readonly List<int> rowTotalLevels = new List<int>();
		private readonly SortedSet<int> selectedRows = new SortedSet<int>();
		private readonly List<string> selectedColumns = new List<string>();
		private readonly List<string> selectedCells = new List<string>();
		private readonly ShellToolbar toolbar = new ShellToolbar();
		private int currentCellRow = -1;
		private string currentCellColumn = "";
		private int firstVisibleRow;
		private string firstVisibleColumn = "";

		/// <summary>
		/// The visible row count is whatever the constructor is given (10 when omitted) and no
		/// later call changes it, unlike SAP GUI, where it follows the grid as it is displayed.
		/// </summary>
		public GuiGridViewClass(int visibleRowCount = 10)
		{
			VisibleRowCount = visibleRowCount;
			Title = "";
			SelectionMode = "RowsAndColumns";
		}

		public override string SubType { get { return "GridView"; } }

		public string Title { get; set; }
		public int VisibleRowCount { get; set; }
		public int FrozenColumnCount { get; set; }
		public string SelectionMode { get; set; }
		public int RowCount { get { return rows.Count; } }
		public int ColumnCount { get { return columns.Count; } }
		public int ToolbarButtonCount { get { return toolbar.buttons.Count; } }

		/// <summary>Builds the model: a column.</summary>
		public void AddColumn(string name, string title)
		{
			columns.Add(new string[] { name, title });
			columnOrder.Add(name);
			columnWidths[name] = 10;
			foreach (Dictionary<string, Cell> row in rows)
				row[name] = new Cell();
			if (firstVisibleColumn.Length == 0)
				firstVisibleColumn = name;
		}

		/// <summary>Builds the model: a row with the cell values in column order; returns its number.</summary>
		public int AddRow(params string[] values)
		{
			Dictionary<string, Cell> row = new Dictionary<string, Cell>();
			for (int c = 0; c < columns.Count; c++)
				row[columns[c][0]] = new Cell { Value = c < values.Length ? values[c] ?? "" : "" };
			rows.Add(row);
			rowTotalLevels.Add(0);
			return rows.Count - 1;
		}

		/// <summary>Builds the model: the cell to configure (type, changeable, check box state).</summary>
		public Cell GetCell(int row, string column)
		{
			return CellAt(row, column);
		}

		/// <summary>Builds the model: a button of the grid's toolbar.</summary>
		public GuiToolbarButtonEntry AddToolbarButton(string id, string text, string type = "Button")
		{
			GuiToolbarButtonEntry button = new GuiToolbarButtonEntry(id, text, type);
			toolbar.buttons.Add(button);
			return button;
		}

		private string ColumnKey(string name)
		{
			if (!columns.Exists(c => c[0] == name))
				throw Refuse(GuiErrorIds.NotFound, "The grid " + Id + " has no column " + name + ".");
			return name;
		}

		/// <summary>Checks the row (and the column, when given) and returns the cell.</summary>
		private Cell CellAt(int row, string column)
		{
			if (row < 0 || row >= rows.Count)
				throw Refuse(GuiErrorIds.NotFound, "The grid " + Id + " has no row " + row + ".");
			return column == null ? null : rows[row][ColumnKey(column)];
		}

		private List<int> ParseRows(string rowSet)
		{
			List<int> result = new List<int>();
			foreach (string part in (rowSet ?? "").Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
			{
				string[] range = part.Split('-');
				int from, to;
				if (!int.TryParse(range[0].Trim(), out from) || !int.TryParse(range[range.Length - 1].Trim(), out to) || from > to)
					throw Refuse(GuiErrorIds.InvalidValue, "\"" + rowSet + "\" is no set of rows.");
				for (int r = from; r <= to; r++)
				{
					CellAt(r, null);
					result.Add(r);
				}
			}
			return result;
		}

		private static string ShowRows(IEnumerable<int> rowSet)
		{
			StringBuilder text = new StringBuilder();
			int start = -2, last = -2;
			foreach (int r in rowSet)
			{
				if (r == last + 1)
				{
					last = r;
					continue;
				}
				Append(text, start, last);
				start = last = r;
			}
			Append(text, start, last);
			return text.ToString();
		}

		private static void Append(StringBuilder text, int start, int last)
		{
			if (start < 0)
				return;
			if (text.Length > 0)
				text.Append(',');
			text.Append(start == last ? start.ToString() : start + "-" + last);
		}

		// Properties

		public int CurrentCellRow
		{
			get { return currentCellRow; }
			set
			{
				CellAt(value, null);
				currentCellRow = value;
				Changed("SP", "currentCellRow", value);
			}
		}

		public string CurrentCellColumn
		{
			get { return currentCellColumn; }
			set
			{
				currentCellColumn = ColumnKey(value);
				Changed("SP", "currentCellColumn", value);
			}
		}

		public int FirstVisibleRow
		{
			get { return firstVisibleRow; }
			set
			{
				CellAt(value, null);
				firstVisibleRow = value;
				Changed("SP", "firstVisibleRow", value);
			}
		}

		public string FirstVisibleColumn
		{
			get { return firstVisibleColumn; }
			set
			{
				firstVisibleColumn = ColumnKey(value);
				Changed("SP", "firstVisibleColumn", value);
			}
		}

		/// <summary>The selected rows as "0,2-4"; setting it replaces the selection.</summary>
		public string SelectedRows
		{
			get { return ShowRows(selectedRows); }
			set
			{
				List<int> chosen = ParseRows(value);
				selectedRows.Clear();
				selectedRows.UnionWith(chosen);
				RoundTrip();
				Changed("SP", "selectedRows", value);
			}
		}

		public GuiCollection SelectedColumns { get { return new GuiCollectionClass(selectedColumns); } }

		/// <summary>Selected cells as "row,column" strings.</summary>
		public GuiCollection SelectedCells { get { return new GuiCollectionClass(selectedCells); } }

		public GuiCollection ColumnOrder
		{
			get { return new GuiCollectionClass(columnOrder); }
			set
			{
				List<string> order = new List<string>();
				foreach (object name in value)
					order.Add(ColumnKey(Convert.ToString(name)));
				if (order.Count != columns.Count || new HashSet<string>(order).Count != order.Count)
					throw Refuse(GuiErrorIds.InvalidValue, "The column order must name each column of " + Id + " once.");
				columnOrder.Clear();
				columnOrder.AddRange(order);
				Changed("SP", "columnOrder", value);
			}
		}

		// Queries

		public string GetCellValue(int Row, string Column) { return CellAt(Row, Column).Value; }
		public string GetCellType(int Row, string Column) { return CellAt(Row, Column).Type; }
		public bool GetCellChangeable(int Row, string Column) { return CellAt(Row, Column).Changeable; }
		public bool GetCellCheckBoxChecked(int Row, string Column) { return CellAt(Row, Column).Checked; }
		public int GetCellMaxLength(int Row, string Column) { return CellAt(Row, Column).MaxLength; }
		/// <summary>
		/// Rows from AddRow and InsertRows get total level 0, DuplicateRows copies the source row's
		/// level, and nothing here sets any other level, so every row reports 0 in this stub,
		/// unlike SAP GUI, where subtotal and total rows report their own level.
		/// </summary>
		public int GetRowTotalLevel(int Row) { CellAt(Row, null); return rowTotalLevels[Row]; }

		/// <summary>1 for the first column in display order.</summary>
		public int GetColumnPosition(string Column)
		{
			return columnOrder.IndexOf(ColumnKey(Column)) + 1;
		}

		public string GetDisplayedColumnTitle(string Column)
		{
			string name = ColumnKey(Column);
			return columns.Find(c => c[0] == name)[1];
		}

		public string GetToolbarButtonId(int ButtonPos) { return toolbar.At(this, ButtonPos).Id; }
		public string GetToolbarButtonText(int ButtonPos) { return toolbar.At(this, ButtonPos).Text; }
		public string GetToolbarButtonType(int ButtonPos) { return toolbar.At(this, ButtonPos).Type; }
		public bool GetToolbarButtonEnabled(int ButtonPos) { return toolbar.At(this, ButtonPos).Enabled; }
		public bool GetToolbarButtonChecked(int ButtonPos) { return toolbar.At(this, ButtonPos).Checked; }

		// Actions

		public void SetCurrentCell(int Row, string Column)
		{
			CellAt(Row, Column);
			currentCellRow = Row;
			currentCellColumn = Column;
			Changed("M", "setCurrentCell", Row, Column);
		}

		public void ModifyCell(int Row, string Column, string Value)
		{
			Cell cell = EditableCell(Row, Column);
			if (cell.MaxLength > 0 && (Value ?? "").Length > cell.MaxLength)
				throw Refuse(GuiErrorIds.InvalidValue, "The cell " + Row + "," + Column + " takes at most " + cell.MaxLength + " characters.");
			cell.Value = Value ?? "";
			Modified = true;
			Changed("M", "modifyCell", Row, Column, Value);
		}

		public void ModifyCheckBox(int Row, string Column, bool Checked)
		{
			Cell cell = EditableCell(Row, Column);
			if (cell.Type != "CheckBox")
				throw Refuse(GuiErrorIds.InvalidValue, "The cell " + Row + "," + Column + " of " + Id + " is no check box.");
			cell.Checked = Checked;
			Modified = true;
			Changed("M", "modifyCheckBox", Row, Column, Checked);
		}

		private Cell EditableCell(int row, string column)
		{
			Cell cell = CellAt(row, column);
			if (!Changeable || !cell.Changeable)
				throw Refuse(GuiErrorIds.NotChangeable, "The cell " + row + "," + column + " of " + Id + " is not changeable.");
			return cell;
		}

		/// <summary>
		/// The width is stored, but no member here reads it back or lets it change what other calls
		/// return, unlike SAP GUI, where the column is redrawn at the new width.
		/// </summary>
		public void SetColumnWidth(string Column, int Width)
		{
			if (Width <= 0)
				throw Refuse(GuiErrorIds.InvalidValue, "A column width must be positive.");
			columnWidths[ColumnKey(Column)] = Width;
			Changed("M", "setColumnWidth", Column, Width);
		}

		public void SelectColumn(string Column)
		{
			string name = ColumnKey(Column);
			if (!selectedColumns.Contains(name))
				selectedColumns.Add(name);
			Changed("M", "selectColumn", Column);
		}

		public void DeselectColumn(string Column)
		{
			selectedColumns.Remove(ColumnKey(Column));
			Changed("M", "deselectColumn", Column);
		}

		/// <summary>Selects every row and column.</summary>
		public void SelectAll()
		{
			selectedRows.Clear();
			for (int r = 0; r < rows.Count; r++)
				selectedRows.Add(r);
			selectedColumns.Clear();
			selectedColumns.AddRange(columnOrder);
			Changed("M", "selectAll");
		}

		public void ClearSelection()
		{
			selectedRows.Clear();
			selectedColumns.Clear();
			selectedCells.Clear();
			Changed("M", "clearSelection");
		}

		public void Click(int Row, string Column) { CellAction("click", Row, Column); }
		public void DoubleClick(int Row, string Column) { CellAction("doubleClick", Row, Column); }
		public void PressButton(int Row, string Column) { CellAction("pressButton", Row, Column); }
		public void PressTotalRow(int Row, string Column) { CellAction("pressTotalRow", Row, Column); }
		public void ClickCurrentCell() { CurrentCellAction("clickCurrentCell"); }
		public void DoubleClickCurrentCell() { CurrentCellAction("doubleClickCurrentCell"); }
		public void PressButtonCurrentCell() { CurrentCellAction("pressButtonCurrentCell"); }
		public void PressTotalRowCurrentCell() { CurrentCellAction("pressTotalRowCurrentCell"); }

		/// <summary>Makes the cell current (and the only selected cell) and reports the action.</summary>
		private void CellAction(string command, int row, string column)
		{
			CellAt(row, column);
			currentCellRow = row;
			currentCellColumn = column;
			selectedCells.Clear();
			selectedCells.Add(row + "," + column);
			RoundTrip();
			Changed("M", command, row, column);
		}

		private void CurrentCellAction(string command)
		{
			if (currentCellRow < 0 || currentCellColumn.Length == 0)
				throw Refuse(GuiErrorIds.NotFound, "The grid " + Id + " has no current cell.");
			RoundTrip();
			Changed("M", command);
		}

		public void PressEnter() { ServerEvent("pressEnter"); }
		public void PressF1() { ServerEvent("pressF1"); }
		public void PressF4() { ServerEvent("pressF4"); }
		public void CurrentCellMoved() { ServerEvent("currentCellMoved"); }
		public void SelectionChanged() { ServerEvent("selectionChanged"); }

		public void PressColumnHeader(string Column)
		{
			ColumnKey(Column);
			ServerEvent("pressColumnHeader", Column);
		}

		private void ServerEvent(string command, params object[] args)
		{
			RoundTrip();
			Changed("M", command, args);
		}

		public void ContextMenu()
		{
			OpenMenu(null);
			Changed("M", "contextMenu");
		}

		public void PressToolbarButton(string Id)
		{
			toolbar.Press(this, Id);
			Changed("M", "pressToolbarButton", Id);
		}

		public void PressToolbarContextButton(string Id)
		{
			toolbar.OpenMenu(this, Id);
			Changed("M", "pressToolbarContextButton", Id);
		}

		public void SelectToolbarMenuItem(string Id)
		{
			Choose(item => item.FunctionCode == Id, "selectToolbarMenuItem", Id);
		}

		/// <summary>Inserts empty rows before each given row (in the row numbers before inserting).</summary>
		public void InsertRows(string Rows)
		{
			List<int> at = EditRows(Rows);
			at.Sort();
			for (int i = at.Count - 1; i >= 0; i--)
				InsertRow(at[i], EmptyRow(), 0);
			Changed("M", "insertRows", Rows);
		}

		public void DeleteRows(string Rows)
		{
			List<int> at = EditRows(Rows);
			at.Sort();
			for (int i = at.Count - 1; i >= 0; i--)
			{
				rows.RemoveAt(at[i]);
				rowTotalLevels.RemoveAt(at[i]);
			}
			currentCellRow = Math.Min(currentCellRow, rows.Count - 1);
			firstVisibleRow = Math.Max(0, Math.Min(firstVisibleRow, rows.Count - 1));
			selectedRows.Clear();
			Changed("M", "deleteRows", Rows);
		}

		/// <summary>Puts a copy of each given row below it.</summary>
		public void DuplicateRows(string Rows)
		{
			List<int> at = EditRows(Rows);
			at.Sort();
			for (int i = at.Count - 1; i >= 0; i--)
			{
				Dictionary<string, Cell> copy = new Dictionary<string, Cell>();
				foreach (KeyValuePair<string, Cell> c in rows[at[i]])
					copy[c.Key] = new Cell { Value = c.Value.Value, Type = c.Value.Type, Changeable = c.Value.Changeable, Checked = c.Value.Checked, MaxLength = c.Value.MaxLength };
				InsertRow(at[i] + 1, copy, rowTotalLevels[at[i]]);
			}
			Changed("M", "duplicateRows", Rows);
		}

		/// <summary>Moves the rows FromRow..ToRow so that the first of them ends up at DestRow.</summary>
		public void MoveRows(int FromRow, int ToRow, int DestRow)
		{
			CellAt(FromRow, null);
			CellAt(ToRow, null);
			if (ToRow < FromRow || DestRow < 0 || DestRow + (ToRow - FromRow) >= rows.Count)
				throw Refuse(GuiErrorIds.InvalidValue, "Rows " + FromRow + "-" + ToRow + " cannot move to " + DestRow + ".");
			List<Dictionary<string, Cell>> block = rows.GetRange(FromRow, ToRow - FromRow + 1);
			List<int> levels = rowTotalLevels.GetRange(FromRow, ToRow - FromRow + 1);
			rows.RemoveRange(FromRow, block.Count);
			rowTotalLevels.RemoveRange(FromRow, block.Count);
			rows.InsertRange(DestRow, block);
			rowTotalLevels.InsertRange(DestRow, levels);
			Changed("M", "moveRows", FromRow, ToRow, DestRow);
		}

		/// <summary>The distinct rows of the set, for a call that edits them.</summary>
		private List<int> EditRows(string rowSet)
		{
			if (!Changeable)
				throw Refuse(GuiErrorIds.NotChangeable, "The grid " + Id + " is not changeable.");
			RoundTrip();
			return new List<int>(new SortedSet<int>(ParseRows(rowSet)));
		}

		private Dictionary<string, Cell> EmptyRow()
		{
			Dictionary<string, Cell> row = new Dictionary<string, Cell>();
			foreach (string[] c in columns)
				row[c[0]] = new Cell { Changeable = true };
			return row;
		}

		private void InsertRow(int at, Dictionary<string, Cell> row, int totalLevel)
		{
			rows.Insert(at, row);
			rowTotalLevels.Insert(at, totalLevel);
		}
	}
}
