/*
 * Adapts a WPF TreeViewItem for recording and playback. It turns clicks into either an
 * expand/collapse setState action or a path of header subitems leading down from the enclosing
 * TreeView, and on playback it resolves Text, Image, Index and List subitems back to rectangles
 * relative to this item. Parents are found by walking the visual tree with VisualTreeHelper, and
 * automation peers are used to read header text, image tags and the expander toggle button.
 * BuildImmediateTree briefly expands a collapsed item and forces a layout pass so that its child
 * containers exist before they are enumerated. When a path step is collapsed during lookup, a
 * ChannelSwitchException is thrown carrying a SubItemNotFoundRunnable, which clicks that expander
 * and then throws SubitemNotFoundException.
 */
using System;
using MelleVan.Ft;
using MelleVan.Ft.Domain;
using MelleVan.Ft.Domain.Net.Wpf;
using MelleVan.Ft.Util;
using MelleVan.Ft.Vp;
using MelleVan.Ft.Vp.Impl;
using MelleVan.Ft.Script;
using System.Resources;
using System.Threading;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows.Automation;
using System.Windows.Automation.Peers;
using System.Windows;
using System.Windows.Media;
using UITypes = System.Windows.Automation.ControlType;
using Image = System.Windows.Controls.Image;

namespace MelleVan.Ft.Domain.Net.Wpf
{
    using Object = System.Object;
    /// -----------------------------------------------------------------------
    /// <summary>
    ///     This class is a proxy for a TreeViewItem class on the client side. 
    /// </summary>
    /// -----------------------------------------------------------------------
    [ThreadingModel(ThreadingModel.InReqThr)]
    public class TreeViewItemProxy : HeaderedItemsControlProxy
	{
        /// <summary>
        /// The wrapped item, set once by the constructor and used by nearly every member as the
        /// root for header lookups, path resolution and test data.
        /// </summary>
        TreeViewItem myTreeViewItemObject = null;

        /// -------------------------------------------------------------------
        /// <summary>
        ///     Creates a TreeViewItem proxy taking the required parameters.
        /// </summary>
        /// <remarks>
        ///     This public constructor is the one that needs to be invoked 
        ///     to create proxies dynamically that can be passed to NetTestDomain.
        ///     (which has to call InitForPlayback() to initialize any additional
        ///     required information).
        ///     Note that the types for these constructors must NOT be
        ///     typed to the WPF class for THIS instantiation of the proxy
        ///     (i.e. "NetTestDomainPE" class), rather to the
        ///     super class (e.g. "NetTestDomain"). In fact, don't use "NetTestDomain.."
        ///     either, but use "NetTestDomainImplementation..".
        /// </remarks>
        /// <param name="domain">
        ///     The domain implementation providing driver infrastructure.
        /// </param>
        /// <param name="channel">
        ///     The channel through which the domain is communicating with the
        ///     InvisionGui in question.
        /// </param>
        /// <param name="theTestObject">
        ///     The test object that the adapter communicates with.
        /// </param>
        /// -------------------------------------------------------------------
        public TreeViewItemProxy(NetTestDomainImplementation domain, 
                                 IChannel channel, object theTestObject)
            : base(domain, channel, theTestObject)
        {
            // The cast throws InvalidCastException for any object that is not a TreeViewItem, so
            // the proxy only supports TreeViewItem instances.
            myTreeViewItemObject = (TreeViewItem)theTestObject;
        }

        /// <summary>
        /// Prefers the logical parent. When that is null, as with containers generated from an
        /// items source, it falls back to the nearest TreeViewItem or TreeView visual ancestor.
        /// Returns null when neither exists.
        /// </summary>
        public override MelleVan.Ft.Domain.ProxyTestObject GetParent()
        {
            // The logical parent is not restricted to TreeView or TreeViewItem, so the proxy
            // returned here may wrap any DependencyObject.
            DependencyObject parentObject = myTreeViewItemObject.Parent;
            if (parentObject == null)
            {
                parentObject = getParent(myTreeViewItemObject);
            }
 
            if (parentObject != null)
            {
                return (domain.GetProxy(parentObject, channel));
            }
            return null;
        }

	    /// <summary>
	    /// Container generation is done by temporarily expanding this item so that children of a
	    /// collapsed node also get containers.
	    /// </summary>
	    protected override void GenerateContainersForItems()
	    {
            BuildImmediateTree(myTreeViewItemObject);
        }

        /// <summary>
        /// Reports the same role string as the TreeView-style controls, not a distinct item role.
        /// </summary>
        public override String GetRole()
        {
            return "Tree";
        }

