/*
 * Wraps a tree control of the application under test so that recorded and played-back operations
 * can reach it. Every call goes through Submit, which looks up the named method or property on the
 * wrapped test object at run time by reflection and wraps any failure in
 * UnableToPerformActionException. Nodes are addressed either by raw key (the ...ByKey methods) or
 * by a List of Text subitems holding node texts, which GetKeyFromSubitemPath turns back into a key
 * by matching texts level by level. GetProxyMethodInfo rewrites incoming command arrays into
 * path-based or key-based calls, and GetDataDrivableCommand builds a recordable command from the
 * current selection. GetTestData walks the control recursively through getTestData,
 * AddChildrenToParentNode and GetNode to build a TestDataTree for verification points.
 */
using System;
using System.Collections;
using System.Globalization;
using System.Reflection;
using MelleVan.Ft;
using MelleVan.Ft.Domain;
using MelleVan.Ft.Script;
using MelleVan.Ft.Sys;
using MelleVan.Ft.Util;
using MelleVan.Ft.Vp;
using MelleVan.Ft.Vp.Impl;
using Interop.SAPScripting;

namespace MelleVan.Ft.Domain.SAP
{
	using Object = System.Object;
	/// <summary>
	/// An SAPGuiCtrlTreeProxy serves as a local stand-in for the GuiCtrlTree in the Application Under Test (AUT). 
	/// </summary>
	public class SAPGuiCtrlTreeProxy : SAPGuiShellProxy
	{
		/// <summary>
		/// Localized descriptions returned by GetTestDataTypes as the values for the
		/// TESTDATA_SELECTED and TESTDATA_TREE keys.
		/// </summary>
		protected readonly string TESTDATA_SELECTED_DESCRIPTION = Message.Fmt("sap.tree.datavp_selecteditem");
		protected readonly string TESTDATA_TREE_DESCRIPTION = Message.Fmt("sap.tree.datavp_tree");
		/// <summary>
		/// These property names are also passed unchanged to Submit as member names on the test
		/// object, so each must match the control's own property name exactly.
		/// </summary>
		protected const string PROPERTY_SELECTEDNODE = "SelectedNode";
		protected const string PROPERTY_TOPNODE = "TopNode";
		protected const string PROPERTY_HIERARCHYHEADERWIDTH = "HierarchyHeaderWidth";
		protected const string PROPERTY_COLUMNORDER = "ColumnOrder";
		/// <summary>
		/// Keys that GetTestData switches on; GetTestDataTypes publishes these same strings, so
		/// both must be kept in step.
		/// </summary>
		protected const string TESTDATA_SELECTED = "selectedItem";
		protected const string TESTDATA_TREE = "tree";


		public SAPGuiCtrlTreeProxy(SAPTestDomainImplementation domain, IChannel channel, object theTestObject): base(domain, channel, theTestObject)
		{
		}

		/// <summary>
		/// Expects commandArray laid out as [0] method type, [1] method name, [2] node key, [3..]
		/// further arguments. Node operations that carry a key are turned into a path-based call
		/// when the node's text can be resolved, and into the matching ...ByKey call when it
		/// cannot; everything else goes to the base class.
		/// </summary>
		protected override SAPMethodInfo GetProxyMethodInfo(GuiComponent component, object[] commandArray)
		{
			
			String methodName = commandArray[1] as String;
			String nodeKey = commandArray[2] as String;
			// Upper-cases only the first character, using a fixed en-US culture so the result does
			// not depend on the machine's locale; for example "expandNode" becomes "ExpandNode".
			methodName = methodName.Substring(0, 1).ToUpper(new CultureInfo("en-US")) + methodName.Substring(1);
		
			String methodType = commandArray[0] as String;
			// A type of "SP" marks a property setter, so for example "selectedNode" becomes
			// "SetSelectedNode", which IsNodeOperation lists among the node operations.
			if (methodType.CompareTo("SP") == 0)
			{
				methodName = "Set" + methodName;
			}


			if (nodeKey != null && IsNodeOperation(methodName))
			{
				// Asks the component itself (not theTestObject) for the backslash-separated path
				// of the key; the text at that path then decides between the path form and the key
				// form.
				String nodePath = component.GetType().InvokeMember("GetNodePathByKey", BindingFlags.InvokeMethod, null, component, new object[] { nodeKey } ) as String;
				String text = GetNodeTextByPath(nodePath);
				Boolean useKeyMethod = false;

				// When the path yields no text, the key itself becomes the first argument and the
				// name gains a "ByKey" suffix, so for example "ExpandNode" turns into
				// "ExpandNodeByKey".
				if (text.CompareTo("") == 0)
				{
					nodePath = nodeKey;
					useKeyMethod = true;
					methodName = methodName + "ByKey";
				}
				if (nodePath.CompareTo("") != 0) //avoid crash if command spec contains invalid nodekey
				{
					SAPMethodInfo methodInfo;
					methodInfo.method = methodName;
					methodInfo.component = component;
					
					// Arguments after the first three are copied behind one leading slot for the
					// path or key. For example, a 5-element command gives count 2 and args of
					// length 3: [path-or-key, cmd[3], cmd[4]].
					int count = commandArray.Length - 3;
					object[] args = new object[count + 1];
                    //nodekey or path
					if (!useKeyMethod)
					{
						List titles;
						// The path form is passed as a List of node texts, so the call binds to
						// the Subitem overload, which resolves the texts back to a key through
						// GetKeyFromSubitemPath when it is played back.
						titles = ConvertFromIndexStringToListPath(nodePath) as List;
						args[0] = titles;
					}
					else
					{
						args[0] = nodePath; 
					}
					for (int i = 0; i < count; i++)
					{
						args[i + 1] = commandArray[i + 3];
					}
					methodInfo.args = args;
					
					methodInfo.isDataDrivable = false;
					
					return methodInfo;
				}
			}
			// Reached for non-node operations, for commands without a key and for keys whose path
			// comes back empty.
			return base.GetProxyMethodInfo(component, commandArray);
		}

		#region IProxy Overrides
		public override bool ShouldBeMapped()
		{
			return true;
		}

		public override string GetTestObjectClassName()
		{
			return "SAPGuiCtrlTreeTestObject";
		}

		public override string GetRole()
		{
			return "Tree";
		}

		/// <summary>
		/// Adds the three value properties to whatever the base collects; Hashtable.Add throws if
		/// the base table already holds one of these names.
		/// </summary>
		public override Hashtable GetProperties()
		{
			Hashtable properties = base.GetProperties();
			properties.Add(PROPERTY_SELECTEDNODE, GetPropertyInternal(PROPERTY_SELECTEDNODE));
			properties.Add(PROPERTY_TOPNODE, GetPropertyInternal(PROPERTY_TOPNODE));
			properties.Add(PROPERTY_HIERARCHYHEADERWIDTH, GetPropertyInternal(PROPERTY_HIERARCHYHEADERWIDTH));
			return properties;
		}

