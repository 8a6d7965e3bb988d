// Stand-in for the host test tool: the root of every proxy. A proxy stands for one object of the
// application under test (theTestObject) and answers the host's questions about it: its place in
// the object hierarchy, its properties, its verification data, the script steps a user's actions
// make, ... Every virtual has a plain default body that the domains override.
using System;
using System.Collections;
using System.Drawing;
using MelleVan.Ft.Script;
using MelleVan.Ft.Sys;
using MelleVan.Ft.Value;
using MelleVan.Ft.Vp;

namespace MelleVan.Ft.Domain
{
	public partial class ProxyTestObject : RegisteredObject
	{
		/// <summary>The name of the text property.</summary>
		public const string TEXTPROPERTY = "Text";

		/// <summary>The object of the application under test that this proxy stands for.</summary>
		protected object theTestObject;

		private readonly Hashtable properties = new Hashtable();
		private readonly Hashtable addedRecognitionProperties = new Hashtable();
		private readonly Hashtable addedRecognitionWeights = new Hashtable();

		public ProxyTestObject(object theTestObject)
		{
			this.theTestObject = theTestObject;
		}

		/// <summary>The object this proxy stands for.</summary>
		public object GetObject()
		{
			return theTestObject;
		}

		/// <summary>True when this proxy stands for <paramref name="obj"/>.</summary>
		public bool IsSameObject(object obj)
		{
			return ReferenceEquals(theTestObject, obj) || (theTestObject != null && theTestObject.Equals(obj));
		}

		/// <summary>Proxies are registered under the object they stand for.</summary>
		protected override object GetRegistrationKey()
		{
			return theTestObject;
		}

		// ----- identity ------------------------------------------------------------------------

		public virtual IChannel GetChannel() { return null; }
		public virtual TestDomainImplementation GetTestDomain() { return null; }
		public virtual ProxyTestObject GetProxy() { return this; }

		/// <summary>The class name of the object this proxy stands for.</summary>
		public virtual string GetObjectClassName()
		{
			return theTestObject == null ? null : theTestObject.GetType().FullName;
		}

		/// <summary>The class of the script-side test object that stands for this proxy.</summary>
		public virtual string GetTestObjectClassName() { return "TestObject"; }

		public virtual string GetRole() { return "Unknown"; }

		public virtual string GetDescriptiveName() { return GetObjectClassName(); }

		public virtual string GetUniqueId() { return Convert.ToString(GetRegisteredId()); }

		public virtual bool ShouldBeMapped() { return true; }

		// ----- hierarchy -----------------------------------------------------------------------

		public virtual ProxyTestObject GetParent() { return null; }
		public virtual ProxyTestObject[] GetChildren() { return new ProxyTestObject[0]; }
		public virtual ProxyTestObject GetOwner() { return null; }
		public virtual ProxyTestObject[] GetOwnedObjects() { return new ProxyTestObject[0]; }

		/// <summary>The nearest ancestor that is mapped.</summary>
		public virtual ProxyTestObject GetMappableParent()
		{
			ProxyTestObject parent = GetParent();
			while (parent != null && !parent.ShouldBeMapped())
				parent = parent.GetParent();
			return parent;
		}

		/// <summary>The children that are mapped; an unmapped child is replaced by its own mappable children.</summary>
		public virtual ProxyTestObject[] GetMappableChildren()
		{
			ArrayList mappable = new ArrayList();
			ProxyTestObject[] children = GetChildren();
			if (children != null)
			{
				foreach (ProxyTestObject child in children)
				{
					if (child == null)
						continue;
					if (child.ShouldBeMapped())
						mappable.Add(child);
					else
						mappable.AddRange(child.GetMappableChildren() ?? new ProxyTestObject[0]);
				}
			}
			return (ProxyTestObject[])mappable.ToArray(typeof(ProxyTestObject));
		}

		public virtual ProxyTestObject GetTopParent()
		{
			ProxyTestObject top = this;
			for (ProxyTestObject parent = GetParent(); parent != null; parent = parent.GetParent())
				top = parent;
			return top;
		}

		public virtual ProxyTestObject GetTopMappableParent()
		{
			ProxyTestObject top = this;
			for (ProxyTestObject parent = GetMappableParent(); parent != null; parent = parent.GetMappableParent())
				top = parent;
			return top;
		}

		public virtual ProxyTestObject GetVisualTopParent() { return GetTopParent(); }

