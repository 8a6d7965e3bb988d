// Stand-in for SAP GUI's scripting object model: the table control (tbl<name>). Its cells are
// ordinary fields named after the column's field with the id suffix [column,row], where row counts
// from the first visible row (the vertical scroll bar's position). Row, column and scroll changes are
// reported on the table as chained commands: {M, getAbsoluteRow, i} + {SP, selected, b};
// {GP, columns} + {M, elementAt, i} + {SP, selected|width, v}; {GP, verticalScrollbar} + {SP, position, n}.
using System;
using System.Collections.Generic;

namespace Interop.SAPScripting
{
	/// <summary>Where a table cell sits: its column and absolute row.</summary>
	internal class TableCellPlace
	{
		internal GuiTableControlClass Table;
		internal GuiTableColumnClass Column;
		internal int Row;

		private int VisibleRow { get { return Row - Table.FirstVisibleRow; } }
		internal string Suffix { get { return "[" + Table.ColumnIndex(Column) + "," + VisibleRow + "]"; } }

		// Cells are laid out from the table's top left: a header line, then one line per visible
		// row; a column is 8 pixels per character of its width.
		internal int Left
		{
			get
			{
				int x = 0;
				foreach (GuiTableColumnClass c in Table.columns)
				{
					if (c == Column)
						break;
					x += c.Width * 8;
				}
				return x;
			}
		}

		internal int Top { get { return (VisibleRow + 1) * 20; } }
		internal int Width { get { return Column.Width * 8; } }
		internal int Height { get { return 20; } }
	}

	public class GuiTableControlClass : GuiVContainerClass, GuiTableControl
	{
		internal readonly List<GuiTableColumnClass> columns = new List<GuiTableColumnClass>();
		private readonly List<GuiTableRowClass> rows = new List<GuiTableRowClass>();
		private readonly GuiScrollbarClass vertical;
		private readonly GuiScrollbarClass horizontal;

		public GuiTableControlClass(string name, int visibleRowCount = 10) : base("GuiTableControl", name, "")
		{
			VisibleRowCount = visibleRowCount;
			ColSelectMode = 2;
			RowSelectMode = 2;
			vertical = new GuiScrollbarClass(this, "verticalScrollbar");
			horizontal = new GuiScrollbarClass(this, "horizontalScrollbar");
			UpdateScrollbars();
		}

		protected override string IdPrefix { get { return "tbl"; } }

		public int VisibleRowCount { get; private set; }
		public int RowCount { get { return rows.Count; } }
		/// <summary>0 none, 1 single, 2 multiple.</summary>
		public int ColSelectMode { get; set; }
		public int RowSelectMode { get; set; }
		public int FirstVisibleRow { get { return vertical.Position; } }

		public GuiScrollbarClass VerticalScrollbar { get { return vertical; } }
		public GuiScrollbarClass HorizontalScrollbar { get { return horizontal; } }
		GuiScrollbar GuiTableControl.VerticalScrollbar { get { return vertical; } }
		GuiScrollbar GuiTableControl.HorizontalScrollbar { get { return horizontal; } }

		/// <summary>Builds the model: a column whose cells are made by cellFactory from the field name
		/// (text fields when null).</summary>
		public GuiTableColumnClass AddColumn(string fieldName, string title, Func<string, GuiVComponentClass> cellFactory = null)
		{
			GuiTableColumnClass column = new GuiTableColumnClass(this, fieldName, title,
				cellFactory ?? (field => new GuiTextFieldClass(field)));
			column.owner = this;
			columns.Add(column);
			foreach (GuiTableRowClass row in rows)
				row.cells.Add(column.NewCell(row.number));
			UpdateScrollbars();
			return column;
		}

		/// <summary>Builds the model: a row; a string value becomes the cell's text, a bool value the
		/// check box state.</summary>
		public GuiTableRowClass AddRow(params object[] values)
		{
			GuiTableRowClass row = new GuiTableRowClass(this, rows.Count);
			row.owner = this;
			for (int c = 0; c < columns.Count; c++)
			{
				GuiVComponentClass cell = columns[c].NewCell(row.number);
				object value = c < values.Length ? values[c] : null;
				if (value is bool && cell is GuiCheckBoxClass)
					((GuiCheckBoxClass)cell).StoreSelected((bool)value);
				else if (value != null)
					cell.StoreText(value.ToString());
				row.cells.Add(cell);
			}
			rows.Add(row);
			UpdateScrollbars();
			return row;
		}

