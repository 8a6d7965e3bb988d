/*
 * Exposes the remote tree control's operations to test scripts as typed C# methods on a
 * GuiTestObject subclass. Every method forwards a remote method name, a type-code signature string
 * and its arguments to the inherited InvokeProxyWithGuiDelay, and at most casts or filters the
 * reply. The class holds no state of its own beyond what the base class holds. Most node
 * operations come in pairs: a ByKey form that names the node by its string key, and a form that
 * names it by a Subitem path. The two forms are sent as different remote methods.
 */
using System;
using MelleVan.Ft;
using MelleVan.Ft.Object;
using MelleVan.Ft.Object.Interfaces;
using MelleVan.Ft.Object.Interfaces.SAP;
using MelleVan.Ft.Object.Map;
using MelleVan.Ft.RemotePlayback;
using MelleVan.Ft.Script;
namespace MelleVan.Ft.Object.Interfaces.SAP
{

	public class SAPGuiCtrlTreeTestObject : GuiTestObject
	{
		/// <summary>
		/// Each constructor only passes its arguments to the matching GuiTestObject constructor.
		/// How the remote object is found (mapped object, anchor, flags or an existing reference)
		/// is left entirely to the base class.
		/// </summary>
		public SAPGuiCtrlTreeTestObject(SpyMappedTestObject mappedObject) : base(mappedObject) {}

		public SAPGuiCtrlTreeTestObject(SpyMappedTestObject mappedObject, TestObject anchor) : base(mappedObject, anchor) {}

		public SAPGuiCtrlTreeTestObject(SpyMappedTestObject mappedObject, TestObject anchor, long scriptCommandFlags) : base(mappedObject, anchor, scriptCommandFlags) {}

		public SAPGuiCtrlTreeTestObject(TestObjectReference obj) : base(obj) {}

		public SAPGuiCtrlTreeTestObject(TestObject obj) : base(obj) {}

		public override object  Invoke(string method)
		{
			return InvokeProxyWithGuiDelay("Invoke", "(L.String;)", method); 
		}

		public override object  Invoke(string method, string methodSignature, object[] args)
		{
			// args is sent as a single array argument ([L.Object;). The remote side therefore
			// receives three values: the target method name, its own signature and its arguments.
			return InvokeProxyWithGuiDelay("Invoke", "(L.String;L.String;[L.Object;)", method, methodSignature,args); 
		}

		public virtual void  DoubleClickNodeByKey(string nodeKey)
		{
			// This takes a string node key, while the DoubleClickNode overload below takes a
			// Subitem path and is sent under a different remote name.
			InvokeProxyWithGuiDelay("DoubleClickNodeByKey", "(L.String;)", nodeKey); 
		}

		public virtual void  DoubleClickNode(Subitem nodePath)
		{
			InvokeProxyWithGuiDelay("DoubleClickNode", "(L.script.Subitem;)", nodePath); 
		}

		public virtual void  SetHierarchyHeaderWidth(int width)
		{
			InvokeProxyWithGuiDelay("SetHierarchyHeaderWidth", "(I)", width); 
		}

		public virtual void  ChangeCheckboxByKey(string nodeKey, string itemName, bool check)
		{
			// The remote name is spelled ChangeCheckBoxByKey with a capital B, unlike this C#
			// method, so tracing the call on the remote side needs that spelling. check travels as
			// a boolean (Z).
			InvokeProxyWithGuiDelay("ChangeCheckBoxByKey", "(L.String;L.String;Z)", nodeKey, itemName, check); 
		}

		public virtual void  ChangeCheckbox(Subitem nodePath, string itemName, bool check)
		{
			InvokeProxyWithGuiDelay("ChangeCheckBox", "(L.script.Subitem;L.String;Z)", nodePath, itemName, check); 
		}

		public virtual void  ClickLinkByKey(string nodeKey, string itemName)
		{
			InvokeProxyWithGuiDelay("ClickLinkByKey", "(L.String;L.String;)", nodeKey, itemName); 
		}

		public virtual void  ClickLink(Subitem nodePath, string itemName)
		{
			InvokeProxyWithGuiDelay("ClickLink", "(L.script.Subitem;L.String;)", nodePath, itemName); 
		}

