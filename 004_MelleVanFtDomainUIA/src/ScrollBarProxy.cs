/*
 * Represents a UI Automation scroll bar whose parts (two line buttons, two page regions and the
 * thumb) are recorded as named Location subitems rather than as child test objects. When recording
 * a click, the part under the point is named first by its automation id and then by its position
 * among its siblings. On playback, a name is turned back into one of five children read in order.
 * Before the mouse goes down on the thumb, the bounding rectangles of all five parts are cached,
 * so that a later drag can be expressed as start and end locations with points taken against those
 * rectangles. Actions are recorded as ignored when the parent has no matching scroll bar child.
 */
using System.Collections;
using System.Windows;
using System.Windows.Automation;

using MelleVan.Ft.Script;
using MelleVan.Ft.Sys;
using MelleVan.Ft.Util;

namespace MelleVan.Ft.Domain.UIA
{
	public class ScrollBarProxy : ControlWithSubobjectsProxy
	{
		/// <summary>
		/// Slot indexes into the array built by GetScrollBarButtons, which expects children in this
		/// order: decrease button, page-decrease region, thumb, page-increase region, increase
		/// button. CHILD_COUNT is the number of slots.
		/// </summary>
		private static int POS_DECREASE = 0;
		private static int POS_LARGEDECREASE = 1;
		private static int POS_THUMB = 2;
		private static int POS_LARGEINCREASE = 3;
		private static int POS_INCREASE = 4;
		private static int CHILD_COUNT = 5;

		/// <summary>
		/// Screen rectangles of the five parts, filled by SetRectCache when the thumb is pressed
		/// and read by SetDrag through the two PreDown helpers. Until they are set they hold the
		/// default Rect.
		/// </summary>
		private Rect smallIncRect;
		private Rect smallDecRect;
		private Rect largeIncRect;
		private Rect largeDecRect;
		private Rect thumbRect;

		public ScrollBarProxy(UIATestDomainImplementation domain, object theTestObject) : base(domain, theTestObject)
		{
		}

		public override string GetRole()
		{
			return "ScrollBar";
		}

		/// <summary>
		/// Returning null keeps the scroll bar parts from being exposed as child test objects; they
		/// are reached through Location subitems instead.
		/// </summary>
		public override ProxyTestObject[] GetChildren()
		{
			if (FtDebug.DEBUG)
			{
				debug.debug("Scrollbar, GetChildren, returning nothing.");
			}
			return null;
		}

		protected override void SetMethodSpecification(IMouseActionInfo action, string method, ArrayList args, ScriptCommandFlags flags)
		{
			//check to see if there is a scrollbar present
			AutomationElement parent = TreeWalker.ControlViewWalker.GetParent(myTestObject);
			AutomationElement temp = parent;
			// Looks among the parent's direct children for an element with the same control type,
			// orientation, automation id and class name as this scroll bar. If none is found, the
			// action gets an Ignore specification instead of the base one.
			AutomationElement found = temp.FindFirst(TreeScope.Children, new AndCondition(
				new PropertyCondition(AutomationElement.ControlTypeProperty, myTestObject.Current.ControlType),
				new PropertyCondition(AutomationElement.OrientationProperty, myTestObject.Current.Orientation),
				new PropertyCondition(AutomationElement.AutomationIdProperty, myTestObject.Current.AutomationId),
				new PropertyCondition(AutomationElement.ClassNameProperty, myTestObject.Current.ClassName)));

			if (found != null)
			{
				base.SetMethodSpecification(action, method, args, flags);
			}
			else
			{
				if (FtDebug.DEBUG)
				{
					debug.warning("ScrollBarProxy, SetMethodSpecification, wi7809");
				}
				action.SetActionMethodSpecification(MethodSpecification.Ignore(Message.Fmt("html.document.ignore_scrollbar")));
			}
		}

		protected override ArrayList GetActionArgs(System.Drawing.Point point)
		{
			ArrayList args = new ArrayList();
			Point automPoint = new Point(point.X,point.Y);
			// Converts the drawing point to a WPF point and asks UI Automation which element is on
			// screen there; that element is the part the click landed on.
			AutomationElement subitemElementAtPoint = AutomationElement.FromPoint(automPoint);
			if (FtDebug.DEBUG)
        {
				debug.Debug("ScrollBarProxy, GetActionArgs, subitemElementAtPoint : " + subitemElementAtPoint.Current.ControlType.ProgrammaticName);
			}
			Subitem scrollbarLoc = GetScrollbarLocation(subitemElementAtPoint);
			
			// When no part can be named, the click is recorded with an empty argument list.
			if (scrollbarLoc != null)
			{
				args.Add(scrollbarLoc);
			}
			return args;
		}

