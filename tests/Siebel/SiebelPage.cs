using System.Collections;
using System.IO;
using Interop.cascomLib;
using Interop.Shdocvw;
using mshtml;
using MelleVan.Ft.Domain;
using MelleVan.Ft.Domain.Siebel;
using MelleVan.Ft.Domain.Siebel.Internal;
using MelleVan.Ft.Sys;

namespace Tests.Siebel
{
	/// <summary>
	/// The browser process as the Siebel domain meets it, set up once (part 002 caches the provider
	/// for the process): a page whose hidden frame holds the application's automation object, part
	/// 012's listener following the browser, the domain loaded through its loader, the provider
	/// published and the proxy registrations handed to the domain. Each test then puts a fresh
	/// application (<see cref="Fresh"/>) into the automation object.
	/// </summary>
	internal static class SiebelPage
	{
		public static readonly CASAutomation Cas = new CASAutomation(null);
		public static readonly SiebelCASListener Listener = new SiebelCASListener();
		public static readonly string Registrations = Path.Combine(Path.GetDirectoryName(typeof(SiebelTestDomainImplementation).Assembly.Location), "SiebelProxies.txt");

		static SiebelPage()
		{
			WebBrowser browser = new WebBrowser();
			Listener.Attach(browser);
			SiebelTestDomainLoader.Load();
			SiebelCASProviderMarshalHelper.MarshallCASInfoProvider(Listener);
			browser.Navigate("http://siebel/sales/start.swe", Page(Cas, 0));
			ProxyRegistrations.RegisterWith(Domain, Registrations);
		}

		/// <summary>A page with a visible frame and a frame of the given height holding the automation object.</summary>
		public static HTMLDocument Page(object automation, int casFrameHeight)
		{
			HTMLDocument page = new HTMLDocument();
			page.AddFrame("_sweview", 600);
			page.AddFrame("_swecas", casFrameHeight).Document.Add(new HTMLObjectElement("S_CAS", automation));
			return page;
		}

		public static SiebelTestDomainImplementation Domain
		{
			get { return (SiebelTestDomainImplementation)TestContext.GetRunningTestContext().FindDomainImplementation("Siebel"); }
		}

		public static ISiebelCASInfoProvider Provider
		{
			get { return SiebelInfoProviderHelper.GetSiebelCASInfoProvider(); }
		}

		/// <summary>Puts <paramref name="app"/> into the automation object, at version 8.1.1, with no recording.</summary>
		public static SiebelApp Fresh(SiebelApp app)
		{
			Cas.Root = app.Root;
			Cas.Version = "8.1.1";
			Cas.Busy = false;
			TestContext.SetRecorderRunning(false);
			string err;
			Provider.StopRecording(out err);
			Provider.ClearCASInfo();
			SiebelWrapperObject.SetObjectDump(null);
			return app;
		}

		/// <summary>The proxy the domain gives the object (through its ODS, as the domain's own calls do).</summary>
		public static SiebelObjectProxy Proxy(CASObject o)
		{
			return (SiebelObjectProxy)Domain.GetProxy(SiebelWrapperObject.Get(o.ODS, System.Drawing.Rectangle.Empty));
		}

		public static IMappedTestObject Mapped(string className, object repositoryName)
		{
			Hashtable properties = new Hashtable();
			properties["ClassName"] = className;
			properties["RepositoryName"] = repositoryName;
			return new MappedTestObject(properties);
		}

		/// <summary>What the user does in the application: the action goes through the automation object as a Submit.</summary>
		public static void UserDoes(CASObject o, string method, params object[] args)
		{
			object ret;
			string err;
			int code = Cas.Submit(o.ODS, method, args.Length == 1 ? args[0] : args.Length == 0 ? null : args, out ret, out err);
			if (code != 0)
				throw new System.InvalidOperationException(err);
		}
	}

	/// <summary>A small Siebel Sales application.</summary>
	internal class SiebelApp
	{
		public readonly CASObject Root = new CASObject("SiebApplication", "Siebel Sales");
		public readonly CASObject PageTabs, Menu, Screen, View, Form, Name, Active, Type, NewRecord, StartDate, Territories, Contacts, TaskPane;

		public SiebelApp()
		{
			PageTabs = Root.Add("SiebPageTabs", "PageTabs");
			PageTabs.AddItem("Accounts Screen", "Accounts").AddItem("Account List View", "My Accounts");
			PageTabs.AddItem("Contacts Screen", "Contacts").AddItem("Contact List View", "My Contacts");
			Menu = Root.Add("SiebMenu", "Menu");
			CASItem file = Menu.AddItem("File");
			file.AddItem("New");
			file.AddItem("Open");
			Menu.AddItem("Edit").AddItem("Copy");
			TaskPane = Root.Add("SiebTaskUIPane", "Task Pane");
			TaskPane.Add("SiebTaskLink", "Create Account").AddItem("Step 1");
			Screen = Root.Add("SiebScreen", "Accounts Screen", "Accounts");
			View = Screen.Add("SiebView", "Account List View", "My Accounts");
			Form = View.Add("SiebApplet", "Account Form Applet", "Account");
			Name = Form.Add("SiebText", "Name");
			Active = Form.Add("SiebCheckbox", "Active");
			Type = Form.Add("SiebPicklist", "Type");
			Type.AddItem("Customer");
			Type.AddItem("Partner");
			Type.AddItem("Retired").Enabled = false;
			NewRecord = Form.Add("SiebButton", "NewRecord", "New");
			StartDate = Form.Add("SiebCalendar", "Start Date");
			Territories = Form.Add("SiebTree", "Territories");
			CASItem all = Territories.AddItem("All");
			CASItem north = all.AddItem("North");
			north.AddItem("Paris");
			north.AddItem("Lille");
			all.AddItem("South");
			Contacts = View.Add("SiebApplet", "Contact List Applet").Add("SiebList", "Contacts");
			Contacts.Add("SiebText", "Last Name");
			Contacts.Add("SiebText", "City");
			Contacts.AddRow("Smith", "Paris").AddRow("Jones", "Rome").AddRow("Brown", "Oslo");
		}
	}
}
