/*
 * Exposes a UI Automation list as a select-style test proxy. The child list items from
 * getChildListItems are the source for every lookup here: reading item texts, counting rows,
 * selecting by index or name, and resolving subitems to elements. Item text for test data and for
 * Text subitems comes from getItemText, while Select(string) compares each child's Name. Test data
 * covers the full item list, the selected items and the item count. The data-drivable command is a
 * Select call over a datapool whose item choices are capped by
 * ProxyUtilities.GetMaxDatapoolItemCount.
 */
using System;
using System.Collections;
using MelleVan.Ft.Vp;
using MelleVan.Ft.Script;
using MelleVan.Ft.Util;
using MelleVan.Ft.Sys;
using System.Windows.Automation;
using MelleVan.Ft.Vp.Impl;
using RFT = MelleVan.Ft.Object.Interfaces;
using RATIONAL = MelleVan.Ft.Script;

namespace MelleVan.Ft.Domain.UIA
{
    using Object = System.Object;
    public class ListProxy : ItemsControlProxy, RFT.ISelect
    {

        public ListProxy(UIATestDomainImplementation domain, Object theTestObject) :
            base(domain, theTestObject)
        {

        }

        public override string GetRole()
        {
            return "List";
        }

        /// <summary>
        /// Gets the test object class name for proxy.
        /// </summary>
        /// <returns>The test object class name.</returns>

        public override string GetTestObjectClassName()
        {
            return "SelectGuiSubitemTestObject";
        }

        /// <summary>
        /// Builds a new table instead of extending the base one, so only these three types are
        /// offered, even though GetTestData still passes unknown types to the base.
        /// </summary>
        public override Hashtable GetTestDataTypes()
        {
            Hashtable dataTypes = new HashtableEx();
            dataTypes.Add(TESTDATA_LIST, TESTDATA_LIST_DESCRIPTION);
            dataTypes.Add(TESTDATA_SELECTED, TESTDATA_LIST_SELECTED_DESCRIPTION);
            dataTypes.Add(TESTDATA_ITEM_COUNT, TESTDATA_ITEM_COUNT_DESCRIPTION);
            return dataTypes;
        }

        /// <summary>
        /// TESTDATA_LIST reads every item by passing Int32.MaxValue, which getItems clamps to the
        /// child count.
        /// </summary>
        public override ITestData GetTestData(string testDataType)
        {
            ITestData data = null;
            switch (testDataType)
            {
                case TESTDATA_SELECTED:
                    data = new TestDataList(new TestDataElementList(getSelecteditemsTextData()));
                    break;
                case TESTDATA_LIST:
                    data = new TestDataList(new TestDataElementList(getItems(Int32.MaxValue)));
                    break;
                case TESTDATA_ITEM_COUNT:
                    data = new TestDataText(GetItemsCount().ToString());
                    break;
                default:
                    data = base.GetTestData(testDataType);
                    break;
            }
            return data;

        }
        /// <summary>
        /// The datapool reference carries the current selected text as its value and up to the
        /// configured maximum number of item texts as its choices.
        /// </summary>
        public override MethodSpecification GetDataDrivableCommand()
        {
            return MethodSpecification.ProxyMethod(this, "Select", new Object[] { MethodSpecification.DatapoolRef(GetSelectedText(), this.getItems(ProxyUtilities.GetMaxDatapoolItemCount())) });
        }

        /// <summary>
        /// Clamps maxItem to the number of children; for example, maxItem 10 with 4 children gives
        /// a 4-element array. Each item is scrolled into view before its text is read. A failing
        /// ScrollIntoView is logged only when FtDebug.DEBUG is set, and the text is still read.
        /// </summary>
        public override string[] getItems(int maxItem)
        {
            int size = maxItem;
            
                AutomationElementCollection children = getChildListItems();
                if (size > children.Count)
                {
                    size = children.Count;
                }
                string[] list = new string[size];
                for (int i = 0; i < size; i++)
                {
                    AutomationElement childElement = children[i];
                    ScrollItemPattern pattern = AutomationHelper.GetControlPattern(childElement, ScrollItemPattern.Pattern)
                        as ScrollItemPattern;
                    if (pattern != null)
                    {
                        try
                        {
                            pattern.ScrollIntoView();

                        }
                        catch (InvalidOperationException)
                        {
                            if (FtDebug.DEBUG)
                                ListProxy.debug.debug("In ScrollIntoView of list item : " + childElement);

                        }
                    }

                        list[i] = getItemText(childElement);
                }

                return list;
        }

        /// <summary>
        /// Joins the selected item texts with newline separators and no trailing newline; for
        /// example, {"Red","Blue"} gives "Red\nBlue". A null or empty selection gives the empty
        /// string.
        /// </summary>
        public string GetSelectedText()
        {
            string [] itemsData = getSelecteditemsTextData();
            int iSize = itemsData != null ? itemsData.Length : 0;

            if (iSize == 0)
            {
                return string.Empty;
            }

            System.Text.StringBuilder sBuf = new System.Text.StringBuilder();

            int iIndex;
            for (iIndex = 0; iIndex < iSize; iIndex++)
            {
                if (iIndex != 0) { 
                    sBuf.Append("\n"); 
                }
                sBuf.Append(itemsData[iIndex]);
            }

            return sBuf.ToString();

        }

