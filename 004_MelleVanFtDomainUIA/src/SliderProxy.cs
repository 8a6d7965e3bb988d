/*
 * Records mouse actions on a UI Automation slider as script commands, and replays those commands
 * by setting the slider's range value directly instead of moving the mouse. ProcessMouseEvent
 * routes each event by its state and click count. A press caches whether it landed on the thumb
 * and the value at that moment. The release handlers compare against that cache to choose click,
 * clickTo, doubleClick, drag, n-click or a drop-point variant. Recorded arguments are the thumb
 * Location and a DPosition holding the value read when the arguments are built; the non-thumb
 * modifier path uses the base class's point arguments instead. On playback, ClickTo and Drag check
 * the position against the minimum and maximum and then call SetValue.
 */
using System;
using System.Collections;
using System.Windows.Automation;
using System.Drawing;
using MelleVan.Ft;
using MelleVan.Ft.Domain.UIA;
using MelleVan.Ft.Object.Interfaces;
using MelleVan.Ft.Recognition;
using MelleVan.Ft.Script;
using MelleVan.Ft.Sys;
using MelleVan.Ft.Util;
using MelleVan.Ft.Value;
using MelleVan.Ft.Vp.Impl;
using MelleVan.Ft.Vp;
using MelleVan.Ft.Wpf;
using System.Windows.Input;
using System.Windows.Media;

namespace MelleVan.Ft.Domain.UIA
{
    /// <summary>
    /// The SliderProxy class is the domain-specific proxy for a UI Automation Slider.
    /// </summary>
    public class SliderProxy : RangeBaseProxy, IClickTo
    {
        /// <summary>
        /// Set by SetRecordCache when a press lands on the thumb and holds the thumb Location. It
        /// is reset to null when a press lands elsewhere.
        /// </summary>
        protected ArrayList thumbArg;
        /// <summary>
        /// Value captured by SetRecordCache at press time and truncated to int there. When it
        /// equals the value read at release and the press was not on the thumb, the multi-click
        /// path records nothing and the double-click path records a plain doubleClick.
        /// </summary>
        protected int trackBarValue;

        public  SliderProxy(UIATestDomainImplementation domain, System.Object theTestObject) : base(domain, theTestObject) { }

        /// <summary>
        /// ITestObject class name
        /// </summary>
        /// <returns>string</returns>
        public override String GetTestObjectClassName()
        {
            // The class name and role are fixed strings, the same whatever the element's control
            // type.
            return "TrackbarTestObject";
        }

        /// <summary>
        /// Role name
        /// </summary>
        /// <returns>string</returns>
        public override String GetRole()
        {
            return "Slider";
        }

        /// <summary>
        /// Overridden because we do not want the thumb delegate to record anything.
        /// </summary>
        /// <returns>ProxyTestObject[]</returns>
        public override ProxyTestObject[] GetChildren()
        {
            if (FtDebug.DEBUG) debug.debug("SliderProxy, getchildren, returning nothing for slider.");
            // Returning null instead of an array means no child, the thumb included, is exposed as
            // a separate test object.
            return null;
        }

        /// <summary>
        /// Builds ClickTo(AtDPosition(datapool reference seeded with the current value)), so a
        /// data-driven script replays the slider by value. The value is read once, here, and
        /// GetValue throws if the element lacks the range pattern.
        /// </summary>
        public override MethodSpecification GetDataDrivableCommand()
        {
            var position = GetValue();
            var subitem = MethodSpecification.DatapoolRef(position);
            var dpositionMethod = MethodSpecification.ScriptMethod("AtDPosition", subitem);
            return MethodSpecification.ProxyMethod(this, "ClickTo", dpositionMethod);
        }