		/// <summary>
		/// ColumnOrder is reported only among the non-value properties, not by GetProperties.
		/// </summary>
		public override Hashtable GetNonValueProperties()
		{
			Hashtable properties = base.GetNonValueProperties();
			properties.Add(PROPERTY_COLUMNORDER, GetPropertyInternal(PROPERTY_COLUMNORDER));
			return properties;
		}
    

		/// <summary>
		/// The three scalar properties are read directly from the control. ColumnOrder is read as a
		/// collection and copied into a string array by calling ToString on each element. Every
		/// result, including the base's, passes through ConvertProperty before it is returned.
		/// </summary>
		public override object GetProperty(string propertyName)
		{
			object returnValue = null;
			switch (propertyName)
			{
				case PROPERTY_SELECTEDNODE:
					returnValue = Submit(PROPERTY_SELECTEDNODE, "GetProperty", null);
					break;
				case PROPERTY_TOPNODE:
					returnValue = Submit(PROPERTY_TOPNODE, "GetProperty", null);
					break;
				case PROPERTY_HIERARCHYHEADERWIDTH:
					returnValue = Submit(PROPERTY_HIERARCHYHEADERWIDTH, "GetProperty", null);
					break;
				
				case PROPERTY_COLUMNORDER:
					GuiCollection columnOrder =  Submit(PROPERTY_COLUMNORDER, "GetProperty", null) as GuiCollection;
					String[] names = new String[columnOrder.Length];
					for (int i = 0; i < columnOrder.Length; i++)
					{
						names[i] = columnOrder.ElementAt(i).ToString();
					}
					returnValue = names;
					break;
				default:
					returnValue = base.GetProperty(propertyName);
					break;
			}
			

			return ConvertProperty(returnValue);
		}


		/// <summary>
		/// Each known property returns early, so the base setter is called only for names not
		/// handled here. SelectedNode and TopNode are sent as strings, HierarchyHeaderWidth is
		/// parsed from its text (for example "120" becomes 120) and ColumnOrder is rebuilt as a new
		/// collection.
		/// </summary>
		public override void SetProperty(string propertyName, object val)
		{
			switch (propertyName)
			{
				case PROPERTY_SELECTEDNODE:
					Submit(PROPERTY_SELECTEDNODE, "SetProperty", new object[]{val.ToString()});
					return;
				case PROPERTY_TOPNODE:
					Submit(PROPERTY_TOPNODE, "SetProperty", new object[] { val.ToString() });
					return;
					
				case PROPERTY_HIERARCHYHEADERWIDTH:
					// int.Parse runs before Submit, so text that is not a number raises
					// FormatException directly instead of UnableToPerformActionException.
					Submit(PROPERTY_HIERARCHYHEADERWIDTH, "SetProperty", new object[] { int.Parse(val.ToString()) });
					return;
						
				case PROPERTY_COLUMNORDER:
					GuiCollection columns = new GuiCollectionClass();
					// The value must be a string[]; any other type raises InvalidCastException
					// before anything is sent.
					String[] orders = (String[])val;
					for (int i = 0; i < orders.Length; i++)
					{
						columns.Add(orders[i]);
					}
			
					Submit(PROPERTY_COLUMNORDER, "SetProperty", new object[]{columns});
					return;
			}

			base.SetProperty(propertyName, val);
		}

		


		/// <summary>
		/// Offers the two data types handled by GetTestData; if building the table throws, the
		/// exception is logged and null is returned.
		/// </summary>
		public override Hashtable GetTestDataTypes()
		{
			try
			{
				HashtableEx testObjectTestDataTypes = new HashtableEx();
				testObjectTestDataTypes.Add(TESTDATA_SELECTED, TESTDATA_SELECTED_DESCRIPTION);
				testObjectTestDataTypes.Add(TESTDATA_TREE, TESTDATA_TREE_DESCRIPTION);
				return testObjectTestDataTypes;

			}
			catch(Exception e)
			{
				debug.Debug("Exception in GetTestDataTypes()" + e.ToString());
			}

			return null;

		}

		/// <summary>
		/// The tree type snapshots the whole control, but only when the test object is a GuiShell.
		/// The selected type captures just the selected node: its key comes from the SelectedNode
		/// property, or from SelectedItemNode when that is empty. Exceptions are logged and
		/// swallowed, and a null result is replaced with an empty TestDataText, so both handled
		/// types always return an object. Unknown types go straight to the base and skip that
		/// replacement.
		/// </summary>
		public override ITestData GetTestData(String testDataType)
		{
			ITestData data = null;

			try
			{

				switch (testDataType)
				{

					case TESTDATA_TREE:
					if (theTestObject is GuiShell)
					{
						data = this.getTestData(theTestObject as GuiShell); 
					}
						break;
					case TESTDATA_SELECTED:
					{
						String nodeKey = GetProperty(PROPERTY_SELECTEDNODE) as String;
						if (nodeKey.CompareTo("") == 0)
						{
							nodeKey = SelectedItemNode();
						}
						// No selection from either source leaves data null, which becomes the
						// empty text result below.
						if (nodeKey.CompareTo("") == 0)
						{
							break;
						}
						// GetNode is called with no parent and the resulting node becomes the root
						// of a one-node tree; its children are not collected.
						TestDataTreeNode node = (TestDataTreeNode)GetNode(null, theTestObject as GuiShell, nodeKey);
						TestDataTreeNodes nodes = new TestDataTreeNodes(node);
						data = new TestDataTree(nodes);
					}
						break;
					default:	
						return base.GetTestData(testDataType);
				}

			}
			catch(Exception e)
			{
				debug.Debug("Exception in GetTestData()" + e.ToString());
			}

			if (data == null)
			{
				data = new TestDataText("");
			}
		
			return data;
		}


		



