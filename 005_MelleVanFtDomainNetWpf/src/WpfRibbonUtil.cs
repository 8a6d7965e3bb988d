/*
 * Static helpers that walk WPF logical and visual trees for the ribbon proxies. They collect the
 * direct logical children of a type, find the nearest visual or logical ancestor of a type, find
 * the root of the visual tree, and test whether a screen point falls on a RibbonToggleButton
 * inside an element. Beyond a shared debug logger they keep no state, so calls can come in any
 * order.
 */
using System;
using MelleVan.Ft;
using MelleVan.Ft.Sys;
using MelleVan.Ft.Util;
using System.Collections;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Automation.Peers;
using System.Windows.Media;
using System.Windows.Controls.Ribbon;
namespace MelleVan.Ft.Domain.Net.Wpf
{
    class WpfRibbonUtil
    {

        private static FtDebug debug = new FtDebug("WPFRibbonUtil");

        /// <summary>
        /// Get the logical child of the UIElement by type specified , if any
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="d"></param>
        /// <returns></returns>
        public static T[] GetLogicalChildByType<T>(DependencyObject d) where T : class
        {
            // Only direct logical children are examined, and the result keeps their order. An
            // element with no matching children gives an empty array, never null.
            ArrayList list = new ArrayList();
            IEnumerable res = LogicalTreeHelper.GetChildren(d) ;

            IEnumerator iteratorList = res.GetEnumerator();

            while (iteratorList.MoveNext())
            {
                object res1 = iteratorList.Current;
                if (res1 is T)
                {
                    list.Add((T)(iteratorList.Current as T));
                }
            }
            
            T[] array = new T[list.Count];
            list.CopyTo(array);
            return array;
        }

        /// <summary>
        /// The walk begins at the parent, so the object itself is never returned even if it is a T.
        /// Returns null when the top of the visual tree is reached without a match.
        /// </summary>
        public static T FindVisualAncestor<T>(DependencyObject dependencyObject) where T : class
        {
            DependencyObject target = dependencyObject;
            do
            {
                target = VisualTreeHelper.GetParent(target);
                if (FtDebug.DEBUG)
                {
                    debug.verbose("Visual Parent " + ( target != null ? target.GetType().ToString() : "<NULL>" )); 
                }
            }
            while (target != null && !(target is T));
            return target as T;
        }
        /// <summary>
        /// The same walk as FindVisualAncestor, but over the logical tree through
        /// LogicalTreeHelper.GetParent. Returns null if no logical ancestor is a T.
        /// </summary>
        public static T FindLogicalAncestor<T>(DependencyObject dependencyObject) where T : class
        {
            DependencyObject obj2 = dependencyObject;
            do
            {
                obj2 = LogicalTreeHelper.GetParent(obj2);
            }
            while ((obj2 != null) && !(obj2 is T));
            return (obj2 as T);
        }
        /// <summary>
        /// Gets the topmost parent in the Visual tree of the resource's objects
        /// </summary>
        /// <param name="child"></param>
        /// <returns></returns>
        public static DependencyObject GetTopParent(DependencyObject child)
        {
            // Climbs visual parents until one has no parent. An element with no visual parent is
            // returned unchanged.
            DependencyObject retVal = child;
            for (DependencyObject newParent = VisualTreeHelper.GetParent(child); newParent != null; newParent = VisualTreeHelper.GetParent(newParent))
            {
                retVal = newParent;
            }
            return retVal;
        }

        /// <summary>
        /// Checks whether the screen point lies on the ribbon toggle button inside the element
        /// </summary>
        /// <param name="fe"></param>
        /// <param name="screenPoint"></param>
        /// <returns></returns>
        
        public static Boolean IsToggleButtonClicked(FrameworkElement fe, System.Drawing.Point screenPoint)
        {
            if (FtDebug.DEBUG)
            {
                debug.verbose("IsToggleButtonClicked called for point " + screenPoint);
            }
            Boolean checkResult = false;
            // Only the toggle button returned by WpfUtil.GetDescendantByType is tested; if there
            // is none, the result stays false.
            Visual toggleButtonVisual = WpfUtil.GetDescendantByType(fe, typeof(RibbonToggleButton));
            if (toggleButtonVisual != null)
            {
                if (FtDebug.DEBUG)
                {
                    debug.verbose("Found the toggle button in RibbonComboBox");
                }
                    RibbonToggleButtonAutomationPeer peer = new RibbonToggleButtonAutomationPeer(toggleButtonVisual as RibbonToggleButton);
                    if (peer != null)
                    {
                        // The automation peer's bounding rectangle is in screen coordinates, as
                        // screenPoint is, so no conversion is needed. Rect.Contains treats points
                        // on the edges as inside.
                        if (peer.GetBoundingRectangle().Contains(screenPoint.X, screenPoint.Y))
                        {
                            checkResult = true;
                        }
                    }
            }

            if (FtDebug.DEBUG)
            {
                debug.verbose("IsToggleButtonClicked ? " + checkResult.ToString());
            }
            return checkResult;

        }

    }
}
