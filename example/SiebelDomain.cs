// Does the host's part for the Siebel domain (parts 002 and 012) on the Siebel stand-in: a browser
// shows a Siebel page whose hidden frame holds the application's automation object (element S_CAS);
// part 012's listener follows the browser, the domain is loaded through its loader and the CAS
// information provider is published, as InfestSiebel does (its last step, the user32 listener window,
// is not run here). Then the domain's top-level object and a mapped object are found.
using System;
using System.Collections;
using System.IO;
using Interop.cascomLib;
using Interop.Shdocvw;
using mshtml;
using MelleVan.Ft.Domain;
using MelleVan.Ft.Domain.Siebel;
using MelleVan.Ft.Domain.Siebel.Internal;
using MelleVan.Ft.Sys;

namespace Example
{
	public static class SiebelDomain
	{
		public static void Load()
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
		}

		private static IMappedTestObject Mapped(string className, string repositoryName)
		{
			Hashtable properties = new Hashtable();
			properties["ClassName"] = className;
			properties["RepositoryName"] = repositoryName;
			return new MappedTestObject(properties);
		}
	}
}
