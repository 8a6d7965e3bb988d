/*
 * Represents a task frame. It answers recording requests with one text test data type whose value
 * is the task's UIName property. It also forwards three lookups to the wrapped object's ODS: a
 * count of child objects of a class, a repository name by class and index, and a repository name
 * by class and UI name. Each lookup returns a sentinel (-1 or null) when the wrapper is missing or
 * the remote reply is null.
 */
using System;
using System.Collections;
using MelleVan.Ft.Vp;
using MelleVan.Ft.Vp.Impl;
using MelleVan.Ft.Util;
using MelleVan.Ft.Sys;

namespace MelleVan.Ft.Domain.Siebel {
    using Object = System.Object;
    

    public class SiebTaskProxy : SiebelObjectProxy {
        protected readonly string TESTDATA_TEXT_DESCRIPTION = Message.Fmt("siebel.task.datavp_text");

        public SiebTaskProxy(SiebelTestDomainImplementation domain, IChannel channel, object theObject)
            : base(domain, channel, theObject) {
            Log("SiebTaskProxy created:" + GetObjectClassName());
        }
        static object[] m_properties = { "ClassName", "RepositoryName", "UIName" };

        public override string GetTestObjectClassName() {
            return SIEBTASKOBJECT_CLASSNAME;
        }

        public override string GetRole() {
            return "Frame";
        }

        public override bool IsEnabled() {

            return true;
        }

        public override bool IsShowing() {

            return true;
        }


        /// <summary>
        /// Returns types of test data that have description set for each type.
        /// </summary>
        /// <returns>Hashtable of test data types supported by this proxy for recording</returns>
        public override Hashtable GetTestDataTypes() {
            // Logged on every call, unlike the other proxies' GetTestDataTypes.
            Log("GetTestDataTypes -");
            HashtableEx ht = new HashtableEx();

            ht.Add(TESTDATA_TEXT, TESTDATA_TEXT_DESCRIPTION);
            
            return ht;
        }
        
        /// <summary>
        /// Returns instance of TestData based on type of test data.
        /// </summary>
        /// <param name="testDataType"></param>
        /// <returns>New Instance of TestData.</returns>
        public override ITestData GetTestData(string testDataType) {

            // The test data type is not checked, so every request yields the same UIName text.
            ITestData td = null;
            Object o = GetProperty("UIName");
            // Expects UIName to be non-null; a null property value would make ToString throw.
            td = new TestDataText(o.ToString());
            return td;

        }

        /// <summary>
        /// Returns -1 both when the wrapper is missing and when the remote side replies null, so
        /// callers cannot tell these cases apart.
        /// </summary>
        public int GetClassCount(string ClassName) {

            SiebelWrapperObject wrappedObj = theTestObject as SiebelWrapperObject;

            if (null == wrappedObj) {
                Log("SiebTask::GetClassCount testObj is null. returning");
                return -1;
            }

            object val = Submit(wrappedObj.ODS, "GetClassCount", new object[] { ClassName });
            
			if (val == null) {
				return -1;
			}
			
			// Unboxing requires the reply to be a boxed int; any other type throws
			// InvalidCastException.
			return (int)val;
        }

        /// <summary>
        /// Sends both the class name and the index; Index is not range-checked here and is left to
        /// the remote side.
        /// </summary>
        public string GetRepositoryNameByIndex(string ClassName, int Index) {

            SiebelWrapperObject wrappedObj = theTestObject as SiebelWrapperObject;

            if (null == wrappedObj) {
                Log("SiebTask::GetRepositoryNameByIndex testObj is null. returning");
                return null;
            }

            object val = Submit(wrappedObj.ODS, "GetRepositoryNameByIndex", new object[] { ClassName, Index });
            
			if (val == null) {
				return null;
			}
			
			// A non-null reply that is not a string makes this cast throw.
			return (string)val;
        }

        /// <summary>
        /// Overload of the base class's parameterless GetRepositoryName. This one asks the remote
        /// side to resolve a repository name from a class and a UI name.
        /// </summary>
        public string GetRepositoryName(string ClassName, string UIName) {

            SiebelWrapperObject wrappedObj = theTestObject as SiebelWrapperObject;

            if (null == wrappedObj) {
                Log("SiebTask::GetRepositoryName testObj is null. returning");
                return null;
            }

            object val = Submit(wrappedObj.ODS, "GetRepositoryName", new object[] { ClassName, UIName });
            
			if (val == null) {
				return null;
			}
			
			return (string)val;
        }

        protected override object[] GetPropertyNames() {
            return m_properties;
        }
    }
}
