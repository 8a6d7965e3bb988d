/*
 * Wraps a toolbar object in a Siebel test domain so that scripts can query it and act on its
 * items. Each item operation takes the wrapper's ODS identifier and sends a named request to the
 * application, using either the inherited Submit or the CAS info provider's Submit. Item-level
 * methods first confirm through IsControlExists that the item is present. IsEnabled relies on
 * GetRepositoryNameByIndex and IsControlEnabled. Script calls to Click are redirected to
 * PerformAction.
 */
using System;
using System.Collections;
using MelleVan.Ft.Util;
using MelleVan.Ft.Vp;
using MelleVan.Ft.Vp.Impl;
using MelleVan.Ft.Sys;
using MelleVan.Ft.Script;


namespace MelleVan.Ft.Domain.Siebel
{
    using Object = System.Object;
    public class SiebToolbarProxy : SiebelObjectProxy
    {
        /// <summary>
        /// Key for the only test data type this proxy builds itself; GetTestData switches on this
        /// same value, so the two must stay equal.
        /// </summary>
        protected const string TESTDATA_LIST = "list";

        protected readonly string TESTDATA_LIST_DESCRIPTION = Message.Fmt("siebel.control.datavp_listelements");

        public SiebToolbarProxy(SiebelTestDomainImplementation domain, IChannel channel, object theObject)
            : base(domain, channel, theObject)
        {
            Log("SiebToolbarProxy created:" + this.GetObjectClassName());
        }


        public override string GetTestObjectClassName() // something platform independent for tester to use.
        {
            return MelleVan.Ft.Domain.Siebel.SiebToolbarProxy.SIEBTOOLBAROBJECT_CLASSNAME;
        }

        public override string GetRole()
        {
            return "ToolBar";
        }

        /// <summary>
        /// The toolbar counts as enabled exactly when its first item is enabled. Any exception
        /// gives false. For example, a toolbar whose Count is 0 makes index 0 out of range, so
        /// GetRepositoryNameByIndex throws and IsEnabled returns false.
        /// </summary>
        public override bool IsEnabled()
        { 
            try 
            {
                String strRepositoryName = GetRepositoryNameByIndex(0);
                return IsControlEnabled(strRepositoryName);
            }
            catch (Exception ex)
            {
                Log("SiebToolbarProxy.IsEnabled() Exception:" + ex.ToString());
                return(false);
            }
        }

        public override bool IsShowing()
        {
            return true;
        }

        /// <summary>
        /// Only the method name is changed and the arguments pass through as they are, so a script
        /// call such as Click("X") runs PerformAction("X") below, with its existence check.
        /// </summary>
        protected override MethodSpecification GetMethodSpecification( string method, object[] args, ScriptCommandFlags flags)
        {
            if (method == "Click")
            {
                method = "PerformAction";
            }
              
            return base.GetMethodSpecification(method, args, flags);
        }


        public override Hashtable GetTestDataTypes()
        {
            Hashtable testDataTypes = new HashtableEx();
            testDataTypes.Add(TESTDATA_LIST, TESTDATA_LIST_DESCRIPTION);
            return testDataTypes;       
        }


        /// <summary>
        /// Returns null when the wrapper is missing, when the "list" query fails or when the type
        /// is not "list".
        /// </summary>
        public override ITestData GetTestData(string testDataType)
        {
            Log("GetTestData - " + testDataType);
            SiebelWrapperObject theWObject = theTestObject as SiebelWrapperObject;
            if ( theWObject == null )
                return null;
            string testObjectOID = theWObject.ODS;
               
            ITestData dataItem = null;
            GetDataMethods();
            object queryResult = null;
            string errorMessage = null;
            int result = -1;
            
            switch (testDataType)
            {
                // return array
                case TESTDATA_LIST:
                    // A reply counts as success only when the status is 0, the error message is
                    // null or empty and a result object came back.
                    result = SiebelInfoProviderHelper.GetSiebelCASInfoProvider().Submit(testObjectOID, "GetData", null, out queryResult, out errorMessage);
                    if ((result == 0) && ((errorMessage == String.Empty) || (errorMessage == null)) && (queryResult != null))
                    {
                        // The reply is read as a two-dimensional array and flattened row by row.
                        // With upper bounds 1 and 2, the cells are visited in the order [0,0],
                        // [0,1], [0,2], [1,0] and so on. Cells that are not strings are skipped,
                        // so the list can hold fewer than rows times columns entries.
                        object[,] temp_queryResult = queryResult as object[,];
                        ArrayList temp = new ArrayList();
                        // Upper bound plus one gives the row count, because the loop starts at
                        // index 0.
                        int arrLength = temp_queryResult.GetUpperBound(0);
                        int cycleCount = arrLength + 1;
                        int j;
                        for (int i = 0; i < cycleCount; i++)
                        {
                            for (j = 0; j <= temp_queryResult.GetUpperBound(1); j++)
                            {
                                if (temp_queryResult[i, j] is string)
                                {
                                    temp.Add(temp_queryResult[i, j] as string);
                                }
                            }
                        }
                        dataItem = new TestDataList(new TestDataElementList(temp.ToArray()));
                    }
                    break;
                default:
                    base.GetTestData(testDataType);
                    break;
            }
            return dataItem;
        }

