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
    /// Summary description for SAPGuiToolbarProxy.
    /// </summary>
    public class SAPGuiToolbarProxy : SAPGuiVContainerProxy
    {
        /// <summary>
        /// Test object class handed out by GetTestObjectClassName.
        /// </summary>
        public const string OBJECT_CLASSNAME = "SAPGuiToolbarTestObject";
        /// <summary>
        /// Object class name reported by GetObjectClassName, overriding whatever the base would
        /// report.
        /// </summary>
        public const string CLASSNAME = "SAPGuiToolbar";

        protected const string TESTDATA_LIST = "list";

        protected readonly string TESTDATA_LIST_DESCRIPTION =
            Message.Fmt("sap.control.datavp_list");

        /// <summary>
        /// Construct the Proxy
        /// </summary>
        /// <param name="domain"></param>
        /// <param name="channel"></param>
        /// <param name="theTestObject"></param>
        public SAPGuiToolbarProxy(SAPTestDomainImplementation domain, IChannel channel, object theTestObject)
            : base(domain, channel, theTestObject)
        {
            // Runs once for each proxy instance.
            this.Log("SAPToolbar Proxy created :");
        }

        /// <summary>
        /// Overridden, always return true, we should always map a Toolbar
        /// </summary>
        /// <returns></returns>
        public override bool ShouldBeMapped()
        {
            return true;
        }

        public override string GetTestObjectClassName()
        {
            return OBJECT_CLASSNAME;
        }


        public override string GetObjectClassName()
        {
            return CLASSNAME;
        }

        /// <summary>
        ///Get the role that the proxy should pass to the TestObject being created.
        /// </summary>
        /// <returns></returns>
        public override string GetRole()
        {
            return "GuiToolbar";
        }

        /// <summary>
        /// Get the datatypes that we support for getting and setting via the testdatamethods
        /// </summary>
        /// <returns></returns>
        public override Hashtable GetTestDataTypes()
        {
            // Only the "list" test data type is offered for a toolbar.
            Hashtable hashTable = new HashtableEx();
            hashTable.Add(TESTDATA_LIST, TESTDATA_LIST_DESCRIPTION);

            return hashTable;
        }

        /// <summary>
        /// list: the descriptive name of each item of the toolbar (its text, else its tooltip,
        /// ...), in order.
        /// </summary>
        public override ITestData GetTestData(string testDataType)
        {
            if (testDataType == TESTDATA_LIST)
            {
                ProxyTestObject[] items = GetChildren();
                object[] names = new object[items.Length];
                for (int i = 0; i < items.Length; i++)
                {
                    names[i] = items[i].GetDescriptiveName();
                }
                return new TestDataList(new TestDataElementList(names));
            }
            return base.GetTestData(testDataType);
        }
    }

}
