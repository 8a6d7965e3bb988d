/*
 * Records mouse actions on a Windows Forms DataGridView as script subitems, replays clicks, drags
 * and check box changes against those subitems, and builds verification tables from the grid or
 * from its bound ADO.NET data. During recording, ProcessMouseEvent sends each phase to a pre-down,
 * pre-up or post-up handler. MyOnMouseDown clears the shared fields and records header sizes and
 * display indices in them. MyOnMouseUp compares those values with the grid's current ones to tell
 * a column reorder, a header resize and a plain drag apart. During playback, FindSubitem,
 * FindColumnIndex and FindRowIndex turn subitems back into column and row indices, whose
 * rectangles are then measured, scrolled into view and clipped. GetTestData picks one of six table
 * builders by key.
 */
using System;
using System.Collections;
using System.Data;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using MelleVan.Ft;
using MelleVan.Ft.Domain;
using MelleVan.Ft.Domain.Net;
using MelleVan.Ft.Object.Interfaces;
using MelleVan.Ft.Script;
using MelleVan.Ft.Util;
using MelleVan.Ft.Sys;
using MelleVan.Ft.Value;
using MelleVan.Ft.Vp;
using MelleVan.Ft.Vp.Impl;

using Screen = MelleVan.Ft.Sys.Graphical.Screen;
using Action = MelleVan.Ft.Script.Action;
using ColumnHeader = MelleVan.Ft.Script.ColumnHeader;
using Point = System.Drawing.Point;
using Size = System.Drawing.Size;

namespace MelleVan.Ft.Domain.Net
{
    /// <summary>
    /// Mouse state is kept per instance between the phases of one recorded action: the press fills
    /// the fields below, and the release and the argument builders read them back, so a press must
    /// be handled before the release that depends on it.
    /// </summary>
    [ThreadingModel( ThreadingModel.BOTH )]
    public class DataGridViewProxy : ControlWithSubobjectsProxy, ISubitem
    {
        private const String LEFT = "left";
        private const String RIGHT = "right";
        private const String UP = "up";
        private const String DOWN = "down";

        // Start Tags For .NET VP related changes
        protected const String TESTDATA_VIEW_CONTENTS = "viewcontents";
        /// <summary>
        /// Each key below is paired with a description. GetTestDataTypes offers the pairs, and
        /// GetTestData uses the key to pick a builder. The same key and description are passed to
        /// the TestDataTable constructor, so a built table names the kind of data it holds.
        /// </summary>
        protected const String TESTDATA_VIEW_CONTENTS_DESCRIPTION = "net.whidbey.datagridview.datavp_viewcontents";
        protected const String TESTDATA_SOURCE_CONTENTS = "sourcecontents";
        protected const String TESTDATA_SOURCE_CONTENTS_DESCRIPTION = "net.whidbey.datagridview.datavp_sourcecontents";
        protected const String TESTDATA_SELECTED_ROWS_VIEW = "viewselectedrow";
        protected const String TESTDATA_SELECTED_ROWS_VIEW_DESCRIPTION = "net.whidbey.datagridview.datavp_viewselectedrow";
        protected const String TESTDATA_CURRENT_ROW_VIEW = "viewcurrentrow";
        protected const String TESTDATA_CURRENT_ROW_VIEW_DESCRIPTION = "net.whidbey.datagridview.datavp_viewcurrentrow";
        protected const String TESTDATA_SELECTED_ROWS_SOURCE = "sourceselectedrow";
        protected const String TESTDATA_SELECTED_ROWS_SOURCE_DESCRIPTION = "net.whidbey.datagridview.datavp_sourceselectedrow";
        protected const String TESTDATA_CURRENT_ROW_SOURCE = "sourcecurrentrow";
        protected const String TESTDATA_CURRENT_ROW_SOURCE_DESCRIPTION = "net.whidbey.datagridview.datavp_sourcecurrentrow";
        // End Tags For .NET VP related changes

        FtDebug debug = new FtDebug( "DataGridView" );
        /// <summary>
        /// Holds the same object as theTestObject, cast once in the constructor. Some methods still
        /// cast theTestObject again, but both refer to the one grid.
        /// </summary>
        DataGridView myTestObject;

        /// <summary>
        /// Header size of the displayed, visible column just before the one under the pointer at
        /// the press, or the top-left header size when there is none. A press on the left border of
        /// column N can widen column N-1, so CheckForColumnResize compares the previous column with
        /// this value.
        /// </summary>
        Size mouseDownprevColumnElementSize = Size.Empty;

        /// <summary>
        /// Row counterpart of the previous field: header size of the displayed, visible row before
        /// the pressed row, or the top-left header size. CheckForRowResize reads it back when the
        /// pressed row's own height has not changed.
        /// </summary>
        Size mouseDownprevRowElementSize = Size.Empty;

        /// <summary>
        /// Size of the top-left header cell at the press. CheckForTopLeftHeaderResize compares it
        /// with the size at the release, width first and then height. It is set for presses on
        /// column headers, row headers, the top-left header and cells, which are the only hit types
        /// that MyOnMouseUp goes on to examine.
        /// </summary>
        Size mouseDownprevTopLeftHeaderElementSize = Size.Empty;

        /// <summary>
        /// Header sizes of the column and row under the pointer at the press and at the release.
        /// The top-left header size is used when the hit index is -1. Equal widths or heights for
        /// the same index mean the element that was hit was not itself resized.
        /// </summary>
        Size mouseDownColumnElementSize = Size.Empty;
        Size mouseDownRowElementSize = Size.Empty;
        Size mouseUpColumnElementSize = Size.Empty;
        Size mouseUpRowElementSize = Size.Empty;

        /// <summary>
        /// DataGridViewColumn.DisplayIndex of the pressed column at the press. This count includes
        /// hidden columns. IsColumnReorder compares it with the same column's DisplayIndex at the
        /// release.
        /// </summary>
        int mouseDownColumnDisplayIndex = -1;
        /// <summary>
        /// Position of the pressed column among visible columns only, in display order. It becomes
        /// the reorder source, so the recorded index matches the visible-only counting used by
        /// getDataGridViewColumnForDisplayIndex.
        /// </summary>
        int mouseDownColumnDisplayIndexReal = -1;
        /// <summary>
        /// Both flags are set by MyOnMouseUp. GetActionArgs checks isResizeHeader first and
        /// isOrderChanged second to decide what kind of argument list to build.
        /// </summary>
        bool isOrderChanged = false;
        bool isResizeHeader = false;
        /// <summary>
        /// Set at the press when a check box, link or combo box cell is hit. When it is not NONE, a
        /// plain click is recorded at the post-up phase instead of the pre-down phase, so the check
        /// box state read then is the state after the click.
        /// </summary>
        HitInsideCheckOrLinkOrComboCell hitInCheckOrLinkOrComboCell = HitInsideCheckOrLinkOrComboCell.NONE;

        /// <summary>
        /// Filled by IsColumnReorder and by the Check*Resize methods, then read by
        /// GetActionArgsForReorder and GetSubitemForResize. Both are cleared at each press.
        /// </summary>
        DataGridViewReorderInfo dgVwReorderInfo = null;
        DataGridViewResizeInfo dgVwResizeInfo = null;

        /// <summary>
        /// Hit-test results in client coordinates. mouseDownInfo is set at every press. mouseUpInfo
        /// is set only when MyOnMouseUp runs, which happens for single-click drags and for double
        /// clicks that start on a header.
        /// </summary>
        DataGridView.HitTestInfo mouseDownInfo = null;
        DataGridView.HitTestInfo mouseUpInfo = null;
        /// <summary>
        /// When the press lands on either scroll bar, all three recording handlers return early, so
        /// scrolling produces no recorded action.
        /// </summary>
        bool hitInScrollBar = false;

        public DataGridViewProxy( NetTestDomainImplementation domain, IChannel channel, object theTestObject )
            : base( domain, channel, theTestObject )
        {
            // A theTestObject that is not a DataGridView makes this cast throw
            // InvalidCastException, so the proxy cannot be built for any other control.
            this.myTestObject = ( DataGridView ) theTestObject;
        }

        string GetColHeaderText( DataGridViewColumn col )
        {
            string colHeaderText = col.HeaderText;
            if ( colHeaderText.Trim().Length == 0)
                colHeaderText = col.Name;
            return colHeaderText;
        }

        /// <summary>
        /// Turns dgVwResizeInfo into a List of [element, edge Location, Position(new size)], which
        /// the Drag override replays. The resized column or row index may equal the index that was
        /// hit, or be one less than it, because a press just right of a border belongs to the next
        /// element. Example: column 2 is widened by pressing at the left border of column 3. The
        /// press hits column 3, and 3 - 1 == 2 selects mouseDownInfo. When no case matches, null is
        /// returned and GetActionArgs falls back to the base arguments.
        /// </summary>
        Subitem GetSubitemForResize( DataGridViewResizeInfo dgVwResizeInfo )
        {
            Subitem resizeSubitem =null;
            Subitem endpoint = null;

            DataGridView.HitTestInfo hitTestInfoOfResizeComponent;
            switch ( dgVwResizeInfo.resizeComponent )
            {
                case DataGridViewResizeInfo.ResizeComponent.ColumnHeader:
                    {
                        // Exact matches are tried before the off-by-one matches, and the press
                        // before the release. Keep this order, because more than one test can be
                        // true when the press and the release fall in adjacent columns.
                        if ( mouseDownInfo.ColumnIndex == dgVwResizeInfo.resizeComponentIndex )
                            hitTestInfoOfResizeComponent = mouseDownInfo;
                        else if ( mouseUpInfo.ColumnIndex == dgVwResizeInfo.resizeComponentIndex )
                            hitTestInfoOfResizeComponent = mouseUpInfo;
                        else if ( ( mouseDownInfo.ColumnIndex - 1 ) == dgVwResizeInfo.resizeComponentIndex )
                            hitTestInfoOfResizeComponent = mouseDownInfo;
                        else if ( ( mouseUpInfo.ColumnIndex - 1 ) == dgVwResizeInfo.resizeComponentIndex )
                            hitTestInfoOfResizeComponent = mouseUpInfo;
                        else
                            throw new MelleVanException( " Unhandled exception.Calculated Resize column index doesn't match with mouse up and mouse down DataGridView.HitTestInfo." );
                        
                        // A header hit is wrapped in ColumnHeader so that Drag takes its
                        // ColumnHeader branch, which accepts only the right edge. A hit on a cell
                        // is recorded as the bare Cell that was hit, and Drag's Cell branch
                        // accepts either edge.
                        if ( hitTestInfoOfResizeComponent.Type == DataGridViewHitTestType.ColumnHeader )
                        {
                            endpoint = GetSubitemForColumn( dgVwResizeInfo.resizeComponentIndex );
                            // Position holds the final width in pixels, not the change. At replay,
                            // Drag subtracts the element's current width to find how far to move
                            // the pointer.
                            resizeSubitem = new List( new ColumnHeader( endpoint ), Location.GetRightEdge(), new Position( dgVwResizeInfo.resizeValue ) );
                        }
                        else if ( hitTestInfoOfResizeComponent.Type == DataGridViewHitTestType.Cell )
                        {
                            endpoint = GetSubitemForCell( hitTestInfoOfResizeComponent.ColumnIndex, hitTestInfoOfResizeComponent.RowIndex );
                            resizeSubitem = new List( endpoint, Location.GetRightEdge(), new Position( dgVwResizeInfo.resizeValue ) );
                        }
                    }
                    break;

                case DataGridViewResizeInfo.ResizeComponent.RowHeader:
                    {
                        if ( mouseDownInfo.RowIndex == dgVwResizeInfo.resizeComponentIndex )
                            hitTestInfoOfResizeComponent = mouseDownInfo;
                        else if ( mouseUpInfo.RowIndex == dgVwResizeInfo.resizeComponentIndex )
                            hitTestInfoOfResizeComponent = mouseUpInfo;
                        else if ( ( mouseDownInfo.RowIndex - 1 ) == dgVwResizeInfo.resizeComponentIndex )
                            hitTestInfoOfResizeComponent = mouseDownInfo;
                        else if ( ( mouseUpInfo.RowIndex - 1 ) == dgVwResizeInfo.resizeComponentIndex )
                            hitTestInfoOfResizeComponent = mouseUpInfo;
                        else
                            throw new MelleVanException( " Unhandled exception.Calculated Resize row index doesn't match with mouse up and mouse down DataGridView.HitTestInfo." );

                        if ( hitTestInfoOfResizeComponent.Type == DataGridViewHitTestType.RowHeader )
                        {
                            endpoint = GetSubitemForRow( dgVwResizeInfo.resizeComponentIndex );
                            // RowHeader is paired with the bottom edge only. Drag's RowHeader
                            // branch throws UnsupportedSubitemException for any other Location.
                            resizeSubitem = new List( new RowHeader( endpoint ), Location.GetBottomEdge(), new Position( dgVwResizeInfo.resizeValue ) );
                        }
                        else if ( hitTestInfoOfResizeComponent.Type == DataGridViewHitTestType.Cell )
                        {
                            endpoint = GetSubitemForCell( hitTestInfoOfResizeComponent.ColumnIndex, hitTestInfoOfResizeComponent.RowIndex );
                            // For a row resize recorded from a cell, the bottom edge is used, which
                            // the Drag override replays as a vertical drag on a cell.
                            resizeSubitem = new List( endpoint, Location.GetBottomEdge(), new Position( dgVwResizeInfo.resizeValue ) );
                        }
                    }
                    break;

                case DataGridViewResizeInfo.ResizeComponent.TopLeftHeader:
                    {
                        // The top-left header has no inner subitem. The direction stored in the
                        // resize info decides whether the right edge (row header width) or the
                        // bottom edge (column header height) is recorded.
                        endpoint = GetSubItemForTopLeftHeader();
                        if ( endpoint != null )
                        {
                            if ( dgVwResizeInfo.resizeDirection == DataGridViewResizeInfo.ResizeDirection.RightEdge )
                            {
                                resizeSubitem = new List( endpoint, Location.GetRightEdge(), new Position( dgVwResizeInfo.resizeValue ) );
                            }
                            else if ( dgVwResizeInfo.resizeDirection == DataGridViewResizeInfo.ResizeDirection.BottomEdge )
                            {
                                resizeSubitem = new List( endpoint, Location.GetBottomEdge(), new Position( dgVwResizeInfo.resizeValue ) );
                            }
                        }
                    }
                    break;
            }
            return resizeSubitem;
        }

        /// <summary>
        /// Resolves a row subitem to an index into Rows, or returns -1 when nothing matches.
        /// RowHeader and Row wrappers are unwrapped by recursion. An Index is range-checked against
        /// Rows.Count. A Row built from key/value pairs is matched against cell values. Any other
        /// subitem type, such as Text, gives -1.
        /// </summary>
        int FindRowIndex(Subitem subitem)
        {
            int rowIndex = -1;
            if(subitem is RowHeader)
            {
                return FindRowIndex( ((Header)((MelleVan.Ft.Script.RowHeader)subitem)).GetHeader());
            }
            if(subitem is Row)
            {
                if(((MelleVan.Ft.Script.Row)subitem).IsSubitem())
                    return FindRowIndex(((MelleVan.Ft.Script.Row)subitem).GetSubitem());
                if(((MelleVan.Ft.Script.Row)subitem).IsIndex())
                    return FindRowIndex(((MelleVan.Ft.Script.Row)subitem).GetIndex());
                if( ((MelleVan.Ft.Script.Row)subitem).IsKeyValuePairs() )
                {
                    // The pairs alternate header text and value, for example ["Customer ID",
                    // "ALFKI", "City", "Berlin"], which gives numKeys = 2. An odd length throws
                    // SubitemNotFoundException. Both names and values are cast to string.
                    object[] keyValuePairs = ((MelleVan.Ft.Script.Row)subitem).GetKeyValuePairs();
                    int numKeys = keyValuePairs.Length / 2;
                    if( numKeys * 2 != keyValuePairs.Length)
                        throw new SubitemNotFoundException(subitem);

                    string[] pairNames = new string[numKeys];
                    string[] pairValues = new string[numKeys];
                    int i;
                    for(i=0;i<numKeys;i++)
                    {
                        pairNames[i] = (string)keyValuePairs[2*i];
                        pairValues[i] = (string)keyValuePairs[(2*i)+1];
                    }
                    int[] pairColIndex = new int[numKeys];

                    int foundCount = 0;

                    // Each key name is matched to a visible column whose HeaderText equals it
                    // exactly, which is the same text GetSubitemForRow records. If several visible
                    // columns share that header, the last one in Columns order is the one kept in
                    // pairColIndex.
                    for(i=0;i<myTestObject.Columns.Count;i++)
                    {
                        if(myTestObject.Columns[i].Visible)
                        {
                            for(int j=0;j<numKeys;j++)
                            {
                                if( pairNames[j].Equals(myTestObject.Columns[i].HeaderText))
                                {
                                    pairColIndex[j] = i;
                                    foundCount++;
                                }
                            }
                        }
                    }
                    if(foundCount < numKeys)
                        throw new SubitemNotFoundException(subitem);


                    string cellValue;
                    // Rows are searched in Rows order, and the first row whose raw cell Values,
                    // after ToString, equal every key value wins. The comparison is ordinal and
                    // case-sensitive. It uses Value, not the formatted text shown in the grid.
                    for(i=0;i<myTestObject.Rows.Count;i++)
                    {
                        int keysMatching=0;
                        for(int j=0;j<numKeys;j++)
                        {
                            cellValue = myTestObject.Rows[i].Cells[pairColIndex[j]].Value.ToString();
                            if(!cellValue.Equals(pairValues[j]))
                            {
                                // Stops checking this row at the first key that differs, leaving
                                // keysMatching below numKeys so the row is rejected.
                                break;
                            }
                            else
                            {
                                keysMatching++;
                            }
                        }
                        if(keysMatching == numKeys)
                        {
                            rowIndex = i;
                            break;
                        }
                    }
                    return rowIndex;
                }
            }
            
            if( subitem is Index)
            {
                // The index is returned as it is when it is below Rows.Count, and -1 otherwise.
                int index = ((Index)subitem).GetIndex();
                DataGridView myControl = (DataGridView)theTestObject;
                if( myControl.Rows.Count > index )
                    return index;
                else
                    return -1;
            }
        return -1;
        }
        
