/*
 * Proxies a WPF RibbonSplitButton on top of RibbonMenuButtonProxy. Its text and descriptive name
 * come from its Label, its screen bounds from its automation peer, and item data from the peer
 * children of an element. Whether a point hits the toggle part is left to WpfRibbonUtil.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls.Ribbon;
using MelleVan.Ft.Dom;
using MelleVan.Ft.Domain;
using MelleVan.Ft.Domain.Net;
using MelleVan.Ft.Domain.Net.Wpf;
using MelleVan.Ft.Util;
using MelleVan.Ft.Vp;

namespace MelleVan.Ft.Domain.Net.Wpf {
    [ThreadingModel(ThreadingModel.Slave)]
    public class RibbonSplitButtonProxy : RibbonMenuButtonProxy {
        
        /// <summary>
        /// Property name that the Label override answers; it is matched case-sensitively with
        /// Equals.
        /// </summary>
        protected const String TEXTPROPERTY = "Text";

        /// <summary>
        /// Null when the test object is not a RibbonSplitButton; the overrides below read it
        /// without a null check.
        /// </summary>
        private RibbonSplitButton ribbonSplitButton;
		
        public RibbonSplitButtonProxy(NetTestDomainImplementation domain, IChannel channel, object theTestObject) : 
                base(domain, channel, theTestObject) {
            if (theTestObject is RibbonSplitButton) {
                ribbonSplitButton = theTestObject as RibbonSplitButton;
            }
        }
        
        public override object GetProperty(string propertyName) {
            if (propertyName.Equals(TEXTPROPERTY)) {
                String labelValue = ribbonSplitButton.Label;
                // A null Label defers to the base; an empty one is returned unchanged.
                if (labelValue != null) {
                    return labelValue;
                }
            }
            return base.GetProperty(propertyName);
        }
        
        public override String GetDescriptiveName() {
            String labelValue = ribbonSplitButton.Label;
            // Blank or whitespace labels fall back to the base name.
            if (((labelValue == null) || (labelValue.Trim().Length == 0))) {
                return base.GetDescriptiveName();
            }
            return ProxyUtilities.GetIdentifier(labelValue, 128);
        }
        
        public override Rectangle GetScreenRectangle() {
            try {
                RibbonSplitButtonAutomationPeer tmpPeer = new RibbonSplitButtonAutomationPeer(ribbonSplitButton);
                if (tmpPeer != null) {
                    System.Windows.Rect rect = tmpPeer.GetBoundingRectangle();
                    // Each double is truncated by the cast, so a bound of 20.9 by 31.5 becomes 20
                    // by 31.
                    return new System.Drawing.Rectangle((int) rect.X, (int) rect.Y, (int) rect.Width, (int) rect.Height);
                }
            }
            catch (System.InvalidOperationException e) {
                //ignore it . Can be called if not rendered
            }
            // Also reached after an InvalidOperationException from the peer.
            return base.GetScreenRectangle();
        }
		
        public override string GetRole() {
            return "SplitButton";
        }

        /// <summary>
        /// Text mode keeps only the non-blank names of TextBlock and RibbonButton peers. Full mode
        /// adds image tags without a blank check, plus every other non-blank name. With no child
        /// list, the element's own name is used.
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
                        if (image is System.Windows.Controls.Image) {
                            tmpItemData.Add(GetTagForImage(((System.Windows.Controls.Image) image)));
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

        /// <summary>
        /// Delegates the hit test on the drawing point to WpfRibbonUtil for this split button.
        /// </summary>
        protected override bool IsToggleButtonClicked(System.Drawing.Point pt) {
            return WpfRibbonUtil.IsToggleButtonClicked(this.ribbonSplitButton, pt);
        }
	}
}