        /// <summary>
        /// Only event state 1 with a click count of exactly 1 is handled here; under state 1 any
        /// other click count records nothing in this method. All other states go to the base
        /// handler unchanged.
        /// </summary>
        public override void ProcessMouseEvent(IMouseActionInfo action)
        {
            int eventState = action.GetEventState();
            IMouseEventInfo evt;
            System.Drawing.Point screenPoint;

            switch (eventState)
            {
                case 1:
                {
                    // Double click behavior on Tree View is pretty different from that
                    // of other controls, and also quite non-standard
                    // If user performs all clicks on the tree view item node
                    // (but not on the expander), then we need to use custom action
                    // for click-count > 1.
                    if (action.GetClickCount() == 1)
                    {
                        // The first event of the action supplies the screen coordinates used to
                        // test for the expander hit.
                        evt = action.GetEventInfo(0);
                        screenPoint = new System.Drawing.Point(evt.GetX(), evt.GetY());
                        if (isPointInExpandCollapseRegion(screenPoint))
                        {
                            if (FtDebug.DEBUG)
                            {
                                debug.verbose("Processing PreDown for TreeviewItem as the expander has been clicked");
                            }
                            // A hit on the expander is recorded by this class's own
                            // ProcessPreDownMouseEvent as a setState expand or collapse, instead
                            // of as a click.
                            ProcessPreDownMouseEvent(action);
                        }
                        else
                        {
                            // The default behavior appropriately handles the custom clicks
                            if (FtDebug.DEBUG)
                            {
                                debug.verbose("Forwarding PreDown for TreeviewItem to base");
                            }
                            // Clicks on the header or elsewhere use the base pre-down handling,
                            // which records an ordinary click on a subitem.
                            base.ProcessPreDownMouseEvent(action);
                        }
                    }
                    break;
                }
                default:
                {
                    base.ProcessMouseEvent(action);
                    break;
                }
            }
            return;
        }

        /// <summary>
        /// Resets preDownState. If the first event lies in the expander region, it records a
        /// setState call whose arguments are the Expand or Collapse action followed by the subitem
        /// path from GetActionArgs. Otherwise nothing is recorded beyond the reset.
        /// </summary>
        protected void ProcessPreDownMouseEvent(IMouseActionInfo action)
        {
            // commandFlags are clickArgs as well as timing etc. So clear them out
            // initially for the starting point for the state
            preDownState = GetScriptCommandFlags();

            IMouseEventInfo evt = action.GetEventInfo(0); 
            System.Drawing.Point screenPoint = new System.Drawing.Point(evt.GetX(), evt.GetY());

            // Re-tests the region, so calling this method directly with a point outside the
            // expander only resets the flags.
            if (isPointInExpandCollapseRegion(screenPoint))
            {
                currentMethod = "setState";
                ArrayList args = new ArrayList();

                // This runs before the click takes effect, so the current state is inverted. An
                // expanded item records Collapse and a collapsed one records Expand.
                Script.Action actionToPerform = myTreeViewItemObject.IsExpanded ? Script.Action.Collapse() : Script.Action.Expand();

                args.Add(actionToPerform);

                // Add the arguments for objection identification
                // Start with the location
                clickArgs = GetActionArgs(screenPoint); 
                // GetActionArgs sets methodSpecBelongToOtherProxy, and it returns a single
                // element: either a bare subitem or a Script.List path.
                args.AddRange(clickArgs);
                // The flags are read again after GetActionArgs has run, and this second read is
                // the value passed to SetMethodSpecification.
                preDownState = GetScriptCommandFlags();
                SetMethodSpecification(action, currentMethod, args, preDownState);
            }
            return;
        }

        /// <summary>
        /// Derives a header subitem from the item's automation children. The first TextBlock with a
        /// non-blank name wins as Script.Text. Failing that, the first image tag found becomes
        /// Script.Image. Returns null when neither is found or when the control is not a
        /// TreeViewItem. Example: an image followed by the text "Docs" gives Text("Docs"), because
        /// the text takes priority.
        /// </summary>
        protected override Subitem GetHeaderSubitemUsingPeers(System.Windows.Controls.HeaderedItemsControl hdrItmsCtrl)
        {
            Subitem response = null;
            if (hdrItmsCtrl is TreeViewItem)
            {
                string imageTag = string.Empty;
                TreeViewItemAutomationPeer peer =
                     new TreeViewItemAutomationPeer((TreeViewItem)hdrItmsCtrl);
                List<AutomationPeer> childPeers = peer.GetChildren();

                foreach (AutomationPeer childPeer in childPeers)
                {
                    if (childPeer is TextBlockAutomationPeer)
                    {
                        string data = childPeer.GetName();
                        if (data != null && data.Trim().Length > 0)
                        {
                            response = new Script.Text(data);
                            // Stopping at the first usable text means any later text or image
                            // children are ignored.
                            break;
                        }
                    }

                    // The blank check on imageTag keeps only the first image tag, even if more
                    // images follow.
                    if (childPeer is ImageAutomationPeer && imageTag.Trim().Length == 0)
                    {
                        System.Windows.UIElement path = ((ImageAutomationPeer)childPeer).Owner;
                        if (path is Image)
                        {
                            imageTag = GetTagForImage((Image)path);
                        }
                    }
                }

                // An image tag is used only when no text was found in the whole header.
                if (response == null && imageTag != null && imageTag.Trim().Length > 0)
                {
                    response = new Script.Image(imageTag);
                }
            }
            return response;
        }

        /// <summary>
        /// Recorded actions are attributed to the proxy of the enclosing TreeView. Returns null
        /// when the item has no TreeView visual ancestor.
        /// </summary>
        protected override ProxyTestObject GetTestObjectForMethodSpec()
        {
            ProxyTestObject testObjectForMethodSpec = null;
            TreeView treeViewParent = getTreeViewParent();

            if (treeViewParent != null)
            {
                testObjectForMethodSpec = domain.GetProxy(treeViewParent, channel);
            }

            return (testObjectForMethodSpec);
        }

