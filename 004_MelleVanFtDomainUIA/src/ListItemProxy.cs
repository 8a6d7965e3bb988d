using System;
using System.Collections;
using System.Drawing;
using System.Windows.Automation;

using MelleVan.Ft;
using MelleVan.Ft.Script;
using MelleVan.Ft.Sys;
using MelleVan.Ft.Util;
using MelleVan.Ft.Vp;


namespace MelleVan.Ft.Domain.UIA
{
	using Object = System.Object;
	/// <summary>
	/// ListItem Accessibles can be obtained in the FT testing by different ways
	/// 1) Using Screen Captures across projects, get the List item that a Proxy (For SelectGuiSubitem verification point)
	/// 2) Inspecting a List for items.
	/// 3) Querying an Object map with the item name
	/// 4) Using runtime invocation CreateQueryForButtonWithName,CreateQueryForUIAXForComboBoxWithMethod,CreateQueryForUIAXForComboBoxItem()
	/// Here is the different scenario that should work for ListItem when pluggedin in this domain
	/// 1) A SelectGuiSubitem Testobject 
	///		Type : MenuItem
	///		Attributes : AccessibleRole, Text
	///		Method Specifications :select([text:"item"])
	///		
	/// 2) A UIAObjectMap item for an item in a List or Combobox or MenuItem ( Lists can't be mapped, some times comboboxes too)
	///		Type : ListItem/ComboBoxItem/MenuItem
	///		Attributes : AccessibleRole, Text
	/// 
	///		Runtime invocation results in 
	///		Screencaptures () -- UIAXGuiTestObject with UIAXMethodSpecifications
	///		select([caption:"item"]) -- query "select" on UIAXGuiTestObject
	///		
	/// 3) Action methods on tstobjects - setfocus,getContents
	/// 4) ProxyMethodspecifiactions for the above objects shouldn't create TestObjects for UIAX arguments passed in. We can 
	///		have a proxy maintained by the UIAX argument and when we need to create the actually test script for proxy methodspecification we can work around the issues.
	/// 
	/// </summary>
	public class ListItemProxy : ContentControlProxy
	{
        /// <summary>
        /// constructs a proxy object out of an existing test object, that can access the 
        /// data from properties cached at the time of constructing the proxy.
        /// </summary>
        public ListItemProxy(UIATestDomainImplementation domain, Object theTestObject) : base(domain, theTestObject)
        {
            myTestObject = (AutomationElement)theTestObject;
        }

        /****
         * Parent for a listitem could be a list or a combobox (for comboxboxes its parent of the parent)
        */
		public override ProxyTestObject GetParent()
		{
			ProxyTestObject tester = null;
			AutomationElement element = GetItemContainer();
            
			if (element != null)
			{
                // The container found for the item wins over the raw tree parent, so an item
                // inside a combobox reports the combobox rather than its intermediate list.
                tester = (ProxyTestObject)domain.GetProxy(element);
			}
			else
			{
                // With no selection container the plain tree parent is used; this may still be
                // null, and the proxy is then whatever the domain returns for it.
                element = UIAHelper.GetParent(myTestObject);
                tester = (ProxyTestObject)domain.GetProxy(element);
			}
			return tester;
		}
		
		/// <summary>
		/// Returns the top container for the current item, for a list it's the list, for combobox the Combobox
		/// </summary>
		/// <returns></returns>
		private AutomationElement GetItemContainer()
		{
            AutomationElement container = UIAHelper.GetSelectionItemContainer(myTestObject);
            if( container != null )
            {
                // for list item this is the list, for comboboxitems this is the combobox.
                if( container.Current.ControlType.Equals(ControlType.List))
                {
                    // If this is a list in winforms, you can't find it from the parent 
                    // because the parent will be another ListItem and not the List
                   
                    bool foundFromParent = UIAHelper.CanFindThisFromParent(container);
                    // A WinForms list can sit under another ListItem, so walking down from its
                    // parent never reaches it; digging the element first lets the lookup succeed.
                    if (!foundFromParent)
                    {
                        if (FtDebug.DEBUG)
                            debug.warning("(UIA ERROR)Could not find the list from the parent");

                        // dig some more
                        // first for parent upto the first list item if there is one.
                        // Assumption this will be parent or grandparent

                        AutomationElement firstListItem = TreeWalker.ControlViewWalker.GetParent( myTestObject );
                        // This assumes the list is the grandparent of the item; if the item's
                        // parent is null, the second lookup receives null.
                        AutomationElement firstlist = TreeWalker.ControlViewWalker.GetParent( firstListItem);
                        // Go cache the children of the list under neath the list..
                        digTheElement(firstlist);

                        // Find the List again from the parent ListItem.. This time we should be able to find it
                        container = TreeWalker.ControlViewWalker.GetParent( myTestObject );
                    }                   
                }
            }
			return container;
		}
		