        /// <summary>
        /// Resolves a column subitem to an index into the Columns collection. An Index here is
        /// taken as a collection index, which includes hidden columns. FindSubitemForColumnHeader
        /// reads an Index differently, as a position among visible columns. A Text is resolved by
        /// header text and occurrence. An Index that is too large throws InvalidSubitemException.
        /// </summary>
        int FindColumnIndex( Subitem subitem )
        {
            int columnIndex = -1;
            if ( subitem is ColumnHeader )
            {
                // A ColumnHeader or Column is unwrapped to its inner subitem, and the method calls
                // itself on that subitem.
                return  FindColumnIndex( ( ( Header ) ( ColumnHeader ) subitem ).GetHeader() );
            }

            if( subitem is Column)
            {
               if( ((Column)subitem).IsSubitem())
                    return FindColumnIndex(((Column)subitem).GetSubitem());
                if(((Column)subitem).IsIndex()) 
                    return FindColumnIndex(((Column)subitem).GetIndex());
            }
               
            if( subitem is Index)
            {
                int currIndex = ((Index)subitem).GetIndex();

                if ( myTestObject.Columns.Count > currIndex )
                    columnIndex = currIndex;
                else
                    throw new InvalidSubitemException( string.Format( "Visible Column count is less than Column Index passed" ) );
            }
            else if ( subitem is Text )
            {
                // Text resolves to the headerIndex-th visible column with that exact header text,
                // in display order. If no such column exists, the column is not found (-1).
                string headerText = ( ( Text ) subitem ).GetText();
                int headerIndex = ( ( Text ) subitem ).GetIndex();
                // A negative occurrence index is rejected, because getDataGridViewColumnForHeader
                // could never match it.
                if(headerIndex < 0 )
                    throw new InvalidSubitemException(subitem.ToString());

                DataGridView myControl = ( DataGridView ) theTestObject;
                DataGridViewColumn dgCol = getDataGridViewColumnForHeader( headerText, headerIndex );
                if ( dgCol != null )
                    columnIndex = dgCol.Index;
                else
                    columnIndex = -1;
            }
            return columnIndex;
        }

        /// <summary>
        /// Method to return the Data Grid View Column for a given header text and header index within Data Grid View Columns collection.
        /// </summary>
        /// <param name="headerText"></param>
        /// <param name="headerIndex"></param>
        /// <returns></returns>
        DataGridViewColumn getDataGridViewColumnForHeader( string headerText, int headerIndex )
        {
            DataGridViewColumn retCol = null;
            int headerCount = 0;
            // Walks the visible columns in display order and counts only those whose HeaderText
            // matches exactly. Example: visible headers [Name, Qty, Name] with headerIndex 1
            // return the second "Name" column. This is the counting that GetSubitemForColumn uses
            // when it records a Text, so the two round-trip. When there are too few matches, null
            // is returned.
            DataGridViewColumn dgCol = myTestObject.Columns.GetFirstColumn(DataGridViewElementStates.Visible);
            while ( dgCol != null )
            {
                if ( dgCol.HeaderText.Equals( headerText ) )
                {
                    if ( headerCount == headerIndex )
                    {
                        retCol = dgCol;
                        break;
                    }
                    headerCount++;
                }
                dgCol = myTestObject.Columns.GetNextColumn(dgCol, DataGridViewElementStates.Visible, DataGridViewElementStates.None);
            }
            return retCol;
        }

        /// <summary>
        /// The GetSubitem method returns the subobject Control associated with the specified Subitem. 
        /// Overrides the default behaviour as GetControlFromPoint is called in the WinChannel based on the default implementation.
        /// </summary>
        /// <param name="subitem">The Subitem associated with the subobject Control to be returned.</param>
        /// <returns>The subobject of class System.Windows.Forms.Control associated with the specified Subitem.</returns>
        public override object GetSubitem(Subitem subitem)
        {
            if(FtDebug.DEBUG)   debug.verbose("GetSubitem called for " + subitem);
            DataGridView master = (DataGridView)theTestObject;
            // A Cell is resolved to the DataGridViewCell object itself. An unresolved row or
            // column (-1) makes the Rows or Cells indexer throw ArgumentOutOfRangeException. All
            // other subitems go to the base implementation.
            if(subitem is MelleVan.Ft.Script.Cell)                                   //if it is the cell subitem
            {
                Cell cell = (Cell) subitem;
                Row row = cell.GetRow();
                MelleVan.Ft.Script.Column column = cell.GetColumn();
                int colIndex = FindColumnIndex(column);
                int rowIndex = FindRowIndex(row);
                if(FtDebug.DEBUG)   debug.verbose("Cell is at " + rowIndex + "," +colIndex);
                DataGridViewRow dgRow = master.Rows[rowIndex];
                DataGridViewCell dgCell = dgRow.Cells[colIndex];

                if(FtDebug.DEBUG)   debug.debug("Returning cell");
                return dgCell;
            }
            return base.GetSubitem(subitem);
        }
        
        Subitem GetSubitemAtPoint( Point point )
        {
            //returnSubitem can be a ColumnHeader, RowHeader, Cell or TopLeftHeader.
            Subitem returnSubitem = null;
            // HitTest takes client coordinates, so the screen point is converted first. The hit
            // type decides the kind of subitem: Cell, ColumnHeader, RowHeader or a TopLeftHeader
            // with no inner subitem. Scroll bar and empty-area hits leave null, and callers then
            // fall back to the base argument logic.
            Point clientpoint = myTestObject.PointToClient( point );
            DataGridView.HitTestInfo tstInfo = myTestObject.HitTest( clientpoint.X, clientpoint.Y );
            if(FtDebug.DEBUG)   debug.Debug("hittestinfo type: " + tstInfo.Type);
            Subitem returnedSubitem;
            switch ( tstInfo.Type )
            {
                case DataGridViewHitTestType.None:
                    break;
                case DataGridViewHitTestType.Cell:
                    returnSubitem = GetSubitemForCell( tstInfo.ColumnIndex, tstInfo.RowIndex );
                    break;
                case DataGridViewHitTestType.ColumnHeader:
                    returnedSubitem = GetSubitemForColumn( tstInfo.ColumnIndex );
                    if ( returnedSubitem != null )
                        returnSubitem = new ColumnHeader( returnedSubitem );
                    break;
                case DataGridViewHitTestType.RowHeader:
                    returnedSubitem = GetSubitemForRow( tstInfo.RowIndex );
                    if ( returnedSubitem != null )
                        returnSubitem = new RowHeader( returnedSubitem );
                    break;
                case DataGridViewHitTestType.TopLeftHeader:
                    returnSubitem = new TopLeftHeader(null);

                    break;
                case DataGridViewHitTestType.HorizontalScrollBar:
                    break;
                case DataGridViewHitTestType.VerticalScrollBar:
                    break;
            }
            return returnSubitem;
        }

        /// <summary>
        /// The FindSubitem method verifies and returns an object, within the context defined by the ProxySubobject, 
        /// that matches the specified Subitem.
        /// </summary>
        /// <param name="subitem">The Subitem, with which the subobject is associated.</param>
        /// <returns>
        /// Returns an object that contain information about how to verify the subitem exists, and 
        /// (for most native subitems) how to perform actions on the subitem or obtain verification data from it.
        /// </returns>
        /// <exception cref="InvalidSubitemException">If the specified Subitem is invalid.</exception>
        /// <exception cref="SubitemNotFoundException">If the specified Subitem cannot be found in the context defined by the ProxySubobject.</exception>
        protected override SubitemInfo FindSubitem( Subitem subitem )
        {
            DataGridSubitemInfo returnedSubitemInfo = null;
            if ( subitem is MelleVan.Ft.Script.Cell )
            {
                // FindSubitemForCell returns null when the row or column cannot be resolved. Drag
                // checks for that null and throws SubitemNotFoundException.
                returnedSubitemInfo = FindSubitemForCell((Cell) subitem);
            }
            else if ( subitem is MelleVan.Ft.Script.ColumnHeader )
            {
                returnedSubitemInfo = FindSubitemForColumnHeader( ( ColumnHeader ) subitem );
            }
            else if ( subitem is MelleVan.Ft.Script.RowHeader )
            {
                returnedSubitemInfo = FindSubitemForRowHeader( ( RowHeader ) subitem );
            }
            else if ( subitem is MelleVan.Ft.Script.TopLeftHeader )
            {
                returnedSubitemInfo = FindSubitemForTopLeftHeader();
            }
            else
            {
                return base.FindSubitem( subitem );
            }

            if ( FtDebug.DEBUG )
            {
                debug.Debug(string.Format( "FindSubitem called for subitem = {0},return value = {1}", subitem, returnedSubitemInfo.GetSubitemRect() ));
            }
            return returnedSubitemInfo;
        }

        /// <summary>
        /// Method to find the subitemInfo for the TopLeftHeader.
        /// If the autoSizeColHeaderMode,autoSizeRowHeaderMode of the DataGridView Control is set to true or
        /// C1Normal Style of HeaderCell is normal, GetSubItemRect will return empty rectangle as they will give
        /// bounds of the given ColumnHeader column or RowHeader row.
        /// Hence calculate the Top left header Rectangle I.e. Rectangle of TopLeftHeaderCell.
        /// </summary>
        /// <returns></returns>
        TopLeftHeaderSubitemInfo FindSubitemForTopLeftHeader()
        {
            DataGridView dgv = (DataGridView)this.theTestObject;
            TopLeftHeaderSubitemInfo topLeftHeaderSubItemInfo =  new TopLeftHeaderSubitemInfo();
            topLeftHeaderSubItemInfo.SetNetControl(dgv);
            // Column -1 and row -1 address the top-left header cell. The true argument clips the
            // rectangle to the part shown on screen, so it is empty while that cell is not
            // displayed.
            topLeftHeaderSubItemInfo.SetSubitemRect( dgv.GetCellDisplayRectangle(-1,-1,true) );
            return topLeftHeaderSubItemInfo;
        }

        /// <summary>
        /// Method to find the subitemInfo for the RowHeader.
        /// If the autoSizeRowHeaderMode of the DataGridView Control is set to true or C1Normal Style of HeaderCell is
        /// normal, GetSubItemRect will return empty rectangle as they will give bounds of the given ColumnHeader column or
        /// RowHeader row. Hence calculate the Rowheader cell by DataGridView.GetCellDisplayRectangle(-1, rowIndex, true) method.
        /// </summary>
        /// <param name="header"></param>
        /// <returns></returns>
        RowHeaderSubitemInfo FindSubitemForRowHeader( RowHeader header )
        {
            RowHeaderSubitemInfo rowHeaderSubItemInfo = new RowHeaderSubitemInfo();
            int rowIndex = FindRowIndex(header);
            // Column -1 selects the row header cell of the resolved row. The rectangle is
            // client-relative and clipped to what is displayed.
            Rectangle rect = myTestObject.GetCellDisplayRectangle( -1, rowIndex, true );
            rowHeaderSubItemInfo.SetRowIndex(rowIndex);
            rowHeaderSubItemInfo.SetNetControl(myTestObject);

            rowHeaderSubItemInfo.SetSubitemRect(rect);
            return rowHeaderSubItemInfo;
        }

        /// <summary>
        /// Returns indices into the grid's Columns collection for grid columns whose
        /// DataPropertyName names a Unique column of the bound DataTable. The order follows the
        /// DataTable's column order, and hidden grid columns are included. The list is empty when
        /// GetCurrentDataTable finds no table.
        /// </summary>
        ArrayList GetKeyColumns()
        {
            ArrayList arrList = new ArrayList();
            DataTable dt = GetCurrentDataTable();
            if ( dt != null )
            {
                for ( int i = 0; i < dt.Columns.Count; i++ )
                {
                    if ( dt.Columns[i].Unique )
                    {
                        for ( int j = 0; j < myTestObject.Columns.Count; j++ )
                        {
                            if ( myTestObject.Columns[j].DataPropertyName.Equals( dt.Columns[i].ColumnName ) )
                                arrList.Add( j );
                        }
                    }
                }
            }
            return arrList;
        }

        Subitem GetSubItemForTopLeftHeader()
        {
            return new TopLeftHeader(null);
        }

        /// <summary>
        /// Method to return the column Subitem that identifies the column with the columnIndex.
        /// </summary>
        /// <param name="columnIndex">Index of the column to be identified.</param>
        /// <returns>Column subitem that identifies the column for the given index.</returns>
        Subitem GetSubitemForColumn( int columnIndex )
        {
            // Builds the column part of a recorded subitem. When the header text is empty, the
            // column is recorded as Index(collection index), which FindColumnIndex reads back the
            // same way. Otherwise it is recorded as Text(header), or as Text(header, n) when n
            // visible columns earlier in display order share that header. Example: the third of
            // [Name, Qty, Name] becomes Text("Name", 1). An index at or beyond Columns.Count
            // throws InvalidSubitemException.
            Subitem retSubItem = null;
            string colHeaderText = string.Empty;
            int displayIndex = 0;

            if ( columnIndex < myTestObject.Columns.Count )
            {
                DataGridViewColumn dgCol = myTestObject.Columns[columnIndex];
                displayIndex = dgCol.DisplayIndex;
                colHeaderText = dgCol.HeaderText;
            }
            else
                throw new InvalidSubitemException( string.Format( "Column count is less than Column Index passed" ) );
            
            if ( colHeaderText.Equals( string.Empty ) )
                return new Index( columnIndex );
            else
            {
                int headerIndex = 0;
                DataGridViewColumn dgvCol = myTestObject.Columns.GetFirstColumn(DataGridViewElementStates.Visible);
                // Counts same-header columns until it reaches the target column in the visible
                // display walk. The target itself is not counted, so the first such column gets 0
                // and is recorded without an index.
                while ( dgvCol.Index != columnIndex )
                {
                    if ( dgvCol.HeaderText.Equals( colHeaderText ) )
                    {
                        headerIndex++;
                    }
                    dgvCol = myTestObject.Columns.GetNextColumn(dgvCol, DataGridViewElementStates.Visible, DataGridViewElementStates.None);
                }

                if ( headerIndex == 0 )
                    return new Text( colHeaderText );
                else
                    return new Text( colHeaderText, headerIndex );
            }
        }

        /// <summary>
        /// Converts a collection index to a position among visible columns in display order.
        /// Example: a column with DisplayIndex 3, with one hidden column displayed before it, gives
        /// 2. The reorder source and target are both recorded in this visible-only form.
        /// </summary>
        int getRealDisplayIndexForColumnIndex( int colIndex )
        {
            int colRealDisplayIndex = 0;
            DataGridViewColumn dgvCol = myTestObject.Columns.GetFirstColumn(DataGridViewElementStates.Visible);
            while ( dgvCol.Index != colIndex )
            {
                dgvCol = myTestObject.Columns.GetNextColumn(dgvCol, DataGridViewElementStates.Visible, DataGridViewElementStates.None);
                colRealDisplayIndex++;
            }
            return colRealDisplayIndex;
        }

        DataGridViewColumn getColumnForRealDisplayIndex( int realDisplayIndex )
        {
            int currRealDisplayIndex = 0;
            DataGridViewColumn dgvCol = myTestObject.Columns.GetFirstColumn(DataGridViewElementStates.Visible);
            while ( realDisplayIndex != currRealDisplayIndex )
            {
                dgvCol = myTestObject.Columns.GetNextColumn(dgvCol, DataGridViewElementStates.Visible, DataGridViewElementStates.None);
                currRealDisplayIndex++;
            }
            return dgvCol;
        }

        /// <summary>
        /// Method to return the Data Grid View Column for a Given Display Index. Unlike DataGridViewColumn.DisplayIndex, this method considers only the visible columns.
        /// </summary>
        /// <param name="displayIndex"></param>
        /// <returns></returns>
        DataGridViewColumn getDataGridViewColumnForDisplayIndex( int displayIndex )
        {
            // Returns the column at the given position among visible columns. The result is null
            // when the position is negative or not less than the number of visible columns,
            // because the walk runs out of columns without a match.
            DataGridViewColumn retCol = null;
            int currDisplayIndex = 0;
            DataGridViewColumn dgCol = myTestObject.Columns.GetFirstColumn(DataGridViewElementStates.Visible);
            while ( dgCol != null )
            {
                if ( currDisplayIndex == displayIndex )
                {
                    retCol = dgCol;
                    break;
                }
                currDisplayIndex++;
                dgCol = myTestObject.Columns.GetNextColumn(dgCol, DataGridViewElementStates.Visible, DataGridViewElementStates.None);
            }
            return retCol;
        }

        ColumnHeaderSubitemInfo FindSubitemForColumnHeader(ColumnHeader header)
        {
            //Wrap header.GetSubitem() in the resultant subitemInfo
            ColumnHeaderSubitemInfo colHeaderSubItemInfo = new ColumnHeaderSubitemInfo();

            DataGridViewColumn dgvCol = null;
            // Unlike FindColumnIndex, an Index inside a ColumnHeader is a position among visible
            // columns in display order. Example: with the first column hidden, Index(0) selects
            // the second column.
            Subitem subi = header.GetHeader();

            if ( subi is Text )
            {
                Text textItem = (Text)subi;
                string headerText = textItem.GetText();
                int headerIndex = textItem.GetIndex();
                if (headerIndex < 0 )
                    throw new InvalidSubitemException(subi.ToString());

                dgvCol = getDataGridViewColumnForHeader(headerText, headerIndex);
            }
            else if ( subi is Index )
            {
                Index index = (Index)subi;
                int currIndex = index.GetIndex();


                // The visible-column count is checked first, so an Index past the end throws
                // InvalidSubitemException instead of returning an info object with no column.
                if ( myTestObject.Columns.GetColumnCount(DataGridViewElementStates.Visible) > currIndex )
                {
                    dgvCol = getDataGridViewColumnForDisplayIndex(currIndex);
                }
                else
                    throw new InvalidSubitemException( "Visible Column count is less than Column Index passed" );
            }

            // When no column is found, for example an inner subitem that is neither Text nor
            // Index, the info is returned with no control, no index and an empty rectangle.
            if ( dgvCol != null )
            {
                colHeaderSubItemInfo.SetNetControl(myTestObject);
                colHeaderSubItemInfo.SetColumnIndex(dgvCol.Index);
                colHeaderSubItemInfo.SetSubitemRect(myTestObject.GetCellDisplayRectangle(dgvCol.Index, -1, true));
            }
            return colHeaderSubItemInfo;
        }

