/*
 * Builds one SAP GUI component tree per test: an application with connection DEV, two sessions,
 * and controls under session 0's user area. The domain is registered in a fresh test context, and
 * the tree is handed to SAPUtils as the scripting engine, so every proxy, Find and data request
 * reads these exact instances. The constructor sets the shared state in order: the test context,
 * the declared native windows, the SAP applications option, the proxy registrations and finally
 * the engine. Dispose clears each of these again. Tests change the components first (select,
 * click, set intervals) and only then ask their proxies for properties or verification data.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Interop.SAPScripting;
using MelleVan.Ft.Domain;
using MelleVan.Ft.Domain.SAP;
using MelleVan.Ft.Object.Library;
using MelleVan.Ft.Script;
using MelleVan.Ft.Sys;
using MelleVan.Ft.Sys.Graphical;
using MelleVan.Ft.Util;
using MelleVan.Ft.Vp;
using MelleVan.Ft.Vp.Impl;
using Xunit;

namespace Tests.Sap
{
	/// <summary>The SAP tests share the host's test context, the scripting engine and the window table: they run alone.</summary>
	[CollectionDefinition("SAP", DisableParallelization = true)]
	public class SapCollection { }

	/// <summary>
	/// The SAP GUI domain as the host starts it (created, added to the test context, given the
	/// registrations of SAPProxies.txt), on a SAP GUI stand-in application: connection DEV with two
	/// sessions; session 0 shows a screen of controls and a modal window, session 1 a text field.
	/// </summary>
	[Collection("SAP")]
	public class SapDomainTests : IDisposable
	{
		/// <summary>
		/// Taken after TestContext.Delete, so each test starts with a new running context, and the
		/// domain is added to it.
		/// </summary>
		private readonly TestContext context;
		private readonly SAPTestDomainImplementation domain;
		/// <summary>
		/// Root of the component tree; it only reaches the domain through
		/// SAPUtils.Instance.SetScriptingEngine at the end of the constructor.
		/// </summary>
		private readonly GuiApplicationClass app = new GuiApplicationClass();
		/// <summary>
		/// Components kept as fields so tests can compare a proxy's GetObject with the very
		/// instance (Assert.Same), or change its state before reading data.
		/// </summary>
		private readonly GuiSessionClass session0;
		private readonly GuiSessionClass session1;
		private readonly GuiModalWindowClass modal;
		private readonly GuiLabelClass label;
		private readonly GuiTextFieldClass user;
		private readonly GuiTextFieldClass user1;
		private readonly GuiCheckBoxClass keep;
		private readonly GuiComboBoxClass language;
		private readonly GuiTabStripClass tabs;
		private readonly GuiTabClass tabB;
		private readonly GuiTextFieldClass nameOnTab;
		private readonly GuiTableControlClass table;
		private readonly GuiTreeClass tree;
		private readonly GuiCalendarClass calendar;
		private readonly GuiToolbarControlClass buttons;
		private readonly GuiButtonClass save;

		public SapDomainTests()
		{
			// Removes anything a previous test left in the shared context or window table before
			// this test builds its own.
			TestContext.Delete();
			Win32Layer.ClearDeclaredWindows();
			// Names this test process as a SAP GUI application. Once it is removed, a new domain
			// maps no window of the process.
			OptionManager.Set(SAPTestDomainImplementation.SAP_APPLICATIONS_OPTION, Process.GetCurrentProcess().ProcessName);
			context = TestContext.GetRunningTestContext();
			domain = new SAPTestDomainImplementation();
			context.AddDomainImplementation(domain);
			// Proxy classes come from SAPProxies.txt beside the test assembly.
			// EachComponentTypeGetsItsProxy expects one proxy type per component type from these
			// registrations.
			ProxyRegistrations.RegisterWith(domain, Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SAPProxies.txt"));

			// One connection with sessions added in order. The frames' properties show connection
			// number 0 and session numbers 0 and 1.
			GuiConnectionClass connection = app.AddConnection("DEV", "DEV 00");
			session0 = connection.AddSession();
			session1 = connection.AddSession();
			GuiUserAreaClass usr = session0.MainWindow.UserArea;
			// The label comes before the text field, which is what gives the field a .priorLabel
			// of "User". Both are named USER, but their Ids differ: /usr/lblUSER and /usr/txtUSER.
			label = usr.Add(new GuiLabelClass("USER", "User"));
			user = usr.Add(new GuiTextFieldClass("USER", "sap*"));
			// Created checked, so the Selected property is true and the "state" data is
			// State.Selected().
			keep = usr.Add(new GuiCheckBoxClass("KEEP", "Keep", true));
			// English is the selected entry, so "selected" lists English, and the Keys property is
			// EN, DE in the order added.
			language = usr.Add(new GuiComboBoxClass("LANG")).AddEntry("EN", "English", true).AddEntry("DE", "German");
			tabs = usr.Add(new GuiTabStripClass("TS"));
			// Tab A is added first and is the SelectedTab until a test calls tabB.Select(). The
			// NAME field lies two levels below the user area: tab strip, then tab.
			nameOnTab = tabs.Add(new GuiTabClass("A", "General")).Add(new GuiTextFieldClass("NAME", "Smith"));
			tabB = tabs.Add(new GuiTabClass("B", "Details"));
			table = usr.Add(new GuiTableControlClass("ITEMS", 2));
			table.AddColumn("MATNR", "Material");
			table.AddColumn("QTY", "Quantity");
			// Rows in order: M-1 is absolute row 0 and M-3 is row 2, which the table test selects.
			table.AddRow("M-1", "3");
			table.AddRow("M-2", "5");
			table.AddRow("M-3", "1");
			// The custom control and container shell around the tree are not mappable, so the tree
			// is still a mappable child of the user area.
			tree = usr.Add(new GuiCustomControlClass("TREE")).Add(new GuiContainerShellClass()).Add(new GuiTreeClass(2, 2));
			tree.AddColumn("C1", "Name");
			tree.AddColumn("C2", "Done");
			// K1 is a root node with text and a checked checkbox item. K2 is its child with the
			// checkbox unchecked, so its C2 item reads "Unchecked".
			tree.AddNode(null, "K1", "Fruit", true).SetItem("C1", "Fruit").SetItem("C2", "", GuiTreeClass.ItemCheckBox, true);
			tree.AddNode("K1", "K2", "Apple").SetItem("C1", "Apple").SetItem("C2", "", GuiTreeClass.ItemCheckBox, false);
			// A root node with empty text, so tree data shows it by its key, K3.
			tree.AddNode(null, "K3", "");
			calendar = usr.Add(new GuiCustomControlClass("CAL")).Add(new GuiContainerShellClass()).Add(new GuiCalendarClass());
			buttons = usr.Add(new GuiCustomControlClass("BAR")).Add(new GuiContainerShellClass()).Add(new GuiToolbarControlClass());
			buttons.AddButton("B1", "Create");
			buttons.AddButton("B2", "Delete");
			// Empty text, so the descriptive name falls back to the tooltip up to "(", which gives
			// "Save". The toolbar's "list" data shows it after okcd.
			save = session0.MainWindow.Toolbar.Add(new GuiButtonClass(11, ""));
			save.Tooltip = "Save (Ctrl+S)";
			// A modal window of session 0, listed after its main window both among the session's
			// children and among the top-level objects.
			modal = session0.AddModalWindow("Confirm");
			// Same Id path as user in session 0, so only the session numbers in a mapped path tell
			// the two fields apart.
			user1 = session1.MainWindow.UserArea.Add(new GuiTextFieldClass("USER", "ddic"));

			// Done last, once the tree is complete, so the domain never sees a partly built
			// application.
			SAPUtils.Instance.SetScriptingEngine(app);
		}

		/// <summary>
		/// Called after every test; it clears the engine, the option, the declared windows and the
		/// context that the constructor set.
		/// </summary>
		public void Dispose()
		{
			SAPUtils.Instance.SetScriptingEngine(null);
			OptionManager.Remove(SAPTestDomainImplementation.SAP_APPLICATIONS_OPTION);
			Win32Layer.ClearDeclaredWindows();
			TestContext.Delete();
		}

		/// <summary>
		/// The domain keeps one proxy per component, so repeated calls return the same object. A
		/// non-component gives null.
		/// </summary>
		private ProxyTestObject Proxy(object component)
		{
			return domain.GetProxy(component);
		}

		/// <summary>
		/// Arguments are name/value pairs in order; a later duplicate name overwrites the earlier
		/// one in the hashtable.
		/// </summary>
		private static IMappedTestObject Mapped(params object[] nameValues)
		{
			Hashtable properties = new Hashtable();
			for (int i = 0; i < nameValues.Length; i += 2)
				properties[nameValues[i]] = nameValues[i + 1];
			return new MappedTestObject(properties);
		}

		/// <summary>
		/// Drains an enumerator into a list, so the results can be compared in order with LINQ.
		/// </summary>
		private static List<object> All(IEnumerator e)
		{
			List<object> list = new List<object>();
			while (e.MoveNext())
				list.Add(e.Current);
			return list;
		}

		/// <summary>
		/// Verification list data wraps its elements twice; this unwraps both levels to plain
		/// values.
		/// </summary>
		private static object[] Elements(ITestData data)
		{
			return ((TestDataList)data).GetElements().GetElements();
		}

		// ----- start ---------------------------------------------------------------------------

		[Fact]
		public void StartGivesTheFrameWindowsOfEverySessionAsTopLevelObjects()
		{
			// The order expected is session 0's main window, its modal window, then session 1's
			// main window.
			List<object> frames = All(domain.GetTopLevelObjects());

			Assert.Equal(new[] { "SAPGuiMainWindowProxy", "SAPGuiModalWindowProxy", "SAPGuiMainWindowProxy" },
				frames.Select(f => f.GetType().Name));
			Assert.Equal(new object[] { session0.MainWindow, modal, session1.MainWindow },
				frames.Select(f => ((ProxyTestObject)f).GetObject()));
			// Skips the first frame, so it reads session numbers from the modal (0) and session
			// 1's window (1).
			Assert.Equal(new object[] { 0, 1 }, frames.Skip(1).Select(f => ((ProxyTestObject)f).GetProperty(".sessionNumber")));
		}

		// ----- find for playback ---------------------------------------------------------------

		[Fact]
		public void FindPlaysBackAMappedPathInTheSessionItNames()
		{
			// The first mapped object names connection 0, session 1, then the Ids are followed
			// down to session 1's txtUSER and not session 0's.
			FindResult result = domain.Find(new[] {
				Mapped(".connectionNumber", 0, ".sessionNumber", 1, "Id", "/wnd[0]"),
				Mapped("Id", "/usr"), Mapped("Id", "/txtUSER") });

			Assert.Equal(FindResult.FOUND, result.GetStatus());
			Assert.Same(user1, result.GetFoundObjects().Single().GetObject());
			// One object found, at index 0 among the found objects.
			Assert.Equal(new[] { 0 }, result.GetObjectIndices());
		}

		[Fact]
		public void FindRules()
		{
			// Names an existing session, so a failure below it is NOT_FOUND and not CAN_NOT_FIND.
			IMappedTestObject window0 = Mapped(".connectionNumber", 0, ".sessionNumber", 0, "Id", "/wnd[0]");

			// No session with these numbers: the first session that has the path.
			FindResult anySession = domain.Find(new[] { Mapped(".connectionNumber", 3, ".sessionNumber", 3, "Id", "/wnd[0]"),
				Mapped("Id", "/usr"), Mapped("Id", "/tabsTS"), Mapped("Id", "/tabpA"), Mapped("Id", "/txtNAME") });
			Assert.Equal(FindResult.FOUND, anySession.GetStatus());
			Assert.Same(nameOnTab, anySession.GetFoundObjects()[0].GetObject());

			// The session named does not have the path: the others are not searched.
			Assert.Equal(FindResult.NOT_FOUND, domain.Find(new[] { window0, Mapped("Id", "/usr/txtNONE") }).GetStatus());
			// No session has it.
			Assert.Equal(FindResult.CAN_NOT_FIND, domain.Find(new[] { Mapped("Id", "/wnd[0]"), Mapped("Id", "/usr/txtNONE") }).GetStatus());
			// Ids given as patterns and labels are not searched.
			Assert.Equal(FindResult.CAN_NOT_FIND, domain.Find(new[] { window0, Mapped("Id", new RegularExpression("/usr/txt.*", false)) }).GetStatus());
			// A mapped object with #role Label is not resolved by Id, even though /usr/lblUSER
			// exists.
			Assert.Equal(FindResult.CAN_NOT_FIND, domain.Find(new[] { window0, Mapped("#role", "Label", "Id", "/usr/lblUSER") }).GetStatus());
			// A path that gives no Id before a description object.
			Assert.Equal(FindResult.CAN_NOT_FIND, domain.Find(new[] { Mapped("#descriptionobject", true) }).GetStatus());
			// Only window numbers and no Id: the named session is found but no path inside it,
			// which gives NOT_FOUND.
			Assert.Equal(FindResult.NOT_FOUND, domain.Find(new[] { Mapped(".connectionNumber", 0, ".sessionNumber", 0) }).GetStatus());

			// A description object: the mappable children of what was found so far.
			FindResult partial = domain.Find(new[] { window0, Mapped("Id", "/usr"), Mapped("#descriptionobject", true) });
			// A description object gives FOUND_PARTIALLY and the mappable children of the last
			// object found (/usr).
			Assert.Equal(FindResult.FOUND_PARTIALLY, partial.GetStatus());
			ProxyTestObject[] children = partial.GetFoundObjects();
			// Direct mappable children of the user area are present, but the NAME field under the
			// tab strip is not.
			Assert.Contains(children, c => c.GetObject() == user);
			Assert.Contains(children, c => c.GetObject() == tabs);
			Assert.DoesNotContain(children, c => c.GetObject() == nameOnTab);
			// Each child reports path index 2, which is the description object's place in the
			// three-element path.
			Assert.All(partial.GetPathIndices(), index => Assert.Equal(2, index));
		}

		[Fact]
		public void GetTopLevelObjectMapsANativeWindowToItsSapWindow()
		{
			int pid = Process.GetCurrentProcess().Id;
			// Both session frames are declared with this process's id and the window class checked
			// by the mapping, so their handles map to their SAP windows.
			Win32Layer.Declare(new DeclaredWindow { Handle = session0.MainWindow.Handle, ProcessId = pid, ClassName = "SAP_FRONTEND_SESSION", Text = "SAP" });
			Win32Layer.Declare(new DeclaredWindow { Handle = session1.MainWindow.Handle, ProcessId = pid, ClassName = "SAP_FRONTEND_SESSION", Text = "SAP" });
			// #32768 is the Win32 menu window class. Declared with no owner, it is expected to map
			// to the SAP window in the foreground, which is session 1, as set below.
			Win32Layer.Declare(new DeclaredWindow { Handle = 0x900, ProcessId = pid, ClassName = "#32768" });
			// A tooltip window of the process that no rule maps; it gives null.
			Win32Layer.Declare(new DeclaredWindow { Handle = 0x901, ProcessId = pid, ClassName = "tooltips_class32" });
			Win32Layer.SetForegroundWindow(new IntPtr(session1.MainWindow.Handle));

			ProxyTestObject frame = domain.GetTopLevelObject(new Window(session0.MainWindow.Handle));
			ProxyTestObject menuOwner = domain.GetTopLevelObject(new Window(0x900));

			Assert.IsType<SAPGuiMainWindowProxy>(frame);
			Assert.Same(session0.MainWindow, frame.GetObject());
			Assert.Same(session1.MainWindow, menuOwner.GetObject());
			// A window of the process with neither owner nor parent that no rule maps.
			Assert.Null(domain.GetTopLevelObject(new Window(0x901)));
			// A process that is neither a logon pad nor named in the option is not SAP GUI.
			OptionManager.Remove(SAPTestDomainImplementation.SAP_APPLICATIONS_OPTION);
			// A new domain is made after the option is removed, and the process no longer counts
			// as SAP GUI.
			Assert.Null(new SAPTestDomainImplementation().GetTopLevelObject(new Window(session0.MainWindow.Handle)));
		}

		// ----- proxies and hierarchy -----------------------------------------------------------

		[Fact]
		public void EachComponentTypeGetsItsProxy()
		{
			Assert.IsType<SAPGuiApplicationProxy>(Proxy(app));
			Assert.IsType<SAPGuiConnectionProxy>(Proxy(session0.Connection));
			Assert.IsType<SAPGuiSessionProxy>(Proxy(session0));
			Assert.IsType<SAPGuiUserAreaProxy>(Proxy(session0.MainWindow.UserArea));
			Assert.IsType<SAPGuiMenubarProxy>(Proxy(session0.MainWindow.Menubar));
			Assert.IsType<SAPGuiLabelProxy>(Proxy(label));
			Assert.IsType<SAPGuiCheckBoxProxy>(Proxy(keep));
			Assert.IsType<SAPGuiTabProxy>(Proxy(tabB));
			Assert.IsType<SAPGuiTableControlProxy>(Proxy(table));
			// Shells by type and subtype.
			Assert.IsType<SAPGuiCtrlTreeProxy>(Proxy(tree));
			Assert.IsType<SAPGuiCalendarProxy>(Proxy(calendar));
			Assert.IsType<SAPGuiCtrlToolbarProxy>(Proxy(buttons));
			// Types with no proxy of their own: a container, a component.
			Assert.IsType<SAPGuiVContainerProxy>(Proxy(tree.Parent));
			Assert.IsType<SAPGuiVComponentProxy>(Proxy(user));
			// The same object keeps its proxy; something that is no SAP component has none.
			Assert.Same(Proxy(user), Proxy(user));
			Assert.Null(Proxy("not a component"));

			// A type without a registration of its own, and no visual one: the GuiComponent proxy.
			TestContext.Delete();
			// After Delete, only the GuiComponent registration is given. A session then falls back
			// to SAPGuiComponentProxy, since no more specific registration applies.
			domain.RegisterProxies(new ArrayList { new Proxy2(typeof(SAPGuiComponentProxy).FullName, "GuiComponent") }.GetEnumerator());
			Assert.Equal(typeof(SAPGuiComponentProxy), Proxy(session1).GetType());
		}

		[Fact]
		public void HierarchyParentsChildrenAndIds()
		{
			ProxyTestObject field = Proxy(nameOnTab);
			ProxyTestObject window = Proxy(session0.MainWindow);

			// The field's parent is the tab it lies on, not the tab strip.
			Assert.Same(Proxy(tabs.Children.ElementAt(0)), field.GetParent());
			Assert.Same(Proxy(session0), window.GetParent());
			Assert.Contains(Proxy(session0.MainWindow.UserArea), window.GetChildren());
			Assert.Equal(new[] { Proxy(session0.MainWindow), Proxy(modal) }, Proxy(session0).GetChildren());
			Assert.Equal(Proxy(session0).GetChildren(), Proxy(session0).GetProperty("Children"));
			// Containers that are not mapped are passed over: the title bar's, the custom control's.
			Assert.Equal(new[] { "mbar", "tbar[0]", "tbar[1]", "usr", "sbar" }, window.GetMappableChildren().Select(c => ((GuiComponent)c.GetObject()).Id.Split('/').Last()));
			Assert.Contains(Proxy(tree), Proxy(session0.MainWindow.UserArea).GetMappableChildren());
			// Ids relative to the mappable parent, the top one under its session.
			Assert.Equal("/tabsTS", Proxy(tabs).GetProperty("Id"));
			Assert.Equal("/tabpA", Proxy(tabs.Children.ElementAt(0)).GetProperty("Id"));
			Assert.Equal("/txtNAME", field.GetProperty("Id"));
			Assert.Same(window, field.GetTopMappableParent());
			Assert.Equal("/wnd[0]", window.GetProperty("Id"));
			// The id made a name, followed by the window's title.
			Assert.Equal("_app_con_0__ses_0__wnd_0__usr_txtUSERSAP", Proxy(user).GetUniqueId());
			// With false, a missing Id gives null instead of an exception.
			Assert.Null(((SAPGuiSessionProxy)Proxy(session0)).FindById("wnd[0]/usr/txtNONE", false));
		}

		[Fact]
		public void PropertiesOfAComponentAndOfItsWindow()
		{
			ProxyTestObject field = Proxy(user);
			ProxyTestObject window = Proxy(session0.MainWindow);

			Hashtable properties = field.GetProperties();
			Assert.Equal("GuiTextField", properties[".class"]);
			Assert.Equal("/txtUSER", properties["Id"]);
			Assert.Equal("USER", properties["Name"]);
			Assert.Equal("sap*", properties["Text"]);
			Assert.Equal(true, properties["Changeable"]);
			Assert.Equal("User", field.GetProperty(".priorLabel"));
			// Parent is an object, so it comes from the non-value properties and not from
			// GetProperties.
			Assert.Same(session0.MainWindow.UserArea, field.GetNonValueProperties()["Parent"]);
			field.SetProperty("Text", "ddic");
			Assert.Equal("ddic", user.Text);
			// Name is read-only, so setting it throws. An unknown property name throws on get.
			Assert.Throws<MelleVan.Ft.PropertyAccessException>(() => field.SetProperty("Name", "X"));
			Assert.Throws<MelleVan.Ft.PropertyNotFoundException>(() => field.GetProperty("NoSuchProperty"));

			Hashtable frame = Proxy(session1.MainWindow).GetProperties();
			// Frame properties carry connection and session numbers and the title bar text. These
			// are what Find matches a mapped window against.
			Assert.Equal(0, frame[".connectionNumber"]);
			Assert.Equal(1, frame[".sessionNumber"]);
			Assert.Equal("SAP", frame[".titlebarText"]);
			Assert.Equal(session1.MainWindow.Handle, frame["Handle"]);
			Assert.Equal(true, Proxy(keep).GetProperties()["Selected"]);
			Assert.Equal(new[] { "EN", "DE" }, Proxy(language).GetNonValueProperties()["Keys"]);
			Assert.Same(Proxy(tabs.Children.ElementAt(0)), Proxy(tabs).GetNonValueProperties()["SelectedTab"]);
		}

		[Fact]
		public void RecognitionPropertiesWeightsAndDescriptiveNames()
		{
			// Three recognition attributes with weights, for GuiTextField only. The label has none
			// yet, so asking it for a weight throws.
			RecognitionAttributesManager.SetRecognitionAttributes("GuiTextField", "SAP",
				new Hashtable { { "Id", "100" }, { ".priorLabel", "50" }, { "Name", "90" } });
			ProxyTestObject field = Proxy(user);
			Assert.Throws<RecognitionAttributesManagerException>(() => Proxy(label).GetRecognitionPropertyWeight("Id"));
			// Set on the base class of the SAP objects, so the toolbar button, which has no entry
			// of its own, takes these.
			RecognitionAttributesManager.SetRecognitionAttributes("Interop.SAPScripting.GuiVComponentClass", "SAP",
				new Hashtable { { "Id", "100" }, { ".priorLabel", "50" } });

			Hashtable recognition = field.GetRecognitionProperties();
			// Id, .priorLabel and Name: the three attributes set for GuiTextField, with their
			// values.
			Assert.Equal(3, recognition.Count);
			Assert.Equal("/txtUSER", recognition["Id"]);
			Assert.Equal("User", recognition[".priorLabel"]);
			Assert.Equal(90, field.GetRecognitionPropertyWeight("Name"));
			// A class without attributes of its own takes those of its SAP object's base class; a
			// control without a label before it has no .priorLabel.
			Hashtable button = Proxy(save).GetRecognitionProperties();
			// Only Id, because no label comes before the button, so .priorLabel is left out even
			// though its weight (50) applies.
			Assert.Equal(new[] { "Id" }, button.Keys.Cast<string>());
			Assert.Equal(50, Proxy(save).GetRecognitionPropertyWeight(".priorLabel"));

			// Text, else the tooltip up to "(", else the name.
			Assert.Equal("sap*", field.GetDescriptiveName());
			Assert.Equal("Save", Proxy(save).GetDescriptiveName());
			// The tab strip has no text or tooltip, so its name TS is used.
			Assert.Equal("TS", Proxy(tabs).GetDescriptiveName());
		}

		// ----- verification data ---------------------------------------------------------------

		[Fact]
		public void ControlsGiveTheDataTheyDeclare()
		{
			// Makes Details the selected tab, so "selected" gives Details and not General.
			tabB.Select();

			Assert.Equal("sap*", ((TestDataText)Proxy(user).GetTestData("text")).GetText());
			Assert.Equal(State.Selected(), ((TestData)Proxy(keep).GetTestData("state")).GetData());
			Assert.Equal(new object[] { "English", "German" }, Elements(Proxy(language).GetTestData("list")));
			Assert.Equal(new object[] { "English" }, Elements(Proxy(language).GetTestData("selected")));
			Assert.Equal(new object[] { "General", "Details" }, Elements(Proxy(tabs).GetTestData("tab list")));
			Assert.Equal(new object[] { "Details" }, Elements(Proxy(tabs).GetTestData("selected")));
			Assert.Equal(new object[] { "okcd", "Save" }, Elements(Proxy(session0.MainWindow.Toolbar).GetTestData("list")));
			Assert.Equal(new object[] { "Create", "Delete" }, Elements(Proxy(buttons).GetTestData("list")));
			// Every data type a proxy declares must give non-null data.
			foreach (ProxyTestObject proxy in new[] { Proxy(user), Proxy(keep), Proxy(language), Proxy(tabs), Proxy(session0.MainWindow.Toolbar), Proxy(buttons), Proxy(table), Proxy(tree), Proxy(calendar) })
				foreach (string type in proxy.GetTestDataTypes().Keys)
					Assert.NotNull(proxy.GetTestData(type));
		}

		[Fact]
		public void TableControlDataListsRowsAndSelections()
		{
			// Absolute row 2 is M-3, and column 1 is Quantity. These set the expected selected row
			// and selected column.
			table.GetAbsoluteRowModel(2).Selected = true;
			((GuiTableColumn)table.Columns.ElementAt(1)).Selected = true;
			ProxyTestObject proxy = Proxy(table);

			TestDataTable list = (TestDataTable)proxy.GetTestData("list");
			TestDataTable selected = (TestDataTable)proxy.GetTestData("selected_rows");

			Assert.Equal(new object[] { "Material", "Quantity" }, new[] { list.GetColumnHeader(0), list.GetColumnHeader(1) });
			Assert.Equal(3, list.GetRowCount());
			Assert.Equal("5", list.GetCell(1, 1));
			// selected_rows holds only the selected row, with all its cells.
			Assert.Equal(new[] { "M-3", "1" }, new[] { selected.GetCell(0, 0), selected.GetCell(0, 1) });
			Assert.Equal(1, selected.GetRowCount());
			Assert.Equal(new object[] { "Quantity" }, Elements(proxy.GetTestData("selected_columns")));
		}

		[Fact]
		public void GridViewDataListsRowsSelectionsCellsAndToolbarItems()
		{
			GuiGridViewClass grid = session0.MainWindow.UserArea.Add(new GuiCustomControlClass("GRID")).Add(new GuiContainerShellClass()).Add(new GuiGridViewClass());
			grid.AddColumn("MATNR", "Material");
			grid.AddColumn("QTY", "Quantity");
			for (int r = 1; r <= 4; r++)
				grid.AddRow("M-" + r, r.ToString());
			// Only a changeable cell takes ModifyCell, so row 3 then shows 9 in the list instead
			// of 4.
			grid.GetCell(3, "QTY").Changeable = true;
			grid.ModifyCell(3, "QTY", "9");
			// "0,2-3" selects rows 0, 2 and 3, which are M-1, M-3 and M-4.
			grid.SelectedRows = "0,2-3";
			// Makes row 1's QTY the current cell, whose value is "2". The same cell is the one
			// selected cell.
			grid.Click(1, "QTY");
			grid.AddToolbarButton("SORT", "Sort");
			grid.AddToolbarButton("SUM", "Total");
			ProxyTestObject proxy = Proxy(grid);

			TestDataTable list = (TestDataTable)proxy.GetTestData("list");
			TestDataTable selected = (TestDataTable)proxy.GetTestData("selected");

			// Sorted, so the check does not depend on the order in which the proxy declares its
			// types.
			Assert.Equal(new[] { "currentcell", "list", "selected", "selectedcells", "toolbaritems" }, proxy.GetTestDataTypes().Keys.Cast<string>().OrderBy(k => k));
			Assert.Equal(new object[] { "Material", "Quantity" }, new[] { list.GetColumnHeader(0), list.GetColumnHeader(1) });
			Assert.Equal(new object[] { "M-4", "9" }, new[] { list.GetCell(3, 0), list.GetCell(3, 1) });
			Assert.Equal(4, list.GetRowCount());
			Assert.Equal(new object[] { "M-1", "M-3", "M-4" }, new[] { selected.GetCell(0, 0), selected.GetCell(1, 0), selected.GetCell(2, 0) });
			Assert.Equal("2", ((TestDataText)proxy.GetTestData("currentcell")).GetText());
			Assert.Equal(new object[] { "2" }, Elements(proxy.GetTestData("selectedcells")));
			Assert.Equal(new object[] { "Sort", "Total" }, Elements(proxy.GetTestData("toolbaritems")));
		}

		[Fact]
		public void CalendarDataIsTheFocusDateAndTheSelectedInterval()
		{
			// The value before the comma becomes SelectionStart and the one after it SelectionEnd,
			// in the interval data.
			calendar.SelectionInterval = "20240301,20240310";
			calendar.FocusDate = "20240315";
			ProxyTestObject proxy = Proxy(calendar);

			TestData interval = (TestData)proxy.GetTestData("selectionInterval");
			MaskedPropertySet dates = (MaskedPropertySet)interval.GetData();

			Assert.Equal("20240315", ((TestDataText)proxy.GetTestData("focusDate")).GetText());
			Assert.Equal("20240301", dates.GetProperty("SelectionStart"));
			Assert.Equal("20240310", dates.GetProperty("SelectionEnd"));
			Assert.Equal(new[] { "focusDate", "selectionInterval" }, proxy.GetTestDataTypes().Keys.Cast<string>().OrderBy(k => k));
		}

		[Fact]
		public void TreeDataIsTheWholeTreeOrTheSelectedNode()
		{
			// K2 (Apple) is selected, so selectedItem holds only that node, with its items.
			tree.SelectedNode = "K2";
			ProxyTestObject proxy = Proxy(tree);

			// Tree data has a single root labelled "Root" whose children are the tree's root
			// nodes.
			ITestDataTreeNode root = ((TestDataTree)proxy.GetTestData("tree")).GetTreeNodes().GetRootNodes().Single();
			// Apple is the first child of Fruit, the first root node.
			ITestDataTreeNode apple = root.GetChild(0).GetChild(0);
			MaskedPropertySet appleItems = ((TestDataTreeAttributes)apple.GetNode()).GetProperties();
			ITestDataTreeNode selected = ((TestDataTree)proxy.GetTestData("selectedItem")).GetTreeNodes().GetRootNodes().Single();

			Assert.Equal("Root", root.GetNode());
			// Root nodes by their text, or by their key when they have none.
			Assert.Equal(new object[] { "Fruit", "K3" }, new[] { root.GetChild(0).GetNode(), root.GetChild(1).GetNode() });
			Assert.Equal("Apple", ((TestDataTreeAttributes)apple.GetNode()).GetText());
			Assert.Equal("Apple", appleItems.GetProperty("C1"));
			// The checkbox item is given as its state and not its empty text.
			Assert.Equal("Unchecked", appleItems.GetProperty("C2"));
			Assert.Equal("Apple", ((TestDataTreeAttributes)selected.GetNode()).GetText());
			Assert.Equal("Unchecked", ((TestDataTreeAttributes)selected.GetNode()).GetProperties().GetProperty("C2"));
		}
	}
}