		/// <summary>
		/// Specific GetMethodSpec for getting list items.
		/// </summary>
		/// <returns></returns>
		protected override ProxyTestObject GetTestObjectForMethodSpec()
		{
			ProxyTestObject tester = null;
			// Recording against the list or combobox means the script holds one object for the
			// container instead of one per item.
			AutomationElement element = GetItemContainer();
			
			if (element != null)
			{
                tester = domain.GetProxy(element);
                string role = tester.GetRole();

				// Only these two roles are redirected; any other container keeps the item itself
				// as the target.
				if(role.Equals("ComboBox") || role.Equals("List"))
				{
					return tester;
				}
			}
			return this;
		}
		
		/// <summary>
		/// ListItem custom args that returns the index for ListItem within the list so that 
		/// when the proxymethodspecification is serialized we remove an extra SLT/SST for the UIAX which we would have returned if 
		/// we had returned a ucs for acc methodspecification.
		/// </summary>
		/// <param name="pt"></param>
		/// <returns></returns>
		protected override ArrayList GetActionArgs(Point pt)
		{
			ArrayList retval = new ArrayList();
			string text = string.Empty;
			// Text is preferred because it survives reordering; the index is only used when the
			// item has no child text at all.
			text = GetChildrenItemsText();
			Subitem item;
			if (!text.Equals(string.Empty))
			{
				item = new Text(text);
			}
			else
			{
				// There is no text in the lis, so must be one of those combos that don't have all items cached.
				ProxyTestObject parent = GetParent();
				AutomationElementCollection items = null;

				if(parent != null)
				{
				    // The parent is a list or a combo box. If the parent is null, items stays null
				    // and reading Count throws.
				    items = ((ItemsControlProxy)parent).getChildListItems();	
				}
				// When the item is not found, i ends equal to length, so the recorded index is one
				// past the last item (for example, 5 items give Index(5)).
				int length = items.Count;
				int i = 0;
				for (int k = 0; k < length; k++)
				{
					if (items[k].Equals(myTestObject))
					{
						break;
					}
					i++;
				}
				item = new Index(i);
			}
			retval.Add(item);
			return retval;
		}
		
		
		/// <summary>
		/// Make the MethodSpec off the parent incase of UIAX item that would be getScreenPoints on the parent object.
		/// </summary>
		/// <param name="pt"></param>
		/// <returns></returns>
		public override MethodSpecification GetMethodSpecForPoint(Point pt)
		{
			ArrayList addAttrs = new ArrayList();
			addAttrs = GetActionArgs(pt);
			if (addAttrs != null)
			{
				object[] args = new object[addAttrs.Count];
				for (int i = 0; i < addAttrs.Count; i++)
				{
					args[i] = addAttrs[i];
				}
                // The click is recorded as getScreenPoint on this proxy, with the text or index as
                // its argument. GetActionArgs never returns null, so the base path below is not
                // reached from here.
                return MethodSpecification.ProxyMethod(this, "getScreenPoint", args, this.GetScriptCommandFlags());
			}
			return base.GetMethodSpecForPoint(pt);
		}

		protected ArrayList GetChildItems()
		{
			// The raw view is walked so that children hidden from the control view still
			// contribute their names.
			AutomationElement childElement = TreeWalker.RawViewWalker.GetFirstChild(myTestObject);
			ArrayList list = new ArrayList();
			while (childElement != null)
			{
				list.Add(childElement);
				childElement = TreeWalker.RawViewWalker.GetNextSibling(childElement);
			}
			return list;
		}
		protected override string[] GetContentData(bool textOnly)
		{
			AutomationElementProxy.debug.debug("GetContentData in Listitemproxy:" + textOnly);
			if (myTestObject == null)
			{
				return null;
			}
			ArrayList list = new ArrayList();
			AutomationElement childElement = TreeWalker.RawViewWalker.GetFirstChild(myTestObject);
			string text = string.Empty;
			
			if (childElement != null)
			{
				// Each child name becomes one cell; an item with no children yields its own name
				// as a single cell.
				list.Add(childElement.Current.Name);
			}
			else
			{
				list.Add(myTestObject.Current.Name);
			}
			while(childElement != null)
			{
				childElement = TreeWalker.RawViewWalker.GetNextSibling(childElement);
				if (childElement != null)
				{
					list.Add(childElement.Current.Name);
				}
			}
			
			string[] values = null;
			
			// The list always holds at least one entry here, so the empty-string fallback only
			// applies if that changes.
			if (list.Count > 0)
			{
				values = new string[list.Count];
				list.CopyTo(values);
			}
			else
			{
				values = new string[1];
				values[0] = "";
			}
			return values;
		}
		
		protected string GetChildrenItemsText()
		{
			ArrayList list = GetChildItems();
			string text = string.Empty;
			
			int num = list.Count;
			
			for(int i = 0; i < num; i++)
			{
				// Names are joined with no separator, so children "a" and "b" give "ab".
				text += ((AutomationElement)list[i]).Current.Name;
			}
			
			return text;
		}
	}
}
