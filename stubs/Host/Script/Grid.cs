// Stand-in for the host test tool: script values that name the parts of a grid or table
// (rows, columns, cells, headers).
using System;

namespace MelleVan.Ft.Script
{
	/// <summary>A row, by index, by key/value pairs (column, value, column, value ...) or by a subitem.</summary>
	public partial class Row : Subitem
	{
		private readonly Subitem subitem;
		private readonly object[] keyValuePairs;

		public Row(int index)
		{
			subitem = new Index(index);
		}

		public Row(Subitem subitem)
		{
			this.subitem = subitem;
		}

		public Row(params object[] keyValuePairs)
		{
			this.keyValuePairs = keyValuePairs;
		}

		public bool IsIndex()
		{
			return subitem is Index;
		}

		public bool IsSubitem()
		{
			return subitem != null && !(subitem is Index);
		}

		public bool IsKeyValuePairs()
		{
			return keyValuePairs != null;
		}

		public Index GetIndex()
		{
			return subitem as Index;
		}

		public Subitem GetSubitem()
		{
			return subitem;
		}

		public object[] GetKeyValuePairs()
		{
			return keyValuePairs;
		}

		public override string ToString()
		{
			if (keyValuePairs != null)
				return "atRow(" + string.Join(", ", Array.ConvertAll(keyValuePairs, k => "\"" + k + "\"")) + ")";
			return "atRow(" + subitem + ")";
		}
	}

	/// <summary>A column, by header text, by index, or by a subitem (a name, a text ...).</summary>
	public partial class Column : Subitem
	{
		private readonly Subitem subitem;
		private readonly string header;

		public Column(int index)
		{
			subitem = new Index(index);
		}

		public Column(string header)
		{
			this.header = header;
		}

		public Column(Subitem subitem)
		{
			this.subitem = subitem;
		}

		public bool IsHeader()
		{
			return header != null;
		}

		public bool IsIndex()
		{
			return subitem is Index;
		}

		public bool IsSubitem()
		{
			return subitem != null && !(subitem is Index);
		}

		public string GetHeader()
		{
			return header;
		}

		public Index GetIndex()
		{
			return subitem as Index;
		}

		public Name GetName()
		{
			return subitem as Name;
		}

		public Subitem GetSubitem()
		{
			return subitem;
		}

		public override string ToString()
		{
			return header != null ? "atColumn(\"" + header + "\")" : "atColumn(" + subitem + ")";
		}
	}

	/// <summary>The cell where a row and a column meet.</summary>
	public partial class Cell : Subitem
	{
		private readonly Row row;
		private readonly Column column;

		public Cell(Row row, Column column)
		{
			this.row = row;
			this.column = column;
		}

		public Cell(Column column, Row row) : this(row, column)
		{
		}

		public Row GetRow()
		{
			return row;
		}

		public Column GetColumn()
		{
			return column;
		}

		public override string ToString()
		{
			return "atCell(" + row + ", " + column + ")";
		}
	}

	/// <summary>A header, named by a subitem.</summary>
	public partial class Header : Subitem
	{
		private readonly Subitem header;

		public Header(Subitem header)
		{
			this.header = header;
		}

		public Subitem GetHeader()
		{
			return header;
		}

		/// <summary>The subitem that names the header (the same as GetHeader()).</summary>
		public Subitem GetValue()
		{
			return header;
		}

		public override string ToString()
		{
			return "atHeader(" + header + ")";
		}
	}

	public partial class ColumnHeader : Header
	{
		public ColumnHeader(Subitem header) : base(header)
		{
		}

		public override string ToString()
		{
			return "atColumnHeader(" + GetHeader() + ")";
		}
	}

	public partial class RowHeader : Header
	{
		public RowHeader(Subitem header) : base(header)
		{
		}

		public override string ToString()
		{
			return "atRowHeader(" + GetHeader() + ")";
		}
	}

	/// <summary>The header cell where the column headers and the row headers meet.</summary>
	public partial class TopLeftHeader : Header
	{
		public TopLeftHeader(Subitem header) : base(header)
		{
		}

		public override string ToString()
		{
			return "atTopLeftHeader()";
		}
	}
}
