using System;
using System.Collections;
using System.Windows.Automation;

using MelleVan.Ft.Vp.Impl;
using MelleVan.Ft.Vp;

using MelleVan.Ft.Astf.UIA;
using MelleVan.Ft.Awt;
using MelleVan.Ft.Domain.UIA;
using MelleVan.Ft.Object.Interfaces;
using MelleVan.Ft.Script;
using MelleVan.Ft.Sys;

namespace MelleVan.Ft.Domain.UIA 
{
	using Object = System.Object;
	/// <summary>
	/// Define an control that delegate is ItemsControl.
	/// ItemsControlProxy will get the items.
	/// </summary>
    [ThreadingModelAttribute(ThreadingModel.Apartment)]
    public class ItemsControlProxy : ControlWithSubobjectsProxy
	{
        public ItemsControlProxy(UIATestDomainImplementation domain, Object theTestObject)
            : base(domain, theTestObject)
		{
            debug.debug("ItemsControlProxy:"+ myTestObject.Current.ControlType.ProgrammaticName);
		}

        public override bool ShouldBeMapped()
        {
            return true;
        }
        /// <summary>
        /// Items are read from the first child List element when one exists, as in a combo box's
        /// drop-down part. Otherwise they are read straight from this control's children. Only
        /// direct ListItem children are counted, not nested ones.
        /// </summary>
        public AutomationElementCollection getChildListItems()
        {
            AutomationElement childList = myTestObject.FindFirst(TreeScope.Children, 
                new PropertyCondition(AutomationElement.ControlTypeProperty, ControlType.List));
            AutomationElementCollection childItems = null;
                if (childList != null)
                {
                    childItems = childList.FindAll(TreeScope.Children, new PropertyCondition(AutomationElement.ControlTypeProperty, ControlType.ListItem));
                }
                else
                {
                    childItems = myTestObject.FindAll(TreeScope.Children, 
                        new PropertyCondition(AutomationElement.ControlTypeProperty, ControlType.ListItem));
                }
            return childItems;
        }
        /// <summary>
        /// This method return how many run time items on this ComboBox.
        /// </summary>
        /// <returns>return a number of items that this ComboBox has at runtime.</returns>
        public int GetItemsCount()
        {
            int count = 0;
            AutomationElementCollection childItems = getChildListItems();
            count = childItems.Count;
            return count;
        }

        /// <summary>
        /// This method is created to return an array of items on this ComboBox.
        /// A String array which represents the list of items that ComboBox can have.
        /// </summary>
        /// <returns>A string array as a list of items for the the combo box at runtime</returns>
        public virtual string[] getItems(int maxItem)
        {
            // maxItem caps the number of items read. Passing int.MaxValue reads them all, and 0
            // gives an empty array.
            int size = maxItem;
            AutomationElementCollection childItems = getChildListItems();
            
            if(size > childItems.Count)
                size = childItems.Count;
            string[] itemsText = new String[size];
            for (int i = 0; i < size; i++)
            {
                AutomationElement listItem = (AutomationElement)childItems[i];
                // Items that are offscreen are scrolled in first, when they support scrolling, so
                // that their text can be read. As a side effect, this may scroll the control the
                // user sees.
                if (listItem.Current.IsOffscreen)
                {
                    ScrollItemPattern ctrlScroll = AutomationHelper.GetControlPattern(listItem,ScrollItemPattern.Pattern) as ScrollItemPattern;
                    if (ctrlScroll != null)
                    {
                        ctrlScroll.ScrollIntoView();
                    }
                }
                itemsText[i] = getItemText(listItem);
            }
            return itemsText;
        }
        /// <summary>
        /// This method is created to return an item text on this ComboBox.
        /// A String which represents the text of the item.
        /// </summary>
        ///<param name="listItem">Pass the item.</param>
        /// <returns>Represents the text of the item.</returns>
       public  string getItemText(AutomationElement listItem)
        {
            // The item's text is the concatenation, with no separator, of the names of all its
            // direct raw-view children. If it has no children, its own Name is used. For children
            // named "a" and "b", the text is "ab".
            if (listItem == null)
                return null;
            AutomationElement itemElement = TreeWalker.RawViewWalker.GetFirstChild(listItem);
            string itemName = String.Empty;
            
            if (itemElement != null)
            {
                itemName += itemElement.Current.Name;
            }
            else
            {
                itemName += listItem.Current.Name;
            }
            while (itemElement != null)
            {
                itemElement = TreeWalker.RawViewWalker.GetNextSibling(itemElement);
                if (itemElement != null)
                    itemName += itemElement.Current.Name;
            }
            return itemName;
        }
      
