/*
 * Represents a task step frame. Its child list is the base class's children plus any view applets
 * the step reports that are not yet among them. GetChildren counts the "SiebViewApplets" objects
 * with GetClassCount and fetches each name with GetRepositoryNameByIndex. It then appends a
 * wrapper child and proxy for each unmatched name. The same remote lookups are public for scripts,
 * and recording gets one text test data type whose value is the UIName property.
 */
using System;
using MelleVan.Ft.Vp;
using MelleVan.Ft.Vp.Impl;
using MelleVan.Ft.Util;
using System.Collections;
using MelleVan.Ft.Sys;

namespace MelleVan.Ft.Domain.Siebel {

        public class SiebTaskStepProxy : SiebelObjectProxy {
        protected readonly string TESTDATA_TEXT_DESCRIPTION = Message.Fmt("siebel.taskstep.datavp_text");

        public SiebTaskStepProxy (SiebelTestDomainImplementation domain, IChannel channel, object theObject)
            : base(domain, channel, theObject) {
            Log("SiebTaskStepProxy created:" + GetObjectClassName());
        }
        /// <summary>
        /// Static and shared by all instances; GetPropertyNames hands out this same array.
        /// </summary>
        static object[] m_properties = { "ActiveApplet", "AppletCount", "ClassName", "RepositoryName",
                                                      "TaskStepTitle", "TaskViewTitle", "UIName"
                                                    };
        public override string GetTestObjectClassName() {
            return SIEBTASKSTEPOBJECT_CLASSNAME;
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

        public override ProxyTestObject[] GetChildren() {
            ProxyTestObject[] children =  base.GetChildren();

            // Starts as a copy of the base children, so those keep their order and come first in
            // the result.
            ArrayList afterUpdate = new ArrayList(children);
            int childrenCount ;

            // A missing wrapper makes this -1, and the loop then does not run; only the base
            // children are returned.
            childrenCount = GetClassCount("SiebViewApplets");
            // Example: the base children have repository names A and B, and the remote side
            // reports three applets named A, C and null. A is matched, C is appended and the null
            // name is skipped, so the result is A, B, C.
            for (int childIndex = 0, totalOfChildren = childrenCount;
                    childIndex < totalOfChildren; childIndex++) {

                string objRepName = GetRepositoryNameByIndex("SiebViewApplets", childIndex);

                if (null != objRepName) {

                    bool exists = false;

                    // Only the children from the base call are scanned, not the entries appended
                    // earlier in this loop. The loop does not stop at the first match.
                    for (int idx = 0; idx < children.Length; idx++) {
                        // Assumes every base child is a SiebelObjectProxy; another type would make
                        // this cast throw.
                        string ctxRepName = ((SiebelObjectProxy)children[idx]).GetRepositoryName();

                        if (null != ctxRepName && ctxRepName.Equals(objRepName)) {
                            exists = true;
                        }
                    }


                    if (!exists) {

                        // The direct cast is only reached when GetClassCount found a wrapper,
                        // because a missing wrapper makes the count -1 and skips the loop.
                        SiebelWrapperObject o = SiebelWrapperObject.AppendChild(
                                                     (SiebelWrapperObject)this.theTestObject,
                                                     "SiebViewApplets",
                                                     objRepName);

                        // A failed append is skipped silently, so the result may hold fewer
                        // applets than the count reported.
                        if (null != o) {
                            ProxyTestObject proxy = domain.GetProxy(o);
                            afterUpdate.Add(proxy);
                        }
                    }

                }
            }

            // Typed ToArray so the result is a ProxyTestObject[] rather than object[].
            return (ProxyTestObject[])afterUpdate.ToArray(typeof(ProxyTestObject));        
        }

        /// <summary>
        /// Returns -1 for a missing wrapper or a null reply; otherwise the reply must be a boxed
        /// int.
        /// </summary>
        public int GetClassCount(string ClassName) {

            SiebelWrapperObject wrappedObj = theTestObject as SiebelWrapperObject;

            if (null == wrappedObj) {
                Log("SiebTaskStep::GetClassCount testObj is null. returning");
                return -1;
            }

            object val = Submit(wrappedObj.ODS, "GetClassCount", new object[] { ClassName });
            
			if (val == null) {
				return -1;
			}
			
			return (int)val;
        }

        /// <summary>
        /// Returns null for a missing wrapper or a null reply. GetChildren treats null as "no name
        /// at this index" and skips it.
        /// </summary>
        public string GetRepositoryNameByIndex(string ClassName, int Index) {

            SiebelWrapperObject wrappedObj = theTestObject as SiebelWrapperObject;

            if (null == wrappedObj) {
                Log("SiebTaskStep::GetRepositoryNameByIndex testObj is null. returning");
                return null;
            }

            object val = Submit(wrappedObj.ODS, "GetRepositoryNameByIndex", new object[] { ClassName, Index });
            
			if (val == null) {
				return null;
			}
			
			return (string)val;
        }

        public string GetRepositoryName(string ClassName, string UIName) {

            SiebelWrapperObject wrappedObj = theTestObject as SiebelWrapperObject;

            if (null == wrappedObj) {
                Log("SiebTaskStep::GetRepositoryName testObj is null. returning");
                return null;
            }

            object val = Submit(wrappedObj.ODS, "GetRepositoryName", new object[] { ClassName, UIName });
            
			if (val == null) {
				return null;
			}
			
			return (string)val;
        }

        /// <summary>
        /// Returns types of test data that have description set for each type.
        /// </summary>
        /// <returns>Hashtable of test data types supported by this proxy for recording</returns>
        public override Hashtable GetTestDataTypes() {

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

            ITestData td = null;
            // The test data type is ignored. UIName must be non-null, or ToString throws.
            td = new TestDataText(GetProperty("UIName").ToString());
            return td;

        }


        protected override object[] GetPropertyNames() {
            return m_properties;
        }
    }
}
