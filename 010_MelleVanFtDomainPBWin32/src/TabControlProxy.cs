/*
 * Exposes a native tab control to the test domain through PBUtils' tab-control wrappers, all keyed
 * on the window handle captured in the constructor. When recording, GetActionArgs turns a click
 * point into an Index subitem for an untitled tab or a Text subitem otherwise, adding an
 * occurrence number when another tab has the same caption. On playback, GetScreenPointToClick
 * reverses that mapping to a tab index and screen point, and the click methods send the click
 * through the base channel. Data verification offers the full caption list and the selected
 * caption, both built by GetItemList.
 */
using System;
using System.Collections;
using System.Drawing;
using MelleVan.Ft.Domain.Win;
using MelleVan.Ft.Script;
using MelleVan.Ft.Sys.Graphical;
using Point = System.Drawing.Point;
using MelleVan.Ft.Util;
using MelleVan.Ft.Sys;
using MelleVan.Ft.Vp;
using MelleVan.Ft.Vp.Impl;

namespace MelleVan.Ft.Domain.PBWin32
{
    /// <summary>
    /// TabControl class verifiation point functionality.
    /// </summary>
    public class TabControlProxy : GenericProxy
    {
        #region Fields

        // Private indices
        private const int ALL_ITEMS = 1;
        /// <summary>
        /// Selector values for GetItemList; they only need to differ from each other.
        /// </summary>
        private const int SELECTED_ITEM = 2;
        /// <summary>
        /// Handle read once in the constructor and used by every tab query in this class.
        /// </summary>
        private IntPtr HWND = IntPtr.Zero;

        protected string
            TESTDATA_LIST_DESCRIPTION =
                MelleVan.Ft.Util.Message.Fmt("net.tabcontrol.datavp_list");

        protected string
            TESTDATA_SELECTED_DESCRIPTION =
                MelleVan.Ft.Util.Message.Fmt("net.tabcontrol.datavp_selected");


        /// <summary>
        /// Keys registered in GetTestDataTypes and matched in GetTestData.
        /// </summary>
        private const string TESTDATA_LIST = "tab list";
        private const string TESTDATA_SELECTED = "selected";

        #endregion
        public TabControlProxy(WinTestDomainImplementation domain, IChannel channel, IWinControl theTestControl)
            : base(domain, channel, theTestControl)
        {
            HWND = ((IWinControl)theTestObject).HWND;
        }

        /// <summary>
        /// The descriptive name is the native object class name reported for the control's window.
        /// </summary>
        public override string GetDescriptiveName()
        {
            return PBUtils.PBNGetObjectClassName(((IWinControl)theTestObject).HWND);
        }

        public override string GetRole()
        {
            return "PageTabList";
        }

        #region Legacy Data Verification Point

        protected override ArrayList GetActionArgs(Point point)
        {
            Subitem subitem = null;
            ArrayList arguments = new ArrayList();
            string szTabTitle = null;
            int nTabIndex;

            // The point is passed to the native hit test unchanged; -1 means no tab is under it.
            nTabIndex = PBUtils.TabControl_HitTest(HWND, point.X, point.Y);

            //Create an object of type Index if the item at point does not have text.
            //Otherwise create an object of type Text
            if (nTabIndex != -1)
            {
                szTabTitle = PBUtils.TabControlGetItemText(HWND, nTabIndex);
                // An untitled tab is recorded by position. A titled tab gets an occurrence number
                // when another tab has the same caption: for tabs A, B, A, hitting index 2 records
                // Text("A", 1).
                if (szTabTitle == null || szTabTitle == "")
                    subitem = new Index(nTabIndex);
                else if (IsSameTextExistInTabList(szTabTitle, nTabIndex))
                    subitem = new Text(szTabTitle, GetIndexOfSameText(szTabTitle, nTabIndex));
                else
                    subitem = new Text(szTabTitle);
                arguments.Add(subitem);
            }
            // When no tab was hit, the base proxy builds the arguments.
            if (subitem == null)
                arguments = base.GetActionArgs(point);
            return arguments;
        }

