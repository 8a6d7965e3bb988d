// Stand-in for the host test tool: plain helpers of the host's system layer (a property table,
// reflection over the loaded assemblies, services, the operating system, value converters, roles).
using System;
using System.Collections;
using System.Reflection;
using MelleVan.Ft.Value.Property;

namespace MelleVan.Ft.Sys
{
	/// <summary>A Hashtable with the host's Java-style Put.</summary>
	[Serializable]
	public partial class HashtableEx : Hashtable
	{
		public HashtableEx() { }
		public HashtableEx(int capacity) : base(capacity) { }
		public HashtableEx(IDictionary entries) : base(entries) { }

		/// <summary>Sets the value of <paramref name="key"/> and returns the value it had.</summary>
		public object Put(object key, object value)
		{
			object previous = this[key];
			this[key] = value;
			return previous;
		}
	}

	/// <summary>Types, constructors and methods by name, from the assemblies loaded in this process.</summary>
	public static partial class FtReflection
	{
		/// <summary>The assembly-qualified name of the loaded type named <paramref name="typeName"/> (full name), or null.</summary>
		public static string GetQualifiedNameForType(string typeName)
		{
			Type type = FindType(typeName);
			return type == null ? null : type.AssemblyQualifiedName;
		}

		public static Type GetTypeForQualifiedName(string qualifiedName)
		{
			if (qualifiedName == null)
				return null;
			return Type.GetType(qualifiedName, false) ?? FindType(qualifiedName);
		}

		/// <summary>The constructor of <paramref name="type"/> (public or not) that takes arguments of <paramref name="parameterTypes"/>, or null.</summary>
		public static ConstructorInfo GetConstructor(Type type, Type[] parameterTypes)
		{
			if (type == null)
				return null;
			return type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, parameterTypes, null);
		}

		/// <summary>Calls a constructor; an exception it throws reaches the caller as it was thrown.</summary>
		public static object InvokeConstructor(ConstructorInfo constructor, object[] args)
		{
			try
			{
				return constructor.Invoke(args);
			}
			catch (TargetInvocationException e)
			{
				System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
				throw;
			}
		}

		/// <summary>The public instance methods of <paramref name="type"/>.</summary>
		public static MelleVan.Ft.Value.MethodInfo[] GetMethods(Type type)
		{
			System.Reflection.MethodInfo[] methods = type.GetMethods(BindingFlags.Instance | BindingFlags.Public);
			MelleVan.Ft.Value.MethodInfo[] infos = new MelleVan.Ft.Value.MethodInfo[methods.Length];
			for (int i = 0; i < methods.Length; ++i)
				infos[i] = new MelleVan.Ft.Value.MethodInfo(methods[i]);
			return infos;
		}

		/// <summary>The simple name of an object's class (for a string: of the class it names), the part after the last dot.</summary>
		public static string ComputeSimpleClassName(object obj)
		{
			if (obj == null)
				return null;
			string className = obj as string ?? obj.GetType().FullName;
			int dot = className.LastIndexOf('.');
			return dot < 0 ? className : className.Substring(dot + 1);
		}

		private static Type FindType(string typeName)
		{
			if (typeName == null)
				return null;
			Type type = Type.GetType(typeName, false);
			if (type != null)
				return type;
			foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
			{
				type = assembly.GetType(typeName, false);
				if (type != null)
					return type;
			}
			return null;
		}
	}

	/// <summary>Services that one part provides and another finds, by name (an interface's full name).</summary>
	public partial class ServiceBroker
	{
		private static readonly ServiceBroker broker = new ServiceBroker();
		private readonly Hashtable services = new Hashtable();

		public static ServiceBroker GetServiceBroker()
		{
			return broker;
		}

		public void ProvideService(string name, object service)
		{
			lock (services)
				services[name] = service;
		}

		/// <summary>The service provided under <paramref name="name"/>, or null.</summary>
		public object FindService(string name)
		{
			lock (services)
				return services[name];
		}

		public void RevokeService(string name)
		{
			lock (services)
				services.Remove(name);
		}
	}

	/// <summary>The recorder's service for domains that queue their own events.</summary>
	public partial interface IActionRecorderEventService
	{
		bool IsRecorderRunning();
		/// <summary>Tells the recorder that the named domain has events waiting.</summary>
		void SetPendingEventsDomain(string domainName);
		string GetPendingEventsDomain();
	}

	public partial class BaseActionRecorderEventService : IActionRecorderEventService
	{
		private string pendingEventsDomain;

		public BaseActionRecorderEventService()
		{
		}

		public virtual bool IsRecorderRunning()
		{
			return TestContext.IsRecorderRunning();
		}

		public virtual void SetPendingEventsDomain(string domainName)
		{
			pendingEventsDomain = domainName;
		}

		public virtual string GetPendingEventsDomain()
		{
			return pendingEventsDomain;
		}
	}

	/// <summary>Facts of the operating system.</summary>
	public static partial class OperatingSystem
	{
		/// <summary>The name of the process <paramref name="pid"/>, or null when there is none.</summary>
		public static string GetProcessName(int pid)
		{
			try
			{
				return System.Diagnostics.Process.GetProcessById(pid).ProcessName;
			}
			catch (ArgumentException)
			{
				return null;
			}
		}

		/// <summary>
		/// A registry value, named by its full path (e.g. <c>HKEY_CURRENT_USER\Software\X\Name</c>).
		/// Throws NoSuchRegistryKeyException when the key or value is not there.
		/// </summary>
		public static string GetRegistryValue(string path)
		{
			int slash = path == null ? -1 : path.LastIndexOf('\\');
			if (slash < 0)
				throw new NoSuchRegistryKeyException(path);
			object value = null;
			try
			{
				value = Microsoft.Win32.Registry.GetValue(path.Substring(0, slash), path.Substring(slash + 1), null);
			}
			catch (System.Exception e)
			{
				throw new NoSuchRegistryKeyException(path + ": " + e.Message);
			}
			if (value == null)
				throw new NoSuchRegistryKeyException(path);
			return Convert.ToString(value);
		}
	}

	/// <summary>The converters that turn property values into comparable values, by source class.</summary>
	public static partial class RegisteredConverters
	{
		private static readonly Hashtable converters = new Hashtable();

		/// <summary>Registers a converter for the class it names as its source class.</summary>
		public static void Register(IConvertPropertyClass converter)
		{
			lock (converters)
				converters[converter.GetSourceClassName()] = converter;
		}

		/// <summary>The converter for <paramref name="type"/> or its nearest base class, or null.</summary>
		public static IConvertPropertyClass ForPropertyClass(Type type)
		{
			lock (converters)
				for (Type t = type; t != null; t = t.BaseType)
				{
					IConvertPropertyClass converter = converters[t.FullName] as IConvertPropertyClass;
					if (converter != null)
						return converter;
				}
			return null;
		}

		/// <summary>True when a converter is registered for the class of <paramref name="type"/> or a base class.</summary>
		public static bool IsRegisteredClassName(Type type)
		{
			return type != null && ForPropertyClass(type) != null;
		}

		/// <summary>True for classes whose values are compared as values: primitives, strings, enums, and those with a converter.</summary>
		public static bool IsValueClass(Type type)
		{
			if (type == null)
				return false;
			return type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(decimal)
				|| type == typeof(DateTime) || IsRegisteredClassName(type);
		}
	}

	/// <summary>The standard roles of objects in the object map.</summary>
	public static partial class StandardRole
	{
		public const string Text = "Text";
		public const string PageTabList = "PageTabList";
	}
}
