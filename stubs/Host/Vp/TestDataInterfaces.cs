// Stand-in for the host test tool: the kinds of verification data (test data) that a proxy gives.
namespace MelleVan.Ft.Vp
{
	/// <summary>Verification data of a control.</summary>
	public partial interface ITestData
	{
		void SetData(object data);
		object GetData();
	}

	/// <summary>Verification data laid out in rows and columns.</summary>
	public partial interface ITestDataTable : ITestData
	{
		object GetCell(int row, int column);
	}

	/// <summary>Verification data laid out as a tree.</summary>
	public partial interface ITestDataTree : ITestData
	{
		ITestDataTreeNodes GetTreeNodes();
	}

	/// <summary>The root nodes of a tree of verification data.</summary>
	public partial interface ITestDataTreeNodes
	{
		ITestDataTreeNode[] GetRootNodes();
	}

	/// <summary>A node of a tree of verification data: its value (a text, attributes ...) and its children.</summary>
	public partial interface ITestDataTreeNode
	{
		object GetNode();
		void SetParent(ITestDataTreeNode parent);
		ITestDataTreeNode[] GetChildren();
		void SetChildren(ITestDataTreeNode[] children);
		int GetChildCount();
		ITestDataTreeNode GetChild(int index);
		void SetMasked(bool masked);
	}

	/// <summary>The value of a tree node that carries properties besides its text.</summary>
	public partial interface ITestDataTreeAttributes
	{
		void SetText(string text);
	}
}
