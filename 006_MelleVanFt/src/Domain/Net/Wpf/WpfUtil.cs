/*
 * Static helpers for WPF element trees. They clip an element's bounds through its visual ancestors
 * into client or screen coordinates, search the visual tree depth-first by type or name, and dump
 * visual and logical trees as text. They also convert month names and find a UI Automation element
 * at a point with a preset cache request. GetParent and GetTopParent follow only the visual tree,
 * and the two clipping methods use GetParent for their ancestor walk. The dump methods append to a
 * string passed by ref, so callers supply a starting string and read it after the call.
 */
using System;
using System.Collections;
using System.Windows;
using System.Collections.Generic;
using System.Windows.Media;
using System.Windows.Documents;
using System.Windows.Controls;
using System.Windows.Automation;
using System.Windows.Automation.Peers;
using MelleVan.Ft.Util;

namespace MelleVan.Ft.Domain.Net.Wpf
{
	public class WpfUtil
	{
		/// <summary>
		/// Logger shared by all WpfUtil members, static and instance alike.
		/// </summary>
		static FtDebug debug = new FtDebug("WpfUtil");
		/// <summary>
		/// Public static value shared across the process; it starts as Nothing, and nothing in this
		/// class changes it.
		/// </summary>
		public static ClickedObject clickedObject = ClickedObject.Nothing;
		public enum ClickedObject { Nothing, Expander }

		public static Rect GetClippedScreenRect(UIElement element)
		{
			// Starts from the element's own render bounds at its local origin, e.g. 100 by 20 at
			// (0,0).
			Rect	elementRect = new Rect(0, 0, element.RenderSize.Width, element.RenderSize.Height);
			DependencyObject parent;
			// Walks visual ancestors; each UIElement ancestor receives the rectangle in its own
			// coordinates, clipped to its render size, and the walk then continues from that
			// ancestor. With the element at (50,10) inside a 120 by 40 parent, the rect becomes
			// (50,10,100,20) and is clipped to (50,10,70,20). Ancestors that are not UIElements
			// are passed over, and the next transform still starts from the last UIElement.
			for (parent = GetParent(element); parent != null; parent = GetParent(parent))
			{
				UIElement	uiElement;
				if (parent is UIElement)
				{
					uiElement = (UIElement)parent;
					GeneralTransform	transform = element.TransformToAncestor(uiElement);
					Rect				transformedElementRect = transform.TransformBounds(elementRect);
					Rect				parentRenderRect = new Rect(0, 0, ((UIElement)parent).RenderSize.Width, ((UIElement)parent).RenderSize.Height);
					transformedElementRect.Intersect(parentRenderRect);
					elementRect = transformedElementRect;
					element = (UIElement)parent;
					continue;
				}
			}
			// After the loop, element is the topmost UIElement ancestor, so the clipped
			// rectangle's corner is converted to screen through it; an empty result is returned as
			// is.
			if (element != null && !elementRect.IsEmpty)
			{
				Point		screenOrigin = element.PointToScreen(elementRect.Location);
				elementRect = new Rect(screenOrigin.X, screenOrigin.Y, elementRect.Width, elementRect.Height);
			}
			return elementRect;
		}
		
		public static Rect GetClippedClientRect(UIElement element)
		{
			// basically does the same thing as above
			// but doesn't convert top left to screen
			Rect	elementRect = new Rect(0, 0, element.RenderSize.Width, element.RenderSize.Height);
			DependencyObject parent;
			for (parent = GetParent(element); parent != null; parent = GetParent(parent))
			{
				UIElement	uiElement;
				if (parent is UIElement)
				{
					uiElement = (UIElement)parent;
					GeneralTransform	transform = element.TransformToAncestor(uiElement);
					Rect				transformedElementRect = transform.TransformBounds(elementRect);
					Rect				parentRenderRect = new Rect(0, 0, ((UIElement)parent).RenderSize.Width, ((UIElement)parent).RenderSize.Height);
					transformedElementRect.Intersect(parentRenderRect);
					elementRect = transformedElementRect;
					element = (UIElement)parent;
					continue;
				}
			}
			return elementRect;
		}
		
