// Stand-in for the host test tool: a test domain (one kind of application: WinForms, SAP GUI,
// Siebel ...) as the host sees it, the domain's own proxy, and what a search of the domain gives.
using System;
using System.Collections;
using MelleVan.Ft.Sys;
using MelleVan.Ft.Sys.Graphical;

namespace MelleVan.Ft.Domain
{
	/// <summary>A test domain, known to the host by its name.</summary>
	public abstract partial class TestDomain
	{
		private readonly string name;

		protected TestDomain(string name)
		{
			this.name = name;
		}

		/// <summary>The domain's name; a domain made without one gives its implementation name.</summary>
		public virtual string GetName()
		{
			return name;
		}
	}

	/// <summary>
	/// A domain's implementation: the host hands it the proxy registrations (RegisterProxies), then
	/// asks it for top-level objects, proxies of objects, searches (Find) and its domain proxy.
	/// </summary>
	public partial class TestDomainImplementation : TestDomain
	{
		private readonly ArrayList proxyRegistrations = new ArrayList();

		public TestDomainImplementation(string name) : base(name)
		{
		}

		public override string GetName()
		{
			return base.GetName() ?? GetImplementationName();
		}

		public virtual string GetImplementationName()
		{
			return GetType().Name;
		}

		/// <summary>The host hands the domain its proxy registrations (Proxy2: classes + proxy type name).</summary>
		public virtual void RegisterProxies(IEnumerator proxies)
		{
			proxyRegistrations.Clear();
			while (proxies.MoveNext())
				proxyRegistrations.Add(proxies.Current);
		}

		/// <summary>The registrations handed to the default RegisterProxies.</summary>
		public ArrayList GetProxyRegistrations()
		{
			return proxyRegistrations;
		}

		/// <summary>The proxies of the domain's top-level objects.</summary>
		public virtual IEnumerator GetTopLevelObjects()
		{
			return new ArrayList().GetEnumerator();
		}

		public virtual ProxyTestObject GetTopLevelObject(Window window)
		{
			return null;
		}

		/// <summary>
		/// The proxy of <paramref name="theObject"/>: the one registered for it, else a new one of the
		/// proxy class registered for its class (built with this domain and the object), else null.
		/// </summary>
		public virtual ProxyTestObject GetProxy(object theObject)
		{
			if (theObject == null)
				return null;
			ProxyTestObject proxy = TestContext.GetRunningTestContext().GetRegisteredObjects().FindObject(theObject) as ProxyTestObject;
			if (proxy != null)
				return proxy;
			return ProxyRegistrations.CreateProxy(proxyRegistrations, theObject, this);
		}

		/// <summary>Searches the domain for the objects on a path of mapped objects.</summary>
		public virtual FindResult Find(IMappedTestObject[] pathToFind)
		{
			return new FindResult(FindResult.CAN_NOT_FIND, null, null);
		}

		public virtual DomainProxy GetDomainProxy()
		{
			return null;
		}

		public virtual int GetActionRecordingFlags()
		{
			return 0;
		}

		/// <summary>The proxy of an object that another domain described.</summary>
		public virtual ProxyTestObject getDescribedObject(DescribedObject describedObject)
		{
			return null;
		}
	}

	/// <summary>The proxy of a domain as a whole (its properties, and its part in recording).</summary>
	public partial class DomainProxy : ProxyTestObject
	{
		public DomainProxy(object theDomain) : base(theDomain)
		{
		}

		public override TestDomainImplementation GetTestDomain()
		{
			return theTestObject as TestDomainImplementation;
		}

		public virtual bool HasImageVPSupport() { return false; }

		/// <summary>Called by the recorder before it starts.</summary>
		public virtual void PrepareDomainsForRecording() { }

		/// <summary>Called by the recorder when it is asked to stop.</summary>
		public virtual void PrepareToStop() { }

		/// <summary>Called by the recorder right before it stops.</summary>
		public virtual void ReadyToStop() { }
	}

	/// <summary>What a search for a path of mapped objects found.</summary>
	public partial class FindResult
	{
		public const int NOT_FOUND = 0;
		public const int FOUND = 1;
		public const int FOUND_PARTIALLY = 2;
		public const int CAN_NOT_FIND = 3;

