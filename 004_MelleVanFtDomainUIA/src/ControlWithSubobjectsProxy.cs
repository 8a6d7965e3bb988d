/*
 * Turns mouse actions aimed at a subitem of a UI Automation control into clicks, drags, hovers and
 * moves at concrete screen points. Each action resolves a subitem through FindSubItemElement,
 * which in this class returns null, so every subitem lookup here fails with
 * SubitemNotFoundException unless a subclass overrides it. Resolving a point follows a fixed
 * order: GetObjectReadyForAction, find the element, throw if it is missing, scroll it into view,
 * then compute either the centre or an offset from its top-left corner. The result is checked
 * against the element's visible rectangle before the screen action is sent through
 * BaseChannelScreen.
 */
using System;
using System.Windows.Automation;
using System.Drawing;

using MelleVan.Ft.Vp.Impl;
using MelleVan.Ft.Vp;

using MelleVan.Ft.Astf.UIA;
using MelleVan.Ft.Awt;
using MelleVan.Ft.Domain.UIA;
using MelleVan.Ft.Sys;

namespace MelleVan.Ft.Domain.UIA 
{
	using Object = System.Object;
	using MelleVan.Ft.Util;
 	using MelleVan.Ft.Script;
	using MelleVan.Ft.Object.Interfaces;
    using RftAutomation = System.Windows.Automation;

	/// <summary>
	/// Proxy for a control whose subitems can be located and acted on.
	/// </summary>
	public class ControlWithSubobjectsProxy : AutomationElementProxy, IGraphicalSubitem
    {
		//Constructors
     	public ControlWithSubobjectsProxy(UIATestDomainImplementation domain, Object theTestObject) : base( domain, theTestObject)
		{
		}
		
        /// <summary>
        /// Subclasses locate the subitem's element here. The public point and rectangle methods
        /// treat a null result as "not found" and throw SubitemNotFoundException. The debug message
        /// reads myTestObject.Current, so it needs a live element.
        /// </summary>
        protected virtual RftAutomation.AutomationElement FindSubItemElement(Subitem subitem) 
		{
			// default version just returns nothing.
			if(FtDebug.DEBUG)
				AutomationElementProxy.debug.warning("ControlWithSubobjectsProxy, " +
				 "FindSubItemElement called, returning nothing for : " + subitem + " : " + myTestObject.Current.ControlType.ProgrammaticName);
			return null;
		}

	    public override bool ShouldBeMapped() 
		{
		 	return true;
		}
		public override String GetTestObjectClassName() 
		{
			return "GuiSubitemTestObject";
		}

        /// <summary>
        /// The element is scrolled into view before it is measured. Without that, an off-screen
        /// subitem fails the IsShowing test inside IsPointInObject, and the call throws
        /// UnableToPerformActionException even though the subitem exists.
        /// </summary>
        public virtual Point GetScreenPoint(Subitem subitem)
		{
			GetObjectReadyForAction();
						
			if (FtDebug.DEBUG) 
				AutomationElementProxy.debug.debug("get screen point for subitem");
			RftAutomation.AutomationElement element = FindSubItemElement(subitem);
			if (element == null) 
				throw new SubitemNotFoundException(subitem);
			ScrollIntoView(element);
			return GetScreenPoint(element);
		}
	  
		/// <summary>
		/// Same order of steps as the overload above, but pt is an offset from the subitem's
		/// top-left corner rather than the centre.
		/// </summary>
		public virtual Point GetScreenPoint(Subitem subitem, Point pt)
		{
			GetObjectReadyForAction();
			
			if (FtDebug.DEBUG) 
				AutomationElementProxy.debug.debug("get screen point for subitem pt : " + pt);
			
			RftAutomation.AutomationElement element = FindSubItemElement(subitem);
			if (element == null) 
				throw new SubitemNotFoundException(subitem);
			ScrollIntoView(element);
			return GetScreenPoint(element, pt);
		}