		public static void PrintVisualTree(int indent, ref string str, Visual visual)
		{	
			// Writes one line per visual, with one dash per depth level, visiting children
			// depth-first in child order, e.g. "System.Windows.Controls.Grid" then
			// "-System.Windows.Controls.Border".
			string indentSpaces = "";
			for (int i = 0; i < indent; i++)
			{
				indentSpaces += "-";
			}
			str += indentSpaces + visual.GetType().ToString()+ System.Environment.NewLine;
			indent ++;
			for (int i = 0; i < VisualTreeHelper.GetChildrenCount(visual); i++)
			{
				PrintVisualTree(indent, ref str, (Visual)VisualTreeHelper.GetChild(visual, i));
			}
		}
		
		public static void PrintParentLogicalTree(int indent, ref string str, object obj)
		{
			// Climbs logical parents, writing each one's type, automation name and bounding
			// rectangle separated by tabs; it stops at the first parent that is not a
			// FrameworkElement, including null.
			if (obj is FrameworkElement)
			{
				FrameworkElement	wpfElem = (FrameworkElement)obj;
				string	indentSpaces = "";
				for (int i = 0; i < indent; ++ i)
				{
					indentSpaces += "-";
				}
				FrameworkElementAutomationPeer	peer = new FrameworkElementAutomationPeer(wpfElem);
				str += indentSpaces + wpfElem.GetType().ToString()+ "\t" + peer.GetName() + "\t" + peer.GetBoundingRectangle().ToString() + System.Environment.NewLine;
				DependencyObject	parent = LogicalTreeHelper.GetParent(wpfElem);
				indent ++;
				PrintParentLogicalTree(indent, ref str, parent);
			}
		}

		public static void PrintParentVisualTree(int indent, ref string str, object obj)
		{
			// Same climb over visual parents, but plain Visuals are printed too, with type only,
			// so the walk passes through non-FrameworkElement visuals until it reaches a null or
			// non-Visual parent.
			if (obj is FrameworkElement)
			{
				FrameworkElement	wpfElem = (FrameworkElement)obj;
				string	indentSpaces = "";
				for (int i = 0; i < indent; ++ i)
				{
					indentSpaces += "-";
				}
				FrameworkElementAutomationPeer	peer = new FrameworkElementAutomationPeer(wpfElem);
				str += indentSpaces + wpfElem.GetType().ToString()+ "\t" + peer.GetName() + "\t" + peer.GetBoundingRectangle().ToString() + System.Environment.NewLine;
				DependencyObject	parent = VisualTreeHelper.GetParent(wpfElem);
				indent ++;
				PrintParentVisualTree(indent, ref str, parent);
			}
			else if (obj is Visual)
			{
				Visual	vis = (Visual)obj;
				string	indentSpaces = "";
				for (int i = 0; i < indent; ++ i)
				{
					indentSpaces += "-";
				}
				str += indentSpaces + vis.GetType().ToString()+ System.Environment.NewLine;
				DependencyObject	parent = VisualTreeHelper.GetParent(vis);
				indent ++;
				PrintParentVisualTree(indent, ref str, parent);
			}
		}

		public void PrintAutomationElement(AutomationElement element)
		{
			// Instance method, unlike the others, so it needs a WpfUtil object. Any exception
			// while reading the current properties is caught, and only its stack trace is logged.
			try 
			{
				debug.Debug("ControlType = " + element.Current.ControlType.ProgrammaticName, new object[]{});
				debug.Debug("Name = " + element.Current.Name, new object[]{});
				debug.Debug("ClassName = " + element.Current.ClassName, new object[]{});
				debug.Debug("Id = " + element.Current.AutomationId, new object[]{});
			} catch (Exception e) {debug.Debug(e.StackTrace, new object[]{});}
		}
		
		public static void PrintLogicalTree(int indent, ref string str, object obj)
		{
			// Recurses into logical children; a child that is not a FrameworkElement, such as
			// string content, gets an unindented "Logical Type" line and is not descended into.
			if (obj is FrameworkElement)
			{
				FrameworkElement	wpfElem = (FrameworkElement)obj;
				string	indentSpaces = "";
				for (int i = 0; i < indent; ++ i)
				{
					indentSpaces += "-";
				}
				FrameworkElementAutomationPeer	peer = new FrameworkElementAutomationPeer(wpfElem);
				str += indentSpaces + wpfElem.GetType().ToString()+ "\t" + peer.GetName() + "\t" + peer.GetBoundingRectangle().ToString() + System.Environment.NewLine;
				IEnumerable	enumerable = LogicalTreeHelper.GetChildren(wpfElem);
				indent ++;
				foreach (object element in enumerable)
				{
					PrintLogicalTree(indent, ref str, element);
				}
			}
			else
			{
				str += "Logical Type: " + obj.GetType() + System.Environment.NewLine;
			}
		}
		
