/*
 * Proxies the two-line text inside ribbon controls under the Text role, naming it from its Text
 * and adding a text test data kind. Like the toggle button proxy, it is mappable only beneath a
 * RibbonControl parent. Otherwise it forwards mouse events to a Visual ancestor's proxy found
 * through GetParentControl.
 */
using System;
using System.Collections;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Controls.Ribbon;
using System.Windows.Media;
using MelleVan.Ft.Dom;
using MelleVan.Ft.Domain;
using MelleVan.Ft.Domain.Net;
using MelleVan.Ft.Domain.Net.Wpf;
using MelleVan.Ft.Util;
using MelleVan.Ft.Vp;
using MelleVan.Ft.Vp.Impl;

namespace MelleVan.Ft.Domain.Net.Wpf {
    [ThreadingModel(ThreadingModel.Slave)]
    public class RibbonTwoLineTextProxy : ControlProxy {
        /// <summary>
        /// Null for other object types; the members below read Text from it without a check.
        /// </summary>
        private RibbonTwoLineText twoLineText;
		
        public RibbonTwoLineTextProxy(NetTestDomainImplementation domain, IChannel channel, object theTestObject) : 
                base(domain, channel, theTestObject) {
            if (theTestObject is RibbonTwoLineText) {
                twoLineText = theTestObject as RibbonTwoLineText;
            }
        }
        
        public override string GetDescriptiveName() {
            string text = twoLineText.Text;
            // Whitespace-only text falls back to the base name.
            if (text != null && text.Trim().Length > 0) {
                return ProxyUtilities.GetIdentifier(text, 128);
            } else {
                return base.GetDescriptiveName();
            }
        }
        
        public override string GetRole() {
            return "Text";
        }

        /// <summary>
        /// True only when GetParentControl returns a RibbonToggleButton; a null parent gives false.
        /// </summary>
        public bool isParentToggle() {
            DependencyObject parent = GetParentControl(twoLineText);
            if (parent is RibbonToggleButton) {
                return true;
            }
            return false;
        }

        public override void ProcessMouseEvent(IMouseActionInfo action) {
            if (FtDebug.DEBUG) {
                UIElementProxy.debug.verbose("RibbonTwoLineTextProxy::ProcessMouseEvent Called ");
            }
            // A RibbonControl parent means this text is mapped itself, matching ShouldBeMapped, so
            // the base handles the event.
            if (GetParentControl(twoLineText) is RibbonControl) {
                if (FtDebug.DEBUG) {
                    UIElementProxy.debug.verbose("RibbonTwoTextLineProxy- I will process the mouseevent myself");
                }
                base.ProcessMouseEvent(action);
                return;
            }
            // Climbs by parent control rather than by visual parent, stopping at the first Visual
            // whose proxy should be mapped. When none is mappable, ptOB keeps the last Visual's
            // proxy, which still gets the event. With no Visual at all, nothing happens and
            // nothing is logged.
            DependencyObject parent = GetParentControl(twoLineText);
            ProxyTestObject ptOB = null;
            while (parent != null) {
                if (parent is Visual) {
                    ptOB = domain.GetProxy(parent, channel);
                    if (ptOB.ShouldBeMapped()) {
                        if (FtDebug.DEBUG) {
                            UIElementProxy.debug.verbose("RibbonTwoTextLineProxy-Found visual mappable parent ");
                        }
                        break;
                    }
                }
                if (FtDebug.DEBUG) {
                    UIElementProxy.debug.verbose("RibbonTwoTextLineProxy-ParentControl not found, getting parent of " + parent.GetType().ToString());
                }
                parent = GetParentControl(parent);
            }
            if (ptOB != null) {
                if (FtDebug.DEBUG) {
                    UIElementProxy.debug.verbose("RibbonTwoTextLineProxy-ParentTO " + ptOB.GetType().ToString() + " going to process the mouseevent");
                }
                ptOB.ProcessMouseEvent(action);
            }
        }
        
        public override Hashtable GetTestDataTypes() {
            Hashtable types = base.GetTestDataTypes();
            // Hashtable.Add throws ArgumentException if the base already lists a text kind.
            types.Add("text", TESTDATA_TEXT_DESCRIPTION);
            return types;
        }
        
        public override ITestData GetTestData(string testDataType) {
            ITestData td = null;
            switch (testDataType) {
                // The text kind returns the raw Text, even when empty; every other kind is
                // answered by the base.
                case "text":
                td = new TestDataText(twoLineText.Text);
                break;
                default:
                td = base.GetTestData(testDataType);
                break;
            }
            return td;
        }

        /// <summary>
        /// True only when the parent control is a RibbonControl; a null parent gives false.
        /// </summary>
        public override bool ShouldBeMapped() {
            UIElement parent = GetParentControl(twoLineText);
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
