/*
 * Drives the domain's loader, CAS listener, proxies and test objects against the object tree of a
 * SiebelApp, using helpers imported from SiebelPage such as Domain, Cas, Provider, Proxy, Mapped,
 * Page and UserDoes. Each test finds objects (Find, GetChildren, test objects), plays actions into
 * the application and reads the values back, or has the application raise user actions and reads
 * the steps and verification data the proxies make of them. Several tests change process-wide
 * settings: the recorder flag, Cas.Version, recognition weights and configuration values. The
 * collection is therefore run with parallelization turned off.
 */
using System;
using System.Collections;
using System.Drawing;
using Interop.cascomLib;
using Interop.Shdocvw;
using mshtml;
using MelleVan.Ft.Domain;
using MelleVan.Ft.Domain.ActiveX;
using MelleVan.Ft.Domain.Siebel;
using MelleVan.Ft.Domain.Siebel.Internal;
using MelleVan.Ft.Domain.Win;
using MelleVan.Ft.Object;
using MelleVan.Ft.Object.Interfaces.Siebel;
using MelleVan.Ft.Object.Library;
using MelleVan.Ft.Script;
using MelleVan.Ft.Sys;
using MelleVan.Ft.Vp;
using MelleVan.Ft.Vp.Impl;
using Xunit;
using static Tests.Siebel.SiebelPage;

namespace Tests.Siebel
{
	/// <summary>
	/// The running test context is the host's for the whole process, and other parts' tests delete
	/// it: the Siebel tests run by themselves.
	/// </summary>
	[CollectionDefinition("Siebel", DisableParallelization = true)]
	public class SiebelCollection
	{
	}

	/// <summary>
	/// The Siebel domain (parts 002, 012) on the Siebel stand-in, from the loader on. One class: the
	/// tests share the process-wide provider, the loaded domain and the test context.
	/// </summary>
	[Collection("Siebel")]
	public class SiebelDomainTests
	{
		/// <summary>
		/// xUnit builds a new class instance for every test, so this initializer, and Fresh with
		/// it, runs once per test and no test sees another test's SiebelApp.
		/// </summary>
		private readonly SiebelApp app = Fresh(new SiebelApp());

		[Fact]
		public void LoadAndUnload_AreReferenceCounted_AndTheFirstFindAfterLoadSetsTheTimeOut()
		{
			// The domain starts loaded once. Load raises the count to two and the first Unload
			// lowers it to one, so the same instance stays until the second Unload removes it from
			// the running test context.
			TestDomainImplementation loaded = Domain;
			SiebelTestDomainLoader.Load();
			Assert.Same(loaded, Domain);
			SiebelTestDomainLoader.Unload();
			Assert.Same(loaded, Domain);

			SiebelTestDomainLoader.Unload();
			Assert.Null(TestContext.GetRunningTestContext().FindDomainImplementation("Siebel"));

			// The user's timeout of 5 is set before loading again. The first Find on the new
			// domain overwrites it with 60, while a timeout set after that first Find is left
			// alone.
			UserDoes(app.Root, "SetTimeOut", 5);
			SiebelTestDomainLoader.Load();
			Assert.NotSame(loaded, Domain);
			// The newly loaded domain gets the proxy registrations before Find is used on it.
			ProxyRegistrations.RegisterWith(Domain, Registrations);
			IMappedTestObject[] path = { Mapped("SiebApplication", "Siebel Sales") };
			Domain.Find(path);
			Assert.Equal(60, Cas.TimeOut);
			UserDoes(app.Root, "SetTimeOut", 5);
			Domain.Find(path);
			Assert.Equal(5, Cas.TimeOut);
		}