        /// <summary>
        /// Returns the cached rectangle when it is not empty. Otherwise it recomputes the rectangle
        /// from the indices stored in the info and caches it with SetSubitemRect. The rectangle is
        /// client-relative and clipped to the displayed part, so an element that is scrolled off
        /// screen stays empty. ScrollIntoView clears the cache after scrolling so the new position
        /// is measured.
        /// </summary>
        Rectangle GetDataGridSubitemRect( DataGridSubitemInfo info )
        {
            Rectangle rect = info.GetSubitemRect();
            if ( !rect.IsEmpty )
                return rect;
            else
            {
                /// This can be true if we are using VP to record on non autosize row height mode.
                DataGridView dgv = null;
                if ( info is RowHeaderSubitemInfo )
                {
                    RowHeaderSubitemInfo rowHdrInfo = ( RowHeaderSubitemInfo ) info;
                    dgv = ( DataGridView ) rowHdrInfo.GetNetControl();
                    rect = dgv.GetCellDisplayRectangle( -1, rowHdrInfo.GetRowIndex(), true );
                }
                else if ( info is ColumnHeaderSubitemInfo )
                {
                    ColumnHeaderSubitemInfo colHdrInfo = ( ColumnHeaderSubitemInfo ) info;
                    dgv = ( DataGridView ) colHdrInfo.GetNetControl();
                    int colIndex = colHdrInfo.GetColumnIndex();
                    rect = dgv.GetCellDisplayRectangle( colHdrInfo.GetColumnIndex(), -1, true );
                }
                else if ( info is TopLeftHeaderSubitemInfo )
                {
                    TopLeftHeaderSubitemInfo topLeftInfo = ( TopLeftHeaderSubitemInfo ) info;
                    dgv = ( DataGridView ) topLeftInfo.GetNetControl();
                    rect = dgv.GetCellDisplayRectangle( -1, -1, true );
                }
                else if ( info is CellSubitemInfo )
                {
                    CellSubitemInfo cellinfo = ( CellSubitemInfo ) info;
                    dgv = ( DataGridView ) cellinfo.GetNetControl();
                    rect = dgv.GetCellDisplayRectangle( cellinfo.GetColumnIndex(), cellinfo.GetRowIndex(), true );
                }
                info.SetSubitemRect( rect );
                return rect;
            }
        }

        Rectangle GetCellItemRect( DataGridViewCell cell )
        {
            // For check box and link cells, the rectangle is narrowed to ContentBounds, which is
            // relative to the cell. Example: a cell at (100,40,80,20) with content bounds
            // (32,4,13,13) gives (132,44,13,13). All other cell types keep the whole displayed
            // cell. MyOnMouseDown uses the result to tell a content hit from a cell hit, and
            // SetState uses it to find the point to click.
            Rectangle rect = myTestObject.GetCellDisplayRectangle( cell.ColumnIndex, cell.RowIndex, true );

            if ( cell is DataGridViewCheckBoxCell )
            {
                rect.X = rect.X + cell.ContentBounds.X;
                rect.Y = rect.Y + cell.ContentBounds.Y;
                rect.Width = cell.ContentBounds.Width;
                rect.Height = cell.ContentBounds.Height;
            }
            else if(cell is DataGridViewLinkCell)
            {
                rect.X = rect.X + cell.ContentBounds.X;
                rect.Y = rect.Y + cell.ContentBounds.Y;
                rect.Width = cell.ContentBounds.Width;
                rect.Height = cell.ContentBounds.Height;
            }

            return rect;
        }

        RowSubitemInfo FindSubitemForRow( Row row )
        {
            int foundIndex = FindRowIndex(row);
            if( foundIndex < 0)
                return null;

            RowSubitemInfo rowSubItemInfo = new RowSubitemInfo();
            rowSubItemInfo.SetRowIndex(foundIndex);
            rowSubItemInfo.SetNetControl(( DataGridView ) theTestObject);
            
            return rowSubItemInfo;
        }

        /// <summary>
        /// Builds a one-row table from a DataRow. Columns are taken by Ordinal and headed by
        /// ColumnName. Values are ToString of the raw field. Columns whose DataType has a
        /// registered converter are left empty. DBNull is not null and becomes an empty string
        /// through ToString.
        /// </summary>
        TestDataTable GetRowDataFromDataSource( string dataType, string dataTypeDesc, DataRow row )
        {
            TestDataTable vpData = new TestDataTable( "Table", dataType, dataTypeDesc );
            DataTable currDataTable = GetCurrentDataTable();
            DataRow dgvRow = row;
            int columnCount = dgvRow.Table.Columns.Count;
            object[] arr = new object[columnCount];
            string cell = string.Empty;

            foreach ( DataColumn dcol in dgvRow.Table.Columns )
            {
                object dgvCell = dgvRow[dcol];
                if(dgvCell != null && !RegisteredConverters.IsRegisteredClassName(dcol.DataType))
                    cell = dgvCell.ToString();
                else
                    cell = string.Empty;
                
                string colHeaderText = dcol.ColumnName;
                if ( colHeaderText != null && !colHeaderText.Equals( string.Empty ) )
                    vpData.SetColumnHeader( dcol.Ordinal, colHeaderText );
                arr[dcol.Ordinal] = cell;
            }
            // The row is added only after every column slot has been filled, so the array has one
            // entry per column of the row's table.
            vpData.Add( arr);

            // Key columns come from GetKeyColumns, and the comparison region covers all cells, the
            // same settings the other five builders apply.
            ArrayList arrList = GetKeyColumns();
            int[] columnNumbers = new int[arrList.Count];
            for ( int i = 0; i < arrList.Count; i++ )
            {
                columnNumbers[i] = ( int ) arrList[i];
            }
            vpData.SetKeyColumns( columnNumbers );
            vpData.AddComparisonRegion( TestDataTableRegion.AllCells() );
            vpData.SetCompareBothByLeftRegions( true );

            return vpData;
        }

        ITestDataTable GetSelectedRowsDataFromDataSource()
        {
          ITestDataTable vpData;
          // With no selected rows, an empty table that still carries the selected-rows key and
          // description is returned. DataGridView.SelectedRows lists only rows selected as whole
          // rows, so selections made in cell-select mode leave it empty.
          if ( myTestObject.SelectedRows.Count == 0 )
          {
              vpData = new TestDataTable( "Table", TESTDATA_SELECTED_ROWS_SOURCE, TESTDATA_SELECTED_ROWS_SOURCE_DESCRIPTION );
          }
          else
          {
              DataRow[] sourceRows = new DataRow[myTestObject.SelectedRows.Count];
              for ( int i = 0; i < sourceRows.Length; i++ )
              {
                DataGridViewRow dgvRow = myTestObject.SelectedRows[i];
                  // Each selected row must be bound to a DataRowView or a DataRow. Any other
                  // DataBoundItem, including null for the new-row placeholder, throws
                  // MelleVanException.
                  object dataObj = dgvRow.DataBoundItem;

                  DataRow row = null;
                  if(dataObj is DataRowView)
                  {
                      DataRowView currRowView = (DataRowView)dataObj;
                      row = currRowView.Row;
                  }
                  else if(dataObj is DataRow)
                  {
                        row = (DataRow)dataObj;
                  }
                  else
                        throw new MelleVanException(string.Format("Unsupported DataBoundItem Exception",dataObj));
                  sourceRows[i] = row;
              }
              vpData = GetRowsDataFromDataSource( TESTDATA_SELECTED_ROWS_SOURCE, TESTDATA_SELECTED_ROWS_SOURCE_DESCRIPTION, sourceRows );
          }
          return vpData;
        }

        ITestDataTable GetCurrentRowDataFromDataSource()
        {

            TestDataTable vpData;
            // CurrentRow is null when the grid has no current cell. An empty table is returned in
            // that case, so a comparison sees no rows.
            if ( myTestObject.CurrentRow == null )
            {
                vpData = new TestDataTable( "Table", TESTDATA_CURRENT_ROW_SOURCE, TESTDATA_CURRENT_ROW_SOURCE_DESCRIPTION );
            }
            else
            {
                DataGridViewRow dgvRow = myTestObject.CurrentRow;
                object dataObj = dgvRow.DataBoundItem;

                DataRow row = null;
                if(dataObj is DataRowView)
                {
                    DataRowView currRowView = (DataRowView)dataObj;
                    row = currRowView.Row;
                }
                else if(dataObj is DataRow)
                {
                    row = (DataRow)dataObj;
                }
                else
                    throw new MelleVanException(string.Format("Unsupported DataBoundItem Exception",dataObj));

                vpData = GetRowDataFromDataSource( TESTDATA_CURRENT_ROW_SOURCE, TESTDATA_CURRENT_ROW_SOURCE_DESCRIPTION, row );
            }
            return vpData;
        }


        /// <summary>
        /// Gets selected rows from View
        /// </summary>
        /// <returns></returns>
        ITestDataTable GetSelectedRowsDataFromGrid()
        {
            // The table lists the visible columns of each selected row. Values are
            // EditedFormattedValue strings, so a pending edit is captured as it is shown on
            // screen. Column headers are set while the first selected row is processed, and rows
            // follow the order of the SelectedRows collection.
            TestDataTable vpData = new TestDataTable( "Table", TESTDATA_SELECTED_ROWS_VIEW, TESTDATA_SELECTED_ROWS_VIEW_DESCRIPTION );
            int selectedRowCount = myTestObject.Rows.GetRowCount(DataGridViewElementStates.Selected);
             if ( selectedRowCount > 0 )
             {
                int columnCount = myTestObject.Columns.GetColumnCount(DataGridViewElementStates.Visible);
                object[] arr;
                string cellValue,colText;
                bool headerPopulated = false;
                DataGridViewCell dgvCell;
                int columnSlot;
                foreach ( DataGridViewRow dgvRow in myTestObject.SelectedRows )
                {
                    columnSlot = -1;
                    arr = new object[columnCount];
                    // Columns are read in Columns collection order. columnSlot packs the visible
                    // ones together, so slot 0 is the first visible column in the collection, not
                    // the leftmost column on screen.
                    foreach ( DataGridViewColumn dgvCol in myTestObject.Columns )
                    {
                        if ( dgvCol.Visible )
                        {
                            // The output column slot: the count of visible columns seen so far
                            // in Columns collection order, not display order.
                            columnSlot++;
                            try
                            {
                                dgvCell = null;
                                cellValue = string.Empty;
                                colText = string.Empty;

                                dgvCell = dgvRow.Cells[dgvCol.Index];
                                // A null formatted value, or a formatted type with a registered
                                // converter, leaves the slot as an empty string.
                                if(dgvCell != null && dgvCell.EditedFormattedValue != null && !RegisteredConverters.IsRegisteredClassName(dgvCell.FormattedValueType))
                                    cellValue = dgvCell.EditedFormattedValue.ToString();
                                arr[columnSlot] = cellValue;
                                                            
                           if ( !headerPopulated )
                           {
                                    if(dgvCol.HeaderText != null)
                                        colText = dgvCol.HeaderText;
                                    vpData.SetColumnHeader( columnSlot, colText );
                           }
                        }
                        catch (Exception e)
                            {
                                debug.Debug(e.StackTrace);
                                throw e;
                            }
                        }
                    }
                    headerPopulated = true;
                    vpData.Add( arr );
                }

                ArrayList arrList = GetGridKeyColumns();
                int[] columnNumbers = new int[arrList.Count];
                for ( int i = 0; i < arrList.Count; i++ )
                {
                    columnNumbers[i] = ( int ) arrList[i];
                }
                vpData.SetKeyColumns( columnNumbers );
                vpData.AddComparisonRegion( TestDataTableRegion.AllCells() );
                vpData.SetCompareBothByLeftRegions( true );
            }
            return vpData;
        } //method end

        /// <summary>
        /// Gets the current row from the grid
        /// </summary>
        /// <returns></returns>
        ITestDataTable GetCurrentRowDataFromGrid()
        {
            // Builds the same one-row layout as the selected-rows builder for CurrentRow. The row
            // variable here is the column slot counter, not a row number.
            TestDataTable vpData = new TestDataTable( "Table", TESTDATA_CURRENT_ROW_VIEW, TESTDATA_CURRENT_ROW_VIEW_DESCRIPTION );
            int row;
            string cellValue,colText;
            if ( myTestObject.CurrentRow != null )
            {
                DataGridViewRow dgvRow = myTestObject.CurrentRow;
                int columnCount = myTestObject.Columns.GetColumnCount(DataGridViewElementStates.Visible);
                object[] arr = new object[columnCount];
                row = 0;
                DataGridViewCell dgvCell;

                foreach ( DataGridViewColumn dgvCol in myTestObject.Columns )
                {
                    dgvCell = null;
                    cellValue = string.Empty;
                    colText = string.Empty;

                    try
                    {
                        // Hidden columns are skipped without using a slot, so the array length,
                        // which is the visible column count, is exactly filled.
                        if ( dgvCol.Visible )
                        {
                            dgvCell = dgvRow.Cells[dgvCol.Index];
                            if(dgvCell != null && dgvCell.EditedFormattedValue != null && !RegisteredConverters.IsRegisteredClassName(dgvCell.FormattedValueType))
                                cellValue = dgvCell.EditedFormattedValue.ToString();
                            arr[row] = cellValue;
                            if(dgvCol.HeaderText != null)
                                colText = dgvCol.HeaderText;
                            vpData.SetColumnHeader( row, colText );
                            row++;
                        }
                    }
                    catch ( Exception e )
                    {
                        debug.Debug( e.StackTrace );
                        throw;
                    }
                }
                vpData.Add( arr );

                ArrayList arrList = GetGridKeyColumns();
                int[] columnNumbers = new int[arrList.Count];
                for ( int i = 0; i < arrList.Count; i++ )
                {
                    columnNumbers[i] = ( int ) arrList[i];
                }
                vpData.SetKeyColumns( columnNumbers );
                vpData.AddComparisonRegion( TestDataTableRegion.AllCells() );
                vpData.SetCompareBothByLeftRegions( true );
            }
            return vpData;
        }

        /// <summary>
        /// Builds a table of the given rows over the columns of the current DataTable. The header
        /// row is written only while the first row is processed. When no DataTable is found, the
        /// table has no rows but still gets key columns and a comparison region.
        /// </summary>
        ITestDataTable GetRowsDataFromDataSource( string dataType, string dataTypeDesc, DataRow[] rows )
        {
            TestDataTable vpData = new TestDataTable( "Table", dataType, dataTypeDesc );
            DataTable currDataTable = GetCurrentDataTable();
            object[] arr;
            bool headerPopulated;
            string cellValue;
            object dgvCell;
            string colHeaderText;
            if ( currDataTable != null )
            {
                int columnCount = currDataTable.Columns.Count;
                int rowCount = rows.Length;

                arr = new object[columnCount];
                headerPopulated = false;
                cellValue = string.Empty;

                foreach ( DataRow dgvRow in rows )
                {
                    foreach ( DataColumn dcol in currDataTable.Columns )
                    {
                        cellValue = string.Empty;
                        // The field is read with the current DataTable's DataColumn, so each row
                        // is expected to belong to that table.
                        dgvCell = dgvRow[dcol];
                        if(dgvCell != null && !RegisteredConverters.IsRegisteredClassName(dcol.DataType))
                            cellValue = dgvCell.ToString();
                        arr[dcol.Ordinal] = cellValue;

                        if ( !headerPopulated )
                        {
                            colHeaderText = dcol.ColumnName;
                            if ( colHeaderText != null && !colHeaderText.Equals( string.Empty ) )
                                vpData.SetColumnHeader( dcol.Ordinal, colHeaderText );
                            else
                                vpData.SetColumnHeader( dcol.Ordinal, string.Empty );
                        }
                    }
                    headerPopulated = true;
                    vpData.Add( arr );
                }
            } //if
            ArrayList arrList = GetKeyColumns();
            int[] columnNumbers = new int[arrList.Count];
            for ( int i = 0; i < arrList.Count; i++ )
            {
                columnNumbers[i] = ( int ) arrList[i];
            }
            vpData.SetKeyColumns( columnNumbers );
            vpData.AddComparisonRegion( TestDataTableRegion.AllCells() );
            vpData.SetCompareBothByLeftRegions( true );
            return vpData;
        } //method end

        /// <summary>
        /// Unlike GetKeyColumns, this looks up a grid column by Name equal to the DataColumn's
        /// ColumnName, and not by DataPropertyName. Only visible grid columns are returned, as grid
        /// column Index values.
        /// </summary>
        ArrayList GetGridKeyColumns()
        {
            ArrayList arrList = new ArrayList();
            DataTable dt = GetCurrentDataTable();
            if ( dt != null )
            {
                for ( int i = 0; i < dt.Columns.Count; i++ )
                {
                    if ( dt.Columns[i].Unique )
                    {
                        if ( myTestObject.Columns[dt.Columns[i].ColumnName].Visible )
                            arrList.Add( myTestObject.Columns[dt.Columns[i].ColumnName].Index );
                    }
                }
            }
            return arrList;
        }

        ITestDataTable GetAllDataFromDataSource()
        {
            ITestDataTable vpData = null;
            DataTable currDataTable = GetCurrentDataTable();
            if ( currDataTable != null )
            {
                // All rows of the DataTable are copied, independent of any sorting or filtering
                // that the grid or a DataView applies.
                DataRow[] copiedRows = new DataRow[currDataTable.Rows.Count];
                currDataTable.Rows.CopyTo( copiedRows, 0 );

                vpData = GetRowsDataFromDataSource( TESTDATA_SOURCE_CONTENTS, TESTDATA_SOURCE_CONTENTS_DESCRIPTION, copiedRows );
            }
            else
            {
                // A source with no resolvable DataTable still gives a table labelled as source
                // contents, but with no rows.
                vpData = new TestDataTable( "Table", TESTDATA_SOURCE_CONTENTS, TESTDATA_SOURCE_CONTENTS_DESCRIPTION );
            }
            return vpData;
        }

