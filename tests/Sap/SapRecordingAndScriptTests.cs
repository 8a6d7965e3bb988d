/*
 * Drives a SAP GUI session model through the SAP test domain in three ways. In recording tests,
 * changes made straight to the model after StartRecording come back from Recorded as script steps.
 * In script-call tests, SAP test objects built over the domain's proxies with SpyMappedTestObject
 * act on the model. In mouse tests, a found proxy's actions land in the Screen input log. The
 * constructor builds one window whose user area holds a label and a text field both named USER, a
 * check box, a three-row table control and tree, calendar and text edit shells. It registers the
 * domain, the proxies and the recorder service, and only then hands the application to SAPUtils.
 * Dispose undoes the process-wide parts, and the xUnit collection keeps these tests from running
 * in parallel with others of that collection.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Threading;
using Interop.SAPScripting;
using MelleVan.Ft.Domain;
using MelleVan.Ft.Domain.SAP;
using MelleVan.Ft.Object;
using MelleVan.Ft.Object.Interfaces.SAP;
using MelleVan.Ft.Object.Map;
using MelleVan.Ft.Script;
using MelleVan.Ft.Sys;
using MelleVan.Ft.Sys.Graphical;
using Xunit;
using Point = System.Drawing.Point;

namespace Tests.Sap
{
	/// <summary>
	/// Recording (session changes to script steps), the SAP test objects' calls on the proxies the
	/// domain gives, and mouse playback, on a SAP GUI stand-in session: a screen with a label and a
	/// field, a check box, a table control and a shell of each kind.
	/// </summary>
	[Collection("SAP")]
	public class SapRecordingAndScriptTests : IDisposable
	{
		/// <summary>
		/// The running context the domain joins; Recorded looks up in it the domain the recorder
		/// reports as having pending events.
		/// </summary>
		private readonly TestContext context;
		private readonly SAPTestDomainImplementation domain = new SAPTestDomainImplementation();
		/// <summary>
		/// Published under the IActionRecorderEventService name for the test's lifetime; it is
		/// asked only which domain has pending events, while the steps themselves are read from
		/// that domain's proxy.
		/// </summary>
		private readonly BaseActionRecorderEventService recorder = new BaseActionRecorderEventService();
		private readonly GuiApplicationClass app = new GuiApplicationClass();
		/// <summary>
		/// The session and the components below are kept so tests can change them directly, as a
		/// user would, and read back what a script call did.
		/// </summary>
		private readonly GuiSessionClass session;
		private readonly GuiUserAreaClass usr;
		private readonly GuiTextFieldClass user;
		private readonly GuiCheckBoxClass keep;
		private readonly GuiTableControlClass table;
		private readonly GuiTreeClass tree;
		private readonly GuiCalendarClass calendar;
		private readonly GuiTexteditClass editor;

		public SapRecordingAndScriptTests()
		{
			// Any context left over is dropped before the running one is fetched, and Dispose
			// drops it again.
			TestContext.Delete();
			context = TestContext.GetRunningTestContext();
			context.AddDomainImplementation(domain);
			// Proxy classes for the model's components are read from SAPProxies.txt beside the
			// test binaries and registered before the first Proxy or Find call.
			ProxyRegistrations.RegisterWith(domain, Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SAPProxies.txt"));
			ServiceBroker.GetServiceBroker().ProvideService(typeof(IActionRecorderEventService).FullName, recorder);
			// Clears repeatedly until GetMethodSpec returns null, so no method spec queued earlier
			// is still pending.
			while (SAPGuiMethodSpecProvider.GetMethodSpecProvider().GetMethodSpec() != null)
				SAPGuiMethodSpecProvider.GetMethodSpecProvider().ClearMethodSpec();
			// Starts the mouse input log empty; the mouse test clears it again after its Find so
			// that only its own actions are listed.
			Screen.ClearInputLog();

			session = app.AddConnection("DEV", "DEV 00").AddSession();
			usr = session.MainWindow.UserArea;
			usr.Add(new GuiLabelClass("USER", "User"));
			// The label and this field share the name USER, which is why FindAllByName finds two;
			// the field's 120x20 size is behind the mouse test's screen points.
			user = usr.Add(new GuiTextFieldClass("USER", "sap*")).At(100, 20, 120, 20);
			// Starts selected, so unselecting it records SetSelected(False) and the data-driven
			// command reads State.Selected.
			keep = usr.Add(new GuiCheckBoxClass("KEEP", "Keep", true));
			table = usr.Add(new GuiTableControlClass("ITEMS", 2));
			table.AddColumn("MATNR", "Material");
			table.AddColumn("QTY", "Quantity");
			table.AddRow("M-1", "3");
			table.AddRow("M-2", "5");
			table.AddRow("M-3", "1");
			// Column C1, node K1 titled Fruit with child K2 titled Apple holding a check box item
			// in C1, and K3 with no text, which steps can only name by key.
			tree = Shell(new GuiTreeClass(), "TREE");
			tree.AddColumn("C1", "Done");
			tree.AddNode(null, "K1", "Fruit", true);
			tree.AddNode("K1", "K2", "Apple").SetItem("C1", "", GuiTreeClass.ItemCheckBox, false);
			tree.AddNode(null, "K3", "");
			calendar = Shell(new GuiCalendarClass(), "CAL");
			editor = Shell(new GuiTexteditClass(), "EDIT").AddTextPart("one\ntwo", false);
			// Set last, once the whole model exists; Dispose sets it back to null.
			SAPUtils.Instance.SetScriptingEngine(app);
		}

		public void Dispose()
		{
			ServiceBroker.GetServiceBroker().RevokeService(typeof(IActionRecorderEventService).FullName);
			SAPUtils.Instance.SetScriptingEngine(null);
			TestContext.Delete();
		}

		/// <summary>
		/// Nests the shell in a custom control of the given name and a container shell, then
		/// returns the shell with its own type so callers can keep configuring it.
		/// </summary>
		private T Shell<T>(T shell, string name) where T : GuiShellBase
		{
			return usr.Add(new GuiCustomControlClass(name)).Add(new GuiContainerShellClass()).Add(shell);
		}

		private ProxyTestObject Proxy(object component)
		{
			return domain.GetProxy(component);
		}

		private SAPDomainProxy DomainProxy()
		{
			return (SAPDomainProxy)domain.GetDomainProxy();
		}

		/// <summary>
		/// Polls every 10 ms at most 500 times, about five seconds, then asserts once more, so a
		/// condition that never becomes true fails the test instead of hanging it.
		/// </summary>
		private static void WaitUntil(Func<bool> condition)
		{
			for (int i = 0; i < 500 && !condition(); i++)
				Thread.Sleep(10);
			Assert.True(condition());
		}

		/// <summary>The recorder starts: the session records once the domain has hooked it.</summary>
		private void StartRecording()
		{
			// The test waits for the session's Record flag rather than assuming the call has
			// already set it.
			DomainProxy().PrepareDomainsForRecording();
			WaitUntil(() => session.Record);
		}

		/// <summary>
		/// The steps of the domain the recorder was told has events, as the host collects them; each
		/// step names a method of the test object its proxy names or, for the host's test-object
		/// bases (not here), of its proxy (so it plays back).
		/// </summary>
		private string Recorded()
		{
			// The recorder names the domain; that domain's proxy then gives the events as one
			// MethodSpecification whose arguments are the steps.
			SAPDomainProxy pending = (SAPDomainProxy)context.FindDomainImplementation(recorder.GetPendingEventsDomain()).GetDomainProxy();
			MethodSpecification steps = pending.GetProxyEvents();
			foreach (MethodSpecification step in steps.GetArgs())
			{
				// The test-object class is looked up by the name the step's proxy reports, in the
				// namespace of SAPGuiCtrlTreeTestObject; when no class has that name,
				// typeof(object) is used, so only the proxy's own methods can match.
				Type testObject = typeof(SAPGuiCtrlTreeTestObject).Assembly.GetType(typeof(SAPGuiCtrlTreeTestObject).Namespace + "." + ((ProxyTestObject)step.GetTarget()).GetTestObjectClassName()) ?? typeof(object);
				// A step passes only if a method of that name and argument count exists on the
				// test object or the proxy, so every recorded step can be played back by name.
				Assert.Contains(testObject.GetMethods().Concat(step.GetTarget().GetType().GetMethods()), m => m.Name == step.GetName() && m.GetParameters().Length == step.GetArgs().Length);
			}
			return steps.ToString();
		}

		// ----- recording ---------------------------------------------------------------------

		[Fact]
		public void RecordingTurnsScreenChangesIntoSteps()
		{
			StartRecording();
			user.Text = "hello";
			keep.Selected = false;
			// Virtual key 0 is recorded through the VKEY_ENTER constant rather than as a number.
			session.MainWindow.SendVKey(0);
			// Rows are recorded by absolute index and columns by header text, for selection and
			// width changes alike.
			table.GetAbsoluteRowModel(2).Selected = true;
			((GuiTableColumn)table.Columns.ElementAt(1)).Selected = true;
			((GuiTableColumn)table.Columns.ElementAt(0)).Width = 12;
			// Both the table's and the user area's scroll bars record SetVerticalScrollBar with
			// the new position; the user area's bar is given a range first.
			table.VerticalScrollbar.Position = 1;
			usr.VerticalScrollbar.SetRange(0, 10, 5);
			usr.VerticalScrollbar.Position = 3;

			Assert.Equal("SetText(\"hello\"); SetSelected(False); SendVKey(SAPTopLevelTestObject.VKEY_ENTER); "
				+ "SelectRow(atRow(atIndex(2))); SelectColumn(atColumnHeader(atText(\"Quantity\"))); SetColumnWidth(atColumnHeader(atText(\"Material\")), 12); "
				+ "SetVerticalScrollBar(atPosition(1)); SetVerticalScrollBar(atPosition(3))", Recorded());
			Assert.Equal("SAP", recorder.GetPendingEventsDomain());
		}

		[Fact]
		public void RecordingTurnsShellChangesIntoSteps()
		{
			StartRecording();
			editor.Text = "three\r";
			calendar.SelectionInterval = "20240301,20240310";
			calendar.FocusDate = "20240305";
			tree.ExpandNode("K1");
			tree.ChangeCheckbox("K2", "C1", true);
			tree.SelectNode("K3");

			// A text edit without its trailing \r; dates from yyyyMMdd; tree nodes by their title
			// path, or by key where the node has no text.
			Assert.Equal("SetText(\"three\"); SetSelectionInterval(3/1/2024, 3/10/2024); SetFocusDate(3/5/2024); "
				+ "ExpandNode(atList(atText(\"Fruit\"))); ChangeCheckbox(atList(atText(\"Fruit\"), atText(\"Apple\")), \"C1\", True); "
				+ "SelectNodeByKey(\"K3\")", Recorded());
		}

		[Fact]
		public void DataDrivenCommandsTakeTheControlsValues()
		{
			// No recording here: each proxy builds its data-driven command from the control's
			// current value, so the values are set first.
			calendar.FocusDate = "20240305";
			tree.SelectedNode = "K2";

			// The check box keeps its initial selected state, the text edit's value goes through
			// SetProperty("Text"), and the calendar's focus date stays in raw yyyyMMdd form.
			Assert.Equal("SetSelected(dpRef(State.Selected))", Proxy(keep).GetDataDrivableCommand().ToString());
			Assert.Equal("SetProperty(\"Text\", dpRef(\"one\ntwo\"))", Proxy(editor).GetDataDrivableCommand().ToString());
			Assert.Equal("SetDate(dpRef(\"20240305\"))", Proxy(calendar).GetDataDrivableCommand().ToString());
			// K2 is named by its title path Fruit->Apple; after switching to K3, which has no
			// text, the command uses its key.
			Assert.Equal("DoubleClickNode(AtPath(dpRef(\"Fruit->Apple\")))", Proxy(tree).GetDataDrivableCommand().ToString());
			tree.SelectedNode = "K3";
			MethodSpecification byKey = Proxy(tree).GetDataDrivableCommand();
			Assert.Equal("DoubleClickNodeByKey(dpRef(\"K3\"))", byKey.ToString());
			// A selected item that is no text or link: the node double click, without the column.
			GuiTreeClass columnTree = Shell(new GuiTreeClass(2, 2), "CTREE");
			columnTree.AddColumn("C1", "Done");
			columnTree.AddNode(null, "K2", "Apple").SetItem("C1", "", GuiTreeClass.ItemCheckBox);
			columnTree.AddNode(null, "K3", "").SetItem("C1", "", GuiTreeClass.ItemCheckBox);
			// K2 has a title and K3 none, so the first gives a path and the second a key, as in
			// the plain tree.
			columnTree.SelectItem("K2", "C1");
			Assert.Equal("DoubleClickNode(AtPath(dpRef(\"Apple\")))", Proxy(columnTree).GetDataDrivableCommand().ToString());
			columnTree.SelectItem("K3", "C1");
			Assert.Equal("DoubleClickNodeByKey(dpRef(\"K3\"))", Proxy(columnTree).GetDataDrivableCommand().ToString());

			// Played back with the datapool's value: the node double-clicked by its key.
			new SAPGuiCtrlTreeTestObject(new SpyMappedTestObject(Proxy(tree))).DoubleClickNodeByKey("K1");
			// The playback is seen in the model as K1 expanded.
			Assert.True(tree.IsFolderExpanded("K1"));
		}

		[Fact]
		public void StoppingDropsTheWindowSizeASessionReportsWhenItRecordsAgain()
		{
			// Stopping takes two calls: PrepareToStop turns the session's recording off and
			// ReadyToStop turns it on again, each awaited through session.Record.
			StartRecording();
			DomainProxy().PrepareToStop();
			WaitUntil(() => !session.Record);
			// Made while recording is off, so it is expected not to appear among the steps.
			user.Text = "not recorded";
			DomainProxy().ReadyToStop();
			WaitUntil(() => session.Record);
			// The session reported its 120x30 working pane on recording again: dropped. The
			// user's own resize is a step.
			session.MainWindow.ResizeWorkingPane(100, 40, false);

			Assert.Equal("ResizeWorkingPane(100, 40, False)", Recorded());
		}

		// ----- script API --------------------------------------------------------------------

		[Fact]
		public void SessionWindowAndApplicationCalls()
		{
			// Starting VA01 adds an ORDER field to the user area through this callback.
			session.DefineTransaction("VA01", s => s.MainWindow.UserArea.Add(new GuiTextFieldClass("ORDER")));
			SAPGuiSessionTestObject sessionObject = new SAPGuiSessionTestObject(new SpyMappedTestObject(Proxy(session)));
			SAPTopLevelTestObject window = new SAPTopLevelTestObject(new SpyMappedTestObject(Proxy(session.MainWindow)));

			window.ResizeWorkingPane(100, 40, false);
			Assert.Equal(100, session.MainWindow.WorkingPaneWidth);
			// The bar gets a range before the script scrolls it; the position reads back through
			// the proxy's .VertScrollBarPosition property.
			usr.VerticalScrollbar.SetRange(0, 10, 5);
			window.SetVerticalScrollBar(new Position(4));
			Assert.Equal(4, Proxy(usr).GetProperty(".VertScrollBarPosition"));
			// Called through InvokeProxy with a signature naming its two string parameters; the
			// result is a test object bound to the field's proxy, matched by Id.
			Assert.Equal(Proxy(user).GetProperty("Id"), ((TestObject)window.InvokeProxy("FindByLabel", "(L.String;L.String;)", "User", "GuiTextField")).GetProperty("Id"));
			sessionObject.StartTransaction("VA01");
			Assert.Equal("VA01", sessionObject.GetSessionInfo()["Transaction"]);
			// Entering /n in the OK code field and sending Enter leaves the transaction, so the
			// session info shows an empty transaction.
			session.MainWindow.OkCodeField.Text = "/n";
			window.SendVKey(SAPTopLevelTestObject.VKEY_ENTER);
			Assert.Equal("", session.Info.Transaction);
			// CreateSession is accepted on the main window but raises UnsupportedMethodException
			// on the dialog below.
			window.CreateSession();

			Assert.True(new SAPGuiApplicationTestObject(new SpyMappedTestObject(Proxy(app))).AddHistoryEntry("USER", "sap*"));
			Assert.Equal(new[] { "sap*" }, app.GetHistory("USER"));
			GuiDialogShellClass dialog = session.MainWindow.Add(new GuiDialogShellClass("Notes"));
			SAPTopLevelTestObject dialogObject = new SAPTopLevelTestObject(new SpyMappedTestObject(Proxy(dialog)));
			Assert.Throws<MelleVan.Ft.UnsupportedMethodException>(() => dialogObject.CreateSession());
			// Closing through the proxy detaches the dialog from the main window.
			dialogObject.InvokeProxy("Close");
			Assert.Null(dialog.Parent);
		}

		[Fact]
		public void ScreenControlCalls()
		{
			GuiButtonClass save = session.MainWindow.Toolbar.Add(new GuiButtonClass(11, "Save"));
			GuiComboBoxClass language = usr.Add(new GuiComboBoxClass("LANG")).AddEntry("EN", "English", true).AddEntry("DE", "German");
			GuiTabStripClass tabs = usr.Add(new GuiTabStripClass("TS"));
			tabs.Add(new GuiTabClass("A", "General"));
			GuiTabClass details = tabs.Add(new GuiTabClass("B", "Details"));
			GuiMenuClass copy = session.MainWindow.Menubar.Add(new GuiMenuClass("Edit")).Add(new GuiMenuClass("Copy"));
			int copied = 0;
			// The menu bar path and the direct Select below each add one, giving 2.
			copy.Selected += m => copied++;
			// The message has one placeholder, &1, filled with the parameter that
			// GetMessageParameter(0) returns.
			session.MainWindow.Statusbar.SetMessage("E", "Order &1 not found", "4711");
			usr.AddContextMenuItem("REFRESH");
			// The baseline is taken after setup, so only the Press is counted.
			int roundTrips = session.Info.RoundTrips;

			new SAPGuiToggleTestObject(new SpyMappedTestObject(Proxy(save))).Press();
			Assert.Equal(roundTrips + 1, session.Info.RoundTrips);
			new SAPGuiToggleTestObject(new SpyMappedTestObject(Proxy(keep))).SetSelected(State.NotSelected());
			Assert.False(keep.Selected);
			// Combo entries are chosen by text: German maps to key DE.
			new SAPGuiComboBoxTestObject(new SpyMappedTestObject(Proxy(language))).SetValue("German");
			Assert.Equal("DE", language.Key);
			new SAPGuiTabStripTestObject(new SpyMappedTestObject(Proxy(tabs))).SelectTab("Details");
			Assert.Same(details, tabs.SelectedTab);
			new SAPGuiMenubarTestObject(new SpyMappedTestObject(Proxy(session.MainWindow.Menubar))).SelectMenuItem(new List("Edit->Copy"));
			new SAPGuiMenuTestObject(new SpyMappedTestObject(Proxy(copy))).Select();
			Assert.Equal(2, copied);
			Assert.Equal("4711", new SAPGuiStatusbarTestObject(new SpyMappedTestObject(Proxy(session.MainWindow.Statusbar))).GetMessageParameter(0));
			new SAPGuiUserAreaTestObject(new SpyMappedTestObject(Proxy(usr))).SelectContextMenuItem("REFRESH");
			Assert.Equal("REFRESH", usr.SelectedFunctionCode);
			// The same toggle test object over the check box rejects Press.
			Assert.Throws<MelleVan.Ft.UnsupportedMethodException>(() => new SAPGuiToggleTestObject(new SpyMappedTestObject(Proxy(keep))).Press());
		}

		[Fact]
		public void TableTreeAndTextEditCalls()
		{
			// The order matters: Quantity, at index 1, is set to width 4 before ReorderTable("1
			// 0") swaps the two columns, so Quantity ends first with width 4.
			SAPGuiTableControlTestObject tableObject = new SAPGuiTableControlTestObject(new SpyMappedTestObject(Proxy(table)));
			tableObject.SelectRow(new Row(1));
			tableObject.SetColumnWidth(new ColumnHeader(new Text("Quantity")), 4);
			tableObject.SetVerticalScrollBar(new Position(1));
			tableObject.ReorderTable("1 0");
			Assert.True(table.GetAbsoluteRowModel(1).Selected);
			Assert.Equal(new[] { "Quantity", "Material" }, table.Columns.Cast<GuiTableColumn>().Select(c => c.Title));
			Assert.Equal(4, ((GuiTableColumn)table.Columns.ElementAt(0)).Width);
			Assert.Equal(1, table.FirstVisibleRow);

			SAPGuiCtrlTreeTestObject treeObject = new SAPGuiCtrlTreeTestObject(new SpyMappedTestObject(Proxy(tree)));
			// The check box is reached by the title path Fruit, Apple and column C1; selecting the
			// item by key makes SelectedItemNode and SelectedItemColumn return K2 and C1.
			treeObject.ChangeCheckbox(new List(new Text("Fruit"), new Text("Apple")), "C1", true);
			treeObject.SelectItemByKey("K2", "C1");
			Assert.Equal(-1, tree.GetCheckBoxState("K2", "C1"));
			Assert.Equal("K2", treeObject.SelectedItemNode());
			Assert.Equal("C1", treeObject.SelectedItemColumn());
			Assert.Equal("Apple", treeObject.GetNodeTextByKey("K2"));

			SAPGuiCtrlTextEditTestObject editorObject = new SAPGuiCtrlTextEditTestObject(new SpyMappedTestObject(Proxy(editor)));
			// The first visible line is set as the string "2" and read back as the number 2.
			editorObject.SetFirstVisibleLine("2");
			editorObject.SetSelectionIndexes(0, 3);
			Assert.Equal(2, editorObject.GetFirstVisibleLine());
			Assert.Equal(3, editor.SelectionIndexEnd);
		}

		[Fact]
		public void ShellControlCalls()
		{
			GuiGridViewClass grid = Shell(new GuiGridViewClass(), "GRID");
			grid.AddColumn("MATNR", "Material");
			grid.AddRow("M-1");
			grid.AddRow("M-2");
			// Row 1's MATNR cell is made changeable before ModifyCell writes it.
			grid.GetCell(1, "MATNR").Changeable = true;
			GuiToolbarControlClass bar = Shell(new GuiToolbarControlClass(), "BAR");
			// A ButtonAndMenu button: PressContextButton opens its menu and SelectMenuItem picks
			// COPY, whose function code then shows on the toolbar.
			bar.AddButton("NEW", "Create", "ButtonAndMenu").AddMenuItem("COPY", "As copy");
			GuiPictureClass picture = Shell(new GuiPictureClass(), "PIC");
			picture.AddContextMenuItem("ZOOM", "Zoom");
			GuiHTMLViewerClass viewer = Shell(new GuiHTMLViewerClass(), "HTML");
			string sapEvent = null;
			viewer.SapEventRaised += (v, frame, data, url) => sapEvent = url;
			GuiOfficeIntegrationClass office = Shell(new GuiOfficeIntegrationClass(), "DOC");

			// Date takes month, day and year; the calendar stores the first visible date as
			// yyyyMMdd.
			new SAPGuiCalendarTestObject(new SpyMappedTestObject(Proxy(calendar))).SetFirstVisibleDate(new Date(3, 1, 2024));
			Assert.Equal("20240301", calendar.FirstVisibleDate);

			SAPGuiCtrlGridViewTestObject gridObject = new SAPGuiCtrlGridViewTestObject(new SpyMappedTestObject(Proxy(grid)));
			// The column is looked up by its title Material and written by its name, MATNR.
			gridObject.ModifyCell(1, gridObject.GetColumnName("Material"), "M-9");
			Assert.Equal("M-9", grid.GetCellValue(1, "MATNR"));

			SAPGuiCtrlToolbarTestObject barObject = new SAPGuiCtrlToolbarTestObject(new SpyMappedTestObject(Proxy(bar)));
			barObject.PressContextButton("NEW");
			barObject.SelectMenuItem("COPY");
			Assert.Equal("COPY", bar.SelectedFunctionCode);

			SAPGuiPictureTestObject pictureObject = new SAPGuiPictureTestObject(new SpyMappedTestObject(Proxy(picture)));
			pictureObject.ContextMenu(5, 5);
			pictureObject.SelectMenuItemByText("Zoom");
			Assert.Equal("ZOOM", picture.SelectedFunctionCode);
			// The viewer's handler receives the URL as its fourth argument, which the test keeps.
			new SAPGuiCtrlHTMLViewerTestObject(new SpyMappedTestObject(Proxy(viewer))).SapEvent("", "a=1", "sapevent:save");
			Assert.Equal("sapevent:save", sapEvent);
			SAPGuiOfficeIntegrationTestObject officeObject = new SAPGuiOfficeIntegrationTestObject(new SpyMappedTestObject(Proxy(office)));
			officeObject.AppendRow("Items", "<tr/>");
			Assert.Equal(new[] { "<tr/>" }, office.GetContent("Items"));
		}

		[Fact]
		public void ContainersFindTheirComponents()
		{
			SAPTopLevelTestObject window = new SAPTopLevelTestObject(new SpyMappedTestObject(Proxy(session.MainWindow)));

			// The proxies a find gives back reach the script as test objects bound to them.
			Assert.Equal(Proxy(user).GetProperty("Id"), ((TestObject)window.InvokeProxy("FindById", "(L.String;Z)", "usr/txtUSER", false)).GetProperty("Id"));
			// An Id with no component gives null, not a test object.
			Assert.Null(window.InvokeProxy("FindById", "(L.String;Z)", "usr/txtNONE", false));
			// FindByNameEx takes the type as a long, hence the cast of TypeAsNumber.
			Assert.Equal(Proxy(keep).GetProperty("Id"), ((TestObject)window.InvokeProxy("FindByNameEx", "(L.String;J)", "KEEP", (long)keep.TypeAsNumber)).GetProperty("Id"));
			// With an empty type, both children named USER come back, the label first as it was
			// added first.
			Assert.Equal(new[] { Proxy(usr.Children.ElementAt(0)).GetProperty("Id"), Proxy(user).GetProperty("Id") },
				((TestObject[])window.InvokeProxy("FindAllByName", "(L.String;L.String;)", "USER", "")).Select(found => found.GetProperty("Id")));
		}

		// ----- playback of mouse actions -------------------------------------------------------

		[Fact]
		public void MouseActionsGoToTheScreenInsideTheControl()
		{
			// Find walks the mapped objects as a path: the window picked by connection 0, session
			// 0 and its Id, then the user area and the field by Ids relative to their parent.
			FindResult found = domain.Find(new IMappedTestObject[] {
				new MappedTestObject(new Hashtable { { ".connectionNumber", 0 }, { ".sessionNumber", 0 }, { "Id", "/wnd[0]" } }),
				new MappedTestObject(new Hashtable { { "Id", "/usr" } }),
				new MappedTestObject(new Hashtable { { "Id", "/txtUSER" } }) });
			SAPGuiVComponentProxy field = (SAPGuiVComponentProxy)found.GetFoundObjects()[0];
			// Cleared after Find, so the log holds only the actions below.
			Screen.ClearInputLog();

			// Click activates the window and hits the field's centre: 100 + 120/2 = 160 and 108 +
			// 20/2 = 118. Drag goes from there to 219,127, which is 100+119 and 108+19. Hover at
			// 5,5 lands at 105,113.
			field.Click();
			field.Drag();
			field.Hover(new Point(5, 5));
			// The field is at (100,108) on the screen, 120x20.
			Assert.Equal(new[] { "TopLevelWindow.activate(window=" + session.MainWindow.Handle + ")", "BaseChannelScreen.nClick(Left, clicks=1, (160,118))",
				"BaseChannelScreen.drag(Left, clicks=1, (160,118), (219,127))", "BaseChannelScreen.hover((105,113), 0)" },
				Screen.GetInputLog().Select(e => e.ToString()));

			// A click outside the part of the field its user area shows is not sent.
			user.At(1000, 20, 120, 20);
			Screen.ClearInputLog();
			// After the move, offset 50 is refused with UnableToPerformActionException, while
			// offset 10 clicks at 1000+10, 108+10.
			Assert.Throws<MelleVan.Ft.UnableToPerformActionException>(() => field.Click(new Point(50, 10)));
			field.Click(new Point(10, 10));
			Assert.Equal("BaseChannelScreen.nClick(Left, clicks=1, (1010,118))", Screen.GetInputLog().Last().ToString());
		}
	}
}