        /// <summary>
        /// Builds the path from the root level down to this item. The innermost entry is the header
        /// subitem under the click point, or this item's index in its parent. Each TreeViewItem
        /// ancestor then prepends its header subitem or index. Example: clicking the text "a.txt"
        /// under Root &gt; Docs yields one argument, List(Text("Root"), Text("Docs"),
        /// Text("a.txt")).
        /// </summary>
        protected override System.Collections.ArrayList GetActionArgs(System.Drawing.Point pt)
        {
            ArrayList subitemTree = new ArrayList();

            ItemsControl parent = null;
            ItemsControl child = null;

            // To start with we can assume this as the current node is always
            // a TreeViewItem
            methodSpecBelongToOtherProxy = true;

            // getParent returns only the nearest TreeView or TreeViewItem visual ancestor, which
            // may be null.
            parent = getParent(myTreeViewItemObject);
            child = myTreeViewItemObject;

            // The drawing point is converted to a WPF point before the header subitem under it is
            // looked up.
            Subitem subitem = GetSubitemAtPoint(WpfConverter.GetWpfPoint(pt));

            if (subitem != null)
            {
                subitemTree.Insert(0, subitem);
            }
            else
            {
                // Without a header subitem at the click point, the item is identified by its
                // position among its parent's items.
                subitem = getIndexSubitem(parent, (TreeViewItem)child);
                subitemTree.Insert(0, subitem);
            }

            // The TreeView itself never contributes an entry, so the first path element names a
            // root-level item.
            while (parent != null && !(parent is TreeView))
            {
                
                child = parent;
                parent = getParent(parent);
                // The cast is valid because getParent yields only TreeView or TreeViewItem, and
                // the loop condition has already excluded TreeView.
                subitem = GetHeaderSubitem((TreeViewItem)child);

                // GetHeaderSubitem = GetItemIndex doesn't not seems to return the correct
                // value, so revert to using the generator
                if (subitem == null)
                {
                    subitem = getIndexSubitem(parent, (TreeViewItem)child);
                }
                subitemTree.Insert(0, subitem);
            }

            ArrayList subitemTreeArgs = new ArrayList();
            // A single-level path is passed as the bare subitem rather than as a one-element List.
            if (subitemTree.Count == 1)
            {
                subitemTreeArgs.Add((Subitem) subitemTree[0]);
            }
            else
            {
                Subitem[] subitems = new Subitem[subitemTree.Count];
                subitemTree.CopyTo(subitems);
                subitemTreeArgs.Add(new Script.List(subitems));
            }

            return subitemTreeArgs;
        }

        /// <summary>
        /// Walks visual ancestors up to the nearest TreeView and returns null when there is none.
        /// The logical tree is not consulted.
        /// </summary>
        TreeView getTreeViewParent()
        {
            DependencyObject parent = 
                System.Windows.Media.VisualTreeHelper.GetParent(myTreeViewItemObject);

            while (parent != null && !(parent is TreeView))
            {
                parent = System.Windows.Media.VisualTreeHelper.GetParent(parent);
            }

            return parent != null ? (TreeView)parent : null;
        }

        /// <summary>
        /// Using APs to find out if the point of interest lay in the expand/ collapse 
        /// clickable region of this TV item
        /// </summary>
        bool isPointInExpandCollapseRegion(System.Drawing.Point screenPt)
        {
            // The expander is located by scanning this item's automation children for a toggle
            // button with automation id "Expander". Both its bounding rectangle and the point are
            // in screen coordinates.
            bool returnValue = false;
            TreeViewItemAutomationPeer peer = new TreeViewItemAutomationPeer(myTreeViewItemObject);

            List<AutomationPeer> childPeers = peer.GetChildren();

            foreach (AutomationPeer childPeer in childPeers)
            {
                if (childPeer is ToggleButtonAutomationPeer)
                {
                    ToggleButtonAutomationPeer path = (ToggleButtonAutomationPeer)childPeer;
                    if (path.GetAutomationId().Equals("Expander"))
                    {
                        if (path.GetBoundingRectangle().Contains(screenPt.X, screenPt.Y))
                        {
                            returnValue = true;
                        }
                        // Only the first toggle button with that id is examined; a miss there ends
                        // the search with false.
                        break;
                    }
                }
            }

            return returnValue;
        }

        /// <summary>
        /// Tries three lookups in order: the generator's index of the container, then the container
        /// itself in Items (for items added directly), then the item's Header in Items. Example:
        /// when IndexFromContainer gives -1 but Items holds the header object at position 3,
        /// Index(3) is returned.
        /// </summary>
        Subitem getIndexSubitem(ItemsControl parent, TreeViewItem child)
        {
            Subitem retVal = null;

            int childIndex = parent.ItemContainerGenerator.IndexFromContainer(child);
            if (childIndex == -1)
            {
                childIndex = parent.Items.IndexOf(child);
                if (childIndex == -1 && child.HasHeader)
                {
                    childIndex = parent.Items.IndexOf(child.Header);
                }
            }

            // When all lookups fail, an error is logged and null is returned, so callers receive a
            // null subitem.
            if (childIndex == -1)
            {
                debug.Error("Error situation:child = " + child + ", parent = " + parent);
            }
            else
            {
                retVal = new Script.Index(childIndex);
            }

            return retVal;
        }