		[Fact]
		public void Listener_FindsTheAutomationObjectInTheHiddenFrameOfEachLoadedPage_AndStartsRecordingIfTheRecorderRuns()
		{
			CASAutomation other = new CASAutomation(new CASObject("SiebApplication", "Call Center"));
			SiebelCASListener listener = new SiebelCASListener();
			WebBrowser browser = new WebBrowser();
			listener.Attach(browser);
			string ods, err;

			// The listener handles each navigation of the attached browser; this first page, built
			// with 20 rather than 0, gives no root object, so GetRootObject returns -1.
			browser.Navigate("http://siebel/visible.swe", Page(other, 20));
			Assert.Equal(-1, listener.GetCASInfoProvider().GetRootObject(out ods, out err));

			// With the recorder flagged as running, the next page both yields the other
			// application's ODS and starts recording on it; DetachCASObject stops that recording.
			TestContext.SetRecorderRunning(true);
			browser.Navigate("http://siebel/callcenter/start.swe", Page(other, 0));
			Assert.Equal(0, listener.GetCASInfoProvider().GetRootObject(out ods, out err));
			Assert.Equal("<Obj ClassName=\"SiebApplication\" RepositoryName=\"Call Center\"/>", ods);
			Assert.True(other.Recording);
			Assert.True(listener.GetCASInfoProvider().IsRecording());
			listener.DetachCASObject();
			Assert.False(other.Recording);
		}

		[Fact]
		public void FindAndMap_GiveEachObjectTheProxyOfItsClass()
		{
			IEnumerator top = Domain.GetTopLevelObjects();
			Assert.True(top.MoveNext());
			Assert.IsType<SiebApplicationProxy>(top.Current);

			// The mapped path gives one class and repository name per level, from the application
			// down to the picklist.
			FindResult found = Domain.Find(new[] { Mapped("SiebApplication", "Siebel Sales"), Mapped("SiebScreen", "Accounts Screen"),
				Mapped("SiebView", "Account List View"), Mapped("SiebApplet", "Account Form Applet"), Mapped("SiebPicklist", "Type") });
			Assert.Equal(FindResult.FOUND, found.GetStatus());
			Assert.IsType<SiebPicklistProxy>(found.GetFoundObjects()[0]);
			Assert.Equal("Type", found.GetFoundObjects()[0].GetDescriptiveName());

			Hashtable description = new Hashtable();
			description["#descriptionobject"] = true;
			// A description object under the application ends the walk with FOUND_PARTIALLY; the
			// four objects it could match come back, each at path index 1.
			found = Domain.Find(new[] { Mapped("SiebApplication", "Siebel Sales"), new MappedTestObject(description) });
			Assert.Equal(FindResult.FOUND_PARTIALLY, found.GetStatus());
			Assert.Equal(new[] { "PageTabs", "Menu", "Task Pane", "Accounts Screen" }, Array.ConvertAll(found.GetFoundObjects(), p => p.GetDescriptiveName()));
			Assert.Equal(new[] { 1, 1, 1, 1 }, found.GetPathIndices());

			// A regular expression as the application name finds nothing.
			found = Domain.Find(new[] { Mapped("SiebApplication", new RegularExpression("Siebel.*", false)) });
			Assert.Equal(FindResult.CAN_NOT_FIND, found.GetStatus());

			DescribedObject described = new DescribedObject();
			// The described object carries .window and .tid. With only HTMLID set the button is
			// found; once the ODS property is also set, the ODS decides and gives the calendar.
			described.SetProperty(".window", 0L);
			described.SetProperty(".tid", 1);
			described.SetProperty("HTMLID", app.NewRecord.HtmlId);
			Assert.IsType<SiebButtonProxy>(Domain.getDescribedObject(described));
			described.SetProperty(SiebelTestDomainImplementation.ODSPROPERTY, app.StartDate.ODS);
			Assert.IsType<SiebCalendarProxy>(Domain.getDescribedObject(described));

			// A class with no registered proxy falls back to SiebelObjectProxy itself.
			CASObject unknown = app.Form.Add("SiebSignature", "Signature");
			Assert.Equal(typeof(SiebelObjectProxy), Proxy(unknown).GetType());
		}