		public virtual void  CollapseNodeByKey(string nodeKey)
		{
			InvokeProxyWithGuiDelay("CollapseNodeByKey", "(L.String;)", nodeKey); 
		}

		public virtual void  CollapseNode(Subitem nodePath)
		{
			InvokeProxyWithGuiDelay("CollapseNode", "(L.script.Subitem;)", nodePath); 
		}

		public virtual void  DefaultContextMenu()
		{
			// No signature string or arguments are passed; every parameterless operation in this
			// class uses this form.
			InvokeProxyWithGuiDelay("DefaultContextMenu"); 
		}

		public virtual void  DoubleClickItemByKey(string nodeKey, string itemName)
		{
			InvokeProxyWithGuiDelay("DoubleClickItemByKey", "(L.String;L.String;)", nodeKey, itemName); 
		}

		public virtual void  DoubleClickItem(Subitem nodePath, string itemName)
		{
			InvokeProxyWithGuiDelay("DoubleClickItem", "(L.script.Subitem;L.String;)", nodePath, itemName); 
		}

		public virtual void  EnsureVisibleHorizontalItemByKey(string nodeKey, string itemName)
		{
			InvokeProxyWithGuiDelay("EnsureVisibleHorizontalItemByKey", "(L.String;L.String;)", nodeKey, itemName); 
		}

		public virtual void  EnsureVisibleHorizontalItem(Subitem nodePath, string itemName)
		{
			InvokeProxyWithGuiDelay("EnsureVisibleHorizontalItem", "(L.script.Subitem;L.String;)", nodePath, itemName); 
		}

		public virtual void  ExpandNodeByKey(string nodeKey)
		{
			InvokeProxyWithGuiDelay("ExpandNodeByKey", "(L.String;)", nodeKey); 
		}

		public virtual void  ExpandNode(Subitem nodePath)
		{
			InvokeProxyWithGuiDelay("ExpandNode", "(L.script.Subitem;)", nodePath); 
		}

		public virtual object  FindNodeKeyByPath(string path)
		{
			// The reply is returned uncast as object. GetNodeKeyByPath, by contrast, calls a
			// different remote method and casts its reply to string.
			return InvokeProxyWithGuiDelay("FindNodeKeyByPath", "(L.String;)", path); 
		}

		public virtual object  FindNodeKeyByPath(Subitem nodePath)
		{
			return InvokeProxyWithGuiDelay("FindNodeKeyByPath", "(L.script.Subitem;)", nodePath); 
		}

		public virtual int GetCheckBoxStateByKey(string nodeKey, string itemName)
		{
			// The reply is unboxed to int, so a null or non-int reply throws instead of yielding a
			// default. The same holds for every (int) and (bool) cast in this class.
			return (int)InvokeProxyWithGuiDelay("GetCheckBoxStateByKey", "(L.String;L.String;)", nodeKey, itemName); 
		}

		public virtual int GetCheckBoxState(Subitem nodePath, string itemName)
		{
			return (int)InvokeProxyWithGuiDelay("GetCheckBoxState", "(L.script.Subitem;L.String;)", nodePath, itemName); 
		}

		public virtual string[] GetColumnCol(string colName)
		{
			// A hard cast rather than as is used here. A null reply passes through as null, but a
			// reply of any other non-string[] type throws InvalidCastException.
			return (string[])InvokeProxyWithGuiDelay("GetColumnCol", "(L.String;)", colName); 
		}

		public virtual string[] GetColumnHeaders()
		{
			return (string[])InvokeProxyWithGuiDelay("GetColumnHeaders"); 
		}

		public virtual string[] GetColumnNames()
		{
			return (string[])InvokeProxyWithGuiDelay("GetColumnNames"); 
		}

		public virtual string[] GetColumnTitles()
		{
			return (string[])InvokeProxyWithGuiDelay("GetColumnTitles"); 
		}

		public virtual string GetColumnTitleFromName(string colName)
		{
			return (string)InvokeProxyWithGuiDelay("GetColumnTitleFromName", "(L.String;)", colName); 
		}

