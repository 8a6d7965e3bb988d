/*
 * Tests that the DataGridView proxy finds cells and row headers by row index or key values, turns
 * actions into input events at screen points, and records mouse input back into script steps. Each
 * test builds a grid on a shown form and gets its proxy from the domain. It then compares the
 * input events captured around a proxy call, or the recorded step text, with rectangles taken from
 * the grid itself. People supplies the bound data and Grid the shared layout; Show, Domain, Input,
 * Centre, RecordStep, Record, Click and Play come from NetHost through the static using. The
 * "WinForms" collection makes xUnit run these tests one after another, not in parallel.
 */
using System;
using System.Data;
using System.Windows.Forms;
using MelleVan.Ft;
using MelleVan.Ft.Domain.Net;
using MelleVan.Ft.Script;
using MelleVan.Ft.Sys;
using MelleVan.Ft.Sys.Graphical;
using MelleVan.Ft.Vp.Impl;
using Xunit;
using static Tests.Net.NetHost;
using Action = MelleVan.Ft.Script.Action;
using Point = System.Drawing.Point;
using Rectangle = System.Drawing.Rectangle;

namespace Tests.Net
{
	/// <summary>
	/// DataGridView jobs on a shown grid. Mono's grid lacks the visible-column walks the proxy uses
	/// for column headers (see what Mono's WinForms lacks, in README), so these grids show no column headers and the
	/// recorded columns have no header text: those paths don't reach the missing members.
	/// </summary>
	[Collection("WinForms")]
	public class DataGridViewTests
	{
		/// <summary>
		/// Row index i holds ID i+1, so Row("ID", "3") means row index 2. With uniqueId the ID
		/// column is unique, which the tests show makes it the key column (GetKeyColumns is {0});
		/// without it, rows are recorded by index.
		/// </summary>
		private static DataTable People(bool uniqueId = true)
		{
			DataTable table = new DataTable("People");
			table.Columns.Add("ID", typeof(int)).Unique = uniqueId;
			table.Columns.Add("Name");
			table.Columns.Add("City");
			table.Rows.Add(1, "Ann", "Oslo");
			table.Rows.Add(2, "Bob", "Rome");
			table.Rows.Add(3, "Cy", "Lima");
			// Rows 4 to 30 bring the table to 30 rows, enough that row 25 needs scrolling in the
			// hidden-cell test.
			for (int i = 4; i <= 30; ++i)
				table.Rows.Add(i, "N" + i, "C" + i);
			return table;
		}

		/// <summary>A shown grid over People, no column headers, City without header text, and an unbound check-box column (index 3).</summary>
		private static DataGridView Grid(out Form form, DataTable table = null)
		{
			DataGridView grid = new DataGridView { Dock = DockStyle.Fill, DataSource = table ?? People(), ColumnHeadersVisible = false };
			form = Show(grid);
			// Added after binding, the check-box column comes after ID, Name and City, at index 3.
			grid.Columns.Add(new DataGridViewCheckBoxColumn { Name = "Active", HeaderText = "" });
			grid.Columns["City"].HeaderText = "";
			// Lets the form lay out, so the display rectangles the tests read afterwards match
			// what is shown.
			Application.DoEvents();
			return grid;
		}

		private static Rectangle CellOnScreen(DataGridView grid, int column, int row)
		{
			// Column -1 gives the row header's rectangle; cutOverflow true clips to the visible
			// part; screen coordinates match the points of the captured input events.
			return grid.RectangleToScreen(grid.GetCellDisplayRectangle(column, row, true));
		}

		[Fact]
		public void SourceDataComeFromTheBoundTableIncludingHiddenColumns()
		{
			DataTable table = People();
			// This grid keeps its column headers, and City is hidden below, yet the source data
			// still hold all three bound columns.
			DataGridView grid = new DataGridView { Dock = DockStyle.Fill, DataSource = table, SelectionMode = DataGridViewSelectionMode.FullRowSelect };
			using (Show(grid))
			{
				grid.Columns["City"].Visible = false;
				grid.CurrentCell = grid.Rows[2].Cells[0];
				// Setting CurrentCell also selects its row, so the selection is cleared before row
				// 1 is selected, keeping "selected" (ID 2) apart from "current" (ID 3).
				grid.ClearSelection();
				grid.Rows[1].Selected = true;
				DataGridViewProxy proxy = (DataGridViewProxy)Domain().GetProxy(grid);

				Assert.True(proxy.GetTestDataTypes().ContainsKey("sourcecontents"));
				TestDataTable all = (TestDataTable)proxy.GetTestData("sourcecontents");
				Assert.Equal(30, all.GetRowCount());
				Assert.Equal(new object[] { "ID", "Name", "City" }, new[] { all.GetColumnHeader(0), all.GetColumnHeader(1), all.GetColumnHeader(2) });
				Assert.Equal(new object[] { "3", "Cy", "Lima" }, new[] { all.GetCell(2, 0), all.GetCell(2, 1), all.GetCell(2, 2) });
				Assert.Equal(new[] { 0 }, all.GetKeyColumns());
				TestDataTable selected = (TestDataTable)proxy.GetTestData("sourceselectedrow");
				Assert.Equal(new object[] { "2", "Bob", "Rome" }, new[] { selected.GetCell(0, 0), selected.GetCell(0, 1), selected.GetCell(0, 2) });
				TestDataTable current = (TestDataTable)proxy.GetTestData("sourcecurrentrow");
				Assert.Equal(new object[] { "3", "Cy", "Lima" }, new[] { current.GetCell(0, 0), current.GetCell(0, 1), current.GetCell(0, 2) });

				// The same proxy stops offering "sourcecontents" once the source is a
				// BindingSource, so the data source is checked on each call rather than kept.
				grid.DataSource = new BindingSource(table, null);
				Assert.False(proxy.GetTestDataTypes().ContainsKey("sourcecontents"));
			}
		}

