// Stand-in for the PowerBuilder .NET runtime: a DataWindow control that holds its columns and rows
// in memory. Written from the calls of part 007, which reaches it by reflection on member names
// (GetProperty(name).GetValue, GetMethod(name[, Type[]]).Invoke); each such method has one overload.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace Sybase.DataWindow
{
	/// <summary>
	/// A DataWindow control. Build it in code: AddColumn for each column (name, header text, x, width,
	/// in DataWindow units), then AddRow for each row of values. Rows and columns are numbered from 1.
	/// Layout, in units (see <see cref="Utility"/> for units and pixels): the header band runs from the top
	/// down to HeaderHeight and holds each column's header text, an object named "&lt;column&gt;_t"; below it
	/// each row on the page has a detail band DetailHeight high, starting with FirstRowOnPage. Every
	/// object is moved left by DataWindow.HorizontalScrollPosition.
	/// </summary>
	public class DataWindowControl : Control
	{
		private const int Inset = 4;
		private readonly List<GraphicObjectColumn> columns = new List<GraphicObjectColumn>();
		private readonly List<GraphicObjectText> headers = new List<GraphicObjectText>();
		private readonly List<object[]> rows = new List<object[]>();
		private int firstRow = 1;
		private int currentRow;
		private int horizontalScrollPosition;

		public DataWindowStyle Style { get; set; }
		/// <summary>Height of the header band, in units.</summary>
		public int HeaderHeight { get; set; }
		/// <summary>Height of one row's detail band, in units.</summary>
		public int DetailHeight { get; set; }

		public DataWindowControl()
		{
			Style = DataWindowStyle.Tabular;
			HeaderHeight = 100;
			DetailHeight = 80;
			SetStyle(ControlStyles.ResizeRedraw, true);
		}

		/// <summary>
		/// Adds a column and its header text "&lt;name&gt;_t". Both sit Inset units inside their band;
		/// x and width are in units. An editable column's object is a GraphicObjectEditableColumn.
		/// </summary>
		public GraphicObjectColumn AddColumn(string name, string headerText, int x, int width, bool editable = false)
		{
			if (rows.Count > 0)
				throw new InvalidOperationException("Columns must be added before rows");
			if (Find(name) != null || Find(name + "_t") != null)
				throw new ArgumentException("An object named " + name + " exists already", "name");
			int number = columns.Count + 1;
			GraphicObjectColumn column = editable
				? new GraphicObjectEditableColumn(name, number, x, Inset, width, DetailHeight - 2 * Inset)
				: new GraphicObjectColumn(name, number, x, Inset, width, DetailHeight - 2 * Inset);
			columns.Add(column);
			headers.Add(new GraphicObjectText(name + "_t", headerText, x, Inset, width, HeaderHeight - 2 * Inset));
			Invalidate();
			return column;
		}

		/// <summary>
		/// Adds a row with one value per column; returns its number. The first row becomes the current row.
		/// </summary>
		public int AddRow(params object[] values)
		{
			if (values == null || values.Length != columns.Count)
				throw new ArgumentException("A row needs one value per column (" + columns.Count + ")", "values");
			rows.Add((object[])values.Clone());
			if (currentRow == 0)
				currentRow = 1;
			Invalidate();
			return rows.Count;
		}

		public int RowCount
		{
			get { return rows.Count; }
		}

		/// <summary>The current row, from 1; 0 when there are no rows.</summary>
		public int CurrentRow
		{
			get { return currentRow; }
			set
			{
				if (value < (rows.Count == 0 ? 0 : 1) || value > rows.Count)
					throw new ArgumentOutOfRangeException("value", value, "No such row");
				currentRow = value;
			}
		}

		/// <summary>First row shown; 0 when there are no rows.</summary>
		public int FirstRowOnPage
		{
			get { return rows.Count == 0 ? 0 : firstRow; }
		}

		/// <summary>Last row shown whole (at least the first row on the page); 0 when there are no rows.</summary>
		public int LastRowOnPage
		{
			get { return rows.Count == 0 ? 0 : Math.Min(rows.Count, firstRow + RowsPerPage - 1); }
		}

		private int RowsPerPage
		{
			get
			{
				int height = Utility.PixelsToUnits(ClientSize.Height, Axis.Y) - HeaderHeight;
				return Math.Max(1, height / DetailHeight);
			}
		}

		/// <summary>
		/// Scrolls so that the row is on the page and makes it current. A row number beyond the ends
		/// goes to the first or last row. Returns 1, or -1 when there are no rows.
		/// </summary>
		public int ScrollToRow(int row)
		{
			if (rows.Count == 0)
				return -1;
			row = Math.Max(1, Math.Min(rows.Count, row));
			if (row < firstRow)
				firstRow = row;
			else if (row > LastRowOnPage)
				firstRow = row - RowsPerPage + 1;
			currentRow = row;
			Invalidate();
			return 1;
		}

		/// <summary>
		/// What lies under the mouse pointer (<see cref="ObjectAt"/> of the pointer's position).
		/// </summary>
		public ObjectAtPointer ObjectUnderMouse
		{
			get { return ObjectAt(PointToClient(Control.MousePosition)); }
		}

		/// <summary>
		/// What lies under a point in client pixels: outside the client area the Background band; in the
		/// header band the header text there; below it the detail band of the row there (row 0 below
		/// the last row) and the column there. Gob is Empty where the point is on no object.
		/// </summary>
		public ObjectAtPointer ObjectAt(Point client)
		{
			if (!ClientRectangle.Contains(client))
				return new ObjectAtPointer(BandType.Background, 0, new GraphicObject());
			int x = Utility.PixelsToUnits(client.X, Axis.X) + horizontalScrollPosition;
			int y = Utility.PixelsToUnits(client.Y, Axis.Y);
			if (y < HeaderHeight)
				return new ObjectAtPointer(BandType.Header, 0, Hit(headers, x, y));
			int row = firstRow + (y - HeaderHeight) / DetailHeight;
			if (row > rows.Count)
				return new ObjectAtPointer(BandType.Detail, 0, new GraphicObject());
			return new ObjectAtPointer(BandType.Detail, row, Hit(columns, x, (y - HeaderHeight) % DetailHeight));
		}

		private static GraphicObject Hit<T>(List<T> objects, int x, int y) where T : GraphicObject
		{
			foreach (T gob in objects)
			{
				if (gob.Contains(x, y))
					return gob;
			}
			return new GraphicObject();
		}

		/// <summary>
		/// The column or header text of that name (any case), or null.
		/// </summary>
		public GraphicObject Get_dwObject(string name)
		{
			return Find(name);
		}

		/// <summary>
		/// The column of that number (from 1), or null.
		/// </summary>
		public GraphicObjectColumn GetColumnObjectByNumber(short columnNumber)
		{
			return columnNumber >= 1 && columnNumber <= columns.Count ? columns[columnNumber - 1] : null;
		}

		/// <summary>
		/// The control's own text (its Text, a title such as part 007 takes for the control's name); "" when
		/// it has none.
		/// </summary>
		public string GetText()
		{
			return Text ?? "";
		}

		/// <summary>
		/// Writes the rows to the file. Only FileSaveAsType.Text is written: one line per row, values
		/// separated by tabs, preceded by a line of the column names when includeColumnHeaders is set.
		/// The type is taken as any enum whose number is a FileSaveAsType value (callers pass their own
		/// copy of the enum by reflection). Returns 1, or -1 for another type.
		/// </summary>
		public int SaveAs(string fileName, Enum saveAsType, bool includeColumnHeaders)
		{
			if (saveAsType == null || Convert.ToInt32(saveAsType) != (int)FileSaveAsType.Text)
				return -1;
			StringBuilder text = new StringBuilder();
			if (includeColumnHeaders)
				text.Append(string.Join("\t", columns.ConvertAll(c => c.Name))).Append(Environment.NewLine);
			foreach (object[] row in rows)
				text.Append(string.Join("\t", Array.ConvertAll(row, Format))).Append(Environment.NewLine);
			File.WriteAllText(fileName, text.ToString());
			return 1;
		}

		/// <summary>
		/// Answers attribute queries "&lt;object&gt;.&lt;attribute&gt;" (any case; several separated by
		/// blanks give one answer per line). Objects are the columns (name, type "column", id, band, x, y,
		/// width, height), the header texts (the same, type "text", and text) and "DataWindow" (detail.height,
		/// header.height, HorizontalScrollPosition, processing = the style's number, Attributes = these
		/// names separated by tabs). Positions and sizes are in units. An unknown query gives "!".
		/// </summary>
		public string Describe(string syntax)
		{
			string[] queries = syntax.Split(new char[] { ' ', '\t', '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
			return string.Join("\n", Array.ConvertAll(queries, DescribeOne));
		}

		private static readonly string[] DataWindowAttributes = { "detail.height", "header.height", "HorizontalScrollPosition", "processing", "Attributes" };

		private string DescribeOne(string query)
		{
			string owner, attribute;
			if (!Split(query, out owner, out attribute))
				return "!";
			if (owner == "datawindow")
			{
				switch (attribute)
				{
					case "detail.height": return DetailHeight.ToString(CultureInfo.InvariantCulture);
					case "header.height": return HeaderHeight.ToString(CultureInfo.InvariantCulture);
					case "horizontalscrollposition": return horizontalScrollPosition.ToString(CultureInfo.InvariantCulture);
					case "processing": return ((int)Style).ToString(CultureInfo.InvariantCulture);
					case "attributes": return string.Join("\t", DataWindowAttributes);
					default: return "!";
				}
			}
			GraphicObject gob = Find(owner);
			string value = gob == null ? null : gob.Describe(attribute);
			return value ?? "!";
		}

		private static readonly Regex Assignment = new Regex(@"([\w.]+)\s*=\s*(""[^""]*""|'[^']*'|\S+)");

		/// <summary>
		/// Sets attributes: "&lt;object&gt;.&lt;attribute&gt; = value", several separated by blanks;
		/// values may be quoted. DataWindow.HorizontalScrollPosition (not below 0), DataWindow.detail.height
		/// and DataWindow.header.height; x, y, width, height of a column or header text, and text of a header
		/// text. Returns "" when all are set, else an error text (the assignments before it stay set).
		/// </summary>
		public string Modify(string syntax)
		{
			MatchCollection assignments = Assignment.Matches(syntax);
			if (assignments.Count == 0)
				return "No assignment in: " + syntax;
			foreach (Match assignment in assignments)
			{
				string target = assignment.Groups[1].Value;
				string value = assignment.Groups[2].Value.Trim('"', '\'');
				if (!ModifyOne(target, value))
				{
					Invalidate();
					return "Cannot set " + target + " to " + value;
				}
			}
			Invalidate();
			return "";
		}

		private bool ModifyOne(string target, string value)
		{
			string owner, attribute;
			if (!Split(target, out owner, out attribute))
				return false;
			if (owner != "datawindow")
			{
				GraphicObject gob = Find(owner);
				return gob != null && gob.Modify(attribute, value);
			}
			int number;
			if (!int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out number))
				return false;
			switch (attribute)
			{
				case "horizontalscrollposition": horizontalScrollPosition = Math.Max(0, number); return true;
				case "detail.height": if (number <= 0) return false; DetailHeight = number; return true;
				case "header.height": if (number < 0) return false; HeaderHeight = number; return true;
				default: return false;
			}
		}

		private static bool Split(string query, out string owner, out string attribute)
		{
			int dot = query.IndexOf('.');
			owner = dot > 0 ? query.Substring(0, dot).ToLowerInvariant() : null;
			attribute = dot > 0 ? query.Substring(dot + 1).ToLowerInvariant() : null;
			return dot > 0 && dot < query.Length - 1;
		}

		private GraphicObject Find(string name)
		{
			foreach (GraphicObjectColumn column in columns)
			{
				if (string.Equals(column.Name, name, StringComparison.OrdinalIgnoreCase))
					return column;
			}
			foreach (GraphicObjectText header in headers)
			{
				if (string.Equals(header.Name, name, StringComparison.OrdinalIgnoreCase))
					return header;
			}
			return null;
		}

		private static string Format(object value)
		{
			return Convert.ToString(value, CultureInfo.InvariantCulture) ?? "";
		}

		/// <summary>
		/// Draws the header texts and the rows on the page where the layout puts them.
		/// </summary>
		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			foreach (GraphicObjectText header in headers)
				Draw(e.Graphics, header.Text, header, 0);
			for (int row = FirstRowOnPage; row >= 1 && row <= rows.Count; row++)
			{
				int top = HeaderHeight + (row - firstRow) * DetailHeight;
				if (Utility.UnitsToPixels(top, Axis.Y) > ClientSize.Height)
					break;
				foreach (GraphicObjectColumn column in columns)
					Draw(e.Graphics, Format(rows[row - 1][column.ColumnNumber - 1]), column, top);
			}
		}

		private void Draw(Graphics graphics, string text, GraphicObject gob, int bandTop)
		{
			Rectangle rect = new Rectangle(
				Utility.UnitsToPixels(gob.X.Value - horizontalScrollPosition, Axis.X),
				Utility.UnitsToPixels(bandTop + gob.Y.Value, Axis.Y),
				Utility.UnitsToPixels(gob.Width.Value, Axis.X),
				Utility.UnitsToPixels(gob.Height.Value, Axis.Y));
			if (Style == DataWindowStyle.Grid)
				graphics.DrawRectangle(SystemPens.ControlDark, rect);
			TextRenderer.DrawText(graphics, text, Font, rect, ForeColor, TextFormatFlags.Left | TextFormatFlags.VerticalCenter);
		}
	}
}