        /// <summary>
        /// This method is created to return an array of selected items on this ComboBox.
        /// A String array which represents the list of selected items at runtime.
        /// </summary>
        /// <returns>A string array which represents the list of selected items at runtime.</returns>
        public string[] getSelecteditemsTextData()
        {
            // Returns null, not an empty array, when the control has no selection pattern or the
            // read fails.
            string[] selectedText = null;
            
            SelectionPattern selectPattern = AutomationHelper.GetControlPattern(myTestObject,SelectionPattern.Pattern) as SelectionPattern;

            if (selectPattern != null)
            {
                 try
                 {   
                     AutomationElement[] selectedElements = selectPattern.Current.GetSelection();
                     if (selectedElements != null)
                     {
                         selectedText = new string[selectedElements.Length];
                         for (int i = 0; i < selectedElements.Length; i++)
                         {
                             selectedText[i] = getItemText(selectedElements[i]);
                         }
                     }
                 }
                 catch (InvalidOperationException ioe)
                 {
                     debug1.Error(ioe.Message);
                 }
            }
            return selectedText;
        }
        /// <summary>
        /// Get currently selected item of ComboBox.
        /// </summary>
        /// <returns></returns>
        public string GetSelectedText()
        {
            // Only the first selected item is used. The result is an empty string when nothing is
            // selected or the selection cannot be read.
            string result = String.Empty;
            SelectionPattern selectPattern = AutomationHelper.GetControlPattern(myTestObject, SelectionPattern.Pattern) as SelectionPattern;
            if (selectPattern != null)
            {
                try
                {
                    AutomationElement[] selectedElements = selectPattern.Current.GetSelection();
                    if (selectedElements != null && selectedElements.Length > 0)
                    {
                        result = getItemText(selectedElements[0]);
                    }
                }
                catch (InvalidOperationException ioe)
                {
                    debug1.Error(ioe.Message);
                }
            }
            return result;
        }
        /// <summary>
        /// This method has been created to return the  text on this ComboBox.
        /// A String which represents the  text of the ComboBox.
        /// </summary>
       
        /// <returns>Represents the  text of the ComboBox.</returns>
        public string GetText()
        {
            // The result is an empty string when the control exposes no value pattern or the read
            // fails.
            string result = String.Empty;
            ValuePattern ctrlValuePattern = AutomationHelper.GetControlPattern(myTestObject,ValuePattern.Pattern) as ValuePattern;
            if (ctrlValuePattern != null)
            {
                try
                {
                    result = ctrlValuePattern.Current.Value;
                }
                catch (InvalidOperationException ioe)
                {
                    debug1.Error(ioe.Message);
                }
            }
            return result;
        }

        /// <summary>
        /// Get Test Data Types declares for RVB.
        /// This implementation supports the test data types list and selection.
        /// </summary>
        /// <returns>Hashtable of constants for test data types supported for this control when using RVB.</returns>
        public override Hashtable GetTestDataTypes()
        {
            Hashtable h = new HashtableEx();
            h.Add(TESTDATA_LIST, TESTDATA_LIST_DESCRIPTION);
            h.Add(TESTDATA_SELECTED, TESTDATA_LIST_SELECTED_DESCRIPTION);
            return h;
        }

        /// <summary>
        /// Get Test Data.
        /// </summary>
        /// <param name="testDataType">Test data constanst declared.</param>
        /// <returns>Test Data</returns>
        public override MelleVan.Ft.Vp.ITestData GetTestData(String testDataType)
        {
            ITestData td = null;
            switch (testDataType)
            {
                case TESTDATA_SELECTED:
                    td = new TestDataText(this.GetSelectedText());
                    break;
                case TESTDATA_LIST:
                     // int.MaxValue means every item is read, which can scroll through the whole
                     // list.
                     td = new TestDataList(new TestDataElementList(this.getItems(int.MaxValue)));
                        break;
                default:
                    td = base.GetTestData(testDataType);
                    break;
            }
            return td;
        }
        /// <summary>
        /// To check if the <paramref name="child"/> has been expanded.
        /// </summary>
        /// <param name="child">AutomationElement.</param>
        /// <returns>true if the <paramref name="child"/> has been expanded.</returns>
        protected bool isExpanded(AutomationElement child)
        {
            bool result = false;
            ExpandCollapsePattern expandCollapsePattern = AutomationHelper.GetControlPattern(child, ExpandCollapsePattern.Pattern) as ExpandCollapsePattern;
            if (expandCollapsePattern != null)
            {
                ExpandCollapseState state = expandCollapsePattern.Current.ExpandCollapseState;
                if (ExpandCollapseState.Expanded.Equals(state))
                {
                    result = true;
                }
            }
            return result;
        }
       
    }
}