        /// <summary>
        /// Returns the zero-based occurrence of tabText among tabs 0 through nTabIndex. For tabs A,
        /// B, A and index 2, matches at 0 and 2 bring the counter from -1 to 1.
        /// </summary>
        private int GetIndexOfSameText(string tabText, int nTabIndex)
        {
            string[] items = null;
            int nSameTextIndex = -1;
            int nTabCount = PBUtils.TabControl_GetItemCount(HWND);
            items = new string[nTabCount];
            items = GetItemList(ALL_ITEMS);

            for (int i = 0; i <= nTabIndex; i++)
                if (tabText.CompareTo(items[i]) == 0)
                    nSameTextIndex++;

            return nSameTextIndex;
        }
    
        #endregion

        #region Commands/User actions
        /// <summary>
        /// Clicks on the subitem.
        /// </summary>
        /// <param name="subitem">the subitem to click</param>
        /// <exception cref="SubitemNotFoundException">thrown when subitem is not found</exception>
        public void Click(Subitem subitem)
        {
            // An empty point from GetScreenPointToClick means the subitem did not resolve to a
            // tab.
            Point point = new Point();
            point = GetScreenPointToClick(subitem);
            if (!point.IsEmpty)
                base.BaseChannelScreen.Click(MouseModifiers.Left(), point);
            else
                throw new SubitemNotFoundException(subitem);
        }
        /// <summary>
        /// Double clicks on the subitem.
        /// </summary>
        /// <param name="subitem">the subitem to click</param>
        /// <exception cref="SubitemNotFoundException">thrown when subitem is not found</exception>
        public void DoubleClick(Subitem subitem)
        {
            Point point = new Point();
            point = GetScreenPointToClick(subitem);
            if (!point.IsEmpty)
                base.BaseChannelScreen.DoubleClick(MouseModifiers.Left(), point);
            else
                throw new SubitemNotFoundException(subitem);
        }

        /// <summary>
        /// The click target is computed from subitem alone.
        /// </summary>
        public void NClick(int clickCount, MouseModifiers modifiers, Subitem subitem, Point point)
        {
            Point targetPoint = new Point();
            targetPoint = GetScreenPointToClick(subitem);
            if (!targetPoint.IsEmpty)
                base.BaseChannelScreen.NClick(clickCount, modifiers, targetPoint);
            else
                throw new SubitemNotFoundException(subitem);
        }

        /// <summary>
        /// Index subitems give the tab index directly; Text subitems with an occurrence number
        /// above 0 use the nth caption match, and all other Text subitems use the first match. Any
        /// other subitem type, or an unresolved caption, returns an empty point.
        /// </summary>
        private Point GetScreenPointToClick(Subitem subitem)
        {
            int nTabIndex = -1;
            Point pntClick = new Point();

            if (subitem is Text || subitem is MelleVan.Ft.Script.Index)
            {
                if (subitem is MelleVan.Ft.Script.Index)
                    nTabIndex = ((MelleVan.Ft.Script.Index)subitem).GetIndex();

                else if (((Text)subitem).GetIndex() > 0)
                    nTabIndex =
                        GetItemIndexWithSameText(
                        ((Text)subitem).GetText(),
                        ((Text)subitem).GetIndex()
                        );

                else
                    nTabIndex = GetItemIndex(((Text)subitem).GetText());

                if (nTabIndex != -1)
                {
                    int x = 0;
                    int y = 0;


                    // The native return value is ignored; the center offsets are added to the
                    // window rectangle's top-left corner.
                    PBUtils.TabControlGetItemCenter(HWND, nTabIndex, ref  x, ref y);

                    Rect winRect;
                    winRect = new Rect();
                    Win32Layer.GetWindowRect(HWND, ref winRect);
                    pntClick.X = winRect.left + x;
                    pntClick.Y = winRect.top + y;
                }
            }

            return pntClick;
        }

