// Stand-in for SAP GUI's scripting object model: the tree control (SubType "Tree"), reached late-bound
// by name. Nodes have keys and texts; a node path is the 1-based positions from the roots down,
// separated by '\' (e.g. "2\1"). Column trees have named columns with an item per node and column.
// Each call that changes the tree is reported as {M, name, key, args...} (properties: {SP, name, v}).
using System;
using System.Collections.Generic;

namespace Interop.SAPScripting
{
	public class GuiTreeClass : GuiShellBase
	{
		/// <summary>Item types (GetItemType).</summary>
		public const int ItemHierarchy = 0, ItemImage = 1, ItemText = 2, ItemCheckBox = 3, ItemButton = 4, ItemLink = 5;

		public class Node
		{
			internal readonly List<Node> children = new List<Node>();
			internal readonly Dictionary<string, Item> items = new Dictionary<string, Item>();

			internal Node(Node parent, string key, string text, bool folder)
			{
				Parent = parent;
				Key = key;
				Text = text ?? "";
				Folder = folder;
			}

			public Node Parent { get; private set; }
			public string Key { get; private set; }
			public string Text { get; set; }
			public bool Folder { get; set; }
			public bool Expanded { get; internal set; }

			/// <summary>Builds the model: the item of this node in a column.</summary>
			public Node SetItem(string column, string text, int type = ItemText, bool isChecked = false)
			{
				items[column] = new Item { Text = text ?? "", Type = type, Checked = isChecked };
				return this;
			}
		}

		public class Item
		{
			public string Text;
			public int Type;
			public bool Checked;
		}

		private readonly List<Node> roots = new List<Node>();
		private readonly Dictionary<string, Node> nodes = new Dictionary<string, Node>();
		private readonly List<string[]> columns = new List<string[]>();
		private readonly Dictionary<string, int> columnWidths = new Dictionary<string, int>();
		private readonly List<string> columnOrder = new List<string>();
		private readonly List<Node> selectedNodes = new List<Node>();
		private readonly List<string> selectedColumns = new List<string>();
		private Node focused;
		private Node top;
		private string selectedItemNode = "";
		private string selectedItemColumn = "";
		private int hierarchyHeaderWidth = 20;

		/// <param name="treeType">0 simple tree, 1 list tree, 2 column tree.</param>
		/// <param name="selectionMode">0 single node, 1 multiple nodes, 2 single item, 3 multiple items.</param>
		public GuiTreeClass(int treeType = 0, int selectionMode = 0)
		{
			TreeType = treeType;
			SelectionMode = selectionMode;
		}

		public override string SubType { get { return "Tree"; } }
		public int TreeType { get; private set; }
		public int SelectionMode { get; private set; }

		/// <summary>Builds the model: a column (name is its key, title its header).</summary>
		public void AddColumn(string name, string title)
		{
			columns.Add(new string[] { name, title });
			columnOrder.Add(name);
			columnWidths[name] = 10;
		}

		/// <summary>Builds the model: a node under parentKey (a root when null).</summary>
		public Node AddNode(string parentKey, string key, string text, bool folder = false)
		{
			if (nodes.ContainsKey(key))
				throw new ArgumentException("The tree already has a node " + key + ".", "key");
			Node parent = parentKey == null ? null : NodeByKey(parentKey);
			Node node = new Node(parent, key, text, folder);
			if (parent == null)
				roots.Add(node);
			else
			{
				parent.children.Add(node);
				parent.Folder = true;
			}
			nodes[key] = node;
			return node;
		}

		private Node NodeByKey(string key)
		{
			Node node;
			if (key == null || !nodes.TryGetValue(key, out node))
				throw Refuse(GuiErrorIds.NotFound, "The tree " + Id + " has no node " + key + ".");
			return node;
		}

		private Node NodeByPath(string path, bool raise)
		{
			List<Node> level = roots;
			Node node = null;
			foreach (string part in (path ?? "").Split('\\'))
			{
				int position;
				if (!int.TryParse(part, out position) || position < 1 || position > level.Count)
				{
					if (raise)
						throw Refuse(GuiErrorIds.NotFound, "The tree " + Id + " has no node at " + path + ".");
					return null;
				}
				node = level[position - 1];
				level = node.children;
			}
			return node;
		}

		private string PathOf(Node node)
		{
			string path = "";
			for (Node n = node; n != null; n = n.Parent)
			{
				List<Node> level = n.Parent == null ? roots : n.Parent.children;
				path = (level.IndexOf(n) + 1) + (path.Length > 0 ? "\\" + path : "");
			}
			return path;
		}

