using System;
using MelleVan.Ft.Value;

namespace MelleVan.Ft.Domain.Net.Wpf
{
	/// <summary>
	/// Converts between the coordinate types of WPF (System.Windows.Point and Rect, in real numbers)
	/// and those of the host and Windows Forms (System.Drawing.Point and Rectangle, in whole pixels;
	/// DPoint). Both sides are screen or client coordinates alike: only the type changes. Real
	/// numbers are cut to whole pixels, as NCScrollBar does.
	/// </summary>
	public static class WpfConverter
	{
		public static System.Windows.Point GetWpfPoint(System.Drawing.Point point)
		{
			return new System.Windows.Point(point.X, point.Y);
		}

		public static System.Windows.Point GetWpfPoint(DPoint point)
		{
			return new System.Windows.Point(point.X, point.Y);
		}

		public static System.Drawing.Point GetNetPoint(System.Windows.Point point)
		{
			return new System.Drawing.Point((int)point.X, (int)point.Y);
		}

		/// <summary>The rectangle in whole pixels; Rectangle.Empty for an empty WPF rectangle.</summary>
		public static System.Drawing.Rectangle GetNetRectangle(System.Windows.Rect rect)
		{
			if (rect.IsEmpty)
			{
				return System.Drawing.Rectangle.Empty;
			}
			return new System.Drawing.Rectangle((int)rect.X, (int)rect.Y, (int)rect.Width, (int)rect.Height);
		}
	}
}