        protected override ArrayList SetDrag(IMouseActionInfo action, int modifiers, Point firstPoint, Point nthPoint)
        {
            if (FtDebug.DEBUG) debug.Verbose(GetType().FullName + ".setDrag firstPoint=" + firstPoint + " secondPoint=" + nthPoint);
            ArrayList args = null;
            var firstPointInObject = IsPointInObject(firstPoint);
            var nthPointInObject = IsPointInObject(nthPoint);

            // An in-object drag is recorded when both points lie in the slider, or when the press
            // was on the thumb and the slider is enabled even though the release lies outside. For
            // example, pressing the thumb and releasing below the slider still gives "drag" with
            // [thumb, DPosition].
            if (firstPointInObject && (nthPointInObject || (thumbArg != null && IsEnabled())))
            {
                currentMethod = "drag";
                // On the thumb path the end argument comes from this class's GetActionArgs, which
                // ignores the point and records the current value; the other path uses base point
                // arguments for both ends, start first.
                if (thumbArg != null && modifiers != 4)
                {
                    /* Use the thumb */
                    args = new ArrayList(thumbArg);
                    var list2 = GetActionArgs(nthPoint);
                    var i1_count = list2 != null ? list2.Count : 0;
                    for (var i1 = 0; i1 < i1_count; i1++)
                    {
                        args.Add(list2[i1]);
                    }
                }
                else
                {
                    /* Not using the thumb */
                    args = base.GetActionArgs(firstPoint);
                    var list4 = base.GetActionArgs(nthPoint);
                    var i2_count = list4 != null ? list4.Count : 0;
                    for (var i2 = 0; i2 < i2_count; ++i2)
                    {
                        args.Add(list4[i2]);
                    }
                }
            }
            else
            {
                // Only the press point lies in the slider, so the drop is recorded as a
                // screen-point method specification taken from the action, not as an in-object
                // argument.
                if (firstPointInObject)
                {
                    if (FtDebug.DEBUG) debug.Verbose(GetType().FullName + ".setDrag - about to call GetDropPointMethodSpecification()");
                    if (thumbArg != null && modifiers != 4)
                    {
                        /* Use the thumb */
                        args = new ArrayList(thumbArg);
                    }
                    else
                    {
                        /* Not using the thumb */
                        args = base.GetActionArgs(firstPoint);
                    }

                    // Returning here happens before currentMethod is named, so the caller still
                    // sees the null it was reset to and records nothing.
                    if (args == null || args.Count == 0)
                    {
                        return null;
                    }

                    currentMethod = "dragToScreenPoint";
                    args.Add(action.GetDropPointMethodSpecification());
                } 
                else if (FtDebug.DEBUG)
                {
                    // With the press outside the slider, both args and currentMethod stay null and
                    // the caller records no drag.
                    debug.verbose("SliderProxy, firstpoint is not within object!");
                }
            }

            // Modifier values 0 and 1 get no MouseModifiers entry. If the first point was outside
            // the object, args is still null here and is returned as null.
            if (args != null && modifiers != 0 && modifiers != 1)
            {
                // For example, modifiers 2 on a thumb drag gives [MouseModifiers(2), thumb
                // Location, DPosition].
                args.Insert(0, new MouseModifiers(modifiers));
            }
            return args;
        }