		private string CheckColumn(string name)
		{
			if (!columns.Exists(c => c[0] == name))
				throw Refuse(GuiErrorIds.NotFound, "The tree " + Id + " has no column " + name + ".");
			return name;
		}

		private Item ItemOf(string key, string column)
		{
			Node node = NodeByKey(key);
			Item item;
			if (!node.items.TryGetValue(CheckColumn(column), out item))
				node.items[column] = item = new Item { Text = "", Type = ItemText };
			return item;
		}

		private static GuiCollectionClass Keys(IEnumerable<Node> list)
		{
			GuiCollectionClass keys = new GuiCollectionClass();
			foreach (Node n in list)
				keys.Add(n.Key);
			return keys;
		}

		private IEnumerable<Node> AllNodes(List<Node> level)
		{
			foreach (Node n in level)
			{
				yield return n;
				foreach (Node d in AllNodes(n.children))
					yield return d;
			}
		}

		// Properties

		/// <summary>The (first) selected node's key, "" when none.</summary>
		public string SelectedNode
		{
			get { return selectedNodes.Count > 0 ? selectedNodes[0].Key : ""; }
			set
			{
				Node node = NodeByKey(value);
				selectedNodes.Clear();
				selectedNodes.Add(node);
				focused = node;
				Changed("SP", "selectedNode", value);
			}
		}

		public string TopNode
		{
			get { return top != null ? top.Key : roots.Count > 0 ? roots[0].Key : ""; }
			set
			{
				top = NodeByKey(value);
				Changed("SP", "topNode", value);
			}
		}

		public int HierarchyHeaderWidth
		{
			get { return hierarchyHeaderWidth; }
			set
			{
				hierarchyHeaderWidth = value;
				Changed("SP", "hierarchyHeaderWidth", value);
			}
		}

		/// <summary>The column names in display order.</summary>
		public GuiCollection ColumnOrder
		{
			get { return new GuiCollectionClass(columnOrder); }
			set
			{
				List<string> order = new List<string>();
				foreach (object name in value)
					order.Add(CheckColumn(Convert.ToString(name)));
				if (order.Count != columns.Count || new HashSet<string>(order).Count != order.Count)
					throw Refuse(GuiErrorIds.InvalidValue, "The column order must name each column of " + Id + " once.");
				columnOrder.Clear();
				columnOrder.AddRange(order);
				Changed("SP", "columnOrder", value);
			}
		}

		// Queries

		public int GetTreeType() { return TreeType; }
		public int GetSelectionMode() { return SelectionMode; }
		public GuiCollection GetNodesCol() { return Keys(roots); }
		public GuiCollection GetSubNodesCol(string NodeKey) { return Keys(NodeByKey(NodeKey).children); }
		public GuiCollection GetSelectedNodes() { return Keys(selectedNodes); }
		public string GetNodeTextByKey(string NodeKey) { return NodeByKey(NodeKey).Text; }
		public string GetNodeTextByPath(string NodePath) { return NodeByPath(NodePath, true).Text; }
		public string GetNodeKeyByPath(string NodePath) { return NodeByPath(NodePath, true).Key; }
		public string GetNodePathByKey(string NodeKey) { return PathOf(NodeByKey(NodeKey)); }
		public int GetNodeChildrenCount(string NodeKey) { return NodeByKey(NodeKey).children.Count; }
		public int GetNodeChildrenCountByPath(string NodePath) { return NodeByPath(NodePath, true).children.Count; }
		public string GetFocusedNodeKey() { return focused != null ? focused.Key : ""; }
		public bool IsFolder(string NodeKey) { return NodeByKey(NodeKey).Folder; }
		public bool IsFolderExpanded(string NodeKey) { return NodeByKey(NodeKey).Expanded; }

		/// <summary>A folder that has nodes below it.</summary>
		public bool IsFolderExpandable(string NodeKey)
		{
			Node node = NodeByKey(NodeKey);
			return node.Folder && node.children.Count > 0;
		}

		/// <summary>The key of the next node on the same level, "" for the last one.</summary>
		public string GetNextNodeKey(string NodeKey)
		{
			Node node = NodeByKey(NodeKey);
			List<Node> level = node.Parent == null ? roots : node.Parent.children;
			int at = level.IndexOf(node);
			return at + 1 < level.Count ? level[at + 1].Key : "";
		}

