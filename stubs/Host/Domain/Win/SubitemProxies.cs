// Stand-in for the host test tool: the Win domain's proxies of controls with subitems (list
// views, list boxes, tree views), of edit controls, and the scroll bars of a window. Clicks on
// subitems and tree items go through the base channel to the screen's input log.
using System;
using System.Collections;
using System.Drawing;
using MelleVan.Ft.Script;
using MelleVan.Ft.Sys.Graphical;
using MelleVan.Ft.Util;
using Point = System.Drawing.Point;

namespace MelleVan.Ft.Domain.Win
{
	/// <summary>
	/// The proxy of a control with subitems: a script names a subitem, the proxy gives its screen
	/// point (GetScreenPoint(Subitem[, offset])) and the click goes there. This base knows no subitem.
	/// </summary>
	public partial class SubitemProxy : GenericProxy
	{
		public SubitemProxy(WinTestDomainImplementation domain, IChannel channel, IWinControl theTestObject) : base(domain, channel, theTestObject)
		{
		}

		public virtual Point GetScreenPoint(Subitem subitem)
		{
			throw new UnsupportedSubitemException(subitem);
		}

		/// <param name="offset">a point relative to the subitem</param>
		public virtual Point GetScreenPoint(Subitem subitem, Point offset)
		{
			throw new UnsupportedSubitemException(subitem);
		}

		public virtual void Click(Subitem subitem) { Click(MouseModifiers.Left(), subitem); }
		public virtual void Click(Subitem subitem, Point offset) { Click(MouseModifiers.Left(), subitem, offset); }
		public virtual void Click(MouseModifiers modifiers, Subitem subitem) { BaseChannelScreen.Click(modifiers, GetScreenPoint(subitem)); }
		public virtual void Click(MouseModifiers modifiers, Subitem subitem, Point offset) { BaseChannelScreen.Click(modifiers, GetScreenPoint(subitem, offset)); }
	}

	public partial class ListViewProxy : SubitemProxy
	{
		public ListViewProxy(WinTestDomainImplementation domain, IChannel channel, IWinControl theTestObject) : base(domain, channel, theTestObject)
		{
		}
	}

	public partial class ListBoxProxy : SubitemProxy
	{
		public ListBoxProxy(WinTestDomainImplementation domain, IChannel channel, IWinControl theTestObject) : base(domain, channel, theTestObject)
		{
		}
	}

	/// <summary>The proxy of an edit control: its text, whether it takes typing, and setting its text.</summary>
	public partial class EditProxy : GenericProxy
	{
		public const long ES_READONLY = 0x0800;
		public const long WS_DISABLED = 0x08000000;

		public EditProxy(WinTestDomainImplementation domain, IChannel channel, IWinControl theTestObject) : base(domain, channel, theTestObject)
		{
		}

		/// <summary>True unless the window's style makes it read-only or disabled.</summary>
		public virtual bool IsEditable()
		{
			return (Win32Layer.GetWindowLongPtr(theTestObject.HWND, GetWindowLong.GWL_STYLE) & (ES_READONLY | WS_DISABLED)) == 0;
		}

		public virtual string GetText()
		{
			return Win32Layer.GetWindowText(theTestObject.HWND);
		}

		/// <summary>Types the text into the control (kept in the screen's input log): it becomes the window's text.</summary>
		public virtual void SetText(string text)
		{
			new TopLevelWindow(theTestObject.HWND.ToInt64()).KeyEmitUninterpreted(text);
			DeclaredWindow window = Win32Layer.Find(theTestObject.HWND.ToInt64());
			if (window != null)
				window.Text = text;
		}
	}

	/// <summary>
	/// The proxy of a tree view: a subitem is a scroll-bar part or a path of items (List, or Row of a
	/// List); its rectangle (GetSubitemRectangle, relative to the control) gives the point to click.
	/// </summary>
	public partial class TreeViewProxy : SubitemProxy
	{
		protected static FtDebug debug = new FtDebug("TreeViewProxy");

		private const int WM_VSCROLL = 0x0115;
		private const int SB_LINEUP = 0;
		private const int SB_LINEDOWN = 1;

		public TreeViewProxy(WinTestDomainImplementation domain, IChannel channel, IWinControl theTestObject) : base(domain, channel, theTestObject)
		{
		}

		public override Point GetScreenPoint(Subitem subitem)
		{
			Rectangle rect = ToRectangle(GetSubitemRectangle(subitem));
			return GetScreenPoint(new Point(rect.X + rect.Width / 2, rect.Y + rect.Height / 2));
		}

		public override Point GetScreenPoint(Subitem subitem, Point offset)
		{
			Rectangle rect = ToRectangle(GetSubitemRectangle(subitem));
			return GetScreenPoint(new Point(rect.X + offset.X, rect.Y + offset.Y));
		}

		private static Rectangle ToRectangle(object rect)
		{
			if (rect is Rect)
			{
				Rect r = (Rect)rect;
				return Rectangle.FromLTRB(r.left, r.top, r.right, r.bottom);
			}
			return (Rectangle)rect;
		}

