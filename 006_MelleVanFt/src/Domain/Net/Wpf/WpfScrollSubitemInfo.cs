using System.Windows;
using MelleVan.Ft.Script;

namespace MelleVan.Ft.Domain.Net.Wpf
{
	/// <summary>
	/// A part of a scroll bar named by a scroll Location (SCROLL_UPBUTTON, SCROLL_DOWN,
	/// SCROLL_VERTICAL_ELEVATOR ...). Its rectangle is on the screen (a non-client subitem), taken
	/// from the bar's geometry when the info is made.
	/// </summary>
	public class WpfScrollSubitemInfo : WpfSubitemInfo
	{
		private NCScrollBar scrollBar;
		private string location;

		public WpfScrollSubitemInfo(NCScrollBar scrollBar, bool isVertical, string location)
		{
			this.scrollBar = scrollBar;
			this.location = location;
			SetClientSubitem(false);
			SetSubitemRect(GetPartRect());
		}

		/// <summary>The screen rectangle of the part; empty for an unknown location or a part of no size.</summary>
		private Rect GetPartRect()
		{
			Rect part = Rect.Empty;
			Rect thumb = scrollBar.Thumb;
			switch (location)
			{
				case Location.SCROLL_UPBUTTON: part = scrollBar.TopArrow; break;
				case Location.SCROLL_DOWNBUTTON: part = scrollBar.BottomArrow; break;
				case Location.SCROLL_LEFTBUTTON: part = scrollBar.LeftArrow; break;
				case Location.SCROLL_RIGHTBUTTON: part = scrollBar.RightArrow; break;
				case Location.SCROLL_VERTICAL_ELEVATOR:
				case Location.SCROLL_HORIZONTAL_ELEVATOR: part = thumb; break;
				case Location.SCROLL_UP: part = Span(scrollBar.Track.Left, scrollBar.Track.Top, scrollBar.Track.Right, thumb.Top); break;
				case Location.SCROLL_DOWN: part = Span(scrollBar.Track.Left, thumb.Bottom, scrollBar.Track.Right, scrollBar.Track.Bottom); break;
				case Location.SCROLL_LEFT: part = Span(scrollBar.Track.Left, scrollBar.Track.Top, thumb.Left, scrollBar.Track.Bottom); break;
				case Location.SCROLL_RIGHT: part = Span(thumb.Right, scrollBar.Track.Top, scrollBar.Track.Right, scrollBar.Track.Bottom); break;
			}
			return part.IsEmpty || part.Width <= 0 || part.Height <= 0 ? Rect.Empty : part;
		}

		private static Rect Span(double left, double top, double right, double bottom)
		{
			return right > left && bottom > top ? new Rect(left, top, right - left, bottom - top) : Rect.Empty;
		}
	}
}