		/// <summary>
		/// Returns null when the control is not changeable. Otherwise it records a double click by
		/// default and refines the method name and arguments from the current selection. Tree type
		/// 0 reads the SelectedNode property. Other tree types read SelectedItemNode and, at
		/// selection mode 2 or higher, the selected column. In both cases the top node is used when
		/// nothing is selected.
		/// </summary>
		public override MethodSpecification GetDataDrivableCommand()
		{
			if (!IsChangeable())
			{
				return null;
			}
			
			String selectedNodeKey = null;
			String methodName = "DoubleClickNode";
			Object[] methodArgs = null;
			try
			{
				int selectionMode = this.GetSelectionMode(); 
				if (this.GetTreeType() == 0)
				{
					// In this branch the TopNode property is used when SelectedNode is empty; if
					// both are empty the default name is kept and methodArgs stays null.
					selectedNodeKey = GetProperty(PROPERTY_SELECTEDNODE) as String;
					if (selectedNodeKey.CompareTo("") == 0)
					{
						selectedNodeKey = GetProperty(PROPERTY_TOPNODE) as String;
					}
					if (selectedNodeKey.CompareTo("") != 0)
					{
						// A node whose path resolves to text is recorded as AtPath(datapool
						// reference to the text path), which keeps the recorded command tied to
						// node texts. Otherwise the raw key becomes the datapool reference and the
						// ByKey variant is recorded.
						String nodePath = Submit("GetNodePathByKey", "method", new Object[]{selectedNodeKey}) as String;
						string text = GetNodeTextByPath(nodePath);
						if (text.CompareTo("") != 0)
						{
							methodName = "DoubleClickNode";
							List list = this.ConvertFromIndexStringToListPath(nodePath);
							MethodSpecification methodRef = MethodSpecification.DatapoolRef(list.GetPath());
							MethodSpecification methodCall = MethodSpecification.ScriptMethod("AtPath", new Object[]{methodRef});
							methodArgs = new Object[]{methodCall};
						} 
						else 
						{
							methodName = "DoubleClickNodeByKey";
							methodArgs = new Object[]{MethodSpecification.DatapoolRef(selectedNodeKey)};
						}
					}
				} 
				else 
				{
					String selectedColumn = "";

					selectedNodeKey = SelectedItemNode();
					if (selectedNodeKey.CompareTo("") == 0)
					{
						selectedNodeKey = GetProperty(PROPERTY_TOPNODE) as String;
					}
					// Below selection mode 2 no column is read, so selectedColumn stays empty and
					// the node-only branch further down is taken.
					if (selectionMode >= 2)
					{
						selectedColumn = SelectedItemColumn();
					}
					if (selectedColumn.CompareTo("") != 0)
					{
						// Item type 2 records a double click and type 5 a link click; any other
						// type records a node double click without the column argument.
						int itemType = GetItemType(selectedNodeKey, selectedColumn);
						String nodePath = Submit("GetNodePathByKey", "method", new Object[]{selectedNodeKey}) as String;
						string text = GetNodeTextByPath(nodePath);
						if (text.CompareTo("") != 0)
						{
							if (itemType == 2) 
							{
								methodName = "DoubleClickItem";
							} 
							else if (itemType == 5) 
							{
								methodName = "ClickLink";
							}

							List list = this.ConvertFromIndexStringToListPath(nodePath);
							MethodSpecification methodRef = MethodSpecification.DatapoolRef(list.GetPath());
							MethodSpecification methodCall = MethodSpecification.ScriptMethod("AtPath", new Object[]{methodRef});
							// Only item types 2 and 5 pass the column; any other type keeps the
							// initial "DoubleClickNode" name and passes only the path call.
							methodArgs = (itemType == 2 || itemType == 5) ? new Object[]{methodCall, selectedColumn} : new Object[]{methodCall};
						} 
						else 
						{
							if (itemType == 2) 
							{
								methodName = "DoubleClickItemByKey";
							} 
							else if (itemType == 5) 
							{
								methodName = "ClickLinkByKey";
							}
							else
							{
								methodName = "DoubleClickNodeByKey";
							}
							// Mirrors the path branch for nodes without resolvable text: for
							// example, item type 5 gives ClickLinkByKey(datapool reference to the
							// key, column).
							methodArgs = (itemType == 2 || itemType == 5) ? new Object[]{MethodSpecification.DatapoolRef(selectedNodeKey), selectedColumn} : new Object[]{MethodSpecification.DatapoolRef(selectedNodeKey)};
						}
					} 
					else 
					{
						String nodePath = Submit("GetNodePathByKey", "method", new Object[]{selectedNodeKey}) as String;
						string text = GetNodeTextByPath(nodePath);
						if (text.CompareTo("") != 0)
						{
							methodName = "DoubleClickNode";
							List list = this.ConvertFromIndexStringToListPath(nodePath);
							MethodSpecification methodRef = MethodSpecification.DatapoolRef(list.GetPath());
							MethodSpecification methodCall = MethodSpecification.ScriptMethod("AtPath", new Object[]{methodRef});
							methodArgs = new Object[]{methodCall};
						} 
						else 
						{
							methodName = "DoubleClickNodeByKey";
							methodArgs = new Object[]{MethodSpecification.DatapoolRef(selectedNodeKey)};
						}
					}
				}
			} 
			catch (Exception e)
			{
				// Only the stack trace is logged; the command is still built from whatever name
				// and arguments were set before the failure, possibly the default with null
				// arguments.
				debug.Debug(e.StackTrace);
			}
			return MethodSpecification.ProxyMethod(this, methodName, (Object[])methodArgs);
		}

		/// <summary>
		/// Depth-first search below parent for the first node whose text equals node; returns that
		/// node's key, or null when nothing in the subtree matches. If the children cannot be
		/// listed, the searched text itself is returned. For example, with parent P holding A, and
		/// A holding B with text "X", searching "X" checks A, then recurses into A and returns B's
		/// key.
		/// </summary>
		protected String GetKeyFromChild(GuiShell tree, String parent, String node)
		{
			String ret = null;
			String key = null;
			GuiCollection keyCol = null;
			try 
			{
				keyCol = tree.GetType().InvokeMember("GetSubNodesCol", BindingFlags.InvokeMethod, null, tree, new object[]{parent}) as GuiCollection;
			}
			catch (Exception e)
			{
				debug.Debug("exception  in GetKeyFromChild()" + e.ToString());
				return node;
			}
			for (int i = 0; i < keyCol.Length; i++) 
			{
				String nodeText = null;
				nodeText =tree.GetType().InvokeMember("GetNodeTextByKey", BindingFlags.InvokeMethod, null, tree, new Object[]{(keyCol.Item(i) as String)}) as String;
				key = keyCol.Item(i) as String;
				if (nodeText.CompareTo(node) == 0)
				{
					return  key;
				}
				//node not found so far, try again in subtree

				ret = GetKeyFromChild(tree, key, node);
				if (ret != null) 
				{
					return ret;
				}
			}
			return ret;
		}