        protected Point GetScreenPoint(RftAutomation.AutomationElement subitemElement, Point pt) 
		{
			Rectangle rect = GetScreenRectangle(subitemElement);

			if (FtDebug.DEBUG) 
				debug.Debug("ControlWithSubobjectsProxy, GetScreenPoint, pt, subitem Rect : " + rect);
			// The offset is added to the corner without checking it against the size. For a rect
			// at (100,200) sized 50x20, pt (5,5) gives (105,205), while pt (60,5) gives (160,205),
			// which lies outside and is rejected just below.
			Point screenPt = new Point(rect.X + pt.X, rect.Y + pt.Y);
			if (! IsPointInObject(subitemElement, screenPt)) 
			{
				if (FtDebug.DEBUG) 
					debug.warning("ControlWithSubobjectsProxy, GetScreenPoint pt, No point found for subobject : " 
					 + subitemElement.Current.ControlType.ProgrammaticName);
				throw new UnableToPerformActionException("No point found for subobject");
			}
			return screenPt;
		}
		
        protected Point GetScreenPoint(RftAutomation.AutomationElement subitemElement) 
		{
			Rectangle rect = GetScreenRectangle(subitemElement);

			if (FtDebug.DEBUG) 
				debug.debug("GetScreenPoint, subitem Rect : " + rect);
			// Integer division truncates the centre. A rect at (100,200) sized 50x20 gives
			// (125,210); a width of 51 still gives X 125.
			Point pt = new Point(rect.X + rect.Width / 2, rect.Y + rect.Height / 2);
			
			if (! IsPointInObject(subitemElement, pt)) 
			{
				if (FtDebug.DEBUG) 
					debug.warning("ControlWithSubobjectsProxy, GetScreenPoint, No point found for subobject : " 
					 + subitemElement.Current.ControlType.ProgrammaticName);
				throw new UnableToPerformActionException("No point found for subobject");
			}
			return pt;
		}

		/// <summary>
		/// Unlike GetScreenPoint, this does not scroll the element into view or test visibility.
		/// The rectangle can describe an off-screen position.
		/// </summary>
		public virtual Rectangle GetScreenRectangle(Subitem subitem)
		{
			GetObjectReadyForAction();

			if (FtDebug.DEBUG) 
				AutomationElementProxy.debug.debug("GetScreenRectangle, subitem : " + subitem);
	
            RftAutomation.AutomationElement element = FindSubItemElement(subitem);
			if (element == null) 
				throw new SubitemNotFoundException(subitem);
			
			return GetScreenRectangle(element);
		}
		
		
		/// <summary>
		/// Returns null in this class for any subitem.
		/// </summary>
		public virtual System.Object GetSubitem(Subitem subitem)
		{
			return null;
		}
		
		/// <summary>
		/// Click and DoubleClick map to NClick with a count of 1 or 2. The overloads without
		/// modifiers supply MouseModifiers.Left().
		/// </summary>
		public void Click(MouseModifiers modifiers, Subitem subitem, Point pt)
		{
			NClick(1, modifiers, subitem, pt, false);
		}
		
		public void Click(Subitem subitem, Point pt)
		{
			Click(MouseModifiers.Left(), subitem, pt);
		}
		
		public virtual void Click(MouseModifiers modifiers, Subitem subitem)
		{
			NClick(1, modifiers, subitem, false);
		}
		
		public virtual void Click(Subitem subitem)
        {
			Click(MouseModifiers.Left(), subitem);
		}
		
		public void DoubleClick(MouseModifiers modifiers, Subitem subitem, Point pt)
		{
			NClick(2, modifiers, subitem, pt, false);
		}
		
		public void DoubleClick(Subitem subitem, Point pt)
		{
			DoubleClick(MouseModifiers.Left(), subitem, pt);
		}
		
		public virtual void DoubleClick(MouseModifiers modifiers, Subitem subitem)
		{
			NClick(2, modifiers, subitem, false);
		}
		
		
		public virtual void DoubleClick(Subitem subitem)
		{
			DoubleClick(MouseModifiers.Left(), subitem);
		}
		
		public void Drag(MouseModifiers modifiers, Subitem subitem1, Point pt1, Subitem subitem2, Point pt2)
		{
			if (FtDebug.DEBUG)
				AutomationElementProxy.debug.debug("public void Drag(MelleVan.Ft.Script.MouseModifiers modifiers, MelleVan.Ft.Script.Subitem subitem1, System.Drawing.Point pt1, MelleVan.Ft.Script.Subitem subitem2, System.Drawing.Point pt2)");
			// Both points are resolved before the drag starts. A missing or hidden second subitem
			// throws before any mouse input is sent.
			Point point1 = GetScreenPoint(subitem1, pt1);
			Point point2 = GetScreenPoint(subitem2, pt2);
			BaseChannelScreen.Drag(modifiers, point1, point2);
		}
		
