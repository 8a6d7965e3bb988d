using System;
using System.Data;
using System.Windows.Forms;
using MelleVan.Ft;
using MelleVan.Ft.Domain;
using MelleVan.Ft.Domain.Net;
using MelleVan.Ft.Script;
using Xunit;
using static Tests.Net.NetHost;
using ColumnHeader = MelleVan.Ft.Script.ColumnHeader;
using Point = System.Drawing.Point;
using Rectangle = System.Drawing.Rectangle;

namespace Tests.Net
{
	/// <summary>
	/// The 003 jobs that Mono's Windows Forms can't complete, run as far as they go. Each test first
	/// shows the Mono member's gap (so it fails once Mono has the member), then where the job stops.
	/// </summary>
	[Collection("WinForms")]
	public class MonoGapTests
	{
		private static DataGridView Grid(out Form form)
		{
			DataTable table = new DataTable();
			table.Columns.Add("ID", typeof(int)).Unique = true;
			table.Columns.Add("City");
			table.Rows.Add(1, "Oslo");
			table.Rows.Add(2, "Rome");
			DataGridView grid = new DataGridView { Dock = DockStyle.Fill, DataSource = table };
			form = Show(grid);
			return grid;
		}

		[Fact]
		public void GridViewDataNeedTheVisibleColumnCount()
		{
			Form form;
			DataGridView grid = Grid(out form);
			using (form)
			{
				ProxyTestObject proxy = Domain().GetProxy(grid);

				Assert.Equal(0, grid.Columns.GetColumnCount(DataGridViewElementStates.Visible));
				Assert.Throws<IndexOutOfRangeException>(() => proxy.GetTestData("viewcontents"));
				Assert.Throws<IndexOutOfRangeException>(() => proxy.GetTestData("viewcurrentrow"));
			}
		}

		[Fact]
		public void ColumnsByHeaderAndTheColumnHeaderBandNeedTheVisibleColumnWalk()
		{
			Form form;
			DataGridView grid = Grid(out form);
			using (form)
			{
				ControlProxy proxy = (ControlProxy)Domain().GetProxy(grid);
				Rectangle city = grid.RectangleToScreen(grid.GetCellDisplayRectangle(1, 0, true));
				Rectangle header = grid.RectangleToScreen(grid.GetCellDisplayRectangle(1, -1, true));

				Assert.Null(grid.Columns.GetFirstColumn(DataGridViewElementStates.Visible));
				Assert.Throws<NullReferenceException>(() => Click(proxy, new Point(city.X + 5, city.Y + 5)));
				Assert.Throws<NullReferenceException>(() => Click(proxy, new Point(header.X + 5, header.Y + 5)));
				Assert.Throws<InvalidSubitemException>(() => proxy.Click(new Cell(new Row(new Index(0)), new Column(new Index(1)))));
				Assert.Throws<NullReferenceException>(() => proxy.Click(new ColumnHeader(new Text("City"))));
			}
		}

		[Fact]
		public void HeaderResizesNeedHeaderCellsThatFollowTheSize()
		{
			Form form;
			DataGridView grid = Grid(out form);
			using (form)
			{
				Rectangle header = grid.RectangleToScreen(grid.GetCellDisplayRectangle(-1, 0, true));
				Point edge = new Point(header.X + 5, header.Bottom - 2);

				string step = Record(Domain().GetProxy(grid), edge, new Point(edge.X, edge.Y + 15), 1, true, () => grid.Rows[0].Height += 17);

				Assert.Equal(header.Height, grid.Rows[0].HeaderCell.Size.Height);
				Assert.Equal("DataGridViewProxy.drag(atRowHeader(atRow(\"ID\", \"1\")), atRowHeader(atRow(\"ID\", \"1\")))", step);
			}
		}

		[Fact]
		public void StripClicksNeedTheItemsAccessibleBounds()
		{
			ToolStrip tools = new ToolStrip();
			ToolStripButton add = new ToolStripButton("New");
			tools.Items.Add(add);
			MenuStrip menu = new MenuStrip();
			ToolStripMenuItem file = new ToolStripMenuItem("File");
			file.DropDownItems.Add("Save");
			menu.Items.Add(file);
			using (Show(tools, menu))
			{
				NetTestDomainImplementation domain = Domain();

				Assert.Equal(add.Bounds, add.AccessibilityObject.Bounds);
				Assert.Throws<NullReferenceException>(() => file.AccessibilityObject.Bounds);
				Exception toolClick = Assert.Throws<NotImplementedException>(() => ((ControlProxy)domain.GetProxy(tools)).Click(new MelleVan.Ft.Script.Button(new Text("New"))));
				Assert.Contains("accLocation", toolClick.StackTrace);
				Exception menuClick = Assert.Throws<NullReferenceException>(() => ((ControlProxy)domain.GetProxy(menu)).Click(new List(new Text("File"), new Text("Save"))));
				Assert.Contains("AccessibleObject.get_Bounds", menuClick.StackTrace);
			}
		}
	}
}