        /// <summary>
        /// Handles clicks of three or more and multi-click drags passed in by
        /// ProcessPreUpMouseEvent. The list it returns starts with the click count, then an
        /// optional MouseModifiers, then the subitem arguments.
        /// </summary>
        protected override ArrayList SetMultiClickAction(IMouseActionInfo action, int clicks, int modifiers, bool isDrag, Point firstPoint, Point lastPoint)
        {
            if (FtDebug.DEBUG) debug.Verbose(GetType().FullName + ".SetMultiClickAction firstPoint=" + firstPoint + " secondPoint=" + lastPoint);
            ArrayList args = null;
            var firstPointInObject = IsPointInObject(firstPoint);
            var lastPointInObject = IsPointInObject(lastPoint);

            if (isDrag)
            {
                // Unlike SetDrag, a thumb press does not let a release outside the slider count as
                // an in-object drag; such a release goes to the drop-point branch below.
                if (firstPointInObject == true && lastPointInObject != false)
                {
                    currentMethod = "nClickDrag";
                    if (FtDebug.DEBUG) debug.Verbose(GetType().FullName + ".SetMultiClickAction - about to call nClickDrag()");

                    if (thumbArg != null && modifiers != 4)
                    {
                        /* Use the thumb */
                        args = new ArrayList(thumbArg);
                        var list2 = GetActionArgs(lastPoint);
                        var i1_count = list2 != null ? list2.Count : 0;
                        for (var i1 = 0; i1 < i1_count; i1++)
                        {
                            args.Add(list2[i1]);
                        }
                    }
                    else
                    {
                        /* Not using the thumb */
                        args = base.GetActionArgs(firstPoint);
                        var list4 = base.GetActionArgs(lastPoint);
                        var i2_count = list4 != null ? list4.Count : 0;
                        for (var i2 = 0; i2 < i2_count; ++i2)
                        {
                            args.Add(list4[i2]);
                        }
                    }

                    // With the thumb path args is a copy of thumbArg and never null, so this guard only
                    // matters for the base point path.
                    if (args == null || args.Count == 0)
                    {
                        return null;
                    }
                } 
                else if (firstPointInObject)
                {
                    if (FtDebug.DEBUG) debug.Verbose(GetType().FullName + ".SetMultiClickAction - about to call GetDropPointMethodSpecification()");
                    if (thumbArg != null && modifiers != 4)
                    {
                        /* Use the thumb */
                        args = new ArrayList(thumbArg);
                    }
                    else
                    {
                        /* Not using the thumb */
                        args = base.GetActionArgs(firstPoint);
                    }

                    if (args == null || args.Count == 0)
                    {
                        return null;
                    }

                    currentMethod = "nClickDragToScreenPoint";
                    args.Add(action.GetDropPointMethodSpecification());
                } 
                else if (FtDebug.DEBUG)
                {
                    debug.verbose("SliderProxy, firstpoint is not within object!");
                }
            } 
            else if (firstPointInObject)
            {
                // Without a drag only the press point is checked; the last point does not matter.
                if (FtDebug.DEBUG) debug.verbose("SliderProxy, record as simple object based NClick");
                if (modifiers == 4)
                {
                    /* Not using the thumb */
                    args = base.GetActionArgs(firstPoint);
                    currentMethod = "nClick";
                }
                else
                {
                    // The int cache is compared with the live double. For example, a cache of 4
                    // matches a current value of 4.0 but not 4.5; on a match with no thumb press,
                    // this multi-click records nothing.
                    if (trackBarValue == GetValue() && thumbArg == null)
                        return null;

                    if (IsEnabled())
                    {
                        // clickArgs is the shared field that SetClickArgs reads. The early return
                        // skips the click count and modifier insertion below, so the returned list
                        // does not start with the count.
                        clickArgs = GetActionArgs(firstPoint);
                        args = SetClickArgs(modifiers);
                        currentMethod = "clickTo";
                        return args;
                    }
                    else
                    {
                        // A disabled slider falls through with args still null; null is
                        // returned and the click set at press time stays.
                        currentMethod = "click";
                    }                    
                }
            }

            if (args == null)
            {
                return null;
            }

            // Unlike SetDrag, only modifier value 0 is left out here, so value 1 does get a
            // MouseModifiers entry.
            if (modifiers != 0)
            {
                args.Insert(0, new MouseModifiers(modifiers));
            }

            // The count is inserted last at index 0 so it ends up first: clicks 3 with modifiers 2
            // gives [3, MouseModifiers(2), ...].
            args.Insert(0, clicks);
            return args;
        }

