/*
 * Records tree view item actions in terms of the owning tree and a path of header subitems.
 * Recorded methods are attributed to the proxy of the nearest Tree ancestor. A click builds a path
 * from the topmost item below the Tree down to the clicked header, while a press on the expander
 * button records setState with Expand or Collapse instead. Tree hierarchy test data is built
 * recursively from this item, following only expanded items and naming each node by its header
 * text. Lookups at a point go through AutomationElement.FromPoint, so they depend on screen
 * coordinates.
 */
using System;
using System.Collections;
using System.Windows.Automation;
using System.Collections.Generic;
using MelleVan.Ft.Vp;
using MelleVan.Ft.Vp.Impl;
using MelleVan.Ft.Sys;
using MelleVan.Ft.Object.Interfaces;
using System.Windows;
using MelleVan.Ft.Value;
using System.Drawing;
using MelleVan.Ft.Script;
using DrawingPoint = System.Drawing.Point;
using ControlType = System.Windows.Automation.ControlType;

/// <summary>
/// Summary description for TreeViewItemProxy
/// </summary>
namespace MelleVan.Ft.Domain.UIA
{
    /// <summary>
    /// Proxy for TreeViewItemProxy class.
    /// </summary>
    public class TreeViewItemProxy : HeaderedItemsControlProxy
    {
        /// <summary>
        /// Holds theTestObject cast to AutomationElement; the cast throws InvalidCastException for
        /// any other type.
        /// </summary>
        AutomationElement myTreeViewItemObject;

        public TreeViewItemProxy(UIATestDomainImplementation domain, object theTestObject)
            : base(domain, theTestObject)
        {
            this.myTreeViewItemObject = (AutomationElement)theTestObject;

        }
        /// <summary>
        /// Returns null when getTreeViewParent returns null, and then no proxy is looked up.
        /// </summary>
        protected override ProxyTestObject GetTestObjectForMethodSpec()
        {
            //Its the UI Automation tree parent.
            ProxyTestObject nestedItem = null;
            AutomationElement currentNode = null;
            currentNode = getTreeViewParent();
            if (currentNode != null)
            {
                nestedItem = domain.GetProxy(currentNode);
            }
            return nestedItem;
           
        }

       
        /// <summary>
        /// Climbs from the parent of myTestObject until it reaches a Tree, the desktop window or
        /// the top of the chain. It can therefore return the desktop element itself when no Tree
        /// lies below it, or null when the chain ends first.
        /// </summary>
        private AutomationElement getTreeViewParent()
        {
           AutomationElementProxy.debug.Debug( String.Format( "GetParent called for ClassName={0}, Name={1}", myTestObject.Current.ClassName, myTestObject.Current.Name ) );

                //if the testObject is the WpfBrowserWindow, do not search up the parent structure as the treeview
                //we are interested in may exist in the Window that is hosted in the WpfBrowserWindow.
                if( NetInfest.IsXBAPApp()&& UIAHelper.IsRootBrowserWindow(myTestObject))
                {
                    return null;
                }
                ///For SilverlightHostWindow, do not search up the parent hierarchy.
                ///Reason: When the Silverlight component is the WPF app's root node, the
                ///TreeView will be the SilverlightHostWindow's parent (outside the Silverlight
                ///node).
                if (UIAHelper.IsSilverlightHost(myTestObject))
                {
                   return null;    
                }

                AutomationElement parent = UIAHelper.GetParent(myTestObject);
                while (parent != null
                    && !UIAHelper.IsDesktopWindow(parent)
                    && !parent.Current.ControlType.Equals(ControlType.Tree))
                {
                    parent = UIAHelper.GetParent(parent);
                }
                return parent;
        }
        

        /// <summary>
        /// Builds the path as subitems ordered from outermost to innermost: the subitem under the
        /// point goes in first, then each ancestor below the Tree is inserted at the front. For
        /// example, a click on the header of Child under Root gives Root's subitem then Child's,
        /// wrapped in a List; a top-level item yields just its own subitem. With nothing usable
        /// under the point and no ancestors, an empty List is added.
        /// </summary>
        protected override ArrayList GetActionArgs(DrawingPoint pt)
        {
            ArrayList args = new ArrayList();
            ArrayList items = new ArrayList();
            Subitem subitem = GetSubitemAtPoint(pt);
            if (subitem != null)
            {
                items.Insert(0, subitem);
            }
            AutomationElement parent = null;
            AutomationElement parent1 = null;

            parent = UIAHelper.GetParent(myTestObject);
            
             // Unlike getTreeViewParent, this loop does not stop at the desktop window; it runs
             // until it meets a Tree or a null parent.
             while (parent != null
                && !parent.Current.ControlType.Equals(ControlType.Tree))
            {
                parent1 = parent;
                subitem = GetHeaderSubitem(parent1);
                items.Insert(0, subitem);
                parent = UIAHelper.GetParent(parent);
            }
            
            
            // A single subitem is passed as is, while any other count is copied into a typed array
            // and wrapped in a List.
            if (items.Count == 1)
            {
                args.Add((Subitem)items[0]);
            }
            else
            {             
                Subitem[] tmp = new Subitem[items.Count];
                items.CopyTo(tmp);
                args.Add(new List(tmp));            
            }
            return args;
        }