		private Subitem GetScrollbarLocation(AutomationElement element)
		{
			if (element == null)
				return null;

			string automationId = element.Current.AutomationId;
			if (FtDebug.DEBUG)
			{
				debug.debug("ScrollBarProxy, GetScrollbarLocation : " + automationId + " : " + element.Current.ControlType.ProgrammaticName);
			}
		
			// Automation id is tried first; an unrecognised id falls back to working out the part
			// from where it sits among its siblings.
			Subitem loc = GetLocationFromAutomationID(automationId);
			if (loc == null)
			{
				if (FtDebug.DEBUG)
				{
					debug.debug("ScrollBarProxy, GetScrollbarLocation, could not find location from the automation id.");
				}
				loc = GetLocationFromHierarchy(element);
			}
			return loc;
		}

		/// <summary>
		/// Maps the nine known part ids to location names: vertical parts get UP/DOWN names,
		/// horizontal parts get LEFT/RIGHT names, and both thumb ids give THUMB. Any other id,
		/// including null, gives null.
		/// </summary>
		private Subitem GetLocationFromAutomationID(string automationId)
		{
			if ("VerticalSmallDecrease".Equals(automationId))
				return new Location("SCROLL_UPBUTTON");
			if ("VerticalLargeDecrease".Equals(automationId))
				return new Location("SCROLL_UP");
			if ("VerticalLargeIncrease".Equals(automationId))
				return new Location("SCROLL_DOWN");
			if ("VerticalSmallIncrease".Equals(automationId))
				return new Location("SCROLL_DOWNBUTTON");
	    
			if ("HorizontalSmallDecrease".Equals(automationId))
				return new Location("SCROLL_LEFTBUTTON");
			if ("HorizontalLargeDecrease".Equals(automationId))
				return new Location("SCROLL_LEFT");
			if ("HorizontalLargeIncrease".Equals(automationId))
				return new Location("SCROLL_RIGHT");
			if ("HorizontalSmallIncrease".Equals(automationId))
				return new Location("SCROLL_RIGHTBUTTON");
                
			if ("VerticalThumb".Equals(automationId) || "HorizontalThumb".Equals(automationId))
				return new Location("THUMB");

			return null;
		}

		/// <summary>
		/// Names a part by position: the last child is the increase button, the first child is the
		/// decrease button, and a part just before or after the Thumb is the page region on that
		/// side. Example: in a vertical bar, an element whose next sibling is the Thumb gives
		/// SCROLL_UP. The next-sibling check comes first, so a lone child counts as the increase
		/// button. Returns null when the orientation is neither value or the element has no end or
		/// thumb neighbour.
		/// </summary>
		private Subitem GetLocationFromHierarchy(AutomationElement element)
		{
			OrientationType orientation = myTestObject.Current.Orientation;
			if (element == null)
				return null;

			if (FtDebug.DEBUG)
			{
				debug.debug("ScrollBarProxy, GetLocationFromHierarchy : " + element.Current.ControlType.ProgrammaticName + ", " + orientation);
			}

			if (ControlType.Thumb.Equals(element.Current.ControlType))
				return new Location("THUMB");

			AutomationElement prevSibling = TreeWalker.ControlViewWalker.GetPreviousSibling(element);
			AutomationElement nextSibling = TreeWalker.ControlViewWalker.GetNextSibling(element);

			if (orientation == OrientationType.Horizontal)
			{
				if (nextSibling == null)
					return new Location("SCROLL_RIGHTBUTTON");
				if (prevSibling == null)
					return new Location("SCROLL_LEFTBUTTON");
				if (ControlType.Thumb.Equals(nextSibling.Current.ControlType))
					return new Location("SCROLL_LEFT");
				if (ControlType.Thumb.Equals(prevSibling.Current.ControlType))
					return new Location("SCROLL_RIGHT");
			}
			else if (orientation == OrientationType.Vertical)
			{
				if (nextSibling == null)
					return new Location("SCROLL_DOWNBUTTON");
				if (prevSibling == null)
					return new Location("SCROLL_UPBUTTON");
				if (ControlType.Thumb.Equals(nextSibling.Current.ControlType))
					return new Location("SCROLL_UP");
				if (ControlType.Thumb.Equals(prevSibling.Current.ControlType))
					return new Location("SCROLL_DOWN");
			}

			return null;
		}


