/*
 * Drives a UI Automation combo box for testing: it reads item texts, the current text and the
 * selection, and performs selection and text entry. Child items are always fetched through
 * getChildListItems, which getItems, GetProperty, FindSubItemElement, Select(int) and SetText each
 * call, and item texts come from getItemText. Editability, meaning a ValuePattern that is not
 * read-only, decides three things: whether a text test data type is offered, whether the
 * data-driven command is SetText or Select, and whether SetText writes the value or picks a
 * matching list item. Select(int) and SetText expand the drop-down before touching items and
 * collapse it afterwards, while Select(String) only expands it before clicking.
 */
using System;
using System.Collections;
using System.Linq;
using System.Drawing;
using System.Windows.Automation;
using MelleVan.Ft.Script;
using MelleVan.Ft.Vp;
using MelleVan.Ft.Object.Interfaces;
using MelleVan.Ft.Sys;
using MelleVan.Ft.Vp.Impl;
using MelleVan.Ft.Util;

namespace MelleVan.Ft.Domain.UIA
{
    using Object = System.Object;
    public class ComboBoxProxy : ItemsControlProxy, ISelect, IText
    {
        /// <summary>
        /// Property names recognised by GetProperty; matching uses exact, case-sensitive string
        /// equality.
        /// </summary>
        private const String SELECTED_ROW_INDEX = "selectedRowIndex";
        private const String SELECTED_VISIBLE_TEXT = "selectedVisibleText";

        public ComboBoxProxy(UIATestDomainImplementation domain, Object theTestObject)
            : base(domain, theTestObject)
        {
        }

        /// <summary>
        /// Returns an empty list for every point, so no point-based arguments are supplied for
        /// actions on this control.
        /// </summary>
        protected override ArrayList GetActionArgs(Point point)
        {
            ArrayList result = new ArrayList();
            return result;
        }

        public override String GetRole()
        {
            return "ComboBox";
        }

        public override string GetTestObjectClassName()
        {
            return "TextSelectGuiSubitemTestObject";
        }

        /// <summary>
        /// Returns up to maxItem item texts in list order. Example: maxItem 10 with 4 child items
        /// clamps n to 4 and yields 4 texts; GetTestData passes Int32.MaxValue to get them all.
        /// </summary>
        public override String[] getItems(int maxItem)
        {
            int n = maxItem;
            Rectangle combo = GetScreenRectangle();
            Point center = new Point(combo.X + combo.Width / 2, combo.Y + combo.Height / 2);
            // FromPoint returns the topmost element at the combo's centre, so the expand-collapse
            // step below runs only when nothing else covers that point.
            AutomationElement underMouse = AutomationElement.FromPoint(new System.Windows.Point(center.X, center.Y));
            if (myTestObject.Equals(underMouse))
            {
                ExpandCollapsePattern expandCollapsePattern = AutomationHelper.GetControlPattern(myTestObject, ExpandCollapsePattern.Pattern) as ExpandCollapsePattern;
                if (expandCollapsePattern != null)
                {
                    // The drop-down is opened and closed at once only if it is not already
                    // expanded, and this happens before getChildListItems reads the items.
                    if (!ExpandCollapseState.Expanded.Equals(expandCollapsePattern.Current.ExpandCollapseState))
                    {
                        if (FtDebug.DEBUG)
                            debug.debug("ComboBoxProxy, Expand collapsing combo.");
                        expandCollapsePattern.Expand();
                        expandCollapsePattern.Collapse();
                    }
                }
            }

            AutomationElementCollection childItems = getChildListItems();

            if (n > childItems.Count)
                n = childItems.Count;

            String[] items = new String[n];
            for (int i = 0; i < n; i++)
            {
                AutomationElement child = childItems[i];
                items[i] = getItemText(child);
            }

            return items;
        }

        public override Hashtable GetTestDataTypes()
        {
            // List and selected data are always offered; the text type is added only when
            // isEditable finds a writable ValuePattern.
            Hashtable types = new HashtableEx();
            types.Add(TESTDATA_LIST, TESTDATA_LIST_DESCRIPTION);
            types.Add(TESTDATA_SELECTED, TESTDATA_LIST_SELECTED_DESCRIPTION);

            if (isEditable())
            {
                types.Add(TESTDATA_TEXT, TESTDATA_CURRENT_TEXT_DESCRIPTION);
            }

            return types;
        }

        public override ITestData GetTestData(String testDataType)
        {
            ITestData result = null;
            String st = testDataType;

            // A null type skips the switch and is handed to the base class, the same as any
            // unrecognised name.
            if (st != null)
            {
                switch (st)
                {
                    case TESTDATA_TEXT:
                        result = new TestDataText(GetText());
                        break;

                    case TESTDATA_SELECTED:
                        result = new TestDataText(GetSelectedText());
                        break;

                    case TESTDATA_LIST:
                        result = new TestDataList(new TestDataElementList((Object[])getItems(Int32.MaxValue)));
                        break;

                    default:
                        result = base.GetTestData(testDataType);
                        break;
                }
            }
            else
            {
                result = base.GetTestData(testDataType);
            }

            return result;
        }

