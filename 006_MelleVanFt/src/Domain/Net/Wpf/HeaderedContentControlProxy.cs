/*
 * Exposes WPF headered content controls to the test domain. It reports their header and content as
 * children, offers header text as test data, a HeaderText property and a descriptive name, and
 * treats header text or images as subitems. The constructor caches the typed control in
 * myTestObject, which the members read. Header inspection goes through GetHeaderData, where
 * textOnly chooses between text values and all header values. Subitem lookup, whether at a point
 * or by description, goes through helpers inherited from the base class.
 */
using System;
using System.Collections;
using System.Drawing;

using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Ink;

using MelleVan.Ft.Domain;
using MelleVan.Ft.Domain.Net;
using MelleVan.Ft.Script;
using MelleVan.Ft.Util;
using MelleVan.Ft.Vp;
using MelleVan.Ft.Vp.Impl;

using ACCESS=System.Windows.Automation;

namespace MelleVan.Ft.Domain.Net.Wpf
{
    using Object = System.Object;
    [ThreadingModelAttribute(ThreadingModel.SingleThreaded)]
    public class HeaderedContentControlProxy : ContentControlProxy
    {
        // properties
        const string HEADERTEXT_PROPERTY = "HeaderText";

        /// <summary>
        /// Same object as theTestObject, cast once. The constructor throws InvalidCastException if
        /// the object is not a HeaderedContentControl.
        /// </summary>
        HeaderedContentControl myTestObject;

        public HeaderedContentControlProxy(NetTestDomainImplementation domain, IChannel channel, Object theTestObject)
                            : base(domain, channel, theTestObject)
        {
            this.myTestObject = (HeaderedContentControl)theTestObject;
        }

        /// <summary>
        /// Only a header or content that is a Visual gets its own proxy, so a plain string header,
        /// for example, is skipped. When neither qualifies, the base class's children are returned
        /// instead.
        /// </summary>
        public override ProxyTestObject[] GetChildren()
        {
            // Header and Content are both childeren of this object.
            ArrayList children = new ArrayList();
            ProxyTestObject[] objects = null;
            
            if (myTestObject.HasHeader && (myTestObject.Header is Visual)) {
                children.Add(domain.GetProxy(myTestObject.Header, channel));
            }
            if (myTestObject.HasContent && (myTestObject.Content is Visual)) {
                children.Add(domain.GetProxy(myTestObject.Content, channel));
            }
            if (children.Count > 0) {
                objects = new ProxyTestObject[children.Count];
                children.CopyTo(objects);
            }
            else {
                objects = base.GetChildren();
            }
            return objects;
        }

        public override System.Collections.Hashtable GetTestDataTypes()
        {
            Hashtable types = base.GetTestDataTypes();

            types.Add(TESTDATA_HEADER_TEXT, TESTDATA_HEADER_TEXT_DESCRIPTION);
            types.Add(TESTDATA_HEADER, TESTDATA_HEADER_DESCRIPTION);

            return types;
        }

        public override ITestData GetTestData(String testDataType)
        {
            ITestData testData = null;
            UIElementProxy.debug.Debug("getting testdata: " + testDataType);
            // A null type skips the switch and goes straight to the base class.
            if (testDataType != null) {
                switch (testDataType)
                {
                    case TESTDATA_HEADER:
                        // Passing false requests every header value, while the
                        // TESTDATA_HEADER_TEXT case passes true for text only.
                        object[] values = this.GetHeaderData(false);
                        testData = new TestDataList(new TestDataElementList(values));
                        break;
                    case TESTDATA_HEADER_TEXT:
                        object[] text = this.GetHeaderData(true);
                        testData = new TestDataList(new TestDataElementList(text));
                        break;
                    default:
                        testData = base.GetTestData(testDataType);
                        break;
                }
            }
            else {
                testData = base.GetTestData(testDataType);
            }
            return testData;
        }

        /// <summary>
        /// Virtual so subclasses can supply header values from a different source.
        /// </summary>
        virtual protected string[] GetHeaderData(bool textOnly)
        {
            return GetHeaderData(myTestObject, textOnly);
        }

        /// <summary>
        /// HeaderText is answered from the header text, and every other name goes to the base
        /// class.
        /// </summary>
        public override object GetProperty(string propertyName)
        {
            object value = null;

            switch (propertyName)
            {
                case HEADERTEXT_PROPERTY:
                    value = getHeaderProperty();
                    break;
                default:
                    value = base.GetProperty(propertyName);
                    break;
            }

            return value;
        }

