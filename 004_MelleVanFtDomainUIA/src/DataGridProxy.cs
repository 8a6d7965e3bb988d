/*
 * Turns a UI Automation data grid into a test object: it records clicks on cells, checkbox cells,
 * header items and groups as script arguments, finds those subitems again during playback, and
 * captures the table's contents or selected rows as test data. During recording, ProcessMouseEvent
 * calls InitBeforeAction on a single-click down, which hit-tests the point through
 * GetTableSubItemInfo and sets four instance flags. On the later CLICK event,
 * ProcessPostUpMouseEvent calls GetActionArgs, which reads those flags and may set
 * isGroupStateChanged before the setState decision is made. During playback, FindSubItemElement
 * and SetState resolve Cell, List, ColumnHeader and RowHeader subitems through the grid or table
 * pattern or by walking the tree. SetTestDataAll saves scroll position, group expansion and
 * selection before reading rows and restores them afterwards.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Text;

using System.Windows.Automation;

using MelleVan.Ft.Script;
using MelleVan.Ft.Lowel;
using MelleVan.Ft.Object.Interfaces;
using MelleVan.Ft.Vp;
using MelleVan.Ft.Vp.Impl;
using MelleVan.Ft.Util;
using MelleVan.Ft.Sys;

namespace MelleVan.Ft.Domain.UIA
{
    using Object = System.Object;
    public class DataGridProxy : ControlWithSubobjectsProxy, ISubitem
    {
        /// <summary>
        /// Description shown for the "contents" test data type. It is an instance field rather than
        /// a const because Message.Fmt computes it at run time.
        /// </summary>
        protected string	TESTDATA_CONTENTS_DESCRIPTION = Message.Fmt("wpf.listview.datavp_tablecontents");

		/// <summary>
		/// Key under which GetTestDataTypes registers full-table test data. It must stay const
		/// because GetTestData uses it as a switch label.
		/// </summary>
		protected const string TESTDATA_CONTENTS = "contents";
		protected const string TESTDATA_SELECTED = "selected";
		/// <summary>
		/// Description shown for the "selected" test data type, which holds only the selected rows.
		/// </summary>
		protected string TESTDATA_SELECTED_DESCRIPTION = Message.Fmt("flex.datagridproxy.datavp_selected");
    	
    	/// <summary>
    	/// Set by InitBeforeAction when the click lands inside a Group. Together with
    	/// isActionOnCheckBoxCell it decides whether the CLICK event is turned into a script action
    	/// at all.
    	/// </summary>
    	private Boolean isActionOnGroup=false;
	    /// <summary>
	    /// Set when the click hits a checkbox whose enclosing control exposes a grid or table item
	    /// pattern. It suppresses pre-down processing and makes the click record setState.
	    /// </summary>
	    private Boolean isActionOnCheckBoxCell;
	    /// <summary>
	    /// Expansion state of the clicked group at mouse-down. hasGroupStateChanged compares it
	    /// with the state read at click time.
	    /// </summary>
	    private Boolean isGroupExpanded=false;
	    /// <summary>
	    /// Set by GetActionArgsOnGroup when the group's state differs from the mouse-down state.
	    /// ProcessPostUpMouseEvent reads it right after that call.
	    /// </summary>
	    private Boolean isGroupStateChanged;
	    


        /// <summary>
        /// Passes the wrapped automation element to the base class and then, once at construction,
        /// calls ResetDataGridHierarchy on it.
        /// </summary>
        public DataGridProxy(UIATestDomainImplementation domain, Object theTestObject)
            : base(domain, theTestObject)
        {
            ResetDataGridHierarchy(myTestObject);
        }

        /// <summary>
        /// The same "Table" string is used as the table name when GetTestData builds a
        /// TestDataTable.
        /// </summary>
        public override string GetRole()
        {
            return "Table";
        }    


/// <summary>
/// Get the mappable testobjects for this datagrid
/// Also calculates the properties of the Subitems
/// </summary>
public override ProxyTestObject[] GetMappableChildren()
{
	// Each collected child is wrapped in a proxy. A proxy that should not be mapped is replaced by
	// its own mappable children, so unmappable wrappers are flattened away. The method returns
	// null, not an empty array, when nothing qualifies.
	if (FtDebug.DEBUG)
		debug.debug("DataGridProxy, GetMappableChildren.");

		ProxyTestObject[] mappableChildren=null; 

		ArrayList businessTestObjects=new ArrayList();
		// Fills the list with raw automation elements, descending through headers, data items and
		// non-empty groups.
		GetChildren (myTestObject, businessTestObjects);
		 
		if (FtDebug.DEBUG)
			debug.debug("DataGridProxy, GetMappableChildren, proxyElements : " + businessTestObjects.Count + " " + myTestObject.Current.ControlType.ProgrammaticName);

		if (businessTestObjects.Count > 0)
		{
			
			ArrayList mappableChildrenTemp = new ArrayList(businessTestObjects.Count);

			for (int i = 0; i < businessTestObjects.Count; i++)
			{
				// The domain supplies the proxy type that matches each element's control type.
				ProxyTestObject ptestobject = domain.GetProxy(businessTestObjects[i]);

				bool eligibleToMap = (ptestobject.ShouldBeMapped());
				
				if ( eligibleToMap)
					mappableChildrenTemp.Add(ptestobject);
				else
				{
					// A null result from the child adds nothing, which the null check in the loop
					// condition allows.
					ProxyTestObject[] children = ptestobject.GetMappableChildren();
					for (int j = 0; children != null && j < children.Length; j++)
						mappableChildrenTemp.Add(children[j]);
				}
			}

			// When the list is empty, mappableChildren keeps its initial null.
			if (mappableChildrenTemp.Count > 0)
			{
				mappableChildren = new ProxyTestObject[mappableChildrenTemp.Count];

				for (int j = 0; j < mappableChildrenTemp.Count; j++)
					mappableChildren[j] = (ProxyTestObject)mappableChildrenTemp[j];
			}
		}

		// CalculateProperties runs even when mappableChildren is null, so it receives null
		// whenever there are no children.
		CalculateProperties(mappableChildren);
		return mappableChildren;
	}


/// <summary>
/// Recursively find the child tables.
/// </summary>
private void GetChildren(AutomationElement element, ArrayList proxyElements)
{
	// Walks the control view one level at a time and recurses into container elements. Group,
	// Header, HeaderItem, DataItem and Custom are never added themselves. Text, Image and CheckBox
	// are added only when the element being walked has no grid or table item pattern. Every other
	// control type is added as a leaf.
	AutomationElement child = TreeWalker.ControlViewWalker.GetFirstChild(element);

	while (child != null)
	{
		AutomationElement.AutomationElementInformation info = child.Current;

		ControlType controlType = info.ControlType;

		// A group is entered only if its first child is a List that itself has a child. For
		// example, Group > List > DataItem recurses, while a Group containing an empty List is
		// skipped entirely.
		if (controlType.Equals(ControlType.Group))
		{
			AutomationElement childOfChild = TreeWalker.ControlViewWalker.GetFirstChild(child);

			if (childOfChild != null)
			{
				if (ControlType.List.Equals(childOfChild.Current.ControlType))
				{
					childOfChild = TreeWalker.ControlViewWalker.GetFirstChild(childOfChild);
					if (childOfChild != null)
					{
						// The recursion starts from the group, not from the list, so the list is
						// seen again as an ordinary child and added as a leaf.
						GetChildren(child, proxyElements);
					}
				}
			}
		}
		else if (controlType.Equals(ControlType.Header) || controlType.Equals(ControlType.HeaderItem) || controlType.Equals(ControlType.DataItem) || controlType.Equals(ControlType.Custom))
		{
			GetChildren(child, proxyElements);
		}
		else if (controlType.Equals(ControlType.Text) || controlType.Equals(ControlType.Image) || controlType.Equals(ControlType.CheckBox))
		{
			// The pattern is checked on the element being walked, not on the child. Text, Image or
			// CheckBox leaves are therefore dropped when their container is a grid or table item,
			// such as a cell.
			GridItemPattern p = AutomationHelper.GetGridOrTableItemPattern(element);

			if (p == null)
			{
				proxyElements.Add(child);
			}
		}
		else
			proxyElements.Add(child);

		// Advances to the next sibling in the control view.
		child = TreeWalker.ControlViewWalker.GetNextSibling(child);
	}
}



/// <summary>
/// Util function to initialize state before an action
/// </summary>
private void InitBeforeAction(IMouseActionInfo action)
{
	// Called on every single-click down to reset the recording flags and set them from whatever
	// lies under the press point. Only the first event of the action supplies that point.
	if (FtDebug.DEBUG) debug.debug("DataGridProxy, InitBeforeAction : " + action.GetEventState() + " " + action.GetClickCount() + " " + action.IsDrag());

	IMouseEventInfo	downEvent		= action.GetEventInfo(0);
	int size				= action.GetEventCount();
	action.GetEventInfo(size-1);
	Point pointToClick				= new Point(downEvent.GetX(), downEvent.GetY());

	// Hit-tests the press point and finds the nearest enclosing cell, group, header or data item.
	TableSubitemInfo tsi = GetTableSubItemInfo(pointToClick);
	AutomationElement actionControl = tsi.controlAtPoint;
	AutomationElement tableControl = tsi.tableControl; 
	
	// Reset on every single-click down.
	isGroupExpanded = false;
	isActionOnCheckBoxCell = false;
	isActionOnGroup = false;
	isGroupStateChanged = false;

	// When no enclosing control is found, all four flags stay false, so the later CLICK produces
	// nothing here.
	if (tableControl != null)
	{
		if (FtDebug.DEBUG) debug.debug("DataGridProxy, InitBeforeAction : " + actionControl.Current.ControlType.ProgrammaticName + " " + tableControl.Current.ControlType.ProgrammaticName + " " + tableControl.Current.Name + " " + tsi.row + "," + tsi.column);

		// A checkbox inside a cell is handled as a checkbox cell. The early return keeps
		// isActionOnGroup false even if the cell sits inside a group.
		if (ControlType.CheckBox.Equals(actionControl.Current.ControlType))
		{
			object tp = AutomationHelper.GetGridOrTableItemPattern(tableControl);
			if (tp != null)
			{
				//checkbox on checkbox cell
				isActionOnCheckBoxCell = true;
				return;
			}
		}

		// Clicks that resolve to a Group record the group's state before the click, so the CLICK
		// step can tell whether it was expanded or collapsed.
		if (ControlType.Group.Equals(tableControl.Current.ControlType))
		{
			if (FtDebug.DEBUG) debug.debug("DataGridProxy, InitBeforeAction, Group : " + tableControl.Current.Name);
			isActionOnGroup = true;
			// An unnamed group without an ExpandCollapse pattern is swapped for a matching element
			// that carries the state.
			AutomationElement theGroup = GetTheGroup(tableControl); 

			// check if the tableControl is a group, and whether its expanded state is changing
			object g;
			if ( theGroup.TryGetCurrentPattern (ExpandCollapsePattern.Pattern, out g))
			{
				ExpandCollapseState state = ((ExpandCollapsePattern) g).Current.ExpandCollapseState;
				if ( FtDebug.DEBUG ) debug.debug("DataGridProxy, InitBeforeAction, Group, state : " + state);
				// Only Expanded sets the flag. Collapsed, PartiallyExpanded and LeafNode all leave
				// it false.
				if ( ExpandCollapseState.Expanded.Equals (state) ) isGroupExpanded = true;
			}
		}
	}
}


/// <summary>
/// Records mouse actions as script. currentMethod is cleared on every event, so only the event that
/// sets it produces a method.
/// </summary>
public override void ProcessMouseEvent(IMouseActionInfo action)
{			
	if (FtDebug.DEBUG) debug.debug("DataGridProxy, Process Mouse Event: event : " + action.GetEventState() + " " + action.GetClickCount() + " " + action.IsDrag());

	currentMethod = null;


	switch(action.GetEventState())
	{
		// Only single-click downs reinitialize the flags. A double-click down keeps the flags from
		// the preceding single-click down.
		case	MouseEventState.DOWN:     
			if (action.GetClickCount() == 1)
			{
			InitBeforeAction(action);
			// Checkbox cells skip pre-down processing because their action is recorded as setState
			// on CLICK.
			if (!isActionOnCheckBoxCell) ProcessPreDownMouseEvent(action); 
			}
		break;

		// no action on cell press. press be on a control, 
		// which would enter into embeddedObject domain.

		case	MouseEventState.UP:
			// The up of a plain single click is ignored. Drags and multi-clicks go to the base up
			// processing.
			if (action.GetClickCount() == 1 && !action.IsDrag()) {}
			else ProcessPreUpMouseEvent(action); 
		break;

		// CLICK produces script only for group or checkbox-cell actions. A plain cell click
		// records nothing at this point.
		case	MouseEventState.CLICK:
		if (isActionOnGroup || isActionOnCheckBoxCell) 
			ProcessPostUpMouseEvent(action);
		break;						

		// Hovers are left to the base class, and drags are ignored.
		case	MouseEventState.HOVER:    ProcessHoverMouseEvent (action); break;
		case	MouseEventState.DRAG:     break;
	}
}


/// <summary>
/// Turns a completed click on a group or checkbox cell into a setState call. The argument list
/// comes from the first event's point.
/// </summary>
protected void ProcessPostUpMouseEvent(IMouseActionInfo action)
{
	if (FtDebug.DEBUG) debug.debug("DataGridProxy, ProcessPostUpMouseEvent : " + action);

	// convert to collapse/expand? project onto the 'tree' part of the table?
	int size				= action.GetEventCount();
	IMouseEventInfo lastEvent		= action.GetEventInfo(0);
	Point pointToClick				= new Point(lastEvent.GetX(), lastEvent.GetY());

	int clicks = action.GetClickCount();

	// GetActionArgs must run before the check below. For groups it sets isGroupStateChanged. For
	// example, if the group was Expanded at down and Collapsed now, the args hold Collapse plus
	// the group path and the flag becomes true.
	clickArgs = GetActionArgs(pointToClick); 

	// if there is a state change on the table, then use setXXX method to do the action
	if (isGroupStateChanged || isActionOnCheckBoxCell)
	{
		// A group click that did not change its state records nothing. A checkbox-cell click
		// always records setState.
		currentMethod = "setState";     
		SetMethodSpecification(action, currentMethod, clickArgs, preDownState);
	}
}


/// <summary>
/// Always returns null, so no child element is ever reported at a point. Cell-level hit testing
/// goes through GetTableSubItemInfo instead.
/// </summary>
public override object GetChildAtPoint(Point pt)
{
	if (FtDebug.DEBUG) debug.Debug("DataGridProxy, GetChildAtPoint, called for : " + myTestObject.Current.ControlType.ProgrammaticName + " at point " + pt, new object[0]);
	return null;
}


/// <summary>
/// Picks the argument shape from what lies at the point. HeaderItem gives a header subitem, Group
/// gives an optional action plus a path, an enclosing control with no item pattern (row and column
/// both -1) gives the base args, and a checkbox in a cell gives a state plus the cell. Any other
/// cell gives just the cell, and a Header or partial coordinates fall back to base.
/// </summary>
protected override ArrayList GetActionArgs(Point point)
{	
	if (FtDebug.DEBUG)
		debug.debug("DataGridProxy, GetActionArgs");
	ArrayList args = new ArrayList();

	TableSubitemInfo tsi = GetTableSubItemInfo(point);
	AutomationElement controlAtPoint = tsi.controlAtPoint; 
	AutomationElement tableControl = tsi.tableControl; 

	if (tableControl != null)
	{
	 	ControlType cType = tableControl.Current.ControlType;		

		if (FtDebug.DEBUG) debug.debug("DataGridProxy, GetSubitemAtPoint : " + cType.ProgrammaticName + " " + tableControl.Current.Name + " " + tsi.row + "," + tsi.column);

		// A Header only logs here and then continues to the coordinate checks below.
		if (ControlType.Header.Equals (cType))
		{
			if (FtDebug.DEBUG) debug.debug("DataGridProxy, GetSubitemAtPoint, Header ?? : " + tableControl.Current.Name);
		}
		else if (ControlType.HeaderItem.Equals(cType))
		{
			return GetActionArgsOnHeaderItem(tsi);
		}
		else if (ControlType.Group.Equals(cType))
		{
			return GetActionArgsOnGroup(tsi);
		}
		else if (tsi.row == -1 && tsi.column == -1)
		{
			// Also reached for DataItem, DataGrid or Window stops, because their TableSubitemInfo
			// keeps the default row and column of -1.
			return GetActionArgsOnRowDetails(tsi);
		}
		else if (controlAtPoint != null && tsi.row > -1 && tsi.column > -1 )
		{
			if (ControlType.CheckBox.Equals(controlAtPoint.Current.ControlType))
				return GetActionArgsOnCheckBox(tsi);
		}

		// A cell without a checkbox, including a Header hit that happens to have coordinates,
		// becomes a plain Cell.
		if ( tsi.row > -1 && tsi.column > -1 )
		{
			// if there is no checkbox on the cell then its action args will be similar. No diff.
			return GetActionArgsOnCell(tsi);
		}
	}

	// Reached when the point has no enclosing control or only one coordinate is valid.
	return base.GetActionArgs(point);
}


/// <summary>
/// Row details have no grid coordinates, so the base arguments for the original point are used
/// unchanged.
/// </summary>
private ArrayList GetActionArgsOnRowDetails( TableSubitemInfo tsi)
{
	if (FtDebug.DEBUG) debug.debug("DataGridProxy, GetActionArgsOnRowDetails, Row Details.");
	ArrayList args = base.GetActionArgs(tsi.point);
	return args;
}


/// <summary>
/// Records the checkbox's state as read at click time, mapped to Check, Uncheck or Undetermined,
/// followed by the Cell. This matches the action-then-subitem order of SetState(action, item). If
/// the element's proxy is not a CheckBoxProxy, only the Cell is added.
/// </summary>
private ArrayList GetActionArgsOnCheckBox(TableSubitemInfo tsi)
{
	if (FtDebug.DEBUG)	debug.debug("DataGridProxy, GetActionArgsOnCheckBox, Cell : " + tsi.row + ", " +  tsi.column);

	ArrayList args = new ArrayList();

	AutomationElement checkBoxControl = tsi.controlAtPoint; 
	ProxyTestObject proxy = domain.GetProxy(checkBoxControl);
	if ( proxy is CheckBoxProxy )
	{
		State state = ((CheckBoxProxy)proxy).GetState(); 
		if ( state.IsSelected() ) args.Add(MelleVan.Ft.Script.Action.Check());
		else if ( state.IsNotSelected() ) args.Add(MelleVan.Ft.Script.Action.Uncheck());
		else if ( state.IsIndeterminate() ) args.Add(MelleVan.Ft.Script.Action.Undetermined());
	}

	// The Cell constructor takes the column first and the row second.
	Subitem subItem = new Cell(new MelleVan.Ft.Script.Column(tsi.column), new MelleVan.Ft.Script.Row(tsi.row)); 
	args.Add(subItem);

	return args;
}


/// <summary>
/// A single Cell subitem identifies the clicked cell by its grid coordinates.
/// </summary>
private ArrayList GetActionArgsOnCell(TableSubitemInfo tsi)
{
	if (FtDebug.DEBUG)	debug.debug("DataGridProxy, GetActionArgsOnCell, Cell : " + tsi.row + ", " + tsi.column);

	ArrayList args = new ArrayList();

	Subitem subItem = new Cell(new MelleVan.Ft.Script.Column(tsi.column), new MelleVan.Ft.Script.Row(tsi.row)); 
	args.Add(subItem);

	return args;
}


/// <summary>
/// Decides between a column header and a row header by the nearest DataGrid or DataItem ancestor.
/// Column headers are named by their text, or by their position among the table's column headers
/// when the text is empty. Row headers use text, the row index, or both. If neither text nor index
/// is available, the list is empty.
/// </summary>
private ArrayList GetActionArgsOnHeaderItem(TableSubitemInfo tsi)
{
	ArrayList args = new ArrayList();

	AutomationElement hitControl = tsi.controlAtPoint;
	AutomationElement tableControl = tsi.tableControl; 
	
	// Joins the texts found under the header item.
	String headerText = UIAHelper.GetConcatenatedTextData(tableControl);

	if (FtDebug.DEBUG)	debug.debug("DataGridProxy, GetActionArgsOnHeaderItem, HeaderItem : " + headerText);


	// Walks up to the nearest DataItem, which marks a row header, or DataGrid, which marks a
	// column header.
	AutomationElement parent = GetParentOfHeaderItemCell(tableControl);	

	if (ControlType.DataGrid.Equals(parent.Current.ControlType))
	{
		if (headerText != null && !"".Equals(headerText))
			args.Add(new ColumnHeader((Subitem)new Text(headerText)));
		else
		{
			TablePattern tp = GetTablePattern();
			if (tp != null)
			{
				int columnIndex = -1;
				AutomationElement[] columns = tp.Current.GetColumnHeaders();
				// Matches by element equality. For example, a click on the third column header
				// yields Index(2).
				for (int j = 0; j < columns.Length; j++)
					if (tableControl.Equals(columns[j]))
					{
						columnIndex = j;
						break;
					}
			
				if (columnIndex != -1)
					args.Add(new ColumnHeader((Subitem)new Index(columnIndex)));
				else if (FtDebug.DEBUG)
					debug.warning("DataGridProxy, GetActionArgsOnHeaderItem, HeaderItem no index/text");
			}
			else if (FtDebug.DEBUG)
				debug.warning("DataGridProxy, GetActionArgsOnHeaderItem, HeaderItem no index/text");
		}
	}
	else if (ControlType.DataItem.Equals(parent.Current.ControlType))
	{
		int rowIndex = -1;

		// The row index comes from the first on-screen child of the row that exposes a grid or
		// table item pattern.
		AutomationElement cellAtFirstColumn = parent.FindFirst(TreeScope.Children, GetPropertyConditionForCells());	
		if (cellAtFirstColumn != null)
		{
			object gip = AutomationHelper.GetGridOrTableItemPattern(cellAtFirstColumn);
			if (gip != null)
				rowIndex = ((GridItemPattern) gip).Current.Row;
		}
		else if (FtDebug.DEBUG)
			debug.warning("DataGridProxy, GetActionArgsOnHeaderItem, rowheader, nocells.");

		// For example, header text "5" on grid row 4 gives RowHeader(Text("5", 4)), which keeps
		// both the text and the index for playback.
		if (headerText != null && !"".Equals(headerText) && rowIndex != -1 )
			args.Add(new RowHeader((Subitem)new Text(headerText, rowIndex)));
		else if (headerText != null && !"".Equals(headerText) )
			args.Add(new RowHeader((Subitem)new Text(headerText)));
		else if (rowIndex != -1 )
			args.Add(new RowHeader((Subitem)new Index(rowIndex)));
	}

	return args;
}


/// <summary>
/// Builds arguments for a group click: an optional Collapse or Expand action when the state changed
/// since mouse-down, then a List of Text names running from the outermost group to the clicked one.
/// If the group has no ExpandCollapse pattern, the list stays empty.
/// </summary>
private ArrayList GetActionArgsOnGroup(TableSubitemInfo tsi)
{
	ArrayList args = new ArrayList();

	AutomationElement tableControl = tsi.tableControl; 
	
	if (FtDebug.DEBUG) debug.debug("DataGridProxy, GetActionArgsOnGroup, Group : " + tableControl.Current.Name);

	AutomationElement theGroup = GetTheGroup(tableControl); 

	String groupName = GetGroupName(theGroup);						

	// check if the tableControl is a group, and whether its expanded state is changing
	object g;
	if ( theGroup.TryGetCurrentPattern (ExpandCollapsePattern.Pattern, out g))
	{
		ExpandCollapseState state = ((ExpandCollapsePattern) g).Current.ExpandCollapseState;
		if ( FtDebug.DEBUG ) debug.debug("DataGridProxy, GetActionArgsOnGroup, Group, state : " + state);
		// A click that leaves the state unchanged adds only the path, and the flag stays false.
		if ( hasGroupStateChanged (state)  )
		{
			if ( FtDebug.DEBUG ) debug.debug("DataGridProxy, GetActionArgsOnGroup, Group, state changed from " + (isGroupExpanded ? "Expanded" : "Collapsed") + " to " + state);
			isGroupStateChanged = true;
			// PartiallyExpanded or LeafNode counts as changed but adds no action.
			if (ExpandCollapseState.Collapsed.Equals(state))
				args.Add(MelleVan.Ft.Script.Action.Collapse());
			else if (ExpandCollapseState.Expanded.Equals(state))
				args.Add(MelleVan.Ft.Script.Action.Expand());
		}

		// The path is built by walking up while the ancestor is still a Group and inserting each
		// name at the front. For example, inner group "B" inside outer group "A" gives List(Text
		// "A", Text "B").
		AutomationElement theparent = theGroup;
		String thisgroup = groupName;
		ArrayList textPath = new ArrayList();
		while ( ControlType.Group.Equals (theparent.Current.ControlType) )
		{
		 	if ( FtDebug.DEBUG ) debug.debug("DataGridProxy, GetActionArgsOnGroup, create path : " + thisgroup);
			textPath.Insert(0, new Text(thisgroup));
			theparent = UIAHelper.GetParent(theparent); 
			// The name of the first non-group ancestor is computed but not used, because the loop
			// ends on it.
			thisgroup = GetGroupName(theparent); 
		}

		Subitem[] textSubItems = new Subitem[textPath.Count];  
		textPath.CopyTo (textSubItems);
		args.Add(new List(textSubItems));
		
		return args; 
	}

	return args;
}


/// <summary>
/// Returns false only when the state matches the one recorded at mouse-down. For example,
/// isGroupExpanded false with state Collapsed gives false, and with state Expanded gives true.
/// </summary>
private bool hasGroupStateChanged (ExpandCollapseState state)
{
	if ( (isGroupExpanded && ExpandCollapseState.Expanded.Equals (state)) ||
		(!isGroupExpanded && ExpandCollapseState.Collapsed.Equals (state)) )
		return false;

	return true;
}


/// <summary>
/// Hit-tests a screen point. The element under it is kept as controlAtPoint. Walking up from it,
/// the first element with a grid or table item pattern, or of a stopping control type, becomes
/// tableControl. Row and column come from that item pattern, and controlAtCell is looked up from
/// the grid pattern when both are valid.
/// </summary>
private TableSubitemInfo GetTableSubItemInfo(Point point)
{
	if (FtDebug.DEBUG)	debug.debug("DataGridProxy, GetTableSubItemInfo, point : " + point);
	//create a system point
	System.Windows.Point sysPoint = new System.Windows.Point(point.X, point.Y);
					
	AutomationElement subitemElementAtPoint =
				AutomationElement.FromPoint(sysPoint);

	if (FtDebug.DEBUG)	debug.Debug("DataGridProxy, GetTableSubItemInfo, subitemElementAtPoint : " + subitemElementAtPoint.Current.ControlType.ProgrammaticName, new object[0]);
	AutomationElement parent = UIAHelper.GetParent(subitemElementAtPoint); 

	// Inside a row, a checkbox that is the first child of the hit element replaces it if the row
	// or element is selected and the point lies in the checkbox's bounds.
	if ( ControlType.DataItem.Equals(parent.Current.ControlType) )
	{
		object selectPattern = AutomationHelper.GetControlPattern(subitemElementAtPoint, SelectionItemPattern.Pattern);
		object selectPatternParent = AutomationHelper.GetControlPattern(parent, SelectionItemPattern.Pattern);
    	if ((selectPattern != null && ((SelectionItemPattern) selectPattern).Current.IsSelected) || (selectPatternParent != null && ((SelectionItemPattern) selectPatternParent).Current.IsSelected))
   		{
   			// the search for the dataitems checkbox on the selected dataitem
			AutomationElement childOfSubItem = TreeWalker.ControlViewWalker.GetFirstChild(subitemElementAtPoint);
			if ( childOfSubItem != null)
			{
				//if it is a checkbox and within its bounding rect
				if ( ControlType.CheckBox.Equals( childOfSubItem.Current.ControlType) )
				{
					if (childOfSubItem.Current.BoundingRectangle.Contains(sysPoint))
					{
						if (FtDebug.DEBUG)	debug.Debug("DataGridProxy, GetTableSubItemInfo, proxy at point is checkbox", new object[0]);
						subitemElementAtPoint = childOfSubItem;
					}
				}
			}
   		}
	}


	AutomationElement controlAtPoint = subitemElementAtPoint; 
	if (FtDebug.DEBUG)	debug.debug("DataGridProxy, GetSubItemInfo : " + controlAtPoint.Current.ControlType.ProgrammaticName + " " + controlAtPoint.Current.Name);	
    
	GridItemPattern gip = null;
	// For example, a Text inside a cell stops at the cell, whose item pattern supplies row and
	// column. Text inside a group header climbs to the Group and leaves row and column at -1.
	while (controlAtPoint != null && 
		!ControlType.DataItem.Equals(controlAtPoint.Current.ControlType) && 
		!ControlType.Window.Equals(controlAtPoint.Current.ControlType) &&
		!ControlType.Header.Equals(controlAtPoint.Current.ControlType) &&
		!ControlType.HeaderItem.Equals(controlAtPoint.Current.ControlType) && 
		!ControlType.DataGrid.Equals(controlAtPoint.Current.ControlType) && 
		!ControlType.Group.Equals(controlAtPoint.Current.ControlType) )
	{			
		gip = AutomationHelper.GetGridOrTableItemPattern(controlAtPoint);
		if (gip != null)
			break;

		controlAtPoint = UIAHelper.GetParent(controlAtPoint);
		if (FtDebug.DEBUG)	debug.debug("DataGridProxy, GetSubItemInfo, getting parent : " + controlAtPoint.Current.ControlType.ProgrammaticName);
	}

	// The grid pattern is read from the proxy's own element, not from the hit element.
	GridPattern gp = GetGridOrTablePattern();
	
	if (FtDebug.DEBUG)
	{
		debug.debug("DataGridProxy, GetSubItemInfo, got patterns : " + gip + " ; " + gp );
		if (gp != null)
		{
			debug.debug("DataGridProxy, GetSubItemInfo, column count g : " + gp.Current.ColumnCount);
			debug.debug("DataGridProxy, GetSubItemInfo, row count g : " + gp.Current.RowCount);
		}

		if (gip != null)
		{
			debug.debug("DataGridProxy, GetSubItemInfo, column g : " + gip.Current.Column);
			debug.debug("DataGridProxy, GetSubItemInfo, row g : " + gip.Current.Row);
		}
	}

	// Missing patterns are only logged, and the info is returned with row and column at -1.
	if ( gp == null || gip == null)
		if (FtDebug.DEBUG)	debug.warning("DataGridProxy, GetSubItemInfo, table/grid patterns not available, down goes the Black Pearl.");
	
	TableSubitemInfo	tsi = new TableSubitemInfo();
		tsi.point = point;
		tsi.tableControl = controlAtPoint; 
		// controlAtPoint remains the element actually hit, or the substituted checkbox, not the
		// element that supplied the item pattern.
		tsi.controlAtPoint = subitemElementAtPoint;
		if (gip != null)
		{
			tsi.column = gip.Current.Column;
			tsi.row = gip.Current.Row;
			if (gp != null && tsi.row > -1 && tsi.column > -1)
				tsi.controlAtCell = gp.GetItem(tsi.row, tsi.column);
		}
	return tsi;
}


/// <summary>
/// Result of a hit test. A row and column of -1 mean no grid item was found. point is the original
/// screen point.
/// </summary>
class TableSubitemInfo
{
	public int row = -1;
	public int column = -1;
	public Point point;
	public AutomationElement tableControl, controlAtCell;
	public AutomationElement controlAtPoint;
}



/// <summary>
/// Prefers the grid pattern and falls back to the table pattern. TablePattern derives from
/// GridPattern, so either one can be returned as GridPattern.
/// </summary>
private GridPattern GetGridOrTablePattern()
{
	GridPattern gp = GetGridPattern(); 
    if (gp == null) gp = GetTablePattern(); 
    return gp;
}


/// <summary>
/// GetCurrentPattern throws InvalidOperationException when the element lacks the pattern. That case
/// is logged and mapped to null.
/// </summary>
private TablePattern GetTablePattern()
{
	TablePattern tp = null; 

	try
	{
		tp = myTestObject.GetCurrentPattern(TablePattern.Pattern) as TablePattern;
	}
	catch ( InvalidOperationException ioe )
	{
		debug.debug("GetTablePattern, exception : " + ioe.Message);
		return null;
	}

	return tp; 
}


/// <summary>
/// Same approach as GetTablePattern, for the plain grid pattern.
/// </summary>
private GridPattern GetGridPattern()
{
	GridPattern gp = null; 

	try
	{
		gp = myTestObject.GetCurrentPattern(GridPattern.Pattern) as GridPattern;
	}
	 catch ( InvalidOperationException ioe )
	{
		debug.debug("GetGridPattern, exception : " + ioe.Message);
		return null;
	}

	return gp; 
}


/// <summary>
/// A Group with no ExpandCollapse pattern and no name is replaced by the first element under its
/// parent that has the same control type, bounding rectangle and enabled state and is on screen.
/// Any other element, or a group for which no match is found, is returned unchanged.
/// </summary>
private AutomationElement GetTheGroup(AutomationElement group)
{
	if (FtDebug.DEBUG)	debug.debug("DataGridProxy, GetTheGroup, " + group.Current.ControlType.ProgrammaticName + " : " + group.Current.Name);

	object g; 

	// if the child group of the table does not contain any name, then try to get it from the parent group
	// also if it resides within the group its properties are the same as that of the group 
	if ( ControlType.Group.Equals(group.Current.ControlType) )
	{			
		AutomationElement.AutomationElementInformation info = group.Current;

		if ( ! group.TryGetCurrentPattern (ExpandCollapsePattern.Pattern, out g) )
		{
			String groupName = info.Name;

			if ( groupName == null || "".Equals(groupName)) 
			{
				if ( FtDebug.DEBUG ) debug.debug("DataGridProxy, GetTheGroup, getting the parent of the group.");
				// the group does not have its own name and state 
				AutomationElement parentGroup = TreeWalker.ControlViewWalker.GetParent(group);
				if ( parentGroup != null)
				{
					if ( FtDebug.DEBUG ) debug.debug ("DataGridProxy, GetTheGroup, got parent, finding the group:" + parentGroup.Current.ControlType.ProgrammaticName);
					AutomationElement subControlAtPoint = parentGroup;

					Condition[] conditions = new Condition[] {
						new PropertyCondition(AutomationElement.ControlTypeProperty, group.Current.ControlType),
						new PropertyCondition(AutomationElement.BoundingRectangleProperty, group.Current.BoundingRectangle),
						new PropertyCondition(AutomationElement.IsEnabledProperty, group.Current.IsEnabled), 
						new PropertyCondition (AutomationElement.IsOffscreenProperty, false) };
					AutomationElement subgroup  = subControlAtPoint.FindFirst(TreeScope.Descendants, new AndCondition(conditions));

					if ( subgroup != null)
					{
						if ( FtDebug.DEBUG ) debug.debug("DataGridProxy, GetTheGroup, got parent, found:" + subgroup.Current.ControlType.ProgrammaticName + " : " + subgroup.Current.Name);
						return subgroup;
					}
				}
			}
		}
	}

	return group;
}


/// <summary>
/// Joins the names of the on-screen Text children in the raw view with spaces, then trims the
/// result. For example, Text children "Country:" and "Mexico" give "Country: Mexico". A group
/// without visible text yields an empty name.
/// </summary>
private string GetGroupName(AutomationElement group)
{
		
	if (FtDebug.DEBUG)	debug.debug("DataGridProxy, GetGroupName.");

	String text;
	StringBuilder buff = new StringBuilder(); 

	// The raw view is used, so Text children that the control view omits are also read.
	AutomationElement child = TreeWalker.RawViewWalker.GetFirstChild (group);

	while (child != null)
	{
		if (ControlType.Text.Equals(child.Current.ControlType))
		{
			if (!child.Current.IsOffscreen)
				buff.Append(child.Current.Name + " ");
		}

		child = TreeWalker.RawViewWalker.GetNextSibling(child);
	}

	text = buff.ToString().Trim();
	if (FtDebug.DEBUG)	debug.debug("DataGridProxy, GetGroupName, name:" + text);

	return text;
}


/// <summary>
/// Resolves a recorded subitem to an element during playback. A bare Text subitem is only logged
/// and then reaches the exception below, as does any unlisted type.
/// </summary>
protected override AutomationElement FindSubItemElement(Subitem subitem)
{      
	if (FtDebug.DEBUG)	debug.debug("DataGridProxy, findSubItemElement : " + subitem);

	if (subitem is ColumnHeader)
		return FindColumnHeader((ColumnHeader) subitem);

	if (subitem is RowHeader)
		return FindRowHeader((RowHeader) subitem);

	if (subitem is Text)
	{
	   	int index = ((Text) subitem).GetIndex();
	   	String text = ((Text) subitem).GetText();
		if (FtDebug.DEBUG)	debug.debug("DataGridProxy, findSubItemElement subitem is text: " + index + " - " + text);
	 }
	 else if (subitem is List)
		return FindGroupInPath((List) subitem);
	else if (subitem is MelleVan.Ft.Script.Cell)
		return FindControlInCell((MelleVan.Ft.Script.Cell) subitem);

	throw new UnsupportedSubitemException(subitem);
}


/// <summary>
/// Returns the first column header whose joined text equals the given text exactly. Null text, a
/// missing table pattern or no match give null.
/// </summary>
private AutomationElement FindColumnHeaderAtText(String text)
{
	if ( text == null ) return null;

	TablePattern tp = GetTablePattern();
	if (tp != null)
	{
		AutomationElement[] columns = tp.Current.GetColumnHeaders();
		
		if (FtDebug.DEBUG)	debug.debug("DataGridProxy, FindColumnHeaderAtText, text : " + text + " : " + (columns == null ? "null" : "" + columns.Length));

		for (int i = 0; columns != null && i < columns.Length; i++)
		{
			String t = UIAHelper.GetConcatenatedTextData(columns[i]);
			if (text.Equals(t))
				return columns[i];
		}
	}
	else
	{
		if (FtDebug.DEBUG)	debug.warning("DataGridProxy, FindColumnHeaderAtText, text, no table pattern.");
	}

	return null;
}


/// <summary>
/// Indexes outside 0 to count-1 return null instead of throwing.
/// </summary>
private AutomationElement FindColumnHeaderAtIndex(int index)
{
	TablePattern tp = GetTablePattern();
	if (tp != null)
	{
		AutomationElement[] columns = tp.Current.GetColumnHeaders();
		
		if (columns != null && index > -1 && index < columns.Length)
			return columns[index];

		if (FtDebug.DEBUG)	debug.debug("DataGridProxy, FindColumnHeader, index : " + index + " : " + (columns == null ? "null" : "" + columns.Length));
	}
	else
	{
		if (FtDebug.DEBUG)	debug.warning("DataGridProxy, FindColumnHeader, index, no table pattern.");
	}

	return null;
}


/// <summary>
/// A Text header is first tried at its recorded index and accepted only if the text there still
/// matches. Then the column headers are searched by text. Last, all HeaderItem descendants whose
/// nearest DataItem or DataGrid ancestor is a DataGrid are scanned. An Index header goes straight
/// to the position.
/// </summary>
private AutomationElement FindColumnHeader(ColumnHeader subitem)
{
	if (FtDebug.DEBUG)	debug.debug("DataGridProxy, FindColumnHeader, subitem is column header.");

	Subitem header = ((MelleVan.Ft.Script.Header) subitem).GetHeader();
		
	if (header is Text)
	{
		Text textSubitem = (Text) header;
		int index = textSubitem.GetIndex();
		AutomationElement column = FindColumnHeaderAtIndex(index);
		if (column != null)
		{
			String concatenatedText = UIAHelper.GetConcatenatedTextData(column);
			if (textSubitem.GetText().Equals(concatenatedText))
				return column;
		}

		column = FindColumnHeaderAtText(textSubitem.GetText());	
		if (column != null)
			return column;

		//fall back, manual search
		if (FtDebug.DEBUG)	debug.debug("DataGridProxy, FindColumnHeader, manual search.");

		// The manual scan covers header items that the table pattern's column header list does not
		// return.
		AutomationElementCollection headeritems = myTestObject.FindAll(TreeScope.Descendants, new PropertyCondition(AutomationElement.ControlTypeProperty, ControlType.HeaderItem));
		 for (int i = 0; i < headeritems.Count; i++)
		 {
			AutomationElement parent = GetParentOfHeaderItemCell( headeritems[i]); 
			String text = UIAHelper.GetConcatenatedTextData(headeritems[i]);

			if (ControlType.DataGrid.Equals(parent.Current.ControlType) && ((Text) header).GetText().Equals(text))
				return headeritems[i];
		}
	} 
	else if (header is Index)
	{
		int index = ((Index) header).GetIndex();
		return FindColumnHeaderAtIndex(index);
	}

	return null;

}


/// <summary>
/// Finds the cell at (index, 0) and returns the first HeaderItem child of that cell's parent row.
/// Once that cell exists, that result is returned even if it is null. The GetRowHeaders fallback
/// runs only when the index is out of range, the table has no columns, or the cell is missing.
/// </summary>
private AutomationElement FindRowHeaderAtIndex(int index)
{
	TablePattern	tp = GetTablePattern();

	if ( tp != null )
	{
		if ( tp.Current.RowCount > 0 && tp.Current.RowCount > index && tp.Current.ColumnCount > 0)
		{
			AutomationElement item = tp.GetItem(index, 0);
			if ( item != null ) 
			{
				AutomationElement parentOfItem = UIAHelper.GetParent (item); 
				AutomationElement rowHeader = parentOfItem.FindFirst(TreeScope.Children, new PropertyCondition(AutomationElement.ControlTypeProperty, ControlType.HeaderItem));

				// This block only writes diagnostics, and any failure inside it is ignored so it
				// cannot change the returned header.
				try
				{
					debug.debug("_*" + TreeWalker.ControlViewWalker.GetPreviousSibling(item).Current.ControlType.ProgrammaticName);
					debug.debug("_*" + TreeWalker.ControlViewWalker.GetFirstChild(parentOfItem).Current.ControlType.ProgrammaticName);
					debug.debug("_*" + parentOfItem.FindFirst(TreeScope.Children, new PropertyCondition(AutomationElement.ControlTypeProperty, ControlType.HeaderItem)).Current.ControlType.ProgrammaticName);
					debug.debug("_*" + rowHeader.Current.ControlType.ProgrammaticName);
				}
				catch (Exception)										
				{
				}

				return rowHeader;
			}
		}

		if ( FtDebug.DEBUG) debug.warning("DataGridProxy, FindRowAtIndex, no luck with tp getitem.");

		AutomationElement[] rowHeaders = tp.Current.GetRowHeaders();

		if (index > -1 && rowHeaders != null && index < rowHeaders.Length)
			return (rowHeaders[index]);
	}

	return null;		
}


/// <summary>
/// A Text header is first checked at its recorded index. The fallback counts row header items,
/// meaning those whose nearest DataItem or DataGrid ancestor is a DataItem, in search order. It
/// returns the one whose count equals the index and whose text matches. For example, index 2
/// accepts only the third row header, and only if its text is equal.
/// </summary>
private AutomationElement FindRowHeader(RowHeader subitem)
{
	if ( FtDebug.DEBUG)
		debug.debug("DataGridProxy, FindRowHeader, subitem is row header : " + subitem);

	Subitem header = ((MelleVan.Ft.Script.Header) subitem).GetHeader();
		
	if (header is Text)
	{
		Text textSubitem = (Text) header;

		int index = textSubitem.GetIndex();
		AutomationElement rowItem = FindRowHeaderAtIndex(index);
		if ( rowItem != null)
		{
			String concatenatedText = UIAHelper.GetConcatenatedTextData(rowItem);
			if (textSubitem.GetText().Equals(concatenatedText))
				return rowItem;
		}

		// fall back search
		if ( FtDebug.DEBUG) debug.warning("DataGridProxy, FindRowHeader, no tp, fetching manually, iceberg ");
		
		AutomationElementCollection headeritems = myTestObject.FindAll(TreeScope.Descendants, new PropertyCondition(AutomationElement.ControlTypeProperty, ControlType.HeaderItem));
		if ( headeritems != null)
		{

			int itemIndex = -1;
			// The loop stops as soon as the count passes the wanted index, since later items
			// cannot match.
			for (int i = 0; i < headeritems.Count && itemIndex <= index; i ++)
			{
				AutomationElement parent = GetParentOfHeaderItemCell( headeritems[i]); 
				String text = UIAHelper.GetConcatenatedTextData(headeritems[i]);

				if (ControlType.DataItem.Equals(parent.Current.ControlType))
				{
					itemIndex++;
					if (textSubitem.GetText().Equals(text) && itemIndex == index )
						return headeritems[i];
				}
			}
		}

	}
	else if (header is Index)
	{
		int index = ((Index) header).GetIndex();
		return FindRowHeaderAtIndex(index);
	}

	return null;
}


/// <summary>
/// Looks up the element at the Cell's row and column through the grid pattern, falling back to the
/// table pattern. Note that GetItem takes the row first, while Cell was built with the column
/// first.
/// </summary>
private AutomationElement FindControlInCell (MelleVan.Ft.Script.Cell cell)
{
	if (FtDebug.DEBUG)	debug.debug("DataGridProxy, FindControlInCell, cell : " + cell.GetRow() + " : " + cell.GetColumn());

	GridPattern gp = GetGridPattern(); 
	if ( gp == null ) gp = GetTablePattern();
	if ( gp == null)
	{
		if (FtDebug.DEBUG)	debug.warning("DataGridProxy, FindControlInCell, No table patterns, remember the Black Pearl ?");					
		return null; 
	}

	AutomationElement controlInCell = gp.GetItem(cell.GetRow().GetIndex().GetIndex(), cell.GetColumn().GetIndex().GetIndex());

	if (FtDebug.DEBUG)	debug.debug("DataGridProxy, FindControlInCell, control : " + controlInCell.Current.ControlType.ProgrammaticName + " : " + controlInCell.Current.Name);

	return controlInCell;
}


/// <summary>
/// Follows a path of group names down from the table. The first name is matched against the first
/// Group descendant and its siblings. Each later name is matched against the direct Group children
/// of the previous match. Intermediate groups are expanded so their children exist. Index entries
/// are only logged, so a path ending in an Index throws SubitemNotFoundException.
/// </summary>
private AutomationElement FindGroupInPath( List list)
{
	if ( FtDebug.DEBUG ) debug.debug("DataGridProxy, GetSubitemInGroup, subitem is List.");

	// we have the list of subitems, and its size
	// C 0, T 1 : Group A 
	// C 0, T 0, I 0 : Group B
	// C 0, T 0, I 1 : Group C
	AutomationElement group = myTestObject;
	for ( int i =0; i < list.GetSubitemCount(); i++)
	{
		Subitem subitem = list.GetSubitem(i);

		if ( subitem is Text)
		{
			if ( FtDebug.DEBUG ) debug.debug("DataGridProxy, GetSubitemInGroup, subitem is List, text " + i + " : " + ((Text) subitem).GetText());
			String expectedGroupName = ((Text) subitem).GetText();

			// for the first element in the list, the group should be a child element of the table
			if ( i == 0 )
			{
				// Siblings of the first Group descendant are walked in the control view. Non-group
				// siblings are skipped by the type check.
				group = group.FindFirst (TreeScope.Descendants, new PropertyCondition (AutomationElement.ControlTypeProperty, ControlType.Group));
				while ( group != null)
				{
					if ( ControlType.Group.Equals(group.Current.ControlType) )
					{
						String groupName = GetGroupName(group);
						if ( groupName != null && groupName.Equals(expectedGroupName) ) break;
					}
					group = TreeWalker.ControlViewWalker.GetNextSibling (group); 
				}
			}
			else
			{
				// for all the other cases, its path is via the groups and the nodes
				AutomationElementCollection groups = group.FindAll (TreeScope.Children, new PropertyCondition (AutomationElement.ControlTypeProperty, System.Windows.Automation.ControlType.Group));
				group = null;
				foreach ( AutomationElement groupElement in groups ) 
				{
					String groupName = GetGroupName(groupElement);
					if ( groupName != null && groupName.Equals(expectedGroupName) ) 
					{
						group = groupElement;
						break;
					}
				}
			}

			// A missing name at any level stops the search with SubitemNotFoundException for the
			// whole list.
			if ( group == null)
				throw new SubitemNotFoundException(list);

			if ( i == list.GetSubitemCount() -1 ) 
				return group;

			// maybe the node has not been expanded
			SetGroupState (ExpandCollapseState.Expanded, group);
		}
		else if ( subitem is Index)
		{			
			if ( FtDebug.DEBUG ) debug.debug("DataGridProxy, findSubItemElement, subitem is List, index " + i + " : " + ((Index) subitem).GetIndex());
		}
		else throw new UnsupportedSubitemException(subitem);
	}

	throw new SubitemNotFoundException(list);
}


/// <summary>
/// Prepares the object for action and then expands or collapses only when the group has the pattern
/// and differs from the requested state. Requesting any state other than Expanded or Collapsed does
/// nothing.
/// </summary>
private void SetGroupState(ExpandCollapseState state, AutomationElement group)
{
	if (FtDebug.DEBUG) debug.debug("DataGridProxy, SetGroupState, set to : " + state);

	GetObjectReadyForAction();
	
	object op;
	if ( group.TryGetCurrentPattern(ExpandCollapsePattern.Pattern, out op) )
	{
		ExpandCollapseState currentState = ((ExpandCollapsePattern) op).Current.ExpandCollapseState;
		if (FtDebug.DEBUG) debug.debug("DataGridProxy, SetGroupState, current : " + currentState);
		
		if ( !state.Equals(currentState) )
		{
			if ( ExpandCollapseState.Expanded.Equals(state) )
				((ExpandCollapsePattern) op).Expand();
			else if ( ExpandCollapseState.Collapsed.Equals(state) )
				((ExpandCollapsePattern) op).Collapse();
		}
	}
}

/// <summary>
/// The range and no-subitem forms are not supported and always throw.
/// </summary>
public void SetState(MelleVan.Ft.Script.Action action, Subitem start, Subitem end)
{
	throw new UnsupportedMethodException(GetType().Name, "SetState(Action action, Subitem start, Subitem end)");
}

public void SetState(MelleVan.Ft.Script.Action action)
{
	throw new UnsupportedMethodException(GetType().Name, "SetState(Action action)");
}

/// <summary>
/// Replays a recorded setState. The action is checked first. A List expands or collapses the named
/// group, and a checkbox action on a List throws. A Cell clicks the checkbox that is the first
/// child of the cell's element until it reaches the wanted state. If that child is not a checkbox,
/// nothing happens. Any other subitem type throws.
/// </summary>
public void SetState( MelleVan.Ft.Script.Action action, Subitem item)
{
	if (FtDebug.DEBUG) debug.debug("DataGridProxy, SetState : " + action.GetActionImage() + " : " + item);

	if (! action.IsCollapse() && ! action.IsExpand() && ! action.IsCheck() && ! action.IsUncheck() && ! action.IsUndetermined() )
		throw new UnsupportedActionException(action);

	if (item is List)
	{
		// expand or collapse the group
		AutomationElement targetGroup;

		targetGroup = FindGroupInPath((List) item); 

		if (action.IsCollapse()) SetGroupState(ExpandCollapseState.Collapsed, targetGroup);
		else if (action.IsExpand()) SetGroupState(ExpandCollapseState.Expanded, targetGroup);
		else throw new UnsupportedActionException(action);
	}
	else if (item is MelleVan.Ft.Script.Cell)
	{

		// check the checkbox
		AutomationElement controlAtCell = FindControlInCell((MelleVan.Ft.Script.Cell) item);

		AutomationElement checkBoxInsideCell = TreeWalker.ControlViewWalker.GetFirstChild (controlAtCell);

		if ( ControlType.CheckBox.Equals(checkBoxInsideCell.Current.ControlType))
		{
			// The checkbox proxy performs the click that reaches the requested state.
			CheckBoxProxy checkBoxProxy = (CheckBoxProxy)domain.GetProxy(checkBoxInsideCell); 

			if (action.IsCheck()) checkBoxProxy.ClickToState(State.Selected());
			else if (action.IsUncheck()) checkBoxProxy.ClickToState(State.NotSelected());
			else if (action.IsUndetermined()) checkBoxProxy.ClickToState(State.Indeterminate());
			else throw new UnsupportedActionException(action);
		}
	}
	else throw new UnsupportedSubitemException(item);
}

/// <summary>
/// Retrieve a list of testdata types supported by the DataGridProxy object.
/// </summary>
public override Hashtable GetTestDataTypes()
{
	// Exactly two test data types are offered, keyed by the constants and mapped to their
	// localized descriptions.
	Hashtable ret = new HashtableEx();
	// Note: description should be localized.
	ret.Add (TESTDATA_SELECTED, TESTDATA_SELECTED_DESCRIPTION);
	ret.Add (TESTDATA_CONTENTS, TESTDATA_CONTENTS_DESCRIPTION);
	return ret;
}


/// <summary>
/// For a known type, builds a TestDataTable named "Table" with the description as its id, compares
/// all cells, and adds column headers before filling the rows. Unknown types are handled by the
/// base class, and the table built here is dropped.
/// </summary>
public override ITestData GetTestData(String testDataType)
{
	TestDataTable tdt = null; 

	// testId is used to create the test data object. The intent is to notify the testeditor of what's xyz
	Object testId = GetTestDataTypes()[testDataType]; 
	if (testId != null)
		tdt = new TestDataTable("Table", testId.ToString(), testDataType);
	else if (FtDebug.DEBUG)
		debug.debug("DataGridProxy, GetTestData, testName : " + testDataType); 

	if ( tdt != null )
	{
		// All cells form the comparison region, and the two sides are compared by their left
		// regions.
		tdt.AddComparisonRegion(TestDataTableRegion.AllCells());
		tdt.SetCompareBothByLeftRegions(true);	
		SetTestDataColumnHeaders(tdt);
	}
	
	switch( testDataType ) 
	{
		case TESTDATA_SELECTED:  SetTestDataAll(tdt, true); break;
		case TESTDATA_CONTENTS:  SetTestDataAll(tdt, false); break;
		default:		  return base.GetTestData(testDataType);
	}
	
	return tdt;
}


/// <summary>
/// Column headers take each header element's Name. The fallback uses the HeaderItem elements that
/// are direct children of the grid, in order.
/// </summary>
private void SetTestDataColumnHeaders(TestDataTable data)
{
	// duh the TP will fail for any UIA element which does not support that pattern

	TablePattern tp = GetTablePattern();

	if (tp != null)
	{
		AutomationElement[] columns = tp.Current.GetColumnHeaders();

		for (int i = 0; i < columns.Length; i++)
			data.SetColumnHeader(i, columns[i].Current.Name);								
		return;
	}

	// attempt 2, get using control type.. 
	AutomationElementCollection columns2 = myTestObject.FindAll (TreeScope.Children, new PropertyCondition (AutomationElement.ControlTypeProperty, ControlType.HeaderItem));

	for (int i = 0; i < columns2.Count; i++)
		data.SetColumnHeader(i, columns2[i].Current.Name);	
}


/// <summary>
/// Reads rows while preserving the user's view. In order, it saves the scroll percentages and group
/// expansion, reads the selection, fills rows, and then restores groups, selection and scroll.
/// Selection is restored after groups, and scroll is restored last.
/// </summary>
private void SetTestDataAll(TestDataTable data, Boolean selectedRowsOnly)
{
	if (FtDebug.DEBUG) debug.debug("DataGridProxy, SetTestDataAll, selected : " + selectedRowsOnly);

	double	horizontalPercent =0, verticalPercent = 0;

	// save the current scroll percentages
	ScrollPattern myScrollPattern =AutomationHelper.GetControlPattern(myTestObject, ScrollPattern.Pattern) as ScrollPattern;
	try
	{
		if (FtDebug.DEBUG) debug.debug("DataGridProxy, SetTestDataAll, saving scroll info.");
		if ( myScrollPattern != null )
		{
			horizontalPercent = myScrollPattern.Current.HorizontalScrollPercent;
			verticalPercent = myScrollPattern.Current.VerticalScrollPercent;

			if (FtDebug.DEBUG) debug.debug("DataGridProxy, SetTestDataAll, saved info : " + horizontalPercent + " " + verticalPercent);
		}
	}
	catch (Exception e)
	{
		if (FtDebug.DEBUG) debug.debug("DataGridProxy, SetTestDataAll, exception while saving scroll info : " + e.ToString() + " " + e.Message);		
	}

	// Saving group state only reads it. The restore below runs only when a grid pattern is found.
	Hashtable groupStateHash = SaveGroupState();

	if (FtDebug.DEBUG) debug.debug("DataGridProxy, SetTestDataAll, test data begin.");

	GridPattern gp = GetGridPattern();
	if ( gp == null )
		gp = GetTablePattern();

	if ( gp != null)
	{
		// Returns the selection whenever the grid supports a selection pattern. It has already
		// added the selected rows when selectedRowsOnly is true.
		Object[] selection = SetTestdataUsingSelectPattern (data, selectedRowsOnly, gp);

		// if table returns selections then no need to add all the rows
		if (!selectedRowsOnly || (selection == null || selection.Length <= 0) )
		{
			if (FtDebug.DEBUG) debug.debug("DataGridProxy, SetTestDataAll, in selected/all rows add : " + selectedRowsOnly);

			for (int i = 0; i < gp.Current.RowCount; i++)
			{
				ArrayList row = new ArrayList();
				Boolean isRowSelected = false;

				// A row counts as selected when the DataItem above its first cell reports
				// IsSelected.
				if ( selectedRowsOnly )
				{
					// find selected rows via selection pattern on dataitem
					AutomationElement cell = gp.GetItem (i, 0); 
					AutomationElement dataitem = GetParentOfHeaderItemCell(cell);

					SelectionItemPattern p = AutomationHelper.GetControlPattern(dataitem, SelectionItemPattern.Pattern) as SelectionItemPattern;
					if ( p != null)
					{
						if ( p.Current.IsSelected )
							isRowSelected = true;
					}
				}

				if ( (selectedRowsOnly && isRowSelected) || !selectedRowsOnly )
				{
					for (int j = 0; j < gp.Current.ColumnCount; j++)
					{
						gp.GetItem(i,j); 
						AutomationElement cell = gp.GetItem(i, j);
						row.Add(GetCellTextData(cell));
					}

					// Each row is stored as an array of cell texts in column order.
					data.Add (row.ToArray());
				}
			}	
		}

		RestoreGroupState (groupStateHash);

		RestoreSelections (selection); // selection controls should be the last thing

		if ( myScrollPattern != null)
		{
			try
			{
				myScrollPattern.SetScrollPercent(horizontalPercent, verticalPercent);

				if (FtDebug.DEBUG)	debug.debug("DataGridProxy, SetTestDataAll, Scroll reset");
			}
			catch (Exception e)
			{
				if (FtDebug.DEBUG)	debug.warning("DataGridProxy, SetTestDataAll, exception in Scroll reset : " + e.ToString() + " " + e.Message);
			}
		}
	}
	else if (FtDebug.DEBUG)	debug.warning("DataGridProxy, SetTestDataAll, no grid pattern.");

	if (FtDebug.DEBUG) debug.debug("DataGridProxy, SetTestDataAll, Done.");
}



/// <summary>
/// The first row is selected with Select, which replaces any existing selection, and the rest are
/// added with AddToSelection. This rebuilds the saved multi-selection in order.
/// </summary>
private void RestoreSelections(Object[] selectedRows)
{
	if (FtDebug.DEBUG) debug.debug("DataGridProxy, RestoreSelections.");

	// the only problem is, how do you scroll down 
	if ( selectedRows == null || selectedRows.Length == 0) return; 

	for ( int i = 0; i < selectedRows.Length; i ++)
	{
		AutomationElement rowElement = (AutomationElement) selectedRows[i];

		SelectionItemPattern p = AutomationHelper.GetControlPattern(rowElement, SelectionItemPattern.Pattern) as SelectionItemPattern; 

		if (p != null)
		{
			if ( i == 0 )
				p.Select();
			else
				p.AddToSelection();
		}
	}

	if (FtDebug.DEBUG)	debug.debug("DataGridProxy, RestoreSelections, selected : " + selectedRows.Length);
}


/// <summary>
/// Maps each Group descendant that has an ExpandCollapse pattern to its current state. Any
/// exception stops the scan, logs it, and returns the part already collected.
/// </summary>
private Hashtable SaveGroupState()
{
	Hashtable GroupStateHash = new Hashtable();

	try
	{
		if (FtDebug.DEBUG) debug.debug("DataGridProxy, SaveGroupState, Saving group state.");

		AutomationElementCollection groupCollection = myTestObject.FindAll(TreeScope.Descendants, new PropertyCondition(AutomationElement.ControlTypeProperty, ControlType.Group));
		if (groupCollection != null && groupCollection.Count > 0)
		{
			foreach(AutomationElement tmpGroupElement in groupCollection)
			{
				ExpandCollapsePattern p = AutomationHelper.GetControlPattern (tmpGroupElement, ExpandCollapsePattern.Pattern) as ExpandCollapsePattern;
				if ( p != null)
				{
					ExpandCollapseState groupState = p.Current.ExpandCollapseState;
					GroupStateHash.Add(tmpGroupElement, groupState);
				}
			}
		}

		if (FtDebug.DEBUG)	debug.debug("DataGridProxy, SaveGroupState, Saved group state.");
	}
	catch (Exception e)
	{
		if (FtDebug.DEBUG)	debug.warning("DataGridProxy, SaveGroupState, exception while saving group state : " + e.ToString() + " " + e.Message);
	}

	return GroupStateHash;
}


/// <summary>
/// Re-finds the groups and walks them in reverse order. Each group is scrolled into view and then
/// collapsed or expanded back to its saved state when it differs. A group missing from the map
/// gives null, the cast fails, and the inner catch logs it and moves on.
/// </summary>
private void RestoreGroupState(Hashtable groupState)
{
	try
	{
		if (groupState != null)
		{
			if (FtDebug.DEBUG) debug.debug("DataGridProxy, RestoreGroupState, Restoring group state.");

			AutomationElementCollection groupCollection = myTestObject.FindAll(TreeScope.Descendants, new PropertyCondition(AutomationElement.ControlTypeProperty, ControlType.Group));
			if (groupCollection != null && groupCollection.Count > 0)
			{
				// need to reverse the collect it reorders :)
				for (int i = groupCollection.Count -1; i >= 0; i--)
				{
					AutomationElement tmpGroupElement = groupCollection[i];
					ScrollItemPattern scrollItemPattern = AutomationHelper.GetControlPattern (tmpGroupElement, ScrollItemPattern.Pattern) as ScrollItemPattern;
					if (scrollItemPattern != null)
					{
						try
						{
							scrollItemPattern.ScrollIntoView();
						}
						catch (Exception e)
						{
							if (FtDebug.DEBUG)	debug.warning("DataGridProxy, RestoreGroupState, exception while scrolling group : " + e.ToString() + " " + e.Message + " " + tmpGroupElement.Current.Name);
						}

					}
					ExpandCollapsePattern expandState = AutomationHelper.GetControlPattern (tmpGroupElement, ExpandCollapsePattern.Pattern) as ExpandCollapsePattern;
					if (expandState != null)
					{
						try
						{
							ExpandCollapseState state = (ExpandCollapseState) groupState[tmpGroupElement]; 
							if ( ExpandCollapseState.Collapsed.Equals(state))
							{
								if ( ! ExpandCollapseState.Collapsed.Equals(expandState.Current.ExpandCollapseState))
									expandState.Collapse();
							}
						
							if ( ExpandCollapseState.Expanded.Equals(state))
							{
								if ( ! ExpandCollapseState.Expanded.Equals(expandState.Current.ExpandCollapseState))
									expandState.Expand();
							}
						}
						catch (Exception e)
						{
							if (FtDebug.DEBUG)	debug.warning("DataGridProxy, RestoreGroupState, exception while saving group state : " + e.ToString() + " " + e.Message + " " + tmpGroupElement.Current.Name);
						}
					}
				}
			}

			if (FtDebug.DEBUG)
				debug.debug("DataGridProxy, RestoreGroupState, Restored group state.");
		}
	}
	catch (Exception e)
	{
			if (FtDebug.DEBUG)	debug.warning("DataGridProxy, RestoreGroupState, exception while saving group state1 : " + e.ToString() + " " + e.Message);
	}
}


/// <summary>
/// Returns the selected elements when the grid has a selection pattern, and null otherwise. The
/// caller uses the result both to skip the full scan and to restore the selection. In selected
/// mode, each selected data item is scrolled into view first, with failures only logged, and then
/// its children with valid item coordinates are read as one row.
/// </summary>
private AutomationElement[] SetTestdataUsingSelectPattern(TestDataTable data, Boolean selectedRowsOnly, GridPattern gp)
{
	SelectionPattern sp = AutomationHelper.GetControlPattern (myTestObject, SelectionPattern.Pattern) as SelectionPattern; 
	if (FtDebug.DEBUG)	debug.debug("DataGridProxy, SetTestdataUsingSelectPattern, sel pat : " + sp);

	if ( sp != null)
	{
		AutomationElement[] selected = sp.Current.GetSelection(); 

		if (selectedRowsOnly)
		{
			if (FtDebug.DEBUG)	debug.debug("DataGridProxy, SetTestdataUsingSelectPattern, sel rows : " + (selected != null ? "" + selected.Length : "null"));

			for ( int i = 0; i < selected.Length; i++)
			{
				ArrayList row = new ArrayList(); 

				AutomationElement dataitem = selected[i];

				try
				{
					ScrollItemPattern pattern = AutomationHelper.GetControlPattern(dataitem, ScrollItemPattern.Pattern) as ScrollItemPattern;
					pattern.ScrollIntoView();
					
				}
				catch(Exception e)
				{
					if(FtDebug.DEBUG) debug.warning("DataGridProxy, SetTestdataUsingSelectPattern, Could not scroll into view while gettestdata : "+e.Message);
				}

					AutomationElement t = TreeWalker.ControlViewWalker.GetFirstChild (dataitem);
					while (t != null)
					{
						GridItemPattern pattern = AutomationHelper.GetGridOrTableItemPattern(t);
						if (pattern != null)
						{
							if ( pattern.Current.Row > -1 && pattern.Current.Column > -1 )
							{
								if (FtDebug.DEBUG)	debug.debug("DataGridProxy, SetTestdataUsingSelectPattern, row, col : " + pattern.Current.Row + " " + pattern.Current.Column);
								// The cell is fetched again through the grid pattern at its
								// coordinates, and the sibling walk continues from that returned
								// element.
								t = gp.GetItem(pattern.Current.Row, pattern.Current.Column);
								row.Add (GetCellTextData(t));
							}
						}

						t = TreeWalker.ControlViewWalker.GetNextSibling(t);
					}

				if (FtDebug.DEBUG)	debug.debug("DataGridProxy, SetTestdataUsingSelectPattern, add row to data.");
				data.Add (row.ToArray());
			}
		}

		return selected; 
	}

	return null;
}



/// <summary>
/// Prefers the cell's Name. When the Name is empty, the child values are joined with spaces: a
/// value pattern, a selection's item texts separated by commas, a range value, a toggle state name,
/// or otherwise the child's Name. For example, a value child "12" and a toggle child give "12 On".
/// A null cell gives an empty result.
/// </summary>
private String GetCellTextData(AutomationElement cell)
{
	String value = string.Empty;
	
	if (cell == null) return value; 
	
	if (cell.Current.Name != null && !("".Equals(cell.Current.Name)))
		 value = cell.Current.Name;
	else
	{
		// attempt to get the child texts, icons and checkboxes ?
		AutomationElement child = TreeWalker.ControlViewWalker.GetFirstChild(cell);
		while (child != null)
		{
			object p;

			if ( child.TryGetCurrentPattern(ValuePattern.Pattern, out p) )
				value += ((ValuePattern) p).Current.Value;
			else if ( child.TryGetCurrentPattern (SelectionPattern.Pattern, out p) )
			{
				// table control is one scenario where we can hit this
				AutomationElement[] selection = ((SelectionPattern) p).Current.GetSelection();
				String text = string.Empty;

				for ( int j = 0; j < selection.Length && selection != null ; j++)
				{
					// Each selected item contributes its first raw child's name and those of that
					// child's siblings, or its own name when it has no children.
					AutomationElement n = TreeWalker.RawViewWalker.GetFirstChild (selection[j]); 

					if (n != null) text += n.Current.Name; 	
                    else text += selection[j].Current.Name; 

					while (n != null)
					{												
						n = TreeWalker.RawViewWalker.GetNextSibling(n);						
						if ( n != null) text += " " + n.Current.Name; 						
					}

					if ( j < selection.Length -1 ) text += ","; 
				}

				value += text;
			}
			else if ( child.TryGetCurrentPattern (RangeValuePattern.Pattern, out p) )
				value += ((RangeValuePattern) p).Current.Value;
			else if ( child.TryGetCurrentPattern(TogglePattern.Pattern, out p) )
				value += ((TogglePattern) p).Current.ToggleState.ToString();
			else			
				value += child.Current.Name;

			child = TreeWalker.ControlViewWalker.GetNextSibling(child);
			if (child != null )
				value += " "; // probably for groups
		}
	}        

    return value.Trim();
}


/// <summary>
/// Matches on-screen elements that expose either the grid item pattern or the table item pattern,
/// meaning visible cells.
/// </summary>
private Condition GetPropertyConditionForCells()
{
	return 
		new AndCondition (
				new PropertyCondition (AutomationElement.IsOffscreenProperty, false),
				new OrCondition (
					new PropertyCondition (AutomationElement.IsGridItemPatternAvailableProperty, true),
					new PropertyCondition (AutomationElement.IsTableItemPatternAvailableProperty, true)
					)
				);
}


/// <summary>
/// Climbs to the nearest DataItem or DataGrid ancestor and returns null if there is none.
/// SetTestDataAll also uses it for ordinary cells to find their row.
/// </summary>
private AutomationElement GetParentOfHeaderItemCell(AutomationElement headerItemCell)
{
	AutomationElement parent = UIAHelper.GetParent(headerItemCell);
	while ( parent != null && ! ControlType.DataItem.Equals(parent.Current.ControlType) && ! ControlType.DataGrid.Equals(parent.Current.ControlType))
		parent = UIAHelper.GetParent(parent); 
	return parent;
}

   }
}
