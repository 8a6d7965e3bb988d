// Stand-in for the host test tool: the .NET domain's proxy of a control with subitems (cells, items,
// headers ...). A script names a subitem; FindSubitem finds it (a SubitemInfo with its rectangle,
// relative to the control's client area or, for a non-client subitem, to its screen rectangle),
// and the click goes to the screen at the subitem's visible centre, or at the recorded point in it;
// every step recorded on subitems plays back through the member of its name. The base knows the
// parts of the control's own scroll bars; subclasses add their subitems.
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using MelleVan.Ft.Script;
using MelleVan.Ft.Sys;
using Point = System.Drawing.Point;

namespace MelleVan.Ft.Domain.Net
{
	public partial class ControlWithSubobjectsProxy : ControlProxy
	{
		public ControlWithSubobjectsProxy(NetTestDomainImplementation domain, IChannel channel, object theTestObject) : base(domain, channel, theTestObject)
		{
		}

		public override string GetTestObjectClassName()
		{
			return "GuiSubitemTestObject";
		}

		// ----- finding subitems ---------------------------------------------------------------

		/// <summary>A part of one of the control's own scroll bars.</summary>
		protected class ScrollSubitemInfo : SubitemInfo
		{
			private readonly Location location;

			public ScrollSubitemInfo(Location location)
			{
				this.location = location;
				SetClientSubitem(false);
			}
		}

		/// <summary>The subitem named <paramref name="subitem"/>; the base knows the scroll-bar parts (Location).</summary>
		protected virtual SubitemInfo FindSubitem(Subitem subitem)
		{
			Location location = subitem as Location;
			if (location == null || !location.IsScrollLocation())
				throw new UnsupportedSubitemException(subitem);
			ScrollSubitemInfo info = new ScrollSubitemInfo(location);
			info.SetSubitemRect(GetScrollPartRect(location));
			return info;
		}

		/// <summary>The rectangle of a scroll-bar part, relative to the control's screen rectangle.</summary>
		private Rectangle GetScrollPartRect(Location location)
		{
			bool vertical = location.IsScrollUp() || location.IsScrollDown() || location.IsScrollUpButton()
				|| location.IsScrollDownButton() || location.IsVerticalScrollElevator();
			NCScrollBar bar = new NCScrollBar(GetControl(), vertical);
			Rectangle part;
			if (location.IsScrollUpButton()) part = bar.TopArrow;
			else if (location.IsScrollDownButton()) part = bar.BottomArrow;
			else if (location.IsScrollLeftButton()) part = bar.LeftArrow;
			else if (location.IsScrollRightButton()) part = bar.RightArrow;
			else if (location.IsVerticalScrollElevator() || location.IsHorizontalScrollElevator()) part = bar.Thumb;
			else if (location.IsScrollUp()) part = Rectangle.FromLTRB(bar.TopArrow.Left, bar.TopArrow.Bottom, bar.TopArrow.Right, bar.Thumb.Top);
			else if (location.IsScrollDown()) part = Rectangle.FromLTRB(bar.BottomArrow.Left, bar.Thumb.Bottom, bar.BottomArrow.Right, bar.BottomArrow.Top);
			else if (location.IsScrollLeft()) part = Rectangle.FromLTRB(bar.LeftArrow.Right, bar.LeftArrow.Top, bar.Thumb.Left, bar.LeftArrow.Bottom);
			else part = Rectangle.FromLTRB(bar.Thumb.Right, bar.RightArrow.Top, bar.RightArrow.Left, bar.RightArrow.Bottom);
			if (part.Width <= 0 || part.Height <= 0)
				return Rectangle.Empty;
			Rectangle screen = GetScreenRectangle();
			part.Offset(-screen.X, -screen.Y);
			return part;
		}

		/// <summary>True for a part of the control's own scroll bars.</summary>
		protected bool IsScrollSubitem(SubitemInfo info)
		{
			return info is ScrollSubitemInfo;
		}