		public virtual string GetColumnNameFromTitle(string colTitle)
		{
			return (string)InvokeProxyWithGuiDelay("GetColumnNameFromTitle", "(L.String;)", colTitle); 
		}

		public virtual string GetFocusedNodeKey()
		{
			return (string)InvokeProxyWithGuiDelay("GetFocusedNodeKey"); 
		}

		public virtual string GetItemText(string key, string Name)
		{
			return (string)InvokeProxyWithGuiDelay("GetItemText", "(L.String;L.String;)", key, Name); 
		}

		public virtual string GetNextNodeKeyByKey(string nodeKey)
		{
			return (string)InvokeProxyWithGuiDelay("GetNextNodeKeyByKey", "(L.String;)", nodeKey); 
		}

		public virtual string GetNextNodeKey(Subitem nodePath)
		{
			return (string)InvokeProxyWithGuiDelay("GetNextNodeKey", "(L.script.Subitem;)", nodePath); 
		}

		public virtual int GetNodeChildrenCount(string key)
		{
			// Despite lacking the ByKey suffix, this takes a node key. The ByPath overloads below
			// take either a string path or a Subitem.
			return (int)InvokeProxyWithGuiDelay("GetNodeChildrenCount", "(L.String;)", key); 
		}

		public virtual int GetNodeChildrenCountByPath(string path)
		{
			return (int)InvokeProxyWithGuiDelay("GetNodeChildrenCountByPath", "(L.String;)", path); 
		}

		public virtual int GetNodeChildrenCountByPath(Subitem nodePath)
		{
			return (int)InvokeProxyWithGuiDelay("GetNodeChildrenCountByPath", "(L.script.Subitem;)", nodePath); 
		}

		public virtual string GetNodeKeyByPath(string path)
		{
			return (string)InvokeProxyWithGuiDelay("GetNodeKeyByPath", "(L.String;)", path); 
		}

		public virtual string GetNodeKeyByPath(Subitem nodePath)
		{
			return (string)InvokeProxyWithGuiDelay("GetNodeKeyByPath", "(L.script.Subitem;)", nodePath); 
		}

		public virtual string GetNodePathByKey(string key)
		{
			return (string)InvokeProxyWithGuiDelay("GetNodePathByKey", "(L.String;)", key); 
		}

		public virtual string[] GetNodesCol()
		{
			return (string[])InvokeProxyWithGuiDelay("GetNodesCol"); 
		}

		public virtual string GetNodeTextByKey(string key)
		{
			return (string)InvokeProxyWithGuiDelay("GetNodeTextByKey", "(L.String;)", key); 
		}

		public virtual string GetNodeTextByPath(string Path)
		{
			return (string)InvokeProxyWithGuiDelay("GetNodeTextByPath", "(L.String;)", Path); 
		}

		public virtual object  GetSelectedNodes()
		{
			// Returned uncast as object, so the caller must inspect the reply's type itself.
			return InvokeProxyWithGuiDelay("GetSelectedNodes"); 
		}

		public virtual int GetSelectionMode()
		{
			return (int)InvokeProxyWithGuiDelay("GetSelectionMode"); 
		}

		public virtual string[] GetSubNodesCol(string key)
		{
			return (string[])InvokeProxyWithGuiDelay("GetSubNodesCol", "(L.String;)", key); 
		}

		public virtual int GetTreeType()
		{
			return (int)InvokeProxyWithGuiDelay("GetTreeType"); 
		}

		public virtual bool IsFolder(Subitem nodePath)
		{
			// IsFolder and the two folder queries after it exist only in the Subitem-path form;
			// this class has no ByKey variants of them.
			return (bool)InvokeProxyWithGuiDelay("IsFolder", "(L.script.Subitem;)", nodePath); 
		}

		public virtual bool IsFolderExpandable(Subitem nodePath)
		{
			return (bool)InvokeProxyWithGuiDelay("IsFolderExpandable", "(L.script.Subitem;)", nodePath); 
		}

		public virtual bool IsFolderExpanded(Subitem nodePath)
		{
			return (bool)InvokeProxyWithGuiDelay("IsFolderExpanded", "(L.script.Subitem;)", nodePath); 
		}

