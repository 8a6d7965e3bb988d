/*
 * Turns mouse actions on a WPF FrameworkElement into recorded proxy method specifications such as
 * click, doubleClick, nClick, drag and hover. It also finds the child proxy under a screen point,
 * walks to parent proxies and reads tooltip text for names and properties. On a press,
 * ProcessMouseEvent stores the element's screen rectangle, the point arguments and the command
 * flags. The release handlers reuse that stored state for double-clicks, multi-clicks and drags.
 * When a drag ends over another element, GetProxyAtPoint and GetChildAtPoint descend the visual
 * tree, using hit testing and IsProxyCandidate to choose the element that gets the drop-point
 * specification.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Controls;
using MelleVan.Ft.Sys;
using MelleVan.Ft.Value;
using MelleVan.Ft.Domain;
using MelleVan.Ft.Script;
using System.Collections;
using System.Windows;
using MelleVan.Ft.Util;
using MelleVan.Ft.Services;
using System.Windows.Media;
using System.Drawing;
using MSAPoint = System.Windows.Point;
using MSAControl = System.Windows.Controls.Control;
using MSAFrameworkElement = System.Windows.FrameworkElement;
using MSAUIElement = System.Windows.UIElement;
using System.Windows.Interop;
using System.Windows.Forms.Integration;
using System.Windows.Automation.Peers;

namespace MelleVan.Ft.Domain.Net.Wpf
{
    using Object = System.Object;
    using Button = System.Windows.Controls.Button;
    using Separator = System.Windows.Controls.Separator;
    using DocumentViewerBase = System.Windows.Controls.Primitives.DocumentViewerBase;
    /// <summary>
    /// Proxy for any System.Windows.FrameworkElement; myTestObject is the same test object as
    /// theTestObject, cast once in the constructor so later code can use FrameworkElement members
    /// directly.
    /// </summary>
    [ThreadingModel(ThreadingModel.FTNET)]
    public class FrameworkElementProxy : UIElementProxy
    {
        /// <summary>
        /// Property name that GetProperty answers itself, through GetToolTipText, instead of
        /// passing it to the base proxy.
        /// </summary>
        private const string TOOLTIPTEXTPROPERTY = "ToolTipText";

        /// <summary>
        /// Values compared against IMouseActionInfo.GetEventState in ProcessMouseEvent; an action
        /// whose state matches none of the three records nothing.
        /// </summary>
        private const int MOUSEEVENTSTATE_PRESSED = 1;
        private const int MOUSEEVENTSTATE_RELEASED = 2;
        private const int MOUSEEVENTSTATE_HOVER = 8;

        /// <summary>
        /// When true, SetMethodSpecification attaches the recorded method to the proxy returned by
        /// GetTestObjectForMethodSpec instead of to this proxy; it starts false.
        /// </summary>
        protected bool methodSpecBelongToOtherProxy = false;

        //Initialized in the constructor.
        //using the refernce to the in a type saf manner
        protected MSAFrameworkElement myTestObject;

        /// <summary>
        /// Screen bounds of the element captured by SetRecordCache at mouse press; IsObjectMoved
        /// compares against it, and the screen-point fallbacks subtract its Left and Top. It stays
        /// Rectangle.Empty until the first press is processed.
        /// </summary>
        protected Rectangle PredownScreenRect = Rectangle.Empty;

        //Holds the potential hit test results from hit testtion.
        protected System.Collections.ArrayList potentialHitTestRslts = new System.Collections.ArrayList();

        /// <summary>
        /// The cast throws InvalidCastException when theTestObject is not a FrameworkElement, so
        /// only FrameworkElements can back this proxy.
        /// </summary>
        public FrameworkElementProxy(NetTestDomainImplementation domain, IChannel channel, Object theTestObject)
            : base(domain, channel, theTestObject)
        {
            myTestObject = (MSAFrameworkElement)theTestObject;
        }

        /// <summary>
        /// Asks WPF to scroll the given client rectangle into view, then returns the result of
        /// GetScreenPoint for the point at half the rectangle's width and height.
        /// </summary>
        protected virtual System.Drawing.Point ScrollIntoView(System.Windows.Rect clientRect)
        {
            ((MSAFrameworkElement)this.theTestObject).BringIntoView(clientRect);
            return GetScreenPoint(new DPoint(clientRect.Width / 2, clientRect.Height / 2));
        }

        /// <summary>
        /// True when the element was created from a control template, so its TemplatedParent is
        /// set.
        /// </summary>
        protected virtual bool HasTemplateParent()
        {
            return ((MSAFrameworkElement)this.theTestObject).TemplatedParent != null;
        }

        /// <summary>
        /// Target used by SetMethodSpecification when methodSpecBelongToOtherProxy is set; this
        /// base version returns the proxy itself.
        /// </summary>
        protected virtual ProxyTestObject GetTestObjectForMethodSpec()
        {
            return this;
        }

        /// <summary>
        /// Process an MouseAction event
        /// </summary>
        /// <param name="action"></param>
        public override void ProcessMouseEvent(IMouseActionInfo action)
        {
            if (FtDebug.DEBUG)
                UIElementProxy.debug.Verbose("Process Mouse Event: event=" + action.GetEventState());
            // Cleared on every event so the release handler records something only when one of its
            // branches sets a method name again.
            currentMethod = null;

            // A press with click count 1 records a "click" at once; a later release changes the
            // recording only for multi-clicks or drags, so a plain single click keeps the
            // press-time "click".
            switch (action.GetEventState())
            {
                case MOUSEEVENTSTATE_PRESSED:
                    // Only the first press of a sequence captures the down state; the presses of a
                    // double or triple click leave clickArgs, preDownState and PredownScreenRect
                    // as they were at the first press.
                    if (action.GetClickCount() == 1) {
                        //modifiers are stored with the up event.
                        ProcessPreDownMouseEvent(action);
                    }
                    return;
                case MOUSEEVENTSTATE_RELEASED:
                    // A release with click count 1 and no drag returns without recording, leaving
                    // the "click" set at press time.
                    if (action.GetClickCount() != 1 || action.IsDrag()) {
                        ProcessPreUpMouseEvent(action);
                    }
                    return;
                case MOUSEEVENTSTATE_HOVER:                   
                    ProcessHoverMouseEvent(action);
                    return;
            }
        }

        /// <summary>
        /// Runs on the first press: caches the element bounds, computes clickArgs from the first
        /// event's point, captures the flags in preDownState and records "click". The release
        /// handlers later copy clickArgs and reuse preDownState.
        /// </summary>
        protected virtual void ProcessPreDownMouseEvent(IMouseActionInfo action)
        {
            IMouseEventInfo firstEvent = action.GetEventInfo(0);
            int lastEvtIndx = action.GetEventCount() - 1;
            IMouseEventInfo lastEvent = action.GetEventInfo(lastEvtIndx);

            System.Drawing.Point firstPoint = new System.Drawing.Point(firstEvent.GetX(), firstEvent.GetY());

            // Must run before any release handler calls IsObjectMoved, because that check compares
            // the current bounds with the bounds stored here.
            SetRecordCache();

            // Check if the position has point, 
            //and the point is within the part of object, then it will return Subitem Class..
            clickArgs = GetActionArgs(firstPoint); 
            
            // The method name stays in currentMethod while the click is recorded; modifiers come
            // from the last event in the action, and the position comes from the first.
            currentMethod = "click";

            // Get script command flags without ScriptCommandFlags.PER_COMMAND_TIME_Flag 
            // in case of enabled and exist.
            preDownState = GetScriptCommandFlags();
            // Add args "clickArgs" into currentMethod based on EventInfo.
            SetMethodSpecification(action, currentMethod, SetClickArgs(lastEvent.GetModifiers()), preDownState);
        }

        /// <summary>
        /// Builds click arguments as a copy of clickArgs, with an optional MouseModifiers first;
        /// modifier values 0 and 1 add nothing. For example, modifiers 2 with clickArgs
        /// [DPoint(10,5)] gives [MouseModifiers(2), DPoint(10,5)].
        /// </summary>
        protected ArrayList SetClickArgs(int modifiers)
        {
            ArrayList args = SetDownPointArgs();
            // Inserting at index 0 keeps the modifiers ahead of the position arguments in the
            // recorded call.
            if (modifiers != 0 && modifiers != 1)
            {
                args.Insert(0, new MouseModifiers(modifiers));
            }

            return args;
        }

        /// <summary>
        /// Chooses what to record on release: more than two clicks, or a drag with more than one
        /// click, goes to SetMultiClickAction; two clicks without a drag become "doubleClick"; any
        /// other drag goes to SetDrag. The press-time preDownState is reused in every case.
        /// </summary>
        protected virtual void ProcessPreUpMouseEvent(IMouseActionInfo action)
        {
            if (FtDebug.DEBUG)
                UIElementProxy.debug.Verbose(this.GetType().FullName + ".ProcessPreUpMouseEvent()");

            ArrayList arr = null;
            int lastEvtIndx = action.GetEventCount() - 1;
            IMouseEventInfo firstEvt = action.GetEventInfo(0);
            IMouseEventInfo lastEvt = action.GetEventInfo(lastEvtIndx);
            int modifiers = lastEvt.GetModifiers();
            System.Drawing.Point firstPoint = new System.Drawing.Point(firstEvt.GetX(), firstEvt.GetY());
            System.Drawing.Point lastPoint = new System.Drawing.Point(lastEvt.GetX(), lastEvt.GetY());
            int clicks = action.GetClickCount();
            // Example: a double click that ends in a drag has clicks 2 and IsDrag true, so it
            // takes this branch and records an nClick drag form, not "doubleClick".
            if (clicks > 2 || (action.IsDrag() && clicks > 1)) {
                if (FtDebug.DEBUG) { 
                    UIElementProxy.debug.Verbose("Recording NClick or NClickDrag"); 
                }
                arr = SetMultiClickAction(action, clicks, modifiers, action.IsDrag(), firstPoint, lastPoint);
            }
            // Check clicks is double and it is not drag
            else if (clicks == 2 && !action.IsDrag()) {
                // Recomputes the arguments from the first point if no press set clickArgs on this
                // proxy.
                if (clickArgs == null)
                {
                    clickArgs = GetActionArgs(firstPoint);
                }

                // Get the script command flags. 
                // NEVER call this.preDownState = GetScriptCommandFlags().
                // The preDownState should not change between on mouse actions to 
                // a given setMethodSpecification.
                arr = SetClickArgs(modifiers);
                // The double-click arguments are the press-time arguments plus any modifiers; the
                // release position is not used.
                currentMethod = "doubleClick";
            }
            else if (action.IsDrag())
            {
                if (FtDebug.DEBUG) { 
                    UIElementProxy.debug.Verbose("Recording drag");
                }
                // Reached only for a drag with at most one click; SetDrag sets currentMethod
                // itself, or leaves it null when it records nothing.
                arr = SetDrag(action, modifiers, firstPoint, lastPoint);
            }

            // A null method means no branch produced a recording, so the action's existing
            // specification is left unchanged.
            if (currentMethod != null) {
                SetMethodSpecification(action, currentMethod, arr, preDownState);
            }
        }

        /// <summary>
        /// A hover is recorded from the first event's point with flags taken now, not from an
        /// earlier press.
        /// </summary>
        protected virtual void ProcessHoverMouseEvent(IMouseActionInfo action) {
            IMouseEventInfo firstEvt = action.GetEventInfo(0);
            preDownState = GetScriptCommandFlags();
            SetMethodSpecification(action, "hover", 
                GetActionArgs(new System.Drawing.Point(firstEvt.GetX(), firstEvt.GetY())), preDownState);
        }

        /// <summary>
        /// Converts a drawing point to DPoint and delegates to the DPoint overload.
        /// </summary>
        protected ProxyTestObject GetProxyAtPoint(System.Drawing.Point point)
        {
            return GetProxyAtPoint(new DPoint(point.X, point.Y));
        }

        /// <summary>
        /// Searches every top-level FrameworkElementProxy and descends through GetChildAtPoint
        /// along the given point. It returns the proxy whose child at the point is this proxy's own
        /// object, so a drop over this element is attributed to the proxy directly above it in the
        /// descent.
        /// </summary>
        protected ProxyTestObject GetProxyAtPoint(DPoint point)
        {
            ProxyTestObject child = null;
            ProxyTestObject foundObject = null;
            IEnumerator topLevelObjects = GetTestDomain().GetTopLevelObjects();
            while (topLevelObjects.MoveNext())
            {
                ProxyTestObject value = (ProxyTestObject)topLevelObjects.Current;
                if (value is FrameworkElementProxy)
                {
                    foundObject = value;
                    child = (ProxyTestObject)((FrameworkElementProxy)value).GetChildAtPoint(point);

                    // Descent ends when a level has no child at the point; the search then moves
                    // on to the next top-level object, and foundObject from the abandoned path is
                    // not returned.
                    while (child != null)
                    {
                        if (!child.IsSameObject(this.theTestObject))
                        {
                            foundObject = child;
                            child = (ProxyTestObject)((FrameworkElementProxy)child).GetChildAtPoint(point);
                        }
                        else
                        {
                            // Example: if top-level window W has child panel P at the point and
                            // P's child at the point is this element, the loop returns P.
                            return foundObject;
                        }
                    }
                }
            }
            // Callers that cast this result (the moved-object drag branches) record the drop as a
            // screen point when null comes back.
            return null;
        }

        /// <summary>
        /// Records multi-click actions. Drags that stay on an unmoved element become nClickDrag or
        /// nClickDragToScreenPoint; drags that end on the moved element become
        /// nClickDragToScreenPoint toward the proxy under the end point; plain multi-clicks inside
        /// the element become nClick. The finished list starts with the click count and then any
        /// modifiers.
        /// </summary>
        protected virtual ArrayList SetMultiClickAction(IMouseActionInfo action, int clicks, int modifiers,
            bool isDrag, System.Drawing.Point firstPoint, System.Drawing.Point lastPoint)
        {
            {
                if (FtDebug.DEBUG)
                    UIElementProxy.debug.Verbose(this.GetType().FullName + ".SetMultiClickAction firstPoint="
                        + firstPoint + " secondPoint=" + lastPoint);
                ArrayList args = null;
                // True only when the element's screen position changed since the press and the end
                // point lies inside its new bounds.
                bool isEndInObject = IsObjectMoved(lastPoint);
                if (isDrag && !isEndInObject)
                {
                    bool startInObject = IsPointInObject(firstPoint);
                    bool endInObject = IsPointInObject(lastPoint);
                    // With both ends inside the element, the arguments are the press-time
                    // arguments followed by the arguments for the end point.
                    if (startInObject && endInObject)
                    {
                        currentMethod = "nClickDrag";

                        // Get down point args info based on the method on mouse down.
                        args = SetDownPointArgs();

                        // If the press left no usable arguments, the start position is rebuilt
                        // from the first point in client coordinates.
                        if (args == null || args.Count == 0)
                        {
                            args = GetDefaultActionArgs(firstPoint);
                        }

                        // Get up point args info based on the method on mouse down.
                        System.Collections.ArrayList upPointArgs = GetActionArgs(lastPoint);

                        if (upPointArgs == null || upPointArgs.Count == 0)
                        {
                            upPointArgs = GetDefaultActionArgs(lastPoint);
                        }

                        // Appends the end-point arguments after the start arguments, so a plain
                        // case becomes [start DPoint, end DPoint] before the count and modifiers
                        // are added at the front.
                        int count = upPointArgs != null ? upPointArgs.Count : 0;
                        for (int i = 0; i < count; ++i)
                        {
                            args.Add(upPointArgs[i]);
                        }
                        if (FtDebug.DEBUG)
                            UIElementProxy.debug.Verbose("record as simple object based nClickDrag");
                    }
                    else if (startInObject)
                    {
                        if (FtDebug.DEBUG)
                            UIElementProxy.debug.Verbose(this.GetType().FullName + ".SetMultiClickAction - about to call GetDropPointMethodSpecification()");
                        // The drag left the element, so the destination comes from the action's
                        // drop-point specification instead of from this proxy.
                        currentMethod = "nClickDragToScreenPoint";

                        // Get down point args info based on the method on mouse down.
                        args = SetDownPointArgs();

                        if (args.Count == 0)
                        {
                            // Fallback start point relative to the press-time bounds; for example,
                            // firstPoint (120,80) with bounds left 100 and top 60 gives (20,20).
                            args.Add(new System.Drawing.Point(firstPoint.X - PredownScreenRect.Left, firstPoint.Y - PredownScreenRect.Top));
                        }

                        // The drop-point specification is added as it comes back from the action,
                        // after the start arguments.
                        args.Add(action.GetDropPointMethodSpecification());
                    }
                    else
                    {
                        if (FtDebug.DEBUG)
                            UIElementProxy.debug.Verbose("firstpoint is not within object!");
                    }
                }
                else if (isDrag && isEndInObject)
                {
                    if (FtDebug.DEBUG)
                        UIElementProxy.debug.Verbose(this.GetType().FullName + ".SetMultiClickAction - about to call GetMethodSpecForPoint()");
                    // The element moved and the release landed on it, which happens when the drag
                    // moved the element itself; the drop is described through the proxy found at
                    // the end point.
                    currentMethod = "nClickDragToScreenPoint";

                    // Get down point args info based on the method on mouse down.
                    args = SetDownPointArgs();

                    ProxyTestObject dropPtObj = GetProxyAtPoint(lastPoint);
                    ProxyTestObject proxy = (FrameworkElementProxy)dropPtObj;

                    // The destination is the proxy's "getScreenPoint" specification for the end
                    // point, or the raw end point when no proxy contains this element there.
                    args.Add(proxy != null ? proxy.GetMethodSpecForPoint(lastPoint) : (object)lastPoint);

                }
                else if (!isDrag && IsPointInObject(firstPoint))
                {
                    if (FtDebug.DEBUG)
                        UIElementProxy.debug.Verbose("record as simple object based NClick");
                    // A multi-click without drag inside the element records its position from the
                    // first point.
                    currentMethod = "nClick";

                    args = GetActionArgs(firstPoint);
                    
                    if (args.Count == 0)
                    {
                        // This fallback stores a DPoint relative to the press-time bounds, the
                        // same arithmetic as the drag fallback above.
                        args.Add(new DPoint(firstPoint.X - PredownScreenRect.Left, firstPoint.Y - PredownScreenRect.Top));
                    }
                }
                else
                {
                    if (FtDebug.DEBUG)
                        UIElementProxy.debug.Verbose("firstpoint is not within object!");
                }

                // No branch matched, so no method name was set and nothing is returned for
                // recording.
                if (args == null)
                {
                    return null;
                }

                // Unlike SetClickArgs and SetDrag, any nonzero modifier value is recorded here,
                // including 1.
                if (modifiers != 0)
                {
                    args.Insert(0, new MouseModifiers(modifiers));
                }

                // The click count always ends up first; for example, a triple click with modifiers
                // 0 at client point (10,5) yields [3, DPoint(10,5)].
                args.Insert(0, clicks);
                return args;
            }
        }

        /// <summary>
        /// Detects that the element itself was dragged. Example: with bounds at (100,100) at press
        /// and (150,100) now, an end point (160,120) inside the new bounds returns true, while an
        /// unchanged Top and Left always returns false.
        /// </summary>
        protected bool IsObjectMoved(System.Drawing.Point endPoint)
        {
            System.Drawing.Rectangle currentBounds = GetScreenRectangle();
            if (currentBounds.Top != PredownScreenRect.Top || currentBounds.Left != PredownScreenRect.Left)
            {
                if (currentBounds.Contains(endPoint))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// DPoint overload that converts to a drawing point and reuses the same check.
        /// </summary>
        protected bool IsObjectMoved(DPoint endPoint)
        {
            System.Drawing.Point lastPoint = endPoint.GetPoint();
            return IsObjectMoved(lastPoint);
        }

        /// <summary>
        /// Describes a screen point as a "getScreenPoint" call on this proxy with the point's
        /// action arguments, such as a scroll-bar location or a client DPoint; other proxies use it
        /// to express drop targets.
        /// </summary>
        public override MethodSpecification GetMethodSpecForPoint(System.Drawing.Point pt)
        {
            if (FtDebug.DEBUG)
                UIElementProxy.debug.Verbose(this.GetType().FullName + ".GetMethodSpecForPoint()");
            // get action args
            System.Collections.ArrayList arr = GetActionArgs(pt);
            if (arr != null)
            {
                object[] actionArgs = new object[arr.Count];

                for (int i = 0; i < arr.Count; i++)
                {
                    actionArgs[i] = arr[i];
                }

                // The flags are taken at the time of the call, so they reflect the element's
                // current enabled and showing state.
                return MethodSpecification.ProxyMethod(this, "getScreenPoint", actionArgs, GetScriptCommandFlags());
            }
            // Reached only when GetActionArgs returns null, which an override can do.
            return base.GetMethodSpecForPoint(pt);
        }

        /// <summary>
        /// Bit value 1 is set when the element is not enabled and 2 when it is not showing; a
        /// disabled, hidden element gets 3.
        /// </summary>
        public override ScriptCommandFlags GetScriptCommandFlags()
        {
            return new ScriptCommandFlags((IsEnabled() ? 0 : 1)
                    | (IsShowing() ? 0 : 2));
        }

        /// <summary>
        /// Returns the arguments that locate a screen point on this element: a scroll-bar Location
        /// when the point is over a visible scroll bar, otherwise the client-coordinate DPoint from
        /// GetDefaultActionArgs.
        /// </summary>
        protected virtual ArrayList GetActionArgs(System.Drawing.Point point)
        {
            ArrayList list = new ArrayList();
            Subitem subitem = null;
            if (IsPointWithinScrollBar(WpfConverter.GetWpfPoint(point)))
            {
                subitem = GetScrollbarSubitem(WpfConverter.GetWpfPoint(point));
                if (subitem != null)
                {
                    list.Add(subitem);
                }
                // A point over a scroll bar that matches no part gives an empty list, which
                // callers treat as "no arguments" and may replace with a default point.
                return list;
            }
            return GetDefaultActionArgs(point);
        }

        /// <summary>
        /// Classifies a point on a scroll bar in a fixed order: arrow buttons first, then the track
        /// before or after the thumb, then the thumb itself; a point matching none yields null.
        /// </summary>
        protected virtual Subitem GetScrollbarSubitem(MSAPoint pt)
        {
            Subitem subitem = null;

            //Expect a NC ScrollBar
            NCScrollBar bar = new NCScrollBar(myTestObject, pt);
            
            // For a vertical bar, a point above the thumb top that is not on an arrow is the
            // page-up area, and one below the thumb bottom is the page-down area.
            if (bar.isVertical())
            {
                if (bar.TopArrow.Contains(pt))
                {
                    subitem = new Location("SCROLL_UPBUTTON");
                }
                else if (bar.BottomArrow.Contains(pt))
                {
                    subitem = new Location("SCROLL_DOWNBUTTON");
                }
                else if (pt.Y < bar.Thumb.Top)
                {
                    subitem = new Location("SCROLL_UP");
                }
                else if (pt.Y > bar.Thumb.Bottom)
                {
                    subitem = new Location("SCROLL_DOWN");
                }
                else if (bar.Thumb.Contains(pt))
                {
                    subitem = new Location("SCROLL_VERTICAL_ELEVATOR");
                }
            }
            else
            {
                if (bar.LeftArrow.Contains(pt))
                {
                    subitem = new Location("SCROLL_LEFTBUTTON");
                }
                else if (bar.RightArrow.Contains(pt))
                {
                    subitem = new Location("SCROLL_RIGHTBUTTON");
                }
                else if (pt.X < bar.Thumb.Left)
                {
                    subitem = new Location("SCROLL_LEFT");
                }
                else if (pt.X > bar.Thumb.Right)
                {
                    subitem = new Location("SCROLL_RIGHT");
                }
                else if (bar.Thumb.Contains(pt))
                {
                    subitem = new Location("SCROLL_HORIZONTAL_ELEVATOR");
                }
            }
            return subitem;
        }

        /// <summary>
        /// Checks the bar that NCScrollBar builds from the element and point first, then the bar
        /// that GetNCScrollBar(false) returns; each bar counts only when visible and its ScreenRect
        /// contains the point.
        /// </summary>
        protected virtual bool IsPointWithinScrollBar(MSAPoint pt)
        {
            bool flag = false;
            NCScrollBar bar = new NCScrollBar(this.myTestObject, pt);
            if (bar.isVisible())
            {
                flag = bar.ScreenRect.Contains(pt);
            }
            // The second bar is consulted only when the first one did not contain the point.
            if (!flag)
            {
                bar = this.GetNCScrollBar(false);
                if (bar.isVisible())
                {
                    flag = bar.ScreenRect.Contains(pt);
                }
            }
            return flag;
        }

        protected virtual NCScrollBar GetNCScrollBar(bool isVetical)
        {
            return new NCScrollBar(this.myTestObject, isVetical);
        }

        /// <summary>
        /// Converts the screen point to client coordinates with PointToClient and wraps it in a
        /// single DPoint.
        /// </summary>
        protected virtual ArrayList GetDefaultActionArgs(System.Drawing.Point point)
        {
            ArrayList arr = new ArrayList(2);
            MSAPoint clientPoint = PointToClient(point);
            arr.Add(new DPoint(clientPoint.X,clientPoint.Y));
            return arr;
        }

        /// <summary>
        /// Records a single-click drag: "drag" when both ends are on the unmoved element,
        /// "dragToScreenPoint" with the action's drop specification when only the start is, and
        /// "dragToScreenPoint" toward the proxy under the end point when the element itself moved.
        /// Otherwise it returns null and leaves currentMethod null.
        /// </summary>
        protected virtual ArrayList SetDrag(IMouseActionInfo action, int modifiers,
            System.Drawing.Point firstPoint, System.Drawing.Point nthPoint)
        {
            {
                if (FtDebug.DEBUG)
                    UIElementProxy.debug.Verbose(this.GetType().FullName + ".setDrag firstPoint="
                        + firstPoint + " secondPoint=" + nthPoint);

                ArrayList args = null;

                // check if the current end point is outside of the frame of the initial end point
                if (!IsObjectMoved(nthPoint))
                {
                    // Both tests use the current bounds, which equal the press-time bounds in this
                    // branch because the element did not move.
                    bool startInObject = IsPointInObject(firstPoint);
                    bool endInObject = IsPointInObject(nthPoint);
                    // Arguments are the press-time start arguments followed by the end-point
                    // arguments, so the recorded drag has both endpoints.
                    if (startInObject && endInObject)
                    {
                        currentMethod = "drag";

                        // Get down point args info based on the method on mouse down.
                        args = SetDownPointArgs();

                        if (args == null || args.Count == 0)
                        {
                            args = GetDefaultActionArgs(firstPoint);
                        }

                        // Get up point args info based on the method on mouse down.
                        ArrayList upPointArgs = GetActionArgs(nthPoint);

                        if (upPointArgs == null || upPointArgs.Count == 0)
                        {
                            upPointArgs = GetDefaultActionArgs(nthPoint);
                        }

                        int count = upPointArgs != null ? upPointArgs.Count : 0;
                        for (int i = 0; i < count; ++i)
                        {
                            args.Add(upPointArgs[i]);
                        }
                        if (FtDebug.DEBUG)
                            UIElementProxy.debug.Verbose("record as simple object based drag");
                    }
                    else if (startInObject)
                    {
                        if (FtDebug.DEBUG)
                            UIElementProxy.debug.Verbose(this.GetType().FullName + ".setDrag - about to call GetDropPointMethodSpecification()");

                        // Get down point args info based on the method on mouse down.
                        args = SetDownPointArgs();
                        MethodSpecification dropPointSpec = action.GetDropPointMethodSpecification();
                        // Returning before currentMethod is set means the release records nothing
                        // for this drag.
                        if (dropPointSpec == null) {
                            // W/o handling this, NPE occurs in args.Add(dropPointSpec) 
                            return null;
                        }
                        // The drop-point specification is appended after the start arguments, with
                        // no end-point coordinates of this element.
                        currentMethod = "dragToScreenPoint";
                        args.Add(dropPointSpec);
                    }
                    else
                    {
                        if (FtDebug.DEBUG)
                            UIElementProxy.debug.Verbose("firstpoint is not within object!");
                    }
                }
                else
                {
                    if (FtDebug.DEBUG)
                        UIElementProxy.debug.Verbose(this.GetType().FullName + ".setDrag - about to call GetDropPointMethodSpecification()");
                    // This branch runs when the element moved and the end point lies inside its
                    // new bounds.
                    currentMethod = "dragToScreenPoint";

                    // Get down point args info based on the method on mouse down.
                    args = SetDownPointArgs();

                    // The drop target is the proxy directly above this element along the end
                    // point, found by GetProxyAtPoint.
                    ProxyTestObject dropPtObj = GetProxyAtPoint(nthPoint);
                    ProxyTestObject proxy = (FrameworkElementProxy)dropPtObj;

                    args.Add(proxy != null ? proxy.GetMethodSpecForPoint(nthPoint) : (object)nthPoint);

                }
                // When no branch matched, args is still null and is returned without modifiers.
                if ((args != null) && (modifiers != 0) && (modifiers != 1))
                {
                    // Modifier values 0 and 1 are not recorded for drags, matching SetClickArgs.
                    args.Insert(0, new MouseModifiers(modifiers));
                }
                return args;
            }
        }

        /// <summary>
        /// Returns a new list holding the press-time clickArgs, so callers can add end-point
        /// arguments or modifiers without changing clickArgs. It returns an empty list, never null,
        /// when no press stored arguments.
        /// </summary>
        protected virtual ArrayList SetDownPointArgs()
        {
            ArrayList args = new ArrayList();
            if (clickArgs != null && clickArgs.Count > 0)
            {
                for (int i = 0; i < clickArgs.Count; ++i)
                {
                    args.Add(clickArgs[i]);
                }
            }
            return args;
        }
        /// <summary>
        /// Stores the current screen bounds as the press-time reference for later moved-element
        /// checks and offset fallbacks.
        /// </summary>
        protected virtual void SetRecordCache()
        {
            PredownScreenRect = GetScreenRectangle();
        }

        /// <summary>
        /// Copies the argument list into an array, using a zero-length array for null or empty
        /// input, and stores the resulting proxy method specification on the action.
        /// </summary>
        protected virtual void SetMethodSpecification(IMouseActionInfo action, string method, ArrayList args, ScriptCommandFlags flags)
        {
            object[] actionArgs = null;
            if (args != null && args.Count > 0)
            {
                actionArgs = new object[args.Count];

                for (int i = 0; i < args.Count; i++)
                {
                    actionArgs[i] = args[i];
                }
            }
            else
            {
                actionArgs = new Object[0];
            }

            // The target proxy is resolved only when the flag is set; the default
            // GetTestObjectForMethodSpec returns this proxy anyway.
            if (methodSpecBelongToOtherProxy)
            {
                ProxyTestObject proxy = GetTestObjectForMethodSpec();
                if (proxy != null)
                {
                    action.SetActionMethodSpecification(MethodSpecification.ProxyMethod(proxy, method, actionArgs, flags));
                }
                else
                {
                    // A null target is logged, and the action keeps whatever specification it had
                    // before.
                    UIElementProxy.debug.Error("GetTestObjectForMethodSpec returns null");
                }
            }
            else
            {
                action.SetActionMethodSpecification(MethodSpecification.ProxyMethod(this, method, actionArgs, flags));
            }
        }

        /// <summary>
        /// Overload with an explicit target proxy; null or empty arguments also become a
        /// zero-length array.
        /// </summary>
        protected virtual void SetMethodSpecification(ProxyTestObject proxy, IMouseActionInfo action, string method, ArrayList args, ScriptCommandFlags flags)
        {
            int length = 0;
            if (args != null)
            {
                length = args.Count;
            }
            object[] actionArgs = new object[length];
            for (int i = 0; i < length; i++)
            {
                actionArgs[i] = args[i];
            }
            action.SetActionMethodSpecification(MethodSpecification.ProxyMethod(proxy, method, actionArgs, flags));
        }

        /// <summary>
        /// Walks up the visual tree from the child until it reaches an element IsProxyCandidate
        /// accepts, and returns it only when it is a WPF Control, otherwise null.
        /// </summary>
        public virtual Control GetParentControl(DependencyObject child)
        {
            DependencyObject parentObj = null;

            try
            {
                parentObj = VisualTreeHelper.GetParent(child);
                // Each step asks VisualTreeHelper for the next visual parent, so non-candidate
                // wrappers such as borders are skipped.
                while (parentObj != null && !IsProxyCandidate(parentObj))
                {
                    parentObj = VisualTreeHelper.GetParent(parentObj);
                }
            }
            catch (Exception exc)
            {
                UIElementProxy.debug.Debug(exc.Message);
                UIElementProxy.debug.Debug(exc.StackTrace);
            }

            // An exception during the walk is only logged; the parent reached before the failure
            // is still checked and can be returned.
            if (parentObj != null && parentObj is Control)
            {
                UIElementProxy.debug.Debug("GetParentControl returned parent for " + child + " = " + parentObj);
                return (Control)parentObj;
            }
            else
            {
                UIElementProxy.debug.Debug("GetParentControl returned null parent for " + child);
                return null;
            }
        }

        /// <summary>
        /// Finds the parent proxy. When the install option is exactly "false", it uses the logical
        /// Parent, falling back to TemplatedParent. Otherwise it uses the visual parent and maps it
        /// to a proxy only for a TabControl. In every other case it falls back to the base proxy's
        /// parent.
        /// </summary>
        public override ProxyTestObject GetParent()
        {
            ProxyTestObject parentProxyObj = null;
            DependencyObject parentObj = null;
            MSAFrameworkElement element = (MSAFrameworkElement)this.theTestObject;

            string visualOption = FtInstallOptions.GetOption("rational.test.ft.Wpf.visual.enabled");
            // A missing option or any value other than "false" selects the visual-tree path below.
            if (visualOption != null && visualOption.Equals("false"))
            {
                if (element.Parent != null)
                {
                    parentObj = element.Parent;
                }
                else if (element.TemplatedParent != null)
                {
                    parentObj = element.TemplatedParent;
                }
                if (parentObj != null)
                {
                    parentProxyObj = domain.GetProxy(parentObj, channel);
                }
                else
                {
                    parentProxyObj = base.GetParent();
                }
            }
            else
            {

                //Visual parent may not be immediate parent,
                //parent could be a decorator or sometime some other object,
                //so traverse up the visual tree till required parent is found.
                Visual visualParent = GetVisualParent(element);

                // An element whose visual parent is a TabControl reports the container of the
                // selected tab as its parent, so content is attributed to the TabItem currently
                // shown.
                if (visualParent is TabControl)
                {

                    TabControl parentOfTab = (TabControl)visualParent;

                    TabItem selectedItem = (TabItem)GetItemContainerAtIndex(parentOfTab, parentOfTab.SelectedIndex);

                    parentObj = selectedItem;
                }

                // Any other visual parent leaves parentObj null, so the base class decides the
                // parent.
                if (parentObj != null)
                {
                    parentProxyObj = domain.GetProxy(parentObj, channel);
                }
                else
                {
                    parentProxyObj = base.GetParent();
                }
            }

            return parentProxyObj;
        }

        /// <summary>
        /// Always reports success after asking WPF to bring the whole element into view.
        /// </summary>
        protected override bool ScrollIntoView()
        {
            MSAFrameworkElement element = (MSAFrameworkElement)this.theTestObject;
            element.BringIntoView();
            return true;
        }

        /// <summary>
        /// Brings a 4x4 rectangle centred on the point into view; for Pt (50,30) that is
        /// Rect(48,28,4,4). It then returns the screen point for Pt.
        /// </summary>
        protected override System.Drawing.Point ScrollIntoView(DPoint Pt)
        {
            Rect clientRect = new Rect(Pt.X - 2, Pt.Y - 2, 4, 4);

            MSAFrameworkElement element = (MSAFrameworkElement)this.theTestObject;
            element.BringIntoView(clientRect);

            return GetScreenPoint(Pt.GetPoint());
        }

        /// <summary>
        /// Finds the child proxy under a screen point. The point is converted to element
        /// coordinates, the element's input hit is taken, and every visual the hit test visits is
        /// recorded. getPotentialChildHit then chooses a candidate below the input hit. Null means
        /// no qualifying child.
        /// </summary>
        public override Object GetChildAtPoint(DPoint pt)
        {
            ProxyTestObject Proxy = null;

            MSAPoint wpfScreenPt = WpfConverter.GetWpfPoint(pt);
            // PointFromScreen gives coordinates relative to this element, where the origin is its
            // top-left corner.
            MSAPoint clientPt = myTestObject.PointFromScreen(wpfScreenPt);

            if (FtDebug.DEBUG)
            {
                UIElementProxy.debug.Debug("GetChildAtPoint(" + pt + ") called for " + this.theTestObject
                + " ClientPt=" + clientPt);
            }

            if (clientPt.X >= 0 || clientPt.Y >= 0)
            {
                //This is being done so that the child level elements under winforms element
                //could be got. Checked nextFew versions and as most of the controls are
                //handled explictly, the problem doesnt seem to exist there.
                IInputElement hitObj = myTestObject.InputHitTest(clientPt);

                if (FtDebug.DEBUG && hitObj is MSAFrameworkElement)
                {
                    UIElementProxy.debug.Debug(string.Format("InputHitTest = {0}", hitObj));
                }

                // Both lists are fields reused across calls, so they are emptied before each hit
                // test; otherwise entries from a previous point would be searched again.
                hitTestRslts.Clear();
                potentialHitTestRslts.Clear();

                // The filter callback appends each visual it visits to potentialHitTestRslts in
                // visit order, which the later search depends on.
                System.Windows.Media.VisualTreeHelper.HitTest((Visual)myTestObject, new HitTestFilterCallback(GetChildAtPointFilter),
                    new HitTestResultCallback(GetChildAtPointResult),
                    new PointHitTestParameters(clientPt));

                // Get a right proxy for the specified input point.
                Proxy = getPotentialChildHit(wpfScreenPt, (DependencyObject)hitObj);
            }
            if (FtDebug.DEBUG)
                UIElementProxy.debug.Verbose(this.theTestObject + "->GetChildAtPoint result = " + Proxy);

            return Proxy;
        }

        /// <summary>
        /// Records every visual offered by the hit test and returns Continue so its children are
        /// also visited.
        /// </summary>
        protected virtual HitTestFilterBehavior GetChildAtPointFilter(DependencyObject potentialHitTestTarget)
        {
            HitTestFilterBehavior behaviour = HitTestFilterBehavior.Continue;
            if (FtDebug.DEBUG)
            {
                UIElementProxy.debug.Debug("GetChildAtPointFilter called for " + potentialHitTestTarget);
            }
            potentialHitTestRslts.Add(potentialHitTestTarget);

            return behaviour;
        }

        /// <summary>
        /// Returns Continue so hit testing visits every hit instead of stopping at the first one.
        /// </summary>
        protected virtual HitTestResultBehavior GetChildAtPointResult(HitTestResult result)
        {
            if (FtDebug.DEBUG)
            {
                UIElementProxy.debug.Debug("GetChildAtPointResult HitTestResult = " + result);
            }
            return HitTestResultBehavior.Continue;
        }

        /// <summary>
        /// Returns true in this class; derived proxies can override it to decline mouse events.
        /// </summary>
        protected virtual bool CanProcessMouseEvent()
        {
            return true;
        }

        /// <summary>
        /// Decides whether a visual element should get its own proxy. Rules are applied in order,
        /// and the first matching rule decides: non-UIElements and off-screen elements are
        /// rejected, HwndHost is accepted, and selected item types are accepted. Various template
        /// parts and internal parts are rejected. The rest is accepted only if it is a Control or
        /// GridSplitter outside a short exclusion list.
        /// </summary>
        public virtual bool IsProxyCandidate(DependencyObject element)
        {
            if (!(element is MSAUIElement))
            {
                return false;
            }

            // Off-screen elements are rejected before any type rule, so even an HwndHost must be
            // on screen.
            if (IsOffScreen((MSAUIElement)element))
            {
                return false;
            }

            // Hosted window content is accepted before the internal-type and template checks can
            // reject it.
            if (element is HwndHost)
            {
                return true;
            }

            //This is a very ugly hack!!
            //This will not allow intermediate elements(which seems are the contents of the parent)
            //to become proxies and cause problems with the hit test
            if (element.GetType().FullName.Contains("MS.Internal"))
            {
                return false;
            }

            // Menu, tree, slider, tab, combo, list and list-view items are accepted as soon as
            // they are reached, before the DataGrid and calendar name checks below.
            if (element is MSAFrameworkElement)
            {
                MSAFrameworkElement fElelment = (MSAFrameworkElement)element;
                // Template parts of other controls fall through to the later rules unless a
                // specific pairing applies; for example, a ToggleButton whose TemplatedParent is a
                // ComboBox, or a ScrollBar inside a ScrollViewer template, returns false here.
                if ((fElelment is System.Windows.Controls.MenuItem) || (fElelment is System.Windows.Controls.TreeViewItem)
                    || (fElelment is Slider) || (fElelment is Menu) || (fElelment is TabItem) || (fElelment is ComboBoxItem)
                    || (fElelment is ListBoxItem) || (fElelment is ListViewItem))
                {
                    return true;
                }
                else if (fElelment.TemplatedParent != null && !(fElelment.TemplatedParent is FlowDocumentReader) && !(fElelment.TemplatedParent is TreeView) &&
                    !(fElelment.TemplatedParent is DocumentViewerBase) && !(fElelment.TemplatedParent is FlowDocumentScrollViewer) &&
                    (fElelment.TemplatedParent is Control))
                {
                    //This is a dirty hack,where height and width of the element
                    //is masked by slider.It explicitly makes an slider element.
                    //e.g. Below Vertical is a visual element in the slider whose
                    //template parent is slider-->

                    if (//bug# 313810- Combobox scrollbar should not be mapped to proxies, in dbgrid sample
                        ((fElelment is System.Windows.Controls.Primitives.ToggleButton)
                        || (fElelment is System.Windows.Controls.Primitives.RepeatButton) || (fElelment is Viewbox) || (fElelment is Grid)
                        || (fElelment is System.Windows.Controls.Primitives.ScrollBar) || (fElelment is ScrollViewer) || (fElelment is TextBox))
                        && ((fElelment.TemplatedParent is ComboBox)
                        || (fElelment.TemplatedParent is Slider) || (fElelment.TemplatedParent is System.Windows.Controls.Primitives.RepeatButton)
                        || (fElelment.TemplatedParent is System.Windows.Controls.Primitives.ScrollBar) || (fElelment.TemplatedParent is ScrollViewer)
                        || (fElelment.TemplatedParent is ListBox) || (fElelment.TemplatedParent is Expander) || (fElelment.TemplatedParent is TreeViewItem))
                        ||  //Ribbon container's contents/combobox should not be mapped to proxies.Going ahead, for all 
                            //scenarios relating to these objects, verification will done using uia only.
                        (fElelment.TemplatedParent != null && fElelment.TemplatedParent.GetType().ToString().Equals("System.Windows.Controls.Ribbon.RibbonComboBox")))
                    {
                        if (FtDebug.DEBUG)
                        {
                            UIElementProxy.debug.verbose("isProxyCandidate : Element is " + fElelment + " and template parent is " +
                                fElelment.TemplatedParent.GetType().ToString()+" , hence returning false");
                        }
                        return false;
                    }
                }
            }

            // Thumbs are rejected except GridSplitter, which derives from Thumb and stays
            // eligible.
            if ((element is System.Windows.Controls.Primitives.Thumb) && !(element is GridSplitter))
            {
                return false;
            }

            // These name comparisons use the exact runtime type name, so classes derived from the
            // listed types are not rejected by them.
            if (element.GetType().ToString().Equals("System.Windows.Controls.Primitives.CalendarDayButton") ||
                element.GetType().ToString().Equals("System.Windows.Controls.Primitives.CalendarButton"))
            {
                return false;
            }

            // Dirty fix for Bug# 313658- Excel/ The next pages in the calendar of the selected objectDate part of a DatePicker get mapped to proxies
            if (element.GetType().ToString().Equals("System.Windows.Controls.Button") && ((MSAFrameworkElement)element).TemplatedParent != null &&
                ((MSAFrameworkElement)element).TemplatedParent.GetType().ToString().Equals("System.Windows.Controls.Primitives.CalendarItem"))
            {
                return false;
            }

            // Dirty fix for Bug# 313833 - Mouse_datagrid: cells should not be mapped to proxies
            if (element.GetType().ToString().Equals("System.Windows.Controls.DataGridCell") ||
                element.GetType().ToString().Equals("System.Windows.Controls.Primitives.DataGridCellsPresenter") ||
                element.GetType().ToString().Equals("System.Windows.Controls.DataGridRow") ||
                element.GetType().ToString().Equals("System.Windows.Controls.Primitives.DataGridRowsPresenter") ||
                element.GetType().ToString().Equals("System.Windows.Controls.Primitives.DataGridColumnHeader") ||
                element.GetType().ToString().Equals("System.Windows.Controls.Primitives.DataGridColumnHeadersPresenter") ||
                element.GetType().ToString().Equals("System.Windows.Controls.Primitives.DataGridRowHeader") ||
                element.GetType().ToString().Equals("System.Windows.Controls.Primitives.DataGridRowsPresenter"))
            {
                return false;
            }

            if (element is Button)
            {
                if (((MSAFrameworkElement)element).TemplatedParent != null)
                {
                    if (((MSAFrameworkElement)element).TemplatedParent.GetType().ToString().Equals("System.Windows.Controls.DatePicker"))
                    {
                        return false;
                    }
                }
            }

            // An Expander is rejected when any visual ancestor is exactly a DataGrid; the loop
            // climbs until it finds one or runs out of parents.
            if (element is Expander)
            {
                DependencyObject parentObj = element;
                while (parentObj != null && !parentObj.GetType().ToString().Equals("System.Windows.Controls.DataGrid"))
                {
                    parentObj = VisualTreeHelper.GetParent(parentObj);
                }
                if (parentObj != null)
                {
                    return false;
                }
            }


            // Final rule: it must be a Control or GridSplitter and none of the excluded types; for
            // example, a plain Button with no TemplatedParent passes and is accepted.
            return ((element is System.Windows.Controls.Control) || (element is GridSplitter))
                        &&
                        (!(element is System.Windows.Controls.Image) && !(element is TextBlock) &&
                        !(element is ScrollViewer) && !(element is Separator)
                        && !(element is GroupItem));
        }

        /// <summary>
        /// Walks the recorded hit-test visuals backwards from just before the input-hit element and
        /// returns the first candidate that contains the screen point and should be mapped. It
        /// returns null on reaching this proxy's own element or when nothing qualifies.
        /// </summary>
        private ProxyTestObject getPotentialChildHit(MSAPoint screenPt, DependencyObject inpuHitResult)
        {
            ProxyTestObject channelObject = null;
            if (FtDebug.DEBUG)
            {
                for (int l = (potentialHitTestRslts.Count - 1); l >= 0; --l)
                {
                    if (potentialHitTestRslts[l] is MSAFrameworkElement)
                    {
                        MSAFrameworkElement element = (MSAFrameworkElement)potentialHitTestRslts[l];
                        UIElementProxy.debug.Debug(string.Format("Element at index {0} = {1},Name = {2}", l, element, element.Name));
                    }
                    else
                    {
                        UIElementProxy.debug.Debug(string.Format("Element at index {0} = {1}", l, potentialHitTestRslts[l]));
                    }
                }
            }

            //This will work only if the Filter and result callabck is added in siquence
            //and there is no delay or var update.
            int idx = (potentialHitTestRslts.Count - 1);

            // When the last visited visual is a WindowsFormsHost, the search starts at the host
            // itself rather than before it.
            if (potentialHitTestRslts.Count > 0 && potentialHitTestRslts[idx] is WindowsFormsHost)
            {
                if (FtDebug.DEBUG)
                {
                    UIElementProxy.debug.Debug("Found winforms host, resetting start index");
                }
                idx = potentialHitTestRslts.Count;
            }

            //all and any of the possible results.
            else if (potentialHitTestRslts.IndexOf(inpuHitResult) != -1)
            {
                idx = potentialHitTestRslts.IndexOf(inpuHitResult);
            }

            if (FtDebug.DEBUG)
                UIElementProxy.debug.Debug(string.Format("Element index to start search from = {0}", idx - 1));

            // Example: with five recorded visuals and the input hit at index 3, the loop checks
            // indices 2, 1 and 0. If the input hit is not recorded, the search starts one before
            // the last entry. An empty list runs no iterations and returns null.
            for (int i = idx - 1; i >= 0; --i)
            {
                DependencyObject currentObj = (DependencyObject)potentialHitTestRslts[i];

                if (IsProxyCandidate(currentObj))
                {
                    // Reaching the element itself means no child below it qualified, so the search
                    // stops with null.
                    if (currentObj == myTestObject)
                    {
                        return null;
                    }
                    MSAUIElement item = (MSAUIElement)currentObj;
                    MSAPoint childClientPt = item.PointFromScreen(screenPt);
                    // The point must lie at or after the candidate's top-left corner, and the
                    // candidate must have a nonzero rendered size, before its bounds are checked.
                    if (childClientPt.X >= 0 && childClientPt.Y >= 0)
                    {
                        if (item.RenderSize.Width > 0 && item.RenderSize.Height > 0)
                        {
                            // Looks like System.Windows.UIElement.RenderSize is a wrong to use. 
                            // getBounds in the C#-version returns #XXX(a part of widget)
                            // #Bug 141270-PFND : Last node is not selected on clicking CheckBox on the TreeView.
                            // Fix: use a different approach to get bounds...
                            AutomationPeer peer = new UIElementAutomationPeer(item);
                            // Containment is decided by the automation peer's screen bounding
                            // rectangle, in the same screen coordinates as screenPt.
                            if (peer.GetBoundingRectangle().Contains(screenPt))
                            {
                                channelObject = domain.GetProxy(item, channel);
                                // A candidate whose proxy should not be mapped is dropped, and the
                                // search continues with the next visual further back.
                                if (channelObject.ShouldBeMapped())
                                {
                                    break;
                                }
                                channelObject = null;
                            }
                        }
                    }
                }
            }
            return channelObject;
        }

        /// <summary>
        /// Only "ToolTipText" is computed here; every other name goes to the base proxy.
        /// </summary>
        public override Object GetProperty(String propertyName)
        {
            Object result = null;
            switch (propertyName)
            {
                case TOOLTIPTEXTPROPERTY:
                    result = GetToolTipText();
                    break;
                default:
                    result = base.GetProperty(propertyName);
                    break;
            }
            return result;
        }

        /// <summary>
        /// Extracts plain text from the element's ToolTip. Strings, TextBlock and AccessText are
        /// read directly, and a Panel's direct text children are joined. If that leaves only
        /// whitespace, the automation peer name of a ToolTip or FrameworkElement is used. The
        /// result is the empty string when the element has no tooltip.
        /// </summary>
        protected virtual string GetToolTipText()
        {
            String tooltipText = String.Empty;

            if (myTestObject.ToolTip != null)
            {
                Object tooltipObject = myTestObject.ToolTip;

                // 1. Verify and Verify Property gives the silly tooltip without a name.
                // Changing this to the actual ouput of a tooltip. It would be even better if we could use GetName().
                // But that doesnt seem to work as the tooltip is null by default. Thus we need to get a proxy by default for all elements.
                if (tooltipObject is String)
                {
                    tooltipText = ((String)tooltipObject);
                }
                else if (tooltipObject is TextBlock)
                {
                    tooltipText = ((TextBlock)tooltipObject).Text;
                }
                else if (tooltipObject is AccessText)
                {
                    tooltipText = ((AccessText)tooltipObject).Text;
                }
                else if (tooltipObject is Panel)
                {
                    Panel panelObject = ((Panel)tooltipObject);

                    // Only direct TextBlock and AccessText children are read, joined without
                    // separators; a StackPanel holding "Save" and "file" yields "Savefile".
                    for (int i = 0; i < panelObject.Children.Count; i++)
                    {
                        if (panelObject.Children[i] is TextBlock)
                        {
                            tooltipText = tooltipText + ((TextBlock)panelObject.Children[i]).Text;
                        }
                        else if (panelObject.Children[i] is AccessText)
                        {
                            tooltipText = tooltipText + ((AccessText)panelObject.Children[i]).Text;
                        }
                    }
                }

                // Bug# 290161
                // Dirty fix to overcome the complex tooltip scenario where the welcome image also opens along with the 
                // Verify tooltip switch. These have predefined tooltips on top of the verification switch, complicating
                // the issue. Thus we need to disable them.
                if (null == tooltipText || tooltipText.Trim().Length == 0)
                {
                    // A TextBlock with empty text is also a FrameworkElement, so it reaches the
                    // peer-name fallback too.
                    if (tooltipObject is ToolTip)
                    {
                        ToolTipAutomationPeer peer = new ToolTipAutomationPeer((ToolTip)tooltipObject);
                        tooltipText = peer.GetName();
                    }
                    else if (tooltipObject is FrameworkElement)
                    {
                        FrameworkElementAutomationPeer peer = new FrameworkElementAutomationPeer((FrameworkElement)tooltipObject);
                        tooltipText = peer.GetName();
                    }
                }
            }

            return tooltipText;
        }

        /// <summary>
        /// Chooses the element Name, then the tooltip text, then the runtime type name, taking the
        /// first that is not empty. The choice is passed through ProxyUtilities.GetIdentifier with
        /// 128.
        /// </summary>
        public override String GetDescriptiveName()
        {
            String name = myTestObject.Name;

            if (name == null || name.Length == 0)
            {
                name = GetToolTipText();
            }

            if (name == null || name.Length == 0)
            {
                name = myTestObject.GetType().Name;
            }

            if (name == null || name.Length == 0)
            {
                return null;
            }

            // For an unnamed Button whose tooltip is "Save", the name passed here is "Save"; with
            // neither a name nor a tooltip it would be "Button".
            return ProxyUtilities.GetIdentifier(name, 128);
        }
    }
}
