// Stand-in for the host test tool: what the .NET domain found for a subitem of a grid (a cell, a
// row, a column header, a row header): the grid control and the indexes, besides the rectangle.
namespace MelleVan.Ft.Domain.Net
{
	public partial class DataGridSubitemInfo : SubitemInfo
	{
		private object netControl;

		public DataGridSubitemInfo()
		{
		}

		/// <summary>The grid control the subitem belongs to.</summary>
		public object GetNetControl()
		{
			return netControl;
		}

		public void SetNetControl(object netControl)
		{
			this.netControl = netControl;
		}
	}

	public partial class CellSubitemInfo : DataGridSubitemInfo
	{
		private int columnIndex = -1;
		private int rowIndex = -1;

		public CellSubitemInfo()
		{
		}

		public void SetIndices(int columnIndex, int rowIndex)
		{
			this.columnIndex = columnIndex;
			this.rowIndex = rowIndex;
		}

		public int GetColumnIndex() { return columnIndex; }
		public int GetRowIndex() { return rowIndex; }
	}

	public partial class ColumnHeaderSubitemInfo : DataGridSubitemInfo
	{
		private int columnIndex = -1;

		public ColumnHeaderSubitemInfo()
		{
		}

		public void SetColumnIndex(int columnIndex) { this.columnIndex = columnIndex; }
		public int GetColumnIndex() { return columnIndex; }
	}

	public partial class RowHeaderSubitemInfo : DataGridSubitemInfo
	{
		private int rowIndex = -1;

		public RowHeaderSubitemInfo()
		{
		}

		public void SetRowIndex(int rowIndex) { this.rowIndex = rowIndex; }
		public int GetRowIndex() { return rowIndex; }
	}

	public partial class RowSubitemInfo : DataGridSubitemInfo
	{
		private int rowIndex = -1;

		public RowSubitemInfo()
		{
		}

		public void SetRowIndex(int rowIndex) { this.rowIndex = rowIndex; }
		public int GetRowIndex() { return rowIndex; }
	}
}
