// Does the host's part for the Siebel domain (parts 002 and 012) on the Siebel stand-in: a browser
// shows a Siebel page whose hidden frame holds the application's automation object (element S_CAS);
// part 012's listener follows the browser, the domain is loaded through its loader and the CAS
// information provider is published, as InfestSiebel does (its last step, the user32 listener window,
// is not run here). Then each job of the domain is run once and what came back is printed.
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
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
using MelleVan.Ft.Sys;

namespace Example
{
	public static class Siebel
	{
		public static void Run()
		{
			// The application and the page that shows it.
			CASObject app = new CASObject("SiebApplication", "Siebel Sales");
			CASObject applet = app.Add("SiebScreen", "Accounts Screen", "Accounts")
				.Add("SiebView", "Account List View")
				.Add("SiebApplet", "Account Form Applet", "Account");
			CASObject name = applet.Add("SiebText", "Name");
			CASObject type = applet.Add("SiebPicklist", "Type");
			type.AddItem("Customer");
			type.AddItem("Partner");
			type.AddItem("Retired").Enabled = false;
			CASObject newRecord = applet.Add("SiebButton", "NewRecord", "New");
			CASObject list = applet.Add("SiebList", "Contacts");
			list.Add("SiebText", "Last Name");
			list.Add("SiebText", "City");
			list.AddRow("Smith", "Paris").AddRow("Jones", "Rome");
			CASAutomation cas = new CASAutomation(app);
			HTMLDocument page = new HTMLDocument();
			page.AddFrame("_sweview", 600);
			page.AddFrame("_swecas", 0).Document.Add(new HTMLObjectElement("S_CAS", cas));
			WebBrowser browser = new WebBrowser();

			// Part 012 in the browser process: follow the browser, load the domain, publish the provider.
			SiebelCASListener listener = new SiebelCASListener();
			listener.Attach(browser);
			SiebelTestDomainLoader.Load();
			SiebelCASProviderMarshalHelper.MarshallCASInfoProvider(listener);
			browser.Navigate("http://siebel/sales/start.swe", page);

			// The host hands the domain its proxy registrations.
			SiebelTestDomainImplementation domain = (SiebelTestDomainImplementation)TestContext.GetRunningTestContext().FindDomainImplementation("Siebel");
			string registrations = Path.Combine(Path.GetDirectoryName(typeof(SiebelTestDomainImplementation).Assembly.Location), "SiebelProxies.txt");
			ProxyRegistrations.RegisterWith(domain, registrations);
			Console.WriteLine("siebel: domain loaded: " + domain.GetName());

			// Find and map.
			IEnumerator top = domain.GetTopLevelObjects();
			top.MoveNext();
			SiebelObjectProxy root = (SiebelObjectProxy)top.Current;
			Console.WriteLine("siebel: top-level object: " + root.GetType().Name + " " + root.GetDescriptiveName());
			FindResult found = domain.Find(new IMappedTestObject[] { Mapped("SiebApplication", "Siebel Sales"), Mapped("SiebScreen", "Accounts Screen"),
				Mapped("SiebView", "Account List View"), Mapped("SiebApplet", "Account Form Applet"), Mapped("SiebText", "Name") });
			SiebelObjectProxy text = (SiebelObjectProxy)found.GetFoundObjects()[0];
			Console.WriteLine("siebel: find status " + found.GetStatus() + ": " + text.GetType().Name + " " + text.GetDescriptiveName() + ", CAS time-out " + cas.TimeOut);
			DescribedObject described = new DescribedObject();
			described.SetProperty(".window", 0L);
			described.SetProperty(".tid", 1);
			described.SetProperty("HTMLID", type.HtmlId);
			SiebelObjectProxy picklist = (SiebelObjectProxy)domain.getDescribedObject(described);
			Console.WriteLine("siebel: described object " + type.HtmlId + ": " + picklist.GetType().Name + " " + picklist.GetDescriptiveName());

			// Describe.
			Console.WriteLine("siebel: applet children: " + Names(text.GetParent().GetChildren()) + "; parent of Name: " + text.GetParent().GetDescriptiveName()
				+ "; role " + text.GetRole() + "; IsEnabled " + text.GetProperty("IsEnabled"));

			// Play back, and record while the recorder runs.
			TestContext.SetRecorderRunning(true);
			string err;
			SiebelInfoProviderHelper.GetSiebelCASInfoProvider().StartRecording(out err);
			((SiebTextProxy)text).SetText("Acme");
			((SiebPicklistProxy)picklist).Select("Partner");
			Console.WriteLine("siebel: after SetText and Select: Name=" + name["Text"] + ", Type=" + type["ActiveItem"]);
			try
			{
				((SiebPicklistProxy)picklist).Select("Retired");
			}
			catch (SiebelMethodExecutionFailureException e)
			{
				Console.WriteLine("siebel: Select(\"Retired\") -> " + e.GetType().Name);
			}
			try
			{
				((SiebButtonProxy)domain.GetProxy(SiebelWrapperObject.Get(newRecord.ODS, Rectangle.Empty))).PerformAction();
			}
			catch (TypeLoadException e)
			{
				Console.WriteLine("siebel: PerformAction: click submitted (CAS op " + cas.LastOpId + "), then ClearFocus -> " + e.GetType().Name + " (Win32, not here)");
			}
			Console.WriteLine("siebel: recorded: " + text.GetProxyEvents());
			SiebelInfoProviderHelper.GetSiebelCASInfoProvider().StopRecording(out err);
			TestContext.SetRecorderRunning(false);

			// Verification data and the datapool command.
			SiebelObjectProxy contacts = (SiebelObjectProxy)domain.GetProxy(SiebelWrapperObject.Get(list.ODS, Rectangle.Empty));
			MelleVan.Ft.Vp.Impl.TestDataTable table = (MelleVan.Ft.Vp.Impl.TestDataTable)contacts.GetTestData("table");
			Console.WriteLine("siebel: list table data: " + table.GetRowCount() + " rows, row 1: " + table.GetCell(1, 0) + " " + table.GetCell(1, 1)
				+ "; Name text data: " + ((MelleVan.Ft.Vp.Impl.TestDataText)text.GetTestData("Text")).GetText() + "; datapool: " + text.GetDataDrivableCommand());

			// Script side: the test objects reach their proxies.
			SiebApplicationTestObject appTo = SiebApplicationTestObject.GetSiebelApplication("Siebel Sales");
			SiebScreenTestObject screenTo = appTo.Screens["Accounts Screen"];
			Console.WriteLine("siebel: test objects: " + appTo.GetType().Name + " -> screen " + screenTo.GetProperty("RepositoryName")
				+ ", session " + (appTo.GetSessionId() == cas.SessionId));

			// Hand-off on hit-test: the ActiveX control in the page's OBJECT element, then a Win32 window of the browser.
			ActiveXTestDomainImplementation activeX = new ActiveXTestDomainImplementation();
			object control = new object();
			activeX.Host(control, new IEHtmlObjectElementProxy(Marshal.GetIUnknownForObject(new HTMLObjectElement(name.HtmlId, null))), new Rectangle(10, 20, 200, 24));
			ProxyTestObject hit = (ProxyTestObject)new SiebelActiveXObjectProxy(activeX, root.GetChannel(), control).GetChildAtPoint(new Point(15, 25));
			WinTestDomainImplementation win = new WinTestDomainImplementation();
			IWinControl window = new AccessibilityObject(new IntPtr(0x5150));
			ProxyTestObject dropped = (ProxyTestObject)new SiebelNavDropProxy(win, win.GetChannel(window.HWND), window).GetChildAtPoint(new Point(15, 25));
			Console.WriteLine("siebel: hand-off: ActiveX element " + name.HtmlId + " -> " + hit.GetType().Name + " " + hit.GetDescriptiveName()
				+ "; Win nav drop-down -> " + dropped.GetType().Name + " " + dropped.GetDescriptiveName());
		}

		private static IMappedTestObject Mapped(string className, string repositoryName)
		{
			Hashtable properties = new Hashtable();
			properties["ClassName"] = className;
			properties["RepositoryName"] = repositoryName;
			return new MappedTestObject(properties);
		}

		private static string Names(ProxyTestObject[] proxies)
		{
			string[] names = new string[proxies.Length];
			for (int i = 0; i < names.Length; i++)
				names[i] = proxies[i].GetDescriptiveName();
			return string.Join(", ", names);
		}
	}
}
