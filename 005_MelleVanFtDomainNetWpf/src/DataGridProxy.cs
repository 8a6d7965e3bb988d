/*
 * Records mouse gestures on a WPF DataGrid as script actions, plays recorded header resizes,
 * expander changes and subitem lookups back against the live grid, and reads grid contents into
 * test data tables. When recording, ProcessMouseEvent sends a single press through GetInitStates,
 * which clears per-gesture fields and stores a hit test. The press then goes through
 * GetSubitemAtPoint, which maps the hit to a cell, header, group name or resize thumb and sets
 * flags that the release handler reads to choose click, doubleClick, drag or setState. On
 * playback, FindSubitem turns a script subitem into one of the nested info types,
 * GetClippedSubitemRect turns that into a screen rectangle (scrolling the element into view when
 * needed), and Drag uses that rectangle for resizes. Test data is read from the row containers
 * present in the visual tree, so rows without a container are not read.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Drawing;
using Point = System.Drawing.Point;
using View = MelleVan.Ft.Vp;
using SYS = MelleVan.Ft.Sys;
using REGISTERED_OBJECT = MelleVan.Ft.Sys.RegisteredObject;
using System.Windows.Controls;
using MelleVan.Ft.Util;
using MelleVan.Ft.Vp;
using System.Windows;
using System.Windows.Data;
using System.Windows.Documents;
using MelleVan.Ft.Domain;
using System.Windows.Media;
using MelleVan.Ft.Vp.Impl;
using SCRIPT = MelleVan.Ft.Script;
using SYSTEM = System;
using System.Windows.Controls.Primitives;
using System.Windows.Automation.Peers;
using MelleVan.Ft.Domain.Net;
using MelleVan.Ft.Script;
using MelleVan.Ft.Domain.Net.Wpf;
using MelleVan.Ft.Sys.Graphical;
using System.Reflection;

namespace MelleVan.Ft.Domain.Net.Wpf
{
    using Rect = System.Windows.Rect;
    [ThreadingModelAttribute(ThreadingModel.Main)]
    class DataGridProxy : ControlWithSubobjectsProxy
    {
        /// <summary>
        /// Same object as theTestObject, stored as a DataGrid; methods use either reference for the
        /// grid.
        /// </summary>
        public DataGrid myTestObject;
        FtDebug debug = new FtDebug("Net4Controls:DataGridProxy");
        protected string TESTDATA_CONTENTS_DESCRIPTION = Message.Fmt("wpf.listview.datavp_tablecontents");
        private const string LEFT = "left";
        private const string RIGHT = "right";
        private const string UP = "up";
        private const string DOWN = "down";
        protected string TESTDATA_SELECTED_DESCRIPTION = Message.Fmt ("pb.dotnet.datawindow.datavp_currentrow");
        protected string TESTDATA_CURRENT_DESCRIPTION = Message.Fmt ("net.datagrid.datavp_current");
        protected string TESTDATA_ALLDATA_DESCRIPTION = Message.Fmt ("pb.dotnet.datawindow.datavp_alldata");

        /// <summary>
        /// Keys shared by GetTestDataTypes and the switch in GetTestData; they must be constants
        /// because they serve as case labels.
        /// </summary>
        protected const string TESTDATA_CONTENTS = "contents";
        protected const string TESTDATA_SELECTED = "selected";
        protected const string TESTDATA_CURRENT= "current";
        protected const string TESTDATA_ALLDATA = "alldata";
        /// <summary>
        /// Hit test at the press point, stored by GetInitStates and stored again by
        /// GetSubitemAtPoint when a header thumb is hit. GetSubitemForResize walks up from its
        /// VisualHit to find the header being resized, and returns null while this is unset.
        /// </summary>
        private HitTestResult initHitTestInfo = null;
        /// <summary>
        /// Column headers presenter, set only when a left-aligned column thumb is hit; its
        /// generator yields the header just left of the one that was hit.
        /// </summary>
        private DependencyObject headerobj=null;
        /// <summary>
        /// Set true the first time GetSubitemAtPoint meets an Expander in a gesture, which happens
        /// on the press. While it is set, ProcessMouseEvent routes even a plain single-click
        /// release to ProcessPreUpMouseEvent. That handler's second lookup at the same point then
        /// records the expand or collapse instead of a click.
        /// </summary>
        private bool initExpandState = false;
        private bool initExpandStateSet = false;
        private string initDataTable = String.Empty;
        private bool initDataTableSet = false;
        private bool initParentRowVisible = false;
        private bool initParentRowVisibleSet = false;
        /// <summary>
        /// Chosen from the Expander's IsExpanded on that second lookup: an expanded group records a
        /// collapse, a collapsed one records an expand.
        /// </summary>
        private bool isExpand = false;
        private bool isCollapse = false;
        private bool isInsideBoolCell = false;
        private bool isSelectButton = false;
        /// <summary>
        /// Set when the press hits the resize Thumb of a column or row header. They make
        /// GetActionArgs call GetSubitemForResize, and they make the release record a "drag" with
        /// header, edge and width or height.
        /// </summary>
        private bool isColumnResize = false;
        private bool isRowResize = false;
        /// <summary>
        /// A left-aligned thumb lies on the left border of a column header, which is the right
        /// border of the column before it, so that earlier column is the one being resized.
        /// </summary>
        private bool isLeftedge = false;
        /// <summary>
        /// A top-aligned thumb lies on the top border of a row header, which is the bottom border
        /// of the row above, so the item index minus one is used.
        /// </summary>
        private bool isBottomedge = false;
        /// <summary>
        /// Realized rows gathered when a top-aligned row thumb is hit; they are searched later for
        /// the row above.
        /// </summary>
        private List<DataGridRow> dataGridRows = null;
        /// <summary>
        /// Scroll bar cache for playback of scroll locations. FindChildScrollBars fills it once,
        /// and it stays until InitializeMembers clears it.
        /// </summary>
        private bool scrollSearchFinished = false;
        private NCScrollBar vScrollBar = null;
        private NCScrollBar hScrollBar = null;
        private bool hScrollFound = false;
        private bool vScrollFound = false;
        /// <summary>
        /// Keeps the test object as a DataGrid; the cast throws for any other control.
        /// </summary>
        public DataGridProxy (NetTestDomainImplementation domain, IChannel channel, object theTestObject) : base (domain, channel, theTestObject)
        {
            myTestObject=(DataGrid)theTestObject;
        }

      
        /// <summary>
        /// The role reported for the grid is always "Table".
        /// </summary>
        public override string GetRole()
        {
            return "Table";
        }
          /// <summary>
          /// Entry point for recorded mouse actions. currentMethod is cleared first, so nothing is
          /// specified unless a handler sets it. A down with one click does the press work; a down
          /// with any other click count is treated as a hover. An up with more than one click, a
          /// drag, or a pending expander state does the release work. A plain single-click up is
          /// treated as a hover, since the click was already specified on the down.
          /// </summary>
          public override void ProcessMouseEvent(IMouseActionInfo action)
          {

              debug.Verbose("Process Mouse Event: event=" + action.GetEventState());
              currentMethod = null;

              int eventState = action.GetEventState();
              switch (eventState)
              {
                  case IMouseActionInfo.DOWN:
                      if (action.GetClickCount() != 1)
                      {
                          ProcessHoverMouseEvent(action);
                      }
                      else
                      {
                          ProcessPreDownMouseEvent(action);
                      }
                      break;

                  case IMouseActionInfo.UP:
                      if (action.GetClickCount() != 1 || action.IsDrag() || initExpandState==true)
                      {
                          ProcessPreUpMouseEvent(action);
                      }
                      else
                      {
                          ProcessHoverMouseEvent(action);
                      }

                      break;
                  case IMouseActionInfo.HOVER:
                      ProcessHoverMouseEvent(action);
                      break;
              }
          }
          /// <summary>
          /// Press handling takes coordinates from the first event and modifiers from the last.
          /// GetInitStates must run before GetActionArgs, because it clears the previous gesture's
          /// flags, which GetSubitemAtPoint then sets afresh from this hit. The args are kept in
          /// clickArgs and cached, and a click is specified at once with the command flags in
          /// preDownState, which the release reuses.
          /// </summary>
          protected override void ProcessPreDownMouseEvent(IMouseActionInfo action)
          {
              IMouseEventInfo info = (IMouseEventInfo)action.GetEventInfo(0);
              // Index of the last event in the action, whose modifiers are used for the click.
              int down_id = (action.GetEventCount() - 1);
              IMouseEventInfo last_down_evt_info2 = (IMouseEventInfo)action.
            GetEventInfo(down_id);
              Point point = new Point(info.GetX(), info.GetY());
              GetInitStates(point);
              clickArgs = GetActionArgs(point);
              SetRecordCache(clickArgs, point);
              currentMethod = "click";
              preDownState = GetScriptCommandFlags();
              SetMethodSpecification(action, currentMethod,
                      SetClickArgs(last_down_evt_info2.GetModifiers()),
                      preDownState);          
          }

          /// <summary>
          /// Release handling picks the method from click count, drag and press flags, checked in
          /// this order. Three or more clicks, or a drag after two clicks, record a multi-click.
          /// Two clicks without a drag record doubleClick. A column resize with a drag, or any row
          /// resize, records drag. Any other drag goes to SetDrag, and the rest is a single click
          /// or an expander change. So a triple click goes to SetMultiClickAction even when a
          /// resize flag is set.
          /// </summary>
          protected override void ProcessPreUpMouseEvent(IMouseActionInfo action)
          {
              debug.Verbose(GetType().FullName + ".ProcessPreUpMouseEvent()");
              System.Collections.ArrayList selectionArgs = null;
              int eventMax = action.GetEventCount() - 1;
              IMouseEventInfo DownEvent = action.GetEventInfo(0);
              IMouseEventInfo UpEvent = action.GetEventInfo(eventMax);

              int modifiers = UpEvent.GetModifiers();
              // The press point locates the subitem; the release point is used only as the drag
              // end.
              Point clickpoint = new Point(DownEvent.GetX(), DownEvent.GetY());
              Point dragpoint = new Point(UpEvent.GetX(), UpEvent.GetY());
              int clickCount = action.GetClickCount();  // no. of clicks

              if (clickCount > 2 || (action.IsDrag() && (clickCount > 1)))
              { // n Click or NClickDrag
                  debug.Verbose("Recording NClick or NClickDrag");
                  selectionArgs = SetMultiClickAction(action, clickCount, modifiers, action.IsDrag(), clickpoint, dragpoint);
              }
              else if ((clickCount == 2) && (!action.IsDrag()))
              { // Item double-clicked
                  // Reuses the args computed on the press when there are any, so a double click
                  // names the subitem under the first click.
                  if (clickArgs == null)
                  {
                      clickArgs = GetActionArgs(clickpoint);
                  }
                  selectionArgs = SetClickArgs(modifiers);
                  currentMethod = "doubleClick";
              }
              else if ((action.IsDrag() && isColumnResize) || (isRowResize))
              {
                  // Computed again because the resize flags now send GetActionArgs to
                  // GetSubitemForResize, which yields the header, edge and size list instead of a
                  // plain subitem. The size is the header's width or height at the moment the
                  // release is handled.
                  clickArgs = GetActionArgs(clickpoint);
                  selectionArgs = SetClickArgs(modifiers);
                  currentMethod = "drag";
              }
              else if (action.IsDrag())
              { // Item dragged
                  debug.Verbose("Recording drag");
                  selectionArgs = SetDrag(action, modifiers, clickpoint, dragpoint);
              }
              // if not double clicked or dragged
              else
              {

                  // Recomputed at the release rather than taken from the press, because this
                  // second GetSubitemAtPoint call turns a pending expander hit into expand or
                  // collapse flags plus the group name.
                  clickArgs = GetActionArgs(clickpoint);
                  if (isSelectButton)
                  {
                      selectionArgs = new System.Collections.ArrayList(20);
                      selectionArgs.Add(Script.Action.Select());
                      selectionArgs.AddRange(clickArgs);
                      currentMethod = "setState";
                  }
                  else if (isCollapse || isExpand )
                  {
                      // Records setState with Collapse or Expand first, followed by the group name
                      // returned by GetSubitemInsideexpander.
                      currentMethod = "setState";
                      selectionArgs = new System.Collections.ArrayList(20);
                      if (isCollapse)
                          selectionArgs.Add(Script.Action.Collapse());
                      else
                          selectionArgs.Add(Script.Action.Expand());
                      selectionArgs.AddRange(clickArgs);
                  }
                  else
                  {
                      selectionArgs = SetClickArgs(modifiers);
                      currentMethod = "click";
                  }
              }
              // The multi-click and plain drag branches do not assign currentMethod here. Whether
              // anything is specified for them depends on what SetMultiClickAction and SetDrag
              // leave in it after ProcessMouseEvent cleared it.
              if (currentMethod != null)
              {
                  SetMethodSpecification(action, currentMethod,
                     selectionArgs, preDownState);
              }
          }
          public override bool ShouldBeMapped()
          {
              return base.ShouldBeMapped();
          }
          /// <summary>
          /// Returns a one-element list holding the subitem under the point, or the resize list
          /// while a resize flag is set. When nothing is found the base class supplies the args,
          /// for example on a scroll bar, on a bare thumb press, or on the first sight of an
          /// expander.
          /// </summary>
          protected override System.Collections.ArrayList GetActionArgs(Point point)
          {
              System.Collections.ArrayList args = new System.Collections.ArrayList();

              // get current script-level object at specified point
              // only works for items that are visible
              Subitem subitem = null;
              if (isColumnResize || isRowResize)
              {
                  subitem = GetSubitemForResize(isColumnResize);
              }
              else
              {
                  subitem = GetSubitemAtPoint(point);
              }
              if (subitem != null)
              {
                  args.Add(subitem);
                  return args;
              }
              else
              {
                  return base.GetActionArgs(point);
              }
          }

          /// <summary>
          /// Builds the resize list from the press hit test by walking up from the hit visual to
          /// the nearest column or row header. For a column it returns ColumnHeader(Text header),
          /// the right edge and the header's current width. For a row it returns RowHeader(Index),
          /// the bottom edge and the header's height. It returns null when there was no hit test,
          /// or when a column resize did not reach a column header.
          /// </summary>
          private SCRIPT.Subitem GetSubitemForResize(bool isColumnResize)
          {
              SCRIPT.Subitem subitem = null;
              if (initHitTestInfo == null)
              {
                  return subitem;
              }
              DependencyObject obj = null;
              obj = (DependencyObject)initHitTestInfo.VisualHit;

              while (obj != null)
              {
                  if (obj is DataGridColumnHeader)
                    break;
                  if (obj is DataGridRowHeader)
                      break;
                  obj = VisualTreeHelper.GetParent(obj);
              }
              if (isColumnResize)
              {
                  if (obj is DataGridColumnHeader)
                  {
                      if (isLeftedge)
                      {
                          // For a left edge, the header at display index minus one is taken from
                          // the presenter. A press on the left border of the header at display
                          // index 3 records the name and width of the header at display index 2.
                          int displayindex = ((DataGridColumnHeader)obj).Column.DisplayIndex;
                          DataGridColumnHeadersPresenter header = (DataGridColumnHeadersPresenter)headerobj;
                          obj = (DataGridColumnHeader)header.ItemContainerGenerator.ContainerFromIndex(displayindex - 1);
                      }
                      string columnname = ((DataGridColumnHeader)obj).Column.Header.ToString();
                      subitem = new SCRIPT.Text(columnname);
                      double width = ((DataGridColumnHeader)obj).ActualWidth;

                      // Truncated toward zero, so an ActualWidth of 87.6 records Position(87).
                      int intwidth = (int)width;            
                      return  new SCRIPT.List(new SCRIPT.ColumnHeader(subitem), SCRIPT.Location.GetRightEdge(), new SCRIPT.Position(intwidth));
                  }
              }
              else
              {
                  // Item index of the row that holds the row header, found by walking up to its
                  // DataGridRow container.
                  int index = -1;
                  DependencyObject rowobj = obj;
                  while (!(rowobj is DataGridRow))
                      rowobj = VisualTreeHelper.GetParent(rowobj);
                  if (rowobj is DataGridRow)
                  {                      
                      index = ((DataGridRow)rowobj).GetIndex();
                  }
                  // For a bottom edge, the row above is used. With the thumb on row 5's header,
                  // index becomes 4, and that row's header, found among the stored realized rows,
                  // supplies the height.
                  if (isBottomedge)
                  {
                      index--;
                      rowobj = dataGridRows.Find(row => row.GetIndex() == index);
                      DataGridRowHeader rowheader = WpfUtil.GetVisualChild<DataGridRowHeader>((DataGridRow)rowobj);
                      obj = rowheader;
                  }

                  SCRIPT.Subitem rowset = new SCRIPT.Index(index);
                  if (rowset == null)
                  {
                      return null;
                  }
                  double height = ((DataGridRowHeader)obj).ActualHeight;
                  int intheight = (int)height;
                  return new SCRIPT.List(new SCRIPT.RowHeader(rowset), SCRIPT.Location.GetBottomEdge(), new SCRIPT.Position(intheight));
              }               
              return subitem;    
          }
          /// <summary>
          /// Maps a screen point to a script subitem. The point is converted to grid coordinates
          /// and hit-tested, and the hit is walked up the visual tree to the first cell, column
          /// header, row header, header thumb, scroll bar or expander. Besides returning a value,
          /// it sets state used later in the gesture: resize flags and edges for thumbs, expander
          /// flags for group headers. It returns null for no hit, no recognized ancestor, a scroll
          /// bar, a thumb, or a first expander hit.
          /// </summary>
          private Subitem GetSubitemAtPoint(Point pt)
          {

              DependencyObject visualhit = null;
              DataGrid grid = (DataGrid)theTestObject;
              Subitem subitem = null;
              // PointFromScreen turns screen coordinates into coordinates relative to the grid,
              // which is what VisualTreeHelper.HitTest on the grid expects.
              System.Windows.Point screen_pos = ((UIElement)theTestObject).PointFromScreen(new System.Windows.Point((long)pt.X, (long)pt.Y));
              HitTestResult info = VisualTreeHelper.HitTest((Visual)theTestObject, screen_pos);
              if (info != null)
              {
                  visualhit = (DependencyObject)info.VisualHit;
                  // Walking upward, a resize Thumb inside a header is met before the header
                  // itself, so a press on a header border stops at the Thumb rather than the
                  // header.
                  while (visualhit != null)
                  {
                      if (visualhit is DataGridCell)
                          break;
                      if (visualhit is DataGridColumnHeader)
                          break;
                      else if (visualhit is DataGridRowHeader)
                          break;
                      else if ((visualhit is System.Windows.Controls.Primitives.Thumb) && (((Thumb)visualhit).TemplatedParent is DataGridColumnHeader))
                          break;
                      else if ((visualhit is System.Windows.Controls.Primitives.Thumb) && (((Thumb)visualhit).TemplatedParent is DataGridRowHeader))
                          break;
                      else if (visualhit is ScrollBar)
                          break;
                      else if (visualhit is Expander)
                          break;
                      debug.Debug(this.theTestObject + "->GetActionArgs Visual Parent = " + visualhit);
                      visualhit = VisualTreeHelper.GetParent(visualhit);
                  }
              }
                  if (visualhit is DataGridCell)
                  {
                      subitem = GetSubitemInsideCell(pt, visualhit);
                      
                  }
                  
                  // A column header is recorded by its header text, wrapped as ColumnHeader(Text).
                  if (visualhit is DataGridColumnHeader)
                  {
                      Subitem columnNameSubitem;
                      string columnName = ((DataGridColumnHeader)visualhit).Column.Header.ToString();
                      columnNameSubitem = new Text(columnName);
                      if (columnNameSubitem != null)
                      {
                          subitem = new ColumnHeader(columnNameSubitem);
                      }
                  }
                  // A row header is recorded by the item index of its row, wrapped as
                  // RowHeader(Index).
                  if (visualhit is DataGridRowHeader)
                  {
                      Subitem rowset;
                      int row=-1;
                      DependencyObject rowobj = visualhit;
                      while (!(rowobj is DataGridRow))
                          rowobj = VisualTreeHelper.GetParent(rowobj);
                      if (rowobj is DataGridRow)
                       {
                           row = ((DataGridRow)rowobj).GetIndex();
                       }
                      rowset = new Index(row);                      
                      subitem = new RowHeader(rowset);
                  }
                  // The thumb case leaves subitem null, so the press falls back to base args; the
                  // flags set here make the release compute the resize list instead.
                  if (visualhit is Thumb)
                  {
                      initHitTestInfo = info;
                      if ((((Thumb)visualhit).TemplatedParent) is DataGridColumnHeader)
                      {
                          if (((Thumb)visualhit).HorizontalAlignment == System.Windows.HorizontalAlignment.Left)
                          {
                              isLeftedge = true;
                              DataGridColumnHeadersPresenter header = WpfUtil.GetVisualChild<DataGridColumnHeadersPresenter>(((DataGrid)theTestObject));
                              
                              headerobj = header;
                          }
                          isColumnResize = true;
                      }
                      else
                      {
                          if (((Thumb)visualhit).VerticalAlignment == System.Windows.VerticalAlignment.Top)
                          {
                              isBottomedge = true;
                              // Only rows with a container in the visual tree are collected; the
                              // row above is found among them by its item index.
                              List<DataGridRow> datagridrows=WpfUtil.GetVisualChildCollection<DataGridRow>((DataGrid)theTestObject);
                              dataGridRows = datagridrows;
                          }
                          isRowResize = true;
                      }
                  }
                  if (visualhit is ScrollBar)
                  {
                      return null;
                  }
                  // The first expander hit in a gesture only marks initExpandState and yields
                  // null. The next lookup in the same gesture, made on release, decides between
                  // expand and collapse and returns the group name.
                  if(visualhit is Expander)
                  {
                      if (initExpandState)
                      {
                          if (((Expander)visualhit).IsExpanded)
                              isCollapse = true;
                          else
                              isExpand = true;
                          return GetSubitemInsideexpander(visualhit);
                      }
                      else
                      {
                          initExpandState = true;
                      }
                  }
                  return subitem;
          }
         /// <summary>
         /// The group name comes from the expander's ToggleButton, whose DataContext is the
         /// CollectionViewGroup. On playback, SetState looks up expanders by this same name.
         /// </summary>
         private Subitem GetSubitemInsideexpander(DependencyObject info)
         {
             Subitem subitem;

             ToggleButton expanderButton = WpfUtil.GetVisualChild<ToggleButton>((Visual)info);
             string header = ((CollectionViewGroup)expanderButton.DataContext).Name.ToString();
             subitem = new Text(header);            
          return subitem;
         }

          private Subitem GetSubitemInsideCell(Point point, DependencyObject info)
          {
              Cell subitem=GetSubitemForCell(info);
              return subitem;
          }
          /// <summary>
          /// Builds Cell(Column, Row) from the row and column parts, or returns null when either is
          /// missing.
          /// </summary>
          private Cell GetSubitemForCell(DependencyObject info)
          {
               Subitem[] subitems = GetSubitemForRowAndColumn(info);
               Subitem column = subitems[1];
               Subitem row = subitems[0];
              if (column == null || row == null)
              {
                  return null;
              }

              return new Cell(new Column(column), new Row(row));
          }

          
          /// <summary>
          /// Returns {row, column} for a cell. The row is an Index of its DataGridRow's item index.
          /// The column is a Text of its header, or, when the header text is empty, an Index of the
          /// display index of the grid's CurrentColumn.
          /// </summary>
          private Subitem[] GetSubitemForRowAndColumn(DependencyObject info)
          {
              Subitem[] subs=new Subitem[2];
              String columnname=String.Empty;
              String rowname=String.Empty;
              int row=-1;
              
              DataGridColumn column= ((DataGridCell)info).Column;
              columnname = column.Header.ToString();         //fetching the column name
            
              DependencyObject rowobj = info;
              while (!(rowobj is DataGridRow))
                  rowobj = VisualTreeHelper.GetParent(rowobj);
              if (rowobj is DataGridRow)
              {
                  row = ((DataGridRow)rowobj).GetIndex();
              }
              subs[0] = new Index(row);
          
              if (columnname != String.Empty)
              {
                  subs[1] = new Text(columnname);
              }
              else
              {
                  subs[1] = new Index(myTestObject.CurrentColumn.DisplayIndex);
              }  
              return subs;
          }
          /// <summary>
          /// Clears per-gesture state and stores the press hit test; the screen point is converted
          /// to grid coordinates as in GetSubitemAtPoint.
          /// </summary>
          private void GetInitStates(Point pt)
          {
              DataGrid grid = (DataGrid)theTestObject;
              InitializeMembers();
              System.Windows.Point screen_pos = ((UIElement)theTestObject).PointFromScreen(new System.Windows.Point((long)pt.X, (long)pt.Y));
              initHitTestInfo = VisualTreeHelper.HitTest((Visual)theTestObject, screen_pos);
          }
          /// <summary>
          /// Resets per-gesture state before each new press. headerobj and dataGridRows are not
          /// reset here.
          /// </summary>
          private void InitializeMembers()
          {
              initHitTestInfo = null;
              initExpandState = false;
              initExpandStateSet = false;
              initDataTable = String.Empty;
              initDataTableSet = false;
              initParentRowVisible = false;
              initParentRowVisibleSet = false;
              isExpand = false;
              isCollapse = false;
              isInsideBoolCell = false;
              isSelectButton = false;
              isColumnResize = false;
              isRowResize = false;
              isLeftedge = false;
              isBottomedge = false;
              scrollSearchFinished = false;
              vScrollBar = null;
              hScrollBar = null;
              hScrollFound = false;
              vScrollFound = false;
          }
           /// <summary>
           /// Lists the three test data kinds offered for the grid, keyed by the constants above
           /// with their localized descriptions.
           /// </summary>
           public override Hashtable GetTestDataTypes()
          {
              Hashtable hashtable = new SYS.HashtableEx();

              hashtable.Add(TESTDATA_CONTENTS, TESTDATA_CONTENTS_DESCRIPTION);
              hashtable.Add(TESTDATA_SELECTED, TESTDATA_SELECTED_DESCRIPTION);
              hashtable.Add(TESTDATA_CURRENT, TESTDATA_CURRENT_DESCRIPTION);
              return hashtable;
          }
          /// <summary>
          /// The three known kinds are built by CreateTestDataTable; any other kind goes to the
          /// base class.
          /// </summary>
          public override ITestData GetTestData(String testDataType)
          {
              ITestData testData = null;
              switch (testDataType)
              {
                  case TESTDATA_CONTENTS:
                      testData = CreateTestDataTable(TESTDATA_CONTENTS, TESTDATA_CONTENTS_DESCRIPTION);
                      break;
                  case TESTDATA_SELECTED:
                      testData = CreateTestDataTable(TESTDATA_SELECTED, TESTDATA_SELECTED_DESCRIPTION);
                      break;
                  case TESTDATA_CURRENT:
                      testData = CreateTestDataTable(TESTDATA_CURRENT, TESTDATA_CURRENT_DESCRIPTION);
                      break;
                  default:
                      testData = base.GetTestData(testDataType);
                      break;
              }
              return testData;
          }
          /// <summary>
          /// Chooses the builder by kind: "selected" reads the selected row, "contents" reads every
          /// realized row, and "current" reads the selected cells. Any other kind returns the empty
          /// table.
          /// </summary>
          private ITestDataTable CreateTestDataTable(String type, String description)
          {
              TestDataTable data = new TestDataTable("Table", description, type);
              DataGrid dataGrid = (DataGrid)theTestObject;
              if (type.Equals(TESTDATA_SELECTED))
              {
                  return GetTestDataSelected(data);
              }
              if (type.Equals(TESTDATA_CONTENTS))
              {
                  return GetTestAllData(data);
              }
              if (type.Equals(TESTDATA_CURRENT))
              {
                  return GetSelectedCells(data);
              }
              return data;
          }
          /// <summary>
          /// Builds a table with one row per realized DataGridRow and one column per grid column,
          /// filling only the selected cells and leaving the rest null. A cell is placed by its
          /// column's DisplayIndex and by its row's position in the realized list, not by item
          /// index. For example, if the realized list holds items 10 to 29 in that order and a
          /// selected cell is in item 12 at display index 2, its value lands at row 2, column 2.
          /// </summary>
          private ITestDataTable GetSelectedCells(TestDataTable data)
          {
              // CurrentCellForDataGrid
              int noColumns = 0;
              int noRows = 0;
              DataGrid grid1= (DataGrid)theTestObject;
              System.Collections.ArrayList columns = new System.Collections.ArrayList();
      
              ObservableCollection<DataGridColumn> dataGridColumns = grid1.Columns;
              SYSTEM.Collections.IEnumerator enumerator = dataGridColumns.GetEnumerator();
              int columnIndex = 0;
              while (enumerator.MoveNext())
              {
                  object column = enumerator.Current;
                  string clmval = ((DataGridColumn)column).Header.ToString();
                  columns.Add(clmval);
                  data.SetColumnHeader(columnIndex, clmval);
                  noColumns++;
                  columnIndex++;
              }
              List<DataGridRow> dataGridrows = WpfUtil.GetVisualChildCollection<DataGridRow>((DataGrid)theTestObject);
              noRows = dataGridrows.Count;              
              object[,] values;
              IList<DataGridCellInfo> dataGridSelectedCells=grid1.SelectedCells;
              if (FtDebug.DEBUG)
              {
                  debug.verbose("SelectedCells: " + dataGridSelectedCells.Count);
              }
              // The matrix has as many rows as there are realized containers.
              values = new object[dataGridrows.Count, noColumns];
              SYSTEM.Collections.IEnumerator selectedCells = dataGridSelectedCells.GetEnumerator();
              int count = 0;              
              while (selectedCells.MoveNext())
              {
                  DataGridCellInfo gridCellInfo = (DataGridCellInfo)selectedCells.Current;
                  FrameworkElement cellContent = gridCellInfo.Column.GetCellContent(gridCellInfo.Item);
                  // A cell virtualized out of view has no content, and its row no place in the output.
                  if (cellContent == null)
                      continue;
                  // The DataGridCell is the parent of the generated content element, and its row
                  // data item locates the row.
                  var dataGridCell = (DataGridCell)cellContent.Parent;
                  

                  var columnDisplayIndex = gridCellInfo.Column.DisplayIndex;               
                  // The bound item's position in Items, read from the cell's non-public
                  // RowDataItem property, gives its row container, placed among the realized rows.
                  var rowIndex = dataGridrows.IndexOf((DataGridRow)grid1.ItemContainerGenerator.ContainerFromIndex(GetRowIndex(dataGridCell)));
                                    
                  object obj = null;
                  try
                  {
                      // Each column type is read differently: a text column from its TextBlock, a
                      // combo box column from the ComboBox text, a hyperlink column from the first
                      // inline's NavigateUri, and a check box column from IsChecked. A template
                      // column is read from a TextBlock found by WpfUtil.GetVisualChild. A failed
                      // cast is logged and leaves the value null.
                      if (gridCellInfo.Column is DataGridTextColumn)
                          obj = ((System.Windows.Controls.TextBlock)cellContent).Text;
                      if (gridCellInfo.Column is DataGridComboBoxColumn)
                          obj = ((System.Windows.Controls.ComboBox)cellContent).Text;
                      if (gridCellInfo.Column is DataGridHyperlinkColumn)
                          obj = ((Hyperlink)((System.Windows.Controls.TextBlock)cellContent).Inlines.FirstInline).NavigateUri.ToString();
                      if (gridCellInfo.Column is DataGridCheckBoxColumn)
                          obj = ((System.Windows.Controls.Primitives.ToggleButton)cellContent).IsChecked;
                      if (gridCellInfo.Column is DataGridTemplateColumn)
                      {
                          System.Windows.Controls.TextBlock content = WpfUtil.GetVisualChild<System.Windows.Controls.TextBlock>(cellContent);
                          if (content != null)
                          {
                              obj = content.Text;
                          }
                      }
                  }
                  catch (SYSTEM.Exception e)
                  {
                       if (FtDebug.DEBUG) debug.warning ("Exception  " + e.Message  + "  occured while parsing datagrid element  "+cellContent +" at row,col: " + rowIndex +" ,"+ columnDisplayIndex);
                  }
                  // Values of types not registered with the converters are stored as their
                  // ToString text.
                  if ((obj!=null) && !(SYS.RegisteredConverters.IsRegisteredClassName(obj.GetType())))
                  {
                      obj = obj.ToString();
                  }
                  values[rowIndex, columnDisplayIndex] = obj;
                 
                  count++;
              }
              object[] val=new object[noColumns];
              // Copies the matrix out row by row through one reused array val; a row with no
              // selected cell comes out all null.
              for (int i = 0; i < noRows; i++)
              {
                  for (int j = 0; j < noColumns; j++)
                  {
                      val[j] = values[i, j];
                  }
                  data.Add(val);
              }
              // The whole table is the comparison region.
              data.AddComparisonRegion(TestDataTableRegion.AllCells());
              data.SetCompareBothByLeftRegions(true);      
              return data;
          }
         

          /// <summary>
          /// Position in Items of the cell's data item; IndexOf gives -1 when the item is not
          /// there.
          /// </summary>
          private int GetRowIndex(DataGridCell dataGridCell)
          {
              var propertyInfo = dataGridCell.GetType().GetProperty("RowDataItem", BindingFlags.NonPublic | BindingFlags.Instance);
              return myTestObject.Items.IndexOf(propertyInfo.GetValue(dataGridCell, null));
          }
          /// <summary>
          /// Builds one table row per realized DataGridRow, in the order GetVisualChildCollection
          /// returns them, and one column per grid column, reading each cell by column type as
          /// GetSelectedCells does. Each cell is read in its own try block, so a failing cell is
          /// logged and left null while the rest of the row is still read. Headers are set after
          /// the rows, and empty header texts are skipped.
          /// </summary>
          private ITestDataTable GetTestAllData(TestDataTable data)
          {
              DataGrid grid1=(DataGrid)theTestObject;
              System.Collections.ArrayList columns = new System.Collections.ArrayList();
              
              int noColumns=0;
              ObservableCollection<DataGridColumn> dataGridColumns = grid1.Columns;
               SYSTEM.Collections.IEnumerator enumerator = dataGridColumns.GetEnumerator();
              int columnIndex = 0;
              
              while (enumerator.MoveNext())
              {
                  object column = enumerator.Current;
                  string clmval = ((DataGridColumn)column).Header.ToString();
                  columns.Add(clmval);
                  noColumns++;
                  columnIndex++;
              }
              object[] values=new object[noColumns];
              List<DataGridRow> dataGridrows = WpfUtil.GetVisualChildCollection<DataGridRow>((DataGrid)theTestObject);
              SYSTEM.Collections.IEnumerator newenumerator = (SYSTEM.Collections.IEnumerator)dataGridrows.GetEnumerator();
              int rowindex = 0;
              while (newenumerator.MoveNext())
              {
                  SYSTEM.Collections.IEnumerator innerenumerator = dataGridColumns.GetEnumerator();
                  int colindex = 0;
                  while (innerenumerator.MoveNext())
                  {
                      

                      object obj = null;
                      DataGridRow row = (DataGridRow)newenumerator.Current;
                      object column = null;

                      column = innerenumerator.Current;
                      try
                      {
                          if (column is DataGridTextColumn)
                          {
                              FrameworkElement cntnt = ((DataGridTextColumn)column).GetCellContent(row);
                              obj = ((System.Windows.Controls.TextBlock)cntnt).Text;
                          }
                          if (column is DataGridComboBoxColumn)
                          {
                              FrameworkElement cntnt = ((DataGridComboBoxColumn)column).GetCellContent(row);
                              obj = ((System.Windows.Controls.ComboBox)cntnt).Text;
                          }
                          if (column is DataGridHyperlinkColumn)
                          {
                              FrameworkElement cntnt = ((DataGridHyperlinkColumn)column).GetCellContent(row);
                              obj = ((Hyperlink)((System.Windows.Controls.TextBlock)cntnt).Inlines.FirstInline).NavigateUri.ToString();
                          }
                          if (column is DataGridCheckBoxColumn)
                          {
                              FrameworkElement cntnt = ((DataGridCheckBoxColumn)column).GetCellContent(row);
                              obj = ((System.Windows.Controls.Primitives.ToggleButton)cntnt).IsChecked;
                          }
                          if (column is DataGridTemplateColumn)
                          {
                              FrameworkElement cntnt = ((DataGridTemplateColumn)column).GetCellContent(row);
                              System.Windows.Controls.TextBlock content = WpfUtil.GetVisualChild<System.Windows.Controls.TextBlock>(cntnt);
                              if (content != null)
                              {
                                  obj = content.Text;
                              }
                          }
                          if ((obj!=null) && !(SYS.RegisteredConverters.IsRegisteredClassName(obj.GetType())))
                          {
                              obj = obj.ToString();
                          }
                      }
                      catch (SYSTEM.SystemException se)
                      {
                          debug.Debug(se.StackTrace);
                      }
                      values[colindex] = obj;
                      colindex++;
                  }
                  data.Add(values);
                  rowindex++;                                     
              }
              for (int i = 0; i < noColumns; i++)
              {
                  string s = columns[i].ToString();
                  if ((s != null) && !s.Equals(String.Empty))
                      data.SetColumnHeader(i, s);
              }
              data.AddComparisonRegion(TestDataTableRegion.AllCells());
              data.SetCompareBothByLeftRegions(true);      
              return data;
          }
          /// <summary>
          /// Builds a single table row from grid1.SelectedItem only, reading every column by type;
          /// other entries in SelectedItems are not read. For text, combo, hyperlink and check box
          /// columns, when GetCellContent finds no element the cast gives null. Reading it then
          /// throws a NullReferenceException, which is a SystemException, so it is logged and
          /// leaves that cell null.
          /// </summary>
          private ITestDataTable GetTestDataSelected(TestDataTable data)
          {
              DataGrid grid1= (DataGrid)theTestObject;  
              System.Collections.ArrayList columns = new System.Collections.ArrayList();
              
              int noColumns=0;
              ObservableCollection<DataGridColumn> dataGridColumns = grid1.Columns;
              SYSTEM.Collections.IEnumerator enumerator = dataGridColumns.GetEnumerator();
              int columnIndex = 0;
              while (enumerator.MoveNext())
              {
                  object column = enumerator.Current;
                  string clmval = ((DataGridColumn)column).Header.ToString();
                  columns.Add(clmval);
                  noColumns++;
                  columnIndex++;
              }
              int noRows=grid1.Items.Count;
              IList selectedItems=grid1.SelectedItems;
              string s;
              object obj;
              object[] values=new object[noColumns];
                
              ObservableCollection<DataGridColumn> columnCollection = grid1.Columns;
              SYSTEM.Collections.IEnumerator columnEnum = columnCollection.GetEnumerator();
              int columnCount=0;
              while (columnEnum.MoveNext())
              {
                  obj=null;
                  object column = null;
                  column = columnEnum.Current;                  
                  try
                  {
                      if (column is DataGridTextColumn)
                      {
                          FrameworkElement cntnt = ((DataGridTextColumn)column).GetCellContent(grid1.SelectedItem);
                          obj = ((System.Windows.Controls.TextBlock)cntnt).Text;
                      }
                      if (column is DataGridComboBoxColumn)
                      {
                          FrameworkElement cntnt = ((DataGridComboBoxColumn)column).GetCellContent(grid1.SelectedItem);
                          obj = ((System.Windows.Controls.ComboBox)cntnt).Text;
                      }
                      if (column is DataGridHyperlinkColumn)
                      {
                          FrameworkElement cntnt = ((DataGridHyperlinkColumn)column).GetCellContent(grid1.SelectedItem);
                          obj = ((Hyperlink)((System.Windows.Controls.TextBlock)cntnt).Inlines.FirstInline).NavigateUri.ToString();
                      }
                      if (column is DataGridCheckBoxColumn)
                      {
                          FrameworkElement cntnt = ((DataGridCheckBoxColumn)column).GetCellContent(grid1.SelectedItem);
                          obj = ((System.Windows.Controls.Primitives.ToggleButton)cntnt).IsChecked;
                      }
                      if (column is DataGridTemplateColumn)
                      {
                          FrameworkElement cntnt = ((DataGridTemplateColumn)column).GetCellContent(grid1.SelectedItem);
                          System.Windows.Controls.TextBlock content = WpfUtil.GetVisualChild<System.Windows.Controls.TextBlock>(cntnt);
                          if (content != null)
                          {
                              obj = content.Text;
                          }
                      }
                      if ((obj!=null) && !(SYS.RegisteredConverters.IsRegisteredClassName(obj.GetType())))
                      {
                          obj = obj.ToString();
                      }
                  }
                  catch (SYSTEM.SystemException se)
                  {
                      debug.Debug(se.StackTrace);
                  }
                  values[columnCount] = obj;
                  columnCount++;
              }
              data.Add(values);
              for (int i=0;i<noColumns;i++)
              {
                  s=columns[i].ToString();
                  if ((s != null) &&  !s.Equals(String.Empty))
                      data.SetColumnHeader(i, s);
               }
              
              Subitem row = new Index(grid1.SelectedIndex);
              if (row != null)
              {
                  Subitem subnew = new Row(row);
                  data.AddComparisonRegion(TestDataTableRegion.AllCells());
              }
              data.SetCompareBothByLeftRegions(true);
              return data;
          }
          /// <summary>
          /// Dispatches the playback lookup by subitem type: cells, column headers, row headers and
          /// locations have their own resolvers, and anything else goes to the base class.
          /// </summary>
          protected override WpfSubitemInfo FindSubitem(Subitem subitem)
        {
              DataGrid grid = (DataGrid)theTestObject;
              if (subitem is Cell)
              {                 
                  return FindSubitemForCell((Cell)subitem);
              }
              else if (subitem is ColumnHeader)
              {         
                  return FindSubitemforColumnHeader((ColumnHeader)subitem);
              }
              else if (subitem is RowHeader)
              {                  
                  return FindSubitemforRowHeader((RowHeader)subitem);
              }
              else if (subitem is SCRIPT.Location)
              {
                  return FindSubitemforLocation((SCRIPT.Location)subitem);
              }
              else return base.FindSubitem(subitem);        
          
        }
          /// <summary>
          /// Plays back the resize list recorded by GetSubitemForResize: header, edge and size. The
          /// drag starts on the header's border and moves it by the recorded size minus the current
          /// extent, so the header ends at the recorded size. Lists of any other kind, or that are
          /// not lists at all, go to the base drag.
          /// </summary>
          public override void Drag(MouseModifiers modifiers, Subitem subitem)
          {
              if (subitem is SCRIPT.List)
              {
                  SCRIPT.List list = (SCRIPT.List)subitem;
                  // A list with other than three parts goes to the base drag. The resize
                  // handling below takes the form header, edge, position.
                  if (list.GetSubitemCount() != 3)
                      base.Drag(modifiers, subitem);
                  else
                  {
                      int size = 0;
               
                      GetObjectReadyForAction();
                      Point start = Point.Empty;
                      Point end = Point.Empty;
                      if (list.GetFirstSubitem() is ColumnHeader)
                      {
                          // A Location other than the right edge is refused; a second part of
                          // another type is not checked here.
                          if (list.GetSubitem(1) is SCRIPT.Location && !((SCRIPT.Location)list.GetSubitem(1)).IsRightEdge())
                          {
                              throw new UnsupportedSubitemException(subitem);
                          }
                          // Without a Position the size stays 0, so the end lands at right minus
                          // width, which drags the border to the header's left side.
                          if (list.GetLastSubitem() is Position)
                          {// number of pixels to drag
                              size = ((Position)list.GetLastSubitem()).GetPosition();
                          }
                          WpfSubitemInfo info = FindSubitem(list.GetFirstSubitem());
                          if (info == null)
                          {
                              throw new SubitemNotFoundException(subitem);
                          }                          
                          Rectangle rec = GetClippedSubitemRect(info);
                          // For a header spanning x 220 to 300 (width 80) with a recorded size of
                          // 120, the drag runs from (300, mid) to (340, mid).
                          start = new Point(rec.Right, rec.Top + rec.Height / 2);
                          end = new Point(rec.Right + (size - rec.Width), rec.Top + rec.Height / 2);

                          // Point.IsEmpty is true only at (0, 0), so this rejects only a start or
                          // end exactly at the origin.
                          if (start.IsEmpty || end.IsEmpty)
                          {
                              throw new UnableToPerformActionException("no point found");
                          }
                          Screen.Get().Drag(modifiers, start, end);
                      }
                      else if (list.GetFirstSubitem() is RowHeader)
                      {
                          // A row resize needs a Location in the second part, and it must be the
                          // bottom edge; anything else is refused.
                          if (list.GetSubitem(1) is SCRIPT.Location)
                          {
                              if (!((SCRIPT.Location)list.GetSubitem(1)).IsBottomEdge())
                              {
                                  throw new UnsupportedSubitemException(subitem);
                              }
                          }
                          else
                          {
                              throw new UnsupportedSubitemException(subitem);
                          }
                          if (list.GetLastSubitem() is Position)
                          {// number of pixels to drag
                              size = ((Position)list.GetLastSubitem()).GetPosition();
                          }
                          WpfSubitemInfo info = FindSubitem(list.GetFirstSubitem());
                          if (info == null)
                          {
                              throw new SubitemNotFoundException(subitem);
                          }                          
                          Rectangle rec = GetClippedSubitemRect(info);
                          // Starts one pixel above the bottom of the row header. A height of 20
                          // with a recorded size of 30 moves the border down 10 pixels.
                          start = new Point(rec.Left + rec.Width / 2, rec.Bottom - 1);
                          end = new Point(rec.Left + rec.Width / 2, (rec.Bottom - 1) + (size - rec.Height));


                          if (start.IsEmpty || end.IsEmpty)
                          {
                              throw new UnableToPerformActionException("no point found");
                          }
                          Screen.Get().Drag(modifiers, start, end);
                      }
                      else
                      {
                          throw new UnsupportedSubitemException(subitem);
                      }                      

                  }
              }
              else
                  base.Drag(modifiers, subitem);
          }
          /// <summary>
          /// Plays back setState for group expanders. It finds the Expanders in the grid's visual
          /// tree and reads each group name as GetSubitemInsideexpander does. It compares that name
          /// with the text of item, which must be a Text. For the first match it changes IsExpanded
          /// only when it differs from the requested state. When nothing matches, nothing changes.
          /// </summary>
          public void SetState(SCRIPT.Action action, SCRIPT.Subitem item)
          {
              List<Expander> expander = WpfUtil.GetVisualChildCollection<Expander>(myTestObject);

              SYSTEM.Collections.IEnumerator newenumerator = (SYSTEM.Collections.IEnumerator)expander.GetEnumerator();
              int expanderindex = 0;
              while (newenumerator.MoveNext())
              {
                  Expander exp = (Expander)newenumerator.Current;
                  ToggleButton expanderButton = WpfUtil.GetVisualChild<ToggleButton>(exp);
                  string header = ((CollectionViewGroup)expanderButton.DataContext).Name.ToString();
                  if ((header).Equals(((Text)item).GetText()) && exp != null)
                  {
                      bool val = exp.IsExpanded;
                      // Expand on a collapsed group, or collapse on an expanded one, flips
                      // IsExpanded. Expand on an expanded group, or collapse on a collapsed one,
                      // leaves it and stops the search.
                      if (!(((action.IsExpand()) && !(val)) || ((!(action.IsExpand())) && (val))))
                      {
                          break;
                      }
                      else
                      {
                          exp.IsExpanded = !(val);
                                      break;
                      }
                  }

                  expanderindex++;
              }

          }
          /// <summary>
          /// Resolves scroll locations to scroll bar info. Any other Location, or a grid where
          /// neither scroll bar was found, gives null. Scroll up or down, their buttons and the
          /// vertical elevator use the vertical bar; every other scroll location uses the
          /// horizontal bar.
          /// </summary>
          private WpfScrollSubitemInfo FindSubitemforLocation(SCRIPT.Location loc)
          {
              SubitemInfo info = new LocationSubitemInfo();
              WpfScrollSubitemInfo subitem = null;
              if (loc.IsScrollLocation())
              {
                  if (!scrollSearchFinished)
                  {
                      FindChildScrollBars();
                  }
                  if (!(vScrollFound) && !(hScrollFound))
                  {
                      return null;
                  }
                  bool isVert = loc.IsScrollDown() || loc.IsScrollDownButton() || loc.IsScrollUp() ||
             loc.IsScrollUpButton() || loc.IsVerticalScrollElevator();
                  if (isVert)
                      subitem = new WpfScrollSubitemInfo(vScrollBar, isVert, loc.GetLocation());
                  else
                      subitem = new WpfScrollSubitemInfo(hScrollBar, isVert, loc.GetLocation());
                  ((SubitemInfo)subitem).SetClientSubitem(false);
              }
              return subitem;

          }
          /// <summary>
          /// Scans the ScrollBars in the grid's visual tree, keeping the latest of each orientation
          /// until one of each has been seen. It then marks the search done, so later lookups reuse
          /// the result.
          /// </summary>
          private void FindChildScrollBars()
          {

              List<ScrollBar> scroll = WpfUtil.GetVisualChildCollection<ScrollBar>(myTestObject);
              for (int i = 0; i < scroll.Count; i++)
              {
                  ScrollBar scrollBar = scroll.ElementAt(i);
                  if (scrollBar.Orientation == System.Windows.Controls.Orientation.Horizontal)
                  {
                      hScrollBar = new NCScrollBar(scrollBar, false);
                      hScrollFound = true;
                  }
                  else if (scrollBar.Orientation == System.Windows.Controls.Orientation.Vertical)
                  {
                      vScrollBar = new NCScrollBar(scrollBar, true);
                      vScrollFound = true;
                  }
                  if (vScrollFound && hScrollFound)
                  {
                      break;
                  }
              }
              scrollSearchFinished = true;
          }
          /// <summary>
          /// Resolves a RowHeader to a realized row and stores that row, its header, and the
          /// header's screen bounds from the automation peer. If no realized row carries the index,
          /// the returned info holds only its defaults.
          /// </summary>
          private RowHeaderSubitemInfo FindSubitemforRowHeader(RowHeader header)
          {
              RowHeaderSubitemInfo info = new RowHeaderSubitemInfo();
              int rowIndex = FindRowIndex(header);
              int currentRow=-1;
              List<DataGridRow> dataGridrows = WpfUtil.GetVisualChildCollection<DataGridRow>((DataGrid)theTestObject);
              for (int i = 0; i < dataGridrows.Count; i++)
              {
                  DataGridRow row = dataGridrows.ElementAt(i);
                  currentRow = row.GetIndex();
                  // The realized row is matched by its item index, the index that is recorded.
                  if (rowIndex == currentRow)
                  {                 
                     info.SetRowIndex(rowIndex);
                      info.SetCurrentRow(row);
                      DataGridRowHeader rowHeader=WpfUtil.GetVisualChild<DataGridRowHeader>(row);
                      DataGridRowHeaderAutomationPeer peer = new DataGridRowHeaderAutomationPeer(rowHeader);
                      info.SetSubitemRect(peer.GetBoundingRectangle());
                      info.SetCurrentRowHeader(rowHeader);
                      break;
                  }
              }
              return info;
          }
          /// <summary>
          /// Resolves ColumnHeader(Text) by header text plus the Text's occurrence index: index n
          /// picks the (n+1)th column with that text in Columns order. For example, headers "A",
          /// "B", "A" with index 1 pick the third column, columnIndex 2. A negative index throws. A
          /// header of another kind, or a column whose header has no container, leaves the
          /// rectangle unset.
          /// </summary>
          private ColumnHeaderSubitemInfo FindSubitemforColumnHeader(ColumnHeader header)
          {
              ColumnHeaderSubitemInfo info = new ColumnHeaderSubitemInfo();      
              int columnIndex = -1;
              if (header.GetHeader() is Text)
              {
                  string columnName = ((Text)(header.GetHeader())).GetText();
                  int index = ((Text)(header.GetHeader())).GetIndex();
                  if (index < 0)
                  {                      
                      throw new InvalidSubitemException("" + header);
                  }                 
                  ObservableCollection<DataGridColumn> dataGridColumns = ((DataGrid)theTestObject).Columns;
                  SYSTEM.Collections.IEnumerator enumerator = dataGridColumns.GetEnumerator();
                  int columnIdx = 0;
                  while (enumerator.MoveNext())
                  {
                      object column = enumerator.Current;
                      string clmval = ((DataGridColumn)column).Header.ToString();
                      columnIndex++;
                      if ((clmval!=null) && (clmval.Equals(columnName)))
                      {
                          if (index == 0)
                          {
                              info.SetCurrentColumn((DataGridColumn)column);
                              info.SetColumnIndex(columnIndex);
                              DataGridColumnHeader columnHeader = GetColumnHeaderFromColumn((DataGridColumn)column);
                              if(columnHeader==null)
                              {
                                  break;
                              }
                              DataGridColumnHeaderAutomationPeer peer = new DataGridColumnHeaderAutomationPeer(columnHeader);
                              info.SetSubitemRect(peer.GetBoundingRectangle());
                              info.SetCurrentColumnHeader(columnHeader);
                              break;
                          }
                          else
                          {
                              index--;
                          }
                      }
                      columnIdx++;
                  }
              }
              return info;
          }
          
          /// <summary>
          /// Finds the generated column header whose Column is this column; returns null when none
          /// is found.
          /// </summary>
          private DataGridColumnHeader GetColumnHeaderFromColumn(DataGridColumn column)
          {
              List<DataGridColumnHeader> columnheaders = WpfUtil.GetVisualChildCollection<DataGridColumnHeader>(theTestObject);
              foreach (DataGridColumnHeader columnheader in columnheaders)
              {
                  if (columnheader.Column == column)
                      return columnheader;
              }
              return null;
          }
          /// <summary>
          /// Resolves a Cell to its row item index and column position, then to the live
          /// DataGridCell, scrolling to create the row and cell containers when needed. Returns
          /// null when either index cannot be resolved.
          /// </summary>
          private CellSubitemInfo FindSubitemForCell(Cell cell)
          {
              CellSubitemInfo info = new CellSubitemInfo();
              int columnIndex = -1;
              int rowIndex = -1;
              FindCellIndex(cell, ref columnIndex, ref rowIndex, info);
              if (columnIndex == -1 || rowIndex == -1)
              {
                  return null;
              }
              info.SetIndices(columnIndex, rowIndex);
              DataGridRow row=GetRow((DataGrid)theTestObject, rowIndex);
              DataGridCell dgCell = FindCell((DataGrid)theTestObject, row, columnIndex);
              info.SetCurrentCell(dgCell);
              return info;
          }
          /// <summary>
          /// A row whose cells presenter is not generated yet is scrolled into view at that column
          /// and searched again. The cell is then taken from the presenter's generator by column
          /// position.
          /// </summary>
          private DataGridCell FindCell(DataGrid grid, DataGridRow row, int column)
          {
              if (row != null)
              {
                  DataGridCellsPresenter presenter = WpfUtil.GetVisualChild<DataGridCellsPresenter>(row);
                  if (presenter == null)
                  {
                      grid.ScrollIntoView(row.Item, grid.Columns[column]);
                      presenter = WpfUtil.GetVisualChild<DataGridCellsPresenter>(row);
                  }                  
                  DataGridCell cell = (DataGridCell)presenter.ItemContainerGenerator.ContainerFromIndex(column);    
                  return cell;
              }
              else
                  return null;
          }
          /// <summary>
          /// ContainerFromIndex returns null for an item without a container. UpdateLayout followed
          /// by ScrollIntoView of that item makes the grid generate it before the second try.
          /// </summary>
          private DataGridRow GetRow(DataGrid grid, int index)
          {
              DataGridRow row = (DataGridRow)grid.ItemContainerGenerator.ContainerFromIndex(index);
              if (row == null)
              {
                  grid.UpdateLayout();
                  grid.ScrollIntoView(grid.Items[index]);
                  row = (DataGridRow)grid.ItemContainerGenerator.ContainerFromIndex(index);
              } 
              return row;
          }
          
          private void FindCellIndex(Cell cell, ref int columnIndex, ref int rowIndex, CellSubitemInfo info)
          {
              columnIndex = -1;
              rowIndex = -1;
              Column column = cell.GetColumn();
              Row row=cell.GetRow();            
              columnIndex = FindColumnIndex(column, info);           
              rowIndex = FindRowIndex(row);
          }
          /// <summary>
          /// Unwraps a row reference to an item index: RowHeader to its header, Row to its subitem
          /// or index, and Index to its value. Any other form, such as Text, gives -1, which makes
          /// FindSubitemForCell return null.
          /// </summary>
          private int FindRowIndex(Subitem subitem)
          {
              if (subitem is RowHeader)
              {
                  return FindRowIndex(((RowHeader)subitem).GetHeader());
              }
              else if (subitem is Row)
              {
                  if (((Row)subitem).IsSubitem())
                      return FindRowIndex(((Row)subitem).GetSubitem());
                  else if (((Row)subitem).IsIndex())
                      return FindRowIndex(((Row)subitem).GetIndex());
              }
              else if (subitem is Index)
              {
                  int index = ((Index)subitem).GetIndex();
                  return index;                  
              }
              return -1;
          }
          /// <summary>
          /// Unwraps a column reference to a position in Columns. An Index is kept when it is below
          /// the column count, so Index(5) on four columns gives -1. A Text is matched by header
          /// text and occurrence index in the same way as in FindSubitemforColumnHeader.
          /// </summary>
          private int FindColumnIndex(Subitem subitem, CellSubitemInfo info)
          {
              int columnIndex=-1;
              if (subitem is Column)
              {
                  
                  if (((Column)subitem).IsSubitem())
                  {
                      return FindColumnIndex(((Column)subitem).GetSubitem(), info);
                  }
                  else if (((Column)subitem).IsIndex())
                  {
                      return FindColumnIndex(((Column)subitem).GetIndex(), info);
                  }
              }
              else if (subitem is Index)
              {
                  int index = ((Index)subitem).GetIndex();
                  int noColumns = myTestObject.Columns.Count;
                  if (index < noColumns)
                  {
                      columnIndex=index;
                  }                  
              }
              else if (subitem is Text)
              {
                  string columnName = ((Text)subitem).GetText();
                  int index = ((Text)subitem).GetIndex();
                  if (index < 0)
                  {                      
                      throw new InvalidSubitemException("" + subitem);
                  }
                  ObservableCollection<DataGridColumn> dataGridColumns = ((DataGrid)theTestObject).Columns;
                  SYSTEM.Collections.IEnumerator enumerator = dataGridColumns.GetEnumerator();
                  int columnIdx = 0;
                  while (enumerator.MoveNext())
                  {
                      object column = enumerator.Current;
                      string clmval = ((DataGridColumn)column).Header.ToString();
                      columnIndex++;
                      if ((clmval!=null) && (clmval.Equals(columnName)))
                      {
                          if (index == 0)
                          {                      
                              break;
                          }
                          else
                          {
                              index--;
                          }
                      }
                      columnIdx++;
                  }
                  // No match: every column was passed over.
                  if (columnIdx == dataGridColumns.Count)
                      columnIndex = -1;
              }
              return columnIndex;
          }
          /// <summary>
          /// Converts a lookup result to a screen rectangle. Scroll infos go to the base class. An
          /// info whose rectangle is set and in view returns that rectangle, and an offscreen
          /// column header is brought and scrolled into view, then measured again. Cells are
          /// measured through their automation peer and scrolled into view when offscreen. Anything
          /// else, including an offscreen row header, goes to the base class.
          /// </summary>
          public override Rectangle GetClippedSubitemRect(WpfSubitemInfo info)
          {   
              Rectangle rectangle = NullRectangle;
              Rect rectHeader = info.GetSubitemRect();
              if (!(rectHeader.IsEmpty))
              {
                  if (info is WpfScrollSubitemInfo)
                      return base.GetClippedSubitemRect(info);
                  if (IsObejectInView(info))
                  {
                      Rect rect = info.GetSubitemRect();
                      return WpfConverter.GetNetRectangle(rect);
                  }
                  else if (info is ColumnHeaderSubitemInfo)
                  {
                      DataGridColumnHeader columnHeader = ((ColumnHeaderSubitemInfo)info).GetCurretColumnHeader();
                      columnHeader.BringIntoView();
                      // DataGrid.ScrollIntoView with a null item scrolls only the column into
                      // view.
                      myTestObject.ScrollIntoView(null, columnHeader.Column);
                      DataGridColumnHeaderAutomationPeer peer = new DataGridColumnHeaderAutomationPeer(columnHeader);
                      Rect rec = peer.GetBoundingRectangle();
                      return WpfConverter.GetNetRectangle(rec);
                  }
              }
              if (info is CellSubitemInfo)
              {
                  DataGridCellAutomationPeer peer =new DataGridCellAutomationPeer(((CellSubitemInfo)info).GetCurrentCell());
                  Rect rec = peer.GetBoundingRectangle();
                  if (peer.IsOffscreen())
                  {                     
                      DataGridCell cell = ((CellSubitemInfo)info).GetCurrentCell();
                      cell.BringIntoView();
                      myTestObject.ScrollIntoView(cell, cell.Column);                    
                      DataGridCellAutomationPeer newpeer = new DataGridCellAutomationPeer(((CellSubitemInfo)info).GetCurrentCell());
                      Rect rect = newpeer.GetBoundingRectangle();
                      return WpfConverter.GetNetRectangle(rect);
                  }
                  else
                      return WpfConverter.GetNetRectangle(rec);
              }
              return base.GetClippedSubitemRect(info);
          }
          /// <summary>
          /// Tells whether a header is on screen using its automation peer's IsOffscreen; every
          /// other info type counts as in view.
          /// </summary>
          private bool IsObejectInView(WpfSubitemInfo info)
          {
              if (info is ColumnHeaderSubitemInfo)
              {
                  var peer = new DataGridColumnHeaderAutomationPeer(((ColumnHeaderSubitemInfo)info).GetCurretColumnHeader());
                  if (peer.IsOffscreen())
                  {               
                      return false;
                  }
                  else
                  {
                      return true;
                  }
              }
              else if (info is RowHeaderSubitemInfo)
              {
                  var peer = new DataGridRowHeaderAutomationPeer(((RowHeaderSubitemInfo)info).GetCurretRowHeader());
                  if (peer.IsOffscreen())
                  {
                      return false;
                  }
                  else
                  {
                      return true;
                  }
              }
              else
                  return true;
          }

          /// <summary>
          /// Common base for the grid's lookup results; it adds nothing to WpfSubitemInfo.
          /// </summary>
          public class DataGridSubitemInfo : WpfSubitemInfo
          {
              public DataGridSubitemInfo()
                  : base()
              {
              }
          }
          /// <summary>
          /// Row header lookup result: item index, row container and row header.
          /// </summary>
          public class RowHeaderSubitemInfo : DataGridSubitemInfo
          {
              private int rowIndex = -1;
              private DataGridRow currentrow;
              private DataGridRowHeader curretRowHeader;
              public RowHeaderSubitemInfo()
                  : base()
              {
              }
              public void SetRowIndex(int rowIndex)
              {
                  this.rowIndex = rowIndex;
              }
              public int GetRowIndex()
              {
                  return rowIndex;
              }
              public void SetCurrentRow(DataGridRow row)
              {
                  currentrow = row;
              }
              public DataGridRow GetCurretRow()
              {
                  return currentrow;
              }
              public void SetCurrentRowHeader(DataGridRowHeader rowheader)
              {
                  curretRowHeader = rowheader;
              }
              public DataGridRowHeader GetCurretRowHeader()
              {
                  return curretRowHeader;
              }
          }

          /// <summary>
          /// Column header lookup result: position in Columns, the column, and its generated
          /// header.
          /// </summary>
          public class ColumnHeaderSubitemInfo : DataGridSubitemInfo
          {
              private int columnIndex = -1;
              private DataGridColumn currentcolumn;
              private DataGridColumnHeader currentHeader;
              public ColumnHeaderSubitemInfo()
                  : base()
              {
              }
              public void SetColumnIndex(int columnIndex)
              {
                  this.columnIndex = columnIndex;
              }
              public int GetColumnIndex()
              {
                  return columnIndex;
              }
              public void SetCurrentColumn(DataGridColumn column)
              {
                  currentcolumn= column;
              }
              public DataGridColumn GetCurretColumn()
              {
                  return currentcolumn;
              }
              public void SetCurrentColumnHeader(DataGridColumnHeader column)
              {
                  currentHeader=column;
              }
              public DataGridColumnHeader GetCurretColumnHeader()
              {
                  return currentHeader;
              }
          }
          /// <summary>
          /// Cell lookup result: position in Columns, row item index, and the live DataGridCell.
          /// </summary>
          public class CellSubitemInfo : DataGridSubitemInfo
          {
              private int columnIndex = -1;
              private int rowIndex = -1;
              private DataGridCell currentCell;            
              public CellSubitemInfo()
                  : base()
              {
              }
              public void SetIndices(int columnIndex, int rowIndex)
              {
                  this.columnIndex = columnIndex;
                  this.rowIndex = rowIndex;
              }
              public void SetColumnIndex(int columnIndex)
              {
                  this.columnIndex = columnIndex;
              }
              public int GetColumnIndex()
              {
                  return columnIndex;
              }
              public void SetCurrentCell(DataGridCell cell)
              {
                  currentCell = cell;
              }
              public DataGridCell GetCurrentCell()
              {
                  return currentCell;
              }
              public void SetRowIndex(int rowIndex)
              {
                  this.rowIndex = rowIndex;
              }
              public int GetRowIndex()
              {
                  return rowIndex;
              }
          }
      }
}