		[Fact]
		public void Describe_ChildrenParentPropertiesRecognitionRoleAndName()
		{
			SiebelObjectProxy form = Proxy(app.Form);
			// Children come back in the applet's order, with the button and the tree among them.
			Assert.Equal(new[] { "Name", "Active", "Type", "NewRecord", "Start Date", "Territories" }, Array.ConvertAll(form.GetChildren(), p => p.GetDescriptiveName()));
			SiebelObjectProxy name = (SiebelObjectProxy)form.GetChildren()[0];
			// Two GetParent steps from the Name text reach the view, passing through the applet.
			Assert.Equal("Account List View", name.GetParent().GetParent().GetDescriptiveName());
			Assert.Equal("Siebel Sales", name.GetTopParent().GetTopParent().GetDescriptiveName());

			// These values change in the application after the proxy exists, and GetProperties
			// still reports them, so properties are read at call time.
			app.Name.UIName = "Account Name";
			app.Name["IsRequired"] = true;
			Hashtable properties = name.GetProperties();
			Assert.Equal("Account Name", properties["UIName"]);
			Assert.Equal(true, properties["IsRequired"]);

			Hashtable weights = new Hashtable();
			weights["RepositoryName"] = "100";
			weights["UIName"] = "50";
			// Class-wide weights for SiebText are set first. AddRecognitionProperty keeps the
			// value Name*, but the weight read back is the configured 50, not the 40 passed in.
			RecognitionAttributesManager.SetRecognitionAttributes("SiebText", "Siebel", weights);
			name.AddRecognitionProperty("UIName", "Name*", 40);
			Hashtable recognition = name.GetRecognitionProperties();
			Assert.Equal("Name", recognition["RepositoryName"]);
			Assert.Equal("Name*", recognition["UIName"]);
			Assert.Equal(50, name.GetRecognitionPropertyWeight("UIName"));

			SiebListProxy contacts = (SiebListProxy)Proxy(app.Contacts);
			Assert.Equal(new[] { "Last Name", "City" }, Array.ConvertAll(contacts.GetChildren(), p => p.GetDescriptiveName()));
			// Making City the active control narrows the list's children to that one column.
			contacts.SetActiveControl("City");
			Assert.Equal(new[] { "City" }, Array.ConvertAll(contacts.GetChildren(), p => p.GetDescriptiveName()));

			app.Active["IsEnabled"] = false;
			// A disabled control gives script command flags of 1.
			Assert.Equal(1, Proxy(app.Active).GetScriptCommandFlags().GetFlags());
		}

		[Fact]
		public void PlayBack_SubmitsTheScriptActionsToTheApplication()
		{
			((SiebTextProxy)Proxy(app.Name)).SetText("Acme");
			((SiebPicklistProxy)Proxy(app.Type)).Select("Partner");
			((SiebCheckboxProxy)Proxy(app.Active)).SetOn();
			((SiebCalendarProxy)Proxy(app.StartDate)).SetText("05/12/2010");
			SiebListProxy contacts = (SiebListProxy)Proxy(app.Contacts);
			// Row 1 with no modifier and then row 2 with CTRL leaves both selected, which reads
			// back as 1|2.
			contacts.SelectRow(1, "NONE");
			contacts.SelectRow(2, "CTRL");
			((SiebPageTabsProxy)Proxy(app.PageTabs)).Goto("Contacts Screen");

			Assert.Equal("Acme", app.Name["Text"]);
			Assert.Equal("Partner", app.Type["ActiveItem"]);
			Assert.Equal(true, Proxy(app.Active).GetProperty("IsChecked"));
			Assert.Equal(2010, app.StartDate["Year"]);
			Assert.Equal("1|2", contacts.GetProperty("SelectedRows"));
			Assert.Equal("Contacts Screen", Proxy(app.PageTabs).GetProperty("ActiveScreen"));
			Assert.Equal("Jones", contacts.GetCellText("Last Name", 1));

			// The click is submitted; the focus reset after it needs Win32 (kernel32 under Mono, see README).
			string lastOp = Cas.LastOpId;
			// Only EntryPointNotFoundException is absorbed, and the operation id must still rise
			// by exactly one, so a click that is not submitted, or is submitted twice, fails the
			// test.
			try
			{
				((SiebButtonProxy)Proxy(app.NewRecord)).PerformAction();
			}
			catch (EntryPointNotFoundException)
			{
			}
			Assert.Equal(int.Parse(lastOp) + 1, int.Parse(Cas.LastOpId));
		}