        /// <summary>
        /// Gets all the data from the grid
        /// </summary>
        /// <returns></returns>
        ITestDataTable GetAllDataFromGrid()
        {
            // Builds a table of every visible row, including the new-row placeholder when it is
            // visible, over the visible columns. Values come from EditedFormattedValue. Headers
            // are set only while the first visible row is processed.
            TestDataTable vpData = new TestDataTable( "Table", TESTDATA_VIEW_CONTENTS, TESTDATA_VIEW_CONTENTS_DESCRIPTION );
            int columnCount = myTestObject.Columns.GetColumnCount(DataGridViewElementStates.Visible);
            object[] arr;
            //order of column as per display order and not index
            int row;
            string cellString, colHeaderText;
            bool headerPopulated = false;
            DataGridViewCell dgvCell;
            foreach ( DataGridViewRow dgvRow in myTestObject.Rows )
            {
                if ( dgvRow.Visible )
                {
                    row = -1;
                    arr = new object[columnCount];
                    // The columns are walked in Columns collection order, so slots follow
                    // collection order among visible columns and not the display order.
                    foreach ( DataGridViewColumn dgvCol in myTestObject.Columns )
                    {
                        if ( dgvCol.Visible )
                        {
                            row++;
                            try
                            {
                                dgvCell = null;
                                cellString = string.Empty;
                                colHeaderText = string.Empty;

                                dgvCell = dgvRow.Cells[dgvCol.Index];
                                if(dgvCell != null && dgvCell.EditedFormattedValue != null && !RegisteredConverters.IsRegisteredClassName(dgvCell.FormattedValueType))
                                    cellString = dgvCell.EditedFormattedValue.ToString();
                                arr[row] = cellString;
                                if ( !headerPopulated )
                                {
                                    if(dgvCol.HeaderText != null)
                                        colHeaderText = dgvCol.HeaderText;
                                    vpData.SetColumnHeader( row, colHeaderText );
                                }
                            }
                            catch ( Exception e )
                            {
                                debug.Debug( e.StackTrace );
                                throw e;
                            }
                        }
                    }
                    headerPopulated = true;
                    vpData.Add( arr );
                }
            }

            ArrayList arrList = GetGridKeyColumns();
            int[] columnNumbers = new int[arrList.Count];
            for ( int i = 0; i < arrList.Count; i++ )
            {
                columnNumbers[i] = ( int ) arrList[i];
            }
            vpData.SetKeyColumns( columnNumbers );
            vpData.AddComparisonRegion( TestDataTableRegion.AllCells() );
            vpData.SetCompareBothByLeftRegions( true );
            return vpData;
        }

        /// <summary>
        /// Method to Get the list of test data  available from user defined test object.
        /// </summary>
        /// <returns></returns>
        public override Hashtable GetTestDataTypes()
        {
            // The three view-based types are always offered. The three source-based types are
            // added only when DataSource is a DataSet, DataView, DataViewManager or DataTable,
            // which are the cases GetCurrentDataTable can resolve.
            Hashtable dataTypes = new HashtableEx();
            object dataSource = myTestObject.DataSource;

            dataTypes.Add( TESTDATA_SELECTED_ROWS_VIEW, TESTDATA_SELECTED_ROWS_VIEW_DESCRIPTION );
            dataTypes.Add( TESTDATA_CURRENT_ROW_VIEW, TESTDATA_CURRENT_ROW_VIEW_DESCRIPTION );
            dataTypes.Add( TESTDATA_VIEW_CONTENTS, TESTDATA_VIEW_CONTENTS_DESCRIPTION );
            if ( dataSource is DataSet || dataSource is DataView || dataSource is DataViewManager || dataSource is DataTable )
            {
                dataTypes.Add( TESTDATA_SELECTED_ROWS_SOURCE, TESTDATA_SELECTED_ROWS_SOURCE_DESCRIPTION );
                dataTypes.Add( TESTDATA_CURRENT_ROW_SOURCE, TESTDATA_CURRENT_ROW_SOURCE_DESCRIPTION );
                dataTypes.Add( TESTDATA_SOURCE_CONTENTS, TESTDATA_SOURCE_CONTENTS_DESCRIPTION );
            }
            return dataTypes;
        }

        /// <summary>
        /// Method to specify the type of  test data from the user defined test object.
        /// Client of the service can call this API once to initialize the grid content ,current row or selected row and then insert values.
        /// </summary>
        /// <param name="testDataType"> the type of  test data from the user defined test object. 
        /// Can be TESTDATA_VIEW_CONTENTS,TESTDATA_SELECTED_ROWS_VIEW,TESTDATA_CURRENT_ROW_VIEW,
        /// TESTDATA_SELECTED_ROWS_SOURCE,TESTDATA_CURRENT_ROW_SOURCE,TESTDATA_SOURCE_CONTENTS
        /// </param>
        public override ITestData GetTestData( string testDataType )
        {
            ITestData vpData = null;

            // Each key maps to one builder. An unknown key is passed to the base implementation.
            switch ( testDataType )
            {
                case TESTDATA_VIEW_CONTENTS:
                    vpData = GetAllDataFromGrid();
                    break;

                case TESTDATA_SELECTED_ROWS_VIEW:
                    vpData = GetSelectedRowsDataFromGrid();
                    break;

                case TESTDATA_CURRENT_ROW_VIEW:
                    vpData = GetCurrentRowDataFromGrid();
                    break;

                case TESTDATA_SELECTED_ROWS_SOURCE:
                    vpData = GetSelectedRowsDataFromDataSource();
                    break;

                case TESTDATA_CURRENT_ROW_SOURCE:
                    vpData = GetCurrentRowDataFromDataSource();
                    break;

                case TESTDATA_SOURCE_CONTENTS:
                    vpData = GetAllDataFromDataSource();
                    break;

                default:
                    vpData = base.GetTestData( testDataType );
                    break;
            }
            return vpData;
        }
        
        /// <summary>
        /// The GetClippedSubitemRect method returns the bounding rectangle of the display or clipped portion of the
        /// subobject that is on the screen display.
        /// </summary>
        /// <param name="info">A Subitem Information Object associated with the subobject 
        /// for which the clipped rectangle is returned.</param>
        /// <returns>The bounding rectangle of the display or clipped portion of the subobject that is on the screen display.</returns>
        public override Rectangle GetClippedSubitemRect( SubitemInfo info )
        {
            // Starts from the client-relative rectangle. Grid subitems are clipped to
            // GetDataClientArea, which leaves out the column header band, and other client
            // subitems to the client rectangle. The result is then converted to screen coordinates
            // and clipped to the control's visible screen area. Example: a cell from client y=10
            // to y=30 under a header band 23 pixels high is cut to start at y=23. A zero width or
            // height gives NullRectangle.
            Rectangle dataGridRect = GetSubitemRect( info );
            //dataGridRect has rect only in client area. GetScreenRectangle does not give rect in client area.
            //hence convert the result in screen rect.


            if ( info.IsClientSubitem() )
            {
                if ( info is DataGridSubitemInfo )
                {
                    dataGridRect.Intersect(GetDataClientArea(info));
                }
                else
                {
                    dataGridRect.Intersect( this.GetClientRectangle() );
                }
            }
            dataGridRect = this.RectangleToScreen( dataGridRect );
            dataGridRect.Intersect( this.GetClippedScreenRectangle() );
            if ( dataGridRect.Height == 0 || dataGridRect.Width == 0 )
                dataGridRect = NullRectangle;
            return dataGridRect;
        }

        /// <summary>
        /// Scrolls so the element becomes visible, then measures it again. A cell is brought into
        /// view by making it CurrentCell, which also moves the current cell and selection. Frozen
        /// columns and rows are never moved by the headers' branches. Non-grid subitem infos throw
        /// UnsupportedSubitemException.
        /// </summary>
        public override Rectangle ScrollIntoView( SubitemInfo info )
        {
            Rectangle rectScrolledInto = Rectangle.Empty;

            if ( info is DataGridSubitemInfo )
            {
                if ( info is CellSubitemInfo )
                {
                    CellSubitemInfo cellInfo = ( CellSubitemInfo ) info;
                    if(FtDebug.DEBUG)   debug.Debug(string.Format( "ScrollIntoView Called For Cell,col= {0},row= {1}",
                            cellInfo.GetColumnIndex(), cellInfo.GetRowIndex() ));
                    myTestObject.CurrentCell = myTestObject.Rows[cellInfo.GetRowIndex()].Cells[cellInfo.GetColumnIndex()];
                }
                else if ( info is ColumnHeaderSubitemInfo )
                {
                    ColumnHeaderSubitemInfo colHdrInfo = ( ColumnHeaderSubitemInfo ) info;
                    if(FtDebug.DEBUG)   debug.Debug(string.Format( "ScrollIntoView Called For ColumnHeader,col= {0}",
                            colHdrInfo.GetColumnIndex() ));
                    if ( ! ( myTestObject.Columns[colHdrInfo.GetColumnIndex()].Frozen ) )
                        myTestObject.FirstDisplayedScrollingColumnIndex =  colHdrInfo.GetColumnIndex();

                }
                else if ( info is TopLeftHeaderSubitemInfo )
                {
                    if(FtDebug.DEBUG)   debug.Debug(string.Format( "ScrollIntoView Called For TopLeftHeader,col"
                            ));
                    myTestObject.FirstDisplayedCell =  ( DataGridViewCell )  myTestObject.TopLeftHeaderCell;
                }
                else if ( info is RowHeaderSubitemInfo )
                {
                    RowHeaderSubitemInfo rowHdrInfo = ( RowHeaderSubitemInfo ) info;
                    if(FtDebug.DEBUG)   debug.Debug(string.Format( "ScrollIntoView Called For RowHeader,row= {0}",
                            rowHdrInfo.GetRowIndex() ));
                    if ( ! ( myTestObject.Rows[rowHdrInfo.GetRowIndex()].Frozen ) )
                        myTestObject.FirstDisplayedScrollingRowIndex =  rowHdrInfo.GetRowIndex();
                }
                else
                    throw new UnsupportedSubitemException( info.ToString() );

                // The cached rectangle was measured before scrolling. Clearing it makes
                // GetDataGridSubitemRect measure the element at its new position instead of
                // returning the stale value.
                info.SetSubitemRect( Rectangle.Empty );
                rectScrolledInto = GetDataGridSubitemRect( ( DataGridSubitemInfo ) info );
            }
            else
                throw new UnsupportedSubitemException( info.ToString() );


            // For column headers, GetDataClientArea does not remove the header band, so the header
            // itself is not clipped away.
            Rectangle cArea = GetDataClientArea( info );
            rectScrolledInto.Intersect( cArea );
            rectScrolledInto = this.RectangleToScreen( rectScrolledInto );
            rectScrolledInto.Intersect( this.GetClippedScreenRectangle() );

            if(FtDebug.DEBUG)   debug.Debug(string.Format( "ScrollIntoView Returned rectangle = {0},ClientArea={1}"
                    , rectScrolledInto , cArea ));
            return rectScrolledInto;
        }

        protected override bool CanScrollIntoView( SubitemInfo info1, SubitemInfo info2 )
        {
            // Grid subitems always report that they can be scrolled into view, which hands the
            // work to the ScrollIntoView overrides here.
            if(info1 is DataGridSubitemInfo || info2 is DataGridSubitemInfo)
                return true;
            else
                return base.CanScrollIntoView( info1, info2 );
        }

        protected override bool CanScrollIntoView( SubitemInfo info1, Point pt1, SubitemInfo info2, Point pt2 )
        {
            if(info1 is DataGridSubitemInfo || info2 is DataGridSubitemInfo)
                return true;
            else
                return base.CanScrollIntoView( info1, pt1,info2, pt2 );
        }

        /// <summary>
        /// pt is an offset within the subitem. After scrolling, the screen point is returned only
        /// if the subitem's origin plus pt lies inside the visible clipped rectangle. Otherwise
        /// Point.Empty is returned. Example: visible rectangle (200,300,80,20), subitem origin
        /// (200,300) and pt (10,5) give (210,305), which is inside.
        /// </summary>
        protected override Point ScrollIntoView( SubitemInfo info, Point pt )
        {
            if(FtDebug.DEBUG)   debug.Debug(string.Format( "ScrollIntoView enter info as {0} and point as {1}"
                    ,info,pt ));
            Point hitPoint = Point.Empty;
            if ( info is DataGridSubitemInfo )
            {
                Rectangle infoRectangle = ScrollIntoView( info );
                if ( infoRectangle != Rectangle.Empty )
                {
                    Rectangle subItemRect = GetSubitemRect(info);
                    Rectangle subitemRectInScreen = myTestObject.RectangleToScreen(subItemRect);
                    if ( ( infoRectangle.X <= subitemRectInScreen.X + pt.X ) && ( infoRectangle.X + infoRectangle.Width > subitemRectInScreen.X + pt.X ) &&
                        ( ( subitemRectInScreen.Y + pt.Y ) >= infoRectangle.Y ) && ( infoRectangle.Y + infoRectangle.Height > subitemRectInScreen.Y + pt.Y ) )
                        hitPoint = new Point( subitemRectInScreen.X + pt.X, subitemRectInScreen.Y + pt.Y );
                }
            }

            if(FtDebug.DEBUG)   debug.Debug(string.Format( "ScrollIntoView returned hitPoint as {0}"
                    ,hitPoint ));
            return hitPoint;
        }

        /// <summary>
        /// The GetSubitemRect method returns the bounding rectangle of the specified subobject.
        /// </summary>
        /// <param name="subitemInfo">An object that contains the context regarding how the 
        /// subitem relates to the control.</param>
        /// <returns>the bounding rectangle of the specified subobject.</returns>
        public override Rectangle GetSubitemRect( SubitemInfo subitemInfo )
        {
            // A non-empty cached rectangle is returned at once. Grid infos compute and cache it
            // through GetDataGridSubitemRect, and other infos are handled by the base
            // implementation.
            Rectangle rect = subitemInfo.GetSubitemRect();
            if ( ! ( rect.IsEmpty ) )
                return subitemInfo.GetSubitemRect();
            if ( subitemInfo is DataGridSubitemInfo )
            {
                DataGridSubitemInfo info = ( DataGridSubitemInfo ) subitemInfo;
                return GetDataGridSubitemRect( info );
            }
            else
                return base.GetSubitemRect( subitemInfo );
        }

        protected override Rectangle GetSubitemRect( Subitem subitem )
        {
            //returns bounding rect for any subitem. default action to click at center of subobject
            SubitemInfo subitemInfo = FindSubitem( subitem );
            return GetSubitemRect( subitemInfo );
        }

        public override void ProcessMouseEvent( IMouseActionInfo action )
        {
            debug.Verbose("Process Mouse Event: event=" + action.GetEventState());
            // currentMethod is cleared for every event phase, so a handler records only when it
            // sets a method during that phase.
            currentMethod = null;
            switch ( action.GetEventState() )
            {
                // State 1 is handled only for the first press of a click series. The second press
                // of a double click therefore keeps the arguments captured at the first press.
                case 1:
                    {
                        if ( action.GetClickCount() == 1 )
                            ProcessPreDownMouseEvent( action );
                    }
                    break;

                case 2:
                    {
                        // A plain single click is not handled here. A double click or multi-click
                        // inside a check box, link or combo box cell is also left for the post-up
                        // phase, unless it is a drag.
                        if ( ( action.GetClickCount() != 1 || action.IsDrag() ) && ( hitInCheckOrLinkOrComboCell == HitInsideCheckOrLinkOrComboCell.NONE || action.IsDrag() ) )
                            ProcessPreUpMouseEvent( action );
                    }
                    break;

                case 4:
                {
                    // Because the first term requires no drag, this reduces to: not a drag, no
                    // special cell hit, and not a double click that started on a header. The
                    // post-up handler runs when that is false. Example: a single click on a text
                    // cell gives true and is skipped, since it was already recorded at the press.
                    // A drag, a click in a check box cell, or a double click on a column header
                    // border all reach ProcessPostUpMouseEvent.
                    bool condition = !action.IsDrag() &&
                        (hitInCheckOrLinkOrComboCell == HitInsideCheckOrLinkOrComboCell.NONE || action.IsDrag()) &&
                        !(action.GetClickCount() == 1 && action.IsDrag()) &&
                        !((action.GetClickCount() == 2) && (this.mouseDownInfo.Type == DataGridViewHitTestType.ColumnHeader ||
								this.mouseDownInfo.Type == DataGridViewHitTestType.RowHeader ||
								this.mouseDownInfo.Type == DataGridViewHitTestType.TopLeftHeader));

		    
                    if (!condition)
                        ProcessPostUpMouseEvent( action );
                    break;
                }
                case 8:
                    // State 8 goes to the hover handler, and state 3 is ignored.
                    this.ProcessHoverMouseEvent( action );
                    break;
                case 3:
                    break;

            }
        }