		/// <summary>The object of the application that stands for the subitem.</summary>
		public virtual object GetSubitem(Subitem subitem)
		{
			throw new UnsupportedSubitemException(subitem);
		}

		/// <summary>The subitem's rectangle as found (relative to the client area, or to the screen rectangle for a non-client subitem).</summary>
		public virtual Rectangle GetSubitemRect(SubitemInfo info)
		{
			return info.GetSubitemRect();
		}

		protected virtual Rectangle GetSubitemRect(Subitem subitem)
		{
			Location location = subitem as Location;
			if (location == null || !location.IsScrollLocation())
				throw new UnsupportedSubitemException(subitem);
			return GetScrollPartRect(location);
		}

		/// <summary>The subitem's screen rectangle, clipped to what is shown; NullRectangle when none of it is.</summary>
		public virtual Rectangle GetClippedSubitemRect(SubitemInfo info)
		{
			Rectangle rect = GetSubitemRect(info);
			if (info.IsClientSubitem())
			{
				rect.Intersect(GetClientRectangle());
				rect = RectangleToScreen(rect);
			}
			else
			{
				Rectangle screen = GetScreenRectangle();
				rect.Offset(screen.X, screen.Y);
			}
			rect.Intersect(GetClippedScreenRectangle());
			if (rect.Width == 0 || rect.Height == 0)
				rect = NullRectangle;
			return rect;
		}

		/// <summary>The point to act on in the subitem's clipped screen rectangle: its centre.</summary>
		protected Point FindSubitemPoint(SubitemInfo info, Rectangle rect)
		{
			return new Point(rect.X + rect.Width / 2, rect.Y + rect.Height / 2);
		}

		// ----- scrolling subitems into view ---------------------------------------------------

		/// <summary>Brings the subitem into view and gives its clipped screen rectangle; the base cannot scroll.</summary>
		public virtual Rectangle ScrollIntoView(SubitemInfo info)
		{
			return GetClippedSubitemRect(info);
		}

		/// <summary>The screen point at <paramref name="pt"/> in the subitem, scrolled into view first when none of it is shown and it can be; Point.Empty when that point is not shown.</summary>
		protected virtual Point ScrollIntoView(SubitemInfo info, Point pt)
		{
			Rectangle shown = GetClippedSubitemRect(info);
			if ((shown.Width == 0 || shown.Height == 0) && CanScrollIntoView(info, pt, info, pt))
				shown = ScrollIntoView(info);
			Rectangle rect = GetSubitemRect(info);
			Point origin = info.IsClientSubitem() ? PointToScreen(rect.Location) : rect.Location + (Size)GetScreenRectangle().Location;
			Point screenPt = new Point(origin.X + pt.X, origin.Y + pt.Y);
			return shown.Contains(screenPt) ? screenPt : Point.Empty;
		}

		protected virtual bool CanScrollIntoView(SubitemInfo info1, SubitemInfo info2)
		{
			return false;
		}

		protected virtual bool CanScrollIntoView(SubitemInfo info1, Point pt1, SubitemInfo info2, Point pt2)
		{
			return false;
		}

		// ----- playback -----------------------------------------------------------------------

		public override void Click(MouseModifiers modifiers, Subitem subitem)
		{
			Click(modifiers, subitem, false);
		}

		/// <summary>Clicks the centre of the subitem's visible part, scrolling it into view first when it is hidden.</summary>
		public virtual void Click(MouseModifiers modifiers, Subitem subitem, bool needComeback)
		{
			BaseChannelScreen.NClick(1, modifiers, GetScreenPoint(subitem), needComeback);
		}

		/// <summary>A drag named by one subitem; the base knows none.</summary>
		public virtual void Drag(MouseModifiers modifiers, Subitem subitem)
		{
			throw new UnsupportedSubitemException(subitem);
		}

		public void Drag(Subitem subitem) { Drag(MouseModifiers.Left(), subitem); }