		[Fact]
		public void CellsAndHeadersAreFoundByIndexOrKeysAndClickedAtTheirCentre()
		{
			Form form;
			DataGridView grid = Grid(out form);
			using (form)
			{
				DataGridViewProxy proxy = (DataGridViewProxy)Domain().GetProxy(grid);

				// Row("ID", "3") is row 2 and Index(2) is City.
				Assert.Same(grid.Rows[2].Cells[2], proxy.GetSubitem(new Cell(new Row("ID", "3"), new Column(new Index(2)))));
				InputEvent[] input = Input(() =>
				{
					proxy.Click(MouseModifiers.Left(), new Cell(new Row("Name", "Bob"), new Column(new Index(2))));
					proxy.Click(MouseModifiers.Left(), new Cell(new Row(new Index(0)), new Column(new Index(1))));
					proxy.Click(MouseModifiers.Left(), new RowHeader(new Row("ID", "3")));
				});

				// Bob is row 1, Index(0) is row 0, and the row header of ID 3 is column -1 of row
				// 2; each click lands at the centre.
				Assert.Equal(new[] { Centre(CellOnScreen(grid, 2, 1)), Centre(CellOnScreen(grid, 1, 0)), Centre(CellOnScreen(grid, -1, 2)) },
					Array.ConvertAll(input, e => e.Points[0]));
				// A row key with no value, or a column text that no header has, finds nothing; an
				// index past the four columns is an invalid subitem instead.
				Assert.Throws<SubitemNotFoundException>(() => proxy.Click(MouseModifiers.Left(), new Cell(new Row("ID"), new Column(new Index(1)))));
				Assert.Throws<SubitemNotFoundException>(() => proxy.Click(MouseModifiers.Left(), new Cell(new Row(new Index(0)), new Column(new Text("Nope")))));
				Assert.Throws<InvalidSubitemException>(() => proxy.Click(MouseModifiers.Left(), new Cell(new Row(new Index(0)), new Column(new Index(9)))));
			}
		}

		[Fact]
		public void AHiddenCellIsScrolledIntoViewBeforeTheClick()
		{
			Form form;
			DataGridView grid = Grid(out form);
			using (form)
			{
				DataGridViewProxy proxy = (DataGridViewProxy)Domain().GetProxy(grid);

				// Row 25 (ID 26) lies below the shown rows, so the proxy first makes it the
				// current cell, scrolling it into view.
				InputEvent[] input = Input(() => proxy.Click(MouseModifiers.Left(), new Cell(new Row(new Index(25)), new Column(new Index(1)))));

				Assert.Same(grid.Rows[25].Cells[1], grid.CurrentCell);
				// After scrolling the cell may be only partly shown, so the click goes to the
				// centre of its part inside the client area.
				Assert.Equal(Centre(Rectangle.Intersect(CellOnScreen(grid, 1, 25), grid.RectangleToScreen(grid.ClientRectangle))), input[0].Points[0]);
			}
		}

