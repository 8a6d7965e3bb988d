/*
 * Exposes a WPF Ribbon to the test tool as a selector whose subitems are its tabs, and finds those
 * tabs through UI Automation peers. FindSubitem accepts only a Header subitem that wraps a Text or
 * an Image. It walks the automation children of the ribbon's RibbonTabHeaderItemsControl and
 * matches each tab header by its TextBlock text or its image tag. For the match it returns a tiny
 * rectangle around the header's clickable point. GetChildren extends the base child list with
 * proxies for the quick access toolbar, the application menu and the help pane content, when each
 * exists and the domain produces a proxy for it.
 */
using System;
using MelleVan.Ft;
using MelleVan.Ft.Sys;
using MelleVan.Ft.Util;
using MelleVan.Ft.Domain;
using MelleVan.Ft.Domain.Impl;
using MelleVan.Ft.Domain.Net.Wpf;
using MelleVan.Ft.Script;
using MelleVan.Ft.Value;
using MelleVan.Ft.Vp;
using MelleVan.Ft.Vp.Impl;
using System.Collections;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Automation.Peers;
using System.Windows.Documents;
using MelleVan.Ft.Script.Wpf;
using System.Windows.Controls.Ribbon;
using MelleVan.Ft.Sys.Timing;
using MelleVan.Ft.Service;

namespace MelleVan.Ft.Domain.Net.Wpf
{
    using Object = System.Object;
    /// <summary>
    /// RibbonProxy - This proxy represents a RibbonProxy of the target
    /// </summary>
    [ThreadingModel(ThreadingModel.APARTMENT)]
    public class RibbonProxy : SelectorProxy
    {
        private static FtDebug dbg = new FtDebug("RibbonProxy");

        /// <summary>
        /// Null unless the proxied object is a Ribbon; in that case getApplicationMenu and
        /// getQuickAccessToolBar return null.
        /// </summary>
        private Ribbon theRibbon;

        /// <summary>
        /// Constructs a RibbonProxy, called from NetTestDomainImplementation
        /// </summary>
        public RibbonProxy(NetTestDomainImplementation domain, IChannel channel, Object theTestObject)
            : base(domain, channel, theTestObject)
        {
            if (theTestObject is Ribbon)
            {
                theRibbon = (Ribbon)theTestObject;
            }
        }

        /// <summary>
        /// Gets the RibbonProxy's role.
        /// </summary>
        /// <returns>This proxy's role description</returns>
        public override string GetRole()
        {
            return "Ribbon";
        }