		[Fact]
		public void PlayBack_OnAListColumnFirstMakesItTheActiveControl_ExceptAtVersion789()
		{
			// Children[1] is the City column; Last Name is made active first so that the switch to
			// City can be seen.
			SiebelObjectProxy city = Proxy(app.Contacts.Children[1]);
			app.Contacts["ActiveControl"] = "Last Name";
			Assert.Equal("Paris", city.Submit("GetTextData"));
			Assert.Equal("City", app.Contacts["ActiveControl"]);

			app.Contacts["ActiveControl"] = "Last Name";
			// At version 7.8.9 the column is not made active before the submit.
			Cas.Version = "7.8.9";
			city.Submit("GetTextData");
			Assert.Equal("Last Name", app.Contacts["ActiveControl"]);

			// At 7.8.7 SetIndeterminate is refused as an invalid method, and the checkbox's
			// IsChecked stays null.
			Cas.Version = "7.8.7";
			Assert.Throws<SiebelInvalidMethodException>(() => ((SiebCheckboxProxy)Proxy(app.Active)).SetIndeterminate());
			Assert.Null(app.Active["IsChecked"]);
		}

		[Fact]
		public void PlayBack_CasErrorCodesBecomeSiebelExceptions()
		{
			SiebelObjectProxy name = Proxy(app.Name);
			SiebListProxy contacts = (SiebListProxy)Proxy(app.Contacts);
			// Each CAS error kind maps to its own exception: a method the control lacks, a row
			// past the list's three, a wrong argument count, and a selection that fails.
			Assert.Throws<SiebelInvalidMethodException>(() => name.Submit("Expand", "1"));
			Assert.Throws<SiebelInvalidArgumentsException>(() => contacts.SelectRow(7, "NONE"));
			Assert.Throws<SiebelInvalidArgumentsException>(() => name.Submit("SetText", 1, 2));
			Assert.Throws<SiebelMethodExecutionFailureException>(() => ((SiebPicklistProxy)Proxy(app.Type)).Select("Retired"));

			// While the application reports busy, SetText is dropped without an exception, so the
			// text stays null.
			Cas.Busy = true;
			((SiebTextProxy)name).SetText("ignored while busy");
			Cas.Busy = false;
			Assert.Null(app.Name["Text"]);

			// Once the object is removed, the proxy's ODS no longer resolves.
			app.Form.Remove(app.Name);
			Assert.Throws<SiebelInvalidODSException>(() => ((SiebTextProxy)name).SetText("gone"));
		}