		/// <summary>
		/// Same text search as GetKeyFromChild, but it starts from every key in the control's
		/// GetNodesCol. When no node matches, the input text is returned unchanged, so callers
		/// cannot tell a match from a miss by the result alone.
		/// </summary>
		protected String GetKey(String node)
		{
			String ret = null;
			String key = null;
			GuiCollection keyCol = null;
			try 
			{
				keyCol = theTestObject.GetType().InvokeMember("GetNodesCol", BindingFlags.InvokeMethod, null, theTestObject, null) as GuiCollection;
			}
			catch (Exception e)
			{
				debug.Debug("exception  in GetKey()" + e.ToString());
			}
			for (int i = 0; i < keyCol.Length; i++) 
			{
				String nodeText = null;
				nodeText =theTestObject.GetType().InvokeMember("GetNodeTextByKey", BindingFlags.InvokeMethod, null, theTestObject, new Object[]{(keyCol.Item(i) as String)}) as String;
				key = keyCol.Item(i) as String;
				if (nodeText.CompareTo(node) == 0)
				{
					return key;
				}
				//node not found so far, try again in subtree
				ret = GetKeyFromChild(theTestObject as GuiShell, key, node);
				if (ret != null) 
				{
					return ret;
				}
			}
			if (ret != null) 
			{
				return ret;
			}
			return node;
		}