		[Fact]
		public void SetStateClicksACheckBoxCellAsOftenAsItsStateNeeds()
		{
			Form form;
			DataGridView grid = Grid(out form);
			using (form)
			{
				DataGridViewProxy proxy = (DataGridViewProxy)Domain().GetProxy(grid);
				Cell active = new Cell(new Row("ID", "1"), new Column(new Index(3)));
				DataGridViewCheckBoxCell cell = (DataGridViewCheckBoxCell)grid.Rows[0].Cells[3];
				// Only row 0's cell is three-state; the last assertion relies on row 1's cell not
				// being so.
				cell.ThreeState = true;
				Rectangle display = grid.GetCellDisplayRectangle(3, 0, true);
				Rectangle content = cell.ContentBounds;
				// ContentBounds is relative to the cell, so it is shifted by the cell's display
				// rectangle before going to screen coordinates.
				Point box = Centre(grid.RectangleToScreen(new Rectangle(display.X + content.X, display.Y + content.Y, content.Width, content.Height)));

				cell.Value = CheckState.Unchecked;
				InputEvent[] check = Input(() => proxy.SetState(Action.Check(), active));
				// The doubleClick shows the proxy counts two steps from Unchecked to Indeterminate
				// in the Unchecked, Checked, Indeterminate cycle.
				InputEvent[] undetermined = Input(() => proxy.SetState(Action.Undetermined(), active));
				cell.Value = CheckState.Checked;
				// Already Checked, so no input is sent.
				InputEvent[] none = Input(() => proxy.SetState(Action.Check(), active));

				Assert.Equal("click", check[0].Action);
				Assert.Equal(box, check[0].Points[0]);
				Assert.Equal("doubleClick", undetermined[0].Action);
				Assert.Empty(none);
				// Column 1 is no check-box column, so SetState is unsupported there.
				Assert.Throws<UnsupportedActionException>(() => proxy.SetState(Action.Check(), new Cell(new Row(new Index(0)), new Column(new Index(1)))));
				Assert.Throws<UnsupportedActionException>(() => proxy.SetState(Action.Undetermined(), new Cell(new Row(new Index(1)), new Column(new Index(3)))));
			}
		}

		[Fact]
		public void ARecordedRowResizeIsReplayedAsADragOfTheElementsBottomEdge()
		{
			Form form;
			DataGridView grid = Grid(out form);
			using (form)
			{
				DataGridViewProxy proxy = (DataGridViewProxy)Domain().GetProxy(grid);
				Rectangle header = CellOnScreen(grid, -1, 1);
				Rectangle cell = CellOnScreen(grid, 1, 2);

				InputEvent[] input = Input(() =>
				{
					// Position(40) is the new height: the drag runs from Bottom-1 down by 40 minus
					// the height, e.g. a 22-pixel header with Bottom 100 is dragged from y 99 to y
					// 117.
					proxy.Drag(MouseModifiers.Left(), new List(new RowHeader(new Index(1)), Location.GetBottomEdge(), new Position(40)));
					proxy.Drag(MouseModifiers.Left(), new List(new Cell(new Row(new Index(2)), new Column(new Index(1))), Location.GetBottomEdge(), new Position(30)));
				});

				Assert.Equal("drag", input[0].Action);
				int x = header.Left + header.Width / 2;
				Assert.Equal(new[] { new Point(x, header.Bottom - 1), new Point(x, header.Bottom - 1 + 40 - header.Height) }, input[0].Points);
				x = cell.Left + cell.Width / 2;
				Assert.Equal(new[] { new Point(x, cell.Bottom - 1), new Point(x, cell.Bottom - 1 + 30 - cell.Height) }, input[1].Points);
				// A row header has no right edge to resize.
				Assert.Throws<UnsupportedSubitemException>(() => proxy.Drag(MouseModifiers.Left(), new List(new RowHeader(new Index(1)), Location.GetRightEdge(), new Position(40))));
			}
		}

		[Fact]
		public void ADragWithinTheFirstDisplayedColumnOfAScrolledGridIsRecorded()
		{
			DataGridView grid = new DataGridView { Dock = DockStyle.Fill, ColumnHeadersVisible = false };
			grid.Columns.Add("A", "");
			grid.Columns.Add("B", "");
			grid.Columns.Add("C", "");
			// Two 300-pixel columns let column C become the first displayed column.
			grid.Columns[0].Width = grid.Columns[1].Width = 300;
			for (int i = 0; i < 6; ++i)
				grid.Rows.Add("a" + i, "b" + i, "c" + i);
			using (Show(grid))
			{
				grid.FirstDisplayedScrollingColumnIndex = 2;
				Application.DoEvents();
				DataGridViewProxy proxy = (DataGridViewProxy)Domain().GetProxy(grid);
				// The column is recorded by its index 2, not by its position among the shown
				// columns; this unbound grid has no key, so rows go by index.
				Assert.Equal("drag(atCell(atRow(atIndex(1)), atColumn(atIndex(2))), atCell(atRow(atIndex(3)), atColumn(atIndex(2))))",
					RecordStep(proxy, Centre(CellOnScreen(grid, 2, 1)), Centre(CellOnScreen(grid, 2, 3)), 1, true).ToString());
			}
		}

