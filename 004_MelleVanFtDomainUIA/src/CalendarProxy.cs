/*
 * Records and replays user actions on a calendar control exposed through UI Automation. When a
 * click is recorded, SetMultiClickAction builds an nClick argument list. GetActionArgs asks
 * GetSubitemAtPoint which element lies under the point and maps it to a Location (previous, next
 * or header button) or a Text (day or other calendar button), and then the click offset inside
 * that element is added. On playback, FindSubItemElement reverses that mapping by searching the
 * calendar's direct children by automation id or class name, comparing day buttons by dates
 * normalized with GetDateString. The selected dates are also offered as test data through the
 * selection pattern.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Automation;
using MelleVan.Ft;
using MelleVan.Ft.Script;
using MelleVan.Ft.Sys;
using MelleVan.Ft.Util;
using MelleVan.Ft.Vp;
using MelleVan.Ft.Vp.Impl;

namespace MelleVan.Ft.Domain.UIA
{
	using Object = System.Object;
	/// <summary>
	/// Proxy for the CallendarControl in Winforms.
	/// </summary>
	public class CalendarProxy: ControlWithSubobjectsProxy
    {
        /// <summary>
        /// constructs a proxy object out of an existing test object, that can access the 
        /// data from properties cached at the time of constructing the proxy.
        /// </summary>
        public CalendarProxy(UIATestDomainImplementation domain, Object theTestObject)
            : base(domain, theTestObject)
        {
            this.domain = domain;
            // The cast throws InvalidCastException when the test object is not an
            // AutomationElement, and every later lookup in this class searches from myTestObject.
            myTestObject = (AutomationElement)theTestObject;
            if (FtDebug.DEBUG)
                debug.debug("CalendarProxy, control proxy constructor: " + myTestObject.Current.ControlType.ProgrammaticName);
            

        }

        public override String GetRole()
        {
            // This fixed role is reported for every calendar, whatever the underlying control
            // type.
            return "Calendar";
        }

        public override String GetTestObjectClassName()
        {
            // Recorded calendars become subitem-selecting test objects, which matches the Location
            // and Text subitems produced by GetSubitemAtPoint.
            return "SelectGuiSubitemTestObject";
        }

        protected override ArrayList GetActionArgs(Point pt)
        {
            if (FtDebug.DEBUG)
                debug.debug("CalendarProxy, GetActionArgs : " + pt);

            Subitem subitem = null;
            ArrayList argList = new ArrayList();

            // The list holds at most one subitem and stays empty when the point is over no
            // recognised calendar part, yet SetMultiClickAction still adds the click count and
            // offset to it.
            subitem = GetSubitemAtPoint(pt);
            if (subitem != null)
            {
                argList.Add(subitem);
            }

            if (FtDebug.DEBUG)
                debug.debug("CalendarProxy, GetActionArgs end : " + subitem);
            return argList;
        }

        public override ProxyTestObject GetParent()
        {
            if (FtDebug.DEBUG)
                debug.debug("CalendarProxy, GetParent.");

            // When UI Automation cannot reach this calendar by searching from its parent, the
            // parent's subtree is explored with digTheElement before the base class resolves the
            // parent proxy.
            if (!UIAHelper.CanFindThisFromParent(myTestObject))
            {

                if (FtDebug.DEBUG)
                    debug.warning("CalendarProxy, GetParent, (UIA ERROR)Could not find the calendar window from its parent");

                AutomationElement element = TreeWalker.ControlViewWalker.GetParent(myTestObject);

                // A null control-view parent skips the digging, and the base lookup still runs.
                if (element != null)
                {
                    digTheElement(element);
                }
            }

            return base.GetParent();
        }
        

        protected Subitem GetSubitemAtPoint(Point pt)
        {
            Subitem subitem = null;
            // FromPoint hit-tests the whole desktop, so the element found is whatever is topmost
            // at that screen point, which may lie outside this calendar.
            System.Windows.Automation.AutomationElement element = System.Windows.Automation.AutomationElement.FromPoint(new System.Windows.Point(pt.X, pt.Y));

            if (FtDebug.DEBUG)
                debug.debug("CalendarProxy, GetSubitemAtPoint : " + element);

            if (element != null)
            {
                if (FtDebug.DEBUG)
                    debug.debug("CalendarProxy, GetSubitemAtPoint auto id/classname : " + element.Current.AutomationId + "/" + element.Current.ClassName);

                // Checks run in order: first the automation ids of the three navigation buttons,
                // then class names, and an element matching none yields null. For example, a click
                // on the previous button records Location SCROLL_LEFT, which Findlocationitem maps
                // back to PreviousButton.
                if (element.Current.AutomationId.Equals("PreviousButton"))
                {
                    subitem = new Location("SCROLL_LEFT");
                }else if (element.Current.AutomationId.Equals("NextButton"))
                {
                    subitem = new Location("SCROLL_RIGHT");
                }else if (element.Current.AutomationId.Equals("HeaderButton"))
                {
                    subitem = new Location("CAPTION");
                }else if( element.Current.ClassName.Equals("CalendarDayButton"))
                {
                    // Is there a way to get the month from the date?
                    String itemText = element.Current.HelpText;
                    
                    // Day buttons carry their date in HelpText; when it is empty, the day
                    // button's own name is recorded instead.
                    if( itemText.Equals("") || itemText.Equals((String)null) )
                    {
                        itemText = element.Current.Name;
                    }
                        

                    // The text is stored as read, and FindCalendarDayButton later normalizes both
                    // sides with GetDateString, so a differently formatted date that still parses
                    // will match.
                    subitem = new Text(itemText);
                }else if( element.Current.ClassName.Equals("CalendarButton") )
                {
                    // Other calendar buttons are named by the joined names of their raw-view
                    // children, the same text findCalenderbutton compares against on playback.
                    subitem = new Text(getItemText(element));
                }
            }

            return subitem;
        }
        private String getItemText(AutomationElement element)
        {
            // A null element gives null, and a childless element gives its own Name. Otherwise the
            // Name of each raw-view child is joined in order with no separator, so children named
            // "A" and "B" give "AB".
            if (element == null)
            {
                return null;
            }
            AutomationElement childElement = TreeWalker.RawViewWalker.GetFirstChild(element);
            string text = string.Empty;
            
            if (childElement != null)
            {
                text += childElement.Current.Name;
            }
            else
            {
                text += element.Current.Name;
            }
            // The first child was already appended above, so the loop moves to the next sibling
            // before reading it.
            while(childElement != null)
            {
                childElement = TreeWalker.RawViewWalker.GetNextSibling(childElement);
                if (childElement != null)
                {
                    text += childElement.Current.Name;
                }
            }
            
            return text;
        }

        protected override ArrayList SetMultiClickAction(IMouseActionInfo action, int clicks, int modifiers, 
                                                         bool isDrag, Point firstPoint, Point lastPoint)
        {
            if (FtDebug.DEBUG)
            {
                AutomationElementProxy.debug.Verbose("CalendarProxy," + this.GetType().FullName 
                                                     + ".SetMultiClickAction firstPoint=" + firstPoint 
                                                     + " secondPoint=" + lastPoint);
            }

            ArrayList args = null;
            // Only non-drag clicks that start inside the calendar are handled here, and drags or
            // outside points fall through to the base class.
            if (isDrag == false && IsPointInObject(firstPoint))
            {
                if (FtDebug.DEBUG)
                    AutomationElementProxy.debug.Verbose("CalendarProxy, record as simple object based NClick");

                // The argument list built below ends up ordered as click count, optional
                // modifiers, subitem when found, then offset.
                currentMethod = "nClick";
                args = GetActionArgs(firstPoint);
                AutomationElement element = AutomationElement.FromPoint(new System.Windows.Point(firstPoint.X, firstPoint.Y));

                if (element != null)
                {
                    // The offset is measured from the top-left corner of the element under the
                    // pointer and truncated to whole pixels. For example, a click at (210, 145) on
                    // an element whose box starts at (200, 140) adds (10, 5).
                    args.Add(new Point(firstPoint.X - (int)element.Current.BoundingRectangle.Left,
                         firstPoint.Y - (int)element.Current.BoundingRectangle.Top));
                }
                else
                {
                    // Use default value -left/top corner of the mouse so that method is recorded
                    args.Add(new Point(1, 1)); 
                }

                if (modifiers != 0)
                {                    
                    // Modifiers are inserted at the front before the click count is, so the count
                    // ends up first. They are left out when no modifier key was held.
                    args.Insert(0, new MouseModifiers(modifiers));
                }                

                args.Insert(0, clicks);
                return args;
            }

            return base.SetMultiClickAction(action, clicks, modifiers, isDrag, firstPoint, lastPoint);
        }

        public override bool ShouldBeMapped()
        {
            // Calendars are always added to the object map.
            return true;
        }
        public override ProxyTestObject[] GetChildren()
        {
            if (FtDebug.DEBUG)
                debug.debug("CalendarProxy, getchildren, returning nothing.");
            
            // No child proxies are exposed, and calendar parts are reached only as subitems
            // through FindSubItemElement.
            return null;
        }

        //Constants corresponding to the testdata functions
        protected const string TESTDATA_SELECTED = "Selected Date";
        
        //Detailed descriptions of the testdata functions
        protected string TESTDATA_SELECTED_DESCRIPTION = Message.Fmt("net.monthcalendar.datavp_selected");

        /// <returns>The testdata types</returns>

        public override Hashtable GetTestDataTypes()
        {
            Hashtable types = new HashtableEx();
            // The selected dates are the only data type added here.
            types.Add(TESTDATA_SELECTED, TESTDATA_SELECTED_DESCRIPTION);

            return types;
        }

        public override ITestData GetTestData(string testDataType)
        {
            ITestData data = null;
            switch (testDataType)
            {
                case TESTDATA_SELECTED:

                    // The selected elements are read through the calendar's selection pattern.
                    SelectionPattern selctionPattern = AutomationHelper.GetControlPattern(myTestObject, SelectionPattern.Pattern) as SelectionPattern;
                    AutomationElement[] selectedItems = selctionPattern.Current.GetSelection();

                    if (selectedItems != null)
                    {
                        string[] theDate = new string[selectedItems.Length];

                        for (int itr = 0; itr < selectedItems.Length; itr++)
                        {
                            // Each selected element contributes its HelpText, or its Name when
                            // HelpText is null, giving one list entry per selection.
                            theDate[itr] = selectedItems[itr].Current.HelpText;
                            if (theDate[itr] == null)
                            {
                                theDate[itr] = selectedItems[itr].Current.Name;
                            }
                        }
                        data = new TestDataList(new TestDataElementList(theDate));
                    }
                    break;
                default:
                    // Any other data type is handled by the base proxy.
                    data = base.GetTestData(testDataType);
                    break;
            }
            return data;
        }

        /// <summary>
        /// This method is used by the FT runtime class to find non existent subitems.
        /// Called when a 'verify existence of an object' script line is executed.
        /// </summary>
        /// <param name="subitem">the subitem element that exists</param>
        /// <returns>the AutomationElement that exists, or null.</returns>
        protected override AutomationElement FindSubItemElement(Subitem subitem)
        {
            if (FtDebug.DEBUG)
                debug.debug("CalendarProxy, findSubItemElement : " + subitem);

            // Location subitems map to the navigation buttons and Text subitems to day or other
            // calendar buttons. Any other subitem type throws UnsupportedSubitemException.
            if (subitem is Location)
            {
                AutomationElement locationItem = Findlocationitem((Location)subitem);
                return locationItem;
            }
            else if (subitem is Text)
            {
                AutomationElement textItem = FindTextItem((Text)subitem);
                return textItem;
            }
            else
            {
                throw new UnsupportedSubitemException(subitem);
            }
        }
        private AutomationElement FindTextItem(Text subitem)
        {
            AutomationElement itemElement = null;
            string subitemText = subitem.GetText();

            // Day buttons are tried first, and only when no date matches is the text compared
            // against the other calendar buttons.
            itemElement = FindCalendarDayButton(subitem);
            if (itemElement == null)
            {
                itemElement = findCalenderbutton(subitem);
            }
            return itemElement;

        }

        private AutomationElement FindCalendarDayButton(Text testSubitem)
        {
            AutomationElement itemElement = null;
            // The requested text and each candidate pass through GetDateString, so parseable dates
            // compare in one fixed format while other text is compared unchanged.
            string testDateText = GetDateString(testSubitem.GetText());
            
            string itemClassName = "CalendarDayButton";
            PropertyCondition condition = new PropertyCondition(AutomationElement.ClassNameProperty, itemClassName);
            // TreeScope.Children limits the search to direct children of the calendar, and the
            // first match in collection order wins.
            AutomationElementCollection itemElements = myTestObject.FindAll(TreeScope.Children, condition);
            for (int itr = 0; itr < itemElements.Count; itr++)
            {
                string dbHelpText = itemElements[itr].Current.HelpText;
                // A candidate uses its HelpText when non-empty and its Name otherwise, as
                // GetSubitemAtPoint did when recording.
                string dbDateText = GetDateString(String.IsNullOrEmpty(dbHelpText) ? itemElements[itr].Current.Name : dbHelpText);
                if (testDateText.Equals(dbDateText) )
                {
                    return itemElements[itr];
                }
                
            }
            return itemElement;
        }
        private String GetDateString(String text)
        {
            if (FtDebug.DEBUG)
                debug.debug("CalendarProxy, GetDateString : " + text);
            try
            {
                // Parsing uses the current culture's rules, and a date-only text gets a zero time,
                // so its result ends in 00:00:00.
                DateTime theDateTime = System.DateTime.Parse(text);
                String theDate = theDateTime.ToString(dateFormat);
                if (FtDebug.DEBUG)
                    debug.debug("CalendarProxy, GetDateString, date string : " + theDate);
                return theDate;
            }
            catch (Exception ex)
            {
                if (FtDebug.DEBUG)
                    debug.warning("CalendarProxy, GetDateString, exception for text : " + ex.Message);
            }
            // When parsing fails, the input is returned unchanged, so non-date text can still
            // match itself exactly.
            return text;
        }

        AutomationElement findCalenderbutton(Text textSubitem)
        {
            AutomationElement itemElement = null;
            string itemText = textSubitem.GetText();
            
            string itemClassName = "CalendarButton";
            PropertyCondition condition = new PropertyCondition(AutomationElement.ClassNameProperty, itemClassName);
            AutomationElementCollection itemElements = myTestObject.FindAll(TreeScope.Children, condition);
            for (int itr = 0; itr < itemElements.Count; itr++)
            {
                // The comparison is exact and case-sensitive against the joined child names of
                // each direct CalendarButton child, and it returns null when nothing matches.
                if (itemText.Equals(getItemText(itemElements[itr])))
                {
                    return itemElements[itr];
                }
            }
            return itemElement;

        }
        AutomationElement Findlocationitem(Location subitem)
        {
            AutomationElement itemElement = null;
            string itemType = subitem.GetLocation();
            // Each location name maps back to the automation id it was recorded from, and an
            // unknown name returns null.
            if (itemType.Equals("SCROLL_LEFT"))
            {
                string itemAutomationId = "PreviousButton";
                PropertyCondition condition = new PropertyCondition(AutomationElement.AutomationIdProperty, itemAutomationId);
                itemElement = myTestObject.FindFirst(TreeScope.Children, condition);

            }else if (itemType.Equals("SCROLL_RIGHT"))
            {
                string itemAutomationId = "NextButton";
                PropertyCondition condition = new PropertyCondition(AutomationElement.AutomationIdProperty, itemAutomationId);
                itemElement = myTestObject.FindFirst(TreeScope.Children, condition);

            }else if(itemType.Equals("CAPTION"))
            {
                string itemAutomationId = "HeaderButton";
                PropertyCondition condition = new PropertyCondition(AutomationElement.AutomationIdProperty, itemAutomationId);
                itemElement = myTestObject.FindFirst(TreeScope.Children, condition);
            }
            return itemElement;
        }

        /// <summary>
        /// In .NET custom formats, '/' and ':' become the current culture's date and time
        /// separators. Because both sides of a comparison are formatted this way, only consistency
        /// matters.
        /// </summary>
        private const string dateFormat = "MM/dd/yyyy HH:mm:ss";
    }
}