		/// <summary>The rectangle (a Rectangle or a Rect) of a subitem; this base knows the scroll-bar parts.</summary>
		protected virtual object GetSubitemRectangle(Subitem subitem)
		{
			Location location = subitem as Location;
			if (location == null || !location.IsScrollLocation())
				throw new UnsupportedSubitemException(subitem);
			return GetScrollBarSubitemRect(subitem);
		}

		/// <summary>The rectangle of a scroll-bar part (a Location); SubitemNotFoundException when the bar is not shown.</summary>
		protected virtual Rectangle GetScrollBarSubitemRect(Subitem subitem)
		{
			Location location = (Location)subitem;
			bool vertical = location.IsScrollUp() || location.IsScrollDown() || location.IsScrollUpButton()
				|| location.IsScrollDownButton() || location.IsVerticalScrollElevator();
			NCScrollBar bar = GetNCScrollBar(vertical);
			if (!bar.Visible)
				throw new SubitemNotFoundException(subitem);
			return bar.GetPartRectangle(location);
		}

		protected NCScrollBar GetNCScrollBar(bool vertical)
		{
			return new NCScrollBar(theTestObject.HWND, vertical);
		}

		protected void MakeItemVisible(IntPtr hWnd, IntPtr hItem)
		{
			TreeViewLayer.EnsureVisible(hWnd, hItem);
		}

		/// <summary>Scrolls one line toward a rectangle (relative to the control) that lies above or below the client area.</summary>
		protected void ScrollIntoView(Rectangle rect)
		{
			Rect client = new Rect();
			Win32Layer.GetClientRect(theTestObject.HWND, ref client);
			if (rect.Top < client.top)
				Win32Layer.SendMessage(theTestObject.HWND, WM_VSCROLL, SB_LINEUP, 0);
			else if (rect.Bottom > client.bottom)
				Win32Layer.SendMessage(theTestObject.HWND, WM_VSCROLL, SB_LINEDOWN, 0);
		}
	}

	/// <summary>
	/// A scroll bar of a window (vertical: along the right edge; horizontal: along the bottom edge),
	/// shown when the window's style has WS_VSCROLL / WS_HSCROLL. Its rectangles are relative to the window.
	/// </summary>
	public partial class NCScrollBar
	{
		public const long WS_VSCROLL = 0x00200000;
		public const long WS_HSCROLL = 0x00100000;
		/// <summary>The thickness of a bar, and the side of its arrow buttons.</summary>
		public const int SIZE = 17;

		private readonly IntPtr hWnd;
		private readonly bool vertical;

		public NCScrollBar(IntPtr hWnd, bool vertical)
		{
			this.hWnd = hWnd;
			this.vertical = vertical;
		}

		public bool Visible
		{
			get { return (Win32Layer.GetWindowLongPtr(hWnd, GetWindowLong.GWL_STYLE) & (vertical ? WS_VSCROLL : WS_HSCROLL)) != 0; }
		}

		/// <summary>The bar's rectangle.</summary>
		public Rectangle Bounds
		{
			get
			{
				Rect window = new Rect();
				Win32Layer.GetWindowRect(hWnd, ref window);
				int width = window.right - window.left;
				int height = window.bottom - window.top;
				return vertical ? new Rectangle(width - SIZE, 0, SIZE, height) : new Rectangle(0, height - SIZE, width, SIZE);
			}
		}

		/// <summary>
		/// A part's rectangle: an arrow button at either end; on the track between them the elevator
		/// (at most SIZE long) and the page areas before and after it; else the whole track. The
		/// stand-in's windows keep no scroll position, so the elevator is taken to sit mid-track.
		/// </summary>
		public Rectangle GetPartRectangle(Location location)
		{
			Rectangle bar = Bounds;
			int length = vertical ? bar.Height : bar.Width;
			if (location.IsScrollUpButton() || location.IsScrollLeftButton())
				return new Rectangle(bar.X, bar.Y, SIZE, SIZE);
			if (location.IsScrollDownButton() || location.IsScrollRightButton())
				return vertical ? new Rectangle(bar.X, bar.Bottom - SIZE, SIZE, SIZE) : new Rectangle(bar.Right - SIZE, bar.Y, SIZE, SIZE);
			int start = SIZE, end = length - SIZE;
			int thumb = Math.Max(0, Math.Min(SIZE, end - start));
			int thumbStart = start + (end - start - thumb) / 2;
			if (location.IsScrollUp() || location.IsScrollLeft())
				end = thumbStart;
			else if (location.IsScrollDown() || location.IsScrollRight())
				start = thumbStart + thumb;
			else if (location.IsVerticalScrollElevator() || location.IsHorizontalScrollElevator())
			{
				start = thumbStart;
				end = thumbStart + thumb;
			}
			return vertical ? new Rectangle(bar.X, bar.Y + start, SIZE, end - start) : new Rectangle(bar.X + start, bar.Y, end - start, SIZE);
		}
	}

	/// <summary>Mouse actions on tree items, sent through the base channel.</summary>
	public static partial class TreeViewChannelActions
	{
		/// <summary>Clicks (clickCount times) at a screen point to expand an item.</summary>
		public static void ExpandItemClick(IntPtr hWnd, IntPtr hItem, int clickCount, MouseModifiers modifiers, Point screenPoint)
		{
			MelleVan.Ft.Domain.BaseChannelScreen.NClick(clickCount, modifiers, screenPoint);
		}
	}
}
