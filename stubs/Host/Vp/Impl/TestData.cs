// Stand-in for the host test tool: verification data (test data) that proxies build. Each holds its
// data for real, so that a caller can read back what a proxy gave.
using System;
using System.Collections;
using System.Collections.Generic;

namespace MelleVan.Ft.Vp.Impl
{
	/// <summary>Verification data of any value, with named properties.</summary>
	public partial class TestData : ITestData
	{
		private object data;
		private readonly Hashtable properties = new Hashtable();
		private readonly Hashtable maskedProperties = new Hashtable();

		public TestData()
		{
		}

		public TestData(object data)
		{
			this.data = data;
		}

		public virtual void SetData(object data)
		{
			this.data = data;
		}

		public virtual object GetData()
		{
			return data;
		}

		public void SetProperty(string name, object value, bool masked)
		{
			properties[name] = value;
			maskedProperties[name] = masked;
		}

		public object GetProperty(string name)
		{
			return properties[name];
		}

		public override string ToString()
		{
			return Convert.ToString(GetData());
		}
	}

	/// <summary>A text.</summary>
	public partial class TestDataText : TestData
	{
		public TestDataText(string text) : base(text)
		{
		}

		public string GetText()
		{
			return (string)GetData();
		}
	}

	/// <summary>The elements of a list, in order.</summary>
	public partial class TestDataElementList
	{
		private readonly object[] elements;

		public TestDataElementList(object[] elements)
		{
			this.elements = elements ?? new object[0];
		}

		public object[] GetElements()
		{
			return elements;
		}

	}

	/// <summary>A list of elements.</summary>
	public partial class TestDataList : TestData
	{
		public TestDataList(TestDataElementList elements) : base(elements)
		{
		}

		public TestDataElementList GetElements()
		{
			return (TestDataElementList)GetData();
		}

		public override string ToString()
		{
			return "[" + string.Join(", ", Array.ConvertAll(GetElements().GetElements(), e => Convert.ToString(e))) + "]";
		}
	}

	/// <summary>A region of a table that a comparison takes in: all cells, or one row.</summary>
	public partial class TestDataTableRegion
	{
		private readonly MelleVan.Ft.Script.Row row;

		private TestDataTableRegion(MelleVan.Ft.Script.Row row)
		{
			this.row = row;
		}

		public static TestDataTableRegion AllCells()
		{
			return new TestDataTableRegion(null);
		}

		public static TestDataTableRegion Row(MelleVan.Ft.Script.Row row)
		{
			return new TestDataTableRegion(row);
		}
	}

	/// <summary>A table: rows of cells, column headers, key columns and comparison regions.</summary>
	public partial class TestDataTable : TestData, ITestDataTable
	{
		private readonly string title;
		private readonly string type;
		private readonly string description;
		private readonly List<object[]> rows = new List<object[]>();
		private readonly Dictionary<int, object> columnHeaders = new Dictionary<int, object>();
		private readonly List<TestDataTableRegion> regions = new List<TestDataTableRegion>();
		private int[] keyColumns = new int[0];
		private bool compareBothByLeftRegions;

		public TestDataTable() : this(null, null, null)
		{
		}

		public TestDataTable(string title, string type, string description)
		{
			this.title = title;
			this.type = type;
			this.description = description;
		}

		public override object GetData()
		{
			return rows.ToArray();
		}

		public override void SetData(object data)
		{
			rows.Clear();
			foreach (object[] row in (IEnumerable)data)
				rows.Add(row);
		}

		/// <summary>Adds a row.</summary>
		public void Add(object[] row)
		{
			rows.Add((object[])row.Clone());
		}

		public int GetRowCount()
		{
			return rows.Count;
		}

		/// <summary>The number of columns: the widest row, or the highest column with a header.</summary>
		public int GetColumnCount()
		{
			int count = 0;
			foreach (object[] row in rows)
				count = Math.Max(count, row.Length);
			foreach (int column in columnHeaders.Keys)
				count = Math.Max(count, column + 1);
			return count;
		}

		public object GetCell(int row, int column)
		{
			object[] cells = rows[row];
			return column < cells.Length ? cells[column] : null;
		}

		public void SetColumnHeader(int column, object header)
		{
			columnHeaders[column] = header;
		}

		public object GetColumnHeader(int column)
		{
			object header;
			return columnHeaders.TryGetValue(column, out header) ? header : null;
		}

		public void SetKeyColumns(int[] columns)
		{
			keyColumns = columns ?? new int[0];
		}

		public int[] GetKeyColumns()
		{
			return keyColumns;
		}

		public void AddComparisonRegion(TestDataTableRegion region)
		{
			regions.Add(region);
		}

		public TestDataTableRegion[] GetComparisonRegions()
		{
			return regions.ToArray();
		}

		public void SetCompareBothByLeftRegions(bool value)
		{
			compareBothByLeftRegions = value;
		}
	}