		private void UpdateScrollbars()
		{
			int position = Math.Min(vertical.Position, Math.Max(0, rows.Count - VisibleRowCount));
			vertical.SetRange(0, Math.Max(0, rows.Count - VisibleRowCount), VisibleRowCount);
			vertical.StorePosition(position);
			horizontal.SetRange(0, Math.Max(0, columns.Count - 1), columns.Count);
		}

		internal int ColumnIndex(GuiTableColumnClass column)
		{
			return columns.IndexOf(column);
		}

		/// <summary>The cell of a column (by position) in an absolute row.</summary>
		public GuiVComponentClass GetCell(int row, int column)
		{
			return GetAbsoluteRowModel(row).cells[columns[column].position];
		}

		private IEnumerable<GuiTableRowClass> VisibleRows()
		{
			for (int r = FirstVisibleRow; r < rows.Count && r < FirstVisibleRow + VisibleRowCount; r++)
				yield return rows[r];
		}

		internal override IEnumerable<GuiComponentClass> ChildList()
		{
			foreach (GuiComponentClass child in kids)
				yield return child;
			foreach (GuiTableRowClass row in VisibleRows())
			{
				foreach (GuiTableColumnClass column in columns)
					yield return row.cells[column.position];
			}
		}

		internal override GuiComponentClass ChildBySegment(string segment)
		{
			GuiComponentClass found = base.ChildBySegment(segment);
			if (found != null)
				return found;
			foreach (GuiTableColumnClass column in columns)
			{
				if (column.Segment == segment)
					return column;
			}
			foreach (GuiTableRowClass row in rows)
			{
				if (row.Segment == segment)
					return row;
			}
			return null;
		}

		public GuiCollection Columns { get { return new GuiCollectionClass(columns); } }
		public GuiCollection Rows { get { return new GuiCollectionClass(new List<GuiTableRowClass>(VisibleRows())); } }

		public GuiTableRow GetAbsoluteRow(int Row)
		{
			return GetAbsoluteRowModel(Row);
		}

		public GuiTableRowClass GetAbsoluteRowModel(int row)
		{
			if (row < 0 || row >= rows.Count)
				throw Refuse(GuiErrorIds.NotFound, "The table " + Id + " has no row " + row + ".");
			return rows[row];
		}

		/// <summary>Puts the columns in a new order: the permutation lists the current column positions
		/// in their new order, separated by blanks or commas (e.g. "2 0 1").</summary>
		public void ReorderTable(string Permutation)
		{
			string[] parts = (Permutation ?? "").Split(new char[] { ' ', ',' }, StringSplitOptions.RemoveEmptyEntries);
			List<GuiTableColumnClass> reordered = new List<GuiTableColumnClass>();
			foreach (string part in parts)
			{
				int position;
				if (!int.TryParse(part, out position) || position < 0 || position >= columns.Count
					|| reordered.Contains(columns[position]))
					throw Refuse(GuiErrorIds.InvalidValue, "\"" + Permutation + "\" is no permutation of the columns of " + Id + ".");
				reordered.Add(columns[position]);
			}
			if (reordered.Count != columns.Count)
				throw Refuse(GuiErrorIds.InvalidValue, "\"" + Permutation + "\" is no permutation of the columns of " + Id + ".");
			columns.Clear();
			columns.AddRange(reordered);
			Changed("M", "reorderTable", Permutation);
		}

		/// <summary>Opens the table settings as a modal window.</summary>
		public void ConfigureLayout()
		{
			RoundTrip();
			Changed("M", "configureLayout");
			GuiSessionClass session = OwnerSession;
			if (session != null)
				session.AddModalWindow("Table Settings");
		}

		public void SelectAllColumns()
		{
			SetAllColumns(true);
			Changed("M", "selectAllColumns");
		}

