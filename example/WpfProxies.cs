// The host's part for parts 006 and 005: hands the WPF proxy registrations shipped beside the parts
// to the .NET domain (together with the ones it has, since RegisterProxies replaces them), and
// registers the WPF property converters under their source classes. WPF itself does not exist under
// Mono, so no WPF object is made here.
using System;
using System.Collections;
using System.IO;
using MelleVan.Ft.Domain;
using MelleVan.Ft.Sys;
using MelleVan.Ft.Value.Property;

namespace Example
{
	public static class WpfProxies
	{
		public static void Load(TestContext context)
		{
			TestDomainImplementation net = context.FindDomainImplementation("Net");
			ArrayList registrations = new ArrayList(net.GetProxyRegistrations());
			int before = registrations.Count;
			registrations.AddRange(ProxyRegistrations.Read(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "WpfProxyRegistrations.txt")));
			registrations.AddRange(ProxyRegistrations.Read(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Net4ControlsProxyRegistrations.txt")));
			net.RegisterProxies(registrations.GetEnumerator());
			Console.WriteLine("domain " + net.GetName() + ": " + (registrations.Count - before) + " WPF proxy registrations added");

			IConvertPropertyClass[] converters = {
				new WpfPointPropertyConverter(), new SizePropertyConverter(), new WpfColorPropertyConverter(),
				new SolidColorBrushPropertyConverter(), new GradientBrushPropertyConverter(), new LinearGradientBrushPropertyConverter(),
				new GeometryPropertyConverter(), new EllipseGeometryPropertyConverter() };
			foreach (IConvertPropertyClass converter in converters)
				RegisteredConverters.Register(converter);
			Console.WriteLine("WPF property converters registered: " + converters.Length);
		}
	}
}
