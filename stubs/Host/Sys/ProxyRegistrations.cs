// Stand-in for the host test tool: which proxy class wraps which class of the application. The
// real host keeps this in its own configuration; here each domain part ships it as a plain text
// file beside its sources, which ProxyRegistrations reads.
//
// File format (UTF-8 text, one registration per line):
//
//     # a comment; blank lines are skipped too
//     <proxy type full name> <- <class name> [, <class name> ...]
//
// e.g.
//     MelleVan.Ft.Domain.Net.DataGridViewProxy <- System.Windows.Forms.DataGridView
//     MelleVan.Ft.Domain.SAP.SAPGuiButtonProxy <- GuiButton
//
// The class names are the keys the domain looks proxies up by (a .NET class's full name, a
// Siebel ClassName, a SAP GUI Type, a UI Automation ControlType name ...), separated by commas
// and/or blanks. A proxy may have several lines; each line gives one Proxy2.
using System;
using System.Collections;
using System.IO;
using System.Reflection;
using MelleVan.Ft.Domain;

namespace MelleVan.Ft.Sys
{
	/// <summary>One registration: a proxy type name and the class names it wraps.</summary>
	public partial class Proxy2
	{
		private readonly string proxy;
		private readonly ArrayList classes;

		public Proxy2(string proxy, params string[] classes)
		{
			this.proxy = proxy;
			this.classes = new ArrayList(classes ?? new string[0]);
		}

		/// <summary>The class names (strings) that the proxy wraps.</summary>
		public ArrayList GetClasses()
		{
			return classes;
		}

		/// <summary>The proxy's type name.</summary>
		public string GetProxy()
		{
			return proxy;
		}

		public override string ToString()
		{
			return proxy + " <- " + string.Join(", ", (string[])classes.ToArray(typeof(string)));
		}
	}

	/// <summary>Reads proxy registration files (format at the top of this file) and uses them.</summary>
	public static partial class ProxyRegistrations
	{
		public const string ARROW = "<-";

		/// <summary>The registrations (Proxy2) in the file at <paramref name="path"/>.</summary>
		public static ArrayList Read(string path)
		{
			using (StreamReader reader = new StreamReader(path))
				return Read(reader, path);
		}

		/// <summary>The registrations (Proxy2) read from <paramref name="reader"/>; <paramref name="source"/> names it in errors.</summary>
		public static ArrayList Read(TextReader reader, string source)
		{
			ArrayList registrations = new ArrayList();
			string line;
			int number = 0;
			while ((line = reader.ReadLine()) != null)
			{
				++number;
				line = line.Trim();
				if (line.Length == 0 || line.StartsWith("#", StringComparison.Ordinal))
					continue;
				int arrow = line.IndexOf(ARROW, StringComparison.Ordinal);
				string proxy = arrow < 0 ? "" : line.Substring(0, arrow).Trim();
				string[] classes = arrow < 0 ? new string[0]
					: line.Substring(arrow + ARROW.Length).Split(new char[] { ',', ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
				if (proxy.Length == 0 || proxy.IndexOfAny(new char[] { ' ', '\t' }) >= 0 || classes.Length == 0)
					throw new FormatException(source + "(" + number + "): expected '<proxy type> <- <class name>[, <class name> ...]', found: " + line);
				registrations.Add(new Proxy2(proxy, classes));
			}
			return registrations;
		}

		/// <summary>Reads the file at <paramref name="path"/> and hands its registrations to <paramref name="domain"/>'s RegisterProxies.</summary>
		public static void RegisterWith(TestDomainImplementation domain, string path)
		{
			domain.RegisterProxies(Read(path).GetEnumerator());
		}

		/// <summary>The proxy type name registered for <paramref name="className"/>, or null.</summary>
		public static string FindProxyName(IEnumerable registrations, string className)
		{
			foreach (Proxy2 registration in registrations)
				if (registration.GetClasses().Contains(className))
					return registration.GetProxy();
			return null;
		}

		/// <summary>
		/// The proxy type name registered for <paramref name="type"/>, or else for its nearest base class
		/// (each by full name, then by simple name), or null.
		/// </summary>
		public static string FindProxyName(IEnumerable registrations, Type type)
		{
			for (Type t = type; t != null; t = t.BaseType)
			{
				string proxy = FindProxyName(registrations, t.FullName) ?? FindProxyName(registrations, t.Name);
				if (proxy != null)
					return proxy;
			}
			return null;
		}

		/// <summary>
		/// A new proxy for <paramref name="theObject"/>, of the proxy class registered for its class
		/// (see FindProxyName(IEnumerable, Type)), built by the proxy's constructor that takes
		/// <paramref name="leadingArgs"/> followed by the object. It is registered with the running
		/// test context. Null when no proxy class is registered or none of its constructors fits.
		/// </summary>
		public static ProxyTestObject CreateProxy(IEnumerable registrations, object theObject, params object[] leadingArgs)
		{
			string proxyName = FindProxyName(registrations, theObject.GetType());
			Type proxyType = proxyName == null ? null : FtReflection.GetTypeForQualifiedName(proxyName);
			if (proxyType == null)
				return null;
			object[] args = new object[leadingArgs.Length + 1];
			leadingArgs.CopyTo(args, 0);
			args[leadingArgs.Length] = theObject;
			foreach (ConstructorInfo constructor in proxyType.GetConstructors(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
			{
				if (!Accepts(constructor.GetParameters(), args))
					continue;
				ProxyTestObject proxy = (ProxyTestObject)FtReflection.InvokeConstructor(constructor, args);
				proxy.RegisterTransiently();
				return proxy;
			}
			return null;
		}

		private static bool Accepts(ParameterInfo[] parameters, object[] args)
		{
			if (parameters.Length != args.Length)
				return false;
			for (int i = 0; i < args.Length; ++i)
				if (args[i] == null ? parameters[i].ParameterType.IsValueType : !parameters[i].ParameterType.IsInstanceOfType(args[i]))
					return false;
			return true;
		}
	}
}