		/// <summary>
		/// Exact, case-sensitive names whose first argument identifies a node. GetProxyMethodInfo
		/// checks names after capitalizing them and adding the "Set" prefix, which is why
		/// SetSelectedNode and SetTopNode appear in the list.
		/// </summary>
		public static bool IsNodeOperation(string methodName)
		{
			if (
				methodName.CompareTo("ChangeCheckbox") == 0 ||
				methodName.CompareTo("ClickLink") == 0 ||
				methodName.CompareTo("CollapseNode") == 0 ||
				methodName.CompareTo("DoubleClickItem") == 0 ||
				methodName.CompareTo("DoubleClickNode") == 0 ||
				methodName.CompareTo("EnsureVisibleHorizontalItem") == 0 ||
				methodName.CompareTo("ExpandNode") == 0 ||
				methodName.CompareTo("GetCheckBoxState") == 0 ||
				methodName.CompareTo("GetNextNodeKey") == 0 ||
				methodName.CompareTo("ItemContextMenu") == 0 ||
				methodName.CompareTo("NodeContextMenu") == 0 ||
				methodName.CompareTo("PressButton") == 0 ||
				methodName.CompareTo("SelectItem") == 0 ||
				methodName.CompareTo("SelectNode") == 0 ||
				methodName.CompareTo("SetCheckBoxState") == 0 ||
				methodName.CompareTo("UnselectNode") == 0 ||
				methodName.CompareTo("SetSelectedNode") == 0 ||
				methodName.CompareTo("SetTopNode") == 0) 
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Resolves a path of node texts to a key. The first text is matched against GetNodesCol,
		/// and each later text against the sub-nodes of the key found one level up. For example,
		/// the path ["Sales","Orders"] finds key K1 with text "Sales", then the child of K1 with
		/// text "Orders". The first sibling with equal text wins, and a level with no match throws
		/// SubitemNotFoundException carrying the full path.
		/// </summary>
		private string GetKeyFromSubitemPath(List nodePath)
		{
			int depth = nodePath.GetSubitemCount();
			String node = "";
			// Every subitem in the path must be a Text; any other subitem type fails this cast.
			Text text = (Text)nodePath.GetSubitem(0);
			string titles = text.GetText();
			GuiShell tree = theTestObject as GuiShell;
			GuiCollection keys = tree.GetType().InvokeMember("GetNodesCol", BindingFlags.InvokeMethod, null, tree, null) as GuiCollection;
			for(int i = 0; i < keys.Length;i++) 
			{
				String key = keys.Item(i) as String; 
				String titleFromKey = tree.GetType().InvokeMember("GetNodeTextByKey", BindingFlags.InvokeMethod, null, tree, new object[] { keys.Item(i) as String }) as String; 
				if (titleFromKey.CompareTo(titles) == 0)
				{
					node = key;
					break;
				}
			}
			if (node.CompareTo("") == 0)
			{							
				throw new SubitemNotFoundException(nodePath.GetPath());
			}

	//Find the remaining subnodes level by level
			for(int idx = 1; idx < depth; idx++) 
			{
				keys = tree.GetType().InvokeMember("GetSubNodesCol", BindingFlags.InvokeMethod, null, tree, new object[] { node }) as GuiCollection;
				// Cleared before each level so a level without a matching child is detected below,
				// instead of reusing the previous level's key.
				node = "";
				for(int i = 0; i < keys.Length;i++) 
				{
					try
					{
						string key = keys.Item(i) as String; 
						string titleFromKey = tree.GetType().InvokeMember("GetNodeTextByKey", BindingFlags.InvokeMethod, null, tree, new object[] { keys.Item(i) as String }) as string; 
						titles = ((Text)nodePath.GetSubitem(idx)).GetText();
						if (titleFromKey.CompareTo(titles) == 0)
						{							
							node = key;
							break;
						}
					}
					catch (Exception e)
					{
						// Any failure while matching at a deeper level is logged and rethrown as
						// SubitemNotFoundException, so callers see a single exception type for
						// unresolvable paths.
						debug.Debug("exception in AddChildrenToParentNode()" + e.ToString());
						throw new SubitemNotFoundException(nodePath.GetPath());
					}
				}
				if (node.CompareTo("") == 0)
				{
					throw new SubitemNotFoundException(nodePath.GetPath());
				}	
			}
			return node;
		}


		/// <summary>
		/// Turns a backslash-separated control path into a List of node texts. The first segment's
		/// text is read by path, and each longer prefix is turned into a key and then a text. For
		/// example, "a\b\c" looks up the texts for "a", "a\b" and "a\b\c", giving a List of three
		/// Text entries.
		/// </summary>
		private List ConvertFromIndexStringToListPath(string Position) 
		{
			List path = new List();
			string testPosition = Position;  //Position has "\\" as a separator
			char[] splitter = { '\\' };
			string[] keyArray = testPosition.Split(splitter);
			int count = keyArray.Length;
			string key = keyArray[0];
			string title = GetNodeTextByPath(key);
			path.Append(new Text(title));

			for(int i = 1; i < count; i++)
			{
				key = key + "\\" + keyArray[i];
				string s = GetNodeKeyByPath(key);
				title = GetNodeTextByKey(s);
				path.Append(new Text(title));
			}

			return path;
		}

		/// <summary>
		/// Builds a tree under a synthetic "Root" node, with one child for each key from
		/// GetNodesCol and each child's descendants filled in by AddChildrenToParentNode. Any
		/// failure is logged and null is returned, which GetTestData replaces with empty text.
		/// </summary>
		private ITestDataTree getTestData(GuiShell tree)
		{
			// First check SelectionMode
			try
			{
				int selectionMode = this.GetSelectionMode(); 
		
				GuiCollection rootNodes = tree.GetType().InvokeMember("GetNodesCol", BindingFlags.InvokeMethod, null, tree, null) as GuiCollection;
				TestDataTreeNode root = new TestDataTreeNode(null, "Root", null, true);
				TestDataTreeNode[] children = new TestDataTreeNode[rootNodes.Length];
				for (int i = 0; i < rootNodes.Length; i++) 
				{
					// Create an TestDataTreeNode to represent the node and add it to the tree
					string key = rootNodes.Item(i) as String;
					String nodeText = tree.GetType().InvokeMember("GetNodeTextByKey", BindingFlags.InvokeMethod, null, tree, new Object[]{(rootNodes.Item(i) as String)}) as String;
					if (nodeText != null && nodeText.CompareTo("") != 0)
					{
						key = nodeText;
					}
					// Top-level nodes carry only their label (the text, or the key when the text
					// is empty); unlike deeper nodes built by GetNode, they get no column
					// attributes.
					children[i] = new TestDataTreeNode(root, key, null, false);
					// Now work through the current node's children by calling AddChildrenToParentNode()
					AddChildrenToParentNode(children[i], tree, rootNodes.Item(i) as string, selectionMode);
				}	
				root.SetChildren(children);
				TestDataTreeNodes nodes = new TestDataTreeNodes(root);
				TestDataTree tdt = new TestDataTree(nodes);
				return tdt;
			} 
			catch (Exception e)
			{
				debug.Debug("exception in getTestData()" + e.ToString());
			}
			return null;
		}


		
		/// <summary>
		/// Fills parent with the nodes under key, recursing to the leaves. If one child throws, the
		/// error is logged and that array slot stays null while its siblings are still added. If
		/// the child list cannot be read, parent gets no children at all.
		/// </summary>
		private void AddChildrenToParentNode(TestDataTreeNode parent, GuiShell tree, String key, int selectionMode)
		{
			try
			{
				GuiCollection childCol = tree.GetType().InvokeMember("GetSubNodesCol", BindingFlags.InvokeMethod, null, tree, new object[]{key}) as GuiCollection;
				TestDataTreeNode[] children = new TestDataTreeNode[childCol.Length];
				// Iterate through children, adding to the tree    
				for (int i = 0; i < childCol.Length; i++) 
				{
					try
					{
						children[i] =  GetNode(parent, tree, childCol.Item(i) as String) as TestDataTreeNode;
						AddChildrenToParentNode(children[i], tree, childCol.Item(i) as String, selectionMode);
					}
					catch (Exception e)
					{
						debug.Debug("exception in AddChildrenToParentNode()" + e.ToString());
					}
				}
				parent.SetChildren((ITestDataTreeNode[])children);
			}
			catch (Exception e)
			{
				debug.Debug("exception in AddChildrenToParentNode()" + e.ToString());
			}
		}


		/// <summary>
		/// Labels the node with its text, or with its key when the text is empty. It then records
		/// every column's item text as a name/value attribute. If any column read fails, a plain
		/// labelled node without attributes is returned instead.
		/// </summary>
		private ITestDataTreeNode GetNode(TestDataTreeNode parent, GuiShell tree, String key)
		{
			ITestDataTreeAttributes attrs = null;
			ITestDataTreeNode node = null;

			String keyToUse = key;
			// get the text, to use as the child's key.
			String nodeText = tree.GetType().InvokeMember("GetNodeTextByKey", BindingFlags.InvokeMethod, null, tree, new Object[]{key}) as String;
			if (nodeText != null && nodeText.CompareTo("") != 0)
			{
				keyToUse = nodeText;
			}

			// get some name=value properties and create TestDataTreeAttributes. Also, add the child
			// to the tree.
			GetTreeType(); 
			try 
			{
				String[] columnNames = GetColumnNames();
				MaskedPropertySet properties = new MaskedPropertySet();
				for (int i = 0; i < columnNames.Length; i++) 
				{
					String columnName = columnNames[i];
					String propertyValue =  GetItemText(key, columnName);
					int cType = GetItemType(key, columnName);

					// For item type 3 the item text is replaced by a checkbox state read via
					// GetCheckBoxStateByKey: -1 becomes "Checked" and any other value "Unchecked".
					if (cType == 3) 
					{
						propertyValue = "Unchecked";
						int rtn2 = GetCheckBoxStateByKey(key, columnName);
						if (rtn2 == -1)
						{
							propertyValue = "Checked";
						}
					}
					properties.AddProperty(columnName, propertyValue, false);
				}

				attrs = new TestDataTreeAttributes(properties);
				attrs.SetText(keyToUse);
				node = new TestDataTreeNode(parent, attrs, null, false);
			} 
			catch (Exception) 
			{
				node = new TestDataTreeNode(parent, keyToUse, null, false);
			}
			return node;
		}
		/// <summary>
		/// Chooses method call, property set or property get from methodType, compared
		/// case-insensitively, and invokes the member by name on theTestObject. Any other
		/// methodType returns null without calling anything. Any failure during the call is
		/// rethrown as UnableToPerformActionException, whose text combines the member name and the
		/// inner exception's text.
		/// </summary>
		protected object Submit(string method, string methodType, object[] pArgs)
		{
			try
			{
				if (methodType.ToLower().CompareTo("method") == 0)
				{
					return theTestObject.GetType().InvokeMember(method, BindingFlags.InvokeMethod, null, theTestObject, pArgs);
				}
				else if (methodType.ToLower().CompareTo("setproperty") == 0)
				{
					return theTestObject.GetType().InvokeMember(method, BindingFlags.SetProperty, null, theTestObject, pArgs); 
				}
				else if (methodType.ToLower().CompareTo("getproperty") == 0)
				{
					return theTestObject.GetType().InvokeMember(method, BindingFlags.GetProperty, null, theTestObject, pArgs); 
				}
			}
			catch (Exception e)
			{
				throw new UnableToPerformActionException("method =" + method + e.ToString() );
			}
			return null;
		}
		/// <summary>
		/// Each operation below comes in two forms: the ...ByKey form passes the key straight
		/// through, while the Subitem form first resolves a text path with GetKeyFromSubitemPath,
		/// so an unmatched path throws before the control is touched.
		/// </summary>
		public virtual void SetSelectedNodeByKey(string nodeKey)
		{
			Object[] pArgs = new Object[]{nodeKey};
			Submit(PROPERTY_SELECTEDNODE, "SetProperty", pArgs);
		}


		public virtual void SetSelectedNode(Subitem nodePath)
		{
			string nodeKey = GetKeyFromSubitemPath( nodePath as List);
			Object[] pArgs = new Object[]{nodeKey};
			Submit(PROPERTY_SELECTEDNODE, "SetProperty", pArgs);
		}


		public virtual void SetTopNodeByKey(string nodeKey)
		{
			Object[] pArgs = new Object[]{nodeKey};
			Submit(PROPERTY_TOPNODE, "SetProperty", pArgs);
		}




		public virtual void SetTopNode(Subitem nodePath)
		{
			string nodeKey = GetKeyFromSubitemPath( nodePath as List);
			Object[] pArgs = new Object[]{nodeKey};
			Submit(PROPERTY_TOPNODE, "SetProperty", pArgs);
		}


		public virtual void SetHierarchyHeaderWidth(int width)
		{
			Object[] pArgs = new Object[]{width};
			Submit(PROPERTY_HIERARCHYHEADERWIDTH, "SetProperty", pArgs);
		}

		/// <summary>
		/// Forwards to the control method spelled "ChangeCheckbox", the same spelling
		/// IsNodeOperation lists.
		/// </summary>
		public virtual void ChangeCheckBoxByKey(string nodeKey, string itemName, bool check)
		{
			Object[] pArgs = new Object[]{nodeKey, itemName, check};
			Submit("ChangeCheckbox", "Method", pArgs);
		}

		public virtual void ChangeCheckBox(Subitem nodePath, string itemName, bool check)
		{
			string nodeKey = GetKeyFromSubitemPath( nodePath as List);
			Object[] pArgs = new Object[]{nodeKey, itemName, check};
			Submit("ChangeCheckbox", "Method", pArgs);
		}

		public virtual void ClickLinkByKey(string nodeKey, string itemName)
		{
			Object[] pArgs = new Object[]{nodeKey, itemName};
			Submit("ClickLink", "Method", pArgs);
		}

		public virtual void ClickLink(Subitem nodePath, string itemName)
		{
			string nodeKey = GetKeyFromSubitemPath( nodePath as List);
			Object[] pArgs = new Object[]{nodeKey, itemName};
			Submit("ClickLink", "Method", pArgs);
		}

		public virtual void CollapseNodeByKey(string nodeKey)
		{
			Object[] pArgs = new Object[]{nodeKey};
			Submit("CollapseNode", "Method", pArgs);
		}


		public virtual void CollapseNode(Subitem nodePath)
		{
			string nodeKey = GetKeyFromSubitemPath( nodePath as List);
			Object[] pArgs = new Object[]{nodeKey};
			Submit("CollapseNode", "Method", pArgs);
		}


		public virtual void DefaultContextMenu()
		{
			Object[] pArgs = null;
			Submit("DefaultContextMenu", "Method", pArgs);
		}

		public virtual void DoubleClickItemByKey(string nodeKey, string itemName)
		{
			Object[] pArgs = new Object[]{nodeKey, itemName};
			Submit("DoubleClickItem", "Method", pArgs);
		}


		public virtual void DoubleClickItem(Subitem nodePath, string itemName)
		{
			string nodeKey = GetKeyFromSubitemPath( nodePath as List);
			Object[] pArgs = new Object[]{nodeKey, itemName};
			Submit("DoubleClickItem", "Method", pArgs);
		}


		public virtual void DoubleClickNodeByKey(string nodeKey)
		{
			Object[] pArgs = new Object[]{nodeKey};
			Submit("DoubleClickNode", "Method", pArgs);
		}


		/// <summary>
		/// Unlike the other path overloads this uses a direct cast, so a subitem that is not a List
		/// raises InvalidCastException here.
		/// </summary>
		public virtual void DoubleClickNode(Subitem nodePath)
		{
			Object[] pArgs = new Object[]{GetKeyFromSubitemPath((List)nodePath)};
			Submit("DoubleClickNode", "Method", pArgs);
		}


		public virtual void EnsureVisibleHorizontalItemByKey(string nodeKey, string itemName)
		{
			Object[] pArgs = new Object[]{nodeKey, itemName};
			Submit("EnsureVisibleHorizontalItem", "Method", pArgs);
		}


		public virtual void EnsureVisibleHorizontalItem(Subitem nodePath, string itemName)
		{
			string nodeKey = GetKeyFromSubitemPath( nodePath as List);
			Object[] pArgs = new Object[]{nodeKey, itemName};
			Submit("EnsureVisibleHorizontalItem", "Method", pArgs);
		}


		public virtual void ExpandNodeByKey(string nodeKey)
		{
			Object[] pArgs = new Object[]{nodeKey};
			Submit("ExpandNode", "Method", pArgs);
		}



		public virtual void ExpandNode(Subitem nodePath)
		{
			string nodeKey = GetKeyFromSubitemPath( nodePath as List);
			Object[] pArgs = new Object[]{nodeKey};
			Submit("ExpandNode", "Method", pArgs);
		}


		public virtual object FindNodeKeyByPath(string path)
		{
			Object[] pArgs = new Object[]{path};
			return Submit("FindNodeKeyByPath", "Method", pArgs);
		}

		/// <summary>
		/// Resolves the path locally and returns that key; the control's own FindNodeKeyByPath is
		/// not called in this overload.
		/// </summary>
		public virtual object FindNodeKeyByPath(Subitem nodePath)
		{
			string nodeKey =  GetKeyFromSubitemPath(nodePath as List);
			return nodeKey;
		}

		/// <summary>
		/// The result is unboxed to int; GetNode reads -1 from this method as checked.
		/// </summary>
		public virtual int GetCheckBoxStateByKey(string nodekey, string itemName)
		{
			Object[] pArgs = new Object[]{nodekey, itemName};
			return (int)Submit("GetCheckBoxState", "Method", pArgs);
		}

		public virtual int GetCheckBoxState(Subitem nodePath, string itemName)
		{
			string nodeKey = GetKeyFromSubitemPath( nodePath as List);
			Object[] pArgs = new Object[]{nodeKey, itemName};
			return (int)Submit("GetCheckBoxState", "Method", pArgs);
		}

		/// <summary>
		/// Reads Count by reflection and copies the elements; any element that is not a string
		/// becomes a null entry.
		/// </summary>
		public virtual string[] GetColumnCol(string colName)
		{
			Object[] pArgs = new Object[]{colName};
			Object collection = Submit("GetColumnCol", "Method", pArgs);
			int n = (int)collection.GetType().InvokeMember("Count", BindingFlags.GetProperty, null, collection, null);
			GuiCollection sapCollection = collection as GuiCollection;
			String[] ret = new string[n];
			for (int i = 0; i < n; i++)
			{
				ret[i] = sapCollection.ElementAt(i) as String;
			}
			return ret;
		}

		/// <summary>
		/// Copies the header collection into a string array using the collection's Count;
		/// non-string elements become null.
		/// </summary>
		public virtual string[] GetColumnHeaders()
		{
			GuiCollection treenodeKeys = (GuiCollection)Submit("GetColumnHeaders", "Method", null);
			String[] retrundNodeKeys = new String[treenodeKeys.Count];
			for (int i = 0; i < treenodeKeys.Count; i++)
			{
				retrundNodeKeys[i] = treenodeKeys.ElementAt(i) as String;
			}
			return retrundNodeKeys;
		}

		public virtual string[] GetColumnNames()
		{
			Object collection = Submit("GetColumnNames", "Method", null);
			int n = (int)collection.GetType().InvokeMember("Count", BindingFlags.GetProperty, null, collection, null);
			String[] ret = new string[n];
			GuiCollection sapCollection = collection as GuiCollection;
			for (int i = 0; i < n; i++)
			{
				ret[i] = sapCollection.ElementAt(i) as String;
			}
			return ret;
		}

		public virtual string[] GetColumnTitles()
		{
			GuiCollection treenodeKeys = (GuiCollection)Submit("GetColumnTitles", "Method", null);
			String[] retrundNodeKeys = new String[treenodeKeys.Count];
			for (int i = 0; i < treenodeKeys.Count; i++)
			{
				retrundNodeKeys[i] = treenodeKeys.ElementAt(i) as String;
			}
			return retrundNodeKeys;


		}

		/// <summary>
		/// Unlike the other wrappers, any failure yields null instead of an exception, which lets
		/// GetColumnNameFromTitle keep scanning past columns whose title cannot be read.
		/// </summary>
		public virtual string GetColumnTitleFromName(string columnKey)
		{
			Object[] pArgs = new Object[]{columnKey};
			string columnTitle;
			try 
			{
				columnTitle = (string)Submit("GetColumnTitleFromName", "Method", pArgs);
			} 
			catch (Exception)
			{
				columnTitle = null;
			}
			return columnTitle;
		}

		public virtual string GetFocusedNodeKey()
		{
			return (string)Submit("GetFocusedNodeKey", "Method", null);
		}

		public virtual string GetNextNodeKeyByKey(string nodeKey)
		{
			Object[] pArgs = new Object[]{nodeKey};
			return (string)Submit("GetNextNodeKey", "Method", pArgs);
		}

		public virtual string GetNextNodeKey(Subitem nodePath)
		{
			string nodeKey = GetKeyFromSubitemPath( nodePath as List);
			Object[] pArgs = new Object[]{nodeKey};
			return (string)Submit("GetNextNodeKey", "Method", pArgs);
		}

		public virtual int GetNodeChildrenCount(string key)
		{
			Object[] pArgs = new Object[]{key};
			return (int)Submit("GetNodeChildrenCount", "Method", pArgs);
		}
		public virtual int GetNodeChildrenCountByPath(string Path)
		{
			Object[] pArgs = new Object[]{Path};
			return (int)Submit("GetNodeChildrenCountByPath", "Method", pArgs);
		}

		/// <summary>
		/// Resolves the path to a key, then calls the control's key-based GetNodeChildrenCount
		/// rather than GetNodeChildrenCountByPath.
		/// </summary>
		public virtual int GetNodeChildrenCountByPath(Subitem nodePath)
		{
			string nodeKey = GetKeyFromSubitemPath( nodePath as List);
			Object[] pArgs = new Object[]{nodeKey};
			return (int)Submit("GetNodeChildrenCount", "Method", pArgs);
		}

		/// <summary>
		/// Used by ConvertFromIndexStringToListPath to turn each path prefix into a key.
		/// </summary>
		public virtual string GetNodeKeyByPath(string path)
		{
			Object[] pArgs = new Object[]{path};
			return (string)Submit("GetNodeKeyByPath", "Method", pArgs);
		}

		public virtual string GetNodeKeyByPath(Subitem nodePath)
		{
			string nodeKey =  GetKeyFromSubitemPath(nodePath as List);
			return nodeKey;
		}

		public virtual string GetNodePathByKey(string key)
		{
			Object[] pArgs = new Object[]{key};
			return (string)Submit("GetNodePathByKey", "Method", pArgs);
		}

		public virtual string[] GetNodesCol()
		{
			Object collection = Submit("GetNodesCol", "Method", null);
			int n = (int)collection.GetType().InvokeMember("Count", BindingFlags.GetProperty, null, collection, null);
			String[] ret = new string[n];
			GuiCollection sapCollection = collection as GuiCollection;

			for (int i = 0; i < n; i++)
			{
				ret[i] = sapCollection.ElementAt(i) as String;
			}
			return ret;
		}

		public virtual string GetNodeTextByKey(string key)
		{
			Object[] pArgs = new Object[]{key};
			return (string)Submit("GetNodeTextByKey", "Method", pArgs);
		}

		/// <summary>
		/// GetProxyMethodInfo and GetDataDrivableCommand treat an empty result here as a sign that
		/// the path cannot be used, and switch to key-based methods.
		/// </summary>
		public virtual string GetNodeTextByPath(string path)
		{
			Object[] pArgs = new Object[]{path};
			return (string)Submit("GetNodeTextByPath", "Method", pArgs);
		}

		public virtual object GetSelectedNodes()
		{
			return Submit("GetSelectedNodes", "Method", null);
		}

		public virtual string[] GetSubNodesCol(string path)
		{
			Object[] pArgs = new Object[]{path};
			Object collection = Submit("GetSubNodesCol", "Method", pArgs);
			int n = (int)collection.GetType().InvokeMember("Count", BindingFlags.GetProperty, null, collection, null);
			String[] ret = new string[n];
			GuiCollection sapCollection = collection as GuiCollection;

			for (int i = 0; i < n; i++)
			{
				ret[i] = sapCollection.ElementAt(i) as String;
			}
			return ret;
		}

		/// <summary>
		/// The result is unboxed to int; GetDataDrivableCommand takes its property-based branch
		/// only when this is 0.
		/// </summary>
		public virtual int GetTreeType()
		{
			return (int)Submit("GetTreeType", "Method", null);
		}

		/// <summary>
		/// The result is unboxed to int; GetDataDrivableCommand reads the selected column only when
		/// this is 2 or higher.
		/// </summary>
		public virtual int GetSelectionMode()
		{
			return (int)Submit("GetSelectionMode", "Method", null);
		}

		public virtual string GetItemText(string key, string name)
		{
			Object[] pArgs = new Object[]{key, name};
			return (string)Submit("GetItemText", "Method", pArgs);
		}

		public virtual int GetItemType(string key, string name)
		{
			Object[] pArgs = new Object[]{key, name};
			return (int)Submit("GetItemType", "Method", pArgs);
		}

		public virtual bool IsFolder(Subitem nodePath)
		{
			string nodeKey = GetKeyFromSubitemPath( nodePath as List);
			Object[] pArgs = new Object[]{nodeKey};
			return (Boolean)Submit("IsFolder", "Method", pArgs);
		}

		public virtual bool IsFolderExpandable(Subitem nodePath)
		{
			string nodeKey = GetKeyFromSubitemPath( nodePath as List);
			Object[] pArgs = new Object[]{nodeKey};
			return (Boolean)Submit("IsFolderExpandable", "Method", pArgs);
		}

		public virtual bool IsFolderExpanded(Subitem nodePath)
		{
			string nodeKey = GetKeyFromSubitemPath( nodePath as List);
			Object[] pArgs = new Object[]{nodeKey};
			return (Boolean)Submit("IsFolderExpanded", "Method", pArgs);
		}

		public virtual void ItemContextMenuByKey(string nodeKey, string itemName)
		{
			Object[] pArgs = new Object[]{nodeKey, itemName};
			Submit("ItemContextMenu", "Method", pArgs);
		}

		public virtual void ItemContextMenu(Subitem nodePath, string itemName)
		{
			string nodeKey =  GetKeyFromSubitemPath( nodePath as List);
			Object[] pArgs = new Object[]{nodeKey, itemName};
			Submit("ItemContextMenu", "Method", pArgs);
		}

		public virtual void NodeContextMenuByKey(string nodeKey)
		{
			Object[] pArgs = new Object[]{nodeKey};
			Submit("NodeContextMenu", "Method", pArgs);
		}

		public virtual void NodeContextMenu(Subitem nodePath)
		{
			string nodeKey =  GetKeyFromSubitemPath( nodePath as List);
			Object[] pArgs = new Object[]{nodeKey};
			Submit("NodeContextMenu", "Method", pArgs);
		}

		public virtual void PressButtonByKey(string nodeKey, string itemName)
		{
			Object[] pArgs = new Object[]{nodeKey, itemName};
			Submit("PressButton", "Method", pArgs);
		}

		public virtual void PressButton(Subitem nodePath, string itemName)
		{
			string nodeKey =  GetKeyFromSubitemPath( nodePath as List);
			Object[] pArgs = new Object[]{nodeKey, itemName};
			Submit("PressButton", "Method", pArgs);
		}

		public virtual void PressHeader(string headerName)
		{
			Object[] pArgs = new Object[]{headerName};
			Submit("PressHeader", "Method", pArgs);
		}

		public virtual void PressKey(string key)
		{
			Object[] pArgs = new Object[]{key};
			Submit("PressKey", "Method", pArgs);
		}

		public virtual void SelectColumn(string columnName)
		{
			Object[] pArgs = new Object[]{columnName};
			Submit("SelectColumn", "Method", pArgs);
		}

		public virtual string SelectedItemColumn()
		{
			return (string)Submit("SelectedItemColumn", "Method", null);
		}

		/// <summary>
		/// Fallback source for the selected node in GetTestData, and the first source for non-zero
		/// tree types in GetDataDrivableCommand.
		/// </summary>
		public virtual string SelectedItemNode()
		{
			return (string)Submit("SelectedItemNode", "Method", null);
		}

		public virtual void SelectItemByKey(string nodeKey, string itemName)
		{
			Object[] pArgs = new Object[]{nodeKey, itemName};
			Submit("SelectItem", "Method", pArgs);
		}


		public virtual void SelectItem(Subitem nodePath, string itemName)
		{
			string nodeKey =  GetKeyFromSubitemPath( nodePath as List);
			Object[] pArgs = new Object[]{nodeKey, itemName};
			Submit("SelectItem", "Method", pArgs);
		}

		public virtual void SelectNodeByKey(string nodeKey)
		{
			Object[] pArgs = new Object[]{nodeKey};
			Submit("SelectNode", "Method", pArgs);
		}

		public virtual void SelectNode(Subitem nodePath)
		{
			string nodeKey =  GetKeyFromSubitemPath( nodePath as List);
			Object[] pArgs = new Object[]{nodeKey};
			Submit("SelectNode", "Method", pArgs);
		}

		/// <summary>
		/// Passes the state as an int, unlike ChangeCheckBox, which passes a bool.
		/// </summary>
		public virtual void SetCheckBoxStateByKey(string nodeKey, string itemName, int state)
		{
			Object[] pArgs = new Object[]{nodeKey, itemName, state};
			Submit("SetCheckBoxState", "Method", pArgs);
		}

		public virtual void SetCheckBoxState(Subitem nodePath, string itemName, int state)
		{
			string nodeKey =  GetKeyFromSubitemPath( nodePath as List);
			Object[] pArgs = new Object[]{nodeKey, itemName, state};
			Submit("SetCheckBoxState", "Method", pArgs);
		}

		public virtual void SetColumnWidth(string columnName, int width)
		{
			Object[] pArgs = new Object[]{columnName, width};
			Submit("SetColumnWidth", "Method", pArgs);
		}

		public virtual void UnselectAll()
		{
			Submit("UnselectAll", "Method", null);
		}



		public virtual void UnselectColumn(string columnName)
		{
			Object[] pArgs = new Object[]{columnName};
			Submit("UnselectColumn", "Method", pArgs);
		}

		public virtual void UnselectNodeByKey(string nodeKey)
		{
			Object[] pArgs = new Object[]{nodeKey};
			Submit("UnselectNode", "Method", pArgs);
		}

		public virtual void UnselectNode(Subitem nodePath)
		{
			string nodeKey =  GetKeyFromSubitemPath( nodePath as List);
			Object[] pArgs = new Object[]{nodeKey};
			Submit("UnselectNode", "Method", pArgs);
		}


		/// <summary>
		/// Maps a title back to a column name by asking for every column's title in order; the
		/// first match wins, and null is returned when none matches. For example, names {"C1","C2"}
		/// with titles {"Name","Date"} map "Date" to "C2". Each column costs one call to the
		/// control.
		/// </summary>
		public string GetColumnNameFromTitle(string columnTitle)
		{
			String [] title = this.GetColumnNames();
			for(int i=0; i<title.Length; i++)
			{
				if(columnTitle.Equals(this.GetColumnTitleFromName(title[i])))
				{
					return title[i];
				}
			}
			return null;
		}

    #endregion IProxy Overrides
	}
}