        /// <summary>
        /// Finds the subitem.
        /// </summary>
        /// <param name="subitem">The subitem to find</param>
        /// <returns></returns>
        protected override WpfSubitemInfo FindSubitem(Subitem subitem)
        {
            if (FtDebug.DEBUG)
            {
                dbg.verbose("FindSubitem - " + subitem);
            }

            // Only Header subitems are searched. Anything else, including null, raises
            // SubitemNotFoundException before any tree walk.
            if (subitem == null || !(subitem is Script.Header))
            {
                throw new SubitemNotFoundException(subitem);
            }

            // Returned even when no tab header matches; in that case its rectangle is never set.
            WpfSubitemInfo subitemInfo = new WpfSubitemInfo();
            Subitem inner = null;
            if (subitem is Script.Header)
            {
                inner = ((Script.Header)subitem).GetHeader();
            }
            // The search key is the wrapped Text's string; for any other inner subitem it is taken
            // as an Image and its tag is used.
            String ribbonTabToFindText = (inner is Script.Text) ? ((Script.Text)inner).GetText() : ((Script.Image)inner).GetTag();
            // The tab headers are searched under this RibbonTabHeaderItemsControl descendant. If
            // none is found, the empty info is returned.
            System.Windows.DependencyObject tabHeaderItemsControl = WpfUtil.GetDescendantByType(theRibbon, typeof(RibbonTabHeaderItemsControl));
            if (tabHeaderItemsControl != null)
            {
                if (tabHeaderItemsControl is RibbonTabHeaderItemsControl)
                {
                    if (FtDebug.DEBUG)
                    {
                        dbg.verbose("Found the RibbonTabHeadersItemsControl");
                    }
                    RibbonTabHeaderItemsControl ribbonTabHeaderitemsControl = tabHeaderItemsControl as RibbonTabHeaderItemsControl;
                    //so getchildren will actually return the automationpeer's for the RibbonTabItems 
                    RibbonTabHeaderItemsControlAutomationPeer parent = new RibbonTabHeaderItemsControlAutomationPeer(ribbonTabHeaderitemsControl);
                    // Each child peer is one tab header. The loop stops at the first match in peer
                    // order, so a header text that appears twice always resolves to the earlier
                    // one.
                    foreach (AutomationPeer ap in parent.GetChildren())
                    {
                        if (FtDebug.DEBUG)
                        {
                            dbg.verbose("Automation child  " + ap.GetType().ToString() + ", " + ap.GetClassName());
                        }
                        if (inner is Script.Text)
                        {
                            String ribbonTabHeaderText = getStringForTextAutomationPeer(ap);
                            // A header matches when it is equal to the key as it is, or when both
                            // are equal after trimming. For example, a header ' Home ' matches the
                            // key 'Home'.
                            if (ribbonTabHeaderText != null && (ribbonTabHeaderText.Equals(ribbonTabToFindText) || ribbonTabHeaderText.Trim().Equals(ribbonTabToFindText.Trim())))
                            {
                                Rect rctFound = ap.GetBoundingRectangle();
                                Point ptRectCenter = ap.GetClickablePoint();
                                // GetClickablePoint is in screen coordinates, and PointFromScreen
                                // converts it to the ribbon's own coordinates. The rectangle spans
                                // one unit each way: a point converted to (50, 10) gives the
                                // rectangle from (49, 9) to (51, 11).
                                Point ptInScreen = myTestObject.PointFromScreen(ptRectCenter);
                                subitemInfo.SetSubitemRect(new Rect(
                                                                new Point(ptInScreen.X - 1, ptInScreen.Y - 1),
                                                                new Point(ptInScreen.X + 1, ptInScreen.Y + 1)
                                                            )
                                                        );
                                break;
                            }
                        }
                        else if (inner is Script.Image)
                        {
                            // A header with no Image child peer yields a null tag and is skipped.
                            String tag = getStringForImageAutomationPeer(ap);
                            if (tag != null)
                            {
                                if (tag.Equals(ribbonTabToFindText) || tag.Trim().Equals(ribbonTabToFindText.Trim()))
                                {
                                    Rect rctFound = ap.GetBoundingRectangle();
                                    Point ptRectCenter = ap.GetClickablePoint();
                                    Point ptInScreen = myTestObject.PointFromScreen(ptRectCenter);
                                    subitemInfo.SetSubitemRect(new Rect(
                                                                    new Point(ptInScreen.X - 1, ptInScreen.Y - 1),
                                                                    new Point(ptInScreen.X + 1, ptInScreen.Y + 1)
                                                                )
                                                            );

                                    break;
                                }
                            }
                        }
                    }
                }
            }

            return subitemInfo;
        }