		public static Visual GetDescendantByType(Visual element, Type descendantType)
		{
			if (element == null) return null;
			// Matches the exact runtime type only, so a subclass of descendantType is not
			// returned; the start element itself can match.
			if (element is FrameworkElement && (((element as FrameworkElement).GetType() == descendantType))) return element;
			Visual result = null;
			// ApplyTemplate runs before children are counted so that template parts not yet built
			// appear in the visual tree.
			if (element is FrameworkElement)	(element as FrameworkElement).ApplyTemplate();
			int subElementCount = VisualTreeHelper.GetChildrenCount(element);
			for (int i = 0; i < subElementCount; i++)
			{
				Visual visual = VisualTreeHelper.GetChild(element, i) as Visual;
				result = GetDescendantByType(visual, descendantType);
				// Depth-first: a whole child subtree is searched before the next sibling, and the
				// first hit ends the search; null means nothing matched.
				if (result != null) break;
			}
			return result;
		}
		
		public static Visual GetDescendantByName(Visual element, String name)
		{
			if (element == null) return null;
			// Same search keyed on FrameworkElement.Name, compared exactly and case-sensitively.
			if (element is FrameworkElement && ((( element as FrameworkElement).Name == name))) return element;
			Visual result = null;
			if (element is FrameworkElement)	(element as FrameworkElement).ApplyTemplate();
			int subElementCount = VisualTreeHelper.GetChildrenCount(element);
			for (int i = 0; i < subElementCount; i++)
			{
				Visual visual = VisualTreeHelper.GetChild(element, i) as Visual;
				result = GetDescendantByName(visual, name);
				if (result != null) break;
			}
			return result;
		}
		
		public static string GetMonth(DateTime dt)
		{
			// Maps 1 to "Jan" through 12 to "Dec".
			int month = dt.Month;
			string monthInWord = null;
			switch(month)
			{
				case 1: monthInWord = "Jan";
					break;
				case 2: monthInWord = "Feb";
					break;
				case 3: monthInWord = "Mar";
					break;
				case 4: monthInWord = "Apr";
					break;
				case 5: monthInWord = "May";
					break;
				case 6: monthInWord = "Jun";
					break;
				case 7: monthInWord = "Jul";
					break;
				case 8: monthInWord = "Aug";
					break;
				case 9: monthInWord = "Sep";
					break;
				case 10: monthInWord = "Oct";
					break;
				case 11: monthInWord = "Nov";
					break;
				case 12: monthInWord = "Dec";
					break;
				default: monthInWord = "invalid";
					break;
			}
			return monthInWord;
		}
		
		public static int GetMonth(string month)
		{
			// Inverse of the DateTime overload; the comparison is exact and case-sensitive, so
			// "jan" or "January" gives 0.
			if (month.Equals("Jan"))
				return 1;
			else if (month.Equals("Feb"))
				return 2;
			else if (month.Equals("Mar"))
				return 3;
			else if (month.Equals("Apr"))
				return 4;
			else if (month.Equals("May"))
				return 5;
			else if (month.Equals("Jun"))
				return 6;
			else if (month.Equals("Jul"))
				return 7;
			else if (month.Equals("Aug"))
				return 8;
			else if (month.Equals("Sep"))
				return 9;
			else if (month.Equals("Oct"))
				return 10;
			else if (month.Equals("Nov"))
				return 11;
			else if (month.Equals("Dec"))
				return 12;
			else
				return 0;
		}
		
		// The result should be Window, Frame, or .. hopefully you get the idea
		// we wouldn't want to search for children in a text box when there is nothing
		// especially interesting in it.
		public static DependencyObject GetTopParent(DependencyObject child)
		{
			DependencyObject	parent = null;
			DependencyObject	next_parent;
			// Keeps the last non-null visual ancestor, which is the root of the visual tree;
			// returns null when the child has no visual parent, never the child itself.
			for (next_parent = WpfUtil.GetParent(child); next_parent != null; next_parent = WpfUtil.GetParent(next_parent))
			{
				parent = next_parent;
			}
			return parent;
		 }	