		[Fact]
		public void Record_CasEventsBecomeScriptSteps()
		{
			// The recorder flag is set and StartRecording must return 0 before user actions are
			// raised.
			TestContext.SetRecorderRunning(true);
			string err;
			Assert.Equal(0, Provider.StartRecording(out err));
			UserDoes(app.NewRecord, "Click");
			UserDoes(app.StartDate, "SetText", "03/04/2011");
			// The steps carry an extra SetYear(2011), the year of the date set just before, placed
			// between SetMonth and SetDay.
			UserDoes(app.StartDate, "SetMonth", 5);
			UserDoes(app.StartDate, "SetDay", 12);
			// Tree positions are given as dotted indexes, but the steps name each level by its
			// text, so 1.1.2 becomes All, North, Lille.
			UserDoes(app.Territories, "Expand", "1");
			UserDoes(app.Territories, "Expand", "1.1");
			UserDoes(app.Territories, "Select", "1.1.2");
			UserDoes(app.PageTabs, "Goto", "Contacts");
			UserDoes(app.Root, "ProcessKeyboardAccelerator", "Ctrl+S");

			// The steps are read from the root's proxy, in the order the user did them.
			MethodSpecification steps = Proxy(app.Root).GetProxyEvents();

			Assert.Equal("PerformAction(); SetText(\"03/04/2011\"); SetMonth(5); SetYear(2011); SetDay(12); Expand(atList(atText(\"All\"))); "
				+ "Expand(atList(atText(\"All\"), atText(\"North\"))); Select(atList(atText(\"All\"), atText(\"North\"), atText(\"Lille\"))); "
				+ "Goto(\"Contacts\"); ProcessKeyboardAccelerator(\"Ctrl+S\")", steps.ToString());
			// A second read gives null, because reading takes the steps away.
			Assert.Null(Proxy(app.Root).GetProxyEvents());

			TestContext.SetRecorderRunning(false);
			UserDoes(app.NewRecord, "Click");
			// With the recorder off, a click leaves no step.
			Assert.Null(Proxy(app.Root).GetProxyEvents());

			// A raw mouse event on such a proxy is marked IGNORE and does not become a step.
			MouseActionInfo mouse = new MouseActionInfo(MouseActionInfo.UP, 1, false);
			Proxy(app.NewRecord).ProcessMouseEvent(mouse);
			Assert.Equal(MethodSpecification.IGNORE, mouse.GetActionMethodSpecification().GetSpecificationType());
		}

		[Fact]
		public void VerificationData_PerClass()
		{
			UserDoes(app.Name, "SetText", "Acme");
			Assert.Equal("Acme", ((TestDataText)Proxy(app.Name).GetTestData("Text")).GetText());

			// Row 0 of the table holds the column names, as the text test below also shows, so its
			// 4 rows are the names plus three contacts and row 3 is Brown.
			TestDataTable table = (TestDataTable)Proxy(app.Contacts).GetTestData("table");
			Assert.Equal(4, table.GetRowCount());
			Assert.Equal("Brown", table.GetCell(3, 0));
			// List row 2 is Brown; the selected-text table holds the names row and then that row.
			UserDoes(app.Contacts, "SelectRow", 2, "NONE");
			TestDataTable selected = (TestDataTable)Proxy(app.Contacts).GetTestData("selected text");
			Assert.Equal(2, selected.GetRowCount());
			Assert.Equal(new object[] { "Brown", "Oslo" }, new[] { selected.GetCell(1, 0), selected.GetCell(1, 1) });

			TestDataList items = (TestDataList)Proxy(app.Type).GetTestData("list");
			Assert.Equal(new object[] { "Customer", "Partner", "Retired" }, items.GetElements().GetElements());

			// The menu tree has File and Edit at the root, and File's children are New and Open.
			ITestDataTreeNode[] menu = ((TestDataTree)Proxy(app.Menu).GetTestData("menu")).GetTreeNodes().GetRootNodes();
			Assert.Equal(new[] { "File", "Edit" }, Array.ConvertAll(menu, n => n.ToString()));
			Assert.Equal(new[] { "New", "Open" }, Array.ConvertAll(menu[0].GetChildren(), n => n.ToString()));

			// The tree is expanded down to 1.1 first; its data then hold All, All's children North
			// and South, and North's children Paris and Lille.
			UserDoes(app.Territories, "Expand", "1");
			UserDoes(app.Territories, "Expand", "1.1");
			ITestDataTreeNode root = ((TestDataTree)Proxy(app.Territories).GetTestData("tree")).GetTreeNodes().GetRootNodes()[0];
			Assert.Equal("All", root.ToString());
			Assert.Equal(new[] { "North", "South" }, Array.ConvertAll(root.GetChildren(), n => n.ToString()));
			Assert.Equal(new[] { "Paris", "Lille" }, Array.ConvertAll(root.GetChildren()[0].GetChildren(), n => n.ToString()));

			UserDoes(app.Active, "SetOn");
			Assert.True(((State)Proxy(app.Active).GetTestData("state").GetData()).IsSelected());
		}

