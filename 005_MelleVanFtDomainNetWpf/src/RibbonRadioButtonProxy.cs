/*
 * Uses a WPF RibbonRadioButton's Label as its text for the descriptive name, the Text property,
 * and the textcontent and content test data. When the label is null, or blank for the name and
 * test data, each of these falls back to the RadioButtonProxy behaviour.
 */
namespace MelleVan.Ft.Domain.Net.Wpf
{
    using MelleVan.Ft;
    using System.Collections;
    using MelleVan.Ft.Script;
    using System;
    using System.Windows.Controls.Ribbon;
    using MelleVan.Ft.Util;
    using MelleVan.Ft.Domain;
    using MelleVan.Ft.Vp;
    using MelleVan.Ft.Vp.Impl;

    [ThreadingModel(ThreadingModel.WorkInInvokingThread)]
    public class RibbonRadioButtonProxy : RadioButtonProxy
    {
        RibbonRadioButton ribbonRadioButton;
        /// <summary>
        /// Unlike the static channels used by other proxies, each instance here creates its own
        /// debug channel.
        /// </summary>
        private FtDebug debug = new FtDebug("RibbonRadioButtonProxy");

        public RibbonRadioButtonProxy(NetTestDomainImplementation domain, IChannel channel, Object theTestObject)
            : base(domain, channel, theTestObject)
        {
            if (theTestObject is RibbonRadioButton)
            {
                ribbonRadioButton = theTestObject as RibbonRadioButton;
            }
        }

        /// <summary>
        /// A label that is null or only whitespace falls back to the base name. Otherwise the label
        /// goes through ProxyUtilities.GetIdentifier with 128 as the limit argument.
        /// </summary>
        public override string GetDescriptiveName()
        {
            String text = ribbonRadioButton.Label;

            if ((text == null) || (text.Trim().Length == 0))
            {
                return base.GetDescriptiveName();
            }
            return ProxyUtilities.GetIdentifier(text, 128);
        }

        public override object GetProperty(string propertyName)
        {
            // Only a null label falls through, so an empty Label is still returned as the Text
            // property.
            if (propertyName.Equals("Text"))
            {
                string text = ribbonRadioButton.Label;
                if (text != null)
                {
                    return text;
                }
            }
            return base.GetProperty(propertyName);
        }

        public override ITestData GetTestData(string testDataType)
        {
            // Only textcontent and content are built from the label here; every other type goes
            // straight to the base.
            if (!testDataType.Equals("textcontent") && !testDataType.Equals("content"))
            {
                return base.GetTestData(testDataType);
            }

            String text = null;
            String content = ribbonRadioButton.Label;
            text = content;
            // The list starts with the label, followed by the base content data, which is
            // requested with true for textcontent and false for content. For example, label "Left"
            // with base data {"x"} gives the elements "Left" and "x". The list is copied into a
            // String array, because TestDataElementList is built from that array.
            if (content != null && text.Trim().Length > 0)
            {
                ITestData testData = null;
                ArrayList argList = new ArrayList();
                argList.Add(text);

                Object[] contentData = null;
                if (testDataType.Equals("textcontent"))
                {
                    contentData = base.GetContentData(true);
                }
                else if (testDataType.Equals("content"))
                {
                    contentData = base.GetContentData(false);
                }
                if (contentData != null)
                {    //append these to the text
                    argList.AddRange(contentData);
                }

                if (argList.Count > 0)
                {
                    contentData = new String[argList.Count];
                    argList.CopyTo(contentData);
                }

                testData = new TestDataList(new TestDataElementList(contentData));
                return testData;
            }
            else
            {
                // The verbose trace is written only when FtDebug.DEBUG is on, and the base test
                // data is returned either way.
                if (FtDebug.DEBUG)
                {
                    debug.verbose("Button's label null or empty , will get testdata from base");
                }
                return base.GetTestData(testDataType);
            }
        }
    }
}