        /// <summary>
        /// Called for each single-click press from ProcessPreDownMouseEvent. It refreshes both
        /// thumbArg and trackBarValue, so every later release handler compares against this press
        /// and not an earlier one.
        /// </summary>
        protected virtual void SetRecordCache(ArrayList args, Point firstPoint)
        {
            Subitem currArg2 = null;
            // thumbArg is set when the press is on the thumb; otherwise it is cleared.
            thumbArg = null;
            if (IsPointWithinThumb(firstPoint))
            {
                thumbArg = new ArrayList();
                // This Location is the subitem that FindSubItemElement maps back to the Thumb
                // child on playback.
                currArg2 = Location.GetThumb();
                thumbArg.Add(currArg2);
            }

            // The cast truncates toward zero, so a value of 7.9 is cached as 7.
            trackBarValue = (int)GetValue();
            if (FtDebug.DEBUG) debug.debug("SliderProxy, SetRecordCache(System.Collections.ArrayList args, System.Drawing.Point firstPoint)");
        }

        private bool IsPointWithinThumb(Point firstPoint)
        {
            // When no thumb is found the rectangle is Rect.Empty, whose Contains returns false, so
            // a slider without a Thumb child never reports a thumb press.
            var rect = GetThumbScreenRect();
            if (rect.Contains(new System.Windows.Point(firstPoint.X,firstPoint.Y))==true)
                return true;
            return false;
        }

        /// <summary>
        /// Overrides the point-based arguments: the point is ignored, and the single argument is a
        /// DPosition of the slider value at the time of the call, so recorded clicks and drag ends
        /// replay by value.
        /// </summary>
        protected override ArrayList GetActionArgs(Point point)
        {
            Subitem currArg2 = null;
            currArg2 = new DPosition(GetValue());
            ArrayList list = new System.Collections.ArrayList();
            if (currArg2 != null)
                list.Add(currArg2);
            return list;
        }

        /// <summary>
        /// Describes a point in slider terms. A point on the thumb becomes getScreenPoint(thumb
        /// Location); any other point uses the base point arguments. Only when the base returns
        /// null does the method fall back to the base specification.
        /// </summary>
        public override MethodSpecification GetMethodSpecForPoint(Point pt)
        {
            Subitem currArg2 = null;
            ArrayList list = new System.Collections.ArrayList();
            if (IsPointWithinThumb(pt))
            {
                currArg2 = Location.GetThumb();
                list.Add(currArg2);
            }
            else
            {
                list = base.GetActionArgs(pt);
            }

            if (list != null)
            {
                var args = new object[list.Count];
                for (var i = 0; i < list.Count; i++)
                    args[i] = list[i];
                return MethodSpecification.ProxyMethod(this, "getScreenPoint", args, GetScriptCommandFlags());
            }
            
            return base.GetMethodSpecForPoint(pt);
        }

        public override void ProcessMouseEvent(IMouseActionInfo action)
        {
            if (FtDebug.DEBUG) debug.verbose("SliderProxy, Process Mouse Event: event=" + action.GetEventState());

            // currentMethod is reset before dispatch, so a handler that decides not to record
            // leaves it null.
            currentMethod = null;
            // State 1 with a single click caches the press. State 2 handles multi-clicks and
            // drags, state 4 handles a single click that is not a drag, and state 8 records a
            // hover; any other state is ignored.
            switch (action.GetEventState())
            {
                case 1:
                    if (action.GetClickCount() == 1)
                        ProcessPreDownMouseEvent(action);
                    break;
                case 2:
                    if (action.GetClickCount() != 1 || action.IsDrag())
                        ProcessPreUpMouseEvent(action);
                    break;
                case 4:
                    if (action.GetClickCount() == 1 && !action.IsDrag())
                        ProcessPostUpMouseEvent(action);
                    break;
                case 8:
                    ProcessHoverMouseEvent(action);
                    break;
                default:
                    break;
            }
        }

        protected override void ProcessHoverMouseEvent(IMouseActionInfo action)
        {
            // Only the first event's coordinates are used; the hover gets the thumb Location when
            // over the thumb, and no arguments otherwise.
            var eventInfo = action.GetEventInfo(0);

            var firstPoint = new Point(eventInfo.GetX(), eventInfo.GetY());

            var args = new ArrayList();
            if (IsPointWithinThumb(firstPoint) == true)
            {
                args.Add(Location.GetThumb());
            }
            SetMethodSpecification(action, "hover", args, GetScriptCommandFlags());
        }