		private readonly int status;
		private readonly ProxyTestObject[] found;
		private readonly int[] objectIndices;
		private readonly int[] pathIndices;

		public FindResult(int status, ProxyTestObject[] found, int[] objectIndices) : this(status, found, objectIndices, null)
		{
		}

		/// <param name="objectIndices">for each found object, its index</param>
		/// <param name="pathIndices">for each found object, the index of the path entry it matched (-1: none)</param>
		public FindResult(int status, ProxyTestObject[] found, int[] objectIndices, int[] pathIndices)
		{
			this.status = status;
			this.found = found;
			this.objectIndices = objectIndices;
			this.pathIndices = pathIndices;
		}

		public int GetStatus() { return status; }
		public ProxyTestObject[] GetFoundObjects() { return found; }
		public int[] GetObjectIndices() { return objectIndices; }
		public int[] GetPathIndices() { return pathIndices; }
	}

	/// <summary>An object of the object map, by its recognition properties (a value may be a RegularExpression).</summary>
	public partial interface IMappedTestObject
	{
		string[] GetPropertyNames();
		bool HasProperty(string name);
		object GetProperty(string name);
	}

	/// <summary>An object-map entry held in memory: recognition properties by name.</summary>
	public partial class MappedTestObject : IMappedTestObject
	{
		private readonly Hashtable properties = new Hashtable();

		public MappedTestObject(Hashtable properties)
		{
			if (properties != null)
				foreach (DictionaryEntry entry in properties)
					this.properties[entry.Key] = entry.Value;
		}

		public string[] GetPropertyNames()
		{
			string[] names = new string[properties.Count];
			properties.Keys.CopyTo(names, 0);
			return names;
		}

		public bool HasProperty(string name)
		{
			return properties.ContainsKey(name);
		}

		public object GetProperty(string name)
		{
			return properties[name];
		}
	}

	/// <summary>A pattern that a recognition property's value is matched against.</summary>
	public partial class RegularExpression
	{
		private readonly string pattern;
		private readonly bool caseSensitive;

		public RegularExpression(string pattern, bool caseSensitive)
		{
			this.pattern = pattern;
			this.caseSensitive = caseSensitive;
		}

		public bool Matches(string value)
		{
			System.Text.RegularExpressions.RegexOptions options = caseSensitive
				? System.Text.RegularExpressions.RegexOptions.None
				: System.Text.RegularExpressions.RegexOptions.IgnoreCase;
			return value != null && System.Text.RegularExpressions.Regex.IsMatch(value, pattern, options);
		}

		public override string ToString()
		{
			return pattern;
		}
	}

	/// <summary>An object described by properties for another domain to find (".domain", ".window" ...).</summary>
	public partial class DescribedObject
	{
		private readonly Hashtable properties = new Hashtable();

		public DescribedObject()
		{
		}

		public object GetProperty(string name)
		{
			return properties[name];
		}

		public void SetProperty(string name, object value)
		{
			properties[name] = value;
		}

		public ICollection GetPropertyNames()
		{
			return properties.Keys;
		}
	}

	/// <summary>A child proxy that stands for an object of another domain, which the host hands to that domain.</summary>
	public partial class DescribedObjectReference : ProxyTestObject
	{
		public DescribedObjectReference(DescribedObject describedObject) : base(describedObject)
		{
		}

		public DescribedObject GetDescribedObject()
		{
			return (DescribedObject)theTestObject;
		}

		public override bool ShouldBeMapped()
		{
			return false;
		}
	}

	/// <summary>A native window, for the Win domain.</summary>
	public partial class Win32DescribedObject : DescribedObjectReference
	{
		public Win32DescribedObject(long hwnd) : base(Describe("Win", hwnd))
		{
		}

		internal static DescribedObject Describe(string domain, long hwnd)
		{
			DescribedObject described = new DescribedObject();
			described.SetProperty(".domain", domain);
			described.SetProperty(".window", hwnd);
			return described;
		}
	}

	/// <summary>A page shown in a native browser window, for the HTML domain.</summary>
	public partial class HtmlDescribedObject : DescribedObjectReference
	{
		public HtmlDescribedObject(long hwnd, IntPtr document) : base(Win32DescribedObject.Describe("Html", hwnd))
		{
			GetDescribedObject().SetProperty(".document", document);
		}
	}
}
