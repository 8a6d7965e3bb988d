// The host's part for part 013: loads the SAP GUI domain through its own entry.
using System;
using System.Collections;
using System.IO;
using MelleVan.Ft.Sys;

namespace Example
{
	public static class SapDomain
	{
		/// <summary>
		/// Part 013: the SAP GUI domain, created, added and given its proxy registrations as the host
		/// does. SAP GUI's scripting engine is the SAP GUI stand-in's application (one session with a
		/// text field), handed to the domain's SAPUtils where the host has no running object table.
		/// </summary>
		public static void Load(TestContext context)
		{
			var sap = new MelleVan.Ft.Domain.SAP.SAPTestDomainImplementation();
			context.AddDomainImplementation(sap);
			ProxyRegistrations.RegisterWith(sap, Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SAPProxies.txt"));

			var application = new Interop.SAPScripting.GuiApplicationClass();
			var session = application.AddConnection("DEV", "DEV 00").AddSession();
			session.MainWindow.UserArea.Add(new Interop.SAPScripting.GuiTextFieldClass("USER", "sap*"));
			MelleVan.Ft.Domain.SAP.SAPUtils.Instance.SetScriptingEngine(application);

			MelleVan.Ft.Domain.TestDomainImplementation domain = context.FindDomainImplementation("SAP");
			IEnumerator frames = domain.GetTopLevelObjects();
			while (frames.MoveNext())
			{
				var frame = (MelleVan.Ft.Domain.ProxyTestObject)frames.Current;
				Console.WriteLine("SAP top-level object: " + frame.GetType().Name + " " + frame.GetProperty("Id")
					+ " (" + frame.GetTestObjectClassName() + ", " + frame.GetMappableChildren().Length + " mappable children)");
			}
			MelleVan.Ft.Domain.FindResult found = domain.Find(new MelleVan.Ft.Domain.IMappedTestObject[] {
				new MelleVan.Ft.Domain.MappedTestObject(new Hashtable { { ".connectionNumber", 0 }, { ".sessionNumber", 0 }, { "Id", "/wnd[0]" } }),
				new MelleVan.Ft.Domain.MappedTestObject(new Hashtable { { "Id", "/usr" } }),
				new MelleVan.Ft.Domain.MappedTestObject(new Hashtable { { "Id", "/txtUSER" } }) });
			MelleVan.Ft.Domain.ProxyTestObject field = found.GetFoundObjects()[0];
			Console.WriteLine("SAP find /wnd[0]/usr/txtUSER: status " + found.GetStatus() + ", " + field.GetType().Name
				+ ", text data \"" + field.GetTestData("text") + "\"");

		}
	}
}