		[Fact]
		public void VerificationData_TextOfAListWithoutTextIsEveryCellOfItsData()
		{
			// Every cell, names row first, is followed by one space, the last cell included.
			Assert.Equal("Last Name City Smith Paris Jones Rome Brown Oslo ", ((TestDataText)Proxy(app.Contacts).GetTestData("text")).GetText());
		}

		[Fact]
		public void Listener_TakesThePageAsCompleteOnlyWhenEveryFrameIs()
		{
			SiebelCASListener listener = new SiebelCASListener();
			WebBrowser browser = new WebBrowser();
			listener.Attach(browser);
			// Page(Cas, 0) loads with every frame complete; setting the hidden _swecas frame's
			// readyState back to loading makes the whole page incomplete.
			HTMLDocument page = Page(Cas, 0);
			browser.Navigate("http://siebel/sales/start.swe", page);
			Assert.True(listener.GetCASInfoProvider().IsDocumentComplete());

			object hidden = "_swecas";
			((HTMLWindow2)page.frames.item(ref hidden)).Document.readyState = "loading";
			Assert.False(listener.GetCASInfoProvider().IsDocumentComplete());
		}

		[Fact]
		public void DataDrivenCommands_TakeTheCurrentValueFromTheDatapool()
		{
			UserDoes(app.Type, "Select", "Partner");
			// The value chosen is replaced by a datapool reference showing Partner, and the
			// reference's target holds all the picklist items in order.
			MethodSpecification select = Proxy(app.Type).GetDataDrivableCommand();
			Assert.Equal("Select(dpRef(\"Partner\"))", select.ToString());
			Assert.Equal(new object[] { "Customer", "Partner", "Retired" }, (object[])((MethodSpecification)select.GetArgs()[0]).GetTarget());
			UserDoes(app.Name, "SetText", "Acme");
			Assert.Equal("SetText(dpRef(\"Acme\"))", Proxy(app.Name).GetDataDrivableCommand().ToString());
		}

		[Fact]
		public void TestObjects_ReachTheirProxies()
		{
			// The test object is found by application name and shares the application's session
			// id.
			SiebApplicationTestObject application = SiebApplicationTestObject.GetSiebelApplication("Siebel Sales");
			Assert.Equal(Cas.SessionId, application.GetSessionId());
			// Screens, views, applets and controls are reached by name through indexers, and
			// SetText on the leaf reaches the application.
			SiebViewTestObject view = application.Screens["Accounts Screen"].Views["Account List View"];
			SiebAppletTestObject form = view.Applets["Account Form Applet"];
			SiebTextTestObject name = (SiebTextTestObject)form.Controls["Name"];
			name.SetText("Acme");
			Assert.Equal("Acme", app.Name["Text"]);
			Assert.IsType<SiebPageTabsTestObject>(application.TabPage);

			// The task pane is found by name and class; its first task is Create Account, and it
			// holds one SiebTaskLink.
			SiebTaskUIPaneTestObject pane = (SiebTaskUIPaneTestObject)application.GetChildOfNameAndType("Task Pane", "SiebTaskUIPane");
			Assert.Equal("Create Account", pane.GetTaskByIndex(0));
			Assert.Equal(1, pane.GetClassCount("SiebTaskLink"));
		}