		public void Drag(Subitem subitem1, Point pt1, Subitem subitem2, Point pt2)
		{
			Drag(MouseModifiers.Left(), subitem1, pt1, subitem2, pt2);
		}
		
		public virtual void Drag(MouseModifiers modifiers, Subitem subitem1, Subitem subitem2)
		{
			if (FtDebug.DEBUG)
				AutomationElementProxy.debug.debug("public virtual void Drag(MelleVan.Ft.Script.MouseModifiers modifiers, MelleVan.Ft.Script.Subitem subitem1, MelleVan.Ft.Script.Subitem subitem2)");
			Point point1 = GetScreenPoint(subitem1);
			Point point2 = GetScreenPoint(subitem2);
			// Unlike the offset overload, this passes this and null as extra arguments to
			// BaseChannelScreen.Drag.
			BaseChannelScreen.Drag(modifiers, point1, point2, this, null);
		}
		
		public virtual void Drag(Subitem subitem1, Subitem subitem2)
		{
			Drag(MouseModifiers.Left(), subitem1, subitem2);
		}
		
		public virtual void Drag(MouseModifiers modifiers, Subitem subitem)
		{
			// The rectangle comes from GetScreenRectangle, so this drag skips the scroll and
			// IsPointInObject checks that the other drag overloads get through GetScreenPoint.
			Rectangle rect = GetScreenRectangle(subitem);
			if (rect.Width != 0 && rect.Height != 0)
			{
				// A two-pixel diagonal drag across the centre. For a rect at (100,200) sized
				// 50x20, it goes from (124,209) to (126,211).
				BaseChannelScreen.Drag(modifiers, new Point(rect.Left + rect.Width / 2 - 1, rect.Top + rect.Height / 2 - 1),
				  new Point(rect.Left + rect.Width / 2 + 1, rect.Top + rect.Height / 2 + 1));
			}
			else
			{
				// With a zero width or height, no mouse action happens and nothing is thrown. Only
				// a debug warning is written.
				if (FtDebug.DEBUG)
					AutomationElementProxy.debug.warning("Drag, subitem rect is 0 : " + subitem + " " + rect);
			}
		}
		
		public virtual void Drag(Subitem subitem)
		{
			Drag(MouseModifiers.Left(), subitem);
		}
		
		public void DragToScreenPoint(MouseModifiers modifiers, Subitem subitem, Point subitemPt, Point screenPt)
		{
			Point point1 = GetScreenPoint(subitem, subitemPt);
			// Only the start point depends on the subitem. screenPt is an absolute screen position
			// and is used as given.
			LLDragMouse(modifiers, point1, screenPt);
		}

        public void DragToScreenPoint(Subitem subitem, Point subitemPt, Point screenPt)
        {
            DragToScreenPoint(MouseModifiers.Left(), subitem, subitemPt, screenPt);
        }

        public void DragToScreenPoint(MouseModifiers modifiers, Subitem subitem, Point screenPt)
        {
            Point point1 = GetScreenPoint(subitem);
            LLDragMouse(modifiers, point1, screenPt);
        }

        public void DragToScreenPoint(Subitem subitem, Point screenPt)
        {
            DragToScreenPoint(MouseModifiers.Left(), subitem, screenPt);
        }


        public void Hover(Subitem subitem, Point pt)
        {
            // A delay of 0.0 seconds is passed to the delayed overload.
            Hover(0.0, subitem, pt);
        }

        public virtual void Hover(Subitem subitem)
        {
            Hover(0.0, subitem);
        }