		public virtual void  ItemContextMenuByKey(string nodeKey, string itemName)
		{
			InvokeProxyWithGuiDelay("ItemContextMenuByKey", "(L.String;L.String;)", nodeKey, itemName); 
		}

		public virtual void  ItemContextMenu(Subitem nodePath, string itemName)
		{
			InvokeProxyWithGuiDelay("ItemContextMenu", "(L.script.Subitem;L.String;)", nodePath, itemName); 
		}

		public virtual void  NodeContextMenuByKey(string nodeKey)
		{
			InvokeProxyWithGuiDelay("NodeContextMenuByKey", "(L.String;)", nodeKey); 
		}

		public virtual void  NodeContextMenu(Subitem nodePath)
		{
			InvokeProxyWithGuiDelay("NodeContextMenu", "(L.script.Subitem;)", nodePath); 
		}

		public virtual void  PressButtonByKey(string nodeKey, string itemName)
		{
			InvokeProxyWithGuiDelay("PressButtonByKey", "(L.String;L.String;)", nodeKey, itemName); 
		}

		public virtual void  PressButton(Subitem nodePath, string itemName)
		{
			InvokeProxyWithGuiDelay("PressButton", "(L.script.Subitem;L.String;)", nodePath, itemName); 
		}

		public virtual void  PressHeader(string headerName)
		{
			InvokeProxyWithGuiDelay("PressHeader", "(L.String;)", headerName); 
		}

		public virtual void  PressKey(string key)
		{
			InvokeProxyWithGuiDelay("PressKey", "(L.String;)", key); 
		}

		public virtual string SelectColumn(string columnName)
		{
			return (string)InvokeProxyWithGuiDelay("SelectColumn", "(L.String;)", columnName); 
		}

		public virtual void  SelectNodeByKey(string nodeKey)
		{
			InvokeProxyWithGuiDelay("SelectNodeByKey", "(L.String;)", nodeKey); 
		}

		public virtual void  SelectNode(Subitem nodePath)
		{
			InvokeProxyWithGuiDelay("SelectNode", "(L.script.Subitem;)", nodePath); 
		}

		public virtual string SelectedItemColumn()
		{
			return (string)InvokeProxyWithGuiDelay("SelectedItemColumn"); 
		}

		public virtual string SelectedItemNode()
		{
			return (string)InvokeProxyWithGuiDelay("SelectedItemNode"); 
		}

		public virtual void  SelectItemByKey(string nodeKey, string itemName)
		{
			InvokeProxyWithGuiDelay("SelectItemByKey", "(L.String;L.String;)", nodeKey, itemName); 
		}

		public virtual void  SelectItem(Subitem nodePath, string itemName)
		{
			InvokeProxyWithGuiDelay("SelectItem", "(L.script.Subitem;L.String;)", nodePath, itemName); 
		}

		public virtual void  SetSelectedNodeByKey(string nodeKey)
		{
			InvokeProxyWithGuiDelay("SetSelectedNodeByKey", "(L.String;)", nodeKey); 
		}

		public virtual void  SetSelectedNode(Subitem nodePath)
		{
			InvokeProxyWithGuiDelay("SetSelectedNode", "(L.script.Subitem;)", nodePath); 
		}

		public virtual void  SetCheckBoxStateByKey(string nodeKey, string itemName, int state)
		{
			// state is sent as an int (I), whereas ChangeCheckbox sends a bool. GetCheckBoxState
			// likewise returns an int.
			InvokeProxyWithGuiDelay("SetCheckBoxStateByKey", "(L.String;L.String;I)", nodeKey, itemName, state); 
		}

		public virtual void  SetCheckBoxState(Subitem nodePath, string itemName, int state)
		{
			InvokeProxyWithGuiDelay("SetCheckBoxState", "(L.script.Subitem;L.String;I)", nodePath, itemName, state); 
		}

		public virtual void  SetColumnWidth(string columnName, int width)
		{
			InvokeProxyWithGuiDelay("SetColumnWidth", "(L.String;I)", columnName, width); 
		}