		public void DeselectAllColumns()
		{
			SetAllColumns(false);
			Changed("M", "deselectAllColumns");
		}

		private void SetAllColumns(bool selected)
		{
			if (ColSelectMode == 0)
				throw Refuse(GuiErrorIds.InvalidValue, "Columns of " + Id + " cannot be selected.");
			foreach (GuiTableColumnClass column in columns)
				column.selected = selected;
		}

		internal void SelectRow(GuiTableRowClass row, bool selected)
		{
			if (RowSelectMode == 0)
				throw Refuse(GuiErrorIds.InvalidValue, "Rows of " + Id + " cannot be selected.");
			if (selected && RowSelectMode == 1)
			{
				foreach (GuiTableRowClass other in rows)
					other.selected = false;
			}
			row.selected = selected;
			ChangedSteps(Command("M", "getAbsoluteRow", row.number), Command("SP", "selected", selected));
		}

		internal void SelectColumn(GuiTableColumnClass column, bool selected)
		{
			if (ColSelectMode == 0)
				throw Refuse(GuiErrorIds.InvalidValue, "Columns of " + Id + " cannot be selected.");
			if (selected && ColSelectMode == 1)
			{
				foreach (GuiTableColumnClass other in columns)
					other.selected = false;
			}
			column.selected = selected;
			ChangedSteps(Command("GP", "columns"), Command("M", "elementAt", ColumnIndex(column)), Command("SP", "selected", selected));
		}

		internal void ColumnWidthChanged(GuiTableColumnClass column, int width)
		{
			ChangedSteps(Command("GP", "columns"), Command("M", "elementAt", ColumnIndex(column)), Command("SP", "width", width));
		}
	}

	/// <summary>A column of a table control; Title is its header, Width its width in characters.</summary>
	public class GuiTableColumnClass : GuiVContainerClass, GuiTableColumn
	{
		private readonly GuiTableControlClass table;
		private readonly Func<string, GuiVComponentClass> cellFactory;
		private int width = 10;
		internal bool selected;
		/// <summary>Where this column's cells are in each row's cell list (the order they were added in).</summary>
		internal readonly int position;

		internal GuiTableColumnClass(GuiTableControlClass table, string fieldName, string title, Func<string, GuiVComponentClass> cellFactory)
			: base("GuiTableColumn", fieldName, title)
		{
			this.table = table;
			this.cellFactory = cellFactory;
			position = table.columns.Count;
		}

		internal override string Segment { get { return "col[" + table.ColumnIndex(this) + "]"; } }

		internal GuiVComponentClass NewCell(int row)
		{
			GuiVComponentClass cell = cellFactory(Name);
			cell.owner = table;
			cell.cell = new TableCellPlace { Table = table, Column = this, Row = row };
			return cell;
		}

		public string Title { get { return Text; } }
		public bool Fixed { get; set; }

		public bool Selected
		{
			get { return selected; }
			set { table.SelectColumn(this, value); }
		}

		public override int Width
		{
			get { return width; }
			set
			{
				if (value <= 0)
					throw Refuse(GuiErrorIds.InvalidValue, "A column width must be positive.");
				width = value;
				table.ColumnWidthChanged(this, value);
			}
		}
	}

	/// <summary>A row of a table control (absolute number); its children are its cells.</summary>
	public class GuiTableRowClass : GuiVContainerClass, GuiTableRow
	{
		private readonly GuiTableControlClass table;
		internal readonly List<GuiVComponentClass> cells = new List<GuiVComponentClass>();
		internal readonly int number;
		internal bool selected;

		internal GuiTableRowClass(GuiTableControlClass table, int number) : base("GuiTableRow", "row", "")
		{
			this.table = table;
			this.number = number;
		}

		internal override string Segment { get { return "row[" + number + "]"; } }

		internal override IEnumerable<GuiComponentClass> ChildList()
		{
			foreach (GuiTableColumnClass column in table.columns)
				yield return cells[column.position];
		}

		public int Count { get { return cells.Count; } }

		public object ElementAt(int Index)
		{
			return cells[table.columns[Index].position];
		}

		public bool Selected
		{
			get { return selected; }
			set { table.SelectRow(this, value); }
		}
	}
}