        protected override void ProcessPreDownMouseEvent(IMouseActionInfo action)
        {
            var eventInfo = action.GetEventInfo(0);
            var lastIndex = action.GetEventCount() - 1;
            var lastEventInfo = action.GetEventInfo(lastIndex);
            Point firstPoint = new Point(eventInfo.GetX(), eventInfo.GetY());

            //get the initial trackbar thingy
            SetRecordCache(null, firstPoint);

            // The press is recorded for now as a plain click with no arguments. The flags captured
            // here are kept in preDownState, which ProcessPreUpMouseEvent reuses.
            currentMethod = "click";
            preDownState = GetScriptCommandFlags();
            SetMethodSpecification(action, currentMethod, null, preDownState);
        }

        protected override void ProcessPreUpMouseEvent(IMouseActionInfo action)
        {
            if (FtDebug.DEBUG) debug.Verbose(GetType().FullName + ".ProcessPreUpMouseEvent()");

            ArrayList args = null;
            var lastIndex = action.GetEventCount() - 1;
            var eventInfo = action.GetEventInfo(0);
            var lastEventInfo = action.GetEventInfo(lastIndex);
            var modifiers = lastEventInfo.GetModifiers();
            Point firstPoint = new Point(eventInfo.GetX(), eventInfo.GetY()),
                lastPoint = new Point(lastEventInfo.GetX(), lastEventInfo.GetY());

            var clicks = action.GetClickCount();
            // For example, clicks 3 goes to SetMultiClickAction, as does clicks 2 with a drag.
            // Clicks 2 without a drag goes to the double-click branch, and clicks 1 with a drag
            // goes to SetDrag.
            if ((clicks > 2) || (action.IsDrag() && clicks > 1))
            {
				if (FtDebug.DEBUG) debug.verbose("SliderProxy, Recording NClick or NClickDrag");
                args = SetMultiClickAction(action, clicks, modifiers, action.IsDrag(), firstPoint, lastPoint);
                if (args == null)
                {
                    // A null result ends handling here without a new method specification.
                    return;
                }
            } 
            else if (clicks == 2 && !action.IsDrag())
            {
                // Modifier 4 records doubleClick with base point arguments. An unchanged value
                // without a thumb press records doubleClick with no arguments. Otherwise an
                // enabled slider records clickTo with the current value, and a disabled one
                // records a plain click.
                if (modifiers == 4)
                {
                    /* Not using the thumb */
                    clickArgs = base.GetActionArgs(firstPoint);
                    currentMethod = "doubleClick";
                }
                else if (trackBarValue == GetValue() && thumbArg == null)
                {
                    clickArgs = null;
                    currentMethod = "doubleClick";
                }
                else if (IsEnabled())
                {
                    clickArgs = GetActionArgs(firstPoint);
                    currentMethod = "clickTo";
                }
                else
                {
                    currentMethod = "click";
                }

                // SetClickArgs reads the clickArgs field; in the disabled branch nothing assigns
                // it, so it keeps the value an earlier handler left.
                args = SetClickArgs(modifiers);
            } 
            else if (action.IsDrag())
            {
                if (FtDebug.DEBUG) debug.verbose("SliderProxy, Recording drag");
                
                args = SetDrag(action, modifiers, firstPoint, lastPoint);
            }

            // currentMethod is still null only when SetDrag found the press outside the slider or
            // returned before naming a method, and then nothing is recorded.
            if (currentMethod != null)
            {
                // preDownState holds the flags captured at press time, so the command carries the
                // state from before the mouse went down.
                SetMethodSpecification(action, currentMethod, args, preDownState);
            }
        }