        /// <summary>
        /// The Drag method performs a mouse drag from the first to the second point, relative to the specified location within the Control.
        /// </summary>
        /// <param name="modifiers">The mouse button and keyboard modifiers to use.</param>
        /// <param name="subitem">The Subitem of the locations of the pointer.</param>
        /// <exception cref="UnsupportedSubitemException">If the location identified by modelPoint is unsupported.</exception>
        /// <exception cref="UnableToPerformActionException">If the drag cannot be performed. This exception may 
        /// derive from: <br/>
        /// Win32ChannelException if the object is disconnected from its object-under-test.<br/>
        /// RemoteChannelException if the remote system is disconnected.<br/>
        /// RemoteChannelTimeoutException if the remote system does not respond in the expected timeframe.</exception>
        public override void Drag( MouseModifiers modifiers, Subitem subitem )
        {
            // Handles a three-part List of [element, edge Location, Position(new size)] as
            // produced by GetSubitemForResize. Other lists go to the base Drag. Each branch checks
            // the edge, measures the element's clipped screen rectangle, and drags from that edge
            // by (new size - current size).
            if ( subitem is List )
            {
                List pointList = ( List ) subitem;
                if ( pointList.GetSubitemCount() != 3 )
                {
                    // Lists of any other length are passed through unchanged, so general list
                    // drags keep the base behaviour.
                    base.Drag( modifiers, subitem );
                    return;
                }
                int position = 0;
                GetObjectReadyForAction();
                SubitemInfo secondSubitem;
                Point doc1Pt1 = Point.Empty;
                Point doc1Pt2 = Point.Empty;
				
                if ( pointList.GetFirstSubitem() is ColumnHeader )
                {
                    if ( pointList.GetSubitem(1) is Location )
                    {
                        if ( ! ( ( Location ) pointList.GetSubitem(1) ).IsRightEdge() )
                            throw new UnsupportedSubitemException( subitem );
                    }
                    else
                        throw new UnsupportedSubitemException( subitem );

                    if ( pointList.GetLastSubitem() is Position )
                        position = ( ( Position ) pointList.GetLastSubitem() ).GetPosition();

                    secondSubitem = FindSubitem( pointList.GetFirstSubitem() );
                    if ( secondSubitem == null )
                        throw new SubitemNotFoundException( subitem );

                    Rectangle located = GetClippedSubitemRect(secondSubitem);
                    doc1Pt1 =  new Point( located.Right, located.Top + ( located.Height / 2 ) );
                    // Example: a header with Right 250 and Width 100, and Position 140, is dragged
                    // from (250, mid) to (290, mid), which widens it by 40 pixels. A Position
                    // below the current width moves the pointer left.
                    doc1Pt2 = new Point( located.Right + ( position - located.Width ), located.Top + ( located.Height / 2 ) );

                    // Point.IsEmpty is true only for (0,0), so this rejects a computed point at
                    // the screen origin. Other points pass.
                    if ( ( doc1Pt1.IsEmpty ) || ( doc1Pt2.IsEmpty ) )
                    {
                        throw new UnableToPerformActionException( "no point found" );
                    }
                    Screen.Get().Drag( modifiers, doc1Pt1, doc1Pt2 );
                    return;
                }
                else if ( pointList.GetFirstSubitem() is RowHeader )
                {
                    if ( pointList.GetSubitem(1) is Location )
                    {
                        if ( ! ( ( Location ) pointList.GetSubitem(1) ).IsBottomEdge() )
                            throw new UnsupportedSubitemException( subitem );
                    }
                    else
                        throw new UnsupportedSubitemException( subitem );

                    if ( pointList.GetLastSubitem() is Position )
                        position = ( ( Position ) pointList.GetLastSubitem() ).GetPosition();

                    secondSubitem = FindSubitem( pointList.GetFirstSubitem() );
                    if ( secondSubitem == null )
                        throw new SubitemNotFoundException( subitem );

                    Rectangle located = GetClippedSubitemRect( secondSubitem );
                    // Rectangle.Bottom lies just outside the rectangle, so the drag starts on its
                    // last pixel row. Example: Bottom 100, Height 22 and Position 30 drag from
                    // y=99 to y=107 at mid-width.
                    doc1Pt1 = new Point( located.Left + ( located.Width / 2 ), located.Bottom - 1 );
                    doc1Pt2 = new Point( located.Left + ( located.Width / 2 ), located.Bottom - 1 + (position - located.Height)  );

                    if ( ( doc1Pt1.IsEmpty ) || ( doc1Pt2.IsEmpty ) )
                    {
                        throw new UnableToPerformActionException( "no point found" );
                    }

                    Screen.Get().Drag( modifiers, doc1Pt1, doc1Pt2 );
                    return;
                }
                else if ( pointList.GetFirstSubitem() is TopLeftHeader )
                {
                    if ( pointList.GetSubitem(1) is Location )
                    {
                        // The top-left header accepts either edge: the bottom edge changes the
                        // column header height and the right edge changes the row header width.
                        if ( ( ( Location ) pointList.GetSubitem(1) ).IsBottomEdge() )
                        {
                            if ( pointList.GetLastSubitem() is Position )
                                position = ( ( Position ) pointList.GetLastSubitem() ).GetPosition();

                            secondSubitem = FindSubitem( pointList.GetFirstSubitem() );
                            if ( secondSubitem == null )
                                throw new SubitemNotFoundException( subitem );

                            Rectangle located = GetClippedSubitemRect( secondSubitem );
                            doc1Pt1 = new Point( located.Left + ( located.Width / 2 ), located.Bottom - 1 );
                            doc1Pt2 = new Point( located.Left + ( located.Width / 2 ), located.Bottom - 1 + ( position - located.Height ) );

                            if ( ( doc1Pt1.IsEmpty ) || ( doc1Pt2.IsEmpty ) )
                            {
                                throw new UnableToPerformActionException( "no point found" );
                            }
                            Screen.Get().Drag( modifiers, doc1Pt1, doc1Pt2 );
                            return;
                        }
                        else if ( ( ( Location ) pointList.GetSubitem(1) ).IsRightEdge() )
                        {
                            if ( pointList.GetLastSubitem() is Position )
                                position = ( ( Position ) pointList.GetLastSubitem() ).GetPosition();

                            secondSubitem = FindSubitem( pointList.GetFirstSubitem() );
                            if ( secondSubitem == null )
                                throw new SubitemNotFoundException( subitem );

                            Rectangle located = GetClippedSubitemRect( secondSubitem );
                            doc1Pt1 = new Point( located.Right, located.Top + ( located.Height / 2 ) );
                            doc1Pt2 = new Point( located.Right + ( position - located.Width ), located.Top + ( located.Height / 2 ) );

                            if ( ( doc1Pt1.IsEmpty ) || ( doc1Pt2.IsEmpty ) )
                            {
                                throw new UnableToPerformActionException( "no point found" );
                            }
                            Screen.Get().Drag( modifiers, doc1Pt1, doc1Pt2 );
                            return;
                        }
                        else
                            throw new UnsupportedSubitemException( subitem );
                    }
                    else
                        throw new UnsupportedSubitemException( subitem );
                }
                else if ( pointList.GetFirstSubitem() is Cell )
                {
                    // A resize recorded from a cell replays as an edge drag on that cell. The
                    // recorded size is compared with the cell's own clipped width or height to
                    // compute the distance.
                    if ( pointList.GetSubitem(1) is Location )
                    {
                        if ( ( ( Location ) pointList.GetSubitem(1) ).IsBottomEdge() )
                        {
                            if ( pointList.GetLastSubitem() is Position )
                                position = ( ( Position ) pointList.GetLastSubitem() ).GetPosition();

                            secondSubitem = FindSubitem( pointList.GetFirstSubitem() );
                            if ( secondSubitem == null )
                                throw new SubitemNotFoundException( subitem );

                            Rectangle located = GetClippedSubitemRect( secondSubitem );
                            doc1Pt1 = new Point( located.Left + ( located.Width / 2 ), located.Bottom - 1 );
                            doc1Pt2 = new Point( located.Left + ( located.Width / 2 ), located.Bottom - 1 + ( position - located.Height ) );

                            if ( ( doc1Pt1.IsEmpty ) || ( doc1Pt2.IsEmpty ) )
                            {
                                throw new UnableToPerformActionException( "no point found" );
                            }
                            Screen.Get().Drag( modifiers, doc1Pt1, doc1Pt2 );
                            return;
                        }
                        else if ( ( ( Location ) pointList.GetSubitem(1) ).IsRightEdge() )
                        {
                            if ( pointList.GetLastSubitem() is Position )
                                position = ( ( Position ) pointList.GetLastSubitem() ).GetPosition();

                            secondSubitem = FindSubitem( pointList.GetFirstSubitem() );
                            if ( secondSubitem == null )
                                throw new SubitemNotFoundException( subitem );

                            Rectangle located =  GetClippedSubitemRect( secondSubitem );
                            doc1Pt1 = new Point( located.Right, located.Top + ( located.Height / 2 ) );
                            doc1Pt2 = new Point( located.Right + ( position - located.Width ), located.Top + ( located.Height / 2 ) );

                            if ( ( doc1Pt1.IsEmpty ) || ( doc1Pt2.IsEmpty ) )
                            {
                                throw new UnableToPerformActionException( "no point found" );
                            }
                            Screen.Get().Drag( modifiers, doc1Pt1, doc1Pt2 );
                            return;
                        }
                        else
                            throw new UnsupportedSubitemException( subitem );
                    }
                    else
                        throw new UnsupportedSubitemException( subitem );
                }
                else
                    throw new UnsupportedSubitemException( subitem );
            }
            else
                base.Drag( modifiers, subitem );
        }

        public override string GetRole()
        {
            // The role reported for the control is a table.
            return "Table";
        }

        public override object GetChildAtPoint( Point pt )
        {
            //Do not return ScrollBars in case of DatagridView.
            ProxyTestObject proxy = ( ProxyTestObject ) base.GetChildAtPoint( pt );
            if ( proxy is ScrollBarProxy )
                return null;
            else
                return proxy;
        }

        /// <summary>
        /// Flattens the children into the list of objects to map. A child that is not mapped itself
        /// is replaced by its own mappable descendants. Direct scroll bar children that are mapped
        /// are dropped. Null is returned when nothing remains.
        /// </summary>
        public override ProxyTestObject[] GetMappableChildren()
        {
            ProxyTestObject[] retProxyArr = null;
            ProxyTestObject[] children = GetChildren();
            if ( children != null )
            {
                ArrayList combined = new ArrayList( children.Length );
                for ( int i = 0; i < children.Length; i++ )
                {
                    if ( children[i].ShouldBeMapped() )
                    {
                        if ( !( children[i] is ScrollBarProxy ) )
                            combined.Add( children[i] );
                    }
                    else
                    {
                        ProxyTestObject[] additionalChildren = children[i].GetMappableChildren();
                        for ( int j = 0; additionalChildren != null && j < additionalChildren.Length; j++ )
                        {
                            combined.Add( additionalChildren[j] );
                        }
                    }
                }
                if ( combined.Count > 0 )
                {
                    retProxyArr = new ProxyTestObject[combined.Count];
                    for ( int i = 0; i < combined.Count; i++ )
                    {
                        retProxyArr[i] = ( ProxyTestObject ) combined[i];
                    }
                }
            }
            if ( retProxyArr != null && ShouldBeMapped() )
            {
                // Numbers the children per class name in list order. Example: [TextBox, ComboBox,
                // TextBox] get .classIndex 0, 0 and 1. This is done only when the grid itself is
                // mapped.
                Hashtable classnames = new Hashtable( retProxyArr.Length );
                for ( int i = 0; i < retProxyArr.Length; i++ )
                {
                    string name = retProxyArr[i].GetObjectClassName();
                    if ( classnames.Contains( name ) )
                        classnames[name] = new RecognitionIndex( ( ( RecognitionIndex ) classnames[name] ).GetRecognitionIndex() + 1 );
                    else
                    {
                        classnames[name] = new RecognitionIndex( 0 );
                    }
                    retProxyArr[i].AddRecognitionProperty( ".classIndex", classnames[name], 50 );
                }
            }
            return retProxyArr;

        }

       
        //Get the subitem that identifies the row, by its key column values or by its index
        Subitem GetSubitemForRow( int rowIndex )
        {
            // The new-row placeholder is always identified by its Index. Other rows are identified
            // by their key column values when the bound table provides key columns and those
            // values pass TestKeysForUniqueness.
            if ( !( myTestObject.Rows[rowIndex].IsNewRow ) )
            {
                ArrayList keyCol = GetKeyColumns();
                if ( keyCol.Count > 0 )
                {
                    string[] keyValues = new string[keyCol.Count];
                    ArrayList arrList = new ArrayList( 20 );
                    string colHeaderText;
                    for ( int i = 0; i < keyCol.Count; i++ )
                    {
                        colHeaderText = myTestObject.Columns[( int ) keyCol[i]].HeaderText;
                        if ( colHeaderText != null )
                        {
                            // Pairs are recorded as (HeaderText, Value.ToString()), which is the
                            // form FindRowIndex matches. An empty value is left out of the pairs
                            // and leaves a null in keyValues. Example: key header "Customer ID"
                            // with value "ALFKI" gives Row("Customer ID", "ALFKI").
                            string cellValue = myTestObject.Rows[rowIndex].Cells[( int ) keyCol[i]].Value.ToString();
                            if ( !cellValue.Equals( string.Empty ) && cellValue.Length > 0 )
                            {
                                arrList.Add( colHeaderText );
                                arrList.Add( cellValue );
                                keyValues[i] = cellValue;
                            }
                        }
                    }
                    int keyValuesArrSize = arrList.Count;
                    object[] actArgs = new object[keyValuesArrSize];
                    for ( int i = 0; i < keyValuesArrSize; i++ )
                        actArgs[i] = arrList[i];

                    int[] iarr = new int[keyCol.Count];
                    // CopyTo unboxes the ArrayList's boxed ints into the int array in the same
                    // order.
                    keyCol.CopyTo( ( Array ) iarr );

                    // When the key values are not shown to be unique, the method falls through to
                    // an Index, so playback does not match an earlier row that has the same key
                    // values.
                    if( TestKeysForUniqueness( rowIndex, iarr.Length, iarr, keyValues ) )
                        return new Row( actArgs );
                }
            }
            return new MelleVan.Ft.Script.Index( rowIndex );
        }

        /// <summary>
        /// Method to find the subitem for the cell that has been pressed to create the recording.
        /// </summary>
        /// <param name="cell"></param>
        /// <returns></returns>
        CellSubitemInfo FindSubitemForCell(Cell cell)
        {
            CellSubitemInfo cellSubItemInfo = new CellSubitemInfo();
            int columnIndex = -1;
            int rowIndex = -1;
            // Either index stays -1 when it cannot be resolved, and the caller then gets null
            // instead of an info object.
            FindCellIndex(cell, ref columnIndex, ref rowIndex);
            if(columnIndex == -1 || rowIndex == - 1)
            {
                return null;
            }
            cellSubItemInfo.SetIndices(columnIndex,rowIndex);
            cellSubItemInfo.SetNetControl(( DataGridView ) theTestObject);
            return cellSubItemInfo;
        }

        /// <summary>
        /// Method to get the cell given the column and row.
        /// </summary>
        /// <param name="columnIndex"></param>
        /// <param name="rowIndex"></param>
        /// <returns></returns>
        Cell GetSubitemForCell( int columnIndex, int rowIndex )
        {
            // The cell is recorded as a Column wrapper and a Row wrapper around the subitems built
            // for each index. FindCellIndex later unwraps both.
            Subitem colSubitem = GetSubitemForColumn( columnIndex );
            Subitem rowSubitem = GetSubitemForRow( rowIndex );
            if ( colSubitem == null || rowSubitem == null )
                return null;
            else
                return new Cell( new Column( colSubitem ), new Row( rowSubitem ) );
        }

        /// <summary>
        /// Method to get the DataTable object as specified on the DataSource property or DataMember property of the grid.
        /// If the DataTable object, as specified on the DataMember property of the grid, cannot be obtained, 
        /// then return null.
        /// </summary>
        /// <returns></returns>
        DataTable GetCurrentDataTable()
        {
            // Resolution order: a DataTable source is used as it is. For a DataSet, a table whose
            // TableName equals DataMember is tried first, then the child table of a relation whose
            // name ends DataMember. Example: DataMember "Customers.CustOrders" matches relation
            // "CustOrders". A DataView gives its Table. A DataViewManager searches its DataSet the
            // same way. Any other source, such as a list, gives null.
            DataGridView dgv = (DataGridView)theTestObject;
            string objectName = dgv.DataMember;
            object dataSource = dgv.DataSource;

            if ( dataSource is DataTable )
            {
                return ( DataTable ) dataSource;
            }
            else if ( dataSource is DataSet )
            {
                DataTableCollection tblCol = ( ( DataSet ) dataSource ).Tables;
                for ( int i = 0; i < tblCol.Count; i++ )
                {
                    if ( tblCol[i].TableName.Equals( objectName ) )
                        return tblCol[i];
                }

                DataRelationCollection rels = ( ( DataSet ) dataSource ).Relations;
                for ( int i = 0; i < rels.Count; i++ )
                {
                    if ( objectName.EndsWith( rels[i].RelationName ) )
                        return rels[i].ChildTable;
                }

            }

            else if ( dataSource is DataView )
            {
                return ( ( DataView ) dataSource ).Table;
            }

            else if ( dataSource is DataViewManager )
            {
                DataTableCollection tblCol = ( ( DataViewManager ) dataSource ).DataSet.Tables;
                for ( int i = 0; i < tblCol.Count; i++ )
                {
                    if ( tblCol[i].TableName.Equals( objectName ) )
                        return tblCol[i];
                }
                DataRelationCollection rels = ( ( DataViewManager ) dataSource ).DataSet.Relations;
                for ( int i = 0; i < rels.Count; i++ )
                {
                    if ( objectName.EndsWith( rels[i].RelationName ) )
                        return rels[i].ChildTable;
                }
            }
            return null;
        }

        void FindCellIndex( Cell cell, ref int columnIndex, ref int rowIndex )
        {
            // Both outputs start at -1 so that a failed lookup is visible to FindSubitemForCell.
            columnIndex = -1;
            rowIndex = -1;
            Column column = cell.GetColumn();
            Row row = cell.GetRow();

            columnIndex = FindColumnIndex( column );
            rowIndex = FindRowIndex( row );
        }

        /// <summary>
        /// Starts from the client rectangle and removes the column header band from the top when
        /// headers are shown. The band height is taken from the header of the first visible column.
        /// Example: client (0,0,400,300) with a 23-pixel band gives (0,23,400,277). Column header
        /// infos get the full area. The area is unchanged if that header rectangle is empty.
        /// </summary>
        Rectangle GetDataClientArea( SubitemInfo info )
        {
            Rectangle cArea = GetClientRectangle();
            DataGridView dgv = ( DataGridView ) theTestObject;
            if ( dgv.ColumnHeadersVisible )
            {
                if ( !( info is ColumnHeaderSubitemInfo ) )
                {
                    SubitemInfo columnInfo = FindSubitemForColumnHeader( new ColumnHeader( new Index( 0 ) ) );
                    if ( columnInfo != null )
                    {
                        Rectangle bounds = columnInfo.GetSubitemRect();
                        if ( bounds.IsEmpty )
                            bounds = GetDataGridSubitemRect( ( DataGridSubitemInfo ) columnInfo );
                        if ( !bounds.IsEmpty )
                        {
                            //height of client area will decrease but not width
                            cArea.Y += bounds.Height;
                            cArea.Height -= bounds.Height;
                        }
                    }
                }
            }
            return cArea;
        }