        /// <summary>
        /// Only an element whose AutomationId is Header produces a Text subitem from its content;
        /// an ExpanderButton or any other element gives null.
        /// </summary>
        protected Subitem GetSubitemAtPoint(DrawingPoint pt)
        {

            Subitem subitem = null;
            AutomationElement element = AutomationElement.FromPoint(new System.Windows.Point(pt.X, pt.Y));
            
            if (! element.Current.AutomationId.Equals("ExpanderButton"))
            {
                {
                    
                    if (element.Current.AutomationId.Equals("Header"))
                    {
                        string textdata = GetContentData(element);
                        
                        subitem = new Text(textdata);
                    }
                }
            }

            return subitem;
        }
        
        
        
        
        /// <summary>
        /// A press inside the expander button becomes setState with an Expand or Collapse action
        /// followed by the path; any other press goes to the base handling.
        /// </summary>
        protected override void ProcessPreDownMouseEvent(IMouseActionInfo action)
        {//Need to account for expand/collapse
            IMouseEventInfo firstEvent = action.GetEventInfo(0);
            int x = firstEvent.GetX();
            int y = firstEvent.GetY();
            var point =new DrawingPoint(x,y);            
            if (isPointInExpandCollapseRegion(point))
            {
                ArrayList args = new ArrayList();

                int numberEvents = action.GetEventCount();
                int lastEventIndex = numberEvents - 1;
                IMouseEventInfo upEvent = action.GetEventInfo(lastEventIndex);

                SetRecordCache();
                AutomationElement parent = null;
                AutomationElement parent1 = null;
                parent = UIAHelper.GetParent(myTestObject);
                Subitem subitem = null;
               
                ArrayList items= new ArrayList();
                // Here the path ends with this item's own header rather than the element under the
                // point, because the point lies on the expander button.
                subitem = GetHeaderSubitem(myTestObject);
                items.Insert(0, subitem);
                while (parent != null
                   && !parent.Current.ControlType.Equals(ControlType.Tree))
                {
                   parent1 = parent;
                   subitem = GetHeaderSubitem(parent1);
                   items.Insert(0, subitem);
                   parent = UIAHelper.GetParent(parent);
                }

                if (items.Count == 1)
                {
                    args.Add((Subitem)items[0]);
                }
                else
                {
                    Subitem[] tmp = new Subitem[items.Count];
                    items.CopyTo(tmp);
                    args.Add(new List(tmp));
                }
                preDownState = GetScriptCommandFlags();
                this.currentMethod = "setState";
                ArrayList args1 = new ArrayList();
                
                // The action follows the expander's toggle state at press time: On, meaning
                // currently expanded, records Collapse, and anything else records Expand.
                MelleVan.Ft.Script.Action act =isExpanded(point) ? MelleVan.Ft.Script.Action.Collapse() : MelleVan.Ft.Script.Action.Expand();
                args1.Add(act);
                
                args1.AddRange(args);
                SetMethodSpecification(action, currentMethod, args1, preDownState);
                return;
            }
            base.ProcessPreDownMouseEvent(action);
            
        }
        /// <summary>
        /// Reads the toggle state of whatever element lies at the screen point; it is called only
        /// after isPointInExpandCollapseRegion has matched the expander button.
        /// </summary>
        private bool isExpanded(System.Drawing.Point pt)
        {
            bool brtnVal = false;
            //local var.
            AutomationElement treeItemElement=null;
            
            treeItemElement = AutomationElement.FromPoint(new System.Windows.Point(pt.X, pt.Y));
            
            TogglePattern toggle = AutomationHelper.GetControlPattern(treeItemElement, TogglePattern.Pattern)
                                                        as TogglePattern;

            if (toggle.Current.ToggleState.Equals(ToggleState.On))
            {
                brtnVal = true;
            }
            return brtnVal;

        }
        /// <summary>
        /// True only when the element at the point is a Button with AutomationId ExpanderButton
        /// whose parent is a TreeItem or a Tree.
        /// </summary>
        private bool isPointInExpandCollapseRegion(System.Drawing.Point pt)
        {         
            bool bInExpandCollapseRegion = false ;
            //local var.
            System.Windows.Automation.AutomationElement treeItemElement = null;
            System.Windows.Automation.AutomationElement parentElement = null;

            treeItemElement = System.Windows.Automation.AutomationElement.FromPoint(new System.Windows.Point(pt.X, pt.Y));

           if (treeItemElement != null)
             {
                if(treeItemElement.Current.ControlType.Equals(System.Windows.Automation.ControlType.Button))
                {
                   if(treeItemElement.Current.AutomationId.Equals("ExpanderButton"))
                   {
                     parentElement=UIAHelper.GetParent(treeItemElement);
                     System.Windows.Automation.ControlType parentControlType = parentElement.Current.ControlType;
                     if (parentControlType.Equals(System.Windows.Automation.ControlType.TreeItem)
                         || parentControlType.Equals(System.Windows.Automation.ControlType.Tree))
                     {
                         bInExpandCollapseRegion=true;
                      }
                   }
                }
              }
            return bInExpandCollapseRegion;
        }
        /// <summary>
        /// Replaces the inherited types with a table holding only the tree hierarchy, so the base
        /// data types are not offered for tree items.
        /// </summary>
        public override Hashtable GetTestDataTypes()
        {
            Hashtable types = new HashtableEx();
            types.Add(TESTDATA_TREE_HIERARCHY, TESTDATA_TREE_HIERARCHY_DESCRIPTION); ;
            return types;

        }
        public override ITestData GetTestData(String testDataType)
        {
                debug.Debug("getting testdata: " + testDataType);
                ITestData data = null;
                switch (testDataType)
                {
                    
                    case TESTDATA_TREE_HIERARCHY:
                       // The tree is rooted at this item, not at the whole tree control.
                       data = new TestDataTree(GetRootNodes());
                        break;
                       

                    default:
                        data = base.GetTestData(testDataType);
                        break;

                }
                return data;

        }
        /// <summary>
        /// Produces at most one root node, the subtree of this item; the loop copies the ArrayList
        /// into a typed array.
        /// </summary>
        private ITestDataTreeNodes GetRootNodes()
      {
            ArrayList childNodes = new ArrayList();
            ITestDataTreeNode childNode =null;
            
            childNode = GetNode(myTreeViewItemObject);
            if( childNode != null )
                {                    
                    childNodes.Add(childNode);
                }
            ITestDataTreeNode[] rootNodes = new TestDataTreeNode[childNodes.Count];
            Array array = childNodes.ToArray();
            for (int i = 0; i < array.Length; i++)
            {
                rootNodes[i] = (ITestDataTreeNode)array.GetValue(i);
            }
            TestDataTreeNodes returnValue = new TestDataTreeNodes(rootNodes);
            return returnValue;
          
      }
        private ArrayList getTreeviewItems()
        {
            // Returns the direct children of this item as UIAHelper.GetChildren lists them.
            ArrayList treeviewItems = UIAHelper.GetChildren(myTreeViewItemObject);
            return treeviewItems;
        }
        /// <summary>
        /// Recurses through children whose control type is TreeItem, and only while isExpanded
        /// reports the item expanded, so collapsed branches appear as leaves. Each node carries
        /// only its header text; the other constructor arguments are null and false.
        /// </summary>
        private ITestDataTreeNode GetNode(AutomationElement treeViewItem)
        {
            string headerText = GetHeaderText(treeViewItem);
            ITestDataTreeNode testData = new TestDataTreeNode(null,
                headerText, null, false);
            if (isExpanded(treeViewItem))
            {
                ArrayList childNodes = new ArrayList(20);
                ArrayList children = UIAHelper.GetChildren(treeViewItem);
                int count = children.Count;
                if (count > 0)
                {

                  for (int i = 0; i < count; i++)
                        { 
                        if(ControlType.TreeItem.Equals( ((AutomationElement)children[i]).Current.ControlType))
                            {
                             childNodes.Add(GetNode((AutomationElement)children[i]));
                            }
                        }
                  int nodes = childNodes.Count;
                  if (nodes > 0)
                     {
                     ITestDataTreeNode[] nodesArray = new ITestDataTreeNode[nodes];
                    Array array = childNodes.ToArray();
                    for (int i = 0; i < nodes; i++)
                                {
                        nodesArray[i] = (ITestDataTreeNode)array.GetValue(i);
                        }

                     // Children are set only when at least one TreeItem child exists, so a node
                     // never gets an empty child array.
                     testData.SetChildren(nodesArray);
                    }
                    }
                 }

            return testData;
        }

        /// <summary>
        /// When child items exist, the content of the last child whose AutomationId is Header wins,
        /// since the loop does not stop at the first match. With no child items, the element's own
        /// content is used, and child items without any Header give null.
        /// </summary>
        public string GetHeaderText(AutomationElement element)
        {
            string result= null;
            ArrayList childItems = GetChildItems(element);
            int c = childItems.Count;

            if (c > 0)
            {                

                for (int j =0; j< childItems .Count ; j++)
                {
                    AutomationElement tmpElement =(AutomationElement)childItems[j];
                    if (tmpElement !=null)
                    {
                      if (tmpElement.Current.AutomationId.Equals("Header"))
                    {
                        result = GetContentData(tmpElement);
                        
                    }
                    }
                    
                }
            }else
            {
                result = GetContentData(element);
            }
            return result;

        }
    }
}