		[Fact]
		public void HandOff_FromTheActiveXAndWinDomains_GivesTheSiebelObjectLastAddressed()
		{
			// An object element carrying the picklist's HTML id is hosted by the ActiveX domain at
			// (10, 20, 200, 24), so the point (15, 25) used below falls inside it.
			mshtml.HTMLObjectElement element = new mshtml.HTMLObjectElement(app.Type.HtmlId, null);
			IEHtmlObjectElementProxy elementProxy = new IEHtmlObjectElementProxy(System.Runtime.InteropServices.Marshal.GetIUnknownForObject(element));
			ActiveXTestDomainImplementation activeX = new ActiveXTestDomainImplementation();
			object control = new object();
			activeX.Host(control, elementProxy, new Rectangle(10, 20, 200, 24));
			SiebelActiveXObjectProxy proxy = new SiebelActiveXObjectProxy(activeX, new ThreadChannel(IntPtr.Zero, 1), control);

			object child = proxy.GetChildAtPoint(new Point(15, 25));

			Assert.IsType<SiebPicklistProxy>(child);
			// The returned proxy's unique id is the picklist's ODS.
			Assert.Equal(app.Type.ODS, ((ProxyTestObject)child).GetUniqueId());

			WinTestDomainImplementation win = new WinTestDomainImplementation();
			IWinControl browserWindow = new AccessibilityObject(new IntPtr(0x5150));
			// From the Win domain, the forwarding proxy's id spells out the full path from
			// application to picklist as nested Obj elements, while the nav-drop proxy gives the
			// picklist's own ODS.
			ProxyTestObject forwarded = (ProxyTestObject)new SiebelForwardingProxy(win, win.GetChannel(browserWindow.HWND), browserWindow).GetChildAtPoint(new Point(15, 25));
			Assert.Equal("<Obj ClassName=\"SiebApplication\" RepositoryName=\"Siebel Sales\"><Obj ClassName=\"SiebScreen\" RepositoryName=\"Accounts Screen\">"
				+ "<Obj ClassName=\"SiebView\" RepositoryName=\"Account List View\"><Obj ClassName=\"SiebApplet\" RepositoryName=\"Account Form Applet\">"
				+ "<Obj ClassName=\"SiebPicklist\" RepositoryName=\"Type\" /></Obj></Obj></Obj></Obj>", forwarded.GetUniqueId());
			ProxyTestObject dropped = (ProxyTestObject)new SiebelNavDropProxy(win, win.GetChannel(browserWindow.HWND), browserWindow).GetChildAtPoint(new Point(15, 25));
			Assert.Equal(app.Type.ODS, dropped.GetUniqueId());

			// GetFromId keeps the HTML id and the class name it was given.
			SiebelWrapperObject byId = SiebelWrapperObject.GetFromId(app.Type.HtmlId, "SiebPicklist", Rectangle.Empty);
			Assert.Equal(new[] { app.Type.HtmlId, "SiebPicklist" }, new[] { byId.HtmlId, byId.ActiveXClassName });
		}

		[Fact]
		public void UnnamedApplication_TakesTheNameStoredForTheLastNamedOne()
		{
			// The stored name fills in for an application whose repository name is empty.
			RFTConfig.SetStringValue("DefaultSiebelApplicationName", "Siebel Sales");
			Cas.Root = new CASObject("SiebApplication", "");
			IEnumerator top = Domain.GetTopLevelObjects();
			Assert.True(top.MoveNext());
			Assert.Equal("Siebel Sales", ((ProxyTestObject)top.Current).GetDescriptiveName());

			CASObject name = Cas.Root.Add("SiebText", "Name");
			// With the object dump cleared, the ODS built from the id still carries the stored
			// application name, and the stored setting is unchanged afterwards.
			SiebelWrapperObject.SetObjectDump(null);
			Assert.Contains("RepositoryName=\"Siebel Sales\"", SiebelWrapperObject.GetFromId(name.HtmlId, "SiebText", Rectangle.Empty).ODS);
			Assert.Equal("Siebel Sales", RFTConfig.GetStringValue("DefaultSiebelApplicationName", null));
		}
	}
}
