/*
 * Wraps an SAP GUI tab strip for the test framework. It reports a fixed test object class and
 * role, always asks to be mapped, and adds two read-only properties, LeftTab and SelectedTab,
 * whose values are proxies for the tab objects the strip reports. Tabs are found by walking
 * GetChildren and keeping only SAPGuiTabProxy instances. SelectTab matches these by text, and the
 * tab list test data reads them in order. Writes to the two tab properties are refused, and every
 * other property name and test data type falls through to the container base class.
 */
using System;
using System.Collections;

using Interop.SAPScripting;

using MelleVan.Ft;
using MelleVan.Ft.Domain;
using MelleVan.Ft.Domain.Translators.Ctu;
using MelleVan.Ft.Sys;
using MelleVan.Ft.Util;
using MelleVan.Ft.Vu;
using MelleVan.Ft.Vp;
using MelleVan.Ft.Vp.Impl;
using MelleVan.Ft.Mapping;
using ArgumentException = System.ArgumentException;
using ArgumentNullException = System.ArgumentNullException;
using Process=System.Diagnostics.Process;
using SystemException = System.SystemException;

namespace MelleVan.Ft.Domain.SAP
{
    /// <summary>
    /// Summary description for SAPGuiTabStripProxy.
    /// </summary>
    public class SAPGuiTabStripProxy : SAPGuiVContainerProxy
    {
        /// <summary>
        /// These strings are the keys in GetNonValueProperties and the cases in GetProperty and
        /// SetProperty, so all three must stay in step.
        /// </summary>
        protected const string PROPERTY_LEFTTAB = "LeftTab";
        protected const string PROPERTY_SELECTEDTAB = "SelectedTab";

        /// <summary>
        /// GetTestDataTypes offers exactly these two keys and GetTestData switches on them, so a
        /// new type must be added in both places.
        /// </summary>
        protected const string TESTDATA_LIST = "tab list";
        protected const string TESTDATA_SELECTED = "selected";

        /// <summary>
        /// The descriptions are looked up through Message.Fmt once per proxy instance, when the
        /// fields are initialised.
        /// </summary>
        protected readonly string TESTDATA_LIST_DESCRIPTION =
            Message.Fmt("sap.tabstrip.datavp_list");
        protected readonly string TESTDATA_SELECTED_DESCRIPTION =
            Message.Fmt("sap.tabstrip.datavp_selected");

        /// <summary>
        /// Construct the proxy 
        /// </summary>
        /// <param name="domain"></param>
        /// <param name="channel"></param>
        /// <param name="theTestObject"></param>
        public SAPGuiTabStripProxy(SAPTestDomainImplementation domain, IChannel channel, object theTestObject)
            : base(domain, channel, theTestObject)
        {
        }

        public override string GetTestObjectClassName()
        {
            return "SAPGuiTabStripTestObject";
        }

        /// <summary>
        /// Gets the test object role.
        /// </summary>
        /// <returns></returns>
        public override string GetRole()
        {
            return "PageTabList";
        }

        /// <summary>
        /// Overridden to always return true, we should always map a TabStrip
        /// </summary>
        /// <returns></returns>
        public override bool ShouldBeMapped()
        {
            return true;
        }

        /// <summary>
        /// Gets the readonly properties.
        /// </summary>
        /// <returns></returns>
        public override Hashtable GetNonValueProperties()
        {
            // Extends the base set with the two tab properties; Hashtable.Add throws
            // ArgumentException if the base set already holds either key.
            Hashtable readonlyProperties = base.GetNonValueProperties();
            readonlyProperties.Add(PROPERTY_LEFTTAB, GetPropertyInternal(PROPERTY_LEFTTAB));
            readonlyProperties.Add(PROPERTY_SELECTEDTAB, GetPropertyInternal(PROPERTY_SELECTEDTAB));
            return readonlyProperties;
        }

        /// <summary>
        /// LeftTab and SelectedTab give the proxies of those tabs.
        /// </summary>
        public override object GetProperty(string propertyName)
        {
            switch (propertyName)
            {
                case PROPERTY_LEFTTAB:
                    // Both cases cast the wrapped object to GuiTabStrip and pass the tab object it
                    // returns to the domain, so the caller gets a proxy rather than the raw SAP
                    // object.
                    return domain.GetProxy(((GuiTabStrip)theTestObject).LeftTab, GetChannel());
                case PROPERTY_SELECTEDTAB:
                    return domain.GetProxy(((GuiTabStrip)theTestObject).SelectedTab, GetChannel());
            }
            return base.GetProperty(propertyName);
        }

        /// <summary>
        /// Override to throw PropertyAccessException if trying to 
        /// set a readonly propery.
        /// </summary>
        /// <param name="propertyName"></param>
        /// <param name="val"></param>
        public override void SetProperty(string propertyName, object val)
        {
            switch (propertyName)
            {
                // Both tab properties are read-only; the exception message names the property as
                // ClassName.PropertyName.
                case PROPERTY_LEFTTAB:
                case PROPERTY_SELECTEDTAB:
                    throw new PropertyAccessException(
                        String.Format("{0}.{1}", GetObjectClassName(), propertyName));
                default:
                    base.SetProperty(propertyName, val);
                    break;
            }
        }

        /// <summary>
        /// Selects the first tab whose text is tabText.
        /// </summary>
        public void SelectTab(string tabText)
        {
            // Only SAPGuiTabProxy children are considered, in the order GetChildren returns them.
            // The first whose Text equals tabText is selected and the method returns. The
            // comparison is case-sensitive, and a null tabText throws as soon as a tab child is
            // reached.
            foreach (ProxyTestObject child in GetChildren())
            {
                if (child is SAPGuiTabProxy && tabText.Equals(child.GetProperty(PROPERTY_TEXT)))
                {
                    ((SAPGuiTabProxy)child).Select();
                    return;
                }
            }
            // Reached when no tab text matches, including when the strip has no tab children at
            // all.
            throw new SubitemNotFoundException(tabText);
        }

        public override Hashtable GetTestDataTypes()
        {
            Hashtable hashTable = new HashtableEx();
            hashTable.Add(TESTDATA_LIST, TESTDATA_LIST_DESCRIPTION);
            hashTable.Add(TESTDATA_SELECTED, TESTDATA_SELECTED_DESCRIPTION);

            return hashTable;
        }

        /// <summary>
        /// tab list: the texts of the tabs, in order; selected: the text of the selected tab.
        /// </summary>
        public override ITestData GetTestData(string testDataType)
        {
            switch (testDataType)
            {
                case TESTDATA_LIST:
                    // Non-tab children are skipped, so for the children tab A, another control,
                    // tab B, the list is [A, B].
                    ArrayList texts = new ArrayList();
                    foreach (ProxyTestObject child in GetChildren())
                    {
                        if (child is SAPGuiTabProxy)
                            texts.Add(child.GetProperty(PROPERTY_TEXT));
                    }
                    return new TestDataList(new TestDataElementList(texts.ToArray()));
                case TESTDATA_SELECTED:
                    // The as cast gives null when the property yields no proxy, and then an empty
                    // list is returned instead of a one-item list.
                    ProxyTestObject selected = GetPropertyInternal(PROPERTY_SELECTEDTAB) as ProxyTestObject;
                    return new TestDataList(new TestDataElementList(selected == null ? new object[0] : new object[] { selected.GetProperty(PROPERTY_TEXT) }));
            }
            return base.GetTestData(testDataType);
        }
    }
}