		// ----- properties ----------------------------------------------------------------------

		/// <summary>The properties set on this proxy (name to value).</summary>
		public virtual Hashtable GetProperties()
		{
			return new HashtableEx(properties);
		}

		public virtual Hashtable GetStandardProperties() { return GetProperties(); }

		public virtual Hashtable GetNonValueProperties() { return new HashtableEx(); }

		public virtual object GetProperty(string propertyName)
		{
			if (!properties.ContainsKey(propertyName))
				throw new PropertyNotFoundException(propertyName);
			return properties[propertyName];
		}

		public virtual void SetProperty(string propertyName, object value)
		{
			properties[propertyName] = value;
		}

		// ----- recognition ---------------------------------------------------------------------

		/// <summary>The recognition properties: those added through AddRecognitionProperty.</summary>
		public virtual Hashtable GetRecognitionProperties()
		{
			return new HashtableEx(addedRecognitionProperties);
		}

		public virtual int GetRecognitionPropertyWeight(string propertyName)
		{
			object weight = addedRecognitionWeights[propertyName];
			return weight == null ? 0 : (int)weight;
		}

		public virtual void AddRecognitionProperty(string property, object val, int weight)
		{
			addedRecognitionProperties[property] = val;
			addedRecognitionWeights[property] = weight;
		}

		public virtual bool HasAddedRecognitionProperties()
		{
			return addedRecognitionProperties.Count > 0;
		}

		// ----- verification data ---------------------------------------------------------------

		/// <summary>The kinds of verification data (type to description).</summary>
		public virtual Hashtable GetTestDataTypes() { return new HashtableEx(); }

		public virtual ITestData GetTestData(string testDataType) { return null; }

		public virtual ITestData UpdateTestData(string testDataType, ITestData testData) { return GetTestData(testDataType); }

		// ----- methods and indexers ------------------------------------------------------------

		/// <summary>The public methods of the object this proxy stands for.</summary>
		public virtual MelleVan.Ft.Value.MethodInfo[] GetMethods()
		{
			return theTestObject == null ? new MelleVan.Ft.Value.MethodInfo[0] : FtReflection.GetMethods(theTestObject.GetType());
		}

		public virtual IndexerInfo[] GetIndexers() { return new IndexerInfo[0]; }

		public virtual object GetIndexer(string name, object[] indexes)
		{
			throw new UnsupportedMethodException(GetObjectClassName(), "GetIndexer");
		}

		public virtual void SetIndexer(string name, object[] indexes, object val)
		{
			throw new UnsupportedMethodException(GetObjectClassName(), "SetIndexer");
		}

		// ----- recording -----------------------------------------------------------------------

		/// <summary>Called by the recorder for each stage of a mouse action on this object.</summary>
		public virtual void ProcessMouseEvent(IMouseActionInfo action) { }

		/// <summary>The script step for a click at a point of this object.</summary>
		public virtual MethodSpecification GetMethodSpecForPoint(Point pt) { return null; }

		public virtual ScriptCommandFlags GetScriptCommandFlags() { return new ScriptCommandFlags(0); }

		/// <summary>True when the recorder must not record key strokes on this object.</summary>
		public virtual bool SuppressKeyAction() { return false; }

		// ----- data-driven commands ------------------------------------------------------------

		/// <summary>The script step that sets this object's value from a datapool, or null.</summary>
		public virtual MethodSpecification GetDataDrivableCommand() { return null; }

		/// <summary>The data-drivable commands of this object and, when <paramref name="includeChildren"/> is not 0, of its mappable descendants.</summary>
		public virtual MethodSpecification[] GetDataDrivableCommands(int includeChildren)
		{
			ArrayList commands = new ArrayList();
			AddDataDrivableCommands(this, commands, includeChildren);
			return (MethodSpecification[])commands.ToArray(typeof(MethodSpecification));
		}

		protected virtual void AddDataDrivableCommands(ProxyTestObject proxy, ArrayList commands, int includeChildren)
		{
			if (proxy == null)
				return;
			MethodSpecification command = proxy.GetDataDrivableCommand();
			if (command != null)
				commands.Add(command);
			ProxyTestObject[] children = includeChildren == 0 ? null : proxy.GetMappableChildren();
			if (children != null)
				foreach (ProxyTestObject child in children)
					AddDataDrivableCommands(child, commands, includeChildren);
		}
	}
}
