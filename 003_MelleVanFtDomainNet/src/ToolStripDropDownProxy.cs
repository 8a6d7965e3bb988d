/*
 * Proxies a ToolStripDropDown, such as an open menu or popup, for recognition, mapping and point
 * hit-testing. Several methods walk the chain of OwnerItem links upward. Each item's current
 * parent leads to the drop-down one level up, until a strip that is not a drop-down is reached.
 * These walks build "->" separated paths of item texts and locate the top-level strip used as the
 * parent. GetSubitemAtPoint turns a screen point into such a path, so recorded actions can name an
 * item by its full menu path.
 */
namespace MelleVan.Ft.Domain.Net
{
	using System.Drawing;
	using System.Windows.Forms;
	using System.Collections;
	using vp = MelleVan.Ft.Vp;
	using impl = MelleVan.Ft.Vp.Impl;
	using sys = MelleVan.Ft.Sys;
	using params_nsp = MelleVan.Ft.Sys.Params;
	using MelleVan.Ft.Domain;
	using MelleVan.Ft.Script;
	using MelleVan.Ft.Util;
	using ZenbeRoRuntimeProxies;
	using ZenbeRoStdlibProxies;
	using string_list = MelleVan.Ft.Script.List;
	
	
	[ThreadingModel(ThreadingModel.Main)]
	public class ToolStripDropDownProxy:ToolStripProxy
	{

		protected const string PARENTHIERARCHY = "ParentHierarchy" ;
		/// <summary>
		/// Joins levels in path strings, for example "File-&gt;Open".
		/// </summary>
		protected const string PATH_SEPARATOR = "->" ;
		ToolStripDropDown myTestObject = null; 
		
		// Local constructors
		public ToolStripDropDownProxy( NetTestDomainImplementation domain, IChannel channel, object theTestObject) : base( domain, channel, theTestObject) 
		{
			myTestObject = (ToolStripDropDown) theTestObject;
		}

		/// <summary>
		/// Walks upward from this drop-down and then reverses the collected list, so the outermost
		/// item comes first and this drop-down's handle comes last. Example: a drop-down with
		/// handle H, owned by "Open", which sits in a drop-down owned by "File" on a MenuStrip,
		/// gives "File-&gt;Open-&gt;H".
		/// </summary>
		protected string GetParentHierarchy()
		{
			string parentHierarchy = string.Empty;
			ArrayList al = new ArrayList();
			al.Add(myTestObject.Handle);
			ToolStripItem parentItem = myTestObject.OwnerItem;
			ToolStripDropDown ownerDropDown = null;
			while(parentItem != null)
			{
				al.Add(GetItemText(parentItem));
				if(parentItem.GetCurrentParent() is ToolStripDropDown)
				{
					ownerDropDown = (ToolStripDropDown)parentItem.GetCurrentParent();
					parentItem = ownerDropDown.OwnerItem;
				}
				else
					parentItem = null;
			}
			for(int loop = al.Count-1 ;loop>=0;loop--)
			{
				parentHierarchy +=  al[loop].ToString() ;
				if(loop !=0)
					parentHierarchy += PATH_SEPARATOR;
			}

			return parentHierarchy;
		}

		/// <summary>
		/// Climbs owner items to find the strip that roots this drop-down chain. A drop-down with
		/// no OwnerItem, such as a context menu, becomes the parent. Reaching an item whose current
		/// parent is not a drop-down, such as a MenuStrip, makes that strip the parent and ends the
		/// walk. If this drop-down has no owner item at all, the result is this proxy.
		/// </summary>
		protected override ProxyTestObject GetToolStripParent()
		{
			ProxyTestObject parent = this;
			ToolStripItem dropDownItem = myTestObject.OwnerItem;
			while (dropDownItem != null)
			{
				if(dropDownItem.GetCurrentParent() is ToolStripDropDown)
				{
					ToolStripDropDown dropDownForParentItem = (ToolStripDropDown)dropDownItem.GetCurrentParent() ;
					if(dropDownForParentItem.OwnerItem == null)
					{
						parent = domain.GetProxy(dropDownForParentItem ,channel);
					}
					dropDownItem = dropDownForParentItem.OwnerItem;
				}
				else
				{
					parent = domain.GetProxy(dropDownItem.GetCurrentParent() ,channel);
					dropDownItem = null;
				}
			}
			return parent;
		}

		public override bool ShouldBeMapped()
		{
			// Drop-downs are always mapped. Menu items return false for the same question.
			return true;
		}
		
		public override object GetChildAtPoint(Point pt)
		{
			object child = base.GetChildAtPoint(pt);
			return child;
		}

