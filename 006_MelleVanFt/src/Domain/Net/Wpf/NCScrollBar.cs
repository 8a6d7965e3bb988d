using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using MelleVan.Ft.Script;

namespace MelleVan.Ft.Domain.Net.Wpf {
	
	/// <summary>
	/// Wrapper class for dealing with ScrollBars. Helps to determine details about how the scroll bar is
	/// laid out, where the Orientation of the Track = Direction of the ScrollBar = Orientation of the ScrollBar.
	/// Used during object map in order to find correct test object. 
	/// </summary>
	public class NCScrollBar {

		private ScrollBar myTestobject;
		private bool isVerticalScrollBar = false;

		public NCScrollBar(FrameworkElement control) : this(control, true) {
		}

		public NCScrollBar(FrameworkElement control, bool isVert) {
			if (isVert)
				isVerticalScrollBar = isVert;
			// Only a vertical request is recorded in isVerticalScrollBar; a horizontal one leaves
			// it false. The lookup result may be null, and later members then fail on first use.
			myTestobject = getScrollBar(control, isVert);
		}

		public NCScrollBar(FrameworkElement control, Point pt) {
			// Leaves myTestobject null when the point does not land inside a ScrollBar.
			HitTest(control, pt);
		}

		/// <summary>
		/// Returns the relevant scrollbar based on whether it is horizontal or vertical. 
		/// If the scroll bar cant be found then this function returns null.
		/// </summary>
		protected ScrollBar getScrollBar(FrameworkElement control, bool isVertical) {
			ScrollBar scrollBar = null;
			Orientation direction;
			if (isVertical) {
				direction = Orientation.Vertical;
			}
			else {
				direction = Orientation.Horizontal;
			}
			Visual vs = GetDescendantScroll(control, direction);
			if (vs != null && vs is ScrollBar)
				scrollBar = (ScrollBar) vs;
			return scrollBar;
		}

		/// <summary>
		/// Returns the ScrollBar with the Visibility set to Visible amongst the different combination of
		/// scroll bars for any given UIElement.
		/// </summary>
		public static Visual GetDescendantScroll(Visual control, Orientation direction) {
			Visual newControl = null;
			try {
				if (control == null) {
					return null;
				}
				// The type is matched exactly, so subclasses of ScrollBar are walked into instead
				// of being returned.
				if (control is FrameworkElement && (control as FrameworkElement).GetType().Equals(typeof(ScrollBar))) {
					// Only a visible bar with the requested orientation ends the search, which
					// skips a hidden bar of the same direction.
					if (((ScrollBar) control).Orientation.Equals(direction) && ((ScrollBar) control).IsVisible) {
						return control;
					}
				}
				// Applying the template first means the template parts exist before the visual
				// children are counted.
				if (control is FrameworkElement) {
					(control as FrameworkElement).ApplyTemplate();
				}

				// A Popup's child is not in its visual tree, so it is followed through the Child
				// property instead.
				if (control is Popup) {
					newControl = GetDescendantScroll(((Popup) control).Child, direction);
				}
				else {
					int num1 = VisualTreeHelper.GetChildrenCount(control);
					for (int num = 0; num < num1; num++) {
						Visual vs = VisualTreeHelper.GetChild(control, num) as Visual;
						newControl = GetDescendantScroll(vs, direction);
						// Depth-first search; the first matching bar in child order wins.
						if (newControl != null) {
							break;
						}
					}
				}
			}
			catch (System.Exception) {
			}
			return newControl;
		}

		public void HitTest(FrameworkElement cntl, Point pt) {
			// The point arrives in screen coordinates and is converted to the control's own space
			// before hit testing.
			Point location = cntl.PointFromScreen(pt);
			DependencyObject hitObject = null;
			HitTestResult result = VisualTreeHelper.HitTest(cntl, location);
			if (result != null) {
				hitObject = result.VisualHit;
				// The hit is usually a template part such as the thumb or an arrow, so the walk
				// climbs to the owning ScrollBar.
				while (hitObject != null && !(hitObject is ScrollBar)) {
					hitObject = VisualTreeHelper.GetParent(hitObject);
				}
				if (hitObject is ScrollBar) {
					myTestobject = (ScrollBar) hitObject;
				}
			}
		}