        private string getRibbonTabHeaderText(RibbonTab ribbonTab)
        {
            object header = ribbonTab.Header;
            String headerText = GetTextContent(header);
            return headerText;
        }
        private RibbonApplicationMenu getApplicationMenu()
        {
            if (this.theRibbon != null)
            {
                if (this.theRibbon.ApplicationMenu != null)
                {
                    return this.theRibbon.ApplicationMenu;
                }
            }
            return null;
        }
        private RibbonQuickAccessToolBar getQuickAccessToolBar()
        {
            if (this.theRibbon != null)
            {
                if (this.theRibbon.QuickAccessToolBar != null)
                {
                    return this.theRibbon.QuickAccessToolBar;
                }
            }
            return null;
        }
        /// <summary>
        /// Returns the Text of the first TextBlock among the peer's direct automation children, or
        /// null if there is none. Deeper descendants are not searched.
        /// </summary>
        private string getStringForTextAutomationPeer(AutomationPeer parent)
        {
            string result = null;
            foreach (AutomationPeer child in parent.GetChildren())
            {
                if (FtDebug.DEBUG)
                {
                    dbg.verbose("Automation peer child " + child.GetType().ToString());
                }

                if (child is TextBlockAutomationPeer)
                {
                    UIElement owner = ((TextBlockAutomationPeer)child).Owner;
                    if (owner is TextBlock)
                    {
                        result = ((TextBlock)owner).Text;
                        break;
                    }

                }
            }

            return result;
        }
        /// <summary>
        /// Returns the GetTagForImage result for the first Image among the peer's direct automation
        /// children, or null if no child peer belongs to an Image.
        /// </summary>
        private string getStringForImageAutomationPeer(AutomationPeer parent)
        {
            foreach (AutomationPeer child in parent.GetChildren())
            {
                if (FtDebug.DEBUG)
                {
                    dbg.verbose("Automation peer child: " + child.GetType().ToString());
                }

                if (child is ImageAutomationPeer)
                {
                    UIElement owner = ((ImageAutomationPeer)child).Owner;

                    if (owner is System.Windows.Controls.Image)
                    {
                        return GetTagForImage((System.Windows.Controls.Image)owner);
                    }

                }
            }
            return null;
        }


        /// <summary>
        /// Starts from a copy of the base children and appends, in this order, the quick access
        /// toolbar, the application menu and the help pane content. Each one is added only when it
        /// is present and the domain returns a non-null proxy for it.
        /// </summary>
        public override ProxyTestObject[] GetChildren()
        {
            ProxyTestObject[] ret = base.GetChildren();
            ArrayList retList = new ArrayList(ret);
            // Add quick access item list
            RibbonQuickAccessToolBar quickAccessToolbar = this.getQuickAccessToolBar();
            if (quickAccessToolbar != null)
            {
                ProxyTestObject quickAccessTO = domain.GetProxy(quickAccessToolbar, channel);
                if (quickAccessTO != null)
                {
                    if (FtDebug.DEBUG)
                    {
                        UIElementProxy.debug.verbose("Adding " + quickAccessTO.GetType().ToString() + " for " + quickAccessToolbar.GetType().ToString() + " to Ribbon's children list");
                    }
                    retList.Add(quickAccessTO);
                }
            }
            // Get the application menu item list
            RibbonApplicationMenu appMenu = this.getApplicationMenu();
            if (appMenu != null)
            {
                ProxyTestObject appMenuTO = domain.GetProxy(appMenu, channel);
                if (appMenuTO != null)
                {
                    if (FtDebug.DEBUG)
                    {
                        UIElementProxy.debug.fatal("Adding " + appMenuTO.GetType().ToString() + " for " + appMenu.GetType().ToString() + " to Ribbon's Children List");
                    }
                    retList.Add(appMenuTO);
                }
            }

            // HelpPaneContent can be any object, so whether it appears as a child depends on
            // whether the domain has a proxy for it.
            object helpContent = this.getHelpContent();
            if (helpContent != null)
            {
                ProxyTestObject helpContentTO = domain.GetProxy(helpContent, channel);
                {
                    if (helpContentTO != null)
                    {
                        if (FtDebug.DEBUG)
                            UIElementProxy.debug.verbose("Got help content proxy as " + helpContentTO.GetType().ToString());
                        retList.Add(helpContentTO);
                    }
                    else
                    {
                        if (FtDebug.DEBUG)
                            UIElementProxy.debug.verbose("Help Content proxy was null");
                    }

                }


            }

            ProxyTestObject[] returnValue = new ProxyTestObject[retList.Count];
            retList.CopyTo(returnValue);
            return returnValue;
        }

        /// <summary>
        /// Returns the ribbon's HelpPaneContent as it is. When this is null, GetChildren adds
        /// nothing for the help pane.
        /// </summary>
        private Object getHelpContent()
        {
            return theRibbon.HelpPaneContent;
        }
    }
}
