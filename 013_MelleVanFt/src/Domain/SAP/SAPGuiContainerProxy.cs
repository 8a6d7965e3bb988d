using System.Collections;
using SAPScripting = global::Interop.SAPScripting;
using MelleVan.Ft.Vp;
using MelleVan.Ft.Sys;
using MelleVan.Ft.Value;
using MelleVan.Ft.Value.Property;
using MethodInfo = MelleVan.Ft.Value.MethodInfo;

namespace MelleVan.Ft.Domain.SAP
{
	/// <summary>
	/// Summary description for SAPGuiContainerProxy.
	/// </summary>
	public class SAPGuiContainerProxy : SAPGuiComponentProxy
	{
		public SAPGuiContainerProxy(SAPTestDomainImplementation theDomain, IChannel theChannel, object theTestObject) : base(theDomain, theChannel, theTestObject)
		{
		}

		#region Constants
		protected const string PROPERTY_CHILDREN	= "Children";
		#endregion

		/// <summary>
		/// The proxies of the container's children (connections, sessions or windows), in the
		/// order of its Children collection.
		/// </summary>
		public override ProxyTestObject[] GetChildren()
		{
			SAPScripting.GuiComponentCollection children = ((SAPScripting.GuiContainer)theTestObject).Children;
			ProxyTestObject[] proxies = new ProxyTestObject[children.Length];
			for (int i = 0; i < proxies.Length; i++)
			{
				proxies[i] = domain.GetProxy(children.ElementAt(i), GetChannel());
			}
			return proxies;
		}

		public override object GetProperty(string propertyName)
		{
			if (propertyName == PROPERTY_CHILDREN)
			{
				return GetChildren();
			}
			return base.GetProperty(propertyName);
		}

		/// <summary>
		/// The proxy of the component with this id, relative to this container (e.g.
		/// "wnd[0]/usr/txtA" from a session) or absolute ("/app/con[0]/..."). Null when there is
		/// none and raise is false.
		/// </summary>
		public ProxyTestObject FindById(string id, bool raise)
		{
			SAPScripting.GuiComponent component = ((SAPScripting.GuiContainer)theTestObject).FindById(id, raise);
			return component == null ? null : domain.GetProxy(component, GetChannel());
		}

		/// <summary>
		/// Flattens the tree: each unmapped child is replaced by its own mappable children,
		/// recursively. Returns null, not an empty array, when nothing is found.
		/// </summary>
		public override ProxyTestObject[] GetMappableChildren()
		{
			ProxyTestObject[] myChildren = null;
			ProxyTestObject[] rawChildren = GetChildren();

			if (rawChildren != null)
			{
				//test each child to see if it should be mapped.
				//If it should, then copy it into a temporary list.
				//If it should not be mapped, then retrieve its
				//mappable children and them to the list.
				System.Collections.ArrayList newChildren = new System.Collections.ArrayList(rawChildren.Length);
				for(int i = 0; i < rawChildren.Length; i++) 
				{
					if (rawChildren[i].ShouldBeMapped()) 
					{
						newChildren.Add(rawChildren[i]);
					}
					else 
					{
						ProxyTestObject[] hold = rawChildren[i].GetMappableChildren();
						for (int j = 0; (hold != null && j < hold.Length); j++) 
						{
							newChildren.Add(hold[j]);
						}
					}
				}
				//copy the mappable children into an array to be returned
				if (newChildren.Count > 0) 
				{
					myChildren = new ProxyTestObject[newChildren.Count];
					for (int i = 0; i < newChildren.Count; i++) 
					{
						myChildren[i] = (ProxyTestObject)newChildren[i];
					}
				}
			}
			return myChildren;
		}

		public override void SetProperty(string propertyName, object propertyValue)
		{	
			switch(propertyName) 
			{
				// Children is read-only; every other name goes to the component's checks.
				case PROPERTY_CHILDREN:
					//can't set this property
					throw new PropertyAccessException(
						string.Format("{0}.{1}", GetObjectClassName(), propertyName));
				default:
					//try the component events
					base.SetProperty(propertyName, propertyValue);
					break;
			}
		}


		public override Hashtable GetNonValueProperties()
		{
			Hashtable returnValue = base.GetNonValueProperties();
			// Children is read through GetProperty overrides; when none handles it, the failure is
			// logged and the entry is null.
			returnValue.Add(PROPERTY_CHILDREN,	GetPropertyInternal(PROPERTY_CHILDREN));
			return(returnValue);
		}

	}
}