        public void Hover(double secondDelay, Subitem subitem, Point pt)
        {
            if (FtDebug.DEBUG)
                AutomationElementProxy.debug.debug("Hover on " + subitem);
            Point point1 = GetScreenPoint(subitem, pt);
            // The point GetScreenPoint already checked against the subitem element is checked
            // again with the one-argument IsPointInObject overload. If that check fails, no hover
            // happens and UnableToPerformActionException is thrown.
            if (IsPointInObject(point1))
            {
                if (FtDebug.DEBUG)
                    AutomationElementProxy.debug.debug("point in object.");
                BaseChannelScreen.Hover(secondDelay, point1);
            }
            else
            {
                if (FtDebug.DEBUG)
                    AutomationElementProxy.debug.warning("ControlWithSubobjectsProxy, Hover pt, No point found for subobject : " + subitem);
                throw new UnableToPerformActionException("No point found for subobject");
            }
        }

        public virtual void Hover(double secondDelay, Subitem subitem)
        {
            if (FtDebug.DEBUG)
                AutomationElementProxy.debug.debug("Hover on " + subitem);
            Point point1 = GetScreenPoint(subitem);
            if (IsPointInObject(point1))
            {
                if (FtDebug.DEBUG)
                    AutomationElementProxy.debug.debug("point in object.");
                BaseChannelScreen.Hover(secondDelay, point1);
            }
            else
            {
                if (FtDebug.DEBUG)
                    AutomationElementProxy.debug.warning("ControlWithSubobjectsProxy, Hover, No point found for subobject : " + subitem);
                throw new UnableToPerformActionException("No point found for subobject");
            }
        }

        public virtual void MouseMove(Subitem subitem)
        {
            // The overloads without modifiers pass MouseModifiers.Left() even for a plain move.
            MouseMove(MouseModifiers.Left(), subitem);
        }
		
		public virtual void MouseMove(MouseModifiers modifiers, Subitem subitem)
        {
            Point point1 = GetScreenPoint(subitem);
            BaseChannelScreen.MouseMove(modifiers, point1);
        }

        public void MouseMove(Subitem subitem, Point subitemPt)
        {
            MouseMove(MouseModifiers.Left(), subitem, subitemPt);
        }

        public void MouseMove(MouseModifiers modifiers, Subitem subitem, Point pt)
        {
            Point point1 = GetScreenPoint(subitem, pt);
            BaseChannelScreen.MouseMove(modifiers, point1);
        }
		
        /// <summary>
        /// An off-screen element always gives false. Otherwise the test uses
        /// GetClippedScreenRectangle, not GetScreenRectangle. Rectangle.Contains includes the left
        /// and top edges but excludes the right and bottom ones: for (100,200) sized 50x20, point
        /// (149,219) is inside and (150,210) is not.
        /// </summary>
        public bool IsPointInObject(RftAutomation.AutomationElement element, Point pt) 
		{
			if (FtDebug.DEBUG)
				debug.debug("ControlWithSubobjectsProxy, IsPointInObject : " + element.Current.ControlType.ProgrammaticName + " " 
					+ element.Current.IsOffscreen + " " + pt);
			if (IsShowing(element))
				return GetClippedScreenRectangle(element).Contains(pt);
			return false;
		}

        public bool IsShowing(RftAutomation.AutomationElement element) 
		{
			// Visibility here depends only on the UI Automation IsOffscreen property. Size and
			// clipping are not considered.
			return ! element.Current.IsOffscreen;
		}

		/// <summary>
		/// Shared by Click and DoubleClick with an offset. The point is resolved, which can throw
		/// SubitemNotFoundException, then rechecked with the one-argument IsPointInObject before
		/// clickCount clicks are sent.
		/// </summary>
		protected virtual void NClick(int clickCount, MouseModifiers modifiers, Subitem subitem, Point pt, bool needComeback) 
		{
			if (FtDebug.DEBUG)
				AutomationElementProxy.debug.debug("NClick on " + subitem);
			Point point1 = GetScreenPoint(subitem, pt);
			if (IsPointInObject(point1)) 
			{
				if (FtDebug.DEBUG)
					AutomationElementProxy.debug.debug("point in object.");
				BaseChannelScreen.NClick(clickCount, modifiers, point1);
			}
			else
			{
				if (FtDebug.DEBUG)
					AutomationElementProxy.debug.warning("ControlWithSubobjectsProxy, NClick pt, No point found for subobject : " + subitem);
				throw new UnableToPerformActionException("No point found for subobject");
			}
		}
	
