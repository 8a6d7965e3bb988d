/*
 * Proxy for WPF MenuBase controls. It reports the role "Menu" and adds a menu-hierarchy test data
 * type, built as a tree of TestDataMenu nodes by recursing through child proxies that are
 * MenuItemProxy. It also resolves subitem paths, given as a List of Text or Index steps, level by
 * level through the menu. The result is a small rectangle around the final item's clickable point.
 * If an intermediate submenu is closed, a ChannelSwitchException is thrown instead. Text matching
 * ignores the first mnemonic underscore in item headers.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Runtime.InteropServices;
using MelleVan.Ft.Domain;
using RationalSystem = MelleVan.Ft.Sys;
using MelleVan.Ft.Util;
using System.Windows.Controls.Primitives;
using MelleVan.Ft.Script;
using System.Windows.Controls;
using System.Windows;
using System.Drawing;
using System.Windows.Automation;
using System.Windows.Interop;
using System.Windows.Automation.Peers;
using MelleVan.Ft.Vp;
using MelleVan.Ft.Vp.Impl;

namespace MelleVan.Ft.Domain.Net.Wpf
{
    using Object = System.Object;
    [ThreadingModelAttribute(ThreadingModel.Any)]
    public class MenuBaseProxy : ItemsControlProxy
    {
        private MenuBase myMenuBaseObject;

        public MenuBaseProxy(NetTestDomainImplementation domain, IChannel channel,
            Object theTestObject) :
            base(domain, channel, theTestObject)
        {
            myMenuBaseObject = (MenuBase)theTestObject;
        }

        public override String GetRole()
        {
            return "Menu";
        }

        public override Hashtable GetTestDataTypes()
        {
            Hashtable testData = base.GetTestDataTypes();
            testData.Add(TESTDATA_MENU_HIERARCHY, TESTDATA_MENU_HIERARCHY_DESCRIPTION);
            return testData;
        }

        public override ITestData GetTestData(String testDataType)
        {
            ITestData testData = null;
            switch (testDataType)
            {
                case TESTDATA_MENU_HIERARCHY:
                    // The tree's roots are the top-level menu items. Each root carries its own
                    // nested children from GetNode.
                    testData = new TestDataTree(GetRootNodes());
                    break;
                default:
                    testData = base.GetTestData(testDataType);
                    break;
            }
            return testData;
        }

        protected virtual ITestDataTreeNodes GetRootNodes()
        {
            ArrayList rootNodes = new ArrayList(80);
            ProxyTestObject[] children = GetMenuChildrenArray();
            // GetMenuChildrenArray returns null for a menu without items, and that case yields an
            // empty node collection.
            if (children == null || children.Length <= 0)
                return new TestDataTreeNodes();
            for (int z = 0; z < children.Length; ++z)
            {
                // Only MenuItemProxy children become nodes; proxies of any other type are skipped.
                if (children[z] is MenuItemProxy)
                {
                    rootNodes.Add(GetNode((MenuItemProxy)children[z], null));
                }
            }
            ITestDataTreeNode[] rootNodeArray = new TestDataTreeNode[rootNodes.Count];
            for (int i = 0; i < rootNodeArray.Length; ++i)
                rootNodeArray[i] = (ITestDataTreeNode)rootNodes[i];
            return new TestDataTreeNodes(rootNodeArray);
        }

        protected ITestDataTreeNode GetNode(MenuItemProxy item, ITestDataTreeNode parent)
        {
            // Each node's text is the item's GetText(). The recursion below goes as deep as the
            // menu nests, and each submenu level is produced by the child proxy's own
            // GetMenuChildrenArray.
            TestDataMenu data = new TestDataMenu(item.GetText());
            ITestDataTreeNode node = new TestDataTreeNode(data);
            ArrayList list = new ArrayList(20);
            ProxyTestObject[] children = item.GetMenuChildrenArray();
            if (children != null)
            {
                for (int z = 0; z < children.Length; ++z)
                {
                    if (children[z] is MenuItemProxy)
                    {
                        list.Add(GetNode((MenuItemProxy)children[z], node));
                    }
                }
            }
            int size = list.Count;
            // SetChildren is called only when at least one MenuItemProxy child exists, so leaf
            // nodes keep no child array.
            if (size > 0)
            {
                ITestDataTreeNode[] childNodes = new TestDataTreeNode[size];
                for (int i = 0; i < size; ++i)
                    childNodes[i] = (ITestDataTreeNode)list[i];
                node.SetChildren(childNodes);
            }

            return node;
        }

        protected virtual ProxyTestObject[] GetMenuChildrenArray()
        {
            // Returns null, not an empty array, when there are no items; callers check for both.
            // Each entry of Items, whatever its type, is turned into a proxy through
            // domain.GetProxy.
            if (myMenuBaseObject.HasItems)
            {
                ItemCollection menuItems = myMenuBaseObject.Items;
                int size = menuItems.Count;
                if (size > 0)
                {
                    ProxyTestObject[] menuChildren = new ProxyTestObject[size];
                    for (int i = 0; i < size; ++i)
                    {
                        debug.Debug("item[" + i + "] is: " + menuItems[i]);
                        menuChildren[i] = domain.GetProxy(menuItems[i], channel);
                    }
                    return menuChildren;
                }
            }
            return null;
        }
        
        

        /// <summary>
        /// A negative count returns null. A count of zero, or a step that matches no item, leaves
        /// the loop and ends in UnsupportedSubitemException. For example, List("File","Open") finds
        /// "File" in this menu, requires its submenu to be open, then finds "Open" inside it.
        /// </summary>
        protected override WpfSubitemInfo FindSubitem(Subitem subitem)
        {
            MenuItem parentMenuItem = null;
            WpfSubitemInfo subitemInfo = new WpfSubitemInfo();
            if (subitem is List)
            {
                List list = (List)subitem;
                int size = list.GetSubitemCount();
                if (size < 0) return null;
                Subitem[] subitems = list.GetSubitems();
                ItemsControl parent;
                for (int i = 0; i < size; i++)
                {
                    // The first step is looked up in this menu, and each later step in the item
                    // matched by the step before.
                    if (i == 0)
                        parent = (MenuBase)myMenuBaseObject;
                    else
                        parent = parentMenuItem;
                    parentMenuItem = FindMenuItem((Subitem)subitems[i], parent);
                    if (parentMenuItem == null)
                    {
                        break;
                    }
                    if (i == size - 1)
                    {
                        ItemsControlProxy menueProxy = (ItemsControlProxy)domain.GetProxy(parent, channel);
                        System.Windows.Point menuClickablePoint = getTextClickablePoint(parentMenuItem);
                        System.Windows.Point screenPoint = c.PointFromScreen(menuClickablePoint);
                        // The result is a 2x2 rectangle centred on the converted clickable point.
                        // For example, a point of (100,50) gives corners (99,49) and (101,51).
                        subitemInfo.SetSubitemRect(new System.Windows.Rect(new System.Windows.Point(screenPoint.X - 1, screenPoint.Y - 1), new System.Windows.Point(screenPoint.X + 1, screenPoint.Y + 1)));
                        return subitemInfo;
                    }
                    // A closed intermediate submenu cannot be searched. The exception carries the
                    // subitem and that item's clickable point.
                    if (!parentMenuItem.IsSubmenuOpen)
                    {
                        System.Windows.Point parentMenuClickablePoint = getTextClickablePoint(parentMenuItem);
                        throw new ChannelSwitchException(new SubItemNotFoundRunnable(subitem, parentMenuClickablePoint));
                    }
                }
            }
            else if (subitem is Text || subitem is Index)
            {
                // A lone Text or Index is wrapped as a one-step List and resolved by the same
                // path.
                return FindSubitem(new List(subitem));
            }
            throw new UnsupportedSubitemException(subitem);
        }

        private System.Windows.Point getTextClickablePoint(System.Windows.Controls.MenuItem nodeItem)
        {
            System.Windows.Point returnPoint = new System.Windows.Point();
            MenuItemAutomationPeer menuItemAutomation = new MenuItemAutomationPeer(nodeItem);
            // Uses the item's UI Automation peer to get its clickable point.
            returnPoint = menuItemAutomation.GetClickablePoint();
            return returnPoint;
        }
      
        protected override string GetTextContent(object element)
        {
            string str = base.GetTextContent(element);
            // GetMnemonicIndex returns the position just after the first '_', 0 when there is
            // none, and -1 for an empty string. Only a positive value removes a character. For
            // example, "_File" gives 1 and becomes "File"; "Save _As" gives 6 and becomes "Save
            // As". Any later underscores stay.
            int mnemonicIndex = GetMnemonicIndex(str);
            if (mnemonicIndex > 0)
            {
                str = str.Remove(mnemonicIndex - 1, 1);
            }
            return str;
        }

        private int GetMnemonicIndex(string str)
        {
            int iIndex = -1;
            if (!str.Equals(string.Empty))
            {
                iIndex = str.IndexOf("_") + 1;
            }
            return iIndex;
        }

        protected System.Windows.Controls.MenuItem FindMenuItem(Subitem subitem, System.Windows.Controls.ItemsControl parent)
        {
            System.Windows.Controls.MenuItem returnItem = null;
            ItemCollection childItemCollection = null;
            childItemCollection = parent.Items;
            if (parent != null)
            {
                if (subitem is Text)
                {
                    string menuItemText = ((Text)subitem).GetText();
                    for (int i = 0; i < childItemCollection.Count; ++i)
                    {
                        if (childItemCollection[i] is System.Windows.Controls.MenuItem)
                        {
                            System.Windows.Controls.MenuItem item = (System.Windows.Controls.MenuItem)childItemCollection[i];
                            // The match is an exact, case-sensitive comparison with the header's
                            // text after the mnemonic underscore is removed. The first matching
                            // MenuItem wins, and other child types are skipped.
                            if (menuItemText.Equals(GetTextContent(item.Header)))
                            {
                                returnItem = item;
                                break;
                            }
                        }
                    }
                }
                else if (subitem is Index)
                {
                    // An Index step takes the child at that position directly, with no text
                    // comparison.
                    returnItem = (System.Windows.Controls.MenuItem)(childItemCollection[((Index)subitem).GetIndex()]);
                }
            }
            return returnItem;
        }
    }

}