        /// <summary>
        /// Returns the nearest visual ancestor that is a TreeView or TreeViewItem, or null. The
        /// cast is valid because both types derive from ItemsControl.
        /// </summary>
        System.Windows.Controls.ItemsControl getParent(System.Windows.DependencyObject visualChild)
        {
            DependencyObject parent = System.Windows.Media.VisualTreeHelper.GetParent(visualChild);
            while (parent != null && !(parent is TreeView || parent is TreeViewItem))
            {
                parent = System.Windows.Media.VisualTreeHelper.GetParent(parent);
            }

            return parent != null ? (ItemsControl) parent : null;
        }

        /// <summary>
        /// Extends the base table with the tree hierarchy type. Hashtable.Add throws
        /// ArgumentException if the base table already holds that key.
        /// </summary>
        public override Hashtable GetTestDataTypes()
        {
            Hashtable ht = base.GetTestDataTypes();
            ht.Add(TESTDATA_TREE_HIERARCHY, TESTDATA_TREE_HIERARCHY_DESCRIPTION);
            return ht;
        }

        public override ITestData GetTestData(String testDataType)
        {
            ITestData data = null;
            debug.Debug("getting testdata: " + testDataType);
            switch (testDataType)
            {
                case TESTDATA_TREE_HIERARCHY:
                {
                        // The hierarchy is captured with both filters off, so it covers this item
                        // and its whole subtree.
                        data = new TestDataTree(GetRootNodes(false, false));
                        break;
                    }
                default:
                    data = base.GetTestData(testDataType);
                    break;
            }
            return data;
        }

        /// <summary>
        /// With isSelected set, the selected TreeViewItem and its TreeViewItem ancestors are cached
        /// so that only nodes on that path are kept. With isChecked set, every node is kept and
        /// built with an attributes object. This class only calls it with both flags false, which
        /// yields this item as the single root.
        /// </summary>
        ITestDataTreeNodes GetRootNodes(bool isSelected, bool isChecked)
        {
            ArrayList selectedNodesCache = new ArrayList(20);
            if (isSelected)
            {
                TreeView treeView = getTreeViewParent();
                if (treeView.SelectedItem != null && treeView.SelectedItem is TreeViewItem)
                {
                    TreeViewItem selected = treeView.SelectedItem as TreeViewItem;
                    selectedNodesCache.Add(selected);
                    // The walk stops at the TreeView, because getParent then returns a
                    // non-TreeViewItem.
                    for (ItemsControl parent = getParent(selected); parent != null &&
                         parent is TreeViewItem; parent = getParent(parent))
                    {
                        selectedNodesCache.Add(parent);
                    }
                }
            }

            ArrayList nodes = new ArrayList();
            if (isChecked)
            {
                // Checked mode ignores the selection cache and always includes this item as the
                // root.
                nodes.Add(GetNode(myTreeViewItemObject, null, isSelected, selectedNodesCache, isChecked));
            }
            else if (!isSelected || selectedNodesCache.Contains(myTreeViewItemObject))
            {
                // In selected mode, the root is dropped when it is not on the path to the
                // selection, which leaves an empty node set.
                nodes.Add(GetNode(myTreeViewItemObject, null, isSelected, selectedNodesCache, false));

            }

            // The untyped ArrayList is copied element by element into the array type that
            // TestDataTreeNodes takes.
            ITestDataTreeNode[] dataNodes = new TestDataTreeNode[nodes.Count];
            Array temp = nodes.ToArray();
            for (int i = 0; i < dataNodes.Length; i++)
            {
                dataNodes[i] = (ITestDataTreeNode)temp.GetValue(i);
            }

            TestDataTreeNodes tdn = new TestDataTreeNodes(dataNodes);

            return tdn;
        }

        /// <summary>
        /// Recursively builds one test-data node per TreeViewItem. The label is the header text
        /// from getHeaderDataInTextFormat, stored as an attributes object in checked mode and as a
        /// plain string otherwise. Children come from each container after BuildImmediateTree, so
        /// collapsed branches are walked as well.
        /// </summary>
        ITestDataTreeNode GetNode(Object item, ITestDataTreeNode parent, bool isSelected,
                                ArrayList selectedNodeCache, bool isChecked)
        {
            string data = getHeaderDataInTextFormat((TreeViewItem)item, false);
            ITestDataTreeAttributes attr = new TestDataTreeAttributes(data);
            ITestDataTreeNode node = null;

            if (isChecked)
            {
                node = new TestDataTreeNode(parent, attr, null, false);
            }
            else
            {
                node = new TestDataTreeNode(parent, data, null, false);
            }

            if (isSelected)
            {
                // In selected mode, every node except the selected one is masked, including the
                // ancestors kept only to reach it.
                node.SetMasked(!((TreeViewItem)item).IsSelected);
            }

            ArrayList childNodes = new ArrayList(20);

            // Item containers must exist before they are read, so a collapsed node is expanded
            // briefly and laid out here.
            BuildImmediateTree((TreeViewItem)item);
            ArrayList items = GetItemContainers((TreeViewItem)item);

            Object[] children = null;
            if(items != null && items.Count > 0)
            {
                children = new Object[items.Count];
                for(int i = 0; i < items.Count; i++)
                {
                    children[i] = items[i];
                }
            }

            if(children != null)
            {
                int count = children.Length;
                if( count > 0)
                {
                    for(int i=0; i<count; i++)
                    {
                        // In checked mode, every child is recursed into, whatever the selection
                        // cache holds.
                        if (isChecked)
                        {
                            childNodes.Add(GetNode(children[i], node, isSelected, selectedNodeCache, isChecked));
                        }
                        else if (!isSelected || selectedNodeCache.Contains(children[i]))
                        {
                            childNodes.Add(GetNode(children[i], node, isSelected, selectedNodeCache, false));
                        }
                    }

                    // SetChildren is called only when at least one child passed the filter, so
                    // leaves keep the null children given to the constructor.
                    if (childNodes.Count > 0)
                    {
                        ITestDataTreeNode[] newNodes = new ITestDataTreeNode[childNodes.Count];
                        Array temp = childNodes.ToArray();
                        for (int i = 0; i < childNodes.Count; i++)
                        {
                            newNodes[i] = (ITestDataTreeNode)temp.GetValue(i);
                        }

                        node.SetChildren(newNodes);
                    }
                }
            }

            return node;
        }