        /// <summary>
        /// False when the element exposes no ValuePattern, so a combo without one is handled as a
        /// pick-only list.
        /// </summary>
        private bool isEditable()
        {
            bool isEditable = false;
            ValuePattern valuePattern = AutomationHelper.GetControlPattern(myTestObject, ValuePattern.Pattern) as ValuePattern;

            if (valuePattern != null)
            {
                isEditable = !valuePattern.Current.IsReadOnly;
            }

            return isEditable;
        }

        public override MethodSpecification GetDataDrivableCommand()
        {
            // Editable combos record SetText with the current text; others record Select with the
            // selected text plus at most GetMaxDatapoolItemCount item texts as the candidate
            // values.
            if (isEditable())
                return MethodSpecification.ProxyMethod(this, "SetText", new object[] { MethodSpecification.DatapoolRef((Object)GetText()) });
            else
                return MethodSpecification.ProxyMethod(this, "Select", new object[] { MethodSpecification.DatapoolRef(GetSelectedText(), getItems(ProxyUtilities.GetMaxDatapoolItemCount())) });

        }

        /// <summary>
        /// Takes the first entry from getSelecteditemsTextData; a null or empty result gives an
        /// empty string rather than null.
        /// </summary>
        public String GetSelectedText()
        {
            String selectedText = String.Empty;
            String[] selectedItems = getSelecteditemsTextData();

            if (selectedItems != null && selectedItems.Length > 0)
            {
                selectedText = selectedItems[0];
            }

            return selectedText;
        }

        /// <summary>
        /// Returns an empty string when there is no ValuePattern or when reading its value throws
        /// InvalidOperationException; the exception is logged, not rethrown.
        /// </summary>
        public String GetText()
        {
            String text = String.Empty;
            ValuePattern valuePattern = AutomationHelper.GetControlPattern(myTestObject, ValuePattern.Pattern) as ValuePattern;
            if (valuePattern != null)
            {
                try
                {
                    text = valuePattern.Current.Value;
                }
                catch (InvalidOperationException e)
                {
                    debug1.Error(e.Message, new Object[0]);
                }

            }
            return text;
        }

        public override Object GetProperty(string propertyName)
        {
            Object property = null;
            // A null, empty or whitespace-only name returns null without consulting the base
            // class.
            if (propertyName == null || propertyName.Trim().Length == 0)
            {
                return property;
            }
            else if (propertyName.Equals(SELECTED_ROW_INDEX))
            {
                AutomationElementCollection childItems = getChildListItems();

                // Returns the index of the first child whose SelectionItemPattern reports
                // selected, or -1 when none is selected. Example: items A, B and C with B selected
                // returns 1.
                int index = 0;

                foreach (AutomationElement child in childItems)
                {
                    SelectionItemPattern selectionItemPattern = AutomationHelper.GetControlPattern(child, SelectionItemPattern.Pattern) as SelectionItemPattern;
                    if (selectionItemPattern.Current.IsSelected)
                    {
                        return index;
                    }
                    index++;
                }

                return -1;
            }
            else if (propertyName.Equals(SELECTED_VISIBLE_TEXT))
            {
                // Falls back to an empty string when there is no SelectionPattern, nothing is
                // selected, or reading the selection throws.
                String name = String.Empty;
                char[] splitter = { ',', '[', ']' };

                SelectionPattern selectionPattern = AutomationHelper.GetControlPattern(myTestObject, SelectionPattern.Pattern) as SelectionPattern;
                if (selectionPattern != null)
                {
                    try
                    {
                        AutomationElement[] elements = selectionPattern.Current.GetSelection();
                        if (elements != null && elements.Length > 0)
                        {
                            name = elements[0].Current.Name;
                            // Splitting on comma and square brackets keeps the second-to-last
                            // piece, trimmed. Example: the name "Item [Red]" splits into "Item ",
                            // "Red" and "", so "Red" is returned; a name with none of these
                            // characters comes back unchanged.
                            String[] splitName = name.Split(splitter);

                            if (splitName.Length == 0 || splitName.Length == 1)
                            {
                                return name;
                            }
                            else
                            {
                                return splitName[splitName.Length - 2].Trim();
                            }
                        }
                    }
                    catch (InvalidOperationException e)
                    {
                        debug1.Error(e.Message, new Object[0]);
                    }

                }

                return name;
            }
            else
            {
                return base.GetProperty(propertyName);
            }
        }