        /// <summary>
        /// Handles a single click that is not a drag, after release. Unlike the double-click path,
        /// it records clickTo even when the value did not change, and it captures fresh command
        /// flags instead of reusing the press-time ones.
        /// </summary>
        protected void ProcessPostUpMouseEvent(IMouseActionInfo action)
        {
            var eventInfo = action.GetEventInfo(0);
            var lastIndex = action.GetEventCount() - 1;
            var lastEventInfo = action.GetEventInfo(lastIndex);
            Point firstPoint = new Point(eventInfo.GetX(), eventInfo.GetY());

            if (lastEventInfo.GetModifiers() == 4)
            {
                /* Not using the thumb */
                clickArgs = base.GetActionArgs(firstPoint);
                currentMethod = "click";
            }
            else if (IsEnabled())
            {
                clickArgs = GetActionArgs(firstPoint);
                currentMethod = "clickTo";
            }
            else
            {
                currentMethod = "click";
            }

            preDownState = GetScriptCommandFlags();
            SetMethodSpecification(action, currentMethod, SetClickArgs(lastEventInfo.GetModifiers()), preDownState);
        }

        /// <summary>
        /// Only the thumb Location resolves to an element; any other subitem throws
        /// UnsupportedSubitemException. GetThumb returns null when the slider has no Thumb child,
        /// and that null is passed back unchanged.
        /// </summary>
        protected override AutomationElement FindSubItemElement(Subitem subitem)
        {
            if (FtDebug.DEBUG) debug.debug("SliderProxy, findSubItemElement(Subitem subitem)");
            AutomationElement element;
            if (subitem is Location)
            {
                if (((Location)subitem).IsThumb())
                {
                    element = GetThumb();
                }
                else
                {
                    throw new UnsupportedSubitemException(subitem);
                }
            }
            else
            {
                throw new UnsupportedSubitemException(subitem);
            }
            return element;
        }

        private System.Windows.Rect GetThumbScreenRect()
        {
            if (FtDebug.DEBUG) debug.debug("SliderProxy, get thumb screen rect");
            System.Windows.Rect result = System.Windows.Rect.Empty;
            // Only direct children are searched, and the first one whose control type is Thumb is
            // used.
            AutomationElement child = this.myTestObject.FindFirst(System.Windows.Automation.TreeScope.Children, new PropertyCondition(AutomationElement.ControlTypeProperty, ControlType.Thumb));
            if (child != null)
            {
                result = child.Current.BoundingRectangle;
            }
            if (FtDebug.DEBUG) debug.debug("SliderProxy, get thumb screen rect:" + result);
            return result;
        }

        private AutomationElement GetThumb()
        {
            if (FtDebug.DEBUG) debug.debug("SliderProxy, get thumb");
            AutomationElement child = this.myTestObject.FindFirst(System.Windows.Automation.TreeScope.Children, new PropertyCondition(AutomationElement.ControlTypeProperty, ControlType.Thumb));
            if (FtDebug.DEBUG) debug.debug("SliderProxy, get thumb:" + child);
            return child;
        }

        /// <summary>
        /// This point overload always throws. GetDataDrivableCommand builds a call with a single
        /// subitem, which reaches the one-argument overload below.
        /// </summary>
        public void ClickTo(MouseModifiers modifiers, Subitem subitem, Point pt)
        {
            throw new UnsupportedMethodException(GetObjectClassName(), "ClickTo(modifiers,subitem,pt)");
        }