		/// <summary>The subitem as found, the control made ready first.</summary>
		private SubitemInfo FindSubitemForAction(Subitem subitem)
		{
			GetObjectReadyForAction();
			SubitemInfo info = FindSubitem(subitem);
			if (info == null)
				throw new SubitemNotFoundException(subitem);
			return info;
		}

		/// <summary>The screen point at the centre of the subitem's visible part, scrolled into view first when it is hidden (plays back getScreenPoint).</summary>
		public Point GetScreenPoint(Subitem subitem)
		{
			SubitemInfo info = FindSubitemForAction(subitem);
			Rectangle rect = GetClippedSubitemRect(info);
			if ((rect.Width == 0 || rect.Height == 0) && CanScrollIntoView(info, info))
				rect = ScrollIntoView(info);
			if (rect.Width == 0 || rect.Height == 0)
				throw new UnableToPerformActionException("No point found for subobject");
			return FindSubitemPoint(info, rect);
		}

		/// <summary>The screen point at <paramref name="pt"/> in the subitem (from its top-left corner), brought into view (plays back getScreenPoint).</summary>
		public Point GetScreenPoint(Subitem subitem, Point pt)
		{
			Point screenPt = ScrollIntoView(FindSubitemForAction(subitem), pt);
			if (screenPt.IsEmpty)
				throw new UnableToPerformActionException("No point found for subobject");
			return screenPt;
		}

		// ----- playback of recorded steps on subitems (a subitem, or a subitem and a point in it;
		// a drag's other end may be a client point) ---------------------------------------------

		public void Click(Subitem subitem, Point pt) { Click(MouseModifiers.Left(), subitem, pt); }
		public void Click(MouseModifiers modifiers, Subitem subitem, Point pt) { BaseChannelScreen.Click(modifiers, GetScreenPoint(subitem, pt)); }
		public void DoubleClick(Subitem subitem) { DoubleClick(MouseModifiers.Left(), subitem); }
		public void DoubleClick(MouseModifiers modifiers, Subitem subitem) { BaseChannelScreen.DoubleClick(modifiers, GetScreenPoint(subitem)); }
		public void DoubleClick(Subitem subitem, Point pt) { DoubleClick(MouseModifiers.Left(), subitem, pt); }
		public void DoubleClick(MouseModifiers modifiers, Subitem subitem, Point pt) { BaseChannelScreen.DoubleClick(modifiers, GetScreenPoint(subitem, pt)); }
		public void NClick(int clickCount, MouseModifiers modifiers, Subitem subitem) { BaseChannelScreen.NClick(clickCount, modifiers, GetScreenPoint(subitem)); }
		public void NClick(int clickCount, MouseModifiers modifiers, Subitem subitem, Point pt) { BaseChannelScreen.NClick(clickCount, modifiers, GetScreenPoint(subitem, pt)); }

		public void Drag(Subitem subitem1, Subitem subitem2) { Drag(MouseModifiers.Left(), subitem1, subitem2); }
		public void Drag(MouseModifiers modifiers, Subitem subitem1, Subitem subitem2) { BaseChannelScreen.Drag(modifiers, GetScreenPoint(subitem1), GetScreenPoint(subitem2)); }
		public void Drag(Subitem subitem1, Subitem subitem2, Point pt2) { Drag(MouseModifiers.Left(), subitem1, subitem2, pt2); }
		public void Drag(MouseModifiers modifiers, Subitem subitem1, Subitem subitem2, Point pt2) { BaseChannelScreen.Drag(modifiers, GetScreenPoint(subitem1), GetScreenPoint(subitem2, pt2)); }
		public void Drag(Subitem subitem1, Point pt1, Subitem subitem2) { Drag(MouseModifiers.Left(), subitem1, pt1, subitem2); }
		public void Drag(MouseModifiers modifiers, Subitem subitem1, Point pt1, Subitem subitem2) { BaseChannelScreen.Drag(modifiers, GetScreenPoint(subitem1, pt1), GetScreenPoint(subitem2)); }
		public void Drag(Subitem subitem1, Point pt1, Subitem subitem2, Point pt2) { Drag(MouseModifiers.Left(), subitem1, pt1, subitem2, pt2); }
		public void Drag(MouseModifiers modifiers, Subitem subitem1, Point pt1, Subitem subitem2, Point pt2) { BaseChannelScreen.Drag(modifiers, GetScreenPoint(subitem1, pt1), GetScreenPoint(subitem2, pt2)); }
		public void Drag(Point pt1, Subitem subitem2) { Drag(MouseModifiers.Left(), pt1, subitem2); }
		public void Drag(MouseModifiers modifiers, Point pt1, Subitem subitem2) { BaseChannelScreen.Drag(modifiers, GetScreenPoint(pt1), GetScreenPoint(subitem2)); }
		public void Drag(Point pt1, Subitem subitem2, Point pt2) { Drag(MouseModifiers.Left(), pt1, subitem2, pt2); }
		public void Drag(MouseModifiers modifiers, Point pt1, Subitem subitem2, Point pt2) { BaseChannelScreen.Drag(modifiers, GetScreenPoint(pt1), GetScreenPoint(subitem2, pt2)); }

