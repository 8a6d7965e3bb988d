/*
 * Proxies a WPF RibbonGroup as a headered items control with its own role. For ribbon controls, it
 * gathers item data from the automation tree one level below the control's first child peer; any
 * other element goes to the HeaderedItemsControlProxy logic.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Controls.Ribbon;
using MelleVan.Ft.Domain;
using MelleVan.Ft.Domain.Net;
using MelleVan.Ft.Util;
using MelleVan.Ft.Vp;
using MelleVan.Ft.Vp.Impl;

namespace MelleVan.Ft.Domain.Net.Wpf {
    public class RibbonGroupProxy : HeaderedItemsControlProxy {
        private RibbonGroup ribbonGroup;
        
        public RibbonGroupProxy(NetTestDomainImplementation domain, IChannel channel, object theTestObject) : 
                base(domain, channel, theTestObject) {
            if (theTestObject is RibbonGroup) {
                ribbonGroup = theTestObject as RibbonGroup;
            }
        }
        
        public override string GetRole() {
            return "RibbonGroup";
        }
        
        protected override ArrayList GetItemDataUsingPeers(FrameworkElement element, bool textOnly) {
            // Ribbon controls are read through a RibbonControlAutomationPeer; other elements use
            // the base peers.
            if (element is RibbonControl) {
                FrameworkElementAutomationPeer tmpRibbonControlPeer = new RibbonControlAutomationPeer((RibbonControl) element);
                return GetRibbonControlsData(tmpRibbonControlPeer as RibbonControlAutomationPeer, textOnly);
            }
            else {
                if (FtDebug.DEBUG) {
                    UIElementProxy.debug.verbose("RibbonGroup-GetItemDataUsing peers  calling the base");
                }
                return base.GetItemDataUsingPeers(element, textOnly);
            }
        }
        
        /// <summary>
        /// Collects names from the grandchildren found under the first child peer, skipping blank
        /// strings.
        /// </summary>
        private ArrayList GetRibbonControlsData(RibbonControlAutomationPeer ribbonControlPeer, bool textOnly) {
            ArrayList tmpItemData = new ArrayList();
            List<AutomationPeer> tmpChildren = ribbonControlPeer.GetChildren();
            // A peer without children has no grandchildren, so the null check below falls back
            // to the control's own name.
            tmpChildren = (tmpChildren != null && tmpChildren.Count > 0) ? tmpChildren[0].GetChildren() : null;
            // For a first child whose children are [TextBlock Paste, Image, Button Cut], text mode
            // gives [Paste] and full mode gives [Paste, tag, Cut].
            if (tmpChildren != null) {
                foreach (AutomationPeer ap in tmpChildren) {
                    // In text mode only TextBlock and RibbonTwoLineText peers contribute, so image
                    // peers are ignored rather than tagged.
                    if (textOnly) {
                        if ((ap is TextBlockAutomationPeer) || (ap is RibbonTwoLineTextAutomationPeer)) {
                            String textData = ap.GetName();
                            
                            if (((textData != null) && (textData.Trim().Length > 0))) {
                                tmpItemData.Add(textData);
                            }
                        }
                    }
                    else if (ap is ImageAutomationPeer) {
                        UIElement image = ((ImageAutomationPeer) ap).Owner;
                        if (image is Image) {
                            string tagData = GetTagForImage(((Image) image));
							
                            // Image tags are kept only when non-null and non-empty, while plain
                            // names are also trimmed before the blank test.
                            if (((tagData != null) && (tagData.Length > 0))) {
                                tmpItemData.Add(tagData);
                            }
                        }
                    }
                    else {
                        // Any other peer contributes its name when it has non-whitespace text; a
                        // name of "  " is dropped.
                        String textData = ap.GetName();
                        if (((textData != null) && (textData.Trim().Length > 0))) {
                            tmpItemData.Add(textData);
                        }
                    }
                }
            }
            else {
                String textData = ribbonControlPeer.GetName();
                if (((textData != null) && (textData.Trim().Length > 0))) {
                    tmpItemData.Add(textData);
                }
            }
            return tmpItemData;
        }
    }
}