        /// <summary>
        /// With textOnly, collects the non-blank names of TextBlock children. Otherwise it collects
        /// the tag of each image child plus the non-blank name of every other child that is not
        /// itself a tree item, which keeps nested items' headers out of this item's data.
        /// </summary>
        protected override ArrayList GetHeaderDataUsingPeers(System.Windows.Controls.HeaderedItemsControl hdrItmsCtrl, bool textOnly)
        {
            ArrayList headerData = new ArrayList();
            TreeViewItem tvItem = (TreeViewItem) hdrItmsCtrl;
            TreeViewItemAutomationPeer peer = new TreeViewItemAutomationPeer((TreeViewItem) tvItem);
            List<AutomationPeer> childPeers = peer.GetChildren();
            
            foreach (AutomationPeer childPeer in childPeers)
            {
                if (textOnly)
                {
                    if (childPeer is TextBlockAutomationPeer)
                    {
                        string textVal = childPeer.GetName();
                        if(textVal != null && textVal.Trim().Length > 0)
                        {
                            headerData.Add(childPeer.GetName());
                        }
                    }
                }
                else
                {
                    // Image tags are added without a blank check, unlike the text names.
                    if (childPeer is ImageAutomationPeer)
                    {
                        System.Windows.UIElement path = ((ImageAutomationPeer)childPeer).Owner;
                        if (path is Image)
                        {
                            headerData.Add(GetTagForImage((Image)path));
                        }
                    }
                    else if (childPeer.GetAutomationControlType() != AutomationControlType.TreeItem)
                    {
                        string text = childPeer.GetName();
                        if(text != null && text.Trim().Length > 0)
                        {
                            headerData.Add(childPeer.GetName());
                        }
                    }
                }
            }

            return headerData;
        }

        /// <summary>
        /// A single header value is returned as is. Several values are each wrapped in angle
        /// brackets and concatenated, and an empty array gives an empty string. Example: the values
        /// "x" and "Docs" give "&lt;x&gt;&lt;Docs&gt;".
        /// </summary>
        string getHeaderDataInTextFormat(TreeViewItem tvItem, bool textOnly)
        {
            string headerData = string.Empty;
            object[] tmp = GetHeaderData(tvItem, textOnly);
            if(tmp != null)
            {
                if(tmp.Length == 1)
                {
                    headerData = tmp[0].ToString();
                }
                else
                {
                    for(int j = 0; j < tmp.Length; j++)
                    {
                        headerData += String.Format("<{0}>", tmp[j]);
                    }
                }
            }
            return headerData;
        }

        /// <summary>
        /// Returns one string per child container, in container order. Containers that are not
        /// TreeViewItems yield an empty string, so indexes still line up with item positions.
        /// </summary>
        protected override string[] GetAllItemsData(bool textOnly)
        {
            BuildImmediateTree(myTreeViewItemObject); // this will create visual tree of item not expanded
            ArrayList containers = GetItemContainers();

            string[] nodeData = new string[containers.Count];
            for (int i = 0; i < containers.Count; ++i)
            {
                if (containers[i] is TreeViewItem)
                {
                    nodeData[i] = getHeaderDataInTextFormat((TreeViewItem)containers[i], textOnly);
                }
                else
                {
                    nodeData[i] = string.Empty;
                }
            }

            return nodeData;
        }

        /// <summary>
        /// Forces child containers into existence. A collapsed item is expanded and laid out, then
        /// collapsed again; an item that was already expanded is only laid out, so the visible
        /// state ends as it began.
        /// </summary>
        void BuildImmediateTree(TreeViewItem treeViewItem)
        {
            bool restoreValue = false;

            if (treeViewItem != null && !treeViewItem.IsExpanded)
            {
                treeViewItem.IsExpanded = true;
                restoreValue = true;
            }

            // UpdateLayout runs the layout pass synchronously, so the item containers generator
            // produces child containers before this method returns rather than at a later
            // dispatcher pass.
            treeViewItem.UpdateLayout();

            if (restoreValue)
            {
                treeViewItem.IsExpanded = false;
            }
        }