		public void NClickDrag(int clickCount, MouseModifiers modifiers, Subitem subitem1, Subitem subitem2) { BaseChannelScreen.NClickDrag(clickCount, modifiers, GetScreenPoint(subitem1), GetScreenPoint(subitem2)); }
		public void NClickDrag(int clickCount, MouseModifiers modifiers, Subitem subitem1, Subitem subitem2, Point pt2) { BaseChannelScreen.NClickDrag(clickCount, modifiers, GetScreenPoint(subitem1), GetScreenPoint(subitem2, pt2)); }
		public void NClickDrag(int clickCount, MouseModifiers modifiers, Subitem subitem1, Point pt1, Subitem subitem2) { BaseChannelScreen.NClickDrag(clickCount, modifiers, GetScreenPoint(subitem1, pt1), GetScreenPoint(subitem2)); }
		public void NClickDrag(int clickCount, MouseModifiers modifiers, Subitem subitem1, Point pt1, Subitem subitem2, Point pt2) { BaseChannelScreen.NClickDrag(clickCount, modifiers, GetScreenPoint(subitem1, pt1), GetScreenPoint(subitem2, pt2)); }
		public void NClickDrag(int clickCount, MouseModifiers modifiers, Subitem subitem1, Point pt2) { BaseChannelScreen.NClickDrag(clickCount, modifiers, GetScreenPoint(subitem1), GetScreenPoint(pt2)); }
		public void NClickDrag(int clickCount, MouseModifiers modifiers, Subitem subitem1, Point pt1, Point pt2) { BaseChannelScreen.NClickDrag(clickCount, modifiers, GetScreenPoint(subitem1, pt1), GetScreenPoint(pt2)); }
		public void NClickDrag(int clickCount, MouseModifiers modifiers, Point pt1, Subitem subitem2) { BaseChannelScreen.NClickDrag(clickCount, modifiers, GetScreenPoint(pt1), GetScreenPoint(subitem2)); }
		public void NClickDrag(int clickCount, MouseModifiers modifiers, Point pt1, Subitem subitem2, Point pt2) { BaseChannelScreen.NClickDrag(clickCount, modifiers, GetScreenPoint(pt1), GetScreenPoint(subitem2, pt2)); }