		/// <summary>
		/// Handles a list subitem by matching one level at a time. Each level is looked up in the
		/// owner that getOwnerAtLevel returns for it. Any intermediate item that is not visible is
		/// clicked through its owner's proxy, so the next level's drop-down opens. Only the last
		/// level supplies the rectangle and the control. If a level is not found, the loop stops
		/// and the result keeps an empty rectangle and a null control. Subitems that are not lists
		/// fall back to the base rectangle lookup.
		/// </summary>
		protected SubitemInfo FindSubitem_old(Subitem subitem)
		{
			if(FtDebug.DEBUG)
			{
				debug.Debug(string.Format("Entered {1}.GetSubItemRect with item={0}",subitem,GetObjectName()));
				PrintObjectItems(myTestObject);
			}

			Rectangle subItemRect = Rectangle.Empty;
			ToolStripItem netControl = null;
			ToolStripSubItemInfo subitemInfo = new ToolStripSubItemInfo();
			if(subitem is string_list)
			{
				string_list list = (string_list)subitem;
				int listCount = list.GetSubitemCount();
				if(listCount > 0)
				{
					Subitem[] subitems = list.GetSubitems();
					ToolStripItem tsi = null;
					ToolStrip owner = null;
					for (int loop = 0 ; loop < listCount ; loop++)
					{
						Subitem subItem = subitems[loop];
						owner = getOwnerAtLevel ( listCount - 1 - loop ) ;
						tsi = FindToolStripItem(subItem,owner);
						if(tsi ==null)
							break;
						if(FtDebug.DEBUG)
							debug.Debug(string.Format("item={0} , visible ={1}",subItem,tsi.Visible));
						if(loop == listCount -1)
						{
							Rectangle itemRect = GetItemRect(tsi,owner);
							if(FtDebug.DEBUG)
								debug.Debug(string.Format("Rect returned for<{0}> with itemRect={1} ",tsi.Text,itemRect));
							subItemRect = itemRect;
							netControl = tsi;
						}
						else
						{
							if(!tsi.Visible)
							{
								ToolStripProxy ownerProxy = (ToolStripProxy)domain.GetProxy(owner ,channel);
								if(FtDebug.DEBUG)
									debug.Debug(string.Format("Click called at {0} for subitem <{1}> ",GetObjectName(owner),subItem));
								ownerProxy.Click(subItem);
							}
						}
					}
				}				
			}
			else
				subItemRect = base.GetSubitemRect(subitem);
			
			subitemInfo.SetNetControl(netControl);
			subitemInfo.SetSubitemRect(subItemRect);

			return subitemInfo;
		}

		
		public override bool IsPointInObject(Point pt)
		{
			bool isInObject = false;
			// The point goes to GetItemAt unchanged, so it is read in this drop-down's client
			// coordinates. The result is true only when an item lies there.
			ToolStripItem toolItem = myTestObject.GetItemAt(pt);
		
			if(toolItem!=null)
				isInObject = true;
			return isInObject;
		}

		public override Subitem GetSubitemAtPoint(Point point) 
		{
			// The incoming point is in screen coordinates and is converted to client coordinates
			// before the item lookup.
			Point pt = myTestObject.PointToClient(point);
			ToolStripItem tsi = myTestObject.GetItemAt(pt);
			Subitem subitem = null;
			if(tsi!=null)
			{
				subitem = GetPathSubItemForToolStripItem(tsi);
			}
			return subitem;
		}

		/// <summary>
		/// Collects item texts from the item up through OwnerItem links and then reverses them into
		/// one string. For example, "Open" owned by "File" gives a single-element list,
		/// "File-&gt;Open".
		/// </summary>
		protected virtual Subitem GetPathSubItemForToolStripItem(ToolStripItem toolStripItem)
		{
			ArrayList al = new ArrayList();
			ToolStripItem temp = toolStripItem;
			while(temp != null)
			{
				al.Add(GetItemText(temp));
				temp = temp.OwnerItem;
			}
			string pathName = string.Empty;
			for(int loop = al.Count - 1;loop>=0;loop-- )
			{
				pathName += al[loop].ToString();
				if(loop > 0)
					pathName += PATH_SEPARATOR;
			}
			return new string_list(pathName);
		}

		/// <summary>
		/// Builds a list with one Subitem per level instead of one joined string. The copy loop
		/// writes each index to the same index, so the array keeps the order in which the levels
		/// were collected, starting with the item itself and ending with its outermost owner.
		/// </summary>
		protected virtual Subitem GetPathSubItemForToolStripItem_final(ToolStripItem toolStripItem)
		{
			ArrayList al = new ArrayList();
			ToolStripItem temp = toolStripItem;
			Subitem subitem = null;
			while(temp != null)
			{
				subitem = GetSubItemForToolStripItem(temp);
				al.Add(subitem);
				temp = temp.OwnerItem;
			}
			Subitem[] subitemList = new Subitem[al.Count];
			for(int loop = al.Count-1 ;loop>=0 ;loop--)
			{
				subitemList[loop] = (Subitem)al[loop];
			}
			return new string_list(subitemList);
		}
	}
}
