// Stand-in for the host test tool: finding test objects from a script. An anchor says where to
// look (the children only, or every descendant) and which properties must match; TestObject.Find
// walks the proxies of the object map below the test object's own proxy and gives back a test
// object for each match, of the class its proxy names (GetTestObjectClassName). The root test
// object stands above the top-level objects of every domain of the running test context.
using System;
using System.Collections;
using System.Reflection;
using MelleVan.Ft.Domain;
using MelleVan.Ft.Script;
using MelleVan.Ft.Sys;
using MelleVan.Ft.Util;

namespace MelleVan.Ft.Object
{
	/// <summary>Where a search starts from a test object, and what it matches.</summary>
	public partial class Anchor
	{
		private readonly bool childOnly;
		private readonly Property[] properties;

		/// <param name="childOnly">true: the children only; false: every descendant</param>
		/// <param name="properties">the properties a found object must have, each with the given value
		/// (a RegularExpression matches a text value); ".domain" is the name of the proxy's domain</param>
		public Anchor(bool childOnly, Property[] properties)
		{
			this.childOnly = childOnly;
			this.properties = properties ?? new Property[0];
		}

		public bool IsChildOnly() { return childOnly; }
		public Property[] GetProperties() { return properties; }

		/// <summary>True when <paramref name="proxy"/> has every property of this anchor.</summary>
		public bool Matches(ProxyTestObject proxy)
		{
			foreach (Property property in properties)
			{
				object value;
				if (property.GetPropertyName() == ".domain")
				{
					TestDomainImplementation domain = proxy.GetTestDomain();
					value = domain == null ? null : domain.GetName();
				}
				else
				{
					try
					{
						value = proxy.GetProperty(property.GetPropertyName());
					}
					catch (PropertyNotFoundException)
					{
						return false;
					}
				}
				object expected = property.GetPropertyValue();
				RegularExpression pattern = expected as RegularExpression;
				if (pattern != null ? !pattern.Matches(value as string) : !Equals(expected, value))
					return false;
			}
			return true;
		}
	}

	public partial class TestObject
	{
		private static readonly Hashtable testObjectClasses = new Hashtable();

		/// <summary>
		/// The test objects below this one (the children, or all descendants, in the object map)
		/// whose proxies match <paramref name="anchor"/>, in tree order; each is of the test-object
		/// class its proxy names, bound to that proxy.
		/// </summary>
		public virtual TestObject[] Find(Anchor anchor)
		{
			ArrayList found = new ArrayList();
			foreach (ProxyTestObject child in GetFindChildren())
				Find(child, anchor, found);
			return (TestObject[])found.ToArray(typeof(TestObject));
		}

		/// <summary>The proxies a search from this test object starts with: its proxy's mappable children.</summary>
		protected virtual ProxyTestObject[] GetFindChildren()
		{
			ProxyTestObject proxy = boundObject as ProxyTestObject;
			return proxy == null ? new ProxyTestObject[0] : proxy.GetMappableChildren() ?? new ProxyTestObject[0];
		}

		private static void Find(ProxyTestObject proxy, Anchor anchor, ArrayList found)
		{
			if (proxy == null)
				return;
			if (anchor.Matches(proxy))
				found.Add(CreateTestObject(proxy));
			if (anchor.IsChildOnly())
				return;
			foreach (ProxyTestObject child in proxy.GetMappableChildren() ?? new ProxyTestObject[0])
				Find(child, anchor, found);
		}

		/// <summary>
		/// A test object bound to <paramref name="proxy"/>, of the loaded TestObject class whose name
		/// is the proxy's GetTestObjectClassName(), else a GuiTestObject.
		/// </summary>
		public static TestObject CreateTestObject(ProxyTestObject proxy)
		{
			Type type = FindTestObjectClass(proxy.GetTestObjectClassName()) ?? typeof(MelleVan.Ft.Object.Interfaces.GuiTestObject);
			return (TestObject)Activator.CreateInstance(type, new System.Object[] { new TestObjectReference(proxy) });
		}

		private static Type FindTestObjectClass(string name)
		{
			if (name == null)
				return null;
			lock (testObjectClasses)
			{
				if (testObjectClasses.ContainsKey(name))
					return (Type)testObjectClasses[name];
				Type found = null;
				foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
				{
					Type[] types;
					try
					{
						types = assembly.GetTypes();
					}
					catch (ReflectionTypeLoadException e)
					{
						types = e.Types;
					}
					foreach (Type type in types)
						if (type != null && type.Name == name && typeof(TestObject).IsAssignableFrom(type) && !type.IsAbstract
							&& type.GetConstructor(new Type[] { typeof(TestObjectReference) }) != null)
							found = found ?? type;
				}
				testObjectClasses[name] = found;
				return found;
			}
		}
	}

	/// <summary>The test object above every top-level object of the domains of the running test context.</summary>
	public partial class RootTestObject : TestObject
	{
		private RootTestObject() : base(new TestObjectReference(TestContext.GetRunningTestContext()))
		{
		}

		public static RootTestObject GetRootTestObject()
		{
			return new RootTestObject();
		}

		private static readonly FtDebug debug = new FtDebug("RootTestObject");

		/// <summary>The proxies of the top-level objects of every domain; a domain that fails to answer is left out.</summary>
		protected override ProxyTestObject[] GetFindChildren()
		{
			ArrayList topLevel = new ArrayList();
			foreach (TestDomainImplementation domain in TestContext.GetRunningTestContext().GetDomainImplementations())
			{
				try
				{
					IEnumerator objects = domain.GetTopLevelObjects();
					while (objects != null && objects.MoveNext())
						if (objects.Current is ProxyTestObject)
							topLevel.Add(objects.Current);
				}
				catch (System.Exception e)
				{
					debug.Warning("domain {0} gives no top-level objects: {1}", domain.GetName(), e.Message);
				}
			}
			return (ProxyTestObject[])topLevel.ToArray(typeof(ProxyTestObject));
		}
	}
}
