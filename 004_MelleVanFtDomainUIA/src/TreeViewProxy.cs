/*
 * Drives a UI Automation tree as a select-style test proxy. Tree items are found by walking direct
 * children whose ControlType is TreeItem and comparing header text. GetHeaderText builds that text
 * from the item's "Header" child by joining the Names of its raw-view children. For a List
 * subitem, the path is followed one level at a time, and each match becomes the parent for the
 * next lookup. SetState and FindSubItemElement expand the levels along that path so deeper items
 * can be reached, and resolved subitems are the item's "Header" child, not the tree item itself.
 * Tree-hierarchy test data is put together by asking each top-level item's proxy for its own tree
 * data.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Windows.Automation;
using MelleVan.Ft;
using MelleVan.Ft.Domain;
using MelleVan.Ft.Domain.Net;
using MelleVan.Ft.Script;
using MelleVan.Ft.Util;
using MelleVan.Ft.Vp;
using MelleVan.Ft.Vp.Impl;
using MelleVan.Ft.Sys;
using RFT = MelleVan.Ft;


namespace MelleVan.Ft.Domain.UIA
{
    using Object = System.Object;
    public class TreeViewProxy : ItemsControlProxy
    {
        public TreeViewProxy(UIATestDomainImplementation domain, Object theTestObject) :
            base(domain, theTestObject)
        {
            // Keeps the element as myTestObject through a cast, so an argument that is not an
            // AutomationElement fails with an InvalidCastException.
            myTestObject = (AutomationElement)theTestObject;
        }

        

        public override string GetRole()
        {
            return "Tree";
        }

        public override string GetTestObjectClassName()
        {
            return "SelectGuiSubitemTestObject";
        }

        public void SetState(RFT.Script.Action action)
        {
            throw new Exception("The method or operation is not implemented.");
        }
        /// <summary>
        /// Only expand and collapse actions are acted on; any other action returns without doing
        /// anything.
        /// </summary>
        public void SetState(RFT.Script.Action action, Subitem subitem)
        {
            if (action.IsCollapse() || action.IsExpand())
            {
				string strSubitem;
				ArrayList curChildren;
                // An Index names the item by its position among the tree items; an Image names
                // nothing that the tree items show.
                if (subitem is Text || subitem is Index || subitem is Image)
                {
                    if (subitem is Image)
                        throw new UnsupportedSubitemException(subitem);
                    // For an Index, strSubitem stays null and the match is by position. itemIndex
                    // counts only TreeItem children, so with children [Button, TreeItem A,
                    // TreeItem B], Index 1 selects B. For a Text, every top-level item whose
                    // header equals the text gets the action, because the loop does not stop at
                    // the first match.
                    strSubitem = subitem is Text ? ((Text)subitem).GetText() : null;
                    curChildren = UIAHelper.GetChildren(myTestObject);
                    int itemIndex = -1;
                    for (int i = 0; i < curChildren.Count; i++)
                    {
                        if (String.Equals(((AutomationElement)curChildren[i]).Current.ControlType.ProgrammaticName,"ControlType.TreeItem"))
                        {
                            itemIndex++;
                            string headerText = GetHeaderText(((AutomationElement)curChildren[i]));
							if (subitem is Index ? itemIndex == ((Index)subitem).GetIndex() : headerText.Equals(strSubitem))
                            {
                                ExpandCollapsePattern pattern = AutomationHelper.GetControlPattern(((AutomationElement)curChildren[i]), ExpandCollapsePattern.Pattern) as ExpandCollapsePattern;
                                ExpandCollapseState state = pattern.Current.ExpandCollapseState;
                                if (action.IsExpand())
                                {
                                    pattern.Expand();
                                }
                                else if(action.IsCollapse())
                                {
                                    pattern.Collapse();
                                }
                            }
                        }
                    }
                }
                else if (subitem is List)
                {

                    // Walks the path from the tree root. When expanding, each level is expanded
                    // unless it is already expanded. When collapsing, only the last path element
                    // is collapsed and the levels above it are left as they are. Entries that are
                    // not Text are skipped without moving curParent; for example, ["A", Index 0,
                    // "B"] looks for B directly under A.
                    Subitem[] paths = ((List)subitem).GetSubitems();
                    AutomationElement curParent = myTestObject;
                    for (int i = 0; i <= paths.Length-1; i++)
                    {
                        if (paths[i] is Text)
                        {
                            
                            AutomationElement childElement= FindTextItem((Text)paths[i], curParent);
                            
                            bool bExpanded = isExpanded(childElement);

                            if (action.IsExpand())
                            {
                                if (!bExpanded)
                                    expandTreeItem(childElement);
                            }
                            else
                            {
                                if (i == paths.Length - 1)
                                    collapseTreeItem(childElement);
                            }
                            curParent = childElement;
                        }
                    }
                }
            }

        }

        
        protected virtual SubitemInfo FindSubitem(Subitem subitem)
        {
            UIASubitemInfo subitemInfo = new UIASubitemInfo();
            
            AutomationPattern selectPattern = SelectionPattern.Pattern;

            SelectionPattern pattern = AutomationHelper.GetControlPattern(myTestObject, selectPattern)
            as SelectionPattern;
            if (subitem is Text || subitem is MelleVan.Ft.Script.Image)
            {
                string stringSubitem = ((Text)subitem).GetText();

                ArrayList curChildren = UIAHelper.GetChildren(myTestObject);
                for (int i = 0; i < curChildren.Count; i++)
                {
                    if (String.Equals(((AutomationElement)curChildren[i]).Current.ControlType.ProgrammaticName,"ControlType.TreeItem"))
                    {
                        string headerText = GetHeaderText(((AutomationElement)curChildren[i]));
                        if (headerText.Equals(stringSubitem))
                        {
                            this.domain.GetProxy(((AutomationElement)curChildren[i]));
                        }
                    }

                }
            }

            return subitemInfo;
        }

        /// <summary>
        /// A Text is looked up only among top-level items. A List expands every level except the
        /// last, then finds the last one under its parent. For example, the path ["A","B","C"]
        /// expands A and B if they are collapsed, then returns the Header child of C found under B.
        /// The result is null when the last item is not found, when it has no Header child, or when
        /// the last path entry is not Text. Any other subitem kind throws
        /// UnsupportedSubitemException.
        /// </summary>
        protected override AutomationElement FindSubItemElement(Subitem subitem)
        {
            if (FtDebug.DEBUG)
                debug.debug("TreeViewProxy, findSubItemElement : " + subitem);
            AutomationElement element = null;
            if (subitem is Text)
            {
                AutomationElement matchingElement = FindTextItem((Text)subitem, myTestObject);
                return getHeaderButton(matchingElement);
            }
            else if (subitem is List)
            {
                Subitem[] paths = ((List)subitem).GetSubitems();

                AutomationElement curParent = myTestObject;
                for (int i = 0; i <= paths.Length - 2; i++)
                {
                    if (paths[i] is Text)
                    {

                        AutomationElement treeItemElement = FindTextItem((Text)paths[i], curParent);

                        bool bExpanded = isExpanded(treeItemElement);

                        if (!bExpanded)
                            expandTreeItem(treeItemElement);

                        curParent = treeItemElement;
                    }
                }

                if (paths[paths.Length - 1] is Text)
                {
                    AutomationElement lastTextItem = FindTextItem((Text)paths[paths.Length - 1], curParent);
                    return getHeaderButton(lastTextItem);
                }

            }
            else
                throw new UnsupportedSubitemException(subitem);

            return element;
        }

        /// <summary>
        /// Expands only when the element supports ExpandCollapsePattern; otherwise nothing happens.
        /// </summary>
        private void expandTreeItem(AutomationElement treeElement)
        {
            ExpandCollapsePattern pattern = AutomationHelper.GetControlPattern(treeElement, ExpandCollapsePattern.Pattern)
                as ExpandCollapsePattern;

            if (pattern != null)
            {
                pattern.Expand();
            }
        }

        /// <summary>
        /// Collapses only when the element supports ExpandCollapsePattern; otherwise nothing
        /// happens.
        /// </summary>
        private void collapseTreeItem(AutomationElement treeElement)
        {
            ExpandCollapsePattern pattern = AutomationHelper.GetControlPattern(treeElement, ExpandCollapsePattern.Pattern)
                as ExpandCollapsePattern;

            if (pattern != null)
            {
                pattern.Collapse();
            }
        }

        /// <summary>
        /// Returns the first direct TreeItem child of parent whose header text equals the subitem
        /// text under an ordinal, case-sensitive comparison, or null when none matches. Only one
        /// level is searched, so callers step through path levels themselves.
        /// </summary>
        private AutomationElement FindTextItem(Text subitem, AutomationElement parent)
        {
            AutomationElement element = null;
            string stringSubitem = subitem.GetText();

            ArrayList curChildren = UIAHelper.GetChildren(parent);
            for (int i = 0; i < curChildren.Count; i++)
            {
                if (String.Equals(((AutomationElement)curChildren[i]).Current.ControlType.ProgrammaticName, "ControlType.TreeItem"))
                {
                    string headerText = GetHeaderText(((AutomationElement)curChildren[i]));
                    if (headerText.Equals(stringSubitem))
                    {
                        return (AutomationElement)curChildren[i];
                    }

                }
            }

            return element;
        }

        /// <summary>
        /// Returns the first child, among the GetChildItems of the tree item, whose AutomationId is
        /// "Header". A null item, an item with no child items, or no such child gives null.
        /// </summary>
        private AutomationElement getHeaderButton(AutomationElement parentTreeItem)
        {
            AutomationElement treeHeader= null;
            if (parentTreeItem != null)
            {
                ArrayList curChildren = GetChildItems(parentTreeItem);

                int size = curChildren.Count;
                if (size > 0)
                {
                    for (int i = 0; i < curChildren.Count; i++)
                    {
                        AutomationElement child = (AutomationElement)curChildren[i];
                        if (child != null)
                        {
                            if (child.Current.AutomationId.Equals("Header"))
                            {
                                return child;
                            }
                        }
                    }
                }

            }
            return treeHeader;
        }

        /// <summary>
        /// When child items are present, the header is the content of the child whose AutomationId
        /// is "Header". If there are several such children the last one wins, and if there are none
        /// the result is null. When there are no child items, the element's own content is used.
        /// </summary>
        public string GetHeaderText(AutomationElement element)
        {
            
            string headerText = null;
            ArrayList curChildren = GetChildItems(element);

            int size = curChildren.Count;
            if (size > 0)
            {
                for (int i = 0; i < curChildren.Count; i++)
                {
                    AutomationElement child = (AutomationElement)curChildren[i];
                    if (child != null)
                    {
                        if (child.Current.AutomationId.Equals("Header"))
                        {
                            
                            headerText = GetContentData(child);
                        }
                    }
                }
            }
            else
            {
                headerText = GetContentData(element);
            }

            return headerText;

        }

        /// <summary>
        /// Joins the Names of the element's raw-view children with no separator; for example,
        /// children named "Sub" and "Folder" give "SubFolder". With no raw children the element's
        /// own Name is returned, and a null element gives null.
        /// </summary>
        protected string GetContentData(AutomationElement element)
        {
            if (element == null)
                return null;

            ArrayList strings = new ArrayList();
            AutomationElement contentElement = TreeWalker.RawViewWalker.GetFirstChild(element);

            if (contentElement != null)
            {
                strings.Add(contentElement.Current.Name);
            }
            else
            {
                // With no raw children the Name of element itself is used.
                strings.Add(element.Current.Name);
            }

            while (contentElement != null)
            {
                
                contentElement = TreeWalker.RawViewWalker.GetNextSibling(contentElement);
                if (contentElement != null)
                {
                    strings.Add(contentElement.Current.Name);
                }
            };

            
            int iSize = strings != null?strings.Count:0;

            if (iSize == 0)
            {
                return string.Empty;
            }

            StringBuilder sBuf = new StringBuilder();

            int iIndex;
            for (iIndex = 0; iIndex < iSize; iIndex++)
            {
                sBuf.Append(strings[iIndex]);
            }

            return sBuf.ToString();

        }
        /// <summary>
        /// Replaces the base table, so tree hierarchy is the only data type offered here.
        /// </summary>
        public override Hashtable GetTestDataTypes()
        {
            Hashtable dataTypes = new HashtableEx();
            dataTypes.Add(TESTDATA_TREE_HIERARCHY, TESTDATA_TREE_HIERARCHY_DESCRIPTION);
            return dataTypes;
        }


        public override ITestData GetTestData(string testDataType)
        {
            ITestData data = null;
            AutomationElementProxy.debug.Debug("getting testdata: " + testDataType);
            switch (testDataType)
            {
                case TESTDATA_TREE_HIERARCHY:
                    data = new TestDataTree(GetRootNodes(testDataType));
                    break;
                default:
                    data = base.GetTestData(testDataType);
                    break;
            }
            return data;
        }

        /// <summary>
        /// Collects root nodes from the tree-hierarchy data of each top-level TreeItem's proxy, in
        /// child order, and wraps them in a single TestDataTreeNodes. Each of those proxies must
        /// return an ITestDataTree for this type, or the cast throws InvalidCastException.
        /// </summary>
        private ITestDataTreeNodes GetRootNodes(string testDataType)
        {
            ArrayList children = UIAHelper.GetChildren(myTestObject);
            ArrayList allroots = new ArrayList();
            for (int i = 0; i < children.Count; i++)
            {
                if (String.Equals(((AutomationElement)children[i]).Current.ControlType.ProgrammaticName, "ControlType.TreeItem"))
                {
                    ProxyTestObject proxy = this.domain.GetProxy((((AutomationElement)children[i])));
                    ITestDataTree data = (ITestDataTree)proxy.GetTestData(testDataType);
                    ITestDataTreeNodes roots = data.GetTreeNodes();
                    allroots.AddRange(roots.GetRootNodes());
                }
            }

            // The array's runtime type is TestDataTreeNode[], so storing a gathered node of any
            // other implementing type throws ArrayTypeMismatchException.
            ITestDataTreeNode[] rootNodesArray = new TestDataTreeNode[allroots.Count];
            System.Array array = allroots.ToArray();
            for (int i = 0; i < array.Length; ++i)
            {
                rootNodesArray[i] = (ITestDataTreeNode)array.GetValue(i);
            }
            TestDataTreeNodes rootNodes = new TestDataTreeNodes(rootNodesArray);

            return rootNodes;

        }
    }
}