		/// <summary>Finds a node by the texts of the nodes from the root down, separated by '\';
		/// "" when no node matches.</summary>
		public string FindNodeKeyByPath(string Path)
		{
			List<Node> level = roots;
			Node node = null;
			foreach (string text in (Path ?? "").Split('\\'))
			{
				node = level.Find(n => n.Text == text);
				if (node == null)
					return "";
				level = node.children;
			}
			return node == null ? "" : node.Key;
		}

		public GuiCollection GetColumnNames()
		{
			GuiCollectionClass names = new GuiCollectionClass();
			foreach (string[] c in columns)
				names.Add(c[0]);
			return names;
		}

		public GuiCollection GetColumnTitles()
		{
			GuiCollectionClass titles = new GuiCollectionClass();
			foreach (string[] c in columns)
				titles.Add(c[1]);
			return titles;
		}

		/// <summary>The column titles in display order.</summary>
		public GuiCollection GetColumnHeaders()
		{
			GuiCollectionClass headers = new GuiCollectionClass();
			foreach (string name in columnOrder)
				headers.Add(GetColumnTitleFromName(name));
			return headers;
		}

		public string GetColumnTitleFromName(string ColumnName)
		{
			string[] column = columns.Find(c => c[0] == ColumnName);
			if (column == null)
				throw Refuse(GuiErrorIds.NotFound, "The tree " + Id + " has no column " + ColumnName + ".");
			return column[1];
		}

		/// <summary>The texts of a column's items, for every node from the top down.</summary>
		public GuiCollection GetColumnCol(string ColumnName)
		{
			string name = CheckColumn(ColumnName);
			GuiCollectionClass texts = new GuiCollectionClass();
			foreach (Node n in AllNodes(roots))
			{
				Item item;
				texts.Add(n.items.TryGetValue(name, out item) ? item.Text : "");
			}
			return texts;
		}

		public string GetItemText(string NodeKey, string ItemName) { return ItemOf(NodeKey, ItemName).Text; }
		public int GetItemType(string NodeKey, string ItemName) { return ItemOf(NodeKey, ItemName).Type; }

		/// <summary>-1 when the check box is ticked, 0 when not.</summary>
		public int GetCheckBoxState(string NodeKey, string ItemName)
		{
			return ItemOf(NodeKey, ItemName).Checked ? -1 : 0;
		}

		public string SelectedItemNode() { return selectedItemNode; }
		public string SelectedItemColumn() { return selectedItemColumn; }

		// Actions

		public void ExpandNode(string NodeKey)
		{
			Node node = NodeByKey(NodeKey);
			if (!node.Folder)
				throw Refuse(GuiErrorIds.InvalidValue, "The node " + NodeKey + " of " + Id + " is no folder.");
			node.Expanded = true;
			RoundTrip();
			Changed("M", "expandNode", NodeKey);
		}

		public void CollapseNode(string NodeKey)
		{
			Node node = NodeByKey(NodeKey);
			if (!node.Folder)
				throw Refuse(GuiErrorIds.InvalidValue, "The node " + NodeKey + " of " + Id + " is no folder.");
			node.Expanded = false;
			Changed("M", "collapseNode", NodeKey);
		}

		/// <summary>Adds the node to the selection (replaces it in the single selection modes).</summary>
		public void SelectNode(string NodeKey)
		{
			Node node = NodeByKey(NodeKey);
			if (SelectionMode != 1)
				selectedNodes.Clear();
			if (!selectedNodes.Contains(node))
				selectedNodes.Add(node);
			focused = node;
			Changed("M", "selectNode", NodeKey);
		}

		public void UnselectNode(string NodeKey)
		{
			selectedNodes.Remove(NodeByKey(NodeKey));
			Changed("M", "unselectNode", NodeKey);
		}

		public void UnselectAll()
		{
			selectedNodes.Clear();
			selectedColumns.Clear();
			selectedItemNode = selectedItemColumn = "";
			Changed("M", "unselectAll");
		}

		public void SelectItem(string NodeKey, string ItemName)
		{
			ItemOf(NodeKey, ItemName);
			selectedItemNode = NodeKey;
			selectedItemColumn = ItemName;
			focused = nodes[NodeKey];
			Changed("M", "selectItem", NodeKey, ItemName);
		}

		public void SelectColumn(string ColumnName)
		{
			string name = CheckColumn(ColumnName);
			if (!selectedColumns.Contains(name))
				selectedColumns.Add(name);
			Changed("M", "selectColumn", ColumnName);
		}

