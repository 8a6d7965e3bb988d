// Stand-in for the host test tool: a control's own (non-client) scroll bar and its parts, in screen
// coordinates. The real host asks Win32 for them; here they are worked out from the control's
// scroll properties and the system's scroll-bar sizes. A control without such a bar (or a bar that
// is not shown) gives empty rectangles.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace MelleVan.Ft.Domain.Net
{
	public partial class NCScrollBar
	{
		private readonly bool vertical;
		private Rectangle screenRect = Rectangle.Empty;
		private Rectangle firstArrow = Rectangle.Empty;
		private Rectangle secondArrow = Rectangle.Empty;
		private Rectangle thumb = Rectangle.Empty;

		public NCScrollBar(Control control, bool vertical)
		{
			this.vertical = vertical;
			ScrollableControl scrollable = control as ScrollableControl;
			if (scrollable == null)
				return;
			ScrollProperties bar = vertical ? (ScrollProperties)scrollable.VerticalScroll : scrollable.HorizontalScroll;
			if (!bar.Visible)
				return;
			Rectangle client = control.RectangleToScreen(control.ClientRectangle);
			int thickness = vertical ? SystemInformation.VerticalScrollBarWidth : SystemInformation.HorizontalScrollBarHeight;
			int arrow = vertical ? SystemInformation.VerticalScrollBarArrowHeight : SystemInformation.HorizontalScrollBarArrowWidth;
			screenRect = vertical ? new Rectangle(client.Right, client.Top, thickness, client.Height)
				: new Rectangle(client.Left, client.Bottom, client.Width, thickness);
			int length = vertical ? screenRect.Height : screenRect.Width;
			int track = Math.Max(0, length - 2 * arrow);
			int range = Math.Max(1, bar.Maximum - bar.Minimum + 1);
			int thumbLength = Math.Min(track, Math.Max(arrow / 2, track * bar.LargeChange / range));
			int travel = Math.Max(1, range - bar.LargeChange);
			int thumbStart = arrow + (track - thumbLength) * Math.Min(travel, bar.Value - bar.Minimum) / travel;
			if (vertical)
			{
				firstArrow = new Rectangle(screenRect.X, screenRect.Y, thickness, arrow);
				secondArrow = new Rectangle(screenRect.X, screenRect.Bottom - arrow, thickness, arrow);
				thumb = new Rectangle(screenRect.X, screenRect.Y + thumbStart, thickness, thumbLength);
			}
			else
			{
				firstArrow = new Rectangle(screenRect.X, screenRect.Y, arrow, thickness);
				secondArrow = new Rectangle(screenRect.Right - arrow, screenRect.Y, arrow, thickness);
				thumb = new Rectangle(screenRect.X + thumbStart, screenRect.Y, thumbLength, thickness);
			}
		}

		public bool IsVertical { get { return vertical; } }
		/// <summary>The whole bar.</summary>
		public Rectangle ScreenRect { get { return screenRect; } }
		public Rectangle TopArrow { get { return vertical ? firstArrow : Rectangle.Empty; } }
		public Rectangle BottomArrow { get { return vertical ? secondArrow : Rectangle.Empty; } }
		public Rectangle LeftArrow { get { return vertical ? Rectangle.Empty : firstArrow; } }
		public Rectangle RightArrow { get { return vertical ? Rectangle.Empty : secondArrow; } }
		public Rectangle Thumb { get { return thumb; } }
	}
}
