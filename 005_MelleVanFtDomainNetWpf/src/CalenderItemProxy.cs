/*
 * Records and replays mouse actions on a WPF CalendarItem by turning screen points into calendar
 * subitems and turning those subitems back into elements to click. When recording, GetActionArgs
 * hit-tests the point and climbs to the owning Calendar. Based on the Calendar's DisplayMode, it
 * yields a Location for a header button, a Date for a day cell, or a Text of the form "MONTH
 * <name> <year>" or "YEAR <year>" for the year and decade views, and the mouse hooks store that
 * result as click arguments. When replaying, FindSubitem takes the same Date, Location or Text,
 * sets the Calendar's DisplayDate where needed, and returns a wpfCalendarSubitemInfo holding the
 * element and a rectangle to click. Test data reports either one selected date or every selected
 * date, depending on the Calendar's selection mode.
 */
namespace MelleVan.Ft.Domain.Net.Wpf
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Security.Permissions;
    using System.Windows;
    using System.Windows.Automation.Peers;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Media;

    using MelleVan.Ft;
    using MelleVan.Ft.Domain;
    using MelleVan.Ft.Domain.Net;
    using MelleVan.Ft.Vp;
    using MelleVan.Ft.Vp.Impl;
    using MelleVan.Ft.Script;
    using MelleVan.Ft.Sys;
    using MelleVan.Ft.Util;
    using Button = System.Windows.Controls.Button;

    /// <summary>
    /// Most lookups climb the visual tree from this item to its Calendar ancestor, because
    /// DisplayDate, DisplayMode, SelectionMode and the selected dates are read from or set on the
    /// Calendar, not the item.
    /// </summary>
    [ThreadingModel(ThreadingModel.WorkInInvokingThread)]
    class CalenderItemProxy : ControlWithSubobjectsProxy
    {
        /// <summary>
        /// One debug channel is shared by all instances and is used to trace the parent climb in
        /// GetActionArgs.
        /// </summary>
        static FtDebug debug = new FtDebug("CalenderItemProxy");

        /// this type as instance variable because it's a messery to cast all the time
        public System.Windows.Controls.Primitives.CalendarItem myTestObject;

        public CalenderItemProxy(NetTestDomainImplementation domain, IChannel channel, Object theTestObject)
            : base(domain, channel, theTestObject)
        {
            // The cast throws InvalidCastException unless the test object is a CalendarItem, so
            // this proxy can only be built for CalendarItem objects.
            myTestObject = ((System.Windows.Controls.Primitives.CalendarItem)theTestObject);
        }

        public override System.String GetTestObjectClassName()
        {
            return "WPFSelectGuiSubitemTestObject";
        }

        public override System.String GetRole()
        {
            return "Calendar";
        }

        /// <summary>
        /// Returns a list holding one Location, Date or Text. It defers to base.GetActionArgs when
        /// nothing is hit, when no Calendar ancestor is found, or when the final element is not a
        /// visible day cell, a header button, or a month or year cell in Year or Decade mode.
        /// </summary>
        protected override System.Collections.ArrayList GetActionArgs(System.Drawing.Point pt)
        {
            System.Collections.ArrayList args = new System.Collections.ArrayList();            
            DependencyObject visualhit = null;
            FrameworkElement frameworkelm = null;

            CalendarItem item = (CalendarItem)theTestObject;
            // HitTest expects a point relative to the visual being tested, so the screen point is
            // converted into this item's coordinates first.
            System.Windows.Point ptMS = ((UIElement)theTestObject).PointFromScreen(new System.Windows.Point(pt.X, pt.Y));
            HitTestResult hittest = VisualTreeHelper.HitTest((System.Windows.Media.Visual)theTestObject, ptMS);

            if (hittest != null)
            {
                visualhit = hittest.VisualHit;
                // A direct cast, so a hit visual that is not a FrameworkElement throws
                // InvalidCastException here.
                frameworkelm = (System.Windows.FrameworkElement)visualhit;
            }

            // First climb: it moves through templated and logical parents until it reaches a
            // Calendar, a CalendarDayButton, a CalendarButton or a plain Button, so frameworkelm
            // ends on the element that gives the click its meaning. For example, a hit on the
            // TextBlock inside a day cell climbs to that cell's CalendarDayButton and stops.
            while (visualhit != null)
            {
                if (frameworkelm != null
                   && !(frameworkelm is System.Windows.Controls.Calendar)
                   && !(frameworkelm is System.Windows.Controls.Primitives.CalendarDayButton)
                   && !(frameworkelm is System.Windows.Controls.Primitives.CalendarButton))
                {
                    // CalendarDayButton and CalendarButton already ended the climb in the
                    // condition above, so any Button reaching this check is a header button. The
                    // header buttons are then told apart by alignment further down.
                    if (frameworkelm is System.Windows.Controls.Button)
                    {
                        break;
                    }

                    debug.Debug(theTestObject + "->GetActionArgs Visual Parent = " + frameworkelm);
                    if (frameworkelm.TemplatedParent != null)
                    {
                        // TemplatedParent is tried before Parent because parts built from a
                        // control template point back to their control through TemplatedParent,
                        // which is how a border or text inside a button reaches the button.
                        frameworkelm = (FrameworkElement)frameworkelm.TemplatedParent;
                    }
                    else if (frameworkelm.Parent != null)
                    {
                        frameworkelm = (FrameworkElement)frameworkelm.Parent;
                    }
                }
                else
                {
                    break;
                }
            }

            // Second walk up the visual tree to find the owning Calendar, which supplies
            // DisplayMode below. If nothing was hit or no Calendar is found, visualhit ends up
            // null and the base arguments are recorded.
            while (visualhit != null)
            {
                if (visualhit is System.Windows.Controls.Calendar)
                {
                    break;
                }
                else
                {
                    visualhit = VisualTreeHelper.GetParent(visualhit);
                }
            }

            if (visualhit == null)
            {
                return base.GetActionArgs(pt);
            }

            // In Month mode a CalendarButton result is swapped for the CalendarDayButton whose
            // bounding rectangle contains the point, so the recording becomes a Date. If no day
            // cell contains the point, the CalendarButton stays and later falls through to the
            // base arguments.
            if (((System.Windows.Controls.Calendar)visualhit).DisplayMode == CalendarMode.Month)
            {
                if (frameworkelm is System.Windows.Controls.Primitives.CalendarButton)
                {
                    List<CalendarDayButton> dayButtons = WpfUtil.GetVisualChildCollection<CalendarDayButton>((System.Windows.Controls.Calendar)visualhit);
                    IEnumerator dayButtonsEnum = dayButtons.GetEnumerator();
                    int row = 0;
                    while (dayButtonsEnum.MoveNext())
                    {
                        CalendarDayButton btn = (CalendarDayButton)dayButtonsEnum.Current;
                        CalendarButtonAutomationPeer cldPeer = new CalendarButtonAutomationPeer(btn);
                        // GetBoundingRectangle is in screen coordinates, so it is compared with
                        // the original screen point pt, not with the item-relative ptMS.
                        if (cldPeer.GetBoundingRectangle().Contains(WpfConverter.GetWpfPoint(pt)))
                        {
                            frameworkelm = btn;
                            break;
                        }
                        row++;
                    }
                }
            }

            // Header buttons are mapped by HorizontalAlignment alone: Left gives SCROLL_LEFT,
            // Right gives SCROLL_RIGHT and Center gives CAPTION. Any other alignment falls
            // through. Playback reverses the same mapping in the Button overload of
            // findSubitemInfoForSubitem.
            if (frameworkelm is System.Windows.Controls.Button)
            {
                System.Windows.HorizontalAlignment alignment = ((System.Windows.Controls.Button)frameworkelm).HorizontalAlignment;
                if (alignment == System.Windows.HorizontalAlignment.Left)
                {
                    args.Add(new Location("SCROLL_LEFT"));
                    return args;
                }
                else if (alignment == System.Windows.HorizontalAlignment.Right)
                {
                    args.Add(new Location("SCROLL_RIGHT"));
                    return args;
                }
                else if (alignment == System.Windows.HorizontalAlignment.Center)
                {
                    args.Add(new Location("CAPTION"));
                    return args;
                }
            }

            // A visible day cell's DataContext is the DateTime it shows, and it is recorded with
            // the month first. For example, Day 14 and Month 3 give Date(3, 14, year). A hidden
            // day cell falls back to the base arguments.
            if (frameworkelm is System.Windows.Controls.Primitives.CalendarDayButton)
            {
                if (((System.Windows.Controls.Primitives.CalendarDayButton)frameworkelm).IsVisible == true)
                {
                    object dataContext = ((CalendarDayButton)frameworkelm).DataContext;
                    DateTime dt = (DateTime)dataContext;
                    int day = dt.Day;
                    int month = dt.Month;
                    int year = dt.Year;
                    args.Add(new Date(month, day, year));
                    return args;
                }
                else
                {
                    return base.GetActionArgs(pt);
                }
            }
            else
            {
                // A month cell in Year mode records "MONTH <cell text> <year>", and a year cell in
                // Decade mode records "YEAR <year>". FindSubitem splits this text on spaces and
                // reads fixed positions, so the cell text must be a single word.
                if (frameworkelm is System.Windows.Controls.Primitives.CalendarButton)
                {
                    DateTime dt = (DateTime)((CalendarButton)frameworkelm).DataContext;
                    TextBlock txtBlock = WpfUtil.GetVisualChild<TextBlock>((System.Windows.Controls.Primitives.CalendarButton)frameworkelm);

                    if (((System.Windows.Controls.Calendar)visualhit).DisplayMode == CalendarMode.Year)
                    {
                        string str = "MONTH " + txtBlock.Text + " " + dt.Year;
                        args.Add(new Text(str));
                        return args;
                    }
                    else if (((System.Windows.Controls.Calendar)visualhit).DisplayMode == CalendarMode.Decade)
                    {
                        string str = "YEAR " + dt.Year;
                        args.Add(new Text(str));
                        return args;
                    }
                }
            }
            // Reached by a CalendarButton in Month mode, or by any element that is not one of the
            // recognised kinds.
            return base.GetActionArgs(pt);
        }

        /// <summary>
        /// The arguments are computed from the first event's position and stored in clickArgs for
        /// the base class to use. When they are null, the down event is not passed to the base at
        /// all.
        /// </summary>
        protected override void ProcessPreDownMouseEvent(IMouseActionInfo action)
        {
            IMouseEventInfo firstInfo = action.GetEventInfo(0);
            int count = action.GetEventCount();
            IMouseEventInfo lastInfo = action.GetEventInfo(count - 1);

            System.Drawing.Point screenPoint = new System.Drawing.Point(firstInfo.GetX(), firstInfo.GetY());
            //this needs to be the clickable information, if found
            clickArgs = GetActionArgs(screenPoint);

            if (clickArgs == null)
            {
                return;
            }

            base.ProcessPreDownMouseEvent(action);
        }

        /// <summary>
        /// A multi-click that is not a drag and gives no arguments at the first event's point is
        /// dropped. Every other release goes to the base handler. GetActionArgs is evaluated again
        /// here rather than reusing clickArgs.
        /// </summary>
        protected override void ProcessPreUpMouseEvent(IMouseActionInfo action)
        {
            IMouseEventInfo firstInfo = action.GetEventInfo(0);
            System.Drawing.Point screenPoint = new System.Drawing.Point(firstInfo.GetX(), firstInfo.GetY());
            int clcount = action.GetClickCount();

            if (clcount >= 2 && !action.IsDrag() && GetActionArgs(screenPoint) == null)
            {
                return;
            }
            base.ProcessPreUpMouseEvent(action);
        }

        //Action Playback section

        protected override WpfSubitemInfo FindSubitem(Subitem subitem)
        {
            // info starts as an empty wpfCalendarSubitemInfo, and every helper also returns a
            // fresh one. An unmatched or unknown subitem therefore comes back as an info with no
            // UI element, not as null.
            WpfSubitemInfo info = new wpfCalendarSubitemInfo();
            if (subitem is Date)
            {
                //consider the initial month or current month for searching
                ArrayList dayItems = getListitemsForcontrol(typeof(CalendarDayButton));
                // This scans the siblings of the first CalendarDayButton under the item, that is,
                // the day cells currently generated. The first cell whose DateTime equals the
                // wanted date wins.
                for (int i = 0; i < dayItems.Count; i++)
                {
                    if (dayItems[i] is CalendarDayButton)
                    {
                        info = findSubitemInfoForSubitem((CalendarDayButton)dayItems[i], subitem);
                        if (info != null && info.GetUIElement() != null)
                            break;
                    }
                }
                // if desired subitem is not found, then navigate Calendar to date which is
                //parameter of subitem.
                if (info.GetUIElement() == null)
                {
                    // If no current cell matches, the code climbs to the Calendar and sets
                    // DisplayDate to the wanted date so that month is shown, then searches the day
                    // cells again, this time fetched under the Calendar. new DateTime throws
                    // ArgumentOutOfRangeException if the stored day, month and year do not form a
                    // real date.
                    int _year = ((Date)subitem).GetYear();
                    int _month = ((Date)subitem).GetMonth();
                    int _day = ((Date)subitem).GetDay();
                    DependencyObject parentCtrl = myTestObject;
                    while (parentCtrl != null)
                    {
                        parentCtrl = VisualTreeHelper.GetParent(parentCtrl);
                        if (parentCtrl is System.Windows.Controls.Calendar)
                            break;
                    }
                    if (parentCtrl is System.Windows.Controls.Calendar)
                    {
                        ((System.Windows.Controls.Calendar)parentCtrl).DisplayDate = new DateTime(_year, _month, _day);
                        System.Windows.Media.Visual src = WpfUtil.GetDescendantByType((Visual)parentCtrl, typeof(CalendarDayButton));
                        DependencyObject avisual = WpfUtil.GetParent(src);
                        ArrayList dateItems = WpfUtil.GetChildren(avisual);
                        for (int i = 0; i < dateItems.Count; i++)
                        {
                            if (dateItems[i] is CalendarDayButton)
                            {
                                info = findSubitemInfoForSubitem((CalendarDayButton)dateItems[i], subitem);
                                if (info != null && info.GetUIElement() != null)
                                    break;
                            }
                        }
                    }
                }
            }
            else if (subitem is Location)
            {
                // Every Button under the item is visited in the order GetVisualChildCollection
                // returns them, and the first one whose alignment fits the wanted Location wins.
                IList<Button> btnitems = WpfUtil.GetVisualChildCollection<Button>(myTestObject);
                IEnumerator enumbtnitems = btnitems.GetEnumerator();
                int cnt = 0;
                while (enumbtnitems.MoveNext())
                {
                    Button btnctrl = (Button)enumbtnitems.Current;
                    info = findSubitemInfoForSubitem(btnctrl, subitem);
                    if (info != null && info.GetUIElement() != null)
                        break;
                    cnt++;
                }
            }
            else if (subitem is Text)
            {
                // This parses the text written by GetActionArgs. str[0] is MONTH or YEAR, and the
                // rest are read by position. With any other first word, dt stays DateTime.MinValue
                // and _month stays 0.
                DependencyObject parentCal = myTestObject;
                string text = ((Text)subitem).GetText();
                string[] str = text.Split(' ');
                int _month = 0;
                string _monthstr = str[0];
                DateTime dt = new DateTime();
                if (str[0].Equals("MONTH"))
                {
                    string monthStr = str[1];
                    string yearstr = str[2];
                    // The value from WpfUtil.GetMonth is used as a DateTime month, so it must lie
                    // in 1–12, or the next line throws.
                    _month = WpfUtil.GetMonth(monthStr);
                    int _year = Int32.Parse(yearstr);
                    // The display date is set to the first day of the recorded month and year.
                    dt = new DateTime(_year, _month, 1);
                }
                // For "YEAR y", DisplayDate becomes January 1 of y, and y itself is stored in
                // _month. This is because the CalendarButton overload compares that argument with
                // the cell's Year when the criterion is YEAR.
                if (str[0].Equals("YEAR"))
                {
                    int _year = Int32.Parse(str[1]);
                    dt = new DateTime(_year, 1, 1);
                    _month = _year;
                }
                // Climbs from the item to the Calendar, whose DisplayDate moves the view to the
                // recorded month or year.
                while (parentCal != null)
                {
                    parentCal = VisualTreeHelper.GetParent(parentCal);
                    if (parentCal is System.Windows.Controls.Calendar)
                        break;
                }
                if (parentCal is System.Windows.Controls.Calendar)
                {
                    ((System.Windows.Controls.Calendar)parentCal).DisplayDate = dt;
                    //scroll to for month/year items
                    ArrayList btnItems = getListitemsForcontrol(typeof(CalendarButton));
                    // After DisplayDate moves, this scans the siblings of the first CalendarButton
                    // under the item and passes the header word, MONTH or YEAR, as the search
                    // criterion.
                    for (int i = 0; i < btnItems.Count; i++)
                    {
                        if (btnItems[i] is CalendarButton)
                        {
                            info = findSubitemInfoForSubitem((CalendarButton)btnItems[i], subitem, _month, str[0]);
                            if (info != null && info.GetUIElement() != null)
                                break;
                        }
                    }
                }
            }
            return info;
        }

        /// <summary>
        /// Finds the first descendant of the given type, takes its parent, and returns all of that
        /// parent's children. The list can hold other element types, which is why callers filter
        /// with "is".
        /// </summary>
        private ArrayList getListitemsForcontrol(Type descendantType)
        {
            Visual src = WpfUtil.GetDescendantByType(myTestObject, descendantType);
            DependencyObject avisual = WpfUtil.GetParent(src);
            ArrayList items = WpfUtil.GetChildren(avisual);
            return items;
        }

        /// <summary>
        /// Called only from the Location branch, so the cast of subitem to Location holds. A match
        /// gives a 2x2 rectangle around the button's clickable point in item coordinates. For
        /// example, a point at (40, 12) gives the rectangle from (39, 11) to (41, 13), so playback
        /// clicks at that point. If nothing matches, no element is set.
        /// </summary>
        private WpfSubitemInfo findSubitemInfoForSubitem(Button btnctrl, Subitem subitem)
        {
            wpfCalendarSubitemInfo info = new wpfCalendarSubitemInfo();
            string _location = ((Location)subitem).GetLocation();
            if (btnctrl.HorizontalAlignment == System.Windows.HorizontalAlignment.Left
                || btnctrl.HorizontalAlignment == System.Windows.HorizontalAlignment.Right
                || btnctrl.HorizontalAlignment == System.Windows.HorizontalAlignment.Center)
            {
                if ((_location.Equals("SCROLL_LEFT")
                     && btnctrl.HorizontalAlignment == System.Windows.HorizontalAlignment.Left)
                    || (_location.Equals("SCROLL_RIGHT")
                    && btnctrl.HorizontalAlignment == System.Windows.HorizontalAlignment.Right)
                    || (_location.Equals("CAPTION")
                    && btnctrl.HorizontalAlignment == System.Windows.HorizontalAlignment.Center))
                {
                    info.SetUIElement(btnctrl);
                    ButtonAutomationPeer btnPeer = new ButtonAutomationPeer(btnctrl);
                    System.Windows.Point clickablePoint = btnPeer.GetClickablePoint();
                    System.Windows.Point ptTemp = myTestObject.PointFromScreen(clickablePoint);
                    info.SetSubitemRect(new Rect(new System.Windows.Point(ptTemp.X - 1, ptTemp.Y - 1), new System.Windows.Point(ptTemp.X + 1, ptTemp.Y + 1)));
                }
            }
            return info;
        }

        private WpfSubitemInfo findSubitemInfoForSubitem(CalendarButton clnbtnctrl, Subitem subitem, int month, String srchCrit)
        {
            // Cells without content are skipped. For MONTH, month is compared with the DateTime's
            // Month, and for YEAR with its Year. The stored rectangle is the peer's bounding
            // rectangle, left in screen coordinates, which GetClippedSubitemRect then returns
            // without base clipping.
            wpfCalendarSubitemInfo info = new wpfCalendarSubitemInfo();
            if (clnbtnctrl.HasContent)
            {
                object dcontext = clnbtnctrl.DataContext;
                if ((srchCrit.Equals("MONTH")
                    && month == ((DateTime)dcontext).Month)
                    || (srchCrit.Equals("YEAR")
                    && month == ((DateTime)dcontext).Year))
                {
                    info.SetUIElement(clnbtnctrl);
                    CalendarButtonAutomationPeer buttonPeer = new CalendarButtonAutomationPeer(clnbtnctrl);
                    info.SetSubitemRect(buttonPeer.GetBoundingRectangle());
                }
            }
            return info;
        }

        /// this function to find date for specific month
        private WpfSubitemInfo findSubitemInfoForSubitem(CalendarDayButton clndrItmsctrl, Subitem subitem)
        {
            // The date is rebuilt from the Date subitem and compared with the cell's DateTime
            // using equality. A matching cell gets the same 2x2 item-relative rectangle around its
            // clickable point as the Button overload.
            wpfCalendarSubitemInfo info = new wpfCalendarSubitemInfo();
            if (clndrItmsctrl.HasContent)
            {
                object dcontext = clndrItmsctrl.DataContext;
                int _day = ((Date)subitem).GetDay();
                int _month = ((Date)subitem).GetMonth();
                int _year = ((Date)subitem).GetYear();
                DateTime dt = new DateTime(_year, _month, _day);

                if (dt == ((DateTime)dcontext))
                {
                    info.SetUIElement(clndrItmsctrl);
                    CalendarButtonAutomationPeer buttonPeer = new CalendarButtonAutomationPeer(clndrItmsctrl);
                    System.Windows.Point clickablePoint = buttonPeer.GetClickablePoint();
                    System.Windows.Point ptTemp = myTestObject.PointFromScreen(clickablePoint);
                    info.SetSubitemRect(new Rect(new System.Windows.Point(ptTemp.X - 1, ptTemp.Y - 1), new System.Windows.Point(ptTemp.X + 1, ptTemp.Y + 1)));
                }
            }
            return info;
        }

        /// <summary>
        /// Starts with the element's whole render area in its own coordinates. The first TextBlock
        /// child peer replaces it and ends the loop; otherwise the first Image child peer is used.
        /// Each peer rectangle is moved from screen to element coordinates by converting its
        /// top-left corner and keeping its size.
        /// </summary>
        protected override Rect GetClickableRect(FrameworkElement frameworkElem)
        {
            Rect bounds = new Rect(0, 0, frameworkElem.RenderSize.Width, frameworkElem.RenderSize.Height);

            // Find the first automation peer which is either a text block or an image.
            Rect textRect = Rect.Empty;
            Rect imageRect = Rect.Empty;

            FrameworkElementAutomationPeer fwAutomationPeer = new FrameworkElementAutomationPeer(frameworkElem);
            List<AutomationPeer> contentChildren = fwAutomationPeer.GetChildren();
            foreach (AutomationPeer child in contentChildren)
            {
                if (child is System.Windows.Automation.Peers.TextBlockAutomationPeer)
                {
                    textRect = child.GetBoundingRectangle();
                    textRect = new Rect(frameworkElem.PointFromScreen(textRect.Location), textRect.Size);
                    break;
                }
                else if (imageRect == Rect.Empty && child is System.Windows.Automation.Peers.ImageAutomationPeer)
                {
                    imageRect = child.GetBoundingRectangle();
                    imageRect = new Rect(frameworkElem.PointFromScreen(imageRect.Location), imageRect.Size);
                }
            }
            if (textRect != Rect.Empty)
            {
                bounds = textRect;
            }
            else if (imageRect != Rect.Empty)
            {
                bounds = imageRect;
            }
            return bounds;
        }

        public override Rectangle GetClippedSubitemRect(WpfSubitemInfo info)
        {
            // CalendarButton rectangles come straight from GetBoundingRectangle, so they are only
            // converted. Day cells and header buttons carry item-relative rectangles and go
            // through the base clipping.
            if (info.GetUIElement() is CalendarButton)
            {
                return WpfConverter.GetNetRectangle(info.GetSubitemRect());
            }
            return base.GetClippedSubitemRect(info);
        }

        public override Hashtable GetTestDataTypes()
        {
            // Exactly one type is offered: selectedDateRange when isMultiSelectable is true,
            // otherwise selectedDate.
            Hashtable dataHashtable = new HashtableEx();

            if (isMultiSelectable())
            {
                dataHashtable.Add("selectedDateRange", TESTDATA_SELECTED_RANGE_DESCRIPTION);
            }
            else
            {
                dataHashtable.Add("selectedDate", TESTDATA_SELECTED_DESCRIPTION);
            }
            return dataHashtable;
        }

        public override ITestData GetTestData(string testDataType)
        {
            ITestData data = null;

            // Climbs to the Calendar. If none is found, calendarctrl ends null, and the casts
            // below yield null.
            DependencyObject calendarctrl = myTestObject;
            while (calendarctrl != null)
            {
                calendarctrl = VisualTreeHelper.GetParent(calendarctrl);
                if (calendarctrl is System.Windows.Controls.Calendar)
                    break;
            }
            switch (testDataType)
            {
                case "selectedDate":
                    DateTime shownDate;
                    // Uses the selected date if there is one, otherwise the displayed date. Any
                    // exception while reading, including a null Calendar, is rethrown as
                    // UnableToPerformActionException.
                    try
                    {
                        if (((System.Windows.Controls.Calendar)calendarctrl).SelectedDate.HasValue)
                        {
                            shownDate = ((System.Windows.Controls.Calendar)calendarctrl).SelectedDate.Value;
                        }
                        else
                        {
                            shownDate = ((System.Windows.Controls.Calendar)calendarctrl).DisplayDate;
                        }
                    }
                    catch (Exception e)
                    {
                        throw new UnableToPerformActionException("MonthCalendarProxy.SetState" + e.Message);
                    }
                    // ToLongDateString formats with the current culture, so the stored text
                    // depends on the machine's regional settings.
                    string stValue = shownDate.ToLongDateString();
                    data = new TestDataText(stValue);
                    return data;

                case "selectedDateRange":
                    // Each selected date becomes a property named Date0, Date1 and so on, in
                    // enumeration order, with DateTime.ToString as its value. An empty selection
                    // gives an empty set.
                    SelectedDatesCollection dates = ((System.Windows.Controls.Calendar)calendarctrl).SelectedDates;
                    MaskedPropertySet mset = new MaskedPropertySet();
                    IEnumerator datesEnum = dates.GetEnumerator();
                    int i = 0;
                    while (datesEnum.MoveNext())
                    {
                        mset.AddProperty("Date" + i.ToString(), datesEnum.Current.ToString(), false);
                        i++;
                    }
                    data = new TestData();
                    data.SetData(mset);
                    return data;

                default:
                    data = base.GetTestData(testDataType);
                    return data;
            }
        }

        /// <summary>
        /// Returns false only for CalendarSelectionMode.SingleDate. Every other mode, including
        /// None, counts as multi-selectable.
        /// </summary>
        private bool isMultiSelectable()
        {
            DependencyObject calendarctrl = myTestObject;
            while (calendarctrl != null)
            {
                calendarctrl = VisualTreeHelper.GetParent(calendarctrl);
                if (calendarctrl is System.Windows.Controls.Calendar)
                    break;
            }
            if (((System.Windows.Controls.Calendar)calendarctrl).SelectionMode == CalendarSelectionMode.SingleDate
                || ((System.Windows.Controls.Calendar)calendarctrl).SelectionMode == CalendarSelectionMode.SingleDate)
            {
                return false;
            }
            return true;
        }
    }

    /// subitem info class for calendar.
    public class wpfCalendarSubitemInfo : WpfSubitemInfo
    {
        /// for more than one month display in Calendar.
        protected bool isMoreThanOneMonthDisplay;

        /// No of columns in display month
        protected int monthColumn;

        /// No of rows in display month
        protected int monthRow;

        /// diplay date cell width
        protected int dateCellWidth;

        /// diplay date cell height
        protected int dateCellHeight;

        /// Year
        protected int plyYear;

        /// Month
        protected int plyMonth;

        /// Day
        protected int plyDay;

        /// left arrow for scrolling in Calendar
        protected bool isScrollLeftButton;

        /// Right arrow for scrooling in Calendar
        protected bool isScrollRightButton;

        /// Today date item
        protected bool isToday;

        /// month div
        protected bool isMonth;

        /// year div
        protected bool isYear;

        /// date item
        protected bool isDate;

        /// up arrow for scrolling in Calendar
        protected bool isScrollUpButton;

        /// down arrow for scrolling in Calendar
        protected bool isScrollDownButton;

        public wpfCalendarSubitemInfo() : base() { }

        /// <summary>
        /// Stores a target date, which can be read back through GetPlyYear, GetPlyMonth and
        /// GetPlyDay.
        /// </summary>
        public wpfCalendarSubitemInfo(int year, int month, int day)
        {
            this.plyYear = year;
            this.plyMonth = month;
            this.plyDay = day;
        }

        public void SetMoreThanOneMonthDisplay(bool multi)
        {
            this.isMoreThanOneMonthDisplay = multi;
        }

        public void SetMonthColumn(int column)
        {
            this.monthColumn = column;
        }

        public void SetMonthRow(int row)
        {
            this.monthRow = row;
        }

        public void SetDateCellWidth(int width)
        {
            this.dateCellWidth = width;
        }

        public void SetDateCellHeight(int height)
        {
            this.dateCellHeight = height;
        }

        public void SetScrollLeftButton(bool LeftButton)
        {
            this.isScrollLeftButton = LeftButton;
        }

        public void SetScrollRightButton(bool RightButton)
        {
            this.isScrollRightButton = RightButton;
        }

        public void SetScrollUpButton(bool UpButton)
        {
            this.isScrollUpButton = UpButton;
        }

        public void SetScrollDownButton(bool DownButton)
        {
            this.isScrollDownButton = DownButton;
        }

        public void SetMonth(bool month)
        {
            this.isMonth = month;
        }

        public void SetYear(bool year)
        {
            this.isYear = year;
        }

        public void SetToday(bool today)
        {
            this.isToday = today;
        }

        public void SetDate(bool date)
        {
            this.isDate = date;
        }

        public bool IsScrollLeftButton()
        {
            return this.isScrollLeftButton;
        }

        public bool IsScrollRightButton()
        {
            return this.isScrollRightButton;
        }

        public bool IsScrollUpButton()
        {
            return this.isScrollUpButton;
        }

        public bool IsScrollDownButton()
        {
            return this.isScrollDownButton;
        }

        public bool IsToday()
        {
            return this.isToday;
        }

        public bool IsMonth()
        {
            return this.isMonth;
        }

        public bool IsYear()
        {
            return this.isYear;
        }

        public bool IsDate()
        {
            return this.isDate;
        }

        public bool IsMoreThanOneMonthDisplay()
        {
            return this.isMoreThanOneMonthDisplay;
        }

        public int GetMonthColumn()
        {
            return this.monthColumn;
        }

        public int GetMonthRow()
        {
            return this.monthRow;
        }

        public int GetDateCellWidth()
        {
            return this.dateCellWidth;
        }

        public int GetDateCellHeight()
        {
            return this.dateCellHeight;
        }

        public int GetPlyYear()
        {
            return this.plyYear;
        }

        public int GetPlyMonth()
        {
            return this.plyMonth;
        }

        public int GetPlyDay()
        {
            return this.plyDay;
        }
    }
}