        /// <summary>
        /// process property type request
        /// </summary>
        string getHeaderProperty()
        {
            string text = string.Empty;

            // One value is returned as is, and several are wrapped and joined, e.g. ["File",
            // "Open"] gives "<File><Open>". A null or empty array gives an empty string.
            object[] texts = GetHeaderData(true);
            if (texts != null) {
                if (texts.Length == 1) {
                    text = texts[0].ToString();
                }
                else {
                    for (int i = 0; i < texts.Length; i++) {
                        text += string.Format("<{0}>", texts[i]);
                    }
                }
            }
            return text;
        }

        /// <summary>
        /// Returns null when the control has no header.
        /// </summary>
        protected override Subitem GetSubitemAtPoint(System.Windows.Point screenPt)
        {
            Subitem subitem = null;
            if (myTestObject.HasHeader) {
                System.Windows.Controls.Image image = null;
                // InputHitTest works in control coordinates, so the screen point is converted
                // first.
                System.Windows.Point controlPt = myTestObject.PointFromScreen(screenPt);
                IInputElement obj = myTestObject.InputHitTest(controlPt);
                // Check to see if the control is an element and find is a visual or content element...
                if (obj is System.Windows.FrameworkElement) {
                    Object elementOfInterest = myTestObject.Header;
                    // A hit is only recognized when the TextBlock or Image is a direct child of a
                    // Panel header. Nested elements, or a header that is not a Panel, fall through
                    // to the generic lookup below.
                    if (obj is System.Windows.Controls.TextBlock) {
                        if (elementOfInterest is Panel) {
                            Panel panel = (Panel)elementOfInterest;
                            // A matching TextBlock yields a Text subitem straight away.
                            if (panel.Children.Contains((TextBlock)obj)) {
                                subitem = new Text(((TextBlock)obj).Text);
                            }
                        }
                    }
                    else if (obj is System.Windows.Controls.Image) {
                        if (elementOfInterest is Panel) {
                            Panel panel = (Panel)elementOfInterest;
                            if (panel.Children.Contains((System.Windows.Controls.Image)obj)) {
                                image = (System.Windows.Controls.Image)obj;
                            }
                        }
                    }
                }
                else if (obj is FrameworkContentElement) {
                    // Content Elements aren't visual, so don't check for point intersection
                }
                // Falls back to describing the header as a whole.
                if (subitem == null) {
                    subitem = GetSubitemInHeaderedContentControl(myTestObject);
                    // if subitem is Image and image isn't null then
                    // header contains image
                    if ((subitem != null) && (subitem is MelleVan.Ft.Script.Image) && (image != null)) {
                        // When the generic lookup reports an image and an image was hit, the
                        // result is replaced by one tagged from that specific image.
                        String tag = GetTagForImage(image);
                        subitem = new MelleVan.Ft.Script.Image(tag);
                    }
                }
            }
            return subitem;
        }

        /// <summary>
        /// Discover the "name" of this item, either via the header, otherwise use base implementation
        /// The text value used to create this identifier is limited to 128 characters and converted to 
        /// VbScript rules governing identifier naming.
        /// </summary>
        public override string GetDescriptiveName()
        {
            // Only the first header value is used.
            string headerText = null;
            object[] values = this.GetHeaderData(true);
            if ((values != null) && (values.Length > 0)) {
                headerText = values[0].ToString();
            }

            // Null or whitespace-only header text falls back to the base name.
            if ((headerText == null) || (headerText.Trim().Length == 0)) {
                return base.GetDescriptiveName();
            }

            return ProxyUtilities.GetIdentifier(headerText, 128);
        }

        protected override WpfSubitemInfo FindSubitem(Subitem subitem)
        {
            WpfSubitemInfo subitemInfo = null;

            // A Header wrapping Text or Image is resolved within this control. A Header wrapping
            // anything else yields null rather than reaching the base class.
            if (subitem is Header) {
                Subitem test = ((Header)subitem).GetHeader();
                if (test is Text ||
                    test is MelleVan.Ft.Script.Image)
                {
                    subitemInfo = FindSubitemInfoInHeaderedContentControl(myTestObject, subitem);
                }
            }
            else {
                subitemInfo = base.FindSubitem(subitem);
            }

            return subitemInfo;
        }
    }
}