        /// <summary>
        /// Only an Index subitem is resolved. It returns the Names of the raw-view children of the
        /// item at that position, in tree order. For any other subitem kind, or for an item without
        /// raw children, the result is null rather than an empty array. An index at or above the
        /// item count throws InvalidOperationException.
        /// </summary>
        public object GetSubitem(RATIONAL.Subitem subitem)
        {
            ArrayList items = new ArrayList();

            String[] itemsArray = null;
            AutomationElementCollection children = getChildListItems();
            if (subitem is Index)
            {
                RATIONAL.Index index = (Index)subitem;
                int indexValue = index.GetIndex();
                if (children.Count <= indexValue)
                {
                    throw new InvalidOperationException("Index value greater than child items count");

                }

                AutomationElement childElement = children[indexValue];
                AutomationElement treeWalker = TreeWalker.RawViewWalker.GetFirstChild(childElement);

                while (treeWalker != null)
                {
                    items.Add(treeWalker.Current.Name);
                    treeWalker = TreeWalker.RawViewWalker.GetNextSibling(treeWalker);
                }

                
            }
            if (items.Count > 0)
            {
                itemsArray = new string[items.Count];
                items.CopyTo(itemsArray);
            }

            return itemsArray;
        }

        /// <summary>
        /// Property name that is answered here with the current number of child list items.
        /// </summary>
        private const string ROW_COUNT = "rowCount";

        /// <summary>
        /// Null, empty or whitespace-only names return null without consulting the base. "rowCount"
        /// is matched case-sensitively and returns the count boxed as an int; every other name goes
        /// to the base.
        /// </summary>
        public override object GetProperty(string propertyName)
        {
            object obj = null;
            int count = 0;

            if (propertyName == null || propertyName.Trim().Length == 0)
            {
                return obj;
            }

            if (propertyName.Equals(ROW_COUNT))
            {
                AutomationElementCollection children = getChildListItems();
                count = children.Count;
                return count;

            }

            return base.GetProperty(propertyName);
        }

        /// <summary>
        /// Empty string when the list has no ValuePattern or when reading the value throws
        /// InvalidOperationException.
        /// </summary>
        public string GetText()
        {
            string value = string.Empty;
            ValuePattern valuePattern = AutomationHelper.GetControlPattern(myTestObject, ValuePattern.Pattern)
                as ValuePattern;

            if (valuePattern != null)
            {
                try
                {
                    value = valuePattern.Current.Value;
                }
                catch (InvalidOperationException e)
                {
                    debug1.Error(e.Message);
                }
            }
            return value;
        }

        /// <summary>
        /// Adds the item to the existing selection instead of replacing it. An index at or beyond
        /// the item count throws InvalidOperationException.
        /// </summary>
        public void Select(int index)
        {
            AutomationElementCollection children = getChildListItems();
            if (children.Count <= index)
            {
                throw new InvalidOperationException("Index value greater than child items count");

            }

            AutomationElement element = children[index];
            SelectionItemPattern pattern = AutomationHelper.GetControlPattern(element, SelectionItemPattern.Pattern)
                as SelectionItemPattern;
            pattern.AddToSelection();
        }

        /// <summary>
        /// Compares each child's Name with an ordinal, case-sensitive match and adds every matching
        /// child to the selection, so items with the same name are all selected. No match selects
        /// nothing and does not throw.
        /// </summary>
        public void Select(string text)
        {
            AutomationElementCollection children = getChildListItems();
            foreach (AutomationElement child in children)
            {
                if (string.Equals(child.Current.Name, text))
                {
                    SelectionItemPattern pattern = AutomationHelper.GetControlPattern(child, SelectionItemPattern.Pattern)
                        as SelectionItemPattern;
                    pattern.AddToSelection();
                }
            }
        }
        /// <summary>
        /// An Index resolves by position, with the same bounds check as Select(int). A Text returns
        /// the first child whose getItemText equals the text. Any other subitem kind, or no text
        /// match, gives null.
        /// </summary>
        protected override AutomationElement FindSubItemElement(Subitem subitem)
        {
            AutomationElementCollection children = getChildListItems();
                
            if (subitem is Index)
            {
                Index index = (Index)subitem;
                int indexValue = index.GetIndex();
                if (children.Count <= indexValue)
                {
                    throw new InvalidOperationException("Index value greater than child items count");

                }

                AutomationElement childElement = children[indexValue];
                return childElement;

            }
            else if (subitem is RATIONAL.Text)
            {

                RATIONAL.Text actionSubitem = (RATIONAL.Text)subitem;
                string text = actionSubitem.GetText();
                foreach (AutomationElement child in children)
                {
                    if ((string.Equals(getItemText(child), text)))
                    {
                        return child;
                    }
                }


            }
            return null;
        }
    }
}