        /// <summary>
        /// Walks the tabs, decrementing j on each caption match until it goes below zero. For tabs
        /// A, B, A and occurrence 1, the matches at 0 and 2 give index 2. If there are fewer
        /// occurrences than asked for, the last match is returned, and -1 if none match.
        /// </summary>
        private int GetItemIndexWithSameText(string tabText, int nSameTextIndex)
        {
            string[] items = null;
            int nTabIndex = -1;

            int nTabCount = PBUtils.TabControl_GetItemCount(HWND);
            items = new string[nTabCount];
            items = GetItemList(ALL_ITEMS);

            for (int i = 0, j = nSameTextIndex ; i < nTabCount && j >= 0 ; i++)
                if (tabText.CompareTo(items[i]) == 0)
                {
                    j--;
                    nTabIndex = i;
                }

            return nTabIndex;
        }

        /// <summary>
        /// Returns the first tab whose caption compares equal under string.CompareTo, which is
        /// culture-sensitive, or -1.
        /// </summary>
        private int GetItemIndex(string tab)
        {
            string[] items = null;
            int nTabIndex = -1;

            int nTabCount = PBUtils.TabControl_GetItemCount(HWND);
            items = new string[nTabCount];
            items = GetItemList(ALL_ITEMS);

            for (int i = 0 ; i < nTabCount ; i++)
                if (tab.CompareTo(items[i]) == 0)
                {
                    nTabIndex = i;
                    break;
                }

            return nTabIndex;
        }

        #region Methods for data verification point
        /// <summary>
        /// Hashtable.Add throws ArgumentException if the base table already holds either key.
        /// </summary>
        public override Hashtable GetTestDataTypes()
        {
            Hashtable data = base.GetTestDataTypes();
            data.Add(TESTDATA_LIST, TESTDATA_LIST_DESCRIPTION);
            data.Add(TESTDATA_SELECTED, TESTDATA_SELECTED_DESCRIPTION);
            return data;
        }
        public override ITestData GetTestData(string testDataType)
        {
            ITestData data = null;

            // String == compares values, so any string equal to the key matches.
            if(testDataType == TESTDATA_LIST) {
                    string[] list = null;
                    list = GetItemList(ALL_ITEMS);
                    data = new TestDataList(new TestDataElementList(list));
            } else if(testDataType == TESTDATA_SELECTED) {
                    string[] selected = null;
                    selected = GetItemList(SELECTED_ITEM);
                    data = new TestDataList(new TestDataElementList(selected));
            } else {
                    data = base.GetTestData(testDataType);
            }
            return data;
        }

        /// <summary>Gets the item items.</summary>
        /// <param name="SelectionType">indicates the the subItem list that is required</param>
        /// <returns>an array of items corresponding to subitems</returns>

        private string[] GetItemList(int SelectionType)
        {
            // Returns null for ALL_ITEMS when the control reports no tabs, and null for any
            // selector other than the two constants. SELECTED_ITEM always yields a single element,
            // the caption at the index GetCurSel returns, which is passed to the native call
            // unchecked.
            string[] ItemList = null;

            switch (SelectionType)
            {
                case ALL_ITEMS:
                    int nTabCount = 0;
                    nTabCount = PBUtils.TabControl_GetItemCount(HWND);
                    if (nTabCount > 0)
                    {
                        ItemList = new string[nTabCount];
                        for (int i = 0; i < nTabCount; i++)
                            ItemList[i] = PBUtils.TabControlGetItemText(HWND, i);
                    }
                    break;

                case SELECTED_ITEM:
                    ItemList = new string[1];
                    int nSelTabCount = 0;
                    nSelTabCount = PBUtils.TabControl_GetCurSel(HWND);
                    ItemList[0] = PBUtils.TabControlGetItemText(HWND, nSelTabCount);
                    break;
            }
            return ItemList;
        }
        /// <summary>
        /// True only when a tab other than nCurrentTabIndex has the same caption.
        /// </summary>
        private bool IsSameTextExistInTabList(string tabText, int nCurrentTabIndex)
        {
            string[] items = null;
            bool bSameTextExists = false;
            int nTabCount = PBUtils.TabControl_GetItemCount(HWND);
            items = new string[nTabCount];
            items = GetItemList(ALL_ITEMS);

            for (int i = 0; i < nTabCount; i++)
                if (tabText.CompareTo(items[i]) == 0 && i != nCurrentTabIndex)
                {
                    bSameTextExists = true;
                    break;
                }
            return bSameTextExists;
        }
        #endregion

        #endregion
    }
}
