/*
 * Checks that the .NET domain, given the PB registration file, hands the controls of the
 * Sybase.PowerBuilder.Win and Sybase.DataWindow namespaces their own proxies, and that those
 * proxies describe, verify, record and play back as the host needs. Each test builds its controls,
 * usually shows them through NetHost.Show, asks a new domain for a proxy, and then drives that
 * proxy either directly or through NetHost's Record, RecordStep, Play and Input helpers. Results
 * are compared with step text or with screen points worked out from the DataWindow's unit sizes.
 * Because the class is in the WinForms collection, its tests run one after another with the other
 * form tests.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using MelleVan.Ft;
using MelleVan.Ft.Domain;
using MelleVan.Ft.Domain.Net;
using MelleVan.Ft.Domain.Net.PB;
using MelleVan.Ft.Object.Interfaces;
using MelleVan.Ft.Object.Map;
using MelleVan.Ft.Script;
using MelleVan.Ft.Sys;
using MelleVan.Ft.Sys.Graphical;
using MelleVan.Ft.Vp.Impl;
using Sybase.DataWindow;
using Xunit;
using static Tests.Net.NetHost;
using PbCheckBox = Sybase.PowerBuilder.Win.CheckBox;
using PbRadioButton = Sybase.PowerBuilder.Win.RadioButton;
using Point = System.Drawing.Point;
using Rectangle = System.Drawing.Rectangle;
using Size = System.Drawing.Size;

namespace Tests.NetPB
{
	/// <summary>
	/// Part 007's jobs on the PowerBuilder stand-in's controls, shown in a form, with proxies from the
	/// .NET domain given 007's registration file. DataWindow units: 1 px = 4 units across, 5 down;
	/// header band 100 units (20 px), rows 80 units (16 px), objects 4 units inside their band.
	/// </summary>
	[Collection("WinForms")]
	public class PowerBuilderTests
	{
		/// <summary>
		/// Hides NetHost.Domain, which the using static directive imports, because C# finds a
		/// class's own members before imported ones; every test here therefore loads the PB
		/// registration file, into a new domain on each call.
		/// </summary>
		private static NetTestDomainImplementation Domain()
		{
			NetTestDomainImplementation domain = new NetTestDomainImplementation();
			ProxyRegistrations.RegisterWith(domain, Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "MelleVan.Ft.Domain.Net.PB.proxies.txt"));
			return domain;
		}

		/// <summary>300 x 120 px (6 rows on a page): emp_id at 2-32 px, emp_name (editable) at 35-135 px, dept at 140-190 px, notes beyond the right edge; 20 rows.</summary>
		private static DataWindowControl Employees()
		{
			// At 4 units per pixel across, the notes column starts at 1300 units, which is 325 px,
			// so it lies wholly past the 300 px width and can be reached only by scrolling.
			DataWindowControl dw = new DataWindowControl { Name = "dw_employees", Location = new Point(10, 10), Size = new Size(300, 120) };
			// Each column's pixel span is its units over 4: x 8 and width 120 give 2-32 px, 140
			// and 400 give 35-135 px, and 560 and 200 give 140-190 px.
			dw.AddColumn("emp_id", "ID", 8, 120);
			dw.AddColumn("emp_name", "Name", 140, 400, editable: true);
			dw.AddColumn("dept", "Department", 560, 200);
			dw.AddColumn("notes", "Notes", 1300, 200);
			dw.AddRow(1, "Ann", "Sales", "");
			dw.AddRow(2, "Bob", "R&D", "new");
			dw.AddRow(3, "Cy", "Sales", "");
			// Rows 4-20 bring the total to 20 rows, far more than one page shows (a 20 px header
			// plus six 16 px rows is 116 of 120 px), so the scroll test has rows out of view.
			for (int i = 4; i <= 20; ++i)
				dw.AddRow(i, "N" + i, "D" + i, "");
			return dw;
		}

		/// <summary>
		/// Copies one row into an array so a whole row can be checked with a single Assert.Equal;
		/// the width comes from the table, so empty cells are read too.
		/// </summary>
		private static object[] Cells(TestDataTable table, int row)
		{
			object[] cells = new object[table.GetColumnCount()];
			for (int column = 0; column < cells.Length; ++column)
				cells[column] = table.GetCell(row, column);
			return cells;
		}

		[Fact]
		public void EachPowerBuilderControlGetsTheProxyRegisteredForItsFullClassName()
		{
			NetTestDomainImplementation domain = Domain();
			using (Sybase.PowerBuilder.Win.PbForm form = new Sybase.PowerBuilder.Win.PbForm())
			{
				// The last control is a plain WinForms CheckBox, which has the same short name as
				// the PB CheckBox; because it gets the generic ControlProxy, registrations must
				// match on the full class name.
				object[] controls = { form, new Sybase.PowerBuilder.Win.WinOwnerdrawMainMenu(), new Sybase.PowerBuilder.Win.WinOwnerdrawMenuItem("File"),
					new Sybase.PowerBuilder.Win.RichEditControl(), new Sybase.PowerBuilder.Win.HProgressBar(), new Sybase.PowerBuilder.Win.VProgressBar(),
					new Sybase.PowerBuilder.Win.PictureBox(), new System.Windows.Forms.CheckBox() };
				// GetProxy is called once per control, in array order, so the expected type names
				// below line up with the controls by position.
				ProxyTestObject[] proxies = Array.ConvertAll(controls, domain.GetProxy);

				const string PB = "MelleVan.Ft.Domain.Net.PB.";
				Assert.Equal(new[] { PB + "PbFormProxy", PB + "WinOwnerdrawMainMenuProxy", PB + "WinOwnerdrawMenuItemProxy", PB + "RichEditControlProxy",
					PB + "HProgressBarProxy", PB + "VProgressBarProxy", PB + "PictureBoxProxy", "MelleVan.Ft.Domain.Net.ControlProxy" },
					Array.ConvertAll(proxies, p => p.GetType().FullName));
			}
		}

		[Fact]
		public void APointInAnMdiClientBelowAToolBarGivesTheClientNotItsScrollBar()
		{
			// IsMdiContainer makes the form create the MdiClient that the query below expects
			// exactly one of; the 50 px panel docked at the top pushes the client down.
			using (Sybase.PowerBuilder.Win.PbForm form = new Sybase.PowerBuilder.Win.PbForm { IsMdiContainer = true, Size = new Size(400, 300) })
			{
				form.Controls.Add(new Panel { Dock = DockStyle.Top, Height = 50 });
				form.Show();
				Application.DoEvents();
				MdiClient client = form.Controls.OfType<MdiClient>().Single();
				// The point lies inside the client area, 5 px in from its bottom-right corner and
				// below the top panel; GetChildAtPoint takes screen coordinates, hence
				// PointToScreen.
				Point nearCorner = client.PointToScreen(new Point(client.ClientSize.Width - 5, client.ClientSize.Height - 5));

				// GetObject unwraps the returned proxy so it can be compared by identity with the
				// real MdiClient.
				Assert.Same(client, ((ProxyTestObject)((PbFormProxy)Domain().GetProxy(form)).GetChildAtPoint(nearCorner)).GetObject());
			}
		}

		[Fact]
		public void DataWindowDataComeFromItsTextExport()
		{
			DataWindowControl dw = Employees();
			// CurrentRow counts from 1, so row 2 is Bob, the one row the currentrow table below
			// must hold.
			dw.CurrentRow = 2;
			ProxyTestObject proxy = Domain().GetProxy(dw);

			Assert.IsType<DataWindowControlProxy>(proxy);
			// There are two verification data kinds, alldata and currentrow, and both are read
			// below.
			Assert.Equal(2, proxy.GetTestDataTypes().Count);
			TestDataTable all = (TestDataTable)proxy.GetTestData("alldata");
			Assert.Equal(20, all.GetRowCount());
			Assert.Equal(new object[] { "emp_id", "emp_name", "dept", "notes" }, new[] { all.GetColumnHeader(0), all.GetColumnHeader(1), all.GetColumnHeader(2), all.GetColumnHeader(3) });
			// Index 2 of alldata is the third row, Cy; every cell comes back as a string ("3", not
			// 3).
			Assert.Equal(new object[] { "3", "Cy", "Sales", "" }, Cells(all, 2));
			TestDataTable current = (TestDataTable)proxy.GetTestData("currentrow");
			Assert.Equal(1, current.GetRowCount());
			Assert.Equal(new object[] { "2", "Bob", "R&D", "new" }, Cells(current, 0));
			// The export must not leave a DataWindow.dat behind in the temp folder.
			Assert.False(File.Exists(Path.Combine(Path.GetTempPath(), "DataWindow.dat")));
		}

		[Fact]
		public void ClicksOnCellsAndHeadersAreRecordedByObjectNameAndRow()
		{
			DataWindowControl dw = Employees();
			using (Show(dw))
			{
				ProxyTestObject proxy = Domain().GetProxy(dw);
				// Each click converts control pixels to screen, moves the real cursor there, and
				// records a single click at that same point.
				Func<int, int, string> clickAt = (x, y) =>
				{
					Point at = dw.PointToScreen(new Point(x, y));
					Cursor.Position = at;
					return Click(proxy, at);
				};

				// (10, 57) is inside emp_id (2-32 px) and inside row 3 (header 0-20, row 1 20-36,
				// row 2 36-52, row 3 52-68); unlike the editable emp_name cell below, the step
				// keeps no point.
				Assert.Equal("DataWindowControlProxy.click(atCell(atRow(atIndex(3)), atColumn(atName(\"emp_id\"))))", clickAt(10, 57));
				// (50, 10) falls in the 20 px header band over emp_name's 35-135 px span, so the
				// step names the header text object emp_name_t and no cell.
				Assert.Equal("DataWindowControlProxy.click(atHeader(atName(\"emp_name_t\")))", clickAt(50, 10));
				// (60, 40) is in row 2 of editable emp_name, whose cell rectangle starts at (35,
				// 37), one pixel into the band; the kept offset is 60-35=25 across and 40-37=3
				// down.
				Assert.Equal("DataWindowControlProxy.click(atCell(atRow(atIndex(2)), atColumn(atName(\"emp_name\"))), {X=25,Y=3})", clickAt(60, 40));
				// x 290 is past dept's end at 190 px and short of notes at 325 px, so no object is
				// hit and the step keeps only the point.
				Assert.Equal("DataWindowControlProxy.click({X=290,Y=40})", clickAt(290, 40));
			}
		}

		[Fact]
		public void ARecordedDoubleClickOnAnEditableCellPlaysBackThroughTheTestObjectAtTheRecordedPointInTheCell()
		{
			DataWindowControl dw = Employees();
			using (Show(dw))
			{
				Point at = dw.PointToScreen(new Point(60, 57));
				Cursor.Position = at;
				// Two clicks at one point with no drag make a doubleClick; (60, 57) measured
				// against the row-3 cell at (35, 53) gives the offset {25, 4}.
				MethodSpecification step = RecordStep(Domain().GetProxy(dw), at, at, 2, false);
				Assert.Equal("doubleClick(atCell(atRow(atIndex(3)), atColumn(atName(\"emp_name\"))), {X=25,Y=4})", step.ToString());

				// Play calls DoubleClick by name through a TestObject, and the first input event
				// must land at the cell's screen rectangle plus the recorded offset.
				InputEvent[] input = Play(step);
				Assert.Equal("doubleClick", input[0].Action);
				Assert.Equal(new[] { dw.RectangleToScreen(new Rectangle(35, 53, 100, 14)).Location + new Size(25, 4) }, input[0].Points);
			}
		}

		[Fact]
		public void CellsAndHeadersArePlayedBackAtTheirRectanglesAndARowIsScrolledIntoView()
		{
			DataWindowControl dw = Employees();
			using (Show(dw))
			{
				DataWindowControlProxy proxy = (DataWindowControlProxy)Domain().GetProxy(dw);

				InputEvent[] input = Input(() =>
				{
					// The emp_id_t header is played at the centre of (2, 1, 30, 18), which is the
					// header band inset by one pixel top and bottom; the row-2 emp_name cell is
					// played at the centre of (35, 37, 100, 14).
					proxy.Click(MouseModifiers.Left(), new Header(new Name("emp_id_t")));
					proxy.Click(MouseModifiers.Left(), new Cell(new Column(new Name("emp_name")), new Row(2)));
				});
				Assert.Equal(new[] { Centre(dw.RectangleToScreen(new Rectangle(2, 1, 30, 18))), Centre(dw.RectangleToScreen(new Rectangle(35, 37, 100, 14))) },
					Array.ConvertAll(input, e => e.Points[0]));
				// Both targets are already in view, so no sideways scrolling happens and the
				// position stays 0.
				Assert.Equal("0", dw.Describe("DataWindow.HorizontalScrollPosition"));

				// The host finds the subitem, then has it scrolled into view.
				MethodInfo findSubitem = typeof(DataWindowControlProxy).GetMethod("FindSubitem", BindingFlags.Instance | BindingFlags.NonPublic);
				// FindSubitem is non-public, hence the reflection; it gives the SubitemInfo that
				// the host then passes to ScrollIntoView.
				SubitemInfo row15 = (SubitemInfo)findSubitem.Invoke(proxy, new object[] { new Cell(new Column(new Name("emp_name")), new Row(15)) });
				// Row 15 is out of view with six rows to a page. Scrolling makes it the last row
				// shown, so the page holds rows 10-15 and the cell top is 20 + 5 x 16 + 1 = 101
				// px.
				Rectangle shown = proxy.ScrollIntoView(row15);
				Assert.Equal(new[] { 10, 15 }, new[] { dw.FirstRowOnPage, dw.LastRowOnPage });
				Assert.Equal(new Rectangle(35, 101, 100, 14), shown);

				// Only finding a cell of the off-screen notes column, with no ScrollIntoView,
				// already moves the horizontal position to the column's x of 1300 units; notes
				// then starts at x 0, and its 200 units give 50 px.
				SubitemInfo notes = (SubitemInfo)findSubitem.Invoke(proxy, new object[] { new Cell(new Column(new Name("notes")), new Row(15)) });
				Assert.Equal("1300", dw.Describe("DataWindow.HorizontalScrollPosition"));
				Assert.Equal(new Rectangle(0, 101, 50, 14), proxy.GetSubitemRect(notes));
			}
		}

		[Fact]
		public void CheckBoxStateIsVerifiedSetByClicksAndRecordedAsTheStateReached()
		{
			// The box is 120 x 24 px, so (60, 12) in control coordinates is its centre.
			PbCheckBox box = new PbCheckBox { Text = "Active", Location = new Point(10, 10), Size = new Size(120, 24) };
			using (Show(box))
			{
				ProxyTestObject proxy = Domain().GetProxy(box);
				CheckBoxPB checkBox = Assert.IsType<CheckBoxPB>(proxy);
				Point centre = box.PointToScreen(new Point(60, 12));

				Assert.Equal(State.NOT_SELECTED, ((State)((TestData)proxy.GetTestData("state")).GetData()).GetState());
				// SetClickToStateOperator keeps the click count and screen point of the last
				// request, which the next line reads; from unchecked, reaching Selected takes one
				// click at the centre.
				checkBox.ClickToState(State.Selected());
				Assert.Equal(new object[] { 1, centre }, new object[] { SetClickToStateOperator.GetClickCount(), SetClickToStateOperator.GetPoint() });
				// The box is checked by hand before the second request, and the count read back
				// for that request is 2.
				box.Checked = true;
				checkBox.ClickToState(State.Selected());
				Assert.Equal(2, SetClickToStateOperator.GetClickCount());
				// Indeterminate is refused while ThreeState is off; once ThreeState is on and the
				// box is set indeterminate, GetState reports that state.
				Assert.Throws<UnableToPerformActionException>(() => checkBox.ClickToState(State.Indeterminate()));
				box.ThreeState = true;
				box.CheckState = CheckState.Indeterminate;
				Assert.Equal(State.INDETERMINATE, checkBox.GetState().GetState());

				// The box goes back to two-state and unchecked, because each recorded step's kind
				// depends on whether the state changed between press and release.
				box.ThreeState = false;
				box.Checked = false;
				Point from = box.PointToScreen(new Point(20, 12));
				// A double-click that changes nothing is recorded as a plain doubleClick, with the
				// point in control coordinates.
				Assert.Equal("CheckBoxPB.doubleClick({X=60,Y=12})", Record(proxy, centre, centre, 2, false));
				// The meanwhile action checks the box between press and release, so the drag from
				// (20, 12) is recorded as the state it reached, not as a drag.
				Assert.Equal("CheckBoxPB.dragToState(" + State.Selected() + ")", Record(proxy, from, centre, 1, true, () => box.Checked = true));
				// The box left checked by the previous step is unchecked meanwhile, so a click
				// that changes the state becomes clickToState(NotSelected).
				Assert.Equal("CheckBoxPB.clickToState(" + State.NotSelected() + ")", Record(proxy, centre, centre, 1, false, () => box.Checked = false));
				box.Checked = true;
				// Already checked and left unchanged, the same drag is recorded as a drag with
				// both of its points.
				Assert.Equal("CheckBoxPB.drag({X=20,Y=12}, {X=60,Y=12})", Record(proxy, from, centre, 1, true));
			}
		}

		[Fact]
		public void CheckBoxAndRadioButtonStatesAreSetOnThePowerBuilderControls()
		{
			// No form is shown, so setting the state is tested on controls that were never
			// displayed.
			PbCheckBox box = new PbCheckBox();
			PbCheckBox threeState = new PbCheckBox { ThreeState = true, CheckState = CheckState.Indeterminate };
			PbRadioButton radio = new PbRadioButton();
			NetTestDomainImplementation domain = Domain();

			((CheckBoxPB)domain.GetProxy(box)).SetState(State.Selected());
			((CheckBoxPB)domain.GetProxy(threeState)).Deselect();
			// The radio button is selected as a script would do it: a GuiTestObject over a mapped
			// object that wraps its proxy, calling the member Select by name.
			new GuiTestObject(new SpyMappedTestObject(domain.GetProxy(radio))).InvokeProxy("Select");

			Assert.True(box.Checked);
			// Deselect on the three-state box leaves it Unchecked, not Indeterminate.
			Assert.Equal(CheckState.Unchecked, threeState.CheckState);
			Assert.True(radio.Checked);
		}

		[Fact]
		public void RadioButtonStateAndItsGroupForTheDatapool()
		{
			// Both buttons share the panel as parent, and the group table below is keyed by that
			// parent.
			Panel colours = new Panel { Location = new Point(10, 10), Size = new Size(200, 80) };
			PbRadioButton red = new PbRadioButton { Text = "Red", Location = new Point(5, 5) };
			PbRadioButton blue = new PbRadioButton { Text = "Blue", Location = new Point(5, 40), Checked = true };
			colours.Controls.AddRange(new Control[] { red, blue });
			using (Show(colours))
			{
				NetTestDomainImplementation domain = Domain();
				ProxyTestObject redProxy = domain.GetProxy(red);
				IRadioButtonProxy redRadio = Assert.IsAssignableFrom<IRadioButtonProxy>(redProxy);
				IRadioButtonProxy blueRadio = (IRadioButtonProxy)domain.GetProxy(blue);

				Assert.Equal("RadioButton", redProxy.GetRole());
				Assert.Equal(State.NOT_SELECTED, ((State)((TestData)redProxy.GetTestData("state")).GetData()).GetState());
				Assert.Equal(new[] { false, true }, new[] { redRadio.IsRadioSelected(), blueRadio.IsRadioSelected() });
				// Each GetDataDrivenRecognitionProperties call adds its proxy to the list kept in
				// this table under the button's parent, so after red and then blue the panel's
				// list holds both, in call order.
				Hashtable groups = new Hashtable();
				Property[] redProperties = redRadio.GetDataDrivenRecognitionProperties(groups);
				blueRadio.GetDataDrivenRecognitionProperties(groups);
				Assert.Equal(new object[] { redProxy, domain.GetProxy(blue) }, ((ArrayList)groups[colours]).ToArray());
				// The first recognition property is the button's Text, and Text is also the
				// property named as varying across datapool rows.
				Assert.Equal("Text=Red", redProperties[0].ToString());
				Assert.Equal("Text", redRadio.GetVariableDataDrivenRecognitionProperty(redProperties));
			}
		}
	}
}