        /**
         * Click on subitem
         * @param modifiers
         * @param subitem
         */
        public void ClickTo(MouseModifiers modifiers, Subitem subitem)
        {
            // The object is prepared before anything else, even for a subitem that is then
            // rejected.
            GetObjectReadyForAction();
            if (FtDebug.DEBUG) debug.debug("SliderProxy, click to : " + subitem);
            // With any modifiers other than left, the method returns without changing the slider.
            if (modifiers.IsLeft())
            {
                double position = 0;
                // DPosition and Position are both accepted; any other subitem throws before the
                // range is read.
                if (subitem is DPosition)
                {
                    position = ((DPosition)subitem).GetPosition();
                }
                else if (subitem is Position)
                {
                    position = ((Position)subitem).GetPosition();
                }
                else
                {
                    throw new UnsupportedSubitemException(subitem);
                }

                double max = GetMaximum();
                double min = GetMinimum();

                // Bounds are inclusive: with min 0 and max 10, positions 0 and 10 are set, while
                // 10.5 throws InvalidSubitemException. SetValue still rejects a disabled slider.
                if ((position <= max) && (position >= min))
                {
                    if (FtDebug.DEBUG) debug.debug("SliderProxy, setting position to : " + position);
                    SetValue(position);
                }
                else
                {
                    if (FtDebug.DEBUG) debug.debug("SliderProxy, ClickTo, Invalid value : " + position + " (Max:" + max + ", Min:" + min + ")");
                    throw new InvalidSubitemException("Invalid value : " + position + " (Max:" + max + ", Min:" + min + ")");
                }
            }
        }

        public void ClickTo(Subitem subitem)
        {
            // Defaults to the left button, so the value-setting path above runs.
            ClickTo(MouseModifiers.Left(), subitem);
        }

        private Point GetSliderEdgePoint()
        {           
            // Returns the fixed point (1, 1), used as the location for the Click and DoubleClick
            // overloads that take only modifiers.
            Point point = new Point(1, 1);
            return point;
        }

        /// <summary>
        /// Replays a recorded drag by value. The start must be the thumb Location and the end a
        /// Position or DPosition; the slider is then set directly, with no mouse movement, after
        /// the same inclusive bounds check as ClickTo.
        /// </summary>
        public override void Drag(MouseModifiers modifiers, Subitem subitem1, Subitem subitem2)
        {
            GetObjectReadyForAction();
            double position = 0;
            if (subitem1 is Location)
            {
                if (((Location)subitem1).IsThumb())
                {

                    if (subitem2 is Position)
                    {
                        position = ((Position)subitem2).GetPosition();
                    }
                    else if (subitem2 is DPosition)
                    {
                        position = ((DPosition)subitem2).GetPosition();
                    }
                    else
                    {
                        throw new UnsupportedSubitemException(subitem2);
                    }

                    if (FtDebug.DEBUG) debug.debug("SliderProxy, Drag(MouseModifiers modifiers, Subitem subitem1, Subitem subitem2)");
                    double max = GetMaximum();
                    double min = GetMinimum();

                    if ((position <= max) && (position >= min))
                    {
                        if (FtDebug.DEBUG) debug.debug("SliderProxy, setting position to : " + position);
                        SetValue(position);
                    }
                    else
                    {
                        if (FtDebug.DEBUG) debug.debug("SliderProxy, Drag, Invalid value : " + position + " (Max:" + max + ", Min:" + min + ")");
                        throw new InvalidSubitemException("Invalid value : " + position + " (Max:" + max + ", Min:" + min + ")");
                    }
                }
                else
                {
                    throw new UnsupportedSubitemException(subitem1);
                }
            }
            else
            {
                throw new UnsupportedSubitemException(subitem1);
            }
        }

        public void Click(MouseModifiers modifiers)
        {
            // Click and DoubleClick without a point pass GetSliderEdgePoint to the point
            // overloads.
            Click(modifiers, GetSliderEdgePoint());
        }

        public void DoubleClick(MouseModifiers modifiers)
        {
            DoubleClick(modifiers, GetSliderEdgePoint());
        }

        public void Click(MouseModifiers modifiers, Subitem subitem, DPoint pt)
        {
            // The overloads taking a subitem and a point are not supported and always throw
            // UnsupportedMethodException.
            throw new UnsupportedMethodException(GetType().Name, "Click(modifiers,subitem,pt)");
        }

        public void DoubleClick(MouseModifiers modifiers, Subitem subitem, DPoint pt)
        {
            throw new UnsupportedMethodException(GetType().Name, "DoubleClick(modifiers,subitem,pt)");
        }
    }
}