		public static DependencyObject GetParent(DependencyObject child)
		{
			// Visual tree only; a parent that exists only in the logical tree is not found.
			DependencyObject	parent = VisualTreeHelper.GetParent(child);
			return parent;
		 }	
		

		public static T GetVisualChild<T>(Visual parent) where T : Visual
		{
			// Tests each child before its subtree and that subtree before the next sibling,
			// returning the first match in that order; the parent itself is never tested.
			T child = null;
			int numVisuals = VisualTreeHelper.GetChildrenCount(parent);
			for (int i = 0; i < numVisuals; i++)
			{
				Visual v = (Visual)VisualTreeHelper.GetChild(parent, i);
				child = v as T;
				if (child == null)
				{
					child = GetVisualChild<T>(v);
				}
				
				if (child != null)
				{
					break;
				}
			}
			return child;
		}
		
		
		// from http://msdn.microsoft.com/msdnmag/issues/06/09/WPFAutomation/
		public static List<T> GetVisualChildCollection<T>(object parent) where T : System.Windows.Media.Visual
		{
			List<T> visualCollection = new List<T>();
   			GetVisualChildCollection<T>(parent as DependencyObject, visualCollection);
   			return visualCollection;
		}

		public static void GetVisualChildCollection<T>(DependencyObject parent, List<T> visualCollection) where T : System.Windows.Media.Visual
		{
			// Collects every matching descendant in depth-first order but does not descend into a
			// match, so a T nested inside another T is left out.
			int count = VisualTreeHelper.GetChildrenCount(parent);
			for (int i = 0; i < count; i++)
			{
				DependencyObject child = VisualTreeHelper.GetChild(parent, i);
				if (child is T)
				{
					visualCollection.Add(child as T);
				}
				else if (child != null)
				{
					GetVisualChildCollection(child, visualCollection);
				}
			}
		}

		public static ArrayList GetChildren(DependencyObject parent)
		{
			// Direct visual children only, in child order, without filtering.
			int count = VisualTreeHelper.GetChildrenCount(parent);
			ArrayList theChildList = new ArrayList(count);
			for (int i = 0; i < count; i++)
			{
				DependencyObject child = VisualTreeHelper.GetChild(parent, i);
				theChildList.Add(child);
			}
			debug.Debug("GetChildren returned count = "+theChildList.Count, new object[]{});
			return theChildList;
		}
		
		public static AutomationElement GetAutomationElementAtPoint(Point wpfPoint)
		{
			CacheRequest cr = WpfUtil.GetCacheRequest();
			// Activating the cache request makes FromPoint fetch the listed properties up front;
			// the finally block disposes the activation even when FromPoint throws.
			IDisposable crd = cr.Activate();
			try
			{
				AutomationElement element = AutomationElement.FromPoint(wpfPoint);
				return element;
			}
			finally
			{
				if (crd != null) crd.Dispose();
			}
		}
		
		public static CacheRequest GetCacheRequest()
		{
			CacheRequest cr = new CacheRequest();
			// The control view leaves out raw-view elements that are not treated as controls.
			cr.TreeFilter = Automation.ControlViewCondition;

			// Full mode keeps the returned element connected, so live property and pattern calls
			// still work alongside the cached values.
			cr.AutomationElementMode = AutomationElementMode.Full;
			
			// not sure what the default is for this.
			// but setting it now to be sure because the default is Descendants in 
			// the AutomationElement.FromPoint call.  
			// that results in getting the application element instead of a button or listitem.
			cr.TreeScope = TreeScope.Element;
			
			// Prefetched for the element: whether the invoke, range value and selection patterns
			// are available, plus its identifying properties.
			cr.Add(AutomationElement.IsInvokePatternAvailableProperty);
			cr.Add(AutomationElement.IsRangeValuePatternAvailableProperty);
			cr.Add(AutomationElement.IsSelectionPatternAvailableProperty);
			cr.Add(AutomationElement.AutomationIdProperty);
			cr.Add(AutomationElement.ClassNameProperty);
			cr.Add(AutomationElement.ControlTypeProperty);
			cr.Add(AutomationElement.NameProperty);
			cr.Add(AutomationElement.FrameworkIdProperty);

			return cr;
		}
	}
}
