/*
 * Proxies a ribbon check box under the plain CheckBox role. Its text, descriptive name and text
 * test data come from the ribbon Label instead of the base check box logic.
 */
using System;
using System.Collections;
using System.Windows.Automation.Peers;
using System.Windows.Controls.Ribbon;
using MelleVan.Ft.Domain;
using MelleVan.Ft.Domain.Net;
using MelleVan.Ft.Domain.Net.Wpf;
using MelleVan.Ft.Util;
using MelleVan.Ft.Vp;
using MelleVan.Ft.Vp.Impl;

namespace MelleVan.Ft.Domain.Net.Wpf {
    using Object = System.Object;
    [ThreadingModel(ThreadingModel.Slave)]
    public class RibbonCheckBoxProxy : CheckBoxProxy {
        /// <summary>
        /// Stays null for any other object type; every override below reads Label from it.
        /// </summary>
        private RibbonCheckBox ribbonCheckBox;
        
        public RibbonCheckBoxProxy(NetTestDomainImplementation domain, IChannel channel, object theTestObject) : 
                base(domain, channel, theTestObject) {
            if ((theTestObject != null)
                        && (theTestObject is RibbonCheckBox)) {
                ribbonCheckBox = theTestObject as RibbonCheckBox;
            }
        }
        
        public override string GetRole() {
            return "CheckBox";
        }
        
        public override Object GetProperty(string propertyName) {
            if (propertyName.Equals("Text")) {
                String labelValue = ribbonCheckBox.Label;
                if (labelValue != null) {
                    return labelValue;
                }
            }
            return base.GetProperty(propertyName);
        }
        
        public override String GetDescriptiveName() {
            String labelValue = ribbonCheckBox.Label;
            // Unlike the other ribbon proxies, an empty or whitespace Label is still used here;
            // only null defers to the base.
            if (labelValue != null) {
                return ProxyUtilities.GetIdentifier(labelValue, 128);
            }
            return base.GetDescriptiveName();
        }

        public override ITestData GetTestData(string testDataType) {
            // Only the textcontent and content kinds are rebuilt from the label; any other kind
            // goes straight to the base.
            if (!((testDataType.Equals("textcontent")) || (testDataType.Equals("content")))) {
                return base.GetTestData(testDataType);
            }
            String tmpContent = null;

            String labelValue = ribbonCheckBox.Label;
            tmpContent = labelValue;

            // The label always comes first, then the content data: a Label Bold with content [x]
            // gives [Bold, x]. A blank Label defers to the base.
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
                // The count is at least one here, since the label was added first, and the copy
                // turns the list into a string array.
                if (tmpDataList.Count > 0) {
                    tmpElementData = new string[tmpDataList.Count];
                    tmpDataList.CopyTo(tmpElementData);
                }
                tmpTestData = new TestDataList(new TestDataElementList(tmpElementData));
                return tmpTestData;
            }

            return base.GetTestData(testDataType);
        }
    }
}
