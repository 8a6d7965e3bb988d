/*
 * Locates and measures the parts of a PowerBuilder DataWindow control on screen so that automation
 * code can click its cells, headers and bands. The handle constructor stores the window handle,
 * reads the DataWindow's unit setting, caches the window rectangle, client area and header height,
 * and creates a DataWindowData helper for row lookups. The geometry methods then query attributes
 * through Describe strings, either through the native wrapper or through PBUtils, and convert
 * PowerBuilder units to pixels using the screen DPI. They offset the results by the cached
 * rectangle or map them with ClientToScreen. Scrolling helpers page until a target row is visible,
 * and the pointer queries sort the band and object under the mouse into Cell or Header subitems.
 */
using System;
using System.Text.RegularExpressions;
using System.Text;
using System.Drawing;
using System.Threading;
using System.Runtime.InteropServices;
using MelleVan.Ft.Sys.Graphical;
using Point = System.Drawing.Point;
using MelleVan.Ft.Script;
using MelleVan.Ft.Util;
using MelleVan.Ft.Vp;
using MelleVan.Ft.Domain.Win;
namespace MelleVan.Ft.Domain.PBWin32
{
    public class DataWindowControl
    {
        #region IDS for PB .. Not to be used by Rational Scripting Users
        /// <summary>
        /// Native DataWindow entry points; each text reply is written into a caller-allocated
        /// StringBuilder, and the max-length argument passed with it must not exceed that builder's
        /// capacity.
        /// </summary>
        [DllImport(("rtxivsys.dll"), CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
        public static extern UInt32 PBN_DataWindowDescribe(IntPtr hWnd, System.Text.StringBuilder strin, System.Text.StringBuilder strout, UInt32 ulMaxLength);

        [DllImport(("rtxivsys.dll"), CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
        public static extern Boolean PBN_Initialize();

        [DllImport(("rtxivsys.dll"), CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
        public static extern UInt32 PBN_IsDatawindowAtPoint(int x, int y);

        [DllImport(("rtxivsys.dll"), CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
        public static extern uint PBN_DataWindowGetObjectAtPointer(IntPtr hWnd, StringBuilder str, UInt32 iMaxLength);

        [DllImport(("rtxivsys.dll"), CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
        public static extern uint PBN_DataWindowGetBandAtPointer(IntPtr hWnd, StringBuilder str, UInt32 iMaxLength);

        [DllImport(("rtxivsys.dll"), CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
        public static extern IntPtr FNX_DataWindowGetChild(IntPtr hWnd, StringBuilder str);

        [DllImport(("rtxivsys.dll"), CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
        public static extern UInt32 PBN_DataWindowGetCurrentColumn(IntPtr hWnd);

        [DllImport(("rtxivsys.dll"), CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
        public static extern uint PBN_TestAPI();

        [DllImport(("rtxivsys.dll"), CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
        public static extern UInt64 PBN_ScrollAction(IntPtr hWnd, int ScrollAction, int nScrollVal);

        [DllImport(("rtxpb.dll"), CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
        public static extern UInt32 InitializeWrapper(IntPtr hWnd);
        #endregion

		/// <summary>
		/// Capacity of the reply buffer in GetBandAtPointer, and the length limit passed to the
		/// native call along with it.
		/// </summary>
		private const int CLASSNAMEMAX = 256;

        /// <summary>
        /// GDI imports that UnitsToPixels uses to read the screen's logical DPI from a display
        /// device context.
        /// </summary>
        [DllImport("Gdi32")]
        private static extern IntPtr CreateDC(string driver, string device, string output, IntPtr initData);
        [DllImport("Gdi32")]
        private static extern void DeleteDC(IntPtr dc);
        [DllImport("Gdi32")]
        private static extern int GetDeviceCaps(IntPtr hdc, int index);

		[DllImport ( "user32" ) ]
		public static extern int ScreenToClient ( IntPtr hwnd , ref System.Drawing.Point lpPoint ) ;

		[DllImport ( "user32" ) ]
		public static extern int GetWindowRect ( IntPtr hwnd , ref System.Drawing.Rectangle lpRect ) ;

		[DllImport ( "user32" ) ]
		public static extern int GetClientRect ( IntPtr hwnd , ref System.Drawing.Rectangle lpRect ) ;

		[DllImport ( "user32" ) ]
		public static extern int ClientToScreen ( IntPtr hwnd , ref System.Drawing.Point lpPoint ) ;

		[DllImport ( "user32" ) ]
		public static extern int GetClassName ( IntPtr hwnd , System.Text.StringBuilder strOut , int nMaxCount ) ;

		[DllImport ( "user32" ) ]
		public static extern IntPtr GetWindow ( IntPtr hwnd , UInt32 nCmd ) ;



		/// <summary>
		/// One shared logger for all instances; the Debug and Verbose calls are wrapped in
		/// FtDebug.DEBUG checks so that their argument formatting is skipped when debugging is off.
		/// </summary>
		private static FtDebug debug = new FtDebug ( "DataWindowControl" ) ;

		
		/// <summary>
		/// Handle of the DataWindow that every Describe, scroll and pointer query targets; it stays
		/// zero unless the handle constructor receives a non-zero handle.
		/// </summary>
		private IntPtr HWND = IntPtr.Zero;
		/// <summary>
		/// Leaves HWND at zero and dwd null, so the row-name lookups and GetObjectAtPointer's
		/// detail branch have no data helper to use.
		/// </summary>
		public DataWindowControl()
		{
		}

        public DataWindowControl(System.IntPtr hWnd)
		{
			// With a zero handle nothing is initialised, and the object keeps its default fields.
			InitDataWindowControlProxy( hWnd);
		}


		/// <summary>
		/// The order matters: units are read first so that later measurements convert correctly,
		/// and the window rectangle must be cached before GetDataWindowClientArea, which builds on
		/// it. A non-numeric units reply makes FindDWUnits throw, and that exception leaves the
		/// constructor.
		/// </summary>
		private Boolean InitDataWindowControlProxy ( System.IntPtr hWnd ) {
			Boolean rv = false ;

			if ( hWnd != IntPtr.Zero ) {
				HWND = hWnd ;

				FindDWUnits();
	
				dwRectangle = this.GetDataWindowRect() ;
				dwClientArea = this.GetDataWindowClientArea() ;
				dwHeaderHeight = this.GetMeasureInPixel("DataWindow.Header.Height" , PBUnitAxis.Y ) ;
				// Pins the client area's origin to the window's top-left corner, the same origin
				// GetDataWindowClientArea already used.
				dwClientArea.X = dwRectangle.Left ;
				dwClientArea.Y = dwRectangle.Top ;
				dwd = new DataWindowData(hWnd);
			}//if ( hWnd != IntPtr.Zero )
			return rv ;
		}//end function InitDataWindowControlProxy

		//DataWindow custom Type 
		private Units PBUnitsforThisDW = Units.PBUnits; //Default = PowerBuilder units
		private DataWindowStyle Style	=		DataWindowStyle.None;
		private Rectangle dwRectangle = new Rectangle ( ) ;
		private Rectangle dwClientArea = new Rectangle ( ) ;
		private int dwHeaderHeight = 0 ;
		private DataWindowData dwd = null;

		#region Public Properties

		/// <summary>
		/// Exposes the unit setting as the raw integer of the Units enum, the same number
		/// PBUtils.UnitsToPixels receives.
		/// </summary>
		public int dwUnits 
		{
			get { 
				return (int)this.PBUnitsforThisDW; 
				}
		}
		
		public DataWindowStyle dwStyle 
		{
			get { return Style ; }
		}

		public Rectangle dwRect 
		{
			get { return this.dwRectangle;}
		}

        #endregion

        #region Utility Methods
        /// <summary>
        /// The reply must be a whole number that casts to Units; Convert.ToInt32 throws on anything
        /// else, such as an error reply.
        /// </summary>
        private void FindDWUnits()
		{
			string strDwUnits = Describe("DataWindow.Units") ;
			this.PBUnitsforThisDW = (Units)System.Convert.ToInt32(strDwUnits);
            if (FtDebug.DEBUG)
                debug.Verbose("PBUnitsForThisDW:{0}", this.PBUnitsforThisDW);
		}

		/// <summary>
		/// Converts only when the DataWindow uses PowerBuilder units; otherwise the value comes
		/// back unchanged. For example, 100 units at 96 DPI give (int)(100 × 96 × 0.0022779) = 21
		/// pixels on X and (int)(100 × 96 × 0.0026042) = 25 on Y. The cast truncates toward zero.
		/// </summary>
		private int UnitsToPixels ( int nPBUnitsValue , PBUnitAxis axis ) {
			int dpi = 0;
			int dd = 0;
			IntPtr dw = new IntPtr(0);

			if ( this.PBUnitsforThisDW!=Units.PBUnits){
                if (FtDebug.DEBUG)
                    debug.Debug("Not converting {0} UnitsToPixel", nPBUnitsValue);
				return nPBUnitsValue ;
			}else{
				dd = 0;
				dpi = 0;
				dw = new IntPtr(0);
				#region Calculation Algorithm
				// A device context for the whole display is created for each call and deleted
				// right after the DPI is read, so none is held between calls.
				dw = CreateDC("DISPLAY", null, null, IntPtr.Zero);

				if ( axis == PBUnitAxis.X )dpi = GetDeviceCaps(dw, 88);//LOGPIXELSX
				else if ( axis == PBUnitAxis.Y )dpi = GetDeviceCaps(dw, 90);//LOGPIXELSY

				// The delete runs only for a non-zero context; if creation failed, GetDeviceCaps
				// was still called with a zero handle.
				if (dw != IntPtr.Zero) DeleteDC(dw);

				// 1 Inch = dpi (Pixels)			
				//Number_of_units * DeviceCaps(LOGPIXELSX) * 0.0022779 
				//Number_of_units * DeviceCaps(LOGPIXELSY) * 0.0026042 
				switch((int)PBUnitsforThisDW){
					case (int)Units.PBUnits:
						if ( axis == PBUnitAxis.X )dd = (int) ( nPBUnitsValue * dpi * 0.0022779 ) ;
						else if ( axis == PBUnitAxis.Y ) dd = (int) ( nPBUnitsValue * dpi * 0.0026042 ) ;
						break ;
				};
				#endregion Calculation
			}
			return dd;
		}//end UnitsToPixels 

		/// <summary>
		/// Prefixes the class name so that these messages can be told apart in the shared debug
		/// output.
		/// </summary>
		private void trace ( string msg ) {
				debug.Debug("DataWindowControl:: " + msg ) ; 
		}//end function trace


		#region Named GUI Methods

		//This method converts FT rect structure to System.Drawing.Rectangle structure
		// and returns System.Drawing.Rectangle
		private Rectangle ConvertFTRectToSystemRect(MelleVan.Ft.Sys.Graphical.Rect ftrect)
		{
			// Win32-style rectangles hold edges and System.Drawing holds origin plus size, so
			// width and height are the differences of opposite edges, e.g. left 10, right 110
			// gives width 100.
			return new Rectangle(ftrect.left, ftrect.top, 
						ftrect.right - ftrect.left, 
						ftrect.bottom - ftrect.top);
		}


		private void DrawRect( Rectangle rect) {

		}//end function DrawRect ( Rect )

		private void DrawRect ( Rectangle rect, Color color ) {

		}//end function DrawRect ( Rect , Color )


		#endregion Named GUI Methods

		#region DataWindow: Pow Wrapper

		/// <summary>
		/// Uses a 1024-character reply buffer and logs each property and its value through trace.
		/// </summary>
		private string DwDescribe ( string szDescribe ){

			string rv = "" ;
			UInt32 nSize = (UInt32) 1024;
			StringBuilder strin = null ;
			StringBuilder strout = null ;
			strin = new StringBuilder ( 512 ) ;
			strout = new StringBuilder (  1024 ) ;
			strin.Append ( szDescribe ) ;
			PBN_DataWindowDescribe ( HWND , strin , strout , nSize ) ;
			rv = strout.ToString ( );
			trace ( "DWPROP : \""+szDescribe+"\" = "+rv );
			return rv ;

		}//end function dwDescribe

		//wap for sleep..
		private void Sleep ( int nMIlliSeconds ) {
			Thread.Sleep ( nMIlliSeconds ) ;
		}


		/// <summary>
		/// Sends any DataWindow Describe expression and returns the text reply, truncated to the
		/// 5000-character buffer. An error reply comes back as text and does not throw.
		/// </summary>
		public string Describe(String szDescribe)
		{

			string rv = "";
			UInt32 nSize = 0;
			StringBuilder strin = new StringBuilder(1000);
			StringBuilder strout = new StringBuilder(5000);
			strin.Append(szDescribe);
            nSize = PBN_DataWindowDescribe(HWND, strin, strout, (uint)5000); ;
			rv = strout.ToString();

			return rv;
		}

		/// <summary>
		/// Throws FormatException when the reply is not an integer, e.g. an error reply, and the
		/// caller must handle it.
		/// </summary>
		public int DescribeToInt ( string szDescribe ) {
			int rv = Convert.ToInt32 ( Describe(szDescribe ) ) ;

			return rv ;
		}//end function DescribeToInt ( )


		#endregion DW Describe Helpers


		/// <summary>
		/// Always returns null here; being virtual, a subclass can supply a point-to-subitem
		/// lookup.
		/// </summary>
		public virtual Subitem GetSubitemAtPoint ( Point pt)  {
			Subitem rv = null;
			return rv;			
		}//end function GetSubItemAtPoint ( )

        /// <summary>
        /// Fallback parser for replies that are not pure integers: it splits on every non-digit and
        /// returns the first token that parses. "120~t" gives tokens "120", "", "" and returns 120;
        /// a reply with no digits, or only digit runs too long for Int32, returns 0.
        /// </summary>
        private static int getIntValue(String describe)
        {
            int rv = 0;
            if (FtDebug.DEBUG) debug.Debug(String.Format("getIntValue Input = {0}", describe));
            string[] numbers = Regex.Split(describe, @"[^\d]");
            if (numbers != null && numbers.Length > 0)
            {
                foreach (string number in numbers)
                {
                    try
                    {
                        if (FtDebug.DEBUG) debug.Debug(String.Format("Token to Parse = {0}", number));
                        // An empty token between two adjacent separators throws FormatException
                        // here, and the catch moves on to the next token.
                        rv = Int32.Parse(number);
                    }
                    catch (Exception nfe)
                    {
                        continue;
                    }
                    break;
                }
            }
            if (FtDebug.DEBUG) debug.Debug(String.Format("getIntValue Output = {0}", rv));
            return rv;
        }

        /// <summary>
        /// Reads a size or position attribute and converts it to pixels for the given axis. Replies
        /// that are not pure numbers fall back to the first digit run found in them, and to 0 when
        /// there is none.
        /// </summary>
        public int GetMeasureInPixel(string szDwDescribeInput, PBUnitAxis axis)
        {
            string desc = String.Empty;
            try
            {
                desc = Describe(szDwDescribeInput);
                return PBUtils.UnitsToPixels(Convert.ToInt32(desc), axis, (int)PBUnitsforThisDW);
            }
            catch (Exception e)
            {
                if (FtDebug.DEBUG) debug.Debug(string.Format("GetMeasureInPixel: szDwDescribeInput{0},val={1}", szDwDescribeInput, desc));
                int value = getIntValue ( desc );
                return PBUtils.UnitsToPixels(value, axis, (int)PBUnitsforThisDW);
            }

        }//end function GetMeasureInPixel

        #region Named GUI Methods

        /// <summary>
        /// Returns the whole window in screen coordinates, borders included; the other geometry
        /// methods offset from this rectangle.
        /// </summary>
        public Rectangle GetDataWindowRect()
        {
            MelleVan.Ft.Sys.Graphical.Rect rectTemp = new MelleVan.Ft.Sys.Graphical.Rect();
            Win32Layer.GetWindowRect(HWND, ref rectTemp);
            Rectangle r = ConvertFTRectToSystemRect(rectTemp);
            return r;
        }//end function GetDataWindowRect()

        /// <summary>
        /// GetClientRect yields a rectangle with origin 0,0, so right and bottom are the client
        /// width and height. They are added to the cached window origin, which means dwRectangle
        /// must already be set. For example, window origin (200,150) and client size 300×100 give
        /// (200,150)-(500,250).
        /// </summary>
        public Rectangle GetDataWindowClientArea()
        {
            Rectangle dwClientArea = new Rectangle();
          
            MelleVan.Ft.Sys.Graphical.Rect rect = new MelleVan.Ft.Sys.Graphical.Rect();

            Win32Layer.GetClientRect(HWND, ref rect);
            rect.left = dwRectangle.X;
            rect.top = dwRectangle.Y;
            rect.right = rect.left + rect.right;
            rect.bottom = rect.top + rect.bottom;

            dwClientArea = this.ConvertFTRectToSystemRect(rect);
         return dwClientArea;
        }

        /// <summary>
        /// Spans the full window width from the window's top-left corner, with the band's own
        /// height. Only Detail and Header are mapped; for any other band the name stays null and
        /// the query becomes just ".Height".
        /// </summary>
        public Rectangle GetBandRect(BandType band)
        {
            string dwBandName = null;
            Rectangle bandRect = new Rectangle();


            switch (band)
            {
                case BandType.Detail: dwBandName = "DataWindow.Detail"; break;

                case BandType.Header: dwBandName = "DataWindow.Header"; break;

            }//end switch

            bandRect.X = this.dwRectangle.Left;
            bandRect.Y = this.dwRectangle.Top;
            bandRect.Width = dwRectangle.Width;
            bandRect.Height = GetMeasureInPixel(dwBandName + ".Height", PBUnitAxis.Y);

            string bandHeight = Describe("DataWindow.X");
            return bandRect;
        }//end function GetBandRect

        /// <summary>
        /// Returns the centre of the cell rectangle, e.g. Left 100, Right 180, Top 40, Bottom 58
        /// gives (140, 49). A failed GetCellRect gives an empty rectangle and therefore the point
        /// (0,0).
        /// </summary>
        public Point GetPointToClickAtCell(int nRow, string szColName)
        {
            Rectangle cellRect = new Rectangle();
            Point cellLocation = new Point();
            cellRect = this.GetCellRect(nRow, szColName);
            cellLocation.X = cellRect.Left + (cellRect.Right - cellRect.Left)/2;
            cellLocation.Y = cellRect.Top + (cellRect.Bottom - cellRect.Top)/2;

            return cellLocation;
        }

        #region Scrolling related methods
        /// <summary>
        /// The result is the first visible row after scrolling, which lets the caller check whether
        /// the target row is now on the page. A row already between the first and last visible rows
        /// causes no scrolling.
        /// </summary>
        public int ScrollIntoViewVertical(int nRow)
        {
            int nStartRow = 0;
            int nEndRow = 0;
            int maxRows = 0;
            nStartRow = this.DescribeToInt("DataWindow.FirstRowOnPage");
            nEndRow = this.DescribeToInt("DataWindow.LastRowOnPage");
            maxRows = this.DescribeToInt("DataWindow.VerticalScrollMaximum");

            if (nRow > nEndRow)
            {

                // Pages down until the row is on the page; the loop also stops once the last row
                // exceeds the scroll maximum, or when paging no longer changes the last row.
                int nPrevEndRow;
                do
                {
                       nPrevEndRow = nEndRow;
                       this.DataWindowScrollVertical( ScrollAction.SCROLLACTION_PAGEDOWN );
                        nEndRow = this.DescribeToInt("DataWindow.LastRowOnPage");
                }while (nRow > nEndRow && nEndRow <= maxRows && nEndRow != nPrevEndRow);
            }
            if (nRow < nStartRow)
            {
                // Pages up until the target row is at or below the first visible row, or until
                // that first row drops below 1.
                do
                {
                    this.DataWindowScrollVertical(ScrollAction.SCROLLACTION_PAGEUP);
                    nStartRow = this.DescribeToInt("DataWindow.FirstRowOnPage");
                } while (nRow < nStartRow && nStartRow >= 1);

            }
            return this.DescribeToInt("DataWindow.FirstRowOnPage");
        }//end function ScrollIntoViewVertical

        /// <summary>
        /// Only page down and page up send a native scroll request; any other action is ignored,
        /// and the method returns 0 in every case.
        /// </summary>
        public int DataWindowScrollVertical ( ScrollAction scroll ){

            switch ( scroll ){
                case ScrollAction.SCROLLACTION_PAGEDOWN:
                    PBN_ScrollAction ( HWND , 1405 ,1);
                    break ;
                case ScrollAction.SCROLLACTION_PAGEUP:
                    PBN_ScrollAction ( HWND , 1404 ,1);
                    break ;
            }//end switch

            return 0;
        }//end function ScrollDataWindowVertical() 

        #endregion

        /// <summary>
        /// Uses the column object's design-time position and size, offset from the window's
        /// top-left corner. The result does not depend on the row or on horizontal scrolling. If a
        /// measurement throws, the rectangle is returned with whatever fields were set before the
        /// failure.
        /// </summary>
        public Rectangle GetColumnRect(int nRow, string szColName)
        {
            Rectangle retRect = new Rectangle();

            try
            {
                retRect.X = GetMeasureInPixel(szColName + ".X", PBUnitAxis.X);
                retRect.Y = GetMeasureInPixel(szColName + ".Y", PBUnitAxis.Y);
                retRect.Width = GetMeasureInPixel(szColName + ".Width", PBUnitAxis.X);
                retRect.Height = GetMeasureInPixel(szColName + ".Height", PBUnitAxis.Y);
                retRect.X = dwRectangle.Left + retRect.X;
                retRect.Y = dwRectangle.Top + retRect.Y;

            }
            catch (Exception excp)
            {
                debug.Error("GetColumnRect : row = " + nRow + ", colName = " + szColName);
                debug.Error(excp.Message);
                if (FtDebug.DEBUG) debug.Error(excp.StackTrace) ;
            }//end try catch 

           return retRect;
        }


        /// <summary>
        /// Delegates to the DataWindowData helper, so it needs an instance built with a non-zero
        /// handle.
        /// </summary>
        public int GetDataWindowRowIndex(string colName, string rowName)
        {
            int rowIndex = this.dwd.getDataWindowRowIndex ( colName, rowName);
            return rowIndex;
        }

        public int GetDataWindowRowCount()
        {
            // Asks the DataWindow to evaluate its RowCount() expression; a non-numeric reply makes
            // Convert.ToInt32 throw to the caller.
            int retVal = Convert.ToInt32(PBUtils.Describe(HWND, "evaluate('RowCount()',1)"));
            return retVal;
        }


        public bool IsValidColumn(string colName)
        {

            // A reply of "!" to the column's Name attribute is taken to mean that no such column
            // exists; any other reply counts as valid.
            string colDesc = PBUtils.Describe(HWND, colName + ".Name");

            if ( colDesc.Equals("!"))
            {
                if ( FtDebug.DEBUG ) debug.debug ( "Found an invalid Column colName " + colName ) ;
                return false ; 
            }//end if ( colDesc.Equals("!"))
            return true;
        }//end function IsValidColName



        /// <summary>
        /// Builds a screen rectangle for one visible row of a column. Horizontal position comes
        /// from the column X minus the horizontal scroll position. Vertical position starts just
        /// below the summed header bands and steps one row height per row past the first visible
        /// row. The height is the detail band height, and every value is converted from DataWindow
        /// units to pixels before the rectangle is mapped to screen coordinates.
        /// </summary>
        public Rectangle GetCellRect(int nRow, string szColName)
        {

            if ( FtDebug.DEBUG ) debug.debug ( "GetCellRect row:{0}, colName: {1}" , nRow , szColName  ) ;

            Rectangle retRect = new Rectangle();

            try {
                int colX = Convert.ToInt32(PBUtils.Describe(HWND, szColName + ".X"));
                int colY = Convert.ToInt32(PBUtils.Describe(HWND, szColName + ".Y"));
                String bands = PBUtils.Describe(HWND, "DataWindow.Bands");
                int headerHeight = getHeaderHeight(HWND, bands);
                int colWidth = Convert.ToInt32(PBUtils.Describe(HWND, szColName + ".width"));
                int colHeight = Convert.ToInt32(PBUtils.Describe(HWND, szColName + ".height"));
                int detailHeight = Convert.ToInt32(PBUtils.Describe(HWND, "DataWindow.detail.height"));
                int firstRow = Convert.ToInt32(PBUtils.Describe(HWND, "DataWindow.firstrowonpage"));
                int lastRow = Convert.ToInt32(PBUtils.Describe(HWND, "DataWindow.lastrowonpage"));
                int hScrollPosition= Convert.ToInt32(PBUtils.Describe(HWND, "DataWindow.HorizontalScrollPosition"));
                if ( FtDebug.DEBUG ) debug.debug ( "ColX: {0}, hScroll {1}" ,colX ,hScrollPosition );
                // Scrolling is subtracted while still in DataWindow units, so the column's X is
                // measured from the visible left edge; e.g. X 500 with scroll 200 gives 300 units.
                colX = colX - hScrollPosition;
                int rowHeight = Convert.ToInt32(PBUtils.Describe(HWND, "evaluate('RowHeight()',1)"));
                if ( FtDebug.DEBUG ) debug.Verbose ( "BeforeConv: colX:{0},colY:{1},colWidth:{2},colHeight{3},headerHeight{4},detailHeight:{5},rowHeight{6}", 
                   colX , colY , colWidth ,colHeight ,headerHeight ,detailHeight ,rowHeight); 
 
                colX = UnitsToPixels(colX, PBUnitAxis.X);
                colY = UnitsToPixels(colY, PBUnitAxis.Y);
                colWidth = UnitsToPixels(colWidth , PBUnitAxis.X );
                colHeight = UnitsToPixels( colHeight , PBUnitAxis.Y);
                headerHeight = UnitsToPixels(headerHeight, PBUnitAxis.Y);
                detailHeight = UnitsToPixels(detailHeight, PBUnitAxis.Y);
                rowHeight = UnitsToPixels(rowHeight, PBUnitAxis.Y);
                if ( FtDebug.DEBUG ) debug.Verbose ( "After Conv: colX:{0},colY:{1},colWidth:{2},colHeight{3},headerHeight{4},detailHeight:{5},rowHeight{6}", 
                   colX , colY , colWidth ,colHeight ,headerHeight ,detailHeight ,rowHeight); 
                // The column's own Y is discarded: the cell top is placed one pixel below the
                // header, and the row offset is added later.
                colY = headerHeight + 1;

                if (lastRow != firstRow)
                    colHeight = (lastRow - firstRow + 1) * rowHeight;

                Point startTl = new Point(colX , colY );
                // The point so far is in client coordinates; ClientToScreen maps it to the screen
                // so that the rectangle can be used for clicking.
                ClientToScreen(HWND, ref startTl);

                Size headerSize = new Size(colWidth, colHeight);
                retRect = new Rectangle(startTl, headerSize);

                // Steps down by whole rows from the first visible row. For example, a screen top
                // of 221, rows 5 to 12 visible, target row 7 and a row height of 18 give Y = 221 +
                // 2 × 18 = 257. A row above the first visible one gives a negative offset.
                retRect.Y = retRect.Top + (nRow - firstRow) * rowHeight;
                // Overrides the height taken from colHeight or the visible-row span, so every cell
                // is one detail band tall.
                retRect.Height = detailHeight;

                if ( FtDebug.DEBUG ) debug.debug("firstRow = {0} lastRow = {1} rowNumber = {2} detailHeight ={3}  rowHeight = {4}", firstRow, lastRow, nRow, detailHeight, rowHeight );
                if ( FtDebug.DEBUG ) debug.debug("rect X = {0} rect Y = {1} rect Height = {2} rect Width ={3} ", retRect.X, retRect.Y, retRect.Height, retRect.Width );
            } catch (Exception excp) {
                debug.Error("GetCellRect : row = " + nRow + ", colName = " + szColName);
                debug.Error(excp.Message);
                if(FtDebug.DEBUG) debug.Error(excp.StackTrace);
            }//end try catch 
            return retRect;

        }//end function GetCellRect

		//Function to derive the associated header..
		// Called from getCellRect(row, col )
        public int getHeaderHeight ( IntPtr HWND , string bands ){
			int headerHeight = 0 ;
			int detailHeight = 0 ;
			
			//bands = <headers> tab <details.> tab 
			// sample : "header header.1 header.2 detail trailer.1	trailer.2"
			//Header bands are mentioned before the detail..
			if ( bands.Trim().CompareTo("") != 0 ) {
				string[] token = bands.Split( '\t') ;
				for ( int i = 0 ; i < token.Length ; i++ ) {
					if ( token[i].StartsWith("header") ) {
						headerHeight += Convert.ToInt32 ( PBUtils.Describe( HWND , "DataWindow."+token[i]+".height" ) ) ; 
					}//end if ( token[i].StartsWith("Header") )
				}//end for
			}//end if ( bands.Trim().CompareTo("")  != 0 ) ;
			return headerHeight ;
			
		}//end function getHeaderHeight


        #region rowname-based method for cell rect
        /// <summary>
        /// Resolves the row index from the row name within the given column through DataWindowData,
        /// then reuses the index-based GetCellRect. Any exception, including a null data helper, is
        /// logged and an empty rectangle is returned.
        /// </summary>
        public Rectangle GetCellRect(String rowName, String szColName)
        {

            if (FtDebug.DEBUG) debug.Debug("GetCellRect called for rowName:{0}, colName:{1}", rowName, szColName);
            //Using rowName
            Rectangle retRect = new Rectangle();
            int rowIndex = -1;
            try
            {
                rowIndex = dwd.getDataWindowRowIndex(szColName, rowName);
                retRect = GetCellRect(rowIndex, szColName);
                return retRect;
            }
            catch (Exception excp)
            {
                debug.Error("GetCellRect : row = " + rowIndex + ", colName = " + szColName);
                debug.Error(excp.Message);
                if (FtDebug.DEBUG) debug.Error(excp.StackTrace);
            }//end try catch 
            return retRect;
        }//end function GetCellRect(String, String)
        #endregion rownamebased GetCellRect
		#endregion N_GUIMETHODS

		/// <summary>
		/// Returns the design-time bounds of a named header object, offset from the window's
		/// top-left corner. If a measurement throws, the fields set before the failure are kept.
		/// </summary>
		public Rectangle GetHeaderRect(string headerName) {
			Rectangle headerRect = new Rectangle();

			try {
				headerRect.X = GetMeasureInPixel ( headerName+".X" , PBUnitAxis.X ) ;
				headerRect.Y = GetMeasureInPixel ( headerName+".Y" ,  PBUnitAxis.Y ) ;
				headerRect.Width = GetMeasureInPixel ( headerName+".Width" , PBUnitAxis.X );
				headerRect.Height = GetMeasureInPixel ( headerName+".Height" , PBUnitAxis.Y );							
				headerRect.X = dwRectangle.Left + headerRect.X ;
				headerRect.Y = dwRectangle.Top + headerRect.Y ;
			}catch ( Exception excp ) {
				debug.Error("GetCellRect : headerName = " + headerName  ) ; 
				debug.Error(excp.Message) ;
				if ( FtDebug.DEBUG ) debug.Error(excp.StackTrace) ;
			}//end try catch 

			return headerRect;
		}//end function GetHeaderRect

		/// <summary>
		/// Classifies the band under the mouse pointer from the first tab-separated field of the
		/// native reply. Numbered trailer and tree bands such as "trailer.1" are matched by the
		/// part before the dot. Unknown names and empty replies give BandType.None.
		/// </summary>
		public BandType GetBandAtPointer(){
			BandType rv = BandType.None;
			StringBuilder str = new StringBuilder (  CLASSNAMEMAX);
			string szBand ;
            szBand = PBN_DataWindowGetBandAtPointer(HWND, str, (UInt32)CLASSNAMEMAX).ToString();
			
			string reply = str.ToString() ; 		
			if ( reply.Trim().CompareTo("") !=0 ) {
				string[] colRowType = reply.Split('\t');

				if ( colRowType[0].CompareTo("detail") == 0 ) rv = BandType.Detail ;
				else if ( colRowType[0].CompareTo("background") == 0 ) rv = BandType.Background ;
				else if ( colRowType[0].CompareTo("header") == 0 ) rv = BandType.Header ;
				else if ( colRowType[0].CompareTo("footer") == 0 ) rv = BandType.Footer ;
				else if ( colRowType[0].CompareTo("summary") == 0 ) rv = BandType.Summary ;
				else if ( colRowType[0].CompareTo("foreground") == 0 ) rv = BandType.Foreground ;
				else  {
					string[] bandNo = colRowType[0].Split('.');
					if ( bandNo[0].CompareTo("trailer") == 0 ) rv = BandType.Trailer ;
					else if ( bandNo[0].CompareTo("tree") == 0 ) rv = BandType.TreeLevel ;

				}//end if ( colRowType[0].Equals("summary") )
			}//end if ( reply.Trim().Equals("") ==0 )
			return rv;
		}//end function GetBandAtPointer();

		/// <summary>
		/// Only a completely empty reply counts as blank; whitespace alone counts as an object.
		/// </summary>
		private Boolean IsClickedInBlankBandArea ( string szObjectAtPointer ) {
			return ( szObjectAtPointer.CompareTo("") != 0 ? false :true ) ;		
		}//end function IsClickedInBlankBandArea

        /// <summary>
        /// The band is queried first and then the object, both at the current pointer position. In
        /// the detail band the reply is expected to hold the column name and then the row number,
        /// separated by a tab. The row is identified by the cell's text when it has any, and by
        /// number otherwise. Header objects become Header subitems, and the background and unknown
        /// bands return null.
        /// </summary>
        public Subitem GetObjectAtPointer(Point point)
        {
            BandType coordsIn = GetBandAtPointer();
            Subitem rv = null;
            uint pbResult = 0;
            int bufferSize = 5000;
            StringBuilder str = new StringBuilder(bufferSize);
            pbResult = PBN_DataWindowGetObjectAtPointer(HWND, str, (uint)bufferSize);
            string[] colRowObject = str.ToString().Split('\t');

            switch (coordsIn)
            {
                case BandType.Detail:
                    if (!IsClickedInBlankBandArea(str.ToString()))
                    {
                        string[] rowObj;
                        string cellData;
                        // Throws when the reply has fewer than two fields or a non-numeric row,
                        // and nothing here catches that exception.
                        rowObj = dwd.getDataWindowRow(Convert.ToInt32(colRowObject[1]));
                        cellData = this.dwd.GetCellData(colRowObject[0], Convert.ToInt32(colRowObject[1]));
                        if (cellData == null || cellData.Equals(""))
                            rv = new Cell(new MelleVan.Ft.Script.Row(Convert.ToInt32(colRowObject[1])), new Column(new Name(colRowObject[0])));
                        else
                            rv = new Cell(new MelleVan.Ft.Script.Row(new Name(cellData)), new Column(new Name(colRowObject[0])));
                    }//end if ( !IsClickedInBlankBandArea.. )
                    break;
                case BandType.Header:
                    if (!IsClickedInBlankBandArea(str.ToString())) rv = new Header(new Name(colRowObject[0]));
                    break;
                case BandType.Background:
                    // Builds a vertical scroll-bar object for the window, while the method still
                    // returns null for this band.
                    NCScrollBar scroll = new NCScrollBar(HWND, true);
                    break;
                default:
                    trace("Bandtype Unknown");
                    break;
            }//end switch ( coordsIn ) // Bandtype 
            return rv;
        }//end function GetObjectAtPointer
        #endregion

    };//end class DataWindowControl
}//end namespace MelleVan.Ft.Domain.PBWin32
