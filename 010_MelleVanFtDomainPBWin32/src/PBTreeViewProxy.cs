/*
 * Resolves script subitems of a tree view into client-area rectangles and drives the clicks needed
 * to reach them. GetSubitemRectangle walks a List or Row path one element at a time through
 * TreeViewLayer, expanding each intermediate item before the next lookup. Expansion first tries a
 * single click on the plus/minus button and falls back to double-clicking the item text. The
 * rectangle helpers scroll each found rectangle into view before returning it. The plus/minus
 * button rectangle is not queried from the control but computed from the label rectangle, the
 * indent and the state-icon width.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using MelleVan.Ft.Util;
using MelleVan.Ft.Log;
using MelleVan.Ft.Vp;
using MelleVan.Ft.Domain;
using MelleVan.Ft.Domain.Win;
using MelleVan.Ft.Recorder.NetRecorder;
using MelleVan.Ft.Domain.Jfc;
using MelleVan.Ft.Sys.Graphical;
using Point = System.Drawing.Point;
using MelleVan.Ft.Sys.FTView;
using MelleVan.Ft.Sys.DotNetAgentLayer;

namespace MelleVan.Ft.Domain.PBWin32
{
	/// <summary>
	/// Overrides the subitem lookup and scroll-bar handling of TreeViewProxy and adds
	/// button-rectangle arithmetic for the tree view.
	/// </summary>
	internal class PBTreeViewProxy : TreeViewProxy
	{
		/// <summary>
		/// Used as both the width and the height of the assumed square plus/minus button.
		/// </summary>
		public const int PLUS_MINUS_BTN_WIDTH	= 16;
      
		/// <summary>
		/// Standard Win32 tree-view message codes, offsets from TV_FIRST, sent through
		/// Win32Layer.SendMessage.
		/// </summary>
		private const ushort TV_FIRST =			0x1100;
		private const ushort TVM_GETINDENT =	(TV_FIRST +  6);
		private const ushort TVM_SETINDENT =	(TV_FIRST +  7);
		private const ushort TVM_GETIMAGELIST =	(TV_FIRST +  8);

		/// <summary>
		/// Selects the state image list, which holds checkbox-style icons, in TVM_GETIMAGELIST.
		/// </summary>
		private const uint TVSIL_STATE =		2;
		/// <summary>
		/// Cached at construction. DrawRect, TreeView_SetIndent and the item-state query use it,
		/// while most helpers take an hWnd argument.
		/// </summary>
		private IntPtr HWND = IntPtr.Zero;

		public PBTreeViewProxy(WinTestDomainImplementation domain, IChannel channel, IWinControl theTestControl) :
			base(domain, channel, theTestControl)
		{
			HWND = theTestObject.HWND;			
		}

		public override string GetDescriptiveName() 
		{
			return PBUtils.PBNGetObjectClassName(theTestObject.HWND);
		}

		protected override Rectangle GetScrollBarSubitemRect(MelleVan.Ft.Script.Subitem subitem) 
		{
			// Only the five vertical location names set this flag; every other scroll location is
			// looked up on the horizontal bar.
			bool isVertical = false;
			string subitemLocation = ((MelleVan.Ft.Script.Location)subitem).GetLocation();
			if (subitemLocation.Equals("SCROLL_DOWN") ||
				subitemLocation.Equals("SCROLL_UP") ||
				subitemLocation.Equals("SCROLL_VERTICAL_ELEVATOR") ||
				subitemLocation.Equals("SCROLL_DOWNBUTTON") ||
				subitemLocation.Equals("SCROLL_UPBUTTON"))
			{
				isVertical = true;
			}

			NCScrollBar ncScrollBar = GetNCScrollBar(isVertical);
			// A hidden non-client bar yields Rectangle.Empty instead of the base class rectangle.
			if (ncScrollBar.Visible)
				return base.GetScrollBarSubitemRect(subitem);
			else
				return Rectangle.Empty;
		}


		private int TreeView_GetIndent(IntPtr hWndControl)
		{
			// The return value of TVM_GETINDENT is the indent width in pixels.
			int retval = Win32Layer.SendMessage(hWndControl, TVM_GETINDENT, 0, 0);
			return retval;
		}

		private int TreeView_SetIndent(int indent)
		{
			int retval = Win32Layer.SendMessage(HWND, TVM_SETINDENT, indent, 0);
			return retval;
		}

		private static IntPtr TreeView_GetImageList(IntPtr hWndControl, uint flag)
		{
			int retVal = Win32Layer.SendMessage(hWndControl, TVM_GETIMAGELIST, (int)flag , 0);
			// The handle is zero when the control has no image list of that kind.
			return (IntPtr)retVal;
		}

		/// <summary>
		/// A Location accepts only scroll locations. A List, or a Row that wraps a List, is treated
		/// as a path of item names, optionally ending in a plus/minus or checkbox location. Any
		/// failure to resolve it ends in SubitemNotFoundException.
		/// </summary>
		protected override object GetSubitemRectangle(MelleVan.Ft.Script.Subitem item)
		{
			object retObj = null;
			object resultObj = null ;

			if ((item is MelleVan.Ft.Script.Location))
			{
				if (((Script.Location)item).IsScrollLocation())
					return GetScrollBarSubitemRect(item);
				else
					throw new MelleVan.Ft.UnsupportedSubitemException(item);
			}
      
			if ((item is MelleVan.Ft.Script.List)||(item is MelleVan.Ft.Script.Row))
			{
				IntPtr hWnd = theTestObject.HWND;
				MelleVan.Ft.Script.Subitem[] subitems = null;
        
				if (item is MelleVan.Ft.Script.List)
				{
					subitems = ((Script.List)item).GetSubitems();
				}
				else 
				{
					MelleVan.Ft.Script.Subitem it = ((Script.Row)item).GetSubitem();
					if (it is MelleVan.Ft.Script.List)
					{
						MelleVan.Ft.Script.List list = (Script.List)it;
						subitems = list.GetSubitems();
					}
					else
					{
						throw new MelleVan.Ft.UnsupportedSubitemException(it);
					}

				}

				// The walk starts from IntPtr.Zero, and each name is resolved against the item
				// found for the previous element.
				IntPtr currentItem = IntPtr.Zero;
				for (int i=0; i<subitems.Length; i++)
				{
					string str = TreeViewLayer.GetItemText(hWnd, currentItem);
					if (subitems[i] is MelleVan.Ft.Script.Location)
					{
						// A location in mid-path only expands the current item, so the next name
						// can be found among its children.
						if (i < subitems.Length - 1)
						{
							ExpandItem(hWnd, currentItem);
							continue;
						}
						else
						{
							MakeItemVisible(hWnd, currentItem);

							MelleVan.Ft.Script.Location loc = (Script.Location) subitems[i];
							// These rectangles exist only when the control has buttons or
							// checkboxes. Without them, retObj stays null and the path is reported
							// not found.
							if (loc.IsPlusMinus())
							{
								if (TreeViewLayer.HasButtons(hWnd)) 
								{
									retObj = GetItemButtonRect(hWnd, currentItem);
								}
							}
							else if (loc.IsCheckbox())
							{
								if (TreeViewLayer.HasCheckBoxes(hWnd))
								{
									retObj = TreeViewLayer.GetItemStateIconRect(hWnd, currentItem);
								}
							}
							else
								throw new MelleVan.Ft.UnsupportedSubitemException(loc);
						}
					}
					else
					{
						currentItem = TreeViewLayer.GetSubitem(hWnd, currentItem, subitems[i]);
						str = TreeViewLayer.GetItemText(hWnd, currentItem);
            
						// The loop stops with currentItem zero, so the conversion below is skipped
						// and SubitemNotFoundException is thrown.
						if (currentItem == IntPtr.Zero)
						{      
							break;
						}
            
						if (i < subitems.Length-1)
						{										
							// When a location follows, the location branch handles expansion or
							// visibility itself.
							if (!(subitems[i+1] is MelleVan.Ft.Script.Location)) 
							{
								TreeViewLayer.ExpandItem(hWnd, currentItem);
							}
						}
						else
						{
							MakeItemVisible(hWnd, currentItem);
							// A List path yields the icon-and-text rectangle; a Row path yields
							// the whole item rectangle.
							if (item is MelleVan.Ft.Script.List)
								retObj = GetItemIconAndTextRect(hWnd, currentItem);
							else
								retObj = GetItemRect(hWnd, currentItem);
						}
					}
				}
				if (currentItem!= IntPtr.Zero)
				{
                    if (retObj is Rectangle )
                    {
                        resultObj = retObj;
                    }
                    else if (retObj is MelleVan.Ft.Sys.Graphical.Rect )
                    {
                        MelleVan.Ft.Sys.Graphical.Rect rect = (MelleVan.Ft.Sys.Graphical.Rect)retObj;
                        resultObj = new Rectangle(rect.left, rect.top, rect.right - rect.left, rect.bottom - rect.top);
                    }
				}
			}
			else
				throw new MelleVan.Ft.UnsupportedSubitemException(item);
			if (resultObj == null) 
				throw new MelleVan.Ft.SubitemNotFoundException(item); 

			return resultObj;
		}

		/// <summary>
		/// Expands one item with a real mouse action rather than a message.
		/// </summary>
		private void ExpandItem(IntPtr hWnd, IntPtr hItem)
		{
			MakeItemVisible(hWnd, hItem);
			// figure out the point to click on the expand/collapse button
			bool hasbtn = TreeViewLayer.HasButtons(hWnd);       
			bool isRoot = TreeViewLayer.IsItemRoot(hWnd, hItem);
			// The button click is tried only for non-root items in a control that shows buttons.
			if ((!isRoot) && (hasbtn)) 
			{
				object retobj;
				retobj = GetItemButtonRect(hWnd, hItem);
				if (retobj is MelleVan.Ft.Sys.Graphical.Rect) 
				{
					MelleVan.Ft.Sys.Graphical.Rect rect = (MelleVan.Ft.Sys.Graphical.Rect)retobj;
					// Center of the rectangle. For example, edges (100,40)-(116,56) give the point
					// (108,48).
					Point point = new Point(rect.left + (rect.right - rect.left)/2, rect.top + (rect.bottom - rect.top)/2);

					MelleVan.Ft.Sys.Graphical.TreeViewLayer.TVHITTESTINFO ht;					
					ht = new MelleVan.Ft.Sys.Graphical.TreeViewLayer.TVHITTESTINFO();
					ht = (MelleVan.Ft.Sys.Graphical.TreeViewLayer.TVHITTESTINFO)TreeViewLayer.HitTest(hWnd, point);
					// The click is sent only when the control's own hit test confirms that the
					// computed center lies on the item button.
					if (ht.flags == MelleVan.Ft.Sys.Graphical.TreeViewLayer.TVHITTESTINFO.TVHT_ONITEMBUTTON)
					{
						TreeViewChannelActions.ExpandItemClick(hWnd, hItem, 1 /*clicks*/, Script.MouseModifiers.Left(), GetScreenPoint(point));
						return;
					}
				}
			}

			// if there's no way to expand by clicking the expand/collapse button 
			// try double-clicking on the item text
			object retObject = GetItemIconAndTextRect(hWnd, hItem);
			if (retObject is MelleVan.Ft.Sys.Graphical.Rect) 
			{
				MelleVan.Ft.Sys.Graphical.Rect rect = (MelleVan.Ft.Sys.Graphical.Rect)retObject;
				Point point = new Point(rect.left + (rect.right - rect.left)/2, rect.top + (rect.bottom - rect.top)/2);
				debug.Debug("SubObject Rect: Left: {0}, Top: {1}, Right: {2}, Bottom: {3}", rect.left, rect.top, rect.right, rect.bottom);
				debug.Debug("Point To Click on: {0}", point);
				TreeViewChannelActions.ExpandItemClick(hWnd, hItem, 2 /*clicks*/, MelleVan.Ft.Script.MouseModifiers.Left(), GetScreenPoint(point));
			}
		}

		/// <summary>
		/// Returns the state icon width in x and height in y, boxed as an object, or (0,0) when
		/// there is no state image list.
		/// </summary>
		private static unsafe object GetStateIconSize(IntPtr hWnd) 
		{
			IntPtr hImageList = TreeView_GetImageList(hWnd, TVSIL_STATE);
			MelleVan.Ft.Sys.Graphical.Point size;
			size.x = size.y = 0;
			if (hImageList != (IntPtr)0)
			{
				CommonControlLayer.ImageList_GetIconSize( hImageList,  ref size.x, ref size.y);
			}
			
			return size;
		}

		/// <summary>
		/// Converts a client Rect to screen coordinates, one pixel inside the window rectangle, and
		/// draws a dashed reversible frame. Drawing the same frame again erases it.
		/// </summary>
		private void DrawRect(object obj, System.Drawing.Color color)
		{	
			Rect rect = (Rect) obj;
			Rect parentRect = new Rect();
			Win32Layer.GetWindowRect(HWND, ref parentRect);
			Rectangle windowRect = 
				new Rectangle(parentRect.left + 1 + rect.left, parentRect.top + 1 + rect.top, rect.right - rect.left, rect.bottom - rect.top);
			ControlPaint.DrawReversibleFrame(windowRect, color, FrameStyle.Dashed);
		}

		/// <summary>
		/// Places the button to the left of the label. For example, label left 80, indent 19 and a
		/// 16-pixel state icon give left 45 and right 61. The bottom matches the label bottom (say
		/// 56), and the top is 16 above it (40).
		/// </summary>
		private object GetItemButtonRect(IntPtr hWnd, IntPtr hItem)
		{
			object retIconAndTextRect = GetItemIconAndTextRect(hWnd, hItem);
			IntPtr hImageList = TreeView_GetImageList(hWnd, TVSIL_STATE);
			object iconSizeVal = GetStateIconSize(hWnd);
			int indentVal = TreeView_GetIndent(hWnd);
			
			MelleVan.Ft.Sys.Graphical.Point size = (MelleVan.Ft.Sys.Graphical.Point)iconSizeVal;
			int iconWidthVal = 0;
			int pbItemState = PBUtils.TreeViewGetItemState(HWND, hItem);

			// The state icon width is subtracted only when the item actually carries a state
			// image.
			if ((pbItemState & (int)PBUtils.TVIS_STATEIMAGEMASK) > 0)
				iconWidthVal = size.x;

			object retButtonRect = null;

			if ((retIconAndTextRect is MelleVan.Ft.Sys.Graphical.Rect) && (iconSizeVal is MelleVan.Ft.Sys.Graphical.Point))
			{
				MelleVan.Ft.Sys.Graphical.Rect labelRect = (MelleVan.Ft.Sys.Graphical.Rect)retIconAndTextRect;
				MelleVan.Ft.Sys.Graphical.Rect buttonRect = new MelleVan.Ft.Sys.Graphical.Rect();
				buttonRect.left 	= (int)(labelRect.left - (indentVal + iconWidthVal));
				buttonRect.right 	= buttonRect.left + PLUS_MINUS_BTN_WIDTH;
				buttonRect.bottom 	= labelRect.bottom;
				buttonRect.top 		= buttonRect.bottom - PLUS_MINUS_BTN_WIDTH;
				retButtonRect		= buttonRect;
			}

            if (retButtonRect != null)
            {
                MelleVan.Ft.Sys.Graphical.Rect retRect = (MelleVan.Ft.Sys.Graphical.Rect) retButtonRect;
                Rectangle rect = new Rectangle(retRect.left, retRect.top, retRect.right - retRect.left, retRect.bottom - retRect.top);
                ScrollIntoView(rect);
            }			

			return retButtonRect;
		}

		/// <summary>
		/// Scrolls the label into view and then queries again, because scrolling moves the item and
		/// the first rectangle would be stale. A null result passes through unchanged.
		/// </summary>
		private object GetItemIconAndTextRect(IntPtr hWnd, IntPtr hItem)
		{
			object retObj = TreeViewLayer.GetItemIconAndTextRect(hWnd, hItem);

			if (retObj != null)
			{
				MelleVan.Ft.Sys.Graphical.Rect retRect = (MelleVan.Ft.Sys.Graphical.Rect) retObj;
				Rectangle rect = new Rectangle(retRect.left, retRect.top, retRect.right - retRect.left, retRect.bottom - retRect.top);
				ScrollIntoView(rect);
				retObj = TreeViewLayer.GetItemIconAndTextRect(hWnd, hItem);
			}
			return retObj;
		}

		/// <summary>
		/// Uses the same scroll-then-requery pattern as GetItemIconAndTextRect, but for the full
		/// item rectangle.
		/// </summary>
		private object GetItemRect(IntPtr hWnd, IntPtr hItem)
		{
			object retObj = TreeViewLayer.GetItemRect(hWnd, hItem);

			if (retObj != null)
			{
				MelleVan.Ft.Sys.Graphical.Rect retRect = (MelleVan.Ft.Sys.Graphical.Rect) retObj;
				Rectangle rect = new Rectangle(retRect.left, retRect.top, retRect.right - retRect.left, retRect.bottom - retRect.top);
				ScrollIntoView(rect);
				retObj = TreeViewLayer.GetItemRect(hWnd, hItem);
			}
			return retObj;
		}
  }
}
