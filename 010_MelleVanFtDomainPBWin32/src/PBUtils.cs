/*
 * Wraps native exports that query DataWindow controls and tab controls, plus Win32 cursor, screen
 * and GDI calls, and turns their results into strings, indices and screen rectangles. Most
 * DataWindow wrappers call InitializePBNative first; it runs the native initializer once per
 * process, guarded by a static flag shared by every caller, while Describe and the tab-control
 * wrappers skip that call. Describe is the central query: it sends a describe expression and reads
 * back text that callers split on tabs or newlines. The rectangle methods chain Describe for
 * position and size, UnitsToPixels for the display DPI conversion, and a window-origin or
 * client-to-screen translation, giving screen coordinates comparable with mouse positions.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;
using System.Drawing;
using System.Windows.Forms;
using MelleVan.Ft.Sys;
using MelleVan.Ft.Sys.Graphical;
using Point = System.Drawing.Point;
using MelleVan.Ft.Util;

namespace MelleVan.Ft.Domain.PBWin32
{
    public class PBUtils
    {
        /// <summary>
        /// Capacity of the StringBuilder used for tab item text; TabControlGetItemText passes the
        /// same value as the length limit, so the native side is never told the buffer is larger
        /// than it is.
        /// </summary>
        public const int MAX_TEXT = 256;
        public const uint TVIS_STATEIMAGEMASK = 0xF000;

        #region PowerBuilder Native

        /// <summary>
        /// Writes the DataWindow's content to the file named in strFileName; iSaveAsType is passed
        /// through unchanged.
        /// </summary>
        [DllImport("rtxivsys.dll", CharSet = CharSet.Ansi)]
        private static extern uint PBN_DataWindowSaveAs(IntPtr hWnd, int iSaveAsType,
            StringBuilder strFileName, bool bIncludeHeadings);

        /// <summary>
        /// EntryPoint binds this managed name to the native export PBN_DataWindowChildSaveAs.
        /// </summary>
        [DllImport("rtxivsys.dll", EntryPoint = "PBN_DataWindowChildSaveAs", CharSet = CharSet.Ansi)]
        private static extern uint PBN_ChildDataWindowSaveAs(IntPtr parentHwnd,
            StringBuilder childDataWindowName, int iSaveAsType, StringBuilder strFileName,
            bool bIncludeHeadings);

        [DllImport("rtxivsys.dll", CharSet = CharSet.Ansi)]
        private static extern uint PBN_DataWindowGetChild(IntPtr hWnd, StringBuilder strFileName);

        /// <summary>
        /// Takes a describe expression in strin and writes the text result into strout, limited to
        /// ulMaxLength characters; callers size strout to exactly that limit.
        /// </summary>
        [DllImport("rtxivsys.dll", CharSet = CharSet.Ansi)]
        private static extern uint PBN_DataWindowDescribe(IntPtr hWnd, StringBuilder strin,
            StringBuilder strout, uint ulMaxLength);

        [DllImport("rtxivsys.dll", CharSet = CharSet.Ansi)]
        private static extern uint PBN_Initialize();

        [DllImport("rtxivsys.dll", CharSet = CharSet.Ansi)]
        private static extern uint PBN_ObjectClassName(IntPtr hWnd, StringBuilder strNameBuffer, uint iNameBufferLength);

        /// <summary>
        /// Writes the name of the DataWindow object under the mouse pointer into str.
        /// </summary>
        [DllImport("rtxivsys.dll", CharSet = CharSet.Ansi)]
        private static extern uint PBN_DataWindowGetObjectAtPointer(IntPtr hWnd, StringBuilder
            str, uint iMaxLength);

        #endregion

        #region TabControl

        [DllImport("rtxivsys.dll", EntryPoint = "TabControlGetItemText", CharSet = CharSet.Ansi)]
        private static extern uint TabControl_GetItemText(IntPtr hWnd, int nItemIndex, StringBuilder strFileName, int iNameBufferLength);

        [DllImport("rtxivsys.dll", EntryPoint = "TabControlGetCurSel", CharSet = CharSet.Ansi)]
        public static extern int TabControl_GetCurSel(IntPtr hWnd);

        [DllImport("rtxivsys.dll", EntryPoint = "TabControlHitTest", CharSet = CharSet.Ansi)]
        public static extern int TabControl_HitTest(IntPtr hWnd, int x, int y);

        [DllImport("rtxivsys.dll", EntryPoint = "TabControlGetItemCount", CharSet = CharSet.Ansi)]
        public static extern int TabControl_GetItemCount(IntPtr hWnd);

        /// <summary>
        /// Writes the center of tab item nIndex into x and y; GetScreenPointToClick treats these as
        /// offsets from the tab control's window rectangle.
        /// </summary>
        [DllImport("rtxivsys.dll", CharSet = CharSet.Ansi)]
        public static extern int TabControlGetItemCenter(IntPtr hWnd, int nIndex, ref int x, ref int y);

        #endregion

        #region TreeView

        [DllImport("rtxivsys.dll", CharSet = CharSet.Ansi)]
        public static extern int TreeViewGetItemState(IntPtr hWnd, IntPtr hItem);

        #endregion

        private static IntPtr HWND = IntPtr.Zero;
        /// <summary>
        /// Makes initialization a one-time step for the whole process; nothing resets it.
        /// </summary>
        private static bool bPBProxyInitialized = false;
        private static FtDebug debug = new FtDebug("PBUtils");
        /// <summary>
        /// Fallback units, used by the two-argument UnitsToPixels overload and when
        /// DataWindow.Units cannot be parsed.
        /// </summary>
        private static Units PBUnitsforThisDW = Units.PBUnits;


        [DllImport("user32.dll", CharSet = CharSet.Ansi)]
        public static extern int SetCursorPos(int x, int y);

        [DllImport("user32")]
        public static extern int ScreenToClient(IntPtr hwnd, ref Point lpPoint);

        /// <summary>
        /// CreateDC, GetDeviceCaps and DeleteDC are used only by UnitsToPixels to read the
        /// display's logical pixels per inch.
        /// </summary>
        [DllImport("Gdi32")]
        private static extern IntPtr CreateDC(string driver, string device, string output, IntPtr initData);

        [DllImport("Gdi32")]
        private static extern int GetDeviceCaps(IntPtr hdc, int index);

        [DllImport("Gdi32")]
        private static extern void DeleteDC(IntPtr dc);



        #region Methods

        #region Power builder API

        public static bool IsPBProxyInitialized()
        {
            return bPBProxyInitialized;
        }

        /// <summary>
        /// Returns the native initializer's result on the first call and 0 on every later call. The
        /// flag is set whatever that result is, so the initializer is not called again.
        /// </summary>
        public static uint InitializePBNative()
        {
            uint retVal = 0;

            if (!IsPBProxyInitialized())
            {
                retVal = PBN_Initialize();
                bPBProxyInitialized = true;
            }

            return retVal;
        }

        /// <summary>
        /// The native return value is ignored, so the result is whatever text the native call wrote
        /// into the 1024-character buffer, and empty if it wrote nothing.
        /// </summary>
        public static string PBNGetObjectClassName(IntPtr hWnd)
        {
            InitializePBNative();

            int NameBufferLength = 1024;
            StringBuilder dwObjectName = new StringBuilder(NameBufferLength);
            uint retVal = PBN_ObjectClassName(hWnd, dwObjectName, (uint)NameBufferLength);

            return dwObjectName.ToString();
        }

        /// <summary>
        /// The name is copied into a 1024-capacity builder so the native side receives it as a
        /// writable ANSI buffer; the native uint result is widened to long.
        /// </summary>
        public static long PBNDataWindowGetChild(IntPtr hWnd, string inPut)
        {
            long retVal = 0;
            InitializePBNative();

            int NameBufferLength = 1024;
            StringBuilder dwObjectFullName = new StringBuilder(NameBufferLength);
            dwObjectFullName.Append(inPut);

            retVal = PBN_DataWindowGetChild(hWnd, dwObjectFullName);
            return retVal;
        }

        /// <summary>
        /// Evaluates CurrentRow() through a describe expression; Convert.ToInt32 throws
        /// FormatException if the returned text is empty or not numeric.
        /// </summary>
        public static int PBNGetDataWindowCurrentRow(IntPtr hWnd)
        {
            InitializePBNative();
            string strCurrentRow = null;

            strCurrentRow = PBNDataWindowDescribe(hWnd, "evaluate('CurrentRow()',1)");
            return System.Convert.ToInt32(strCurrentRow);

        }

        /// <summary>
        /// Headings are always included in the saved output.
        /// </summary>
        public static uint PBNDataWindowSaveAs(IntPtr hWnd, int iSaveAsType, StringBuilder strFileName)
        {
            InitializePBNative();

            return PBN_DataWindowSaveAs(hWnd, iSaveAsType, strFileName, true);
        }

        public static uint PBNChildDataWindowSaveAs(IntPtr hWnd, StringBuilder childWindowName, int iSaveAsType, StringBuilder strFileName)
        {
            InitializePBNative();

            return PBN_ChildDataWindowSaveAs(hWnd, childWindowName, iSaveAsType, strFileName, true);
        }

        #endregion
      
        #region Private methods

        /// <summary>
        /// Private variant of Describe that initializes the native layer first and caps the output
        /// at 5000 characters.
        /// </summary>
        private static string PBNDataWindowDescribe(IntPtr hWnd, string szDescribe)
        {
            InitializePBNative();

            string strOut;
            uint retVal = 0;

            int iMaxLength = 5000;
            StringBuilder szInput = new StringBuilder(1000);
            StringBuilder szOut = new StringBuilder(iMaxLength);

            szInput.Append(szDescribe);
            retVal = PBN_DataWindowDescribe(hWnd, szInput, szOut, (uint)iMaxLength);
            strOut = szOut.ToString();

            return strOut;
        }

        public static string TabControlGetItemText(IntPtr hWnd, int nItemIndex)
        {
            StringBuilder strBuff = new StringBuilder(MAX_TEXT);
            TabControl_GetItemText(hWnd, nItemIndex, strBuff, MAX_TEXT);
            return strBuff.ToString();
        }

        /// <summary>
        /// Unlike PBNDataWindowDescribe, this does not call InitializePBNative and allows up to
        /// 15000 characters of output; the native return code is discarded and only the text is
        /// returned.
        /// </summary>
        public static string Describe(IntPtr hWnd, string szDescribe)
        {
            string strOut;
            uint retVal = 0;

            int iMaxLength = 15000;
            StringBuilder szInput = new StringBuilder(1000);
            StringBuilder szOut = new StringBuilder(iMaxLength);

            szInput.Append(szDescribe);
            retVal = PBN_DataWindowDescribe(hWnd, szInput, szOut, (uint)iMaxLength);
            strOut = szOut.ToString();

            return strOut;
        }

        public static string PBNDataWindowGetObjectAtPointer(IntPtr hWnd)
        {
            InitializePBNative();

            int NameBufferLength = 1024;
            StringBuilder dwObjectFullName = new StringBuilder(NameBufferLength);
            uint retVal = PBN_DataWindowGetObjectAtPointer(hWnd, dwObjectFullName, (uint)NameBufferLength);
            return dwObjectFullName.ToString();
        }

        private static Rectangle ConvertFTRectToSystemRect(MelleVan.Ft.Sys.Graphical.Rect ftrect)
        {
            // Converts edge coordinates to origin plus size, e.g. left 10, right 110 gives width
            // 100.
            return new Rectangle(ftrect.left, ftrect.top, ftrect.right - ftrect.left, ftrect.bottom - ftrect.top);
        }

        /// <summary>
        /// The rectangle comes from Win32Layer.GetWindowRect on the DataWindow's own handle.
        /// </summary>
        public static Rectangle GetDataWindowRect(IntPtr hWnd)
        {
            MelleVan.Ft.Sys.Graphical.Rect original = new MelleVan.Ft.Sys.Graphical.Rect();
            MelleVan.Ft.Sys.Graphical.Win32Layer.GetWindowRect(hWnd, ref original);

            return ConvertFTRectToSystemRect(original);
        }

        public static int UnitsToPixels(int nPBUnitsValue, MelleVan.Ft.Domain.PBWin32.PBUnitAxis axis)
        {
            int pbValue = PBUtils.UnitsToPixels(nPBUnitsValue, axis, (int)PBUnitsforThisDW);
            return pbValue;
        }

        /// <summary>
        /// Reads DPI for the requested axis from a display DC, then scales by the unit system. For
        /// units 0 at 96 DPI, 100 units on X gives 100*96*0.0022779 = 21.87, truncated to 21, and
        /// on Y gives 100*96*0.0026042 = 25.0, giving 25. Units 1 pass the value through, while
        /// units 2, 3, any other value, or an axis that is neither X nor Y give 0.
        /// </summary>
        public static int UnitsToPixels(int nPBUnitsValue, PBUnitAxis axis, int DatawindowUnits)
        {
            int nPixelsPerUnit = 0;
            int nPixelsValue = 0;
            IntPtr dc = IntPtr.Zero;
            dc = PBUtils.CreateDC("DISPLAY", null, null, IntPtr.Zero);
            if (axis == PBUnitAxis.X)
                nPixelsPerUnit = PBUtils.GetDeviceCaps(dc, 88 /*LOGPIXELSX*/);
            else if (axis == PBUnitAxis.Y)
                nPixelsPerUnit = PBUtils.GetDeviceCaps(dc, 90 /*LOGPIXELSY*/);
            // The DC is released as soon as the DPI has been read; the switch below needs only
            // nPixelsPerUnit.
            if (dc != IntPtr.Zero)
                PBUtils.DeleteDC(dc);
            switch (DatawindowUnits)
            {
                case 0: //PowerBuilder units
                    if (axis == PBUnitAxis.X)
                        nPixelsValue = (int)(nPBUnitsValue * nPixelsPerUnit * 0.0022779); //(DLUs/DLUPerInchX)*nPixelsPerUnit
                    else if (axis == PBUnitAxis.Y)
                        nPixelsValue = (int)(nPBUnitsValue * nPixelsPerUnit * 0.0026042);   //(DLUs/DLUPerInchY)*nPixelsPerUnit
                    break;
                case 1: //Pixels
                    if (axis == PBUnitAxis.X)
                        nPixelsValue = nPBUnitsValue;   //DLUs in pixels
                    else if (axis == PBUnitAxis.Y)
                        nPixelsValue = nPBUnitsValue;   //DLUs in pixels
                    break;
                case 2: //Characters
                    break;
                case 3: //Hundredths of an inch
                    break;
                default:
                    break;
            }
            return nPixelsValue;
        }

        /// <summary>
        /// Counts the objects in the tab-separated DataWindow.Objects list that come before
        /// dwObjectName and share both its Type and its Edit.Style. For objects a, b and c, all of
        /// one type and style, asking for c returns 2. If the name is not in the list, every match
        /// is counted. Each listed object costs two Describe calls.
        /// </summary>
        public static int GetIndexFortheCurrentObject(IntPtr hWnd, string dwObjectName)
        {
            string objectNames = PBUtils.Describe(hWnd, "DataWindow.Objects");
            string[] listOfDWObjects = objectNames.Split('\t');
            string dwTypeofObject = PBUtils.Describe(hWnd, dwObjectName + ".Type");
            string dwStyleofObject = PBUtils.Describe(hWnd, dwObjectName + ".Edit.Style");
            int retVal = 0;
            for (int iObject = 0; iObject < listOfDWObjects.Length; iObject++)
            {
                string dwType = PBUtils.Describe(hWnd, listOfDWObjects[iObject] + ".Type");
                string dwStyle = PBUtils.Describe(hWnd, listOfDWObjects[iObject] + ".Edit.Style");
                if ((dwType.Equals(dwTypeofObject)) && (dwStyle.Equals(dwStyleofObject)))
                {
                    if (listOfDWObjects[iObject].Equals(dwObjectName))
                        break;
                    retVal++;
                }
            }
            return retVal;
        }

        public static void DrawRect(Rectangle rect, Color color)
        {
            ControlPaint.DrawReversibleFrame(rect, color, FrameStyle.Thick);
        }

        /// <summary>
        /// Any exception, such as a non-numeric value or fewer than four result lines, is caught
        /// and leaves the empty Rectangle as the result.
        /// </summary>
        public static Rectangle GetScreenRectangleofDataWindowObject(IntPtr hWnd, string dwObjName)
        {
            Rectangle targetRect = new Rectangle();
            try
            {
                string tmpObjName = dwObjName;
                // The four properties are space-separated; the code expects the answers back as
                // four newline-separated lines in the same order.
                String target = tmpObjName + ".X " + tmpObjName + ".Y " + tmpObjName + ".width " + tmpObjName + ".height ";
                String outDescribe = PBUtils.Describe(hWnd, target);
                string[] resultsList = outDescribe.Split('\n');
                int dwUnits;
                // A non-numeric DataWindow.Units value falls back to the class default instead of
                // throwing.
                if (!Int32.TryParse(PBUtils.Describe(hWnd, "DataWindow.Units"), out dwUnits))
                    dwUnits = (int)PBUnitsforThisDW;
                /* Get the x,y co-ordinates of the object in terms of the DataWindow's units. 
                 * Convert them to pixels so that it is compatible with the mouse co-ordinates
                 * that are returned by the Windows mouse manager */
                int x = PBUtils.UnitsToPixels(System.Convert.ToInt32(resultsList[0]), PBUnitAxis.X, dwUnits);
                int y = PBUtils.UnitsToPixels(System.Convert.ToInt32(resultsList[1]), PBUnitAxis.Y, dwUnits);
                int width = PBUtils.UnitsToPixels(System.Convert.ToInt32(resultsList[2]), PBUnitAxis.X, dwUnits);
                int height = PBUtils.UnitsToPixels(System.Convert.ToInt32(resultsList[3]), PBUnitAxis.Y, dwUnits);
                Rectangle dwRect = GetDataWindowRect(hWnd);

                targetRect = new Rectangle(x, y, width, height);
                // Converted offsets are added to the origin of the DataWindow's window rectangle
                // to give screen coordinates.
                targetRect.X = dwRect.X + targetRect.X;
                targetRect.Y = dwRect.Y + targetRect.Y;
                if (FtDebug.DEBUG)
                    debug.Debug("target rect =>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>> " + targetRect);
                return targetRect;
            }
            catch (Exception e)
            {
                if (FtDebug.DEBUG)
                    debug.Debug("mz PB Exception = " + e.Message);
            }
            // Reached only after an exception, because the success path has already returned.
            if (FtDebug.DEBUG)
            {
                debug.Debug("Target rectangle = " + targetRect.Left + "," + targetRect.Top + "," +
                                   targetRect.Width + "," + targetRect.Height);
            }
            return targetRect;
        }

        public static Rectangle GetScreenRectangle(IntPtr hWnd, string targetObjectName)
        {
            //Get the datawindow units
            string unit = PBUtils.Describe(hWnd, "DataWindow.Units");
            // This conversion sits outside the try, so a non-numeric units string throws to the
            // caller here, unlike in GetScreenRectangleofDataWindowObject.
            int DatawindowUnits = System.Convert.ToInt32(unit);
            Rectangle targetRect = new Rectangle();
            /* Get the target object's location and size information in units and save it in targetRect */
            string target = targetObjectName + ".X " + targetObjectName + ".Y " + targetObjectName + ".width "
                            + targetObjectName + ".height ";
            string outDescribe = "";
            // Header height is added to y in DataWindow units before any pixel conversion.
            int HeaderHeight = 0;
            try
            {
                outDescribe = PBUtils.Describe(hWnd, target);
                string[] resultsList = outDescribe.Split('\n');
                //Formula for Header height calculation:  Bands.height + Bands.header.y + Bands.header.height  ;where Bands=header
                try
                {
                    string Bands = PBUtils.Describe(hWnd, "DataWindow.Bands");
                    DataWindowControl DWC = new DataWindowControl();
                    // GET THE BAND HEIGHT HERE
                    HeaderHeight = DWC.getHeaderHeight(hWnd, Bands);

                }
                catch (Exception e1)
                {
                    if (FtDebug.DEBUG)
                        debug.Debug("Could not get the header height:" + e1.Message);
                    HeaderHeight = 0;
                }
                /* Get the x,y co-ordinates in terms of default units. 
                 * Convert them to pixels so that it is compatible with the mouse co-ordinates
                 * that are returned by the screen manager */
                int x = Int32.Parse(resultsList[0]);
                int y = Int32.Parse(resultsList[1]) + HeaderHeight;
                int width = Int32.Parse(resultsList[2]);
                int height = Int32.Parse(resultsList[3]);
                // The end edges are converted separately from the start, and width is derived from
                // them. At 96 DPI in units 0, x=100 and width=50 give x 21 and x2 32 (150 units),
                // so width becomes 32-21+2 = 13.
                int x2 = x + width;
                int y2 = y + height;
                x = PBUtils.UnitsToPixels(x, PBUnitAxis.X, DatawindowUnits);
                y = PBUtils.UnitsToPixels(y, PBUnitAxis.Y, DatawindowUnits);
                x2 = PBUtils.UnitsToPixels(x2, PBUnitAxis.X, DatawindowUnits);
                y2 = PBUtils.UnitsToPixels(y2, PBUnitAxis.Y, DatawindowUnits);

                //Width and height need to be adjusted to conform to swing clip rect co-ordinates.
                width = x2 - x + 2;
                height = y2 - y + 2;

                //Translate the client point co-ordinates to the screen frame.
                Point screenPoint = new Point(x, y);
                // x and y are treated as client coordinates of hWnd and translated to the screen.
                NativeMethods.ClientToScreen(hWnd, ref screenPoint);

                targetRect = new Rectangle(screenPoint.X, screenPoint.Y, width, height);
                if (FtDebug.DEBUG)
                    debug.Debug("target rect = " + targetRect);
                return targetRect;
            }
            catch (Exception e)
            {
                if (FtDebug.DEBUG)
                    debug.Debug("mz PB " + $"hWnd = {hWnd.ToInt32():X}" + "Exception =  " + e.Message);
            }

            if (FtDebug.DEBUG)
            {
                debug.Debug("Target rectangle = " + targetRect.Left + "," + targetRect.Top + "," +
                                targetRect.Width + "," + targetRect.Height);
            }
            // Like the block above, this is reached only after an exception; it logs whether or
            // not FtDebug.DEBUG is set.
            debug.Debug("<<<<<<<<<<<<<<<<<<<<<<GetScreenRectangle");
            return targetRect;
        }

        #endregion

        #endregion
    }
}