	/// <summary>Property values, each with a flag that says whether a comparison leaves it out (masked).</summary>
	public partial class MaskedPropertySet
	{
		private readonly Hashtable values = new Hashtable();
		private readonly Hashtable masked = new Hashtable();

		public MaskedPropertySet()
		{
		}

		/// <summary>The properties of <paramref name="properties"/> (name to value), all masked or not.</summary>
		public MaskedPropertySet(Hashtable properties, bool masked)
		{
			if (properties != null)
				foreach (DictionaryEntry entry in properties)
					AddProperty(Convert.ToString(entry.Key), entry.Value, masked);
		}

		public void AddProperty(string name, object value, bool masked)
		{
			values[name] = value;
			this.masked[name] = masked;
		}

		public object GetProperty(string name)
		{
			return values[name];
		}

		public ICollection GetPropertyNames()
		{
			return values.Keys;
		}

		public int Count
		{
			get { return values.Count; }
		}
	}

	/// <summary>The value of a tree node: a text and, optionally, properties.</summary>
	public partial class TestDataTreeAttributes : ITestDataTreeAttributes
	{
		private string text;
		private readonly MaskedPropertySet properties;

		public TestDataTreeAttributes(string text)
		{
			this.text = text;
		}

		public TestDataTreeAttributes(MaskedPropertySet properties)
		{
			this.properties = properties;
		}

		public string GetText() { return text; }
		public void SetText(string text) { this.text = text; }
		public MaskedPropertySet GetProperties() { return properties; }

		public override string ToString()
		{
			return text;
		}
	}

	/// <summary>A node of a tree of verification data.</summary>
	public partial class TestDataTreeNode : ITestDataTreeNode
	{
		private object node;
		private ITestDataTreeNode parent;
		private ITestDataTreeNode[] children;
		private bool masked;

		/// <summary>A node that holds <paramref name="node"/> (a text, a menu item, attributes ...).</summary>
		public TestDataTreeNode(object node)
		{
			this.node = node;
		}

		/// <summary>A node under <paramref name="parent"/>; its value is set later.</summary>
		public TestDataTreeNode(ITestDataTreeNode parent)
		{
			this.parent = parent;
		}

		public TestDataTreeNode(ITestDataTreeNode parent, object node, ITestDataTreeNode[] children, bool masked)
		{
			this.parent = parent;
			this.node = node;
			this.children = children;
			this.masked = masked;
		}

		public object GetNode() { return node; }
		public void SetNode(object node) { this.node = node; }
		public void SetParent(ITestDataTreeNode parent) { this.parent = parent; }
		public void SetMasked(bool masked) { this.masked = masked; }

		/// <summary>The children, as the array that was set (null when none were set).</summary>
		public ITestDataTreeNode[] GetChildren()
		{
			return children;
		}

		public void SetChildren(ITestDataTreeNode[] children)
		{
			this.children = children;
		}

		public int GetChildCount()
		{
			return children == null ? 0 : children.Length;
		}

		public ITestDataTreeNode GetChild(int index)
		{
			return children[index];
		}

		public override string ToString()
		{
			return Convert.ToString(node);
		}
	}

	/// <summary>The root nodes of a tree.</summary>
	public partial class TestDataTreeNodes : ITestDataTreeNodes
	{
		private readonly ITestDataTreeNode[] rootNodes;

		public TestDataTreeNodes() : this(new ITestDataTreeNode[0])
		{
		}

		public TestDataTreeNodes(ITestDataTreeNode rootNode) : this(new ITestDataTreeNode[] { rootNode })
		{
		}

		public TestDataTreeNodes(ITestDataTreeNode[] rootNodes)
		{
			this.rootNodes = rootNodes ?? new ITestDataTreeNode[0];
		}

		public ITestDataTreeNode[] GetRootNodes()
		{
			return rootNodes;
		}
	}

	/// <summary>A tree.</summary>
	public partial class TestDataTree : TestData, ITestDataTree
	{
		public TestDataTree(ITestDataTreeNodes nodes) : base(nodes)
		{
		}

		public ITestDataTreeNodes GetTreeNodes()
		{
			return (ITestDataTreeNodes)GetData();
		}
	}

	/// <summary>A menu item, as the value of a tree node: text, mnemonic, accelerator, radio and selected flags.</summary>
	public partial class TestDataMenu : TestData
	{
		private string mnemonic;
		private string accelerator;
		private bool radioMenuItem;
		private bool selected;

		public TestDataMenu(string text) : base(text)
		{
		}

		public string GetText() { return (string)GetData(); }
		public void SetMnemonic(string mnemonic) { this.mnemonic = mnemonic; }
		public string GetAccelerator() { return accelerator; }
		public void SetAccelerator(string accelerator) { this.accelerator = accelerator; }
		public bool IsRadioMenuItem() { return radioMenuItem; }
		public void SetRadioMenuItem(bool radioMenuItem) { this.radioMenuItem = radioMenuItem; }
		public bool IsSelected() { return selected; }
		public void SetSelected(bool selected) { this.selected = selected; }
	}
}