		[Fact]
		public void ClicksOnCellsAndRowHeadersAreRecordedByKeyValuesOrIndex()
		{
			Form form;
			DataGridView grid = Grid(out form);
			using (form)
			{
				DataGridViewProxy proxy = (DataGridViewProxy)Domain().GetProxy(grid);
				// Five pixels inside the cell's top-left corner, so the click lands in that cell.
				Point city = CellOnScreen(grid, 2, 1).Location + new System.Drawing.Size(5, 5);
				Point header = CellOnScreen(grid, -1, 2).Location + new System.Drawing.Size(5, 5);

				Assert.Equal("DataGridViewProxy.click(atCell(atRow(atRow(\"ID\", \"2\")), atColumn(atIndex(2))))", Click(proxy, city));
				// A click count of 2 records doubleClick, and 3 records nClick with the count and
				// button.
				Assert.Equal("DataGridViewProxy.doubleClick(atCell(atRow(atRow(\"ID\", \"2\")), atColumn(atIndex(2))))", Click(proxy, city, 2));
				Assert.Equal("DataGridViewProxy.nClick(3, Left, atCell(atRow(atRow(\"ID\", \"2\")), atColumn(atIndex(2))))", Click(proxy, city, 3));
				Assert.Equal("DataGridViewProxy.click(atRowHeader(atRow(\"ID\", \"3\")))", Click(proxy, header));
			}

			// With ID not unique the same click is recorded by row index.
			DataGridView noKey = Grid(out form, People(uniqueId: false));
			using (form)
			{
				Point city = CellOnScreen(noKey, 2, 1).Location + new System.Drawing.Size(5, 5);
				Assert.Equal("DataGridViewProxy.click(atCell(atRow(atIndex(1)), atColumn(atIndex(2))))", Click(Domain().GetProxy(noKey), city));
			}
		}

		[Fact]
		public void ARecordedCellDoubleClickAndRowHeaderDragPlayBackThroughTheTestObject()
		{
			Form form;
			DataGridView grid = Grid(out form);
			using (form)
			{
				DataGridViewProxy proxy = (DataGridViewProxy)Domain().GetProxy(grid);
				Point city = Centre(CellOnScreen(grid, 2, 1));
				Point header1 = Centre(CellOnScreen(grid, -1, 1));
				Point header3 = Centre(CellOnScreen(grid, -1, 3));

				MethodSpecification doubleClick = RecordStep(proxy, city, city, 2, false);
				// Dragging from row header 1 to row header 3 records the IDs of those rows, 2 and
				// 4.
				MethodSpecification drag = RecordStep(proxy, header1, header3, 1, true);
				Assert.Equal("doubleClick(atCell(atRow(atRow(\"ID\", \"2\")), atColumn(atIndex(2))))", doubleClick.ToString());
				Assert.Equal("drag(atRowHeader(atRow(\"ID\", \"2\")), atRowHeader(atRow(\"ID\", \"4\")))", drag.ToString());

				// Played back, each step yields the same screen points it was recorded from.
				InputEvent[] doubleClicked = Play(doubleClick);
				InputEvent[] dragged = Play(drag);
				Assert.Equal("doubleClick", doubleClicked[0].Action);
				Assert.Equal(new[] { city }, doubleClicked[0].Points);
				Assert.Equal("drag", dragged[0].Action);
				Assert.Equal(new[] { header1, header3 }, dragged[0].Points);
			}
		}

		[Fact]
		public void AClickOnACheckBoxIsRecordedAsTheStateItLeaves()
		{
			Form form;
			DataGridView grid = Grid(out form);
			using (form)
			{
				DataGridViewProxy proxy = (DataGridViewProxy)Domain().GetProxy(grid);
				DataGridViewCell cell = grid.Rows[2].Cells[3];
				Rectangle display = CellOnScreen(grid, 3, 2);
				Rectangle content = cell.ContentBounds;
				Point box = Centre(new Rectangle(display.X + content.X, display.Y + content.Y, content.Width, content.Height));
				// Three pixels from the cell's top-right corner, outside the check box, so this is
				// recorded as a plain click with an offset relative to the cell.
				Point beside = new Point(display.Right - 3, display.Top + 3);

				// The action given to Record changes the cell's value, and the step records the
				// state the click leaves, CHECK for true and UNCHECK for false.
				Assert.Equal("DataGridViewProxy.setState(CHECK, atCell(atRow(atRow(\"ID\", \"3\")), atColumn(atIndex(3))))",
					Record(proxy, box, box, 1, false, () => cell.Value = true));
				Assert.Equal("DataGridViewProxy.setState(UNCHECK, atCell(atRow(atRow(\"ID\", \"3\")), atColumn(atIndex(3))))",
					Record(proxy, box, box, 1, false, () => cell.Value = false));
				Assert.Equal("DataGridViewProxy.click(atCell(atRow(atRow(\"ID\", \"3\")), atColumn(atIndex(3))), {X=" + (display.Width - 3) + ",Y=3})",
					Click(proxy, beside));
			}
		}
	}
}
