/*
 * Proxies a WPF RibbonToggleButton, taking text, name and text test data from its Label, and its
 * bounds and clickable point from a RibbonToggleButtonAutomationPeer. The button is mappable only
 * when its parent control is a RibbonControl. In that case it handles mouse events itself;
 * otherwise it passes them to the proxy of a Visual ancestor. RibbonApplicationMenuProxy calls
 * getClickablePoint to find where to open a split menu item.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls.Ribbon;
using System.Windows.Media;
using MelleVan.Ft.Domain;
using MelleVan.Ft.Domain.Net;
using MelleVan.Ft.Domain.Net.Wpf;
using MelleVan.Ft.Util;
using MelleVan.Ft.Vp;
using MelleVan.Ft.Vp.Impl;

namespace MelleVan.Ft.Domain.Net.Wpf {
    using Object = System.Object;
    [ThreadingModelAttribute(ThreadingModel.Slave)]
    class RibbonToggleButtonProxy : ToggleButtonProxy {
        /// <summary>
        /// Null for other object types; the overrides below use it without a check.
        /// </summary>
        private RibbonToggleButton toggleButton;
        FtDebug dbg = new FtDebug("RibbonToggleButtonProxy");
		
        public RibbonToggleButtonProxy(NetTestDomainImplementation domain, IChannel channel, object theTestObject) : 
                base(domain, channel, theTestObject) {
            if (theTestObject is RibbonToggleButton) {
                toggleButton = theTestObject as RibbonToggleButton;
            }
        }
        
        public override Object GetProperty(string propertyName) {
            if (propertyName.Equals("Text")) {
                String labelValue = toggleButton.Label;
                if (labelValue != null) {
                    return labelValue;
                }
            }
            return base.GetProperty(propertyName);
        }
        
        public override String GetDescriptiveName() {
            String labelValue = toggleButton.Label;
            // A whitespace-only Label counts as missing and defers to the base name.
            if (((labelValue == null) || (labelValue.Trim().Length == 0))) {
                return base.GetDescriptiveName();
            }
            return ProxyUtilities.GetIdentifier(labelValue, 128);
        }
        
        public override string GetRole() {
            return "ToggleButton";
        }

        public override ITestData GetTestData(string testDataType) {
            // Only textcontent and content are built from the label; other kinds go to the base.
            if (!((testDataType.Equals("textcontent")) || (testDataType.Equals("content")))) {
                return base.GetTestData(testDataType);
            }
            String tmpContent = null;

            String labelValue = toggleButton.Label;
            tmpContent = labelValue;

            // The label leads the list, so Label Wrap with content [a, b] gives [Wrap, a, b]; a
            // blank Label defers to the base.
            if (((tmpContent != null) && (tmpContent.Trim().Length > 0))) {
                ITestData tmpTestData = null;
                ArrayList tmpDataList = new ArrayList();
                tmpDataList.Add(tmpContent);

                Object[] tmpElementData = null;
                if (testDataType.Equals("textcontent")) {
                    tmpElementData = GetContentData(true);
                }
                else if (testDataType.Equals("content")) {
                    tmpElementData = GetContentData(false);
                }

                if (tmpElementData != null) {
                    tmpDataList.AddRange(tmpElementData);
                }
                if (tmpDataList.Count > 0) {
                    tmpElementData = new string[tmpDataList.Count];
                    tmpDataList.CopyTo(tmpElementData);
                }
                tmpTestData = new TestDataList(new TestDataElementList(tmpElementData));
                return tmpTestData;
            }

            return base.GetTestData(testDataType);
        }

        public override void ProcessMouseEvent(IMouseActionInfo action) {
            if (FtDebug.DEBUG) {
                UIElementProxy.debug.verbose("ProcessMouseEvent Called ");
            }
            // Same test as ShouldBeMapped: a RibbonControl parent means this button handles the
            // event itself.
            DependencyObject parentControl = GetParentControl(toggleButton);
            if (parentControl is RibbonControl) {
                if (FtDebug.DEBUG) {
                    dbg.verbose("I will process the mouseevent myself");
                }
                base.ProcessMouseEvent(action);
                return;
            }

            // Walks up from the parent control with WpfUtil.GetParent, asking the domain for a
            // proxy at each Visual and stopping at the first that should be mapped. If none is
            // mappable, ptOB still holds the proxy of the last Visual visited, and that proxy
            // receives the event. ptOB stays null only when no Visual is met.
            DependencyObject parent = GetParentControl(toggleButton);
            ProxyTestObject ptOB = null;
            while (parent != null) {
                if (parent is Visual) {
                    ptOB = domain.GetProxy(parent, channel);
                    if (ptOB.ShouldBeMapped()) {
                        if (FtDebug.DEBUG) {
                            dbg.verbose("Found a Visual Parent that is mappable and will be used for processing mouse event");
                        }
                        break;
                    }
                }
                // This message is not guarded by FtDebug.DEBUG, so it is written on each step up
                // the tree.
                dbg.fatal("Going to get parent of "+parent.GetType());
                parent = WpfUtil.GetParent(parent);
            }
            if (ptOB != null) {
                if (FtDebug.DEBUG) {
                    dbg.verbose("ParentTO " + ptOB.GetType().ToString() + " going to process the mouseevent");
                }
                ptOB.ProcessMouseEvent(action);
            } else {
                if (FtDebug.DEBUG) {
                    dbg.warning("ParentTO is null , the mouseevent will not be processed ");
                }
            }
        }

        public override System.Drawing.Rectangle GetScreenRectangle() {
            try {
                // When the peer throws InvalidOperationException, the base rectangle is used
                // instead.
                RibbonToggleButtonAutomationPeer tmpPeer = new RibbonToggleButtonAutomationPeer(toggleButton);
                System.Windows.Rect rect = tmpPeer.GetBoundingRectangle();
                return new System.Drawing.Rectangle((int) rect.X, (int) rect.Y, (int) rect.Width, (int) rect.Height);
            }
            catch (System.InvalidOperationException e) {
                //ignore it . Can be called if not rendered
            }
            return base.GetScreenRectangle();
        }
        
        /// <summary>
        /// Returns the peer's clickable point in screen coordinates; RibbonApplicationMenuProxy
        /// casts the domain's proxy to this type to call it.
        /// </summary>
        internal System.Windows.Point getClickablePoint() {
            System.Windows.Point clickablepoint = new System.Windows.Point();
            RibbonToggleButtonAutomationPeer peer = new RibbonToggleButtonAutomationPeer(toggleButton);
            clickablepoint = peer.GetClickablePoint();
            return clickablepoint;
        }

        /// <summary>
        /// True only when the parent control is a RibbonControl; a null parent gives false.
        /// </summary>
        public override bool ShouldBeMapped() {
            System.Windows.Controls.Control parent = GetParentControl(toggleButton);
            if (FtDebug.DEBUG) {
                UIElementProxy.debug.verbose("RibbonToggleButton- in shouldbemapped.Parent control " + (parent != null ? parent.GetType().ToString():"<NULL>"));
            }
            if (parent is RibbonControl) {
                return true;
            }
            return false;
        }
    }
}