		/// <summary>
		/// Returns whether the Track has the vertical orientation
		/// </summary>
		public bool isVertical() {
			if (myTestobject.Track.Orientation.Equals(Orientation.Vertical))
				return true;
			else 
				return false;			
		}

		/// <summary>
		/// Returns whether the Track has the horizontal orientation
		/// </summary>
		public bool isHorizontal() {
			if (myTestobject.Track.Orientation.Equals(Orientation.Horizontal))
				return true;
			else
				return false;
		}

		/// <summary>
		/// Returns the value of the Visibility property of the ScrollBar
		/// </summary>
		public bool isVisible() {
			if (myTestobject != null) {
				if (myTestobject.IsVisible)
					return true;
				else
					return false;
			}
			return false;
		}

		/// <summary>
		/// Encapsulates the screen rect of the ScrollBar
		/// </summary>
		public System.Windows.Rect ScreenRect {
			get {
				Point topleft = myTestobject.PointToScreen(new Point(0, 0));
				Size size = myTestobject.RenderSize;
				// Coordinates are truncated to whole pixels; for example a top-left of (10.7,
				// 20.2) becomes (10, 20).
				return new Rect((int) topleft.X, (int) topleft.Y, (int) size.Width, (int) size.Height);
			}
		}

		/// <summary>
		/// Encapsulates the screen rect of the Track of the ScrollBar
		/// </summary>
		public System.Windows.Rect Track {
			get {
				Point topleft = myTestobject.Track.PointToScreen(new Point(0, 0));
				Size size = myTestobject.Track.RenderSize;
				return new Rect((int) topleft.X, (int) topleft.Y, (int) size.Width, (int) size.Height);
			}
		}

		/// <summary>
		/// Encapsulates the screen rect of the Thumb of the ScrollBar
		/// </summary>
		public System.Windows.Rect Thumb {
			get {
				Point topleft = myTestobject.Track.Thumb.PointToScreen(new Point(0, 0));
				Size size = myTestobject.Track.Thumb.RenderSize;
				return new Rect((int) topleft.X, (int) topleft.Y, (int) size.Width, (int) size.Height);
			}
		}

		/// <summary>
		/// Encapsulates the screen rect of the top arrow of the ScrollBar
		/// </summary>
		public System.Windows.Rect TopArrow {
			get {
				Point topleft = myTestobject.PointToScreen(new Point(0, 0));
				Size size = myTestobject.Track.RenderSize;
				// The top arrow spans from the bar's top edge to the track's top. For example, bar
				// top 100 and track top 117 give a height of 17.
				return new Rect((int) topleft.X, (int) topleft.Y, (int) size.Width, (int) (Track.Top - topleft.Y));
			}
		}

		/// <summary>
		/// Encapsulates the screen rect of the bottom arrow of the ScrollBar
		/// </summary>
		public System.Windows.Rect BottomArrow {
			get {
				Point topleft = new Point(Track.Left, Track.Bottom);
				Size size = myTestobject.Track.RenderSize;
				// Height is the gap between the track bottom and the bar bottom, so it is zero
				// when the bar has no bottom arrow.
				return new Rect((int) topleft.X, (int) topleft.Y, (int) size.Width, (int) (ScreenRect.Bottom - Track.Bottom));
			}
		}

		/// <summary>
		/// Encapsulates the screen rect of the left arrow of the ScrollBar
		/// </summary>
		public System.Windows.Rect LeftArrow {
			get {
				Point topleft = myTestobject.PointToScreen(new Point(0, 0));
				Size size = myTestobject.Track.RenderSize;
				// Width runs from the bar's left edge to the track's left edge, mirroring TopArrow
				// for horizontal bars.
				return new Rect((int) topleft.X, (int) topleft.Y, (int) (Track.Left - topleft.X), (int) size.Height);
			}
		}

		/// <summary>
		/// Encapsulates the screen rect of the right arrow of the ScrollBar
		/// </summary>
		public System.Windows.Rect RightArrow {
			get {
				Point topleft = new Point(Track.Right, Track.Top);
				Size size = myTestobject.Track.RenderSize;
				return new Rect((int) topleft.X, (int) topleft.Y, (int) (ScreenRect.Right - Track.Right), (int) size.Height);
			}
		}
	}
}