		public void UnselectColumn(string ColumnName)
		{
			selectedColumns.Remove(CheckColumn(ColumnName));
			Changed("M", "unselectColumn", ColumnName);
		}

		/// <summary>The names of the selected columns.</summary>
		public GuiCollection SelectedColumns { get { return new GuiCollectionClass(selectedColumns); } }

		/// <summary>Double-clicking a node focuses and selects it, and opens or closes a folder.</summary>
		public void DoubleClickNode(string NodeKey)
		{
			Node node = NodeByKey(NodeKey);
			focused = node;
			if (SelectionMode == 0 || SelectionMode == 1)
			{
				selectedNodes.Clear();
				selectedNodes.Add(node);
			}
			if (node.Folder)
				node.Expanded = !node.Expanded;
			RoundTrip();
			Changed("M", "doubleClickNode", NodeKey);
		}

		public void DoubleClickItem(string NodeKey, string ItemName)
		{
			ItemOf(NodeKey, ItemName);
			focused = nodes[NodeKey];
			RoundTrip();
			Changed("M", "doubleClickItem", NodeKey, ItemName);
		}

		public void ClickLink(string NodeKey, string ItemName)
		{
			if (ItemOf(NodeKey, ItemName).Type != ItemLink)
				throw Refuse(GuiErrorIds.InvalidValue, "The item " + NodeKey + "/" + ItemName + " of " + Id + " is no link.");
			focused = nodes[NodeKey];
			RoundTrip();
			Changed("M", "clickLink", NodeKey, ItemName);
		}

		public void PressButton(string NodeKey, string ItemName)
		{
			if (ItemOf(NodeKey, ItemName).Type != ItemButton)
				throw Refuse(GuiErrorIds.InvalidValue, "The item " + NodeKey + "/" + ItemName + " of " + Id + " is no button.");
			RoundTrip();
			Changed("M", "pressButton", NodeKey, ItemName);
		}

		public void ChangeCheckbox(string NodeKey, string ItemName, bool Checked)
		{
			CheckBoxItem(NodeKey, ItemName).Checked = Checked;
			Changed("M", "changeCheckbox", NodeKey, ItemName, Checked);
		}

		/// <summary>A state other than 0 ticks the check box.</summary>
		public void SetCheckBoxState(string NodeKey, string ItemName, int State)
		{
			CheckBoxItem(NodeKey, ItemName).Checked = State != 0;
			Changed("M", "setCheckBoxState", NodeKey, ItemName, State);
		}

		private Item CheckBoxItem(string key, string column)
		{
			Item item = ItemOf(key, column);
			if (item.Type != ItemCheckBox)
				throw Refuse(GuiErrorIds.InvalidValue, "The item " + key + "/" + column + " of " + Id + " is no check box.");
			return item;
		}

		public void NodeContextMenu(string NodeKey)
		{
			focused = NodeByKey(NodeKey);
			OpenMenu(null);
			Changed("M", "nodeContextMenu", NodeKey);
		}

		public void ItemContextMenu(string NodeKey, string ItemName)
		{
			ItemOf(NodeKey, ItemName);
			focused = nodes[NodeKey];
			OpenMenu(null);
			Changed("M", "itemContextMenu", NodeKey, ItemName);
		}

		public void DefaultContextMenu()
		{
			OpenMenu(null);
			Changed("M", "defaultContextMenu");
		}

		public void PressHeader(string HeaderName)
		{
			CheckColumn(HeaderName);
			RoundTrip();
			Changed("M", "pressHeader", HeaderName);
		}

		/// <summary>A key pressed on the focused node (e.g. "F4", "Delete").</summary>
		public void PressKey(string Key)
		{
			RoundTrip();
			Changed("M", "pressKey", Key);
		}

		public void EnsureVisibleHorizontalItem(string NodeKey, string ItemName)
		{
			ItemOf(NodeKey, ItemName);
			Changed("M", "ensureVisibleHorizontalItem", NodeKey, ItemName);
		}

		public void SetColumnWidth(string ColumnName, int Width)
		{
			string name = CheckColumn(ColumnName);
			if (Width <= 0)
				throw Refuse(GuiErrorIds.InvalidValue, "A column width must be positive.");
			columnWidths[name] = Width;
			Changed("M", "setColumnWidth", ColumnName, Width);
		}
	}
}