        /// <summary>
        /// Looks the subitem up in this item's own header only, then takes its rectangle through
        /// the WpfSubitemInfo overload.
        /// </summary>
        protected override Rect GetSubitemRect(Subitem subitem)
        {
            WpfSubitemInfo subitemInfo = FindSubitemInHeader(myTreeViewItemObject, subitem);
            return GetSubitemRect(subitemInfo);
        }

        /// <summary>
        /// For a TreeViewItem, it returns the first TextBlock's area if there is one, otherwise the
        /// first image's, and failing both the item's full render size. All results are in the
        /// item's local coordinates. Other elements are handled by the base class.
        /// </summary>
        protected override Rect GetClickableRect(FrameworkElement nodeItem)
        {
            if (!(nodeItem is TreeViewItem))
            {
                return base.GetClickableRect(nodeItem);
            }

            Rect rect = new Rect(0.0, 0.0, nodeItem.RenderSize.Width, nodeItem.RenderSize.Height);
            Rect tvHeaderRect = Rect.Empty;
            Rect imageRect = Rect.Empty;

            TreeViewItemAutomationPeer peer = new TreeViewItemAutomationPeer((TreeViewItem)nodeItem);
            List<AutomationPeer> childPeers = peer.GetChildren();

            foreach (AutomationPeer childPeer in childPeers)
            {
                if (childPeer is TextBlockAutomationPeer)
                {
                    tvHeaderRect = childPeer.GetBoundingRectangle();
                    // Peer bounds are in screen coordinates, so only the location is mapped back
                    // into the item with PointFromScreen while the size is kept as is.
                    tvHeaderRect = new Rect(nodeItem.PointFromScreen(tvHeaderRect.Location), tvHeaderRect.Size);
                    // Breaking on the first TextBlock means an image placed after the text is
                    // never measured.
                    break;
                }

                if (imageRect == Rect.Empty && childPeer is ImageAutomationPeer)
                {
                    imageRect = childPeer.GetBoundingRectangle();
                    imageRect = new Rect(nodeItem.PointFromScreen(imageRect.Location), imageRect.Size);
                }
            }

            // Text takes priority over the image, so an image placed before the text is only used
            // when there is no text.
            if (tvHeaderRect != Rect.Empty)
            {
                rect = tvHeaderRect;
            }
            else if (imageRect != Rect.Empty)
            {
                rect = imageRect;
            }

            return rect;
        }

        /// <summary>
        /// Uses the rectangle stored in the info when there is one. An empty rectangle falls back
        /// to the clickable area of the stored element if it is a TreeViewItem, otherwise to that
        /// of this item.
        /// </summary>
        protected override Rect GetSubitemRect(WpfSubitemInfo subitemInfo)
        {
            Rect rect = subitemInfo.GetSubitemRect();

            if (rect == Rect.Empty)
            {
                UIElement el = subitemInfo.GetUIElement();
                if (el is TreeViewItem)
                {
                    rect = GetClickableRect((TreeViewItem)el);
                }
                else
                {
                    rect = GetClickableRect((FrameworkElement)myTreeViewItemObject);
                }
            }

            return rect;
        }

        /// <summary>
        /// A Header subitem is searched only in this item's own header and must wrap Text or Image.
        /// A bare Text, Image or Index is wrapped in a one-element List and resolved as a path
        /// among this item's children, not in its own header. Any other kind throws
        /// UnsupportedSubitemException.
        /// </summary>
        protected override WpfSubitemInfo FindSubitem(Subitem subitem)
        {
            WpfSubitemInfo subitemInfo = null;
            if (subitem is Header)
            {
                Header header = (Header)subitem;
                Subitem child = header.GetHeader();
                if (child is Text || child is Script.Image)
                {
                    subitemInfo = FindSubitemInHeader(myTreeViewItemObject, child);
                }
                else
                {
                    throw new UnsupportedSubitemException(subitem);
                }
            }
            else if (subitem is Text || subitem is Script.Image)
            {
                subitemInfo = findSubitemInfoForPath(new List(subitem));
            }
            else if (subitem is Index)
            {
                subitemInfo = findSubitemInfoForPath(new List(subitem));
            }
            else if (subitem is List)
            {
                subitemInfo = findSubitemInfoForPath((List)subitem);
            }
            else
            {
                throw new UnsupportedSubitemException(subitem);
            }

            return subitemInfo;
        }