		/// <summary>
		/// Copies control-view children in order into five slots. It stops early when the children
		/// run out or when the third child is not a Thumb. Example: a bar with only decrease
		/// button, thumb and increase button breaks at slot 2, because the increase button is not a
		/// Thumb, and returns null. Children beyond the fifth are ignored.
		/// </summary>
		private AutomationElement[] GetScrollBarButtons()
		{
			AutomationElement[] children = new AutomationElement[CHILD_COUNT];
			AutomationElement child = TreeWalker.ControlViewWalker.GetFirstChild(myTestObject);
			int pos = 0;
			while (pos < CHILD_COUNT && child != null)
			{
				if (pos == POS_THUMB)
				{
					if (!ControlType.Thumb.Equals(child.Current.ControlType))
					{
                        if (FtDebug.DEBUG)
                        {
                            debug.warning("ScrollBarProxy, GetScrollBarButtons, invalid thumb location : " + child.Current.ControlType.ProgrammaticName);
                        }
                        break;
					}
				}
				children[pos] = child;
				pos++;
				child = TreeWalker.ControlViewWalker.GetNextSibling(child);
			}

			// Slots are filled from the front without gaps, so an empty last slot means fewer than
			// five valid parts and the whole layout is rejected.
			if (children[children.Length - 1] == null)
			{
				if (FtDebug.DEBUG)
				{
					debug.warning("ScrollBarProxy, GetScrollBarButtons, doesnt look like a regular scroll");
				}
				return null;
			}

			return children;
		}

		/// <summary>
		/// Turns a recorded Location back into a child element. Horizontal and vertical names for
		/// the same part share one slot, so SCROLL_LEFT and SCROLL_UP both give slot 1. A
		/// non-Location subitem, an unknown name, or a bar without the five-part layout raises
		/// UnsupportedSubitemException.
		/// </summary>
		protected override AutomationElement FindSubItemElement(Subitem subitem)
		{
			if (FtDebug.DEBUG)
			{
				debug.debug("ScrollBarProxy, findSubItemElement : " + subitem);
			}

			if (subitem is Location)
			{
				Location location = (Location)subitem;
				AutomationElement[] children = GetScrollBarButtons();
				if (children != null)
				{
					if ("SCROLL_LEFTBUTTON".Equals(location.GetLocation()) || "SCROLL_UPBUTTON".Equals(location.GetLocation()))
					{
						return children[POS_DECREASE];
					}
					else if ("SCROLL_LEFT".Equals(location.GetLocation()) || "SCROLL_UP".Equals(location.GetLocation()))
					{
						return children[POS_LARGEDECREASE];
					}
					else if ("THUMB".Equals(location.GetLocation()))
					{
						return children[POS_THUMB];
					}
					else if ("SCROLL_RIGHT".Equals(location.GetLocation()) || "SCROLL_DOWN".Equals(location.GetLocation()))
					{
						return children[POS_LARGEINCREASE];
					}
					else if ("SCROLL_RIGHTBUTTON".Equals(location.GetLocation()) || "SCROLL_DOWNBUTTON".Equals(location.GetLocation()))
					{
						return children[POS_INCREASE];
					}
				}
			}

			throw new UnsupportedSubitemException(subitem);
		}

		protected override void ProcessPreDownMouseEvent(IMouseActionInfo action)
		{
			if (FtDebug.DEBUG)
			{
				debug.debug("ScrollBarProxy, ProcessPreDownMouseEvent.");
			}
			base.ProcessPreDownMouseEvent(action);
			// Runs after the base pre-down handling; SetRectCache reads clickArgs, whose first
			// entry must name the pressed part by then.
			SetRectCache();
		}

		protected void SetRectCache()
		{
			if (FtDebug.DEBUG)
			{
				debug.debug("ScrollBarProxy, SetRecordCache.");
			}
			// The rectangles are refreshed only when the first click argument is the THUMB
			// location and the five-part layout is found. Otherwise the earlier values stay in
			// place.
			if (clickArgs != null && clickArgs.Count > 0)
			{
				if (FtDebug.DEBUG)
				{
					debug.debug("ScrollBarProxy, SetRecordCache, clickargs set.");
				}
				Subitem subitem = (Subitem)clickArgs[0];
				AutomationElement[] children = GetScrollBarButtons();
				if (subitem is Location && "THUMB".Equals(((Location)subitem).GetLocation()))
				{
					if (children != null)
					{
						largeIncRect = children[POS_LARGEINCREASE].Current.BoundingRectangle;
						largeDecRect = children[POS_LARGEDECREASE].Current.BoundingRectangle;
						smallIncRect = children[POS_INCREASE].Current.BoundingRectangle;
						smallDecRect = children[POS_DECREASE].Current.BoundingRectangle;
						thumbRect = children[POS_THUMB].Current.BoundingRectangle;
						if (FtDebug.DEBUG)
						{
							debug.debug("ScrollBarProxy, SetRecordCache, rects set : li=" + largeIncRect + ", ld=" + largeDecRect + ", si="
									+ smallIncRect + ", sd=" + smallDecRect + ", t=" + thumbRect);
						}
					}
				}
			}
		}

