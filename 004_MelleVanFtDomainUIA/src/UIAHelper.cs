/*
 * Locates and inspects UI Automation elements: finding top-level windows by process, searching
 * subtrees by name, class name or property, walking parents and children, reading text, and
 * working out selection indexes. All members are static and share one settable tree walker,
 * through which the parent and child helpers that take no walker type run. The public finders
 * build PropertyConditions and pass them through FindByName or FindByClassName to CommonFind,
 * which always ANDs them with the caller's tree-search condition. The remaining helpers convert
 * between System.Windows and System.Drawing points and rectangles, and classify host windows.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Drawing;
using System.Windows;
using System.Windows.Automation;
using MelleVan.Ft.Util;
using Point = System.Windows.Point;
using Rectangle = System.Drawing.Rectangle;

namespace MelleVan.Ft.Domain.UIA
{
	public class UIAHelper
	{
		private static string ParamIsNull = "The parameter cannot be null/Nothing.";
		private static FtDebug debug = new FtDebug("SilverlightHelper");
		
		/// <summary>
		/// Shared by every caller; replacing it through ControlTreeWalker changes how
		/// GetChildren(parent), GetParent(element) and the ancestor walks that use GetParent see
		/// the tree.
		/// </summary>
		private static TreeWalker controlTreeWalker = TreeWalker.ControlViewWalker;

		/// <summary>
		/// Find the window with a given process id
		/// </summary>
		public static AutomationElement FindElementByProcessId(int pid)
		{
			AutomationElement elementWithMatchingPid = null;
			// check till the element with the matching process Id is got
			PropertyCondition pidCondition = new PropertyCondition(
				AutomationElement.ProcessIdProperty,
				pid);
			// Polls with no delay or timeout, so the call blocks until a top-level element of that
			// process appears and never returns null.
			while (elementWithMatchingPid == null) {
				elementWithMatchingPid = AutomationElement.RootElement.FindFirst(TreeScope.Children, pidCondition);
			}
			
			return elementWithMatchingPid;
		}
		
		/// <summary>
		/// Unlike FindElementByProcessId this does not wait: it tries each process with the name
		/// once, in the order returned, and returns null if none has a top-level element.
		/// </summary>
		public static AutomationElement FindElementByProcessName(string processName) {
			AutomationElement elementWithMatchingPid = null;
			// check till the element with the matching process Id is got
			Process[] processes = Process.GetProcessesByName (processName);
			if (processes.Length > 0) {
				for (int i = 0; i < processes.Length; i++) {
					int pid = processes [i].Id;
					PropertyCondition pidCondition = new PropertyCondition (
						AutomationElement.ProcessIdProperty,
						pid);

					elementWithMatchingPid = AutomationElement.RootElement.FindFirst (TreeScope.Children, pidCondition);
					if (elementWithMatchingPid != null) {
						break;
					}
				}
			}
			return elementWithMatchingPid;
		}
		/// <summary>
		/// Searches all descendants of the desktop and blocks until at least one element of the
		/// class exists, so the returned collection is never empty.
		/// </summary>
		public static AutomationElementCollection FindElementByClassName(string classname) {
			AutomationElementCollection elementWithMatchingClassName = null;
			
			PropertyCondition classCondition = new PropertyCondition (
				AutomationElement.ClassNameProperty,
				classname);

			//loop until the required window come into existance
			while (elementWithMatchingClassName == null || elementWithMatchingClassName.Count == 0) {
				// FindAll returns an empty collection rather than null when nothing matches.
				elementWithMatchingClassName = AutomationElement.RootElement.FindAll (TreeScope.Descendants, classCondition);
			}

			return elementWithMatchingClassName;
		}


		/// <summary>
		/// Creates a condition based on a property value.
		/// </summary>
		public static AutomationElementCollection FindChildrenByIntProperty(AutomationElement parent, AutomationProperty property, Int32 propVal, Condition treeSearchCondition) {
			// The search covers all descendants of parent, not only its direct children.
			PropertyCondition propCondition = new PropertyCondition(property, propVal);
			return CommonFind(parent, TreeScope.Descendants, treeSearchCondition, propCondition);
		}
		
		/// <summary>
		/// Find a child UI element with the given name
		/// </summary>
		/// <param name="parent">the parent element under which the child has to be searched</param>
		/// <param name="name">The name of the child element</param>
		/// <param name="type">the control type  of the element</param>
		/// <param name="treeSearchCondition">the search tree under which the search has to be carried out</param>
		/// <returns>The UIAutomation element which has the given name</returns>
		public static AutomationElementCollection FindChildrenByName(AutomationElement parent, String name, ControlType type, Condition treeSearchCondition)
		{
			// An empty name is rejected the same way as null.
			if (String.IsNullOrEmpty(name)) {
				throw new ArgumentNullException("name", ParamIsNull);
			}

			if (type == null) {
				throw new ArgumentNullException("type", ParamIsNull);
			}
			
			debug.Verbose(String.Format("findchild: '{0}' '{1}' '{2}'", name, name, type.LocalizedControlType));
			PropertyCondition controlTypeCondition = new PropertyCondition(AutomationElement.ControlTypeProperty, type);
			return FindByName(parent, name, TreeScope.Descendants, treeSearchCondition, new Condition[] {controlTypeCondition});
		}
		public static AutomationElementCollection FindChildrenByClassName(AutomationElement parent, String classname, ControlType type, Condition treeSearchCondition)
		{
			if (String.IsNullOrEmpty(classname)) {
				throw new ArgumentNullException("classname", ParamIsNull);
			}

			if (type == null) {
				throw new ArgumentNullException("type", ParamIsNull);
			}
			
			debug.Verbose(String.Format("findchild: '{0}' '{1}' '{2}'", classname, classname, type.LocalizedControlType));
			PropertyCondition controlTypeCondition = new PropertyCondition(AutomationElement.ControlTypeProperty, type);
			return FindByClassName(parent, classname, TreeScope.Descendants, treeSearchCondition, new Condition[] {controlTypeCondition});
		}
		
		
		/// <summary>
		/// Copies the caller's conditions and appends a case-insensitive name match as the last
		/// one; with one control-type condition passed in, CommonFind receives two.
		/// </summary>
		private static AutomationElementCollection FindByName(AutomationElement rootElement, String name, TreeScope scope, Condition treeSearchCondition, params Condition[] conditions) {
			
			Condition[] tempCondns = new Condition[conditions.Length + 1];
			conditions.CopyTo(tempCondns, 0);
			tempCondns[tempCondns.Length-1] = new PropertyCondition(AutomationElement.NameProperty, name, PropertyConditionFlags.IgnoreCase);
			
			return CommonFind(rootElement, scope, treeSearchCondition, tempCondns);
		}
		private static AutomationElementCollection FindByClassName(AutomationElement rootElement, String classname, TreeScope scope, Condition treeSearchCondition, params Condition[] conditions) {
			
			Condition[] tempCondns = new Condition[conditions.Length + 1];
			conditions.CopyTo(tempCondns, 0);
			tempCondns[tempCondns.Length-1] = new PropertyCondition(AutomationElement.ClassNameProperty, classname, PropertyConditionFlags.IgnoreCase);
			
			return CommonFind(rootElement, scope, treeSearchCondition, tempCondns);
		}
		
		/// <summary>
		/// Every result must satisfy all given conditions and also treeSearchCondition.
		/// </summary>
		private static AutomationElementCollection CommonFind(AutomationElement rootElement, TreeScope scope, Condition treeSearchCondition, params Condition[] conditions) {
			Condition finalCondition = null;
			// AndCondition needs at least two conditions, so a single condition is used as it is.
			if (1 == conditions.Length) {
				finalCondition = conditions[0];
			} else {
				AndCondition andCondition = new AndCondition(conditions);
				finalCondition = andCondition;
			}
			
			// The tree-search condition is combined last, so the caller's view filter applies on
			// top of the property match.
			AndCondition lastFinalCondition = new AndCondition(new Condition [] {finalCondition, treeSearchCondition});

			AutomationElementCollection matches = rootElement.FindAll(scope, lastFinalCondition);
			return matches;
		}
		/// <summary>
		/// Determines th given UI is the child of the parent element
		/// </summary>
		/// <param name="element"></param>
		/// <returns></returns>
		public static bool CanFindThisFromParent(AutomationElement element) {
			bool retVal = false;
			// The desktop root has no parent, so it and null yield false.
			if (element != null && element != AutomationElement.RootElement) {
				AutomationElement parentElem = GetParent(element);
				// The parent comes from the shared ControlTreeWalker, but its children are always
				// listed with the control view; an element seen only in another view is not found
				// here.
				AutomationElement childElem = TreeWalker.ControlViewWalker.GetFirstChild(parentElem);
				while (childElem != null) {

					if (childElem.Equals(element)) {
						retVal = true;
						break;
					}
					childElem = TreeWalker.ControlViewWalker.GetNextSibling(childElem);
				}
			}
			if (FtDebug.DEBUG) debug.debug("CanFindThisFromParent : " + retVal + " : " + ((element == null)? "null" : element.Current.ControlType.ProgrammaticName));
			return retVal;
		}
		
		/// <summary>
		/// Setting this affects all later calls across the program, since the field is static.
		/// </summary>
		public static TreeWalker ControlTreeWalker {
			get { return UIAHelper.controlTreeWalker; }
			set { UIAHelper.controlTreeWalker = value; }
		}
		
		public static ArrayList GetChildren(AutomationElement parent) {
			AutomationElement element = ControlTreeWalker.GetFirstChild(parent);
			ArrayList children = new ArrayList();
			while(element != null) {
				children.Add(element);
				element = ControlTreeWalker.GetNextSibling(element);
			}
			return children;
		}
		
		public static ArrayList GetChildren(AutomationElement parent, TreeWalkerType type) {
			// The walker is built per call from the type, leaving the shared ControlTreeWalker
			// untouched.
			TreeWalker tWalker = TreeWalkerHelper.GetTreeWalker(type);
			AutomationElement element = tWalker.GetFirstChild(parent);
			ArrayList children = new ArrayList();
			while(element != null) {
				children.Add(element);
				element = tWalker.GetNextSibling(element);
			}
			return children;
		}
		
		public static AutomationElement GetParent(AutomationElement element) {
			return ControlTreeWalker.GetParent(element);
		}
		public static AutomationElement GetParent(AutomationElement element, TreeWalkerType type) {
			TreeWalker tWalker = TreeWalkerHelper.GetTreeWalker(type);
			return tWalker.GetParent(element);
		}
		
		/// <summary>
		/// Returns null when the element has no SelectionItemPattern.
		/// </summary>
		public static AutomationElement GetSelectionItemContainer(AutomationElement selectionItem) {
			object patternObj;
			if (selectionItem.TryGetCurrentPattern(SelectionItemPattern.Pattern, out patternObj)) {
				return ((SelectionItemPattern)patternObj).Current.SelectionContainer;
			} else {
				return null;
			}
		}

		/// <summary>
		/// Get the selection items collection from the selection container.
		/// This head element will contain all the choices that are selectable
		/// </summary>
		/// <param name="selectionContainer"></param>
		/// <returns></returns>
		public static AutomationElementCollection GetSelectionItemsFromContainer(AutomationElement selectionContainer) {
			// Matches descendants whose selection container is this element, i.e. the items that
			// belong to it rather than to a nested container.
			PropertyCondition cond = new PropertyCondition(SelectionItemPattern.SelectionContainerProperty, selectionContainer);
			AutomationElementCollection collection = selectionContainer.FindAll(TreeScope.Descendants, cond);
			return collection;
		}
		
		/// <summary>
		/// Get the index of the element in the given items collection, or -1 if it is not there.
		/// </summary>
		/// <param name="element"></param>
		/// <param name="items"></param>
		/// <returns></returns>
		public static int GetSelectionIndexInCollection(AutomationElement element, AutomationElementCollection items) {
			// Position is counted in the collection's enumeration order: for items [a, b, c] and
			// element b the result is 1; a missing element, a null or empty collection all give
			// -1.
			int retVal = -1;
			if (items != null && items.Count > 0) {
				debug.debug("items : " + items.Count);
				IEnumerator eColl = items.GetEnumerator();
				retVal = 0;
				while (eColl.MoveNext()) {
					if (element.Equals(eColl.Current)) {
						return retVal;
					}
					retVal++;
				}
				// Reached only when the loop ran out without a match.
				retVal = -1;
			}
			return retVal;
		}
		
		/// <summary>
		/// Get the index of the element among the selection items of the given container
		/// </summary>
		/// <param name="element"></param>
		/// <param name="container"></param>
		/// <returns></returns>
		public static int GetSelectionIndexFromContainer(AutomationElement element, AutomationElement container) {
			// Reads ControlType from both arguments, so neither may be null.
			debug.debug("get selection index for " + element.Current.ControlType.ProgrammaticName + " in " + container.Current.ControlType.ProgrammaticName);
			return GetSelectionIndexInCollection(element, GetSelectionItemsFromContainer(container));
		}
		
		
		/// <summary>
		/// Get the index of the element in the selection container
		/// </summary>
		/// <param name="element"></param>
		/// <returns></returns>
		public static int GetSelectionIndexFromContainer(AutomationElement element) {
			debug.debug("get selection index for " + element.Current.ControlType.ProgrammaticName);
			// A container is null for an element without SelectionItemPattern, and then -1 is
			// returned.
			AutomationElement container = GetSelectionItemContainer(element);
			if (container == null) return -1;
			debug.debug("got container for the item " + container.Current.ControlType.ProgrammaticName);
			return GetSelectionIndexInCollection(element, GetSelectionItemsFromContainer(container));
		}
		
		/// <summary>
		/// The element itself is not tested; the walk starts at its parent and always uses the
		/// control view, returning null when no ancestor has the type.
		/// </summary>
		public static AutomationElement GetParentElementOfType(AutomationElement element, ControlType type) {
			AutomationElement parentElement = null;
			TreeWalker walker = TreeWalker.ControlViewWalker;
			parentElement = walker.GetParent(element);
			while (parentElement != null && !type.Equals(parentElement.Current.ControlType)) {
				parentElement = walker.GetParent(parentElement);
			}
			return parentElement;
		}
		
		/*
		 * Get the element's name and the names of its text children
		 */
		public static string[] GetTextData(AutomationElement myTestObject) {
			return GetTextData(myTestObject, TreeWalker.ContentViewWalker, false);
		}

		/// <summary>
		/// Collects the element's own name, then the names of its visible Text children, in walker
		/// order.
		/// </summary>
		public static string[] GetTextData(AutomationElement myTestObject, TreeWalker walker, bool checkBounds) {
			if (FtDebug.DEBUG) debug.debug("get text data : " + myTestObject.Current.ControlType.ProgrammaticName + ", " + checkBounds);
			ArrayList sbData = new ArrayList();
			//First get the name of the element
			string name = myTestObject.Current.Name;
			if (FtDebug.DEBUG) debug.debug("get text data, name : " + name);
			// Empty names are skipped so the array holds only real text.
			if  (name != null && !"".Equals(name)) {
				sbData.Add(name);
			}
			AutomationElement child = walker.GetFirstChild(myTestObject);
			if (FtDebug.DEBUG) debug.debug("get text data, child : " + child);
			while (child != null) {
				if (FtDebug.DEBUG) debug.debug("get text data, childType : " + child.Current.ControlType.ProgrammaticName);
				if (ControlType.Text.Equals(child.Current.ControlType)) {
					if (!child.Current.IsOffscreen) {
						// With checkBounds set, a Text child counts only if its rectangle lies
						// inside the element's rectangle.
						if (!checkBounds || (checkBounds && myTestObject.Current.BoundingRectangle.Contains(child.Current.BoundingRectangle))) {
							string childname = child.Current.Name;
							if (FtDebug.DEBUG) debug.debug("get text data, childname : " + childname);
							if (childname != null && !"".Equals(childname)) {
								sbData.Add(childname);
							}
						} else if (checkBounds && IsInvalidBoundingRectangle(myTestObject)) {
							// A child outside the bounds is still taken when the element's own
							// rectangle is unusable, but then collection stops after this one
							// child.
							string childname = child.Current.Name;
							if (FtDebug.DEBUG) debug.debug("get text data3, childname : " + childname);
							if (childname != null && !"".Equals(childname)) {
								sbData.Add(childname);
							}
							break;
						}
					}
				}
				child = walker.GetNextSibling(child);
				if (FtDebug.DEBUG) debug.debug("get text data, child2 : " + child);
			}
			if (FtDebug.DEBUG) debug.debug("get text data ret : " + sbData.Count);
			String[] ret = null;
			if (sbData.Count > 0) {
				ret = new String[sbData.Count];
				sbData.CopyTo(ret);
			} else {
				// With no text found, a one-item array holding an empty string is returned, so
				// callers get a non-empty array.
				ret = new String[]{""};
			}
			return ret;
		}


		public static string GetConcatenatedTextData(AutomationElement myTestObject) {
			return GetConcatenatedTextData(myTestObject, true);
		}
		/// <summary>
		/// Works like GetTextData but on the raw view, without the element's own name, and joins
		/// the texts into one string.
		/// </summary>
		public static string GetConcatenatedTextData(AutomationElement myTestObject, bool checkBounds) {
			string retVal = "";
			
			AutomationElement child = TreeWalker.RawViewWalker.GetFirstChild(myTestObject);
			while (child != null) {
				if (ControlType.Text.Equals(child.Current.ControlType)) {
					if (!child.Current.IsOffscreen) {
						if (!checkBounds || (checkBounds && myTestObject.Current.BoundingRectangle.Contains(child.Current.BoundingRectangle))) {
							string childname = child.Current.Name;
							if (childname != null && !"".Equals(childname)) {
								// Each name gets a trailing space; for children "Hello" and
								// "World" the result after trimming is "Hello World".
								retVal = retVal + childname + " ";
							}
						} else if (checkBounds && IsInvalidBoundingRectangle(myTestObject)) {
							string childname = child.Current.Name;
							if (childname != null && !"".Equals(childname)) {
								// This branch appends without a separator and ends the loop.
								retVal += childname;
							}
							break;
						}
					}
				}
				child = TreeWalker.RawViewWalker.GetNextSibling(child);
			}
			// Trim removes the trailing space left by the last name.
			return retVal.Trim();			
		}
		
		/// <summary>
		/// True for null, an empty rectangle, or one with both width and height zero; a 0×0
		/// rectangle gives true, 10×0 gives false.
		/// </summary>
		public static bool IsInvalidBoundingRectangle(AutomationElement element) {
			if (element != null && !element.Current.BoundingRectangle.IsEmpty &&
				(element.Current.BoundingRectangle.Height != 0
				 || 
				 element.Current.BoundingRectangle.Width != 0))
				return false;
			return true;
		}
		
		
		/// <summary>
		/// Lists direct children in the raw view regardless of the shared walker.
		/// </summary>
		public static ArrayList GetChildItems(AutomationElement element) {
			AutomationElement eElement = TreeWalker.RawViewWalker.GetFirstChild(element);
			ArrayList collection = new ArrayList();
			while (eElement != null) {
				collection.Add(eElement);
				eElement = TreeWalker.RawViewWalker.GetNextSibling(eElement);
			}
			return collection;
		}
		
		/// <summary>
		/// Names are appended with no separator, so children "A" and "B" give "AB".
		/// </summary>
		public static string GetChildrenItemsText(AutomationElement element) {
			ArrayList colElements = GetChildItems(element);
			String val = String.Empty;
			int colCnt = colElements.Count;
			for (int i = 0; i < colCnt; i++) {
				val += ((AutomationElement)colElements[i]).Current.Name;
			}
		    return val;
		}
		
		/// <summary>
		/// Returns true only when a selection-item pattern was obtained and Select was called on
		/// it.
		/// </summary>
		public static bool selectItem(AutomationElement selectItem) {
			object po = AutomationHelper.GetControlPattern(selectItem, SelectionItemPattern.Pattern);
			
			if (po != null) {
				SelectionItemPattern selectionItem = (SelectionItemPattern)po;
				selectionItem.Select();
				return true;
			}
			return false;
		}

		/// <summary>
		/// Starts with the element itself and climbs until the root or a DataGrid, returning the
		/// first element for which a grid or table item pattern is found, otherwise null.
		/// </summary>
		public static AutomationElement IsContainedInDataGridCell(AutomationElement element) {
			AutomationElement parent = element;
			GridItemPattern gPattern = null;
			while (parent != null && !AutomationElement.RootElement.Equals(parent) && !ControlType.DataGrid.Equals(parent.Current.ControlType)) {
				gPattern = AutomationHelper.GetGridOrTableItemPattern(parent);
				if (gPattern != null) break;
				parent = GetParent(parent);
			}
			// A non-null pattern means the loop stopped at that element.
			if (gPattern != null) return parent;
			return null;
		}
		public static AutomationElement IsContainedInDataGrid(AutomationElement element) {
			return IsContainedInElement(element, ControlType.DataGrid);
		}
		/// <summary>
		/// The element itself is tested first; the climb stops at the desktop root, at a Window, or
		/// at the wanted type.
		/// </summary>
		public static AutomationElement IsContainedInElement(AutomationElement element, ControlType controlType) {
			if (element == null || controlType == null) return null;
			AutomationElement parent = element;
			ControlType pType = parent.Current.ControlType;
			if (FtDebug.DEBUG) debug.debug("Helper, IsContainedInElement, element, contorltype : " + pType.ProgrammaticName + " : " + controlType.ProgrammaticName);
			// Stopping at Window keeps the search inside one window: looking for a DataGrid from a
			// control in a window that holds no grid ends at the window and returns null.
			while (parent != null && !AutomationElement.RootElement.Equals(parent) && !ControlType.Window.Equals(pType) && !controlType.Equals(pType)) {
				if (FtDebug.DEBUG) debug.debug("Helper, IsContainedInElement, getting parent to find element : " + pType.ProgrammaticName);
				parent = GetParent(parent);
				pType = parent.Current.ControlType;
			}
			if (FtDebug.DEBUG) debug.debug("Helper, IsContainedInElement, getting parent to find element1 : " + pType.ProgrammaticName);
			// Only a type match returns the element, so stopping at the root or a window yields
			// null unless the wanted type is Window.
			if (controlType.Equals(pType)) return parent;
			return null;
			
		}

		/// <summary>
		/// Converts the drawing point to a WPF point before the lookup.
		/// </summary>
		public static AutomationElement GetElementAtPoint(System.Drawing.Point screentPt) {
			return AutomationElement.FromPoint(UIAHelper.GetWpfPoint(screentPt));
		}
		
		public static bool IsSilverlightHost(AutomationElement element) {
			if (FtDebug.DEBUG) debug.debug("IsSilverlightHost:" + element.Current.ControlType + " -> " + element.Current.ClassName + " -> " + element.Current.Name);
			// A host is a Window matched either by name or by class name.
			if (element.Current.ControlType == ControlType.Window && ("Silverlight Control".Equals(element.Current.Name) || "MicrosoftSilverlight".Equals(element.Current.ClassName))) {
				
				return true;
			}
			return false;
		}
		
		public static bool IsRootBrowserWindow(AutomationElement element) {
			if (element.Current.ControlType == ControlType.Window && "RootBrowserWindow".Equals(element.Current.ClassName)){
				return true;
			}
			return false;
		}
		public static bool IsDesktopWindow(AutomationElement element) {
			// A Pane with this class name is treated as the desktop window.
			if (element.Current.ControlType == ControlType.Pane && "#32769".Equals(element.Current.ClassName)) {
				return true;
			}
			return false;
		}
		
		/// <summary>
		/// Climbs past ancestors owned by the same process and returns the process of the first
		/// ancestor owned by a different one.
		/// </summary>
		public static Process GetParentProcess(AutomationElement element) {
			AutomationElement parentControl = GetParent(element);
			while (element.Current.ProcessId == parentControl.Current.ProcessId) {
				parentControl = GetParent(parentControl);
			}
			return Process.GetProcessById(parentControl.Current.ProcessId);
		}
		
		/// <summary>
		/// Rect.Empty has non-finite coordinates, so it maps directly to Rectangle.Empty.
		/// </summary>
		public static Rectangle GetNetRectangle(System.Windows.Rect rect) {
			if (rect.IsEmpty) {
				return Rectangle.Empty;
			} else {
				// Casting truncates toward zero: a Rect at 10.7, 20.2 sized 5.9×3.1 becomes 10,
				// 20, 5, 3.
				return new Rectangle((int)rect.X, (int)rect.Y, (int)rect.Width, (int)rect.Height);
			}
		}
		/// <summary>
		/// Coordinates are truncated toward zero, not rounded.
		/// </summary>
		public static System.Drawing.Point GetNetPoint(System.Windows.Point point) {			
			return new System.Drawing.Point((int)point.X, (int)point.Y);
		}
		
		/// <summary>
		/// Integer coordinates widen to double without loss.
		/// </summary>
		public static Point GetWpfPoint(System.Drawing.Point point) {			
			return new Point(point.X, point.Y);
		}
	}
}