        /// <summary>
        /// Walks the path one level per entry, starting at this item's children. At each level a
        /// Text or Image entry selects the first container whose header holds it, and an Index
        /// entry selects the container at that position. On the last entry, the match's rectangle
        /// is returned mapped into this item's coordinates. Example: List(Text("Docs"), Index(2))
        /// finds the child showing "Docs", requires it to be expanded, and then returns the third
        /// container under it.
        /// </summary>
        WpfSubitemInfo findSubitemInfoForPath(List subitem)
        {
            TreeViewItem currentNode = myTreeViewItemObject;
            if (currentNode.IsExpanded == false)
            {
                Point clickablePt = getExpanderClickablePoint(currentNode);
                // The exception carries the expander's screen point. When the runnable is sent, it
                // clicks that point and reports the subitem as not found.
                throw new ChannelSwitchException(new SubItemNotFoundRunnable(subitem, clickablePt));
            }

            List list = subitem;
            for (int i = 0; i < list.GetSubitemCount(); ++i)
            {
                Subitem subitemEntry = list.GetSubitem(i);
                TreeViewItem child = null;
                BuildImmediateTree(currentNode);
                // Containers are regenerated at every level, so the walk also works below nodes
                // whose containers were never created.
                ArrayList itemContainers = GetItemContainers(currentNode);

                if (subitemEntry is Text || subitemEntry is Script.Image)
                {
                    for (int j = 0; j < itemContainers.Count; ++j)
                    {
                        WpfSubitemInfo subitemInfo = FindSubitemInHeader((TreeViewItem)itemContainers[j], 
                                                                          subitemEntry);
                        if (subitemInfo != null && subitemInfo.GetUIElement() != null)
                        {
                            child = (TreeViewItem) itemContainers[j];
                            break;
                        }
                    }
                }
                else if (subitemEntry is Index)
                {
                    Index index = (Index) subitemEntry;

                    // An index equal to or above the container count is rejected before the cast
                    // and lookup.
                    if(itemContainers.Count <= index.GetIndex()) {
                        throw new UnsupportedSubitemException(
                            "Index value greater than children count");
                    }

                    child = ((TreeViewItem)itemContainers[index.GetIndex()]);
                }
                else
                {
                    throw new UnsupportedSubitemException("Subitem not supported " + subitemEntry);
                }

                // A Text or Image entry that matches no child header ends the search with null.
                if (child == null)
                {
                    return null;
                }

                if (child != null)
                {
                    if (i == list.GetSubitemCount() - 1)
                    {
                        Rect childHeaderRect = Rect.Empty;

                        if (subitemEntry is Index)
                        {
                            // For an Index entry, the clickable header area (text, else image,
                            // else whole item) stands in for the subitem rectangle.
                            childHeaderRect = GetClickableRect(child);
                        }
                        else
                        {
                            WpfSubitemInfo subitemInfo = FindSubitemInHeader(child, subitemEntry);
                            childHeaderRect = subitemInfo.GetSubitemRect();
                            if (childHeaderRect == Rect.Empty)
                            {
                                childHeaderRect = GetClickableRect((TreeViewItem)child);
                            }
                        }
                        

                        if (childHeaderRect != Rect.Empty)
                        {
                            // The rectangle is in the child's own coordinates. It is transformed
                            // into this item's space, and this item is stored as the element, so
                            // consumers read it relative to this proxy's control.
                            GeneralTransform transform = child.TransformToVisual(myTreeViewItemObject);
                            Rect adjustedHeaderRect = transform.TransformBounds(childHeaderRect);
                            WpfSubitemInfo subitemInfo = new WpfSubitemInfo();
                            subitemInfo.SetSubitemRect(adjustedHeaderRect);
                            subitemInfo.SetUIElement(myTreeViewItemObject);
                            return subitemInfo;
                        }
                    }
                    else
                    {
                        // An intermediate collapsed node cannot show its children, so the lookup
                        // stops and asks for that expander to be clicked.
                        if (child.IsExpanded == false)
                        {
                            Point clickablePt = getExpanderClickablePoint(child);
                            throw new ChannelSwitchException(
                                new SubItemNotFoundRunnable(subitem, clickablePt));
                        }

                        currentNode = child;
                    }
                }
            }

            // Reached when the path is empty or when the last entry yields an empty rectangle.
            return null;
        }

        /// <summary>
        /// Returns the clickable point of the toggle button with automation id "Expander", in
        /// screen coordinates. When no such button exists, it returns the default point (0,0).
        /// </summary>
        Point getExpanderClickablePoint(TreeViewItem nodeItem)
        {
            Point retVal = new Point();

            TreeViewItemAutomationPeer peer = new TreeViewItemAutomationPeer(nodeItem);
            List<AutomationPeer> childPeers = peer.GetChildren();

            foreach (AutomationPeer childPeer in childPeers)
            {
                if (childPeer is ToggleButtonAutomationPeer)
                {
                    ToggleButtonAutomationPeer path = (ToggleButtonAutomationPeer)childPeer;
                    if (path.GetAutomationId().Equals("Expander"))
                    {
                        retVal = path.GetClickablePoint();
                        break;
                    }
                }
            }

            return retVal;
        }

