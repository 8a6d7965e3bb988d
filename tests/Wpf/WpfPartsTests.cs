using System;
using System.Collections;
using System.IO;
using MelleVan.Ft.Domain.Net.Wpf;
using MelleVan.Ft.Sys;
using MelleVan.Ft.Value;
using MelleVan.Ft.Value.Property;
using Xunit;

namespace Tests.Wpf
{
	/// <summary>
	/// The parts of 005/006 that run without WPF (Mono has no PresentationCore/PresentationFramework):
	/// the property converters of WindowsBase values, reached by the host through the converter
	/// registered for the property's class; the month names of the Calendar's recorded texts; and
	/// the proxy registrations that the .NET domain is handed. The proxies themselves cast their
	/// objects to WPF types, so they are joined up in the code, not run here.
	/// </summary>
	public class WpfPartsTests
	{
		[Fact]
		public void ConvertersRegisteredForWpfPointAndSizeGiveHostValues()
		{
			RegisteredConverters.Register(new WpfPointPropertyConverter());
			RegisteredConverters.Register(new SizePropertyConverter());

			Assert.Equal(new DPoint(10.5, 3.25), RegisteredConverters.ForPropertyClass(typeof(System.Windows.Point)).Convert(new System.Windows.Point(10.5, 3.25)));
			Assert.Equal(new MelleVan.Ft.Value.Size(4, 2.5), RegisteredConverters.ForPropertyClass(typeof(System.Windows.Size)).Convert(new System.Windows.Size(4, 2.5)));
		}

		[Fact]
		public void CalendarMonthNamesGoBothWays()
		{
			// CalenderItemProxy records "MONTH <name> <year>" and parses the name back.
			Assert.Equal("Mar", WpfUtil.GetMonth(new DateTime(2021, 3, 14)));
			Assert.Equal(3, WpfUtil.GetMonth("Mar"));
			Assert.Equal(0, WpfUtil.GetMonth("March"));
		}

		[Fact]
		public void ShippedRegistrationsNameProxiesOfTheParts()
		{
			string dir = AppDomain.CurrentDomain.BaseDirectory;
			ArrayList registrations = ProxyRegistrations.Read(Path.Combine(dir, "WpfProxyRegistrations.txt"));
			registrations.AddRange(ProxyRegistrations.Read(Path.Combine(dir, "Net4ControlsProxyRegistrations.txt")));

			Assert.Equal("MelleVan.Ft.Domain.Net.Wpf.ListViewProxy,MelleVan.Ft.Domain.Net.Wpf", ProxyRegistrations.FindProxyName(registrations, "System.Windows.Controls.ListView"));
			// Resolved as ProxyRegistrations.CreateProxy resolves a proxy name, which loads the part's assembly.
			foreach (Proxy2 registration in registrations)
				Assert.True(FtReflection.GetTypeForQualifiedName(registration.GetProxy()) != null, registration.ToString());
		}
	}
}
