using System;
using System.Collections;
using System.Reflection;

using Interop.SAPScripting;

using MelleVan.Ft.Sys;
using MelleVan.Ft.Script;

namespace MelleVan.Ft.Domain.SAP
{
	using Object = System.Object;
	/// <summary>
	/// Container proxy that is never mapped itself and flattens unmappable descendants into its
	/// list of mappable children.
	/// </summary>
	public class SAPGuiVContainerProxy : SAPGuiVComponentProxy
	{
		protected const string PROPERTY_CHILDREN = "Children";
		
		/// <summary>
		/// While childCount is -1 the cache is treated as empty; nothing shown here sets
		/// childCount, so the cache path runs only once another part of the code changes it.
		/// </summary>
		public int			childCount			= -1;
		public int			mappedChildCount	= -1;
		public ProxyTestObject			mappedFirstChild=null;
		public ProxyTestObject			firstChild	=null;


		/// <summary>
		/// Proxy container class.
		/// </summary>
		public SAPGuiVContainerProxy(SAPTestDomainImplementation domain, IChannel channel, Object theTestObject)
			: base(domain, channel, theTestObject)
		{
		}

		/// <summary>
		/// Obtain list of mapped children. This method is overwritten to walk through the control hierarchy
		/// until the next mappable control was found. This is used to omit controls that should not get mapped.
		///
		/// Which controls should get mapped decides ShouldBeMapped()
		/// </summary>
		public override ProxyTestObject[] GetMappableChildren()
		{
			ProxyTestObject[] children = null;

			// The cached list is rebuilt by following mappedNextCtrl from mappedFirstChild; a null
			// link leaves the remaining slots null.
			if( childCount != -1) {
				children = new ProxyTestObject[mappedChildCount];
				ProxyTestObject cachedChild = mappedFirstChild;
				int i;
				for (i = 0; i < mappedChildCount; i++)
				{
					if(cachedChild!=null)
					{
						children[i] = cachedChild;
						cachedChild = ((SAPGuiVComponentProxy)cachedChild).mappedNextCtrl;
					}
				}
				// The loop always ends with i equal to mappedChildCount, so this check always
				// passes once the cache path is taken.
				if(i == mappedChildCount) {
					debug.Error("GetMappableChildren(): returning the cachedChildren");
					return children;
				}
			}

			ProxyTestObject[] realChildren = GetChildren();
			if (realChildren != null)
			{
				ArrayList tempList = new ArrayList(realChildren.Length);
				int cnt;
				
				for (cnt=0; cnt<realChildren.Length; cnt++)
				{
					// Unmappable children are replaced by their own mappable descendants,
					// recursively, so nested containers collapse into one flat list.
					if (realChildren[cnt].ShouldBeMapped())
					{
						tempList.Add(realChildren[cnt]);
					}
					else
					{
						ProxyTestObject[] x = realChildren[cnt].GetMappableChildren();
						for (int i=0; x!=null && i<x.Length; i++)
						{
							tempList.Add(x[i]);
						}
					}
				}
				
				// With no mappable descendants the method returns null, not an empty array, and
				// the link fields stay unchanged.
				if (tempList.Count > 0)
				{
					mappedChildCount = tempList.Count;
					children = new ProxyTestObject[mappedChildCount];
					ProxyTestObject prevChild = null;
					for (int n=0; n<mappedChildCount; n++)
					{
						children[n] = (ProxyTestObject)tempList[n];
						// Only SAPGuiVComponentProxy children get parent, prior and next links;
						// others are still placed in the result array.
						if(children[n] is SAPGuiVComponentProxy)
						{
							if(n == 0)
							{
								mappedFirstChild = children[n];
							}
							((SAPGuiVComponentProxy)children[n]).mappedParentCtrl = this;
							((SAPGuiVComponentProxy)children[n]).mappedPriorCtrl = prevChild;
							// Each child is linked forward from its predecessor, so the last
							// child's mappedNextCtrl is never set here.
							if(prevChild is SAPGuiVComponentProxy)
							{
								((SAPGuiVComponentProxy)children[n-1]).mappedNextCtrl = children[n];
							}
						}
						prevChild = children[n];
					}
				}
			}
			return children;
		}