		/// <summary>
		/// Centre-point version of the method above. It follows the same resolve, recheck and throw
		/// sequence.
		/// </summary>
		protected virtual void NClick(int clickCount, MouseModifiers modifiers, Subitem subitem, bool needComeback) 
		{
			if (FtDebug.DEBUG)
				AutomationElementProxy.debug.debug("NClick on " + subitem);
			Point point1 = GetScreenPoint(subitem);
			if (IsPointInObject(point1)) 
			{
				if (FtDebug.DEBUG)
					AutomationElementProxy.debug.debug("point in object.");
				BaseChannelScreen.NClick(clickCount, modifiers, point1);
			}
			else
			{
				if (FtDebug.DEBUG)
					AutomationElementProxy.debug.warning("ControlWithSubobjectsProxy, NClick, No point found for subobject : " + subitem);
				throw new UnableToPerformActionException("No point found for subobject");
			}
		}

		/// <summary>
		/// Public entry that forwards with needComeback set to false.
		/// </summary>
		public void NClick(int clickCount, MouseModifiers modifiers, Subitem subitem, Point pt)
		{
			NClick(clickCount, modifiers, subitem, pt, false);
		}
		
		public void NClickDrag(int clickCount, MouseModifiers modifiers, Subitem subitem1, Point pt1, Subitem subitem2, Point pt2)
		{
			if (FtDebug.DEBUG)
				AutomationElementProxy.debug.debug("public void NClickDrag(int clickCount, MelleVan.Ft.Script.MouseModifiers modifiers, MelleVan.Ft.Script.Subitem subitem1, System.Drawing.Point pt1, MelleVan.Ft.Script.Subitem subitem2, System.Drawing.Point pt2)");
			// Both subitem points are resolved and checked before any input is sent.
			// BaseChannelScreen then clicks clickCount times at the first point and drags to the
			// second.
			Point point1 = GetScreenPoint(subitem1, pt1);
			Point point2 = GetScreenPoint(subitem2, pt2);
			BaseChannelScreen.NClickDrag(clickCount, modifiers, point1, point2);
		}
		
		public virtual void NClickDrag(int clickCount, MouseModifiers modifiers, Subitem subitem1, Subitem subitem2)
		{
			if (FtDebug.DEBUG)
				AutomationElementProxy.debug.debug("public virtual void NClickDrag(int clickCount, MelleVan.Ft.Script.MouseModifiers modifiers, MelleVan.Ft.Script.Subitem subitem1, MelleVan.Ft.Script.Subitem subitem2)");
			Point point1 = GetScreenPoint(subitem1);
			Point point2 = GetScreenPoint(subitem2);
			BaseChannelScreen.NClickDrag(clickCount, modifiers, point1, point2);
		}
		
		public void NClickDragToScreenPoint(int clickCount, MouseModifiers modifiers, Subitem subitem, Point subitemPt, Point screenPt)
		{
			if (FtDebug.DEBUG)
				AutomationElementProxy.debug.debug("public void NClickDragToScreenPoint(int clickCount, MelleVan.Ft.Script.MouseModifiers modifiers, MelleVan.Ft.Script.Subitem subitem, System.Drawing.Point subitemPt, System.Drawing.Point screenPt)");
			// Only the start point is resolved from the subitem. screenPt is passed through
			// unchanged as an absolute screen position.
			Point point1 = GetScreenPoint(subitem, subitemPt);
			BaseChannelScreen.NClickDragToScreenPoint(clickCount, modifiers, point1, screenPt);
		}
		
		public void NClickDragToScreenPoint(int clickCount, MouseModifiers modifiers, Subitem subitem, Point screenPt)
		{
			if (FtDebug.DEBUG)
				AutomationElementProxy.debug.debug("public void NClickDragToScreenPoint(int clickCount, MelleVan.Ft.Script.MouseModifiers modifiers, MelleVan.Ft.Script.Subitem subitem, System.Drawing.Point screenPt)");
			// Uses the centre of the subitem, scrolled into view and checked for visibility, as
			// the starting point of the click-drag.
			Point point1 = GetScreenPoint(subitem);
			BaseChannelScreen.NClickDragToScreenPoint(clickCount, modifiers, point1, screenPt);
		}
	}
}
