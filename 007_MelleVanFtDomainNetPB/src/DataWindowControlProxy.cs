/*
 * Records and replays user interaction with a DataWindow control for a test-automation framework.
 * While recording, a mouse event's screen point goes to GetSubitemAtPoint, which picks a handler
 * by the band under the mouse and yields a Header, a Cell, a scroll Location or null;
 * GetActionArgs packs that result as the click arguments. During playback, FindSubitem turns a
 * subitem back into a client pixel rectangle: it reads the control's Describe strings in
 * DataWindow units and converts them to pixels, and ScrollIntoView scrolls the target row into
 * view before that. GetTestData saves the control's contents to a tab-separated temp file, parses
 * it into the shared DataWindowData list and builds a comparison table from it. All queries and
 * changes go through myTestObject, the wrapper built in the constructor.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using System.Drawing;
using System.Collections;
using System.Diagnostics;
using System.Text;
using System.IO;
using MelleVan.Ft.Domain;
using MelleVan.Ft.Domain.IE;
using MelleVan.Ft.Domain.Impl;
using MelleVan.Ft.Domain.Win;
using MelleVan.Ft.Explorer;
using MelleVan.Ft.Script;
using MelleVan.Ft.Sys;
using MelleVan.Ft.Sys.Graphical;
using MelleVan.Ft.UI.Document;
using MelleVan.Ft.UI.Document.HTML;
using MelleVan.Ft.Util;
using MelleVan.Ft.Vp;
using MelleVan.Ft.Vp.Impl;
using MelleVan.Ft.Util.Method;

namespace MelleVan.Ft.Domain.Net.PB
{
    using Point = System.Drawing.Point;
    using Rectangle = System.Drawing.Rectangle;
    using Screen = MelleVan.Ft.Sys.Graphical.Screen;
    using Message = MelleVan.Ft.Util.Message;
    using Object = System.Object;

    /// <summary>
    /// Proxy for the DataWindow control.
    /// Provides a number of methods that support the recording engine.
    /// </summary>
    [ThreadingModel(ThreadingModel.BOTH_APARTMENTED)]
    public class DataWindowControlProxy : ControlWithSubobjectsProxy //NetControlProxy
    {

        #region test data type definitions
        /// <summary>
        /// Keys for the two test data types; GetTestDataTypes publishes them and GetTestData
        /// switches on them, so both places must use these same strings.
        /// </summary>
        private const string TESTDATA_ALL_DATA = "alldata";
        private const string TESTDATA_CURRENT_ROW = "currentrow";
        /// <summary>
        /// Wrapper around the raw test object; every Describe, Modify, scroll and save call in this
        /// class goes through it.
        /// </summary>
        private DataWindowWrapper myTestObject;
        /// <summary>
        /// Lines of the parsed data file, each a string array split on tabs, with index 0 holding
        /// the header line; it is replaced on every ParseDataWindowDataFile call and read by
        /// getDataWindowRowAt, so it only holds data after GetTestData has parsed a file.
        /// </summary>
        private ArrayList DataWindowData ;
        private FtDebug debug = new FtDebug("DataWindow");
        /// <summary>
        /// Localized descriptions paired with the test data type keys in GetTestDataTypes.
        /// </summary>
        private readonly string TESTDATA_ALL_DATA_DESCRIPTION = Message.Fmt("pb.dotnet.datawindow.datavp_alldata"); //$NON-NLS-1$
        private readonly string TESTDATA_CURRENT_ROW_DESCRIPTION = Message.Fmt("pb.dotnet.datawindow.datavp_currentrow"); //$NON-NLS-1$
        #endregion


        #region "Subitem" Information

        /// <summary>
        /// Keys for the private Describe(DWObject) helper; its switch has no case for Detail_Width,
        /// so that key yields null.
        /// </summary>
        public enum DWObject { Detail_Height, Detail_Width, Header_Height, Horizontal_Scroll_Position };

        // Cache DataWindow subitem information
        // Added subitem object to know what exactly subitem we are dealing with.
        public class DataWindowSubitemInfo : DataGridSubitemInfo
        {
            /// <summary>
            /// The subitem this info was computed for; ScrollIntoView reads it back to recover the
            /// Cell and its row.
            /// </summary>
            private Subitem subitem;

            public void SetSubitem(Subitem subitem)
            {
                this.subitem = subitem;
            }

            public Subitem GetSubitem()
            {
                return subitem;
            }
        }
        #endregion


        /// <summary>
        /// Channel runnable that, when sent, clicks with the left button at a point and then throws
        /// SubitemNotFoundException for the stored subitem.
        /// </summary>
        private class SubItemNotFoundRunnable : ChannelRunnable
        {
            private static FtDebug debugChannel = new FtDebug("channel");
            private static FtDebug debugProxy = new FtDebug("proxy");
            private Subitem subitem;
            private Point itemRect;
            /// <summary>
            /// The default of 1 is always overwritten by the constructor argument.
            /// </summary>
            private int numClicks = 1;
            public SubItemNotFoundRunnable(Subitem subitem, Point itemRect, int numClicks)
                : base()
            {
                this.subitem = subitem;
                this.itemRect = itemRect;
                this.numClicks = numClicks;
            }

            public override Object Send()
            {
                if (FtDebug.DEBUG)
                {
                    debugChannel.Debug("DataWindowControl proxy running PostActionRequest: SetPositionRunnable"); //$NON-NLS-1$
                    debugProxy.Debug("DataWindowControl proxy running PostActionRequest: SetPositionRunnable"); //$NON-NLS-1$
                }
                // Simulate Left button click This is not really needed. But cleans up the failed state
                // where the mouse button stays pressed 
                Screen screen = Screen.Get();
                // The click count and position come from the constructor; itemRect is a Point, so
                // its X and Y are used directly as the click location.
                screen.NClick(numClicks, MouseModifiers.Left(), new Point(itemRect.X, itemRect.Y));

                // Send never returns normally; the exception is raised after the click has been
                // performed.
                throw new SubitemNotFoundException(this.subitem);
            }
        }

        public DataWindowControlProxy(NetTestDomainImplementation domain, IChannel channel, Object theTestObject)
            : base(domain, channel, theTestObject)
        {
            // Wrapping happens once here, so all later calls share this one wrapper instance.
            myTestObject = new DataWindowWrapper(theTestObject);
        }

        public override bool ShouldBeMapped()
        {
            // Every DataWindow is mapped, regardless of its state.
            return true;
        }

        public override String GetDescriptiveName()
        {
            // The wrapper's text is preferred; an empty or null text falls back to the control's
            // Name.
            String name = myTestObject.GetText();
            if (name == null || name.Length == 0)
            {
                name = ((Control)this.theTestObject).Name;
            }
            // Only a null name falls back to the base; an empty Name string is still passed to
            // GetIdentifier together with the value 128.
            return name == null ? base.GetDescriptiveName() : ProxyUtilities.GetIdentifier(name, 128);
        }

        public override String GetRole()
        {
            // Role is a fixed string.
            return "Net";
        }

        /// <summary>
        /// Called when a click is recorded on the proxy's test object. The default implementation of this method 
        /// performs no analysis and directly records the user's interaction with the test object.
        /// </summary>
        /// <param name="action"></param>
        protected override void ProcessPreDownMouseEvent(IMouseActionInfo action)
        {
            // The first event is the mouse-down and the last event supplies the modifier keys, so
            // a click with a key held at release records those modifiers.
            IMouseEventInfo firstEvent = action.GetMouseDown();
            int lastClick = action.GetEventCount() - 1;
            IMouseEventInfo lastEvent = action.GetEventInfo(lastClick);
            // The mouse-down position is used, so the recorded target is where the button went
            // down even if it was released elsewhere.
            Point point = new System.Drawing.Point(firstEvent.GetX(), firstEvent.GetY());


            // clickArgs is either the subitem, the subitem plus an offset inside an editable cell,
            // or a client point when no subitem was found.
            this.clickArgs = GetActionArgs(point);

            // The arguments are cached together with the screen point they were computed from.
            SetRecordCache(clickArgs, point);

            // The method and the flags are both set before SetMethodSpecification so it receives
            // the state as it was before the button went down.
            currentMethod = MethodName.Click;
            preDownState = this.GetScriptCommandFlags();



            // Builds the recorded click from the method name, the arguments for the last event's
            // modifiers, and the flags captured above.
            this.SetMethodSpecification(action, currentMethod, SetClickArgs(lastEvent.GetModifiers()), preDownState);


        }

        protected override ArrayList GetActionArgs(System.Drawing.Point point)
        {
            // The returned list has one of three shapes: [subitem], [cell, offset] for an editable
            // column, or [client point] when no subitem is under the mouse.
            ArrayList loc = new ArrayList();
            // A default Point is empty; it stays empty unless an editable cell offset is found.
            Point pointWRTCell = new Point();
            Subitem subitem = this.GetSubitemAtPoint(point);
            if (subitem != null)
            {
                loc.Add(subitem);


                if (subitem is Cell)
                {
                    // Added to support columns of an editable datawindow.
                    // This will call function to get the relative point.
                    pointWRTCell = this.getPointWrtCell(point);
                    // getPointWrtCell returns Point.Empty for columns that are not editable, so
                    // only editable cells get an offset; an offset of exactly (0,0) is also empty
                    // and is left out.
                    if (!pointWRTCell.IsEmpty)
                    {
                        loc.Add(new Point(pointWRTCell.X, pointWRTCell.Y));
                    }

                }


            }
            else
            {
                // No subitem means the click is recorded on the control itself; for example, a
                // screen point that maps to client (40, 12) gives a list holding only Point(40,
                // 12).
                Point localPoint = ((Control)theTestObject).PointToClient(point);
                loc.Add(new Point(localPoint.X, localPoint.Y));
            }

            return loc;
        }
        public override void ProcessMouseEvent(IMouseActionInfo action)
        {
            if (FtDebug.DEBUG) debug.Verbose("Process Mouse Event: event=" + action.GetEventState());

            // Reset on each event so a method left from an earlier event is not carried over.
            currentMethod = null;

            switch (action.GetEventState())
            {
                case IMouseActionInfo.PRE_DOWN:
                    // Single clicks are recorded at press time; the pre-up branch handles only
                    // other cases, so a single click is not recorded twice.
                    if (action.GetClickCount() == 1)
                        ProcessPreDownMouseEvent(action);
                    break;
                case IMouseActionInfo.PRE_UP:
                    // process the mouse event for multiple clicks or drags
                    if (action.GetClickCount() != 1 || action.IsDrag())
                        ProcessPreUpMouseEvent(action);
                    break;
                case IMouseActionInfo.HOVER:
                    // Hover events are passed on whatever their click count.
                    ProcessHoverMouseEvent(action);
                    break;
            }
            // All other types of mouse event, should not be recorded.
        }


        public override Hashtable GetProperties()
        {
            // The attributes query is not inside the try block, so a failure there propagates out
            // of GetProperties.
            string datawindowspec = myTestObject.Describe("DataWindow.Attributes");
            string[] attributes = datawindowspec.Split(new char[] { '\t' });
            string processingSpec;

            try
            {
                // A failing processing query is caught, so property retrieval still reaches the
                // base call below.
                processingSpec = myTestObject.Describe("DataWindow.processing");
            }
            catch (Exception ex)
            {
                string msg = ex.Message;
            }



            // The returned table comes from the base implementation.
            return base.GetProperties();
        }

        /// <summary>
        /// Returns the client coordinate of the specified header
        /// </summary>
        /// <param name="header"></param>
        /// <returns></returns>
        SubitemInfo findSubitemForHeader(Header header)
        {
            // Headers are sometimes represented as Names or Substrings    
            DataWindowControlProxy.DataWindowSubitemInfo subitemInfo = new DataWindowControlProxy.DataWindowSubitemInfo();
            // Only headers wrapping a Name can be located; any other header content throws below.
            Subitem textSubitem = header.GetHeader();

            Name columnName = new Name("");

            if (textSubitem is Name)
                columnName = (Name)header.GetHeader();
            else
                throw new Exception(Message.Fmt("pb.dotnet.datawindow.headernotname.exception"));

            // The column's DataWindow object supplies the name used in the Describe queries of
            // GetCellRect.
            dwObjectWrapper dwObj = myTestObject.Get_dwObject(columnName.GetName());


            // The rectangle is the object's own x, y, width and height in DataWindow units; no
            // scroll position is applied to headers.
            System.Drawing.Rectangle clientRect = GetCellRect(dwObj.Name);

            System.Drawing.Rectangle clientRectPx;
            // Each coordinate is converted on its own axis; for example, a unit rectangle (200, 8,
            // 300, 60) becomes pixels with X and width converted along X and Y and height along Y.
            clientRectPx = ConverRectFromUnitToPixel(clientRect);
            subitemInfo.SetSubitemRect(clientRectPx);
            subitemInfo.SetNetControl(myTestObject);
            /* Added subitem object to know what exactly subitem we are dealing with.
             * Becasue different subitems need to be dealt with differently while playing back.
            */
            subitemInfo.SetSubitem(header);
            // The stored header lets playback know which kind of subitem this rectangle belongs
            // to.
            return subitemInfo;
        }


        /// <summary>
        /// Returns the client coordinate of the specified ScrollBar
        /// </summary>
        /// <param name="loc"></param>
        /// <returns></returns>
        SubitemInfo findSubitemforScrollBar(Location loc)
        {
            // Builds the rectangle of one scroll bar part for a scroll Location.
            DataWindowControlProxy.DataWindowSubitemInfo subitemInfo = new DataWindowControlProxy.DataWindowSubitemInfo();

            // Any vertical part selects the vertical bar; every other location uses the horizontal
            // one.
            bool vertical = (loc.IsScrollDown() || loc.IsScrollDownButton() ||
                loc.IsScrollUp() || loc.IsScrollUpButton() || loc.IsVerticalScrollElevator());

            NCScrollBar scrollBar = new NCScrollBar(myTestObject, vertical);

            // Marks the subitem as lying outside the client area, since scroll bars are non-client
            // parts.
            subitemInfo.SetClientSubitem(false);

            // A location matching none of the branches keeps this empty rectangle, and
            // GetSubitemRect then throws for it.
            Rectangle itemRect = new Rectangle(0, 0, 0, 0);
            if (loc.IsScrollDownButton())
                itemRect = scrollBar.BottomArrow;
            else if (loc.IsScrollUpButton())
                itemRect = scrollBar.TopArrow;
            else if (loc.IsVerticalScrollElevator())
                itemRect = scrollBar.Thumb;
            else if (loc.IsScrollDown())
            {
                // no double click
                Rectangle rect = scrollBar.BottomArrow;
                Rectangle thumb = scrollBar.Thumb;
                // The page-down area runs from the thumb's bottom to the top of the down arrow;
                // for example, thumb bottom 120 and arrow top 200 give a strip starting at 120
                // with height 80.
                itemRect = new Rectangle(rect.Left, thumb.Bottom, rect.Width, rect.Top - thumb.Bottom);
            }
            else if (loc.IsScrollUp())
            {
                // no double click
                Rectangle rect = scrollBar.TopArrow;
                Rectangle thumb = scrollBar.Thumb;
                // The page-up area runs from the bottom of the up arrow to the top of the thumb.
                itemRect = new Rectangle(rect.Left, rect.Bottom, rect.Width, thumb.Top - rect.Bottom);
            }
            else if (loc.IsScrollRightButton())
                itemRect = scrollBar.RightArrow;
            else if (loc.IsScrollLeftButton())
                itemRect = scrollBar.LeftArrow;
            else if (loc.IsHorizontalScrollElevator())
                itemRect = scrollBar.Thumb;
            else if (loc.IsScrollRight())
            {
                // no double click
                Rectangle rect = scrollBar.RightArrow;
                Rectangle thumb = scrollBar.Thumb;
                // The page-right area runs from the thumb's right edge to the left edge of the
                // right arrow.
                itemRect = new Rectangle(thumb.Right, rect.Top, rect.Left - thumb.Right, rect.Height);
            }
            else if (loc.IsScrollLeft())
            {
                // no double click
                Rectangle rect = scrollBar.LeftArrow;
                Rectangle thumb = scrollBar.Thumb;
                // The page-left area runs from the right edge of the left arrow to the thumb's
                // left edge.
                itemRect = new Rectangle(rect.Right, rect.Top, thumb.Left - rect.Right, rect.Height);
            }

            // Scroll bar parts go through RectangleToClient before being stored, while header and
            // cell rectangles are built from client positions in DataWindow units.
            Rectangle clientRect = myTestObject.RectangleToClient(itemRect);
            subitemInfo.SetSubitemRect(clientRect);
            subitemInfo.SetNetControl(myTestObject);
            // The stored location lets playback tell scroll parts apart from cells and headers.
            subitemInfo.SetSubitem(loc); /* Added subitem object to know what exactly subitem we are dealing with.
                                         Becasue different subitems need to be dealt with differently while playing back.
                                        */
            return subitemInfo;
        }


        private System.Drawing.Rectangle ConverRectFromUnitToPixel(System.Drawing.Rectangle unitRect)
        {
            // X and width are converted along the X axis, Y and height along the Y axis, because
            // unit-to-pixel scaling can differ per axis.
            System.Drawing.Rectangle rect = new System.Drawing.Rectangle()
            {
                X = UtilityWrapper.UnitsToPixels(unitRect.X, Axis.X),
                Y = UtilityWrapper.UnitsToPixels(unitRect.Y, Axis.Y),
                Width = UtilityWrapper.UnitsToPixels(unitRect.Width, Axis.X),
                Height = UtilityWrapper.UnitsToPixels(unitRect.Height, Axis.Y)
            };

            return rect;
        }

        public override Rectangle GetSubitemRect(SubitemInfo subitemInfo)
        {
            // An empty rectangle is treated as a failed lookup, so callers get either a non-empty
            // rectangle or an exception.
            Rectangle rect = subitemInfo.GetSubitemRect();
            if (!rect.IsEmpty)
                return subitemInfo.GetSubitemRect();
            else
                throw new Exception(Message.Fmt("pb.dotnet.datawindow.norectangle.exception"));

        }


        // Returns the rectangle of the named object in DataWindow units.
        private System.Drawing.Rectangle GetCellRect(string colName)
        {
            System.Drawing.Rectangle rect = new System.Drawing.Rectangle();
            // int.Parse throws FormatException when Describe returns a value that is not a number,
            // unlike the TryParse calls in findSubitemForCell that fall back to 0.
            rect.X = int.Parse(myTestObject.Describe(colName + ".x"));
            rect.Y = int.Parse(myTestObject.Describe(colName + ".y"));
            rect.Width = int.Parse(myTestObject.Describe(colName + ".width"));
            rect.Height = int.Parse(myTestObject.Describe(colName + ".height"));


            // The rectangle is logged in DataWindow units, before any pixel conversion.
            debug.Debug(colName + " rectangle = " + rect);
            return rect;
        }

        // Returns different DataWindow objects.
        private string Describe(DWObject dwObj)
        {
            // Stays null for any key without a case in the switch.
            string describeSummary = null;

            switch (dwObj)
            {
                case DWObject.Detail_Height:
                    // Height of one detail row in DataWindow units; callers parse it with
                    // TryParse.
                    describeSummary = myTestObject.Describe("DataWindow.detail.height");
                    debug.Debug(" DataWindow.detail.height= " + describeSummary);
                    break;

                case DWObject.Header_Height:
                    // Height of the header band in DataWindow units; added above the first row
                    // when computing row positions.
                    describeSummary = myTestObject.Describe("DataWindow.header.height");
                    debug.Debug("DataWindow.header.height" + describeSummary);
                    break;
                case DWObject.Horizontal_Scroll_Position:
                    // Horizontal scroll offset in DataWindow units; subtracted from column x
                    // positions to get visible positions.
                    describeSummary = myTestObject.Describe("DataWindow.HorizontalScrollPosition");
                    debug.Debug("DataWindow.HorizontalScrollPostion" + describeSummary);
                    break;


            }//end of switch

            return describeSummary;


        } // end of function Describe


        // Returns the client coordinate of the specifed TREELEVEL
        SubitemInfo findSubitemForTreelevel(Subitem treelev)
        {
            return null; //Not supported for now
        }
        // Returns client coordinate of the specifed CELL
        // Both column and row will be passed into this function item
        SubitemInfo findSubitemForCell(Cell cell)
        {

            // Set true only when the whole column lies strictly inside the visible horizontal
            // range.
            bool cellInDW = false;


            DataWindowControlProxy.DataWindowSubitemInfo subitemInfo = new DataWindowControlProxy.DataWindowSubitemInfo();

            // Get Row object
            Row row = cell.GetRow();
            Column column = cell.GetColumn();
            Name colName = column.GetName();
            // The DataWindow object for the column supplies the name used in every Describe below.
            dwObjectWrapper dwObj = myTestObject.Get_dwObject(colName.GetName());

            // Get Column object
            string propertyToDescribe2 = string.Format("{0}.x,{0}.y,{0}.width,{0}.height", colName.GetName());
            string describeResult;

            //x-coordinate of LEFT edge of the visible column on screen
            string propertyToDescribeX = dwObj.Name + ".X";
            // A result that does not parse leaves xColumn at 0.
            describeResult = myTestObject.Describe(propertyToDescribeX);
            int xColumn = 0; // so it is not uninitialized
            int.TryParse(describeResult, out xColumn);

            // Width of the visible column.
            string propertyToDescribeWidth = dwObj.Name + ".Width";
            // A result that does not parse leaves widthColumn at 0.
            describeResult = myTestObject.Describe(propertyToDescribeWidth);
            int widthColumn = 0; // so it is not uninitialized
            int.TryParse(describeResult, out widthColumn);


            int visibleTableWidth = ((Control)theTestObject).Width; //DataWindow width, x-coordinate of RIGHT edge of visible area
            // The control's width is in pixels and is converted to units so it can be compared
            // with the Describe values.
            int visibleTableWidthUnits = UtilityWrapper.PixelsToUnits(visibleTableWidth, Axis.X);

            //x-coordinate of left total data area
            describeResult = myTestObject.Describe("DataWindow.HorizontalScrollPosition");
            int xColLeftPosition = 0; // so it is not uninitialized
            // The scroll offset is the data x position shown at the left edge of the control.
            int.TryParse(describeResult, out xColLeftPosition);

            //
            // Make sure that the column we are trying to find is within the
            // visible data window area. Then record the row in DataWindow
            //


            if ((xColumn > xColLeftPosition) && (xColumn + widthColumn < xColLeftPosition + visibleTableWidthUnits))
            {
                cellInDW = true;
            }
            // If the column is not visaible, scroll the column to the first position.


            if (!cellInDW)
            {
                // Scrolls so the column's left edge sits at the left of the visible area.
                string szScrollPos = "DataWindow.HorizontalScrollPosition = " + xColumn;
                myTestObject.Modify(szScrollPos);
            }


            // Set return values. instead of describeResult.

            describeResult = myTestObject.Describe("DataWindow.HorizontalScrollPosition");

            int x_ScrollPos = 0; // so it is not uninitialized
            int.TryParse(describeResult, out x_ScrollPos);

            Rectangle screenRect = GetCellRect(dwObj.Name);

            // The row's index is taken from the Cell and compared with FirstRowOnPage below.
            int itemRow = row.GetIndex().GetIndex();

            describeResult = Describe(DWObject.Detail_Height);
            int heightRow = 0; // so it is not uninitialized
            // A missing or non-numeric detail height leaves heightRow at 0, which puts every row
            // at the first row's position.
            int.TryParse(describeResult, out heightRow);

            string title = Describe(DWObject.Header_Height);
            int y_HeaderHeight = 0; // so it is not uninitialized
            int.TryParse(title, out y_HeaderHeight);

            // Now we try to get the question (row index) there
            int firstRowOnPage = myTestObject.FirstRowOnPage;
            // Row y is header height, plus the column's y inside the detail band, plus one detail
            // height per row above it on the page; for example, header 80, column y 4, row 7,
            // first row 5 and height 60 give 80 + 4 + 2 × 60 = 204 units.
            int rowPos = y_HeaderHeight + screenRect.Y + (itemRow - firstRowOnPage) * heightRow;

            // Client Rectangle
            int x_cellClientRect = screenRect.X - x_ScrollPos;
            // Width and height come from the column object itself, so the cell is as large as the
            // column's control.
            Rectangle clientRect = new System.Drawing.Rectangle(x_cellClientRect, rowPos, screenRect.Width, screenRect.Height);
            debug.Debug(colName.GetName() + " Client Rectangle for row Index= " + itemRow + " = " + clientRect);


            System.Drawing.Rectangle clientRectPx;
            // The client rectangle is computed in units and converted to pixels only once at the
            // end.
            clientRectPx = ConverRectFromUnitToPixel(clientRect);

            debug.Debug(colName.GetName() + " Converted Rectangle FromUnitToPixel= " + clientRectPx);

            subitemInfo.SetSubitemRect(clientRectPx);
            subitemInfo.SetNetControl(myTestObject);
            /* Added subitem object to know what exactly subitem we are dealing with.
             * Becasue different subitems need to be dealt with differently while playing back.
            */
            subitemInfo.SetSubitem(cell);
            return subitemInfo;
        }

        public override System.Drawing.Rectangle ScrollIntoView(SubitemInfo info)
        {
            // This default object is always either replaced by the passed info or abandoned by the
            // throw below.
            DataWindowControlProxy.DataWindowSubitemInfo subItem = new DataWindowControlProxy.DataWindowSubitemInfo();
            if (info is DataWindowControlProxy.DataWindowSubitemInfo)
                subItem = (DataWindowControlProxy.DataWindowSubitemInfo)info;
            else
                throw new Exception(Message.Fmt("pb.dotnet.datawindow.subitemtype.exception"));
            Subitem itemSub = subItem.GetSubitem();
            Rectangle rect = System.Drawing.Rectangle.Empty;

            // The stored subitem is cast to Cell, so header or scroll location infos fail here
            // with InvalidCastException.
            Cell cell = (Cell)itemSub;
            Row row = cell.GetRow();

            // Check for row visibility.
            int rowIndex = row.GetIndex().GetIndex();
            int firstRow = myTestObject.FirstRowOnPage;
            int lastRow = myTestObject.LastRowOnPage;
            // Rows outside the inclusive range FirstRowOnPage to LastRowOnPage are scrolled into
            // view; rows already on the page cause no scroll.
            if (rowIndex < firstRow || rowIndex > lastRow)
            {
                // Scroll the row into view
                myTestObject.ScrollToRow(rowIndex);
            }
            // The rectangle is recomputed after scrolling, because findSubitemForCell's positions
            // depend on the new first row and may also scroll horizontally.
            SubitemInfo col = FindSubitem(cell);
            rect = col.GetSubitemRect();
            return rect;
        }
        /// <summary>
        /// Retrieves the control subitem at the provided screen coordinates. This method recovers 
        /// the specified control subitem.
        /// </summary>
        /// <param name="subitem"></param>
        /// <returns></returns>
        protected override SubitemInfo FindSubitem(Subitem subitem)
        {
            // Headers, cells and scroll locations are handled here; any other subitem type goes to
            // the base class.
            SubitemInfo subItemInfo = null;

            if (subitem is Header)
            {
                subItemInfo = findSubitemForHeader((Header)subitem);
            }
            else if (subitem is Cell)
            {
                subItemInfo = findSubitemForCell((Cell)subitem);
            }
            else if (subitem is Location)
            {
                Location loc = (Location)subitem;
                // A Location that is not a scroll location cannot be located and throws.
                if (loc.IsScrollLocation())
                {

                    subItemInfo = findSubitemforScrollBar(loc);
                }
                else
                {
                    throw new Exception(Message.Fmt("pb.dotnet.datawindow.locationnotscroll.exception"));
                }

            }
            else
            {
                // Subitems found by the base class return here and skip the debug log below.
                return base.FindSubitem(subitem);
            }

            if (FtDebug.DEBUG)
                debug.Debug(string.Format("FindSubitem called for subitem = {0},return value = {1}",  subitem , subItemInfo.GetSubitemRect()));
            return subItemInfo;
        }

        /// <summary>
        /// Returns the object that covers the given point stored in the array and targeted (optional). 
        /// Null if there is no object and the system parent if the point is over its raw area.
        /// </summary>
        /// <param name="pt"></param>
        /// <returns></returns>
        public override Object GetChildAtPoint(Point pt)
        {
            // The screen helper is used to find which window lies under the screen point.
            Screen screen = Screen.Get();
            MelleVan.Ft.Sys.Graphical.Point point = new MelleVan.Ft.Sys.Graphical.Point();
            point.x = pt.X;
            point.y = pt.Y;
#pragma warning disable 618
            // WindowFromPoint is marked obsolete, hence the suppressed warning 618 around this
            // call.
            IntPtr hwndTarget = (IntPtr)screen.WindowFromPoint(point);
#pragma warning restore 618
            if (hwndTarget != myTestObject.Handle)
            {
                new Win32DescribedObject(hwndTarget.ToInt64());
            }

            // The child returned is the base implementation's result in every case.
            return base.GetChildAtPoint(pt);

        }

        /// <summary>
        /// Returns the child windows of the control as described objects.
        /// </summary>
        /// <returns></returns>
        public override ProxyTestObject[] GetChildren()
        {
            // Stays null when the control has no child windows, so callers see null rather than an
            // empty array.
            ProxyTestObject[] retVal = null;
            // Children are read through the native window layer by the control's handle.
            ArrayList vChildren = Win32Layer.GetChildren(myTestObject.Handle);
            if ((vChildren != null) && (vChildren.Count != 0))
            {
                retVal = new ProxyTestObject[vChildren.Count];
                for (int i = 0; i < vChildren.Count; i++)
                {
                    // Each child is an IntPtr handle, wrapped by its 64-bit value.
                    retVal[i] = new Win32DescribedObject(((IntPtr)vChildren[i]).ToInt64());
                }
            }
            return retVal;
        }
        #region "Get Subitem for each type of band."

        Column getSubitemForColumn(GraphicObjectWrapper gobCol)
        {
            Column column = null;
            // The column is identified only by the graphic object's name.
            column = new Column(new Name(gobCol.Name));
            return column;
        }


        Row getSubitemForRow(int rowIndex)
        {
            // The row keeps the index it was given.
            return new Row(rowIndex);
        }

        Subitem getSubitemForDetailsBand(GraphicObjectWrapper gob)
        {
            Subitem subitem = null;

            // Only Tabular and Grid styles produce a Cell; the listed other styles, and any style
            // not listed, leave the result null.
            switch (myTestObject.Style)
            {
                case DataWindowStyle.Tabular:
                case DataWindowStyle.Grid:
                    // The row number comes from the control's own record of the object under the
                    // mouse, not from a computed point.
                    Row row = getSubitemForRow(myTestObject.ObjectUnderMouse.RowNumber);
                    Column column = null;

                    // Both branches build a Column named after gob.Name, so editable and other
                    // columns in the detail band are recorded alike.
                    if (gob.TypeName.CompareTo("GraphicObjectColumn") == 0)
                        column = getSubitemForColumn(gob);
                    else
                        column = new Column(new Name(gob.Name));

                    subitem = new Cell(column, row);
                    break;

                // Don't support Freeform and Composite yet
                case DataWindowStyle.FreeForm:
                case DataWindowStyle.Group:
                case DataWindowStyle.Label:
                case DataWindowStyle.Nup:
                case DataWindowStyle.Crosstab:
                case DataWindowStyle.Composite:
                case DataWindowStyle.TreeView:
                case DataWindowStyle.GridTreeView:
                    // Not supported
                    subitem = null;
                    break;

            }

            return subitem;
        }

        private Point getPointWrtCell(Point point)
        {
            Point pointWRTCell = new Point(0, 0);
            // The object and row are taken from ObjectUnderMouse; the passed point only
            // contributes its client position to the arithmetic.
            ObjectAtPointerWrapper objAtPointer = myTestObject.ObjectUnderMouse;
            GraphicObjectWrapper gobColumnObj = objAtPointer.Gob;

            // Only editable columns get an offset inside the cell; other objects return
            // Point.Empty.
            if (gobColumnObj.TypeName.CompareTo("GraphicObjectEditableColumn") == 0)
            {

                // The mouse point is converted to client pixels so it can be compared with the
                // pixel-converted object position.
                Point localPoint = ((Control)theTestObject).PointToClient(point);

                int ObjectX = UtilityWrapper.UnitsToPixels(gobColumnObj.X.Value, Axis.X);
                int ObjectY = UtilityWrapper.UnitsToPixels(gobColumnObj.Y.Value, Axis.Y);
                // X offset is the client x minus the object's x in pixels, with no horizontal
                // scroll offset applied.
                pointWRTCell.X = localPoint.X - ObjectX;

                int rowNum = myTestObject.ObjectUnderMouse.RowNumber;
                string describeRowHeight = Describe(DWObject.Detail_Height);
                int row_HeightNum = 0; // so it is not uninitialized
                int.TryParse(describeRowHeight, out row_HeightNum);
                int row_HeightPx = 0;
                row_HeightPx = UtilityWrapper.UnitsToPixels(row_HeightNum, Axis.Y);

                string headerHeight = Describe(DWObject.Header_Height);
                int headHeightNum = 0; // so it is not uninitialized
                int.TryParse(headerHeight, out headHeightNum);
                int headHeightPx = 0;
                headHeightPx = UtilityWrapper.UnitsToPixels(headHeightNum, Axis.Y);
                int firstRowOnPage = myTestObject.FirstRowOnPage;

                // Y subtracts the object's y, one row height per row above on the page and the
                // header height; for example, client (130, 150), object at (100, 5) px, row 8,
                // first row 6, row height 40 and header 60 give (30, 5).
                pointWRTCell.Y = localPoint.Y - ObjectY - (rowNum - firstRowOnPage) * row_HeightPx - headHeightPx;

            }
            else
            {
                pointWRTCell = Point.Empty;
            }
            return pointWRTCell;
        }

        Subitem getSubitemForFooterBand(GraphicObjectWrapper gob)
        {
            Subitem subitem = null;

            // Footer clicks always yield null and are recorded as plain client points.
            return subitem;
        }

        Subitem getSubitemForBackground(Point point)
        {
            // Stays null when the point is over a scroll bar but on none of its parts.
            Subitem subitem = null;

            // The hit-test runs on the parent's accessibility object with the screen point from
            // the mouse event.
            AccessibleObject elm = myTestObject.AccessibilityObject.Parent.HitTest(point.X, point.Y);
            string name = elm.Name;
            NCScrollBar scroll;

            // The accessible names "Vertical" and "Horizontal" select which scroll bar to inspect;
            // any other name means the background click has no subitem.
            if (name == "Vertical")
            {
                scroll = new NCScrollBar(myTestObject, true);
            }
            else if (name == "Horizontal")
            {

                scroll = new NCScrollBar(myTestObject, false);
            }
            else
                return null;


            if (scroll != null)
            {
                if (scroll.IsVertical)
                {
                    // Tests run in order: up arrow, area above the thumb, down arrow, area below
                    // the thumb, then the thumb itself, so the first match wins.
                    Rectangle r = scroll.TopArrow;
                    if (r.Contains(point))
                        subitem = new Location("SCROLL_UPBUTTON");
                    else if (point.Y < scroll.Thumb.Top)
                        subitem = new Location("SCROLL_UP");
                    else
                    {
                        r = scroll.BottomArrow;
                        if (r.Contains(point))
                            subitem = new Location("SCROLL_DOWNBUTTON");
                        else if (point.Y > scroll.Thumb.Bottom)
                            subitem = new Location("SCROLL_DOWN");
                        else if (scroll.Thumb.Contains(point))
                            subitem = new Location("SCROLL_VERTICAL_ELEVATOR");
                    }
                }
                else
                {
                    // Same order on the horizontal bar: left arrow, area left of the thumb, right
                    // arrow, area right of the thumb, then the thumb.
                    Rectangle r = scroll.LeftArrow;
                    if (r.Contains(point))
                        subitem = new Location("SCROLL_LEFTBUTTON");
                    else if (point.X < scroll.Thumb.Left)
                        subitem = new Location("SCROLL_LEFT");
                    else
                    {
                        r = scroll.RightArrow;
                        if (r.Contains(point))
                            subitem = new Location("SCROLL_RIGHTBUTTON");
                        else if (point.X > scroll.Thumb.Right)
                            subitem = new Location("SCROLL_RIGHT");
                        else if (scroll.Thumb.Contains(point))
                            subitem = new Location("SCROLL_HORIZONTAL_ELEVATOR");
                    }
                }
            }
            return subitem;
        }


        Subitem getSubitemForHeaderBand(GraphicObjectWrapper gob)
        {
            Subitem header = null;
            // The header always wraps a Name, which findSubitemForHeader requires when it locates
            // the header again.
            header = new Header(new Name(gob.Name));


            return header;
        }

        Subitem getSubitemForSummaryBand(GraphicObjectWrapper gob)
        {
            Subitem subitem = null;
            // Summary band clicks always yield null and are recorded as plain client points.
            return subitem;
        }
        #endregion
        /* Getting subitem at a point
             * Does not work for computed fields
             * nonethless it can deal with these
             *  - side    
             *  - standard context menu
             *  - aggregate  
        */
        Subitem GetSubitemAtPoint(Point point)
        {
            // The object and band come from the control's record of what is under the mouse; the
            // point is only used for background hits.
            ObjectAtPointerWrapper objAtPointer = myTestObject.ObjectUnderMouse;
            GraphicObjectWrapper gob = objAtPointer.Gob;
            DataWindowBand band = objAtPointer.Band;

            Subitem subitem = null;
            debug.Debug("Band Type= " + band.Type);


            // Checking for if clicks are performed in non cell area of the Data Window.
            if ((gob.Empty) && (!(band.Type == BandType.Background)))
            {
                subitem = null;
                return subitem;

            }

            switch (band.Type)
            {
                case BandType.Background:
                    subitem = getSubitemForBackground(point);
                    break;
                case BandType.Header:
                case BandType.Foreground:
                    // Header and foreground bands are both recorded as headers.
                    subitem = getSubitemForHeaderBand(gob);
                    break;
                case BandType.Detail:
                    subitem = getSubitemForDetailsBand(gob);
                    break;
                case BandType.Footer:
                    subitem = getSubitemForFooterBand(gob);
                    break;
                case BandType.Summary:
                    subitem = getSubitemForSummaryBand(gob);
                    break;
                case BandType.TreeLevel:
                    // Tree level bands yield no subitem.
                    subitem = null;
                    break;
            }


            return subitem;
        }



        /// <summary>
        ///  Returns the supported test data types: the current row and all data.
        /// </summary>
        /// <returns></returns>
        public override Hashtable GetTestDataTypes()
        {
            // Both supported types are listed with their localized descriptions.
            Hashtable result = new HashtableEx( );
            result.Add(TESTDATA_CURRENT_ROW, TESTDATA_CURRENT_ROW_DESCRIPTION);
            result.Add(TESTDATA_ALL_DATA, TESTDATA_ALL_DATA_DESCRIPTION);
            return result;
        }

        /// <summary>
        /// Creates table test data of the requested type from the DataWindow contents.
        /// </summary>
        /// <param name="testDataType"></param>
        /// <returns></returns>
        public override ITestData GetTestData(string testDataType)
        {
            // Stays null for a type other than the two supported ones.
            ITestData data = null;
            TestDataTable table = new TestDataTable("Table data", "Table data", "TESTDATA_TABLE");
            StringBuilder result = new StringBuilder(512);
            String tempPath = System.IO.Path.GetTempPath();
            // The file name in the temp folder is fixed, so each call overwrites the previous
            // file.
            String saveFile = tempPath + "DataWindow.dat";
            result.Append( saveFile );
            // The contents are saved as text, and the parsing below treats the first line as
            // column headers.
            myTestObject.SaveAs(saveFile.ToString(), FileSaveAsType.Text, true);
            ParseDataWindowDataFile( saveFile ) ;
            // One line is the header, so a file with a header and three data lines gives RowCount
            // 3, read from indices 1 to 3.
            int RowCount = DataWindowData.Count - 1 ;
            // Debug.Assert only runs in debug builds; a mismatch does not stop a release build.
            Debug.Assert( RowCount == myTestObject.RowCount ) ;
            // The column count comes from the header line, and every row copied later is cut to
            // this width.
            int ColumnCount = ((System.String[])DataWindowData[0]).Length;
            // The file is deleted once parsed; the table below is built from DataWindowData only.
            File.Delete(saveFile);


           
          
            // Index 0 holds the header values used as column headers for both types.
            object[] rowData = getDataWindowRowAt(0);
            // column header
            switch (testDataType)
            {
                case TESTDATA_ALL_DATA:
                    for (int nCol = 0; nCol < ColumnCount; nCol++)
                    {
                        table.SetColumnHeader(nCol, rowData[nCol]);
                    }

                    // The upper bound is inclusive because data lines start at index 1.
                    for (int nRows = 1; nRows <= RowCount ; nRows++)
                    {
                            table.Add(getDataWindowRowAt(nRows));
                    }
                    
                    // Comparison covers every cell of the table.
                    table.AddComparisonRegion(TestDataTableRegion.AllCells());
                    table.SetCompareBothByLeftRegions(true);
                    data = table;
                    break;
                case TESTDATA_CURRENT_ROW:
                    for (int nCol = 0; nCol < ColumnCount; nCol++)
                    {
                        table.SetColumnHeader(nCol, rowData[nCol]);
                    }
                    // CurrentRow is used directly as the list index; since index 0 is the header
                    // line, a value of 2 reads the second data line.
                    table.Add(getDataWindowRowAt(myTestObject.CurrentRow)  ) ;

                    table.AddComparisonRegion(TestDataTableRegion.AllCells());
                    table.SetCompareBothByLeftRegions(true);
                    data = table;
                    break;
            }
            return data;
        }
        private void ParseDataWindowDataFile( string szDataFile )
        {
            // A new list replaces any earlier data, so old rows never mix with new ones.
            DataWindowData = new System.Collections.ArrayList( );
            System.String textLine;
            System.Char[] DataWindowFile_Delimiters = new System.Char[] {'\t'};
            System.String[] row;
            
            try
            {
                using ( System.IO.StreamReader file = new System.IO.StreamReader( szDataFile ) )
                {
                    while ( ( textLine = file.ReadLine( ) ) != null )
                    {
                        // Each line splits on tabs only; a field containing a tab would split into
                        // extra fields.
                        row = textLine.Split( DataWindowFile_Delimiters );
                       DataWindowData.Add( row ) ;
                    }
                    file.Close( );
                }            
            }
            catch ( Exception ex )
            {
                FtDebug text = new FtDebug( "text_log" );
                text.Error( "Error reading Datafile: " + ex.ToString( ) ); 
            }
        } // end of ParseDataWindowDataFile

        private object[ ] getDataWindowRowAt( int nIndex )
        {
            // Width comes from the header line, so extra fields on a data line are dropped and a
            // shorter line throws IndexOutOfRangeException.
            int ColumnCount = ((System.String[])DataWindowData[0]).Length;

            object [ ] szRow = new object[ColumnCount];

            for ( int nCol = 0; nCol < ColumnCount; nCol++ )
            {
                // Values are copied as strings into an object array, which is the form the table
                // rows take.
                szRow[nCol]  = ((System.String[])DataWindowData[nIndex])[nCol];
            }
            return szRow ;
        }


        private ITestData GetAllDataFromDataWindow()
        {
            TestDataTable table = new TestDataTable("Table", TESTDATA_ALL_DATA, TESTDATA_ALL_DATA_DESCRIPTION);

            // Reads rows from the control's primary buffer instead of a saved file.
            for (int nRows = 0; nRows < myTestObject.RowCount; nRows++)
            {
                System.Object[] row = (System.Object[])myTestObject.PrimaryData.Rows[nRows];
                if (nRows == 0)
                {
                    for (short nCol = 0; nCol < row.Length; nCol++)
                    {
                        try
                        {
                            // Column numbers start at 1 while table columns start at 0, hence nCol
                            // + 1.
                            table.SetColumnHeader(nCol, myTestObject.GetColumnObjectByNumber((short)(nCol + 1)).Name);
                        }
                        catch  //if the Dw contains compute fields an error may be thrown as these columns cannot be found
                        // So we set the Header to Null
                        {
                            // A column whose object lookup fails gets a null header, so the
                            // remaining columns still get theirs.
                            table.SetColumnHeader(nCol, null);
                        }
                    }
                }

                table.Add(row);
            }
            // Comparison covers all cells, matching the tables built in GetTestData.
            table.AddComparisonRegion(TestDataTableRegion.AllCells());
            table.SetCompareBothByLeftRegions(true);
            return table;


        }

        private ITestData GetCurrentRowFromDataWindow()
        {
            debug.Trace("TODO : GetCurrentRowFromDataWindow");
            // The table is returned with no rows added.
            TestDataTable table = new TestDataTable("Table", TESTDATA_CURRENT_ROW, TESTDATA_CURRENT_ROW_DESCRIPTION);
            return table;
        }
    
    }// End of DataWindowControl Port
}