		// screenPt: the drop point on the screen (see ControlProxy.DragToScreenPoint).
		public void DragToScreenPoint(Subitem subitem, Point screenPt) { DragToScreenPoint(MouseModifiers.Left(), subitem, screenPt); }
		public void DragToScreenPoint(MouseModifiers modifiers, Subitem subitem, Point screenPt) { BaseChannelScreen.DragToScreenPoint(modifiers, GetScreenPoint(subitem), screenPt); }
		public void DragToScreenPoint(Subitem subitem, Point pt, Point screenPt) { DragToScreenPoint(MouseModifiers.Left(), subitem, pt, screenPt); }
		public void DragToScreenPoint(MouseModifiers modifiers, Subitem subitem, Point pt, Point screenPt) { BaseChannelScreen.DragToScreenPoint(modifiers, GetScreenPoint(subitem, pt), screenPt); }
		public void NClickDragToScreenPoint(int clickCount, MouseModifiers modifiers, Subitem subitem, Point screenPt) { BaseChannelScreen.NClickDragToScreenPoint(clickCount, modifiers, GetScreenPoint(subitem), screenPt); }
		public void NClickDragToScreenPoint(int clickCount, MouseModifiers modifiers, Subitem subitem, Point pt, Point screenPt) { BaseChannelScreen.NClickDragToScreenPoint(clickCount, modifiers, GetScreenPoint(subitem, pt), screenPt); }

		public void Hover(Subitem subitem) { BaseChannelScreen.Hover(0, GetScreenPoint(subitem)); }
		public void Hover(Subitem subitem, Point pt) { BaseChannelScreen.Hover(0, GetScreenPoint(subitem, pt)); }

		// ----- recording ----------------------------------------------------------------------

		/// <summary>
		/// True when the current drag ends on a subitem of this control (drag(first, second));
		/// false when it ends elsewhere (dragToScreenPoint(first, getScreenPoint(second))).
		/// </summary>
		protected bool DragMethod
		{
			get { return currentMethod == "drag"; }
		}

		/// <summary>A drag between subitems: the press and release arguments, or null to record a plain drag.</summary>
		protected override ArrayList SetDrag(IMouseActionInfo action, int modifiers, Point firstPoint, Point nthPoint)
		{
			ArrayList args = GetScrollBarAndSubitemDragArgs(action, firstPoint, nthPoint);
			if (args == null)
				return base.SetDrag(action, modifiers, firstPoint, nthPoint);
			if (modifiers != 0 && modifiers != 1)
				args.Insert(0, new MouseModifiers(modifiers));
			return args;
		}

		/// <summary>
		/// The drag's arguments when it starts on a subitem: the press's subitem arguments followed
		/// by the release's, or by a getScreenPoint step naming the release point when the drag is
		/// not recorded as a drag between subitems.
		/// </summary>
		protected virtual ArrayList GetScrollBarAndSubitemDragArgs(IMouseActionInfo action, Point firstPoint, Point nthPoint)
		{
			ArrayList firstArgs = GetScrollBarAndSubitemFirstDragArgs(firstPoint);
			if (firstArgs == null || firstArgs.Count == 0)
				return null;
			ArrayList secondArgs = GetScrollBarAndSubitemSecondDragArgs(nthPoint);
			if (secondArgs == null || secondArgs.Count == 0)
				return null;
			SetCurrentMethod(firstArgs, secondArgs);
			if (!DragMethod)
			{
				action.SetActionMethodSpecification(MethodSpecification.ProxyMethod(this, "getScreenPoint", secondArgs.ToArray()));
				firstArgs.Add(action.GetActionMethodSpecification());
				return firstArgs;
			}
			firstArgs.AddRange(secondArgs);
			return firstArgs;
		}

		/// <summary>The arguments at the press point when they name a subitem, else null.</summary>
		protected ArrayList GetScrollBarAndSubitemFirstDragArgs(Point firstPoint)
		{
			ArrayList args = GetActionArgs(firstPoint);
			return args != null && args.Count > 0 && args[0] is Subitem ? args : null;
		}

		/// <summary>The arguments at the release point (a subitem, or a client point).</summary>
		protected ArrayList GetScrollBarAndSubitemSecondDragArgs(Point nthPoint)
		{
			return GetActionArgs(nthPoint);
		}

		/// <summary>drag when the release names a subitem too, else dragToScreenPoint.</summary>
		protected void SetCurrentMethod(ArrayList firstArgs, ArrayList secondArgs)
		{
			currentMethod = secondArgs.Count > 0 && secondArgs[0] is Subitem ? "drag" : "dragToScreenPoint";
		}
	}
}