        // Get the sub-item (text or image/path content) from header.
        protected override WpfSubitemInfo FindSubitemInHeaderUsingPeers(System.Windows.Controls.HeaderedItemsControl hdrItmsCtrl, Subitem subitem)
        {
            // The returned info is never null. An empty info with no element means not found,
            // which is why callers check GetUIElement.
            WpfSubitemInfo subitemInfo = new WpfSubitemInfo();

            if (!(hdrItmsCtrl is TreeViewItem))
            {
                return subitemInfo;
            }

            TreeViewItem tvItem = (TreeViewItem)hdrItmsCtrl;

	        if (tvItem.HasHeader)
            {
                string sval = string.Empty;
                int repetition = 0;

                 // A Text matches a non-blank TextBlock whose name equals it exactly, and its
                 // index picks the occurrence: 0 is the first. Example: with two TextBlocks named
                 // "Save", index 1 skips the first match after decrementing to 0 and selects the
                 // second.
                 if (subitem is Text)
                {
                    sval = ((Text)subitem).GetText();
                    repetition = ((Text)subitem).GetIndex();

                    //find in automation tree to get the text block w/o body container
                    TreeViewItemAutomationPeer peer = new TreeViewItemAutomationPeer(tvItem);
                    List<AutomationPeer> childPeers = peer.GetChildren();

                    foreach (AutomationPeer childPeer in childPeers)
                    {
                        if (childPeer is TextBlockAutomationPeer)
                        {
                            string data = childPeer.GetName();
                            if (data != null && data.Trim().Length > 0 && data.Equals(sval))
                            {
                                if (repetition == 0)
                                {
                                    TextBlockAutomationPeer path = (TextBlockAutomationPeer)childPeer;

                                    // if a textblock and not a nested tag
                                    if (path.Owner is TextBlock)
                                    {
                                        subitemInfo.SetSubitemRect(
                                            GetChildRectWRTParent(path.Owner, tvItem));
                                        subitemInfo.SetUIElement(path.Owner);
                                        break;
                                    }
                                    else
                                    {
                                        // find the sub-text content if nested within different control
                                        Rect childHeaderRect = path.GetBoundingRectangle();
                                        Point pt = tvItem.PointFromScreen(childHeaderRect.Location);

                                        subitemInfo.SetUIElement(path.Owner);
                                        subitemInfo.SetSubitemRect(new Rect(pt, childHeaderRect.Size));
                                        break;
                                    }
                                }
                                --repetition;
                            }
                        }
                    }
                }
                // Image tags are matched the same way, using the image's index to choose among
                // equal tags.
                if (subitem is Script.Image)
                {
                    sval = ((Script.Image)subitem).GetTag();
                    repetition = ((Script.Image)subitem).GetIndex();

                    //find in automation tree to get the image w/o body container
                    TreeViewItemAutomationPeer peer = new TreeViewItemAutomationPeer(tvItem);
                    List<AutomationPeer> childPeers = peer.GetChildren();

                    foreach (AutomationPeer childPeer in childPeers)
                    {
                        if (childPeer is ImageAutomationPeer)
                        {
                            System.Windows.UIElement path = ((ImageAutomationPeer)childPeer).Owner;
                            if (path is Image)
                            {
                                string data = GetTagForImage((Image)path);
                                // The comparison is on the stored tag, so the subitem's tag must
                                // not be null here.
                                if (sval.Equals(data))
                                {
                                    if (repetition == 0)
                                    {
                                        subitemInfo.SetSubitemRect(GetChildRectWRTParent(path, (UIElement) hdrItmsCtrl));
                                        subitemInfo.SetUIElement(path);
                                        break;
                                    }
                                    --repetition;
                                }
                            }
                        }
                    }
                }
            }

            return subitemInfo;
        }

        /// <summary>
        /// When the item is hidden inside collapsed ancestors, the expander of each collapsed
        /// ancestor up to and including the first visible one is clicked, outermost first, so that
        /// the item can be shown before an action runs. The walk
        /// stops at the first visible ancestor or at the TreeView. The short sleep lets each
        /// expansion take effect before the next click.
        /// </summary>
        protected override Boolean GetObjectReadyForAction()
        {
            // The base readiness result is returned unchanged, whether or not any expander clicks
            // follow.
            Boolean returnValue = base.GetObjectReadyForAction();

            if (false == myTreeViewItemObject.IsVisible)
            {
                ArrayList parentChain = new ArrayList();
                ItemsControl parent = myTreeViewItemObject;

                while (parent != null && (false == (parent is TreeView)))
                {
                    parent = getParent(parent);
                    if (parent == null || parent is TreeView)
                    {
                        break;
                    }
                    // The expanded check comes before the visibility check, so a visible ancestor
                    // that is collapsed is still queued before the walk stops.
                    if (false == ((TreeViewItem)parent).IsExpanded)
                    {
                        // Inserting at the front orders the chain outermost first, because the
                        // walk starts from the innermost ancestor.
                        parentChain.Insert(0, parent);
                    }
                    if (true == parent.IsVisible)
                    {
                        break;
                    }
                }

                for (int i = 0; i < parentChain.Count; i++)
                {
                    // Each expander point is read just before its click, after the earlier
                    // expansions have already changed the layout.
                    Point screenPt = getExpanderClickablePoint((TreeViewItem)parentChain[i]);
                    Sys.Graphical.Screen.Get().Click(MouseModifiers.Left(), 
                                                     WpfConverter.GetNetPoint(screenPt));
                    Thread.Sleep(10);
                }

            }
            return returnValue;
        }
    }

    /// <summary>
    /// A channel runnable that performs one left click at a stored point and then throws
    /// SubitemNotFoundException, so Send never returns normally.
    /// </summary>
    public class SubItemNotFoundRunnable : ChannelRunnable
    {
        Subitem subitem;
        System.Drawing.Point clickablePt;

        public SubItemNotFoundRunnable(Subitem subitem, System.Windows.Point clickablePt)
        {
            this.subitem = subitem;
            // The WPF point is converted once, at construction, into the drawing point the screen
            // click API takes.
            this.clickablePt = WpfConverter.GetNetPoint(clickablePt);
        }

        public override object Send()
        {
            Sys.Graphical.Screen.Get().Click(MouseModifiers.Left(), this.clickablePt);
            // Throwing after the click reports the lookup as failed even though the node has now
            // been clicked open.
            throw new SubitemNotFoundException(subitem);
        }
    }
}