        Domain.ThreadChannel GetUsableChannel()
        {
            return NetTestDomainImplementation.GetUsableChannel(((Control)this.theTestObject).Handle); 
        }

        /// <summary>
        /// Returns true as soon as any of the given columns is Unique in the DataTable. Otherwise
        /// it scans the table rows before row. If an earlier row matches the first key value, and
        /// the second and third values where they are given, it returns false. Example: keys (Name,
        /// City) with ("Ann", "Oslo"), where row 2 also holds ("Ann", "Oslo"), gives false, and the
        /// caller records an Index instead.
        /// </summary>
        protected bool TestKeysForUniqueness(int row, int roCol, int[] roCols, string[] roValues)
        {
            bool retVal = false;

            DataTable tTable = GetCurrentDataTable();

            for (int i = 0; i < roCol; i++)
            {
                if (tTable.Columns[roCols[i]].Unique)
                {
                    retVal = true;
                    break;
                }
            }
            if (retVal)
                return true;

            string nvalue = roValues[0];
            string ovalue = null;
            string pvalue = null;

            // Only the first three values are compared. A second or third value is compared only
            // when that many columns were passed in.
            if( roCol >= 2)
                ovalue = roValues[1];

            if( roCol >= 3)
                pvalue = roValues[2];

            for(int i = 0;i<row;i++)
            {
                string value = tTable.Rows[i][roCols[0]].ToString();
                if(nvalue.Equals(value))
                {
                    if(ovalue != null)
                    {
                        value = tTable.Rows[i][roCols[1]].ToString();
                        if(ovalue.Equals(value.ToString()))
                        {
                            if(pvalue != null)
                            {
                                value = tTable.Rows[i][roCols[2]].ToString();
                                if(pvalue.Equals(value.ToString()))
                                {
                                    return false;
                                }                            
                            }
                            else
                                return false;
                        }                            
                    }
                    else
                        return false;
                }
            }
            return true;

        }

        protected override void ProcessPreDownMouseEvent( IMouseActionInfo action )
        {
            // The position comes from the first event and the modifiers from the last event of the
            // action.
            IMouseEventInfo moveEvent = action.GetEventInfo( 0 );
            if ( FtDebug.DEBUG )
            {
                debug.Debug( GetType().FullName + ".ProcessPreDownMouseEvent() entered" );
            }
            int size = action.GetEventCount();
            IMouseEventInfo downEvent = action.GetEventInfo( size - 1 );

            Point screenPt = new Point( moveEvent.GetX(), moveEvent.GetY() );
            // Resets all shared state and hit-tests the press. This must come before
            // GetActionArgs, which reads the freshly cleared resize and reorder flags and
            // therefore uses the point's hit test.
            MyOnMouseDown( screenPt );
            if ( hitInScrollBar )
                return;
            // set class fields for click events
            clickArgs = GetActionArgs( screenPt );
            // A provisional click is recorded at the press. A later phase may replace it with a
            // double click, a drag or a check box state change. preDownState keeps the script
            // flags from before the press so those later phases reuse them.
            SetRecordCache( clickArgs, screenPt );
            currentMethod = "click";
            preDownState = GetScriptCommandFlags();
            if ( FtDebug.DEBUG )
            {
                PrintArgs( clickArgs );
            }
            if ( FtDebug.DEBUG )
            {
                debug.Debug( GetType().FullName + ".ProcessPreDownMouseEvent() exited" );
            }
            SetMethodSpecification( action, currentMethod, SetClickArgs( downEvent.GetModifiers() ), preDownState );
        }

        protected override void ProcessPreUpMouseEvent( IMouseActionInfo action )
        {
            if ( FtDebug.DEBUG )
            {
                debug.Debug( GetType().FullName + ".ProcessPreUpMouseEvent() entered" );
            }
            if ( hitInScrollBar )
                return;
            ArrayList args = null;
            int size = action.GetEventCount();
            IMouseEventInfo firstEvent = action.GetEventInfo( 0 );
            IMouseEventInfo lastEvent = action.GetEventInfo( size - 1 );
            int lastEventModifier = lastEvent.GetModifiers();
            Point p1 = new Point( firstEvent.GetX(), firstEvent.GetY() );
            Point p2 = new Point( lastEvent.GetX(), lastEvent.GetY() );
            int clickCount = action.GetClickCount();
            // Three or more clicks, or a drag of more than one click, are recorded through
            // SetMultiClickAction with the click count and both end points.
            if ( clickCount > 2 || ( action.IsDrag() && clickCount > 1 ) )
            {
                if ( FtDebug.DEBUG )
                {
                    debug.Debug( "Recording " + ( ( clickCount > 2 ) ? "NClick\n" : "NClickDrag\n" ) );
                }
                args = SetMultiClickAction( action, clickCount, lastEventModifier, action.IsDrag(), p1, p2 );
            }
            else if ( clickCount == 2 && !action.IsDrag() )
            {
                // A double click reuses the arguments captured at the first press, so the recorded
                // target is where the first press landed.
                if ( clickArgs == null )
                    clickArgs = GetActionArgs( p1 );

                args = SetClickArgs( lastEventModifier );
                currentMethod = "doubleClick";
            }
            else if ( this.hitInCheckOrLinkOrComboCell != HitInsideCheckOrLinkOrComboCell.NONE && !action.IsDrag() )
                return;

            if ( currentMethod != null )
            {
                if ( FtDebug.DEBUG )
                {
                    PrintArgs( args );
                }

                this.SetMethodSpecification( action, currentMethod, ( ArrayList ) args, preDownState );
            }
            if ( FtDebug.DEBUG )
            {
                debug.Debug( GetType().FullName + ".ProcessPreUpMouseEvent() exited" );
            }
        }

        protected void ProcessPostUpMouseEvent( IMouseActionInfo action )
        {
            if ( FtDebug.DEBUG )
            {
                debug.Debug( GetType().FullName + ".ProcessPostUpMouseEvent() entered" );
            }
            if ( hitInScrollBar )
                return;

            int size = action.GetEventCount();
            ArrayList args = null;
            IMouseEventInfo firstEvent = action.GetEventInfo( 0 );
            IMouseEventInfo lastEvent = action.GetEventInfo( size - 1 );
            int lastEventModifier = lastEvent.GetModifiers();
            Point p1 = new Point( firstEvent.GetX(), firstEvent.GetY() );
            Point p2 = new Point( lastEvent.GetX(), lastEvent.GetY() );
            int clickCount = action.GetClickCount();

            try
            {
                // The release is hit-tested only for single-click drags and for double clicks that
                // started on a header. Those are the gestures that can reorder or resize, so the
                // resize and reorder flags stay cleared for all others.
                if ( ( action.IsDrag() && clickCount == 1 ) || ( action.GetClickCount() == 2
								&& ( mouseDownInfo.Type == DataGridViewHitTestType.ColumnHeader ||
								mouseDownInfo.Type == DataGridViewHitTestType.RowHeader ||
								mouseDownInfo.Type == DataGridViewHitTestType.TopLeftHeader ) ) )
                    MyOnMouseUp( p2 );

                if ( ( action.IsDrag() && this.isOrderChanged ) || this.isResizeHeader )
                {
                    if ( FtDebug.DEBUG )
                    {
                        debug.Debug( " Came under (action.IsDrag() && this.isOrderChanged || this.isResizeHeader) ");
                    }
                    // With isResizeHeader set, GetActionArgs ignores the point and returns the
                    // List from GetSubitemForResize. With isOrderChanged set, it returns the
                    // reorder pair.
                    clickArgs = GetActionArgs( p1 );
                    args = SetClickArgs( lastEventModifier );

                    if ( this.isOrderChanged )
                    {
                        // A column reorder is recorded as a comment in place of an action, and no
                        // replayable call is produced.
                        MethodSpecification comment = MethodSpecification.Comment( "Reordering of columns is not supported in 7.0 release" );
                        action.SetActionMethodSpecification( comment );
                        return;
                    }
                    else if ( this.isResizeHeader )
                    {
                        args = new ArrayList( 20 );
                        args.AddRange( clickArgs );
                        currentMethod = "drag";
                    }
                }
                else if ( action.GetClickCount() == 2 && this.isResizeHeader  )
                {
                    // A double click on a header border that changes a size is recorded as a drag
                    // to the resulting size. Example: auto-sizing a column to 87 pixels replays as
                    // a drag of its right edge to width 87.
                    args = new ArrayList( 20 );
                    args.AddRange( clickArgs );
                    currentMethod = "drag";
                }
                else if ( action.IsDrag() )
                {
                    if ( FtDebug.DEBUG )
                    {
                        debug.Debug( " Came under (action.IsDrag() ");
                    }
                    // Any other drag is recorded between the first and last event points through
                    // SetDrag.
                    args = SetDrag( action, lastEventModifier, p1, p2 );
                }
                else if ( !( action.IsDrag() ) && ( hitInCheckOrLinkOrComboCell != HitInsideCheckOrLinkOrComboCell.NONE ) )
                {
                    if ( FtDebug.DEBUG )
                    {
                        debug.Debug( " Came under (!(action.IsDrag()) && (hitInCheckOrLinkOrComboCell != HitInsideCheckOrLinkOrComboCell.NONE) ");
                    }
                    // May set currentMethod to setState for a check box content hit, or to click.
                    // A setState keeps that method whatever the click count, because the recorded
                    // state is the one read after all the clicks.
                    clickArgs = this.GetActionArgsForCellSingleClick( p1 );
                    args = SetClickArgs( lastEventModifier );
                    if ( !currentMethod.Equals( "setState" ) )
                    {
                        if ( clickCount > 2 )
                        {
                            currentMethod = "nClick";
                            if ( FtDebug.DEBUG )
                            {
                                debug.Debug( "Recording NClick inside check/combo/link cell\n" );
                            }
                            if ( lastEventModifier != 0 )
                            {
                                // The argument order for nClick is click count, then modifiers
                                // when any are held, then the cell arguments. Example: a triple
                                // click with a modifier gives [3, MouseModifiers, Cell].
                                args.Insert( 0, new MouseModifiers( lastEventModifier ) );
                            }
                            args.Insert( 0, clickCount );
                        }
                        else if ( clickCount == 2 )
                            currentMethod = "doubleClick";
                        else
                            currentMethod = "click";
                    }

                }
                if ( currentMethod != null )
                {
                    if ( FtDebug.DEBUG )
                    {
                        PrintArgs( args );
                    }
                    
                    this.SetMethodSpecification( action, currentMethod, ( ArrayList ) args, this.preDownState );
                }
            }
            catch ( Exception e )
            {
                string message = e.Message;
                throw;
            }
            if ( FtDebug.DEBUG )
            {
                debug.Debug( GetType().FullName + ".ProcessPostUpMouseEvent() exit" );
            }
        }

        void PrintArgs( ArrayList args )
        {
            if ( FtDebug.DEBUG )
            {
                for ( int i = 0; i < args.Count; i++ )
                    debug.Debug( string.Format( "Args[{0}] = {1}", i, args[i] ));
            }
        }

        void CheckForResize()
        {
            if ( mouseDownInfo.Type == DataGridViewHitTestType.ColumnHeader)
            {

            }
        }
        
        ArrayList GetActionArgsForReorder( DataGridViewReorderInfo dgreorderInfo )
        {
            ArrayList keyCol = new ArrayList();

            // The source column is identified by header text when that is unique. When an earlier
            // visible column shares the header, it is identified by its visible display position.
            // The target is always the visible display position reached after the move.
            Subitem srcSubitem = GetSubitemForColumn( dgreorderInfo.SourceColumnIndex );
            if ( srcSubitem is Text )
            {
                Text textSubitem = ( Text ) srcSubitem;
                int index = textSubitem.GetIndex();
                if ( index > 0 )
                {
                    /// This condition arises in case where DataGridViewColumn.HeaderText is empty
                    /// and there are multiple containers. ex.Column Header
                    /// In this special case GetSubitemForColumn(int currentColumnIndex) will return
                    /// Text subitem at column index and not Text at index.This happens so that 
                    /// the Text's index can be identified corretly by FindSubitemForColumnHeader.
                    /// if not either of above and Header is empty string then return Index subitem.
                    srcSubitem = new ColumnHeader( new Index( dgreorderInfo.SourceDisplayIndex ) );
                }
                else
                {
                    srcSubitem = new ColumnHeader( srcSubitem );
                }
            }
            else if ( srcSubitem is Index )
            {
                //Data Grid View Column does not have HeaderText szi.If not, it cannot be recognized correctly later on
                //for various operations ie. resize,sort etc.Hence pass Index of the element as an index in collection
                //Also other remaining non Text enums are returned back appropriately
                srcSubitem = new ColumnHeader( srcSubitem );
            }

            keyCol.Add( srcSubitem );

            // Example: visible columns A, B, C with A dragged after C give
            // [ColumnHeader(Text("A")), ColumnHeader(Index(2))].
            Subitem destSubitem = new ColumnHeader( new Index( dgreorderInfo.TargetDisplayIndex ) );
            if ( destSubitem != null )
                keyCol.Add( destSubitem );

            return keyCol;
        }

        protected override ArrayList GetActionArgs( Point point )
        {
            // Priority order: a pending resize, then a pending reorder, then a hit test at the
            // point. When none of these yields a subitem, the base arguments are used.
            ArrayList returnVals = new ArrayList();

            Subitem subitem = null;
            if ( isResizeHeader )
            {
                subitem = GetSubitemForResize( dgVwResizeInfo );
            }
            else
            {
                if ( isOrderChanged )
                {
                    return GetActionArgsForReorder( dgVwReorderInfo );
                }
                else
                {
                    subitem = GetSubitemAtPoint( point );
                }
            }

            if ( subitem != null )
            {
                returnVals.Add( subitem );
                return returnVals;
            }
            else
                return base.GetActionArgs( point );
        }

        /// <summary>
        /// The cell type comes from the press hit-test, and the subitem from the given point. A
        /// check box content hit records setState with the cell's current state, which is the state
        /// after the click, followed by the Cell. A link content hit records a click on the Cell.
        /// Other hits in these cells, and any combo box hit, record a click with the offset inside
        /// the cell.
        /// </summary>
        ArrayList GetActionArgsForCellSingleClick( Point point )
        {
            ArrayList retVal = new ArrayList();

            Point screenPt = Point.Empty;
            Subitem subitem = GetSubitemAtPoint( point );
            if ( subitem != null && subitem is MelleVan.Ft.Script.Cell)
            {
                DataGridViewCell currCell = myTestObject.Rows[mouseDownInfo.RowIndex].Cells[mouseDownInfo.ColumnIndex];
                if ( currCell is DataGridViewCheckBoxCell || currCell is DataGridViewLinkCell)
                {
                    if ( hitInCheckOrLinkOrComboCell == HitInsideCheckOrLinkOrComboCell.INSIDE_CONTENT_BOUNDS )
                    {
                        if ( currCell is DataGridViewCheckBoxCell )
                        {
                            switch ( getCellCheckedState( ( DataGridViewCheckBoxCell ) ( myTestObject.Rows[mouseDownInfo.RowIndex].Cells[mouseDownInfo.ColumnIndex] ) ) )
                            {
                                case CheckState.Checked:
                                    retVal.Add( MelleVan.Ft.Script.Action.Check() );
                                    break;

                                case CheckState.Unchecked:
                                    retVal.Add( MelleVan.Ft.Script.Action.Uncheck() );
                                    break;

                                case CheckState.Indeterminate:
                                    retVal.Add( MelleVan.Ft.Script.Action.Undetermined() );
                                    break;
                            }
                            currentMethod = "setState";
                            retVal.Add( subitem );
                            return retVal;
                        }
                        else if ( currCell is DataGridViewLinkCell )
                        {
                            currentMethod = "click";
                            retVal.Add( subitem );
                            return retVal;
                        }
                    }
                    else
                    {
                        currentMethod = "click";
                        retVal.Add( subitem );
                        screenPt = myTestObject.PointToClient( point );
                        Rectangle cRect = myTestObject.GetCellDisplayRectangle( currCell.ColumnIndex, currCell.RowIndex, true );
                        // The offset is relative to the cell's top-left corner. Example: a press
                        // at client (130,47) in a cell whose rectangle starts at (100,40) gives
                        // (30,7).
                        retVal.Add( new Point( screenPt.X - cRect.Left, screenPt.Y - cRect.Top ) );
                        return retVal;
                    }
                }
                else if ( currCell is DataGridViewComboBoxCell )
                {
                    currentMethod = "click";
                    retVal.Add( subitem );
                    screenPt = myTestObject.PointToClient( point );
                    Rectangle cRect = myTestObject.GetCellDisplayRectangle( currCell.ColumnIndex, currCell.RowIndex, true );
                    retVal.Add( new Point( screenPt.X - cRect.Left, screenPt.Y - cRect.Top ) );
                    return retVal;
                }
            }
            return base.GetActionArgs( point );
        }

        /// <summary>
        /// Adds nothing, so this grid contributes no data-drivable commands.
        /// </summary>
        protected override void AddDataDrivableCommands( ProxyTestObject proxy, ArrayList commands, int includeChildren )
        {
        }

