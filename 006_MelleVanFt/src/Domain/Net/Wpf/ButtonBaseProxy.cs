/*
 * Records mouse gestures on WPF button controls as script method specifications, reporting the
 * role "Button". SetMultiClickAction sorts a gesture into nClick, nClickDrag or
 * nClickDragToScreenPoint by whether it is a drag, whether its points lie in the control and
 * whether IsObjectMoved reports true. It stores that name in the inherited currentMethod and
 * builds the argument list. Because GetActionArgs here yields no arguments, point arguments come
 * from the default-argument or down-point helpers, or from an offset computed against
 * PredownScreenRect.
 */
using System;
using System.Collections;
using System.Drawing;

using System.Windows;
using System.Windows.Controls;
using System.Windows.Automation.Peers;
using System.Windows.Media;

using MelleVan.Ft.Domain;
using MelleVan.Ft.Domain.Net;
using MelleVan.Ft.Script;
using MelleVan.Ft.Util;
using MelleVan.Ft.Value;

using ACCESS=System.Windows.Automation;

namespace MelleVan.Ft.Domain.Net.Wpf
{
    using Object = System.Object;
    [ThreadingModelAttribute(ThreadingModel.SingleThreaded)]
    public class ButtonBaseProxy : ContentControlProxy
    {
        public ButtonBaseProxy(NetTestDomainImplementation domain, IChannel channel, Object theTestObject)
                            : base(domain, channel, theTestObject)
        {
        }

        public override string GetRole()
        {
            return "Button";
        }

        /// <summary>
        /// Always returns a new empty list. The gesture code below treats an empty list as a cue to
        /// substitute default or offset arguments.
        /// </summary>
        protected override ArrayList GetActionArgs(System.Drawing.Point point)
        {
            ArrayList args = new ArrayList();
            return args;
        }

        /// <summary>
        /// Returns null when the first point falls outside the control, so no method is built.
        /// Otherwise the list starts with the click count, then a MouseModifiers entry when
        /// modifiers is non-zero, then the point arguments.
        /// </summary>
        protected override ArrayList SetMultiClickAction(IMouseActionInfo action, int clicks, int modifiers,
                bool isDrag, System.Drawing.Point firstPoint, System.Drawing.Point lastPoint)
        {
            if (FtDebug.DEBUG) UIElementProxy.debug.Verbose(GetType().FullName + ".SetMultiClickAction firstPoint=" +
                firstPoint + " secondPoint=" + lastPoint);
            ArrayList methodSpecification = null;

            // Decides between the in-control drag branch and the drag-to-screen-point branch
            // below.
            bool isLastPointMoved = IsObjectMoved(lastPoint);

            if (isDrag && !isLastPointMoved) 
            {
                bool ispoint = IsPointInObject(firstPoint);
                bool isLastPointInObject = IsPointInObject(lastPoint);
                // Both ends lie inside the control, so the list becomes the down-point arguments
                // followed by the up-point arguments.
                if (ispoint && isLastPointInObject) 
                {
                    currentMethod = "nClickDrag";

                    // Set method specification for the pre down location
                    methodSpecification = SetDownPointArgs();
                    if ((methodSpecification == null) || (methodSpecification.Count == 0)) 
                    {
                        methodSpecification = GetDefaultActionArgs(firstPoint);
                    }

                    // GetActionArgs is empty in this class, so the up arguments come from
                    // GetDefaultActionArgs(lastPoint) unless a subclass overrides it.
                    ArrayList upArgs = GetActionArgs(lastPoint);
                    if ((upArgs == null) || (upArgs.Count == 0)) 
                    {
                        upArgs = GetDefaultActionArgs(lastPoint);
                    }
                    int arrayCount = (upArgs == null) ? 0 : upArgs.Count;
                    for (int index = 0; index < arrayCount; index++) 
                    {
                        methodSpecification.Add(upArgs[index]);
                    }

                    if (FtDebug.DEBUG) UIElementProxy.debug.Verbose("record as simple object based nClickDrag");
                } 
                else if (ispoint) 
                {
                    if (FtDebug.DEBUG) UIElementProxy.debug.Verbose(
                        GetType().FullName + ".SetMultiClickAction - about to call GetDropPointMethodSpecification()");
                    // The drag starts inside but ends outside, so the drop location comes from the
                    // action itself.
                    currentMethod = "nClickDragToScreenPoint";
                    methodSpecification = SetDownPointArgs();
                    methodSpecification.Add(action.GetDropPointMethodSpecification());
                } 
                else 
                {
                    if (FtDebug.DEBUG) UIElementProxy.debug.Verbose("firstpoint is not within object!");
                }
            }
            else if (isDrag && isLastPointMoved)
            {
                if (FtDebug.DEBUG) UIElementProxy.debug.Verbose(
                    GetType().FullName + ".SetMultiClickAction - about to call GetMethodSpecForPoint()");
                currentMethod = "nClickDragToScreenPoint";
                methodSpecification = SetDownPointArgs();
                // The drop target is described by the proxy under lastPoint when one is found,
                // otherwise by the raw screen point.
                ProxyTestObject proxyAtPoint = this.GetProxyAtPoint(lastPoint);
                methodSpecification.Add(proxyAtPoint != null ?
                    ((FrameworkElementProxy)proxyAtPoint).GetMethodSpecForPoint(lastPoint) : (object)lastPoint);
            } 
            else if (!isDrag && IsPointInObject(firstPoint)) 
            {
                if (FtDebug.DEBUG) UIElementProxy.debug.Verbose("record as simple object based NClick");
                currentMethod = "nClick";
                methodSpecification = GetActionArgs(firstPoint);
                // Falls back to a point relative to the control's pre-down rectangle. For example,
                // firstPoint (120,45) with Left 100 and Top 40 gives DPoint(20,5).
                if (methodSpecification.Count == 0) {
                    methodSpecification.Add(new DPoint(firstPoint.X - this.PredownScreenRect.Left,
                                                       firstPoint.Y - this.PredownScreenRect.Top));
                }
            } 
            else 
            {
                if (FtDebug.DEBUG) UIElementProxy.debug.Verbose("firstpoint is not within object!");
            }

            if (methodSpecification == null) {
                return null;
            }

            // Add modifiers and click count
            if (modifiers != 0) {
                methodSpecification.Insert(0, new MouseModifiers(modifiers));
            }
            // Inserted after the modifiers so the count ends up first. For example, a double click
            // with non-zero modifiers gives [2, MouseModifiers, DPoint(20,5)].
            methodSpecification.Insert(0, clicks);

            return methodSpecification;
        }
    }
}
