// Stand-in for the host test tool: the host's layer over native tree views and image lists. The
// stand-in's windows hold no tree items and no image lists: item queries give "no item" (0, null),
// and the styles come from Win32Layer's window table.
using System;
using MelleVan.Ft.Script;
using DrawingPoint = System.Drawing.Point;

namespace MelleVan.Ft.Sys.Graphical
{
	public static partial class TreeViewLayer
	{
		public const long TVS_HASBUTTONS = 0x0001;
		public const long TVS_CHECKBOXES = 0x0100;

		/// <summary>What lies at a point of a tree view.</summary>
		public partial struct TVHITTESTINFO
		{
			public const int TVHT_NOWHERE = 0x0001;
			public const int TVHT_ONITEMBUTTON = 0x0010;

			public DrawingPoint pt;
			public int flags;
			public IntPtr hItem;
		}

		public static string GetItemText(IntPtr hWnd, IntPtr hItem) { return null; }

		/// <summary>The child of <paramref name="hItem"/> (0: of the root) that the subitem names, or 0.</summary>
		public static IntPtr GetSubitem(IntPtr hWnd, IntPtr hItem, Subitem subitem) { return IntPtr.Zero; }

		public static void ExpandItem(IntPtr hWnd, IntPtr hItem) { }
		public static void EnsureVisible(IntPtr hWnd, IntPtr hItem) { }
		public static bool IsItemRoot(IntPtr hWnd, IntPtr hItem) { return false; }
		public static bool HasButtons(IntPtr hWnd) { return (Win32Layer.GetWindowLongPtr(hWnd, GetWindowLong.GWL_STYLE) & TVS_HASBUTTONS) != 0; }
		public static bool HasCheckBoxes(IntPtr hWnd) { return (Win32Layer.GetWindowLongPtr(hWnd, GetWindowLong.GWL_STYLE) & TVS_CHECKBOXES) != 0; }

		/// <summary>A TVHITTESTINFO for a point relative to the control.</summary>
		public static object HitTest(IntPtr hWnd, DrawingPoint pt)
		{
			TVHITTESTINFO info = new TVHITTESTINFO();
			info.pt = pt;
			info.flags = TVHITTESTINFO.TVHT_NOWHERE;
			return info;
		}

		// An item's rectangles (a Rect relative to the control), or null for no item.
		public static object GetItemRect(IntPtr hWnd, IntPtr hItem) { return null; }
		public static object GetItemIconAndTextRect(IntPtr hWnd, IntPtr hItem) { return null; }
		public static object GetItemStateIconRect(IntPtr hWnd, IntPtr hItem) { return null; }
	}

	public static partial class CommonControlLayer
	{
		/// <summary>The size of an image list's icons; false (size left as it was) for no image list.</summary>
		public static bool ImageList_GetIconSize(IntPtr hImageList, ref int cx, ref int cy) { return false; }
	}
}