        /// <summary>
        /// This method can be used to set checkbox state on an instance of the DataGridViewCheckBoxCell dataObject. 
        /// Changes would be reflected only if the DataGridView.CurrentRow property is set to the Row/DataGridViewRow
        /// in which the DataGridViewCheckBoxCell resides.
        /// </summary>
        /// <param name="action"></param>
        /// <example>
        /// <code>
        /// DataGridView.Rows["CustomerID", "ALFKI"].Cell["Select all"].Set( CheckBox.Check );
        /// DataGridView.CurrentRow = DataGridView.Rows["CustomerID", "ALFKI"];
        /// </code>
        /// </example>
        public virtual void SetState( Action action )
        {
            throw new UnsupportedMethodException( this.GetType().Name, "SetState(Action action)" );
        }
        /// <summary>
        /// Seeds a cell info with the content rectangle, so the cached value is used and
        /// GetClippedSubitemRect clips the content area. If nothing is visible, the cell is
        /// scrolled into view and the point is looked up again. When no point is found and the info
        /// is not a scroll subitem, UnableToPerformActionException is thrown.
        /// </summary>
        Point GetContentBoundsCenterPointForCellSubitem( DataGridViewCell cellItem )
        {
            if ( FtDebug.DEBUG )
            {
                debug.Debug(string.Format( "Entered GetContentBoundsCenterPointForCellSubitem with subitem = {0}",cellItem ));
            }
            Point retPoint = Point.Empty;
            Rectangle cellItemBounds = GetCellItemRect( cellItem );

            CellSubitemInfo cellSubItemInfo = new CellSubitemInfo();
            cellSubItemInfo.SetSubitemRect( cellItemBounds );
            cellSubItemInfo.SetNetControl( ( DataGridView )this.theTestObject);
            cellSubItemInfo.SetIndices( cellItem.ColumnIndex, cellItem.RowIndex );

            Rectangle rect = GetClippedSubitemRect( cellSubItemInfo );
            if ( rect.Width != 0 && rect.Height != 0 )
            {
                retPoint = FindSubitemPoint( cellSubItemInfo, rect );
            }
            else
            {
                rect = ScrollIntoView( cellSubItemInfo );
                if ( rect.Width != 0 && rect.Height != 0 )
                {
                    retPoint = FindSubitemPoint( cellSubItemInfo, rect );
                }
                else if ( !IsScrollSubitem( cellSubItemInfo ) )
                    throw new UnableToPerformActionException("No point found for subobject");
            }
            if ( FtDebug.DEBUG )
            {
                debug.Debug(string.Format( "Exit GetContentBoundsCenterPointForCellSubitem with point = {0}" , retPoint));
            }
            return retPoint;
        }
       
        CheckState getCellCheckedState( DataGridViewCheckBoxCell chkCell )
        {
            bool currObjValue = true;
            CheckState retVal = CheckState.Indeterminate;
            // EditedFormattedValue reflects a pending edit. A three-state cell yields a CheckState
            // and a two-state cell yields a bool. Any other value type throws
            // UnsupportedSubitemException.
            object cellObj = chkCell.EditedFormattedValue;
            bool isCheckState = ( cellObj is CheckState );
            if ( isCheckState )
            {
                retVal = ( CheckState ) cellObj;
            }
            else
            {
                isCheckState = ( cellObj is bool );
                if ( isCheckState )
                {
                    // true maps to Checked and false to Unchecked.
                    isCheckState = ( bool ) cellObj;
                    if ( !isCheckState )
                        retVal = CheckState.Unchecked;
                    else
                        if ( isCheckState == currObjValue )
                            retVal = CheckState.Checked;
                }
                else
                    throw new UnsupportedSubitemException( cellObj.ToString() );
            }
            return retVal;
        }

        /// <summary>
        /// Counts the clicks needed to reach the requested state. For three-state cells the code
        /// follows the cycle Checked to Indeterminate to Unchecked to Checked. One step takes one
        /// click and two steps take two clicks. Example: from Unchecked, Undetermined needs 2. A
        /// two-state cell needs one click unless it is already in the requested state. An
        /// already-reached state gives 0, and nothing is clicked.
        /// </summary>
        int GetClickCount( Action action, CheckState chkState, bool threeState )
        {
            int clickCount = 0;
            if ( threeState )
            {
                switch ( chkState )
                {
                    case CheckState.Checked:
                        //Checked - Undetermined - 1
                        //Checked - Check or Check to UnCheck or UnCheck - 2
                        ///Check or UnCheck will toggle twice and reach back the same state
						if ( action.IsUndetermined() )
                            clickCount = 1;
                        else if ( action.IsUncheck() )
                            clickCount = 2;
                        break;

                    case CheckState.Indeterminate:
                        //Undetermined - Check or Check to Uncheck - 2
                        //Undetermined - Undetermined or UnCheck - 1
                        if ( action.IsCheck() )
                            clickCount = 2;
                        else if ( action.IsUncheck() )
                            clickCount = 1;
                        break;

                    case CheckState.Unchecked:
                        if ( action.IsUndetermined() )
                            clickCount = 2;
                        else if ( action.IsCheck() )
                            clickCount = 1;
                        break;
                }
            }
            else
            {
                if ( ( action.IsCheck() && chkState == CheckState.Checked ) || ( action.IsUncheck() && chkState == CheckState.Unchecked ) )
                {
                    //do not change anything.
                }
                else
                    clickCount = 1;
            }
            return clickCount;
        }

        /// <summary>
        /// This method can be used to change the state of the DataGridViewCheckBoxCell. 
        /// The DataGridView.CurrentRow property should be set to the Row/DataGridViewRow having checkBoxCell in order to
        /// make this method work fine.
        /// </summary>
        /// <param name="action"></param>
        /// <param name="item"></param>
        /// <example>
        /// <code>
        /// DataGridView.Rows["CustomerID", "ALFKI"].Cell["Select all"].SetState( CheckBox.Check, DataGridViewCheckBoxCell );
        /// DataGridView.CurrentRow = DataGridView.Rows["CustomerID", "ALFKI"];
        /// </code>
        /// </example>
        public virtual void SetState( Action action, Subitem item )
        {

            // Actions other than Check, Uncheck and Undetermined fall through without doing
            // anything. The subitem must resolve to a check box cell. Undetermined on a cell that
            // is not three-state throws UnsupportedActionException before any click.
            if ( action.IsCheck() || action.IsUncheck() || action.IsUndetermined() )
            {
                if ( item is Cell )
                {
                    ///For the Cell subitem passed find the corresponding columnIndex and rowIndex values. Later on this indices are used to access 
                    ///the datagridview cell. datagridviewchkcell.EditedFormattedValue gives are checked 
                    Cell cell = ( Cell ) item;
                    int columnIndex = FindColumnIndex( cell.GetColumn() );
                    int rowIndex = FindRowIndex(cell.GetRow());
                    DataGridViewCell dgCell = myTestObject.Rows[rowIndex].Cells[columnIndex];
                    if ( dgCell is DataGridViewCheckBoxCell )
                    {
                        DataGridViewCheckBoxCell chkCell = ( DataGridViewCheckBoxCell ) dgCell;
                        bool threeState = chkCell.ThreeState;
                        if ( !( threeState ) && action.IsUndetermined() )
                        {
                            throw new UnsupportedActionException( "Cannot Set Indetermined state as this is not ThreeState checkbox cell" );
                        }

                        CheckState chkState = getCellCheckedState( ( DataGridViewCheckBoxCell ) dgCell );
                        Point screenPt = Point.Empty;
                        Rectangle rect = GetCellItemRect( chkCell );
                        int clickCount = GetClickCount( action, chkState, threeState );


                        // Clicks the centre area of the box, scrolling it into view if needed. Two
                        // clicks are sent as one DoubleClick.
                        screenPt = GetContentBoundsCenterPointForCellSubitem( chkCell );
                        if ( clickCount == 1 )
                            BaseChannelScreen.Click( MouseModifiers.Left(), screenPt );
                        else if ( clickCount == 2 )
                            BaseChannelScreen.DoubleClick( MouseModifiers.Left(), screenPt );

                    }
                    else
                    {
                        throw new UnsupportedActionException( "Cannot perform action on non check box cell type" );
                    }
                }
                else
                {
                    throw new UnsupportedSubitemException( item );
                }
            }
        }
        public virtual void SetState( Action action, Subitem start, Subitem end )
        {
            throw new UnsupportedMethodException( this.GetType().Name, "SetState(Action action, Subitem start, Subitem end)" );
        }

        void MyOnMouseDown( Point pt )
        {
            // Every press starts from cleared state, so nothing from an earlier gesture affects
            // how this one is classified.
            InitializeMembers();
            Point dataGridPt = myTestObject.PointToClient( pt );
            mouseDownInfo = myTestObject.HitTest( dataGridPt.X, dataGridPt.Y );
            if ( mouseDownInfo.Type == DataGridViewHitTestType.HorizontalScrollBar || mouseDownInfo.Type == DataGridViewHitTestType.VerticalScrollBar )
            {
                this.hitInScrollBar = true;
            }
            else if ( mouseDownInfo.Type == DataGridViewHitTestType.ColumnHeader )
            {
                // For a column header press, the sizes of the previous column, the pressed column
                // and the top-left cell are recorded, along with both forms of the display index.
                // MyOnMouseUp compares these values at the release.
                mouseDownprevColumnElementSize = GetPrevColumnElementSize();
                mouseDownColumnElementSize = myTestObject.Columns[mouseDownInfo.ColumnIndex].HeaderCell.Size;
                mouseDownColumnDisplayIndex = myTestObject.Columns[mouseDownInfo.ColumnIndex].DisplayIndex;
                mouseDownColumnDisplayIndexReal = this.getRealDisplayIndexForColumnIndex( mouseDownInfo.ColumnIndex );
                mouseDownprevTopLeftHeaderElementSize = myTestObject.TopLeftHeaderCell.Size;
            }
            else if ( mouseDownInfo.Type == DataGridViewHitTestType.TopLeftHeader )
            {
                mouseDownprevTopLeftHeaderElementSize = myTestObject.TopLeftHeaderCell.Size;
            }
            else if ( mouseDownInfo.Type == DataGridViewHitTestType.RowHeader )
            {
                mouseDownprevRowElementSize = GetPrevRowElementSize();
                mouseDownRowElementSize = myTestObject.Rows[mouseDownInfo.RowIndex].HeaderCell.Size;
                mouseDownprevTopLeftHeaderElementSize = myTestObject.TopLeftHeaderCell.Size;
            }
            else if ( mouseDownInfo.Type == DataGridViewHitTestType.Cell )
            {
                // A cell press records both the previous column and the previous row, because a
                // drag starting in a cell can end up resizing either one.
                mouseDownprevColumnElementSize = GetPrevColumnElementSize();
                mouseDownprevRowElementSize = GetPrevRowElementSize();
                mouseDownprevTopLeftHeaderElementSize = myTestObject.TopLeftHeaderCell.Size;

                if ( mouseDownInfo.ColumnIndex == -1 )
                    mouseDownColumnElementSize = myTestObject.TopLeftHeaderCell.Size;
                else
                {
                    mouseDownColumnElementSize = myTestObject.Columns[mouseDownInfo.ColumnIndex].HeaderCell.Size;
                }
                if ( mouseDownInfo.RowIndex == -1 )
                    mouseDownRowElementSize = myTestObject.TopLeftHeaderCell.Size;
                else
                {
                    mouseDownRowElementSize = myTestObject.Rows[mouseDownInfo.RowIndex].HeaderCell.Size;
                }

                DataGridViewCell currCell = myTestObject.Rows[mouseDownInfo.RowIndex].Cells[mouseDownInfo.ColumnIndex];
                // The content rectangle is client-relative and pt is in screen coordinates, so the
                // rectangle is converted before the test. A combo box cell is always classed as a
                // cell hit.
                if ( currCell is DataGridViewCheckBoxCell || currCell is DataGridViewLinkCell)
                {
                    Rectangle itemBounds = GetCellItemRect( currCell );
                    if ( myTestObject.RectangleToScreen( itemBounds ).Contains( pt ) )
                    {
                        hitInCheckOrLinkOrComboCell = HitInsideCheckOrLinkOrComboCell.INSIDE_CONTENT_BOUNDS;
                    }
                    else
                        hitInCheckOrLinkOrComboCell = HitInsideCheckOrLinkOrComboCell.INSIDE_CELL_BOUNDS;
                }
                else if ( currCell is DataGridViewComboBoxCell  )
                {
                    hitInCheckOrLinkOrComboCell = HitInsideCheckOrLinkOrComboCell.INSIDE_CELL_BOUNDS;
                }
            }
        }

        /// <summary>
        /// NONE: not one of the special cell types. INSIDE_CONTENT_BOUNDS: on the box or link.
        /// INSIDE_CELL_BOUNDS: elsewhere in such a cell, or anywhere in a combo box cell.
        /// </summary>
        private enum HitInsideCheckOrLinkOrComboCell { NONE, INSIDE_CONTENT_BOUNDS, INSIDE_CELL_BOUNDS };

        Size GetPrevRowElementSize()
        {
            Size prevRowElementSize = Size.Empty;
            // Looks for the previous row that is both displayed and visible. When there is none,
            // the top-left header size is used in its place. Example: a press on row 5's header
            // records row 4's header size. If row 4 is 40 pixels high after the drag instead of
            // 22, row 4 was resized.
            int prevRowIndex = myTestObject.Rows.GetPreviousRow(mouseDownInfo.RowIndex, DataGridViewElementStates.Displayed | DataGridViewElementStates.Visible);

            if ( prevRowIndex == -1 )
                prevRowElementSize = myTestObject.TopLeftHeaderCell.Size;
            else
            {
                prevRowElementSize = myTestObject.Rows[prevRowIndex].HeaderCell.Size;
            }
            return prevRowElementSize;
        }

        Size GetPrevColumnElementSize()
        {
            Size prevColumnElementSize = Size.Empty;
            // The previous displayed, visible column in display order is used, or the top-left
            // header when there is none.
            DataGridViewColumn prevCol = myTestObject.Columns.GetPreviousColumn(myTestObject.Columns[mouseDownInfo.ColumnIndex],DataGridViewElementStates.Displayed | DataGridViewElementStates.Visible, DataGridViewElementStates.None);
            if ( prevCol == null )
                prevColumnElementSize = myTestObject.TopLeftHeaderCell.Size;
            else
                prevColumnElementSize = prevCol.HeaderCell.Size;
            return prevColumnElementSize;
        }

        bool IsColumnReorder()
        {
            bool isReorder = false;
            // The pressed column's DisplayIndex, which counts hidden columns, is compared before
            // and after the gesture. Only when it has changed are the visible-only source and
            // target positions recorded.
            if ( this.mouseDownColumnDisplayIndex == myTestObject.Columns[mouseDownInfo.ColumnIndex].DisplayIndex )
            {
                if ( FtDebug.DEBUG )
                    debug.Debug( "......No Reordering of Columns......" );
            }
            else
            {
                int realMouseUpDisplayIndex = this.getRealDisplayIndexForColumnIndex( mouseDownInfo.ColumnIndex );
                dgVwReorderInfo = new DataGridViewReorderInfo( this.mouseDownColumnDisplayIndexReal,
                    realMouseUpDisplayIndex,
                    myTestObject.Columns[mouseDownInfo.ColumnIndex].HeaderText,
                    mouseDownInfo.ColumnIndex );
                if ( FtDebug.DEBUG )
                    debug.Debug( string.Format( "......Column {0} reordered from display index ={1} to {2}......", myTestObject.Columns[mouseDownInfo.ColumnIndex].HeaderText, this.mouseDownColumnDisplayIndexReal, realMouseUpDisplayIndex ));
                isReorder = true;
            }
            return isReorder;
        }

        /// <summary>
        /// Returns false when either hit has no column. For a release on the same column, a changed
        /// width means that column was resized to its width at the release. An unchanged width
        /// leads to a check of the previous column, or the top-left header for the first displayed
        /// column, against its width at the press, which catches a drag on the left border. For
        /// different columns, the pressed column's width now is compared with its width at the
        /// press.
        /// </summary>
        bool CheckForColumnResize()
        {
            if ( mouseUpInfo.ColumnIndex == -1 || mouseDownInfo.ColumnIndex == -1 )
                return false;
            bool isResize = true;

            if ( mouseUpInfo.ColumnIndex == mouseDownInfo.ColumnIndex )
            {
                if ( mouseDownColumnElementSize.Width == mouseUpColumnElementSize.Width )
                {
                    Size prevCol = Size.Empty;
                    DataGridViewCell currDisplayedCell = null;
                    if ( myTestObject.Columns[mouseUpInfo.ColumnIndex].DisplayIndex == 0 )
                    {
                        prevCol = myTestObject.TopLeftHeaderCell.Size;
                        currDisplayedCell = myTestObject.TopLeftHeaderCell;
                    }
                    else
                    {
                        DataGridViewColumn prevDgvCol = myTestObject.Columns.GetPreviousColumn(myTestObject.Columns[mouseUpInfo.ColumnIndex], DataGridViewElementStates.Displayed | DataGridViewElementStates.Visible, DataGridViewElementStates.None);
                        if ( prevDgvCol == null )
                        {
                            prevCol = myTestObject.TopLeftHeaderCell.Size;
                            currDisplayedCell = myTestObject.TopLeftHeaderCell;
                        }
                        else
                        {
                            prevCol = prevDgvCol.HeaderCell.Size;
                            currDisplayedCell = prevDgvCol.HeaderCell;
                        }
                    }

                    if ( prevCol.Width == this.mouseDownprevColumnElementSize.Width )
                    {
                        if ( FtDebug.DEBUG )
                            debug.Debug( "......No Resizing of Columns......" );
                        isResize = false;
                    }
                    else
                    {
                        // Column -1 means the previous element is the top-left header, so its
                        // change is recorded as a right-edge resize of that header instead of a
                        // column resize.
                        if ( currDisplayedCell.ColumnIndex == -1 )
                        {
                            dgVwResizeInfo = new DataGridViewResizeInfo( DataGridViewResizeInfo.ResizeComponent.TopLeftHeader,
                                DataGridViewResizeInfo.ResizeDirection.RightEdge, prevCol.Width, -1, "TopLeftHeaderCell" );
                            if ( FtDebug.DEBUG )
                                debug.Debug( string.Format( "......TopLeftHeader Cell resized from width ={0} to {1}......", this.mouseDownprevColumnElementSize.Width, prevCol.Width ));
                        }
                        else
                        {
                            dgVwResizeInfo = new DataGridViewResizeInfo( DataGridViewResizeInfo.ResizeComponent.ColumnHeader,
                                DataGridViewResizeInfo.ResizeDirection.RightEdge, prevCol.Width, currDisplayedCell.ColumnIndex,
                                myTestObject.Columns[currDisplayedCell.ColumnIndex].HeaderText );
                            if ( FtDebug.DEBUG )
                                debug.Debug( string.Format( "......Column {0} resized from width ={1} to {2}......", myTestObject.Columns[currDisplayedCell.ColumnIndex].HeaderText 
                                    , mouseDownprevColumnElementSize.Width, prevCol.Width ));
                        }
                    }
                }
                else
                {
                    dgVwResizeInfo = new DataGridViewResizeInfo( DataGridViewResizeInfo.ResizeComponent.ColumnHeader,
                        DataGridViewResizeInfo.ResizeDirection.RightEdge, mouseUpColumnElementSize.Width, mouseDownInfo.ColumnIndex,
                        myTestObject.Columns[mouseDownInfo.ColumnIndex].HeaderText );
                    if ( FtDebug.DEBUG )
                        debug.Debug( string.Format( "......Column {0} resized from width ={1} to {2}......", myTestObject.Columns[mouseDownInfo.ColumnIndex].HeaderText 
                        , mouseDownColumnElementSize.Width, mouseUpColumnElementSize.Width ));
                }
            }
            else
            {
                if ( FtDebug.DEBUG ) debug.Debug( "......Column Index differs for MouseUp and MouseDownInfo......" );
                if ( this.mouseDownColumnElementSize.Width == this.myTestObject.Columns[mouseDownInfo.ColumnIndex].HeaderCell.Size.Width )
                {
                    isResize = false;
                    if ( FtDebug.DEBUG )
                        debug.Debug( "......No Resizing of Columns......" );
                }
                else
                {
                    dgVwResizeInfo = new DataGridViewResizeInfo( DataGridViewResizeInfo.ResizeComponent.ColumnHeader,
                        DataGridViewResizeInfo.ResizeDirection.RightEdge, this.myTestObject.Columns[mouseDownInfo.ColumnIndex].HeaderCell.Size.Width, mouseDownInfo.ColumnIndex,
                        this.myTestObject.Columns[mouseDownInfo.ColumnIndex].HeaderText );
                    if ( FtDebug.DEBUG )
                        debug.Debug( string.Format( "3......Column {0} resized from width ={1} to {2}......", mouseDownInfo.ColumnIndex, mouseDownColumnElementSize.Width, myTestObject.Columns[mouseDownInfo.ColumnIndex].HeaderCell.Size.Width ));
                }
            }
            return isResize;
        }

