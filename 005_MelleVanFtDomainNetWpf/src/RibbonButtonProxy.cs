/*
 * Adapts a WPF RibbonButton for recording and playback by reading its Label where ButtonBaseProxy
 * would use generic text and content. GetProperty, GetDescriptiveName and GetTestData each try the
 * Label first and fall back to the base class when it is null (and, for the latter two, when it is
 * blank). If the button's parent control is a RibbonSplitButton or RibbonSplitMenuItem, mouse
 * events go to that parent's proxy, so the action is recorded against the composite control. The
 * button is mapped only when its parent control is a RibbonControl.
 */
using System;
using MelleVan.Ft;
using MelleVan.Ft.Sys;
using MelleVan.Ft.Util;
using MelleVan.Ft.Domain;
using MelleVan.Ft.Script;
using MelleVan.Ft.Value;
using MelleVan.Ft.Vp;
using MelleVan.Ft.Vp.Impl;
using System.Collections;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Controls.Ribbon;
using MelleVan.Ft.Domain.Net.Wpf;
namespace MelleVan.Ft.Domain.Net.Wpf
{
    using Object = System.Object;
    /// <summary>
    /// RibbonButtonProxy - This proxy represents a RibbonButton of the target
    /// </summary>
    [ThreadingModel(ThreadingModel.APARTMENT)]
    class RibbonButtonProxy : ButtonBaseProxy
    {
        /// <summary>
        /// Null when the proxied object is not a RibbonButton, because it is assigned with an 'as'
        /// cast; the members below read it directly.
        /// </summary>
        private RibbonButton ribbonButton;
        private FtDebug dbg = new FtDebug("RibbonButtonProxy");
        /// <summary>
        /// Constructs a RibbonButtonProxy, called from NetTestDomainImplementation
        /// </summary>
        public RibbonButtonProxy(NetTestDomainImplementation domain, IChannel channel, Object theTestObject)
            : base(domain, channel, theTestObject)
        {
            ribbonButton = theTestObject as RibbonButton;
        }



        /// <summary>
        /// Get the value of the specified property from the object.
        /// </summary>
        /// <param name="propertyName">The name of the property whose value is required</param>
        /// <returns>The value of the property, or null if no such property</returns>
        public override Object GetProperty(string propertyName)
        {
            //If it is a "Text" property , return Label
            if (propertyName.Equals("Text"))
            {
                // Only the Text property is redirected. A null Label falls through to the base
                // lookup, but an empty or blank Label is returned as it is.
                String labelStr = ribbonButton.Label;
                if (labelStr != null)
                {
                    return labelStr;
                }
            }
            return base.GetProperty(propertyName);
        }



        /// <summary>
        /// Uses the Label when it has at least one non-whitespace character and passes it through
        /// ProxyUtilities.GetIdentifier. A null, empty or all-blank Label falls back to the base
        /// class name.
        /// </summary>
        public override String GetDescriptiveName()
        {
            String labelStr = ribbonButton.Label;
            if (labelStr == null || labelStr.Trim().Length == 0)
                return base.GetDescriptiveName();
            else
                return ProxyUtilities.GetIdentifier(labelStr, 128);
        }

        public override string GetRole()
        {
            return "Button";
        }

        public override ITestData GetTestData(string testDataType)
        {
            // Both 'textcontent' and 'content' build a list whose first element is the Label,
            // followed by the base content data: GetContentData(true) for 'textcontent' and
            // GetContentData(false) for 'content'. For example, Label 'Paste' with base data
            // {'Ctrl+V'} gives the list ['Paste', 'Ctrl+V']. Other data types, and a null or blank
            // Label, go straight to the base class.
            if (testDataType.Equals("textcontent") || testDataType.Equals("content"))
            {
                String data = null;
                String label = ribbonButton.Label;
                data = label;
                if (label != null && data.Trim().Length > 0)
                {
                    ITestData testData = null;
                    ArrayList testDataElements = new ArrayList();
                    testDataElements.Add(data);
                    object[] testDataContent = null;
                    if (testDataType.Equals("textcontent"))
                    {
                        testDataContent = base.GetContentData(true);
                    }
                    else if (testDataType.Equals("content"))
                    {
                        testDataContent = base.GetContentData(false);
                    }
                    if (testDataContent != null)
                        testDataElements.AddRange(testDataContent);


                    // The list always holds at least the Label here, so this copy always runs and
                    // replaces the object array from GetContentData with a string array.
                    if (testDataElements.Count > 0)
                    {
                        //copy the arraylist to string[]
                        testDataContent = new String[testDataElements.Count];
                        testDataElements.CopyTo(testDataContent);
                    }
                    testData = new TestDataList(new TestDataElementList(testDataContent));
                    return testData;
                }
                else
                {
                    if (FtDebug.DEBUG)
                        dbg.verbose("Button's label null or empty , will get testdata from base");
                    return base.GetTestData(testDataType);
                }
            }

            return base.GetTestData(testDataType);
        }

        public override void ProcessMouseEvent(IMouseActionInfo action)
        {

            //Find out if its an subbutton of ribbonsplitbutton OR a menu item of a ribbonsplit menu item - if yes then let that proxy process the mouse event instead of this button proxy

            if (FtDebug.DEBUG)
                UIElementProxy.debug.verbose("ProcessMouseEvent Called ");
            // When the parent control is a split button or split menu item, the event is handed to
            // that parent's proxy instead of being processed by this button proxy.
            DependencyObject parentControl = GetParentControl(ribbonButton);
            if (parentControl is RibbonSplitButton || parentControl is RibbonSplitMenuItem)
            {
                ProxyTestObject parentTO = null;
                parentTO = domain.GetProxy(parentControl, channel);
                if (parentTO != null)
                {
                    if (FtDebug.DEBUG)
                        dbg.verbose("ParentTO " + parentTO.GetType().ToString() + " going to process the mouseevent");
                    parentTO.ProcessMouseEvent(action);
                }
                else
                {
                    // If the domain returns no proxy for the parent, the event is dropped: it is
                    // neither forwarded nor processed here.
                    if (FtDebug.DEBUG)
                        dbg.warning("ParentTO is null , the mouseevent will not be processed ");
                }
            }
            else
            {
                if (FtDebug.DEBUG)
                    dbg.verbose("I will process the mouseevent myself");
                base.ProcessMouseEvent(action);
            }

        }
        /// <summary>
        /// Returns true only for a parent control that is a RibbonControl; a null parent or any
        /// other type returns false.
        /// </summary>
        public override bool ShouldBeMapped()
        {
            Control control = GetParentControl(ribbonButton);
            if (FtDebug.DEBUG)
                UIElementProxy.debug.verbose("ribbonButton- in shouldbemapped.Parent control " + (control != null ? control.GetType().ToString() : "<NULL>"));
            if (control is RibbonControl)
                return true;
            else
                return false;


        }
    }
}
