/*
 * Proxies a WPF ribbon application menu, reading its Label for text, property and name, and its
 * automation peer for screen bounds. Subitem lookup walks a path of menu items one level at a
 * time, starting from the menu, through FindMenuItem. When a level's submenu is still closed, it
 * throws ChannelSwitchException wrapping a SubItemNotFoundRunnable with the point that opens it.
 * Verification data comes from the automation peer children of an element, or from the element's
 * own name.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Controls.Ribbon;
using MelleVan.Ft.Domain;
using MelleVan.Ft.Domain.Net.Wpf;
using MelleVan.Ft.Exceptions;
using MelleVan.Ft.Script;
using MelleVan.Ft.Util;

namespace MelleVan.Ft.Domain.Net.Wpf {
    using Image = System.Windows.Controls.Image;
    [ThreadingModel(ThreadingModel.Slave)]
    public class RibbonApplicationMenuProxy : RibbonMenuButtonProxy {
        /// <summary>
        /// Null when the test object is not a RibbonApplicationMenu; the Label reads and peer
        /// construction below assume it is set.
        /// </summary>
        private RibbonApplicationMenu ribbonApplicationMenu;
        private FtDebug dbg = new FtDebug("RibbonApplicationMenuProxy");
        
        public RibbonApplicationMenuProxy(NetTestDomainImplementation domain, IChannel channel, object theTestObject) : 
                base(domain, channel, theTestObject) {
            if (theTestObject is RibbonApplicationMenu) {
                ribbonApplicationMenu = theTestObject as RibbonApplicationMenu;
            }
        }

        public override string GetRole() {
            return "RibbonApplicationMenu";
        }
        
        public override object GetProperty(string propertyName) {
            // Only the exact, case-sensitive name Text is intercepted; a null Label defers to the
            // base, while an empty one is returned as is.
            if (propertyName.Equals("Text")) {
                String labelValue = ribbonApplicationMenu.Label;
                if (labelValue != null) {
                    return labelValue;
                }
            }
            return base.GetProperty(propertyName);
        }
        
        public override string GetDescriptiveName() {
            String labelValue = ribbonApplicationMenu.Label;
            // Whitespace-only labels count as blank, so a Label of "  " falls back to the base
            // name.
            if (((labelValue == null) || (labelValue.Trim().Length == 0))) {
                return base.GetDescriptiveName();
            }
            return ProxyUtilities.GetIdentifier(labelValue, 128);
        }
        
        public override System.Drawing.Rectangle GetScreenRectangle() {
            try {
                RibbonApplicationMenuAutomationPeer tmpPeer = new RibbonApplicationMenuAutomationPeer(ribbonApplicationMenu);
                if (tmpPeer != null) {
                    System.Windows.Rect rect = tmpPeer.GetBoundingRectangle();
                    // Casting truncates each double toward zero, so a bound with X 10.7 and Width
                    // 99.9 gives 10 and 99.
                    return new System.Drawing.Rectangle((int) rect.X, (int) rect.Y, (int) rect.Width, (int) rect.Height);
                }
            }
            catch (System.InvalidOperationException e) {
                //ignore it . Can be called if not rendered
            }
            return base.GetScreenRectangle();
        }

        /// <summary>
        /// Resolves a List path level by level: level 0 is searched in the menu, and each later
        /// level in the item found before it. A level with no match, or an empty list, breaks out
        /// and reaches the UnsupportedSubitemException at the end; a negative count returns null
        /// instead.
        /// </summary>
        protected override WpfSubitemInfo FindSubitem(Subitem subitem) {
            System.Windows.Controls.MenuItem nodeItem = null;
            WpfSubitemInfo itemInfo = new WpfSubitemInfo();
            if (subitem is List) {
                List l = (List) subitem;
                int levels = l.GetSubitemCount();
                if (levels < 0) {
                    return null;
                }
                Subitem[] subitems = l.GetSubitems();
                for (int level = 0; (level < levels); level++) {
                    Subitem currSubitem = subitems[level];
                    ItemsControl rootitem ;
                    if (level == 0) {
                        rootitem = ribbonApplicationMenu ;
                    }
                    else {
                        rootitem = nodeItem ;
                    }
                    nodeItem =  base.FindMenuItem(currSubitem, rootitem );
                    if (nodeItem == null) {
                        break;
                    }
                    if ((level == (levels - 1))) {
                        // The peer's clickable point is in screen coordinates, so it is mapped
                        // with PointFromScreen on myTestObject and wrapped in a 2x2 rectangle; a
                        // point of (50, 20) gives a rectangle from (49, 19) to (51, 21).
                        Point centerPt = getTextClickablePoint(nodeItem);
                        Point newPt = myTestObject.PointFromScreen(centerPt);
                        itemInfo.SetSubitemRect(new Rect(new Point((newPt.X - 1), (newPt.Y - 1)), new Point((newPt.X + 1), (newPt.Y + 1))));
                        return itemInfo;
                    }
                    else if ((!nodeItem.IsSubmenuOpen)) {
                        // An intermediate item whose submenu is closed ends the search here; an
                        // open one lets the loop continue to the next level.
                        Point toggleBtnPt ;
                        // Split menu items are opened through their inner toggle button, other
                        // items through their text point.
                        if (nodeItem is RibbonApplicationSplitMenuItem) {
                            toggleBtnPt = getToggleClickablePoint((RibbonApplicationSplitMenuItem) nodeItem);
                        }
                        else {
                            toggleBtnPt = getTextClickablePoint(nodeItem) ;
                        }
                        throw new ChannelSwitchException(new SubItemNotFoundRunnable(subitem, toggleBtnPt));
                    }
                }
            }
            else if ((subitem is Text) 
                || (subitem is Index)) {
                // A single Text or Index is wrapped into a one-level List and handed to the base
                // implementation, not to the loop above.
                return base.FindSubitem(new List(subitem));
            }
            throw new UnsupportedSubitemException(subitem);

        }
        /// <summary>
        /// Finds the RibbonToggleButton among the item's visual descendants and asks its proxy for
        /// the clickable point; the cast throws if the domain returns another proxy type.
        /// </summary>
        private Point getToggleClickablePoint(RibbonApplicationSplitMenuItem nodeItem) {
            DependencyObject toggleVisual = WpfUtil.GetDescendantByType(nodeItem, typeof(RibbonToggleButton));
            RibbonToggleButtonProxy proxy = (RibbonToggleButtonProxy) domain.GetProxy(toggleVisual);
            return proxy.getClickablePoint();
        }
        
        private Point getTextClickablePoint(MenuItem nodeItem) {
            Point clickablepoint = new Point();
            MenuItemAutomationPeer peer = new MenuItemAutomationPeer(nodeItem);
            clickablepoint = peer.GetClickablePoint();
            return clickablepoint;
        }
        
        public override object GetChildAtPoint(MelleVan.Ft.Value.DPoint pt) {
            return null;
        }
        
        /// <summary>
        /// With textOnly, only TextBlock and RibbonButton peers count, so images are skipped.
        /// Otherwise images give their tag, added without a blank check, and every other peer gives
        /// its non-blank name. Children [TextBlock Open, Image, peer named ""] give [Open] with
        /// textOnly and [Open, tag] without.
        /// </summary>
        protected override ArrayList GetItemDataUsingPeers(FrameworkElement element, bool textOnly) {
            ArrayList tmpItemData = new ArrayList();
            FrameworkElementAutomationPeer frameworkPeer = new FrameworkElementAutomationPeer(element);
            List<AutomationPeer> tmpChildren = frameworkPeer.GetChildren();
            if (tmpChildren != null) {
                foreach (AutomationPeer ap in tmpChildren) {
                    if (textOnly) {
                        if (((ap is TextBlockAutomationPeer) || (ap is RibbonButtonAutomationPeer))) {
                            String textData = ap.GetName();
							
                            if (((textData != null) && (textData.Trim().Length > 0))) {
                                tmpItemData.Add(textData);
                            }
                        }
                    }
                    else if (ap is ImageAutomationPeer) {
                        UIElement image = ((ImageAutomationPeer) ap).Owner;
                        if (image is Image) {
                            tmpItemData.Add(GetTagForImage(((Image) image)));
                        }
                    }
                    else {
                        String textData = ap.GetName();
                        if (((textData != null) && (textData.Trim().Length > 0))) {
                            tmpItemData.Add(textData);
                        }
                    }
                }
            }
            else {
                String textData = frameworkPeer.GetName();
                if (((textData != null) && (textData.Trim().Length > 0))) {
                    tmpItemData.Add(textData);
                }
            }
            return tmpItemData;
        }
    }
}
