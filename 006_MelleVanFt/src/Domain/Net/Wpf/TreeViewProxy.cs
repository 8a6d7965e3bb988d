using System;
using System.Collections;
using System.Windows.Controls;
using MelleVan.Ft.Domain;
using MelleVan.Ft.Script;

namespace MelleVan.Ft.Domain.Net.Wpf
{
	/// <summary>
	/// Proxy of a WPF TreeView. TreeViewItemProxy records a click on a node, and an expand or
	/// collapse of it, against the TreeView: click(path) and setState(Action, path), where the path
	/// names the node from the top level down, one Text, Image or Index per level (a List, or the
	/// bare subitem for a top-level node). This proxy finds that node; the levels on the way are
	/// expanded, as they were when the step was recorded.
	/// </summary>
	[ThreadingModel(ThreadingModel.InReqThr)]
	public class TreeViewProxy : ItemsControlProxy
	{
		public TreeViewProxy(NetTestDomainImplementation domain, IChannel channel, object theTestObject)
			: base(domain, channel, theTestObject)
		{
		}

		public override string GetRole()
		{
			return "Tree";
		}

		/// <summary>The node named by a path: its header's clickable part.</summary>
		protected override WpfSubitemInfo FindSubitem(Subitem subitem)
		{
			if (subitem is Location)
			{
				return base.FindSubitem(subitem);
			}
			TreeViewItem node = FindNode(subitem);
			WpfSubitemInfo info = new WpfSubitemInfo();
			info.SetUIElement(node);
			info.SetSubitemUIElement(node);
			info.SetSubitemRect(GetClickableRect(node));
			return info;
		}

		/// <summary>Expands or collapses the node named by a path.</summary>
		public virtual void SetState(MelleVan.Ft.Script.Action action, Subitem subitem)
		{
			TreeViewItem node = FindNode(subitem);
			if (action.IsExpand())
			{
				node.IsExpanded = true;
			}
			else if (action.IsCollapse())
			{
				node.IsExpanded = false;
			}
			else
			{
				throw new UnsupportedActionException(action);
			}
		}

		private TreeViewItem FindNode(Subitem subitem)
		{
			Subitem[] path = subitem is List ? ((List)subitem).GetSubitems() : new Subitem[] { subitem };
			ItemsControl parent = (TreeView)theTestObject;
			TreeViewItem node = null;
			foreach (Subitem level in path)
			{
				if (node != null && !node.IsExpanded)
				{
					node.IsExpanded = true;
					node.UpdateLayout();
				}
				node = FindChildNode(parent, level);
				if (node == null)
				{
					throw new SubitemNotFoundException(subitem);
				}
				parent = node;
			}
			if (node == null)
			{
				throw new SubitemNotFoundException(subitem);
			}
			return node;
		}

		/// <summary>The child node at an Index, or the n-th (the subitem's index) whose header shows the Text or Image.</summary>
		private TreeViewItem FindChildNode(ItemsControl parent, Subitem level)
		{
			if (level is Index)
			{
				return GetItemContainerAtIndex(parent, ((Index)level).GetIndex()) as TreeViewItem;
			}
			string wanted;
			int index;
			if (level is Text)
			{
				wanted = ((Text)level).GetText();
				index = ((Text)level).GetIndex();
			}
			else if (level is MelleVan.Ft.Script.Image)
			{
				wanted = ((MelleVan.Ft.Script.Image)level).GetTag();
				index = ((MelleVan.Ft.Script.Image)level).GetIndex();
			}
			else
			{
				throw new UnsupportedSubitemException(level);
			}
			foreach (object container in GetItemContainers(parent))
			{
				TreeViewItem node = container as TreeViewItem;
				if (node != null && Array.IndexOf(GetHeaderData(node, level is Text), wanted) >= 0 && index-- == 0)
				{
					return node;
				}
			}
			return null;
		}
	}
}