		/// <summary>
		/// Returns the cached rectangle for a location name, with both orientations' names mapped
		/// to the same rectangle. Unknown names give Rect.Empty.
		/// </summary>
		private Rect GetPreDownRectFromLocation(Location location)
		{
			if (FtDebug.DEBUG)
			{
				debug.debug("ScrollBarProxy, GetRectFromLocation : " + location);
			}

			string locString = location.GetLocation();
			if ("THUMB".Equals(locString))
				return thumbRect;
			if ("SCROLL_UPBUTTON".Equals(locString) || "SCROLL_LEFTBUTTON".Equals(locString))
				return smallDecRect;
			if ("SCROLL_UP".Equals(locString) || "SCROLL_LEFT".Equals(locString))
				return largeDecRect;
			if ("SCROLL_DOWNBUTTON".Equals(locString) || "SCROLL_RIGHTBUTTON".Equals(locString))
				return smallIncRect;
			if ("SCROLL_DOWN".Equals(locString) || "SCROLL_RIGHT".Equals(locString))
				return largeIncRect;

			return Rect.Empty;
		}

		/// <summary>
		/// Hit-tests the point against the cached rectangles, thumb first, and then page regions
		/// before buttons. The bar's current orientation chooses between LEFT/RIGHT and UP/DOWN
		/// names. Returns null when no rectangle holds the point or the orientation is neither
		/// value.
		/// </summary>
		private Location GetPreDownScrollbarLocation(System.Drawing.Point pt)
		{
			if (FtDebug.DEBUG)
			{
				debug.debug("ScrollBarProxy, GetPredownScrollbarLocation : " + pt);
			}

			if (thumbRect.Contains(pt.X, pt.Y))
			{
				return new Location("THUMB");
			}

			OrientationType orientation = myTestObject.Current.Orientation;
			if (OrientationType.Horizontal.Equals(orientation))
			{
				if (largeDecRect.Contains(pt.X, pt.Y))
					return new Location("SCROLL_LEFT");
				if (smallDecRect.Contains(pt.X, pt.Y))
					return new Location("SCROLL_LEFTBUTTON");
				if (largeIncRect.Contains(pt.X, pt.Y))
					return new Location("SCROLL_RIGHT");
				if (smallIncRect.Contains(pt.X, pt.Y))
					return new Location("SCROLL_RIGHTBUTTON");
			}
			else if (OrientationType.Vertical.Equals(orientation))
			{
				if (largeDecRect.Contains(pt.X, pt.Y))
					return new Location("SCROLL_UP");
				if (smallDecRect.Contains(pt.X, pt.Y))
					return new Location("SCROLL_UPBUTTON");
				if (largeIncRect.Contains(pt.X, pt.Y))
					return new Location("SCROLL_DOWN");
				if (smallIncRect.Contains(pt.X, pt.Y))
					return new Location("SCROLL_DOWNBUTTON");
			}
			return null;
		}

		/// <summary>
		/// A drag that starts inside the cached thumb rectangle and ends over some cached part
		/// becomes a "drag" method with four arguments. Example: a thumb press released over the
		/// page-increase region of a vertical bar gives [THUMB, point from thumbRect, SCROLL_DOWN,
		/// point from largeIncRect]. Any other drag goes to the base handling.
		/// </summary>
		protected override ArrayList SetDrag(IMouseActionInfo action, int modifiers, System.Drawing.Point firstPoint, System.Drawing.Point nthPoint)
		{
			if (FtDebug.DEBUG)
			{
				debug.debug("ScrollBarProxy, SetDrag : firstPoint=" + firstPoint + " secondPoint=" + nthPoint);
			}
			Location firstLoc = GetPreDownScrollbarLocation(firstPoint);
			Location lastLoc = GetPreDownScrollbarLocation(nthPoint);
			if (FtDebug.DEBUG)
			{
				debug.debug("ScrollBarProxy, Thumb drag : firstLoc=" + firstLoc + " lastLoc=" + lastLoc);
			}

			if (firstLoc != null && lastLoc != null && "THUMB".Equals(firstLoc.GetLocation()))
			{
				ArrayList coordList = new ArrayList();
				currentMethod = "drag";

				coordList.Add(firstLoc);
				// GetPointAtRect converts each screen point using the rectangle of the part it
				// lies in, so the start uses thumbRect and the end uses the rectangle of the end
				// location.
				System.Drawing.Point firstPointRelative = GetPointAtRect(thumbRect, firstPoint);
				coordList.Add(firstPointRelative);
				coordList.Add(lastLoc);
				Rect lastRect = GetPreDownRectFromLocation(lastLoc);
				System.Drawing.Point lastPointRelative = GetPointAtRect(lastRect, nthPoint);
				coordList.Add(lastPointRelative);

				if (FtDebug.DEBUG)
				{
					debug.debug("ScrollBarProxy, Thumb drag set : pt1=" + firstPointRelative + " pt2=" + lastPointRelative);
				}
				return coordList;
			}
			else
			{
				return base.SetDrag(action, modifiers, firstPoint, nthPoint);
			}
		}
	}
}