        bool IsRowReorder()
        {
            return false;
        }

        /// <summary>
        /// Row counterpart of CheckForColumnResize. One difference: the neighbour checked is the
        /// row at index minus one, or the top-left header for row 0, rather than the previous
        /// displayed row.
        /// </summary>
        bool CheckForRowResize()
        {
            if ( mouseDownInfo.RowIndex == -1 || mouseUpInfo.RowIndex == -1 )
                return false;

            bool isResize = true;
            if ( mouseUpInfo.RowIndex == mouseDownInfo.RowIndex )
            {
                if ( mouseDownRowElementSize.Height == mouseUpRowElementSize.Height )
                {
                    DataGridViewCell cellToResize = null;
                    if ( mouseUpInfo.RowIndex == 0 )
                    {
                        cellToResize = this.myTestObject.TopLeftHeaderCell;
                    }
                    else
                    {
                        cellToResize = this.myTestObject.Rows[mouseUpInfo.RowIndex - 1].HeaderCell;
                    }

                    if ( cellToResize.Size.Height == this.mouseDownprevRowElementSize.Height )
                    {
                        if ( FtDebug.DEBUG )
                        {
                            debug.Debug( "......No Resizing of Rows......" );
                            debug.Debug( string.Format( "Row{0}: mouseDownHeight={1},mouseUpHeight={2}", mouseUpInfo.RowIndex, mouseDownRowElementSize.Height, mouseUpRowElementSize.Height ));
                            debug.Debug( string.Format( "Row{0}: mouseDownHeight={2},mouseUpHeight={1}", cellToResize.RowIndex, cellToResize.Size.Height, mouseDownprevRowElementSize.Height ));
                        }
                        isResize = false;
                    }
                    else
                    {
                        // Row -1 means the top-left header changed height, so it is recorded as a
                        // bottom-edge resize of that header.
                        if ( cellToResize.RowIndex == -1 )
                        {
                            dgVwResizeInfo = new DataGridViewResizeInfo( DataGridViewResizeInfo.ResizeComponent.TopLeftHeader,
                                DataGridViewResizeInfo.ResizeDirection.BottomEdge, cellToResize.Size.Height, -1,
                                "TopLeftHeaderCell" );
                            if ( FtDebug.DEBUG )
                                debug.Debug( string.Format( "......TopLeftHeader Cell resized from height ={0} to {1}......", this.mouseDownprevRowElementSize.Height, cellToResize.Size.Height ));
                        }
                        else
                        {
                            dgVwResizeInfo = new DataGridViewResizeInfo( DataGridViewResizeInfo.ResizeComponent.RowHeader,
                                DataGridViewResizeInfo.ResizeDirection.BottomEdge, cellToResize.Size.Height, cellToResize.RowIndex,
                                cellToResize.RowIndex.ToString() );
                            if ( FtDebug.DEBUG )
                                debug.Debug( string.Format( "1......Row {0} resized from height ={1} to {2}......", cellToResize.RowIndex,  this.mouseDownprevRowElementSize.Height, cellToResize.Size.Height ));
                        }
                    }
                }
                else
                {
                    dgVwResizeInfo = new DataGridViewResizeInfo( DataGridViewResizeInfo.ResizeComponent.RowHeader,
                        DataGridViewResizeInfo.ResizeDirection.BottomEdge, mouseUpRowElementSize.Height, mouseDownInfo.RowIndex,
                        mouseDownInfo.RowIndex.ToString() );
                    if ( FtDebug.DEBUG )
                        debug.Debug( string.Format( "2......Row {0} resized from height ={1} to {2}......", mouseDownInfo.RowIndex, mouseDownRowElementSize.Height, mouseUpRowElementSize.Height ));
                }
            }
            else
            {
                if ( FtDebug.DEBUG ) debug.Debug( "......Row Index differs for MouseUp and MouseDownInfo......" );
                if ( this.mouseDownRowElementSize.Height == this.myTestObject.Rows[mouseDownInfo.RowIndex].HeaderCell.Size.Height )
                {
                    isResize = false;
                    if ( FtDebug.DEBUG )
                        debug.Debug( "......No Resizing of Rows......" );
                }
                else
                {
                    dgVwResizeInfo = new DataGridViewResizeInfo( DataGridViewResizeInfo.ResizeComponent.RowHeader,
                        DataGridViewResizeInfo.ResizeDirection.BottomEdge, this.myTestObject.Rows[mouseDownInfo.RowIndex].HeaderCell.Size.Height, mouseDownInfo.RowIndex,
                        mouseDownInfo.RowIndex.ToString() );
                    if ( FtDebug.DEBUG )
                        debug.Debug( string.Format( "3......Row {0} resized from height ={1} to {2}......", mouseDownInfo.RowIndex, mouseDownRowElementSize.Height, myTestObject.Rows[mouseDownInfo.RowIndex].HeaderCell.Size.Height ));
                }
            }
            return isResize;
        }

        bool CheckForTopLeftHeaderResize()
        {
            bool isResize = true;
            // A width change is checked before a height change, so if both changed only the width
            // is recorded. The top-left cell's width follows the row header width and its height
            // follows the column header height, so those band changes are caught here.
            if ( this.mouseDownprevTopLeftHeaderElementSize.Width != myTestObject.TopLeftHeaderCell.Size.Width )
            {
                dgVwResizeInfo = new DataGridViewResizeInfo( DataGridViewResizeInfo.ResizeComponent.TopLeftHeader,
                    DataGridViewResizeInfo.ResizeDirection.RightEdge, myTestObject.TopLeftHeaderCell.Size.Width, -1,
                    "TopLeftHeaderCell" );
                if ( FtDebug.DEBUG )
                    debug.Debug( string.Format( "......TopLeftHeader Cell resized from width ={0} to {1}......", this.mouseDownprevTopLeftHeaderElementSize.Width, myTestObject.TopLeftHeaderCell.Size.Width ));
            }
            else if ( this.mouseDownprevTopLeftHeaderElementSize.Height != myTestObject.TopLeftHeaderCell.Size.Height )
            {
                dgVwResizeInfo = new DataGridViewResizeInfo( DataGridViewResizeInfo.ResizeComponent.TopLeftHeader,
                    DataGridViewResizeInfo.ResizeDirection.BottomEdge, myTestObject.TopLeftHeaderCell.Size.Height, -1,
                    "TopLeftHeaderCell" );
                if ( FtDebug.DEBUG )
                    debug.Debug( string.Format( "......TopLeftHeader Cell resized from height ={0} to {1}......", this.mouseDownprevTopLeftHeaderElementSize.Height, myTestObject.TopLeftHeaderCell.Size.Height ));
            }
            else
            {
                if ( FtDebug.DEBUG ) debug.Debug( "......No Resizing of TopLeftHeaderCell......" );
                isResize = false;
            }
            return isResize;
        }

        void InitializeMembers()
        {
            // Clears every field a recording phase reads, including currentMethod. This method
            // runs at the start of each press.
            currentMethod = null;
            mouseDownInfo = null;
            mouseUpInfo = null;
            this.dgVwReorderInfo = null;
            this.dgVwResizeInfo = null;
            isOrderChanged = false;
            isResizeHeader = false;
            hitInScrollBar = false;
            mouseDownprevColumnElementSize = Size.Empty;
            mouseDownprevRowElementSize = Size.Empty;
            mouseDownprevTopLeftHeaderElementSize = Size.Empty;

            mouseDownColumnElementSize = Size.Empty;
            mouseDownRowElementSize = Size.Empty;
            mouseUpColumnElementSize = Size.Empty;
            mouseUpRowElementSize = Size.Empty;
            hitInCheckOrLinkOrComboCell = HitInsideCheckOrLinkOrComboCell.NONE;
            this.mouseDownColumnDisplayIndex = -1;
        }
        void MyOnMouseUp( Point pt )
        {
            Point dataGridPt = myTestObject.PointToClient( pt );
            mouseUpInfo = myTestObject.HitTest( dataGridPt.X, dataGridPt.Y );

            if ( FtDebug.DEBUG )
            {
                debug.Debug( string.Format( "......Mouse Down Info :{0}......", mouseDownInfo ));
                debug.Debug( string.Format( "......Mouse Up Info :{0}......", mouseUpInfo ));
            }
            // Presses outside cells and headers, such as on scroll bars or empty space, leave both
            // flags false.
            if ( mouseDownInfo.Type != DataGridViewHitTestType.Cell && mouseDownInfo.Type != DataGridViewHitTestType.ColumnHeader
                && mouseDownInfo.Type != DataGridViewHitTestType.RowHeader && mouseDownInfo.Type != DataGridViewHitTestType.TopLeftHeader )
            {
                if ( FtDebug.DEBUG ) debug.Debug(string.Format( "......isOrderedChange = {0}, isResizeHeader = {1}......",isOrderChanged,isResizeHeader ));
                return;
            }

            // A reorder can only be detected when both the press and the release are on column
            // headers. In that case the size checks are skipped.
            if( mouseDownInfo.Type == DataGridViewHitTestType.ColumnHeader && mouseUpInfo.Type == DataGridViewHitTestType.ColumnHeader)
            {
                this.isOrderChanged = IsColumnReorder();
            }

            if ( !( isOrderChanged ) )
            {
                if ( mouseUpInfo.ColumnIndex == -1 )
                    mouseUpColumnElementSize = myTestObject.TopLeftHeaderCell.Size;
                else
                {
                    mouseUpColumnElementSize = myTestObject.Columns[mouseUpInfo.ColumnIndex].HeaderCell.Size;
                }
                if ( mouseUpInfo.RowIndex == -1 )
                    mouseUpRowElementSize = myTestObject.TopLeftHeaderCell.Size;
                else
                {
                    mouseUpRowElementSize = myTestObject.Rows[mouseUpInfo.RowIndex].HeaderCell.Size;
                }

                // A top-left header size change is checked first for every gesture, because a drag
                // of the row header width or the column header height can start on any header or
                // cell.
                isResizeHeader = this.CheckForTopLeftHeaderResize();
                if ( !( isResizeHeader ) )
                {
                    if ( mouseDownInfo.Type == mouseUpInfo.Type )
                    {
                        switch ( mouseUpInfo.Type )
                        {
                            case DataGridViewHitTestType.ColumnHeader:
                                isResizeHeader = this.CheckForColumnResize();
                                break;
                            case DataGridViewHitTestType.RowHeader:
                                isResizeHeader = this.CheckForRowResize();
                                break;
                            case DataGridViewHitTestType.TopLeftHeader:
                                isResizeHeader = this.CheckForTopLeftHeaderResize();
                                break;
                            case DataGridViewHitTestType.Cell:
                                // A drag within cells is checked as a column resize first and as a
                                // row resize only if no column changed.
                                isResizeHeader = this.CheckForColumnResize();
                                if ( !isResizeHeader )
                                    isResizeHeader = this.CheckForRowResize();
                                break;
                        }
                    }
                    else if ( mouseDownInfo.Type == DataGridViewHitTestType.TopLeftHeader )
                    {
                        isResizeHeader = this.CheckForTopLeftHeaderResize();
                    }
                    else if ( mouseDownInfo.ColumnIndex == mouseUpInfo.ColumnIndex && mouseDownInfo.RowIndex == mouseUpInfo.RowIndex )
                    {
                        if ( FtDebug.DEBUG ) debug.Debug( "......Resizing of both can happen......" );
                        isResizeHeader = this.CheckForColumnResize();
                        if ( !isResizeHeader )
                        {
                            isResizeHeader = this.CheckForRowResize();
                        }
                    }
                    else if ( mouseDownInfo.ColumnIndex == mouseUpInfo.ColumnIndex )
                    {
                        if ( FtDebug.DEBUG ) debug.Debug( "......Resizing of only Column can happen......" );
                        isResizeHeader = this.CheckForColumnResize();
                    }
                    else if ( mouseDownInfo.RowIndex == mouseUpInfo.RowIndex )
                    {
                        if ( FtDebug.DEBUG ) debug.Debug( "......Resizing of only Row can happen......" );
                        isResizeHeader = this.CheckForRowResize();
                    }
                    else
                    {
                        if ( FtDebug.DEBUG ) debug.Debug( "......No Resizing or Reordering,Simple Drag can happen......" );
                    }
                }
            }
            if ( FtDebug.DEBUG ) debug.Debug(string.Format( "......isOrderedChange = {0}, isResizeHeader = {1}......",isOrderChanged,isResizeHeader )  );
        }

        /// <summary>
        /// Holds a column move in visible-only display positions, together with the collection
        /// index of the moved column. GetActionArgsForReorder reads the source column index and
        /// both positions.
        /// </summary>
        internal class DataGridViewReorderInfo
        {
            int sourceIndex;//SourceDisplayIndex;
            int targetIndex;//TargetDisplayIndex;
            string name = string.Empty;
            int sourceColumnIndex = -1;

            public DataGridViewReorderInfo()
            {
            }

            public DataGridViewReorderInfo( int srcIndex, int trgIndex, string elementName, int srcColIndex )
            {
                sourceIndex = srcIndex;
                targetIndex = trgIndex;
                name = elementName;
                sourceColumnIndex = srcColIndex;
            }

            public int SourceDisplayIndex
            {
                get
                {
                return sourceIndex;
                }
                set
                {
                    sourceIndex = value;
                }
            }
            public int SourceColumnIndex
            { 
                get
                {
                    return sourceColumnIndex;
                }
                set
                {
                    sourceColumnIndex = value;
                }
            }

            public int TargetDisplayIndex
            {
                get
                {
                return targetIndex;
                }

                set
                {
                    targetIndex = value;
                }
            }

            public string ComponentName
            {
                get
                {
                return name;
                }
                set
                {
                    name = value;
                }
            }
        }

        /// <summary>
        /// Describes one resize. resizeValue is the new absolute size in pixels: the width for
        /// RightEdge and the height for BottomEdge. resizeComponentIndex is a column or row index,
        /// or -1 for the top-left header.
        /// </summary>
        internal class DataGridViewResizeInfo
        {
            public int resizeValue;
            public enum ResizeComponent { ColumnHeader, RowHeader, TopLeftHeader };
            public enum ResizeDirection { RightEdge, BottomEdge };
            public ResizeComponent resizeComponent;
            public ResizeDirection resizeDirection;
            public int resizeComponentIndex;
            public string resizeComponentName = string.Empty;

            public DataGridViewResizeInfo()
            {
            }

            public DataGridViewResizeInfo( ResizeComponent elementToResize, ResizeDirection direction, int resizeValue,
                int resizeComponentIndex, string elementName )
            {

                resizeComponent = elementToResize;
                this.resizeComponentIndex = resizeComponentIndex;
                resizeComponentName = elementName;
                resizeDirection = direction;
                this.resizeValue = resizeValue;
            }

            public override string ToString()
            {
                return string.Format( "{0} at index {1} and header name = {4} is Resized in {2} direction with value = {3}",
                    resizeComponent, resizeComponentIndex, resizeDirection, resizeValue, resizeComponentName );
            }
        }

        private class AccChildrenRunnable : ChannelRunnable
        {
            private MelleVan.Ft.Domain.Win.IWinControl ctrl;

            public AccChildrenRunnable( MelleVan.Ft.Domain.Win.IWinControl ctrl )
            {
                this.ctrl = ctrl;
            }

            public override object Send()
            {
                return ctrl.AccessibleChildren;
            }
        }

        private MelleVan.Ft.Script.Subitem GetScrollbarSubitem( Point screenPoint, bool bHorizontal )
        {
            MelleVan.Ft.Script.Subitem retSubItem = null;
            int index ;
            for ( index = 0; index < myTestObject.Controls.Count; index++ )
            {
                if ( bHorizontal )
                {
                    if ( myTestObject.Controls[index] is HScrollBar )
                    {
                        HScrollBar hScrollBar = ( HScrollBar ) myTestObject.Controls[index];
                        retSubItem = new Position( hScrollBar.Value );
                        break;
                    }
                }
                else if ( myTestObject.Controls[index] is VScrollBar )
                {
                    VScrollBar vScrollBar = ( VScrollBar ) myTestObject.Controls[index];
                    retSubItem = new Position( vScrollBar.Value );
                    break;
                }
            }
            return retSubItem;
        }
    }
}