        /// <summary>
        /// An Index subitem maps to the child at that position and throws when the index is at or
        /// beyond the item count. A Text subitem matches the first child whose getItemText equals
        /// the text exactly. An unmatched text, or any other kind of subitem, resolves to the combo
        /// box element itself.
        /// </summary>
        protected override AutomationElement FindSubItemElement(Subitem subitem)
        {
            AutomationElementCollection childItems = getChildListItems();

            if (subitem is Index)
            {
                Index index = (Index)subitem;
                int indexVal = index.GetIndex();
                if (childItems.Count <= indexVal)
                {
                    throw new InvalidOperationException("Index value greater than child items count");
                }
                AutomationElement child = childItems[indexVal];
                return child;
            }
            else if (subitem is Text)
            {
                Text text = (Text)subitem;
                String txt = text.GetText();
                foreach (AutomationElement child in childItems)
                {
                    if (child != null && String.Equals(getItemText(child), txt))
                    {
                        return child;
                    }
                }
            }

            return myTestObject;
        }

        #region ISelect Members

        /// <summary>
        /// Opens the drop-down, selects the child at index through its SelectionItemPattern, then
        /// collapses it. An index at or beyond the item count throws before anything is selected.
        /// </summary>
        public void Select(int index)
        {
            ExpandCollapsePattern expandCollapsePattern = AutomationHelper.GetControlPattern(myTestObject, ExpandCollapsePattern.Pattern) as ExpandCollapsePattern;
            expandCollapsePattern.Expand();
            AutomationElementCollection childItems = getChildListItems();
            if (childItems.Count <= index)
            {
                throw new InvalidOperationException("Index value greater than child items count");
            }
            AutomationElement child = childItems[index];
            SelectionItemPattern selectionItemPattern = AutomationHelper.GetControlPattern(child, SelectionItemPattern.Pattern) as SelectionItemPattern;
            selectionItemPattern.Select();
            expandCollapsePattern.Collapse();

        }

        /// <summary>
        /// Expansion failures are logged and ignored. The item is then chosen by clicking a Text
        /// subitem, the kind FindSubItemElement resolves by item text, and the drop-down is not
        /// collapsed here.
        /// </summary>
        public void Select(String text)
        {
            ExpandCollapsePattern pattern = AutomationHelper.GetControlPattern(myTestObject, ExpandCollapsePattern.Pattern) as ExpandCollapsePattern;

            if (pattern != null)
            {
                try
                {
                    pattern.Expand();
                }
                catch (InvalidOperationException e)
                {
                    debug1.Error(e.Message, new object[0]);
                }
            }

            Click(new Text(text));
        }
        #endregion

        #region IText Members

        /// <summary>
        /// Editable combos receive the text through ValuePattern.SetValue. Otherwise every child
        /// whose automation Name equals the text exactly is selected, comparing Name rather than
        /// getItemText. In both cases the drop-down is expanded first and collapsed at the end.
        /// </summary>
        public void SetText(string text)
        {
            ExpandCollapsePattern expandCollapsePattern = AutomationHelper.GetControlPattern(myTestObject, ExpandCollapsePattern.Pattern) as ExpandCollapsePattern;
            expandCollapsePattern.Expand();
            if (isEditable())
            {
                ValuePattern valuePattern = AutomationHelper.GetControlPattern(myTestObject, ValuePattern.Pattern) as ValuePattern;
                if (valuePattern != null)
                {
                    valuePattern.SetValue(text);
                }
            }
            else
            {
                AutomationElementCollection childItems = getChildListItems();
                foreach (AutomationElement child in childItems)
                {
                    if (string.Equals(child.Current.Name, text))
                    {
                        SelectionItemPattern selectionPattern = AutomationHelper.GetControlPattern(child, SelectionItemPattern.Pattern) as SelectionItemPattern;
                        selectionPattern.Select();
                    }
                }
            }
            expandCollapsePattern.Collapse();
        }
        #endregion

        /// <summary>
        /// List items are measured by their plain screen rectangle; every other element type goes
        /// through the base class clipping.
        /// </summary>
        public override Rectangle GetClippedScreenRectangle(AutomationElement element)
        {
            if (FtDebug.DEBUG)
                debug.debug("GetClippedScreenRectangle2 : " + element.Current.ControlType.ProgrammaticName + " -- " + myTestObject.Current.ControlType.ProgrammaticName);

            Rectangle r = Rectangle.Empty;
            if (!ControlType.ListItem.Equals(element.Current.ControlType))
            {
                r = base.GetClippedScreenRectangle(element);
            }
            else
            {
                r = GetScreenRectangle(element);
            }

            if (FtDebug.DEBUG)
                debug.debug("GetClippedScreenRectangle2 end : " + r);

            return r;
        }
    }
}
