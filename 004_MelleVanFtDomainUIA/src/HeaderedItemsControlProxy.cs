using System;
using System.Collections;
using System.Windows;
using System.Windows.Automation;
using System.Text;

using MelleVan.Ft.Vp.Impl;
using MelleVan.Ft.Vp;

using MelleVan.Ft.Astf.UIA;
using MelleVan.Ft.Awt;
using MelleVan.Ft.Domain.UIA;
using MelleVan.Ft.Sys;
using MelleVan.Ft.Util;
namespace MelleVan.Ft.Domain.UIA 
{
    using Object = System.Object;
    using MelleVan.Ft.Script;

    /// <summary>
	/// for UI Automation HeaderedItemsControl, the default subitem is header,
	/// HeaderedItemsControl has an pattern can be support selection,
	/// so the default testdata type is selection.
	/// </summary>
	public class HeaderedItemsControlProxy : ItemsControlProxy
	{
        public HeaderedItemsControlProxy(UIATestDomainImplementation domain, Object theTestObject)
            : base(domain, theTestObject)
		{
		}
		
		/// <summary>
		/// HeaderedItemsControl's default subitem is a Header, which is the child with the "Header" automation id.
		/// </summary>
		/// <param name="element">the targe element</param>
		/// <returns>subitem</returns>
		protected virtual Subitem GetHeaderSubitem(AutomationElement element)
		{
			// If no child has the automation id "Header", the subitem is built from null text. If
			// several children have it, the last one wins.
			Subitem resultSubitem = null;
			string resultData = null;         

			// GetChildItems is inherited, and what it returns is not shown here.
			ArrayList childItems = GetChildItems(element);
			int childCount = childItems.Count;

			if(childCount > 0)
			{
				for (int i = 0; i < childItems.Count; i++ )
				{
					AutomationElement child = (AutomationElement) childItems[i];
					if (child != null)
					{
						if (child.Current.AutomationId.Equals("Header"))
						{
							resultData = GetContentData(child);
						}
					}
				}
			}

			resultSubitem = new Text(resultData);

			return resultSubitem;
		}

		protected string GetContentData(AutomationElement element)
		{
			if (element == null)
				return null;
			ArrayList texts = new ArrayList();
			AutomationElement items;
               
			items = TreeWalker.RawViewWalker.GetFirstChild(element);
			if (items != null)
			{
				texts.Add(items.Current.Name);
			}
			else
			{
				// With no children, the fallback is the element's own Name, as in getItemText.
				texts.Add(element.Current.Name);
			}
			while (items != null)
			{
				items = TreeWalker.RawViewWalker.GetNextSibling(items);
				if (items != null)
					texts.Add(items.Current.Name);
			}
			int ncount = (texts == null ? 0 : texts.Count);
			if (ncount == 0)
                return String.Empty;
			StringBuilder sb = new StringBuilder();
			for(int i=0;i<ncount;i++)
			{
				sb.Append(texts[i]);
			}			
           	return sb.ToString();
		}
	}
}
