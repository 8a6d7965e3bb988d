using System;
using System.Collections;
using System.Drawing;
using MelleVan.Ft.Script;
using MelleVan.Ft.Vp;
using RFT = MelleVan.Ft.Object.Interfaces;
using RATIONAL = MelleVan.Ft.Script;
using RFTDOMAIN=MelleVan.Ft.Domain;
using System.Windows.Automation;
using System.Windows;
using MelleVan.Ft.Sys;
using MelleVan.Ft.Vp.Impl;

namespace MelleVan.Ft.Domain.UIA
{
    using Object = System.Object;
    /// <summary>
    /// Proxy for a UIA label; its text test data is the element's Name.
    /// </summary>
    public class TextProxy : AutomationElementProxy, INestedControl
    {
        public TextProxy(UIATestDomainImplementation domain, Object theTestObject) :
            base(domain, theTestObject)
        {
        }

        public override string GetRole()
        {
            return "Label";
        }

        /**
         * This should be overriden by subclasses to return true
         * for those ProxyTestObjects that should be part of a generated object map
         * by default, eg., only return true for TreeProxy, ButtonProxy etc,,
         * and not for those worker ProxyTestObject like MenuPopupProxy,TreeItemProxy which are meant to
         * be used for handling test actions.
         */
        public override bool ShouldBeMapped()
        {
            return true;
        }

        /// <summary>
        /// Returns no action arguments, so recorded actions on a label take no point.
        /// </summary>
        protected override ArrayList GetActionArgs(System.Drawing.Point point)
        {
            ArrayList list = new ArrayList();
            return list;
        }

        public override System.Collections.Hashtable GetTestDataTypes()
        {
            Hashtable dataTypes = base.GetTestDataTypes();
            dataTypes.Add(TESTDATA_TEXT, TESTDATA_TEXT_DESCRIPTION);
            return dataTypes;
        }

        public override ITestData GetTestData(string testDataType)
        {
            ITestData data = null;
            switch (testDataType)
            {
                case TESTDATA_TEXT:
                    data = new TestDataText(myTestObject.Current.Name);
                    break;
                default:
                    data = base.GetTestData(testDataType);
                    break;
            }

            return data;
        }


        /// <summary>
        /// Indicates whether this TextProxy has to be treatred as part of another control.
        /// For e.g when the Label is within the Header text of a Datagrid, it should be part of the Datagrid and has
        /// to be returned to the domain.
        /// </summary>
        /// <returns></returns>
        public ProxyTestObject UseNestedProxyForControl()
        {
            // A label inside a data grid cell is mapped as its enclosing data grid rather than as
            // itself.
            AutomationElement parent = UIAHelper.IsContainedInDataGridCell(myTestObject);
            if (parent != null)
            {
                AutomationElement element = UIAHelper.IsContainedInDataGrid(parent);

                return GetMappableProxy(element);

            }
            return null;

        }

    }
}
