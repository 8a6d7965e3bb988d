using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using MelleVan.Ft.Domain.Net.Wpf;
using MelleVan.Ft.Script;
using MelleVan.Ft.Sys;
using MelleVan.Ft.Value;
using MelleVan.Ft.Value.Property;
using Xunit;
using MethodInfo = System.Reflection.MethodInfo;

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

		/// <summary>
		/// Each step that the WPF proxies record (its name and the types of its arguments, listed by the
		/// class that records it or that it is recorded against) finds, on every registered proxy type
		/// that inherits that class, a public member that playback can call: the name with its first
		/// letter upper-cased, taking those arguments. Under Mono a proxy type deriving from
		/// FrameworkElementProxy can't be set up (a field has a WPF type), so its methods can't be
		/// listed: they are read one by one from the assemblies' method definitions, and those with a
		/// WPF type in their signature are passed over (no recorded step takes one).
		/// </summary>
		[Fact]
		public void EveryRecordedWpfStepHasAPlaybackMemberOnEachRegisteredProxy()
		{
			// M modifiers, N click count, P client point, S subitem (a scroll-bar part, or the subitem a
			// subclass names), D screen point (what the recorded drop step gives) or whole-pixel client
			// point, A action, L list, T text. FrameworkElementProxy records no point (the centre), a
			// client point or a subitem.
			List<string> element = new List<string> { "click()", "click(M)", "doubleClick()", "doubleClick(M)", "hover()", "getScreenPoint()",
				"dragToScreenPoint(D)", "dragToScreenPoint(M,D)", "nClickDragToScreenPoint(N,M,D)", "nClickDragToScreenPoint(N,M,D,D)" };
			foreach (string at in new[] { "P", "S" })
			{
				element.AddRange(new[] { "click(" + at + ")", "click(M," + at + ")", "doubleClick(" + at + ")", "doubleClick(M," + at + ")", "nClick(N,M," + at + ")",
					"hover(" + at + ")", "getScreenPoint(" + at + ")", "dragToScreenPoint(" + at + ",D)", "dragToScreenPoint(M," + at + ",D)", "nClickDragToScreenPoint(N,M," + at + ",D)" });
				foreach (string to in new[] { "P", "S" })
					element.AddRange(new[] { "drag(" + at + "," + to + ")", "drag(M," + at + "," + to + ")", "nClickDrag(N,M," + at + "," + to + ")" });
			}
			const string WPF = "MelleVan.Ft.Domain.Net.Wpf.";
			Dictionary<string, string[]> recorded = new Dictionary<string, string[]>
			{
				{ WPF + "FrameworkElementProxy", element.ToArray() },
				{ WPF + "HyperlinkProxy", new[] { "click()", "click(M)" } },
				{ WPF + "DataGridProxy", new[] { "drag(L)", "drag(M,L)", "setState(A,S)" } },
				{ WPF + "ExpanderProxy", new[] { "setState(A)" } },
				{ WPF + "TreeViewProxy", new[] { "setState(A,L)" } },
				{ WPF + "RibbonMenuButtonProxy", new[] { "clickDropDown()", "clickDropDown(M)" } },
				{ WPF + "ListBoxProxy", new[] { "Select(T)", "Select(N)" } },
				{ WPF + "ComboBoxProxy", new[] { "Select(T)", "SetText(T)" } },
				{ WPF + "DatePickerProxy", new[] { "SetText(T)" } },
				// ElementHostProxy: the .NET domain's control records client points.
				{ "MelleVan.Ft.Domain.Net.ControlProxy", new[] { "click(D)", "click(M,D)", "doubleClick(D)", "doubleClick(M,D)", "nClick(N,M,D)", "drag(D,D)", "drag(M,D,D)",
					"dragToScreenPoint(D,D)", "dragToScreenPoint(M,D,D)", "nClickDrag(N,M,D,D)", "nClickDragToScreenPoint(N,M,D,D)", "hover(D)", "getScreenPoint(D)" } },
			};
			Dictionary<char, Type> types = new Dictionary<char, Type> { { 'M', typeof(MouseModifiers) }, { 'N', typeof(int) }, { 'P', typeof(DPoint) }, { 'S', typeof(Subitem) },
				{ 'D', typeof(System.Drawing.Point) }, { 'A', typeof(MelleVan.Ft.Script.Action) }, { 'L', typeof(List) }, { 'T', typeof(string) } };

			string dir = AppDomain.CurrentDomain.BaseDirectory;
			ArrayList registrations = ProxyRegistrations.Read(Path.Combine(dir, "WpfProxyRegistrations.txt"));
			registrations.AddRange(ProxyRegistrations.Read(Path.Combine(dir, "Net4ControlsProxyRegistrations.txt")));
			List<Type> proxies = registrations.Cast<Proxy2>().Select(r => FtReflection.GetTypeForQualifiedName(r.GetProxy())).Distinct().ToList();
			HashSet<Assembly> wpf = new HashSet<Assembly>(proxies.Select(t => t.Assembly));
			Dictionary<Type, List<MethodInfo>> declared = new Dictionary<Type, List<MethodInfo>>();
			foreach (Assembly assembly in wpf)
				AddDeclaredMethods(assembly.ManifestModule, declared);

			List<string> missing = new List<string>();
			foreach (Type proxy in proxies)
			{
				List<Type> chain = new List<Type>();
				for (Type level = proxy; level != null; level = level.BaseType)
					chain.Add(level);
				List<MethodInfo> methods = chain.SelectMany(level => !wpf.Contains(level.Assembly)
					? level.GetMethods(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)
					: declared.ContainsKey(level) ? declared[level].ToArray() : new MethodInfo[0]).ToList();
				foreach (string step in chain.Where(level => recorded.ContainsKey(level.FullName)).SelectMany(level => recorded[level.FullName]))
				{
					int open = step.IndexOf('(');
					string name = char.ToUpperInvariant(step[0]) + step.Substring(1, open - 1);
					Type[] args = step.Substring(open).Where(types.ContainsKey).Select(c => types[c]).ToArray();
					if (!methods.Any(m => m.Name == name && m.GetParameters().Length == args.Length
							&& m.GetParameters().Select((p, i) => p.ParameterType.IsAssignableFrom(args[i])).All(fits => fits)))
						missing.Add(proxy.Name + "." + step);
				}
			}
			Assert.Empty(missing);
		}

		/// <summary>The public instance methods each type of the module declares, read from the module's method definitions one by one.</summary>
		private static void AddDeclaredMethods(Module module, Dictionary<Type, List<MethodInfo>> declared)
		{
			for (int row = 1; ; row++)
			{
				try
				{
					MethodInfo method = module.ResolveMethod(0x06000000 | row) as MethodInfo;
					if (method == null || !method.IsPublic || method.IsStatic)
						continue;
					method.GetParameters();
					if (!declared.ContainsKey(method.DeclaringType))
						declared[method.DeclaringType] = new List<MethodInfo>();
					declared[method.DeclaringType].Add(method);
				}
				catch (ArgumentException)
				{
					return; // past the last method definition
				}
				catch (Exception)
				{
					// a WPF type in the method's signature (or its declaring type's): Mono has none
				}
			}
		}
	}
}