		public virtual void  SetTopNodeByKey(string nodeKey)
		{
			InvokeProxyWithGuiDelay("SetTopNodeByKey", "(L.String;)", nodeKey); 
		}

		public virtual void  SetTopNode(Subitem nodePath)
		{
			InvokeProxyWithGuiDelay("SetTopNode", "(L.script.Subitem;)", nodePath); 
		}

		public virtual void  UnselectAll()
		{
			InvokeProxyWithGuiDelay("UnselectAll"); 
		}

		public virtual void  UnselectColumn(string columnName)
		{
			InvokeProxyWithGuiDelay("UnselectColumn", "(L.String;)", columnName); 
		}

		public virtual void  UnselectNodeByKey(string nodeKey)
		{
			InvokeProxyWithGuiDelay("UnselectNodeByKey", "(L.String;)", nodeKey); 
		}

		public virtual void  UnselectNode(Subitem nodePath)
		{
			InvokeProxyWithGuiDelay("UnselectNode", "(L.script.Subitem;)", nodePath); 
		}

		public void  SelectContextMenuItem(string functionCode)
		{
			// This method and the two context-menu selectors after it are not virtual, so a
			// subclass cannot override them the way it can the node operations above.
			InvokeProxyWithGuiDelay("SelectContextMenuItem", "(L.String;)", functionCode); 
		}

		public void  SelectContextMenuItemByText(string text)
		{
			InvokeProxyWithGuiDelay("SelectContextMenuItemByText", "(L.String;)", text); 
		}

		public void  SelectContextMenuByPosition(string positionDesc)
		{
			// The remote method name is SelectContextMenuItemByPosition, which differs from this
			// C# method's name, so the two must not be confused when tracing calls.
			InvokeProxyWithGuiDelay("SelectContextMenuItemByPosition", "(L.String;)", positionDesc); 
		}

		public TestObject FindByName(string name, string type)
		{
			// Uses as, so a reply that is not a TestObject, including null, yields null instead of
			// throwing.
			return InvokeProxyWithGuiDelay("FindByName", "(L.String;L.String;)", name, type) as TestObject; 
		}

		public TestObject FindById(string id, bool raiseEx)
		{
			return InvokeProxyWithGuiDelay("FindById", "(L.String;Z)", id, raiseEx) as TestObject; 
		}

		/// <summary>
		/// type is a long and is sent with J, whereas FindByName sends its type as a string.
		/// </summary>
		public TestObject FindByNameEx(string name, long type)
		{
			return InvokeProxyWithGuiDelay("FindByNameEx", "(L.String;J)", name, type) as TestObject; 
		}

		public TestObject[] FindAllByName(string name, string type)
		{
			// Starts from an empty array so the method never returns null. If the reply is null or
			// anything other than a TestObject[], this empty array is what the caller gets.
			TestObject[] ret = new TestObject[]{};
			var r = InvokeProxyWithGuiDelay("FindAllByName", "(L.String;L.String;)", name, type);
			if (r is TestObject[])
			{
				ret = (TestObject[])r;
			}
			return ret;
		}

		public TestObject[] FindAllByNameEx(string name, long type)
		{
			TestObject[] ret = new TestObject[]{};
			// Same empty-array fallback as FindAllByName, with the type sent as a long.
			var r = InvokeProxyWithGuiDelay("FindAllByNameEx", "(L.String;J)", name, type);
			if (r is TestObject[])
			{
				ret = (TestObject[])r;
			}
			return ret;
		}

		public virtual void  SetFocus()
		{
			InvokeProxyWithGuiDelay("SetFocus"); 
		}

		public TestObject[] DumpState(string innerObject)
		{
			// Unlike FindAllByName, there is no empty-array fallback. A null reply is returned as
			// null, and any other non-array reply throws InvalidCastException.
			return (TestObject[])InvokeProxyWithGuiDelay("DumpState", "(L.String;)", innerObject); 
		}

		public bool Visualize(bool on, string innerObject)
		{
			// The boolean code comes first in the signature (ZL.String;), matching the argument
			// order on, innerObject.
			return (bool)InvokeProxyWithGuiDelay("Visualize", "(ZL.String;)", on, innerObject); 
		}
	}
}
