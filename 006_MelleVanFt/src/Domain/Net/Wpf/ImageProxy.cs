/*
 * Proxy for a WPF Image. It reports the role "Image", is always mapped, and exposes the Source
 * property as a string. It offers an image-filename test data type and names the control from its
 * tag when one exists. Mouse events are not handled on the image itself but passed up to an
 * ancestor's proxy.
 */
using System.Collections;
using MelleVan.Ft;
using MelleVan.Ft.Script;
using MelleVan.Ft.Vp;
using MelleVan.Ft.Vp.Impl;
using MelleVan.Ft.Domain;


using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using MelleVan.Ft.Services;
using MelleVan.Ft.Util;

namespace MelleVan.Ft.Domain.Net.Wpf
{
    using Object = System.Object;
    [ThreadingModelAttribute(ThreadingModel.Any)]
    public class ImageProxy : FrameworkElementProxy
    {
        protected const string SOURCEPROPERTY = "Source";

        public ImageProxy(NetTestDomainImplementation domain, IChannel channel, Object theTestObject)
            : base(domain, channel, theTestObject)
        { }

        public override void ProcessMouseEvent(IMouseActionInfo action)
        {
            // Walks up the tree from the image's parent, checking only Visual ancestors, and stops
            // at the first whose proxy should be mapped.
            DependencyObject curobj = WpfUtil.GetParent((DependencyObject)theTestObject);
            ProxyTestObject par = null;
            while (curobj != null)
            {
                if (curobj is Visual)
                {
                    par = domain.GetProxy(curobj, channel);

                    // If no ancestor qualifies, par keeps the proxy of the last Visual checked,
                    // and that proxy still receives the event. The event is dropped only when
                    // there is no Visual ancestor at all.
                    if (par.ShouldBeMapped())
                        break;
                }

                curobj = WpfUtil.GetParent(curobj);
            }
            if (par != null)
                par.ProcessMouseEvent(action);
        }

        // Returns the registry role associated with this proxy.
        public override string GetRole()
        {
            return "Image";
        }

        // Should this type be mapped?
        public override bool ShouldBeMapped()
        {
            return true;
        }

        // Returns the value of a specified property.
        public override Object GetProperty(string propertyName)
        {
            Object val = null;
            if (propertyName.Equals(SOURCEPROPERTY))
            {
                val = ((System.Windows.Controls.Image)theTestObject).Source;
                // Returns the string form of the ImageSource rather than the object itself.
                return val.ToString();
            }
            return base.GetProperty(propertyName);
        }

        // Get the test data types that this proxy supports.
        public override System.Collections.Hashtable GetTestDataTypes()
        {
            System.Collections.Hashtable testDataTypes = base.GetTestDataTypes();
            // Extends the base table, so inherited test data types stay available.
            testDataTypes.Add(TESTDATA_IMAGE_FILENAME, TESTDATA_IMAGE_FILENAME_DESCRIPTION);
            return testDataTypes;
        }

        // Called to get specific test data from the object
        public override ITestData GetTestData(string testDataType)
        {
            String strSource = ((System.Windows.Controls.Image)theTestObject).Source.ToString();
            int index = strSource.LastIndexOf(Path.AltDirectorySeparatorChar);
            strSource = strSource.Substring(index + 1);
            return new TestDataText(strSource);
        }

        public override string GetDescriptiveName()
        {
            string imagename = GetTagForImage((System.Windows.Controls.Image)theTestObject);
            // An image with no tag, or an empty one, gets the base class's descriptive name.
            if (imagename == null || imagename.Length == 0)
                return base.GetDescriptiveName();
            return ProxyUtilities.GetIdentifier(imagename, 128);
        }
    }

}