		/// <summary>
		/// The proxies of the container's children, in the order of its Children collection.
		/// </summary>
		public override ProxyTestObject[] GetChildren()
		{
			return ProxiesOf(((GuiVContainer)theTestObject).Children);
		}

		/// <summary>
		/// The proxies of the components of a collection, in its order.
		/// </summary>
		protected ProxyTestObject[] ProxiesOf(GuiComponentCollection components)
		{
			ProxyTestObject[] proxies = new ProxyTestObject[components.Length];
			for (int i = 0; i < proxies.Length; i++)
			{
				proxies[i] = domain.GetProxy(components.ElementAt(i), GetChannel());
			}
			return proxies;
		}

		/// <summary>
		/// The proxy of a component, or null for none.
		/// </summary>
		protected ProxyTestObject ProxyOf(object component)
		{
			return component == null ? null : domain.GetProxy(component, GetChannel());
		}

		public override Object GetProperty(string propertyName)
		{
			if (propertyName == PROPERTY_CHILDREN)
			{
				return GetChildren();
			}
			return base.GetProperty(propertyName);
		}

		/// <summary>
		/// The proxy of the first descendant with this name and SAP type (e.g. "GuiMenu"), or null.
		/// </summary>
		public ProxyTestObject FindByName(string name, string type)
		{
			GuiComponent component = ((GuiVContainer)theTestObject).FindByName(name, type);
			return component == null ? null : domain.GetProxy(component, GetChannel());
		}

		/// <summary>
		/// The proxy of the component with this id, relative to this container (e.g. "usr/txtA"
		/// from a window) or absolute ("/app/con[0]/..."); null when there is none and raise is
		/// false.
		/// </summary>
		public ProxyTestObject FindById(string id, bool raise)
		{
			return ProxyOf(Invoke("FindById", null, new object[] { id, raise }));
		}

		/// <summary>
		/// The proxy of the first descendant with this name and SAP type number (TypeAsNumber), or
		/// null.
		/// </summary>
		public ProxyTestObject FindByNameEx(string name, long type)
		{
			return ProxyOf(Invoke("FindByNameEx", null, new object[] { name, (int)type }));
		}

		/// <summary>
		/// The proxies of all descendants with this name and SAP type (any type for an empty one).
		/// </summary>
		public ProxyTestObject[] FindAllByName(string name, string type)
		{
			return ProxiesOf((GuiComponentCollection)Invoke("FindAllByName", null, new object[] { name, type }));
		}

		public ProxyTestObject[] FindAllByNameEx(string name, long type)
		{
			return ProxiesOf((GuiComponentCollection)Invoke("FindAllByNameEx", null, new object[] { name, (int)type }));
		}

		/// <summary>
		/// Containers are never mapped, so GetMappableChildren of a parent descends into them.
		/// </summary>
		public override bool ShouldBeMapped()
		{
			// don't map anything that has children
			return false;
		}

		public override void SetProperty(string propertyName, Object propertyValue)
		{
			switch ( propertyName )
			{
				// Children is read-only; writing it throws before the base setter runs.
				case PROPERTY_CHILDREN:
					throw new PropertyAccessException(String.Format("{0}.{1}", GetObjectClassName(), propertyName));
			}

			base.SetProperty(propertyName, propertyValue);
		}

		public override Hashtable GetProperties()
		{
			Hashtable hashtable = base.GetProperties();

			return hashtable;
		}

		public override Hashtable GetNonValueProperties()
		{
			Hashtable hashtable = base.GetNonValueProperties();
			hashtable.Add(PROPERTY_CHILDREN, GetPropertyInternal(PROPERTY_CHILDREN));

			return hashtable;
		}
	}
}