        /// <summary>
        /// Throws SiebelItemNotFoundException for an unknown item. Otherwise it sends a "Click"
        /// request that carries the item name to the toolbar object.
        /// </summary>
        public void PerformAction( string ItemName )
        {
            if (!IsControlExists(ItemName))
            {
                throw new SiebelItemNotFoundException(String.Format("SiebToolbar.PerformAction(),Item {0} is not valid;", ItemName));
            }

            SiebelWrapperObject theWObject = theTestObject as SiebelWrapperObject;
            if ( theWObject == null )
            {
                Log("SiebToolbar::Click testObj is null. returning");
                return;
            }
            string TOOLBAROBJ_ID = theWObject.ODS;
            Submit(TOOLBAROBJ_ID, "Click",new object[]{ItemName});		
        }

        /// <summary>
        /// A null reply means the item does not exist. Any other reply is cast to bool, so a
        /// non-boolean reply throws InvalidCastException.
        /// </summary>
        public bool IsControlExists(string ItemRepositoryName)
        {
            SiebelWrapperObject theWObject = theTestObject as SiebelWrapperObject;
            if ( theWObject == null )
            {
                Log("SiebToolbar::IsControlExists testObj is null. returning");
                return false;
            }
            string TOOLBAROBJ_ID = theWObject.ODS;
            object result = Submit(TOOLBAROBJ_ID, "IsControlExists", new object[]{ItemRepositoryName});
            
            if (result == null) 
                return false;
			
            return (bool) result;
        }

        /// <summary>
        /// Valid indexes run from 0 to Count minus 1. With a Count of 3, index 3 throws and the
        /// message gives the range as [0..2].
        /// </summary>
        public string GetRepositoryNameByIndex( int Index )
        {
            int count;
            count = Convert.ToInt32(GetProperty("Count"));

            if ( Index < 0 || Index >= count )
            {
                throw new SiebelItemNotFoundException(String.Format("SiebToolbar.GetRepositoryNameByIndex(), Index {0} is not valid; Valid range is [0..{1}];", Index, count-1));
            }

            SiebelWrapperObject theWObject = theTestObject as SiebelWrapperObject;
            if ( theWObject == null )
            {
                Log("SiebToolbar::GetRepositoryNameByIndex testObj is null. returning");
                return null;
            }
            object result = null;
            string errorMessage = null;
            // The index is passed on its own, not in an argument array. The status and error
            // message returned here are ignored, so only a null result is treated as failure.
            SiebelInfoProviderHelper.GetSiebelCASInfoProvider().Submit(theWObject.ODS, "GetRepositoryNameByIndex", Index, out result, out errorMessage);
            if (result == null) 
                return null;
			
            return (string) result;
        }

        /// <summary>
        /// No existence check is done here, because the argument is a display name and
        /// IsControlExists takes a repository name. A null reply gives null.
        /// </summary>
        public string GetRepositoryName( string ItemUIName )
        {
            SiebelWrapperObject theWObject = theTestObject as SiebelWrapperObject;
            if ( theWObject == null )
            {
                Log("SiebToolbar::GetRepositoryName testObj is null. returning");
                return null;
            }
            string TOOLBAROBJ_ID = theWObject.ODS;
            object result = Submit(TOOLBAROBJ_ID, "GetRepositoryName", new object[]{ItemUIName});
            
            if (result == null) 
                return null;
			
            return (string) result;
        }

        /// <summary>
        /// Does the reverse of GetRepositoryName. An unknown repository name throws before any
        /// request is sent.
        /// </summary>
        public string GetUIName( string ItemRepositoryName )
        {
            if (!IsControlExists(ItemRepositoryName))
            {
                throw new SiebelItemNotFoundException(String.Format("SiebToolbar.GetUIName(), Item {0} is not valid;", ItemRepositoryName));
            }
            
            SiebelWrapperObject theWObject = theTestObject as SiebelWrapperObject;
            if ( theWObject == null )
            {
                Log("SiebToolbar::GetUIName testObj is null. returning");
                return null;
            }
            string TOOLBAROBJ_ID = theWObject.ODS;
            object result = Submit(TOOLBAROBJ_ID, "GetUIName", new object[]{ItemRepositoryName});
            
            if (result == null) 
                return null;
			
            return (string) result;
        }

        /// <summary>
        /// Throws for an unknown item. Otherwise the CAS provider is asked directly, and a null
        /// result is read as disabled, not as an error.
        /// </summary>
        public bool IsControlEnabled( string ItemRepositoryName )
        {
            if (!IsControlExists(ItemRepositoryName))
            {
                throw new SiebelItemNotFoundException(String.Format("SiebToolbar.IsControlEnabled(), Item {0} is not valid;", ItemRepositoryName));
            }
            
            SiebelWrapperObject theWObject = theTestObject as SiebelWrapperObject;
            if ( theWObject == null )
            {
                Log("SiebToolbar::IsControlEnabled testObj is null. returning");
                return false;
            }
            object result = null;
            string errorMessage = null;
            SiebelInfoProviderHelper.GetSiebelCASInfoProvider().Submit(theWObject.ODS, "IsControlEnabled", ItemRepositoryName, out result, out errorMessage);
            
            if (result == null) 
                return false;
			
            return (bool) result;
        }

        protected override Object[] GetPropertyNames()
        {
            return m_properties;
        }

        /// <summary>
        /// Names reported through GetPropertyNames. "Count" is also read by
        /// GetRepositoryNameByIndex to check its index range.
        /// </summary>
        private static object[] m_properties = new object[]{"ClassName","RepositoryName","UIName","Count"};
    }
}
