/*
 * Represents a task link whose scripted "Click" is renamed to PerformAction. PerformAction sends
 * "Click" to the wrapped object and then, when the topmost parent is an application proxy, syncs
 * that application before clearing focus. For recording, the link offers one text test data type,
 * and its test data value is the repository name.
 */
using System.Collections;
using MelleVan.Ft.Util;
using MelleVan.Ft;
using MelleVan.Ft.Vp;
using MelleVan.Ft.Vp.Impl;
using MelleVan.Ft.Sys;

namespace MelleVan.Ft.Domain.Siebel {
    public class SiebTaskLinkProxy : SiebelObjectProxy {
        /// <summary>
        /// Per-instance description looked up by message key; stored as the value for TESTDATA_TEXT
        /// in GetTestDataTypes.
        /// </summary>
        protected readonly string TESTDATA_TEXT_DESCRIPTION = Message.Fmt("siebel.tasklink.datavp_text");

        public SiebTaskLinkProxy(SiebelTestDomainImplementation domain, IChannel channel, object theObject)
            : base(domain, channel, theObject) {
            Log("SiebTaskLinkProxy created:" + GetObjectClassName());
        }

        static object[] m_properties = { "ClassName", "RepositoryName", "UIName"};

        public override string GetTestObjectClassName() {
            return SIEBTASKLINKOBJECT_CLASSNAME;
        }

        public override string GetRole() {
            return "Link";
        }

        public override bool IsEnabled() {

            return true;
        }

        public override bool IsShowing() {

            return true;
        }

        protected override MethodSpecification GetMethodSpecification(string method, object[] args, MelleVan.Ft.Script.ScriptCommandFlags flags) {
            // Playback of "Click" is routed to PerformAction, so the sync and focus clearing below
            // run after every scripted click.
            if (method == "Click") {
                method = "PerformAction";
            }

            return base.GetMethodSpecification(method, args, flags);
        }

        public void PerformAction() {

            SiebelWrapperObject wrappedObj = theTestObject as SiebelWrapperObject;

            // Returning here skips the sync and ClearFocus as well as the click.
            if (null == wrappedObj) {
                Log("SiebTaskLink::Click testObj is null. returning");
                return;
            }

            Submit(wrappedObj.ODS, "Click", null);

            //Do sync automatically
            SiebApplicationProxy app = GetTopParent() as SiebApplicationProxy;

            // When the top parent is not a SiebApplicationProxy, the cast gives null and no sync
            // is done.
            if (app != null) {
                app.Sync();
            }


            // Runs after the click whether or not a sync took place.
            ClearFocus();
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

            // testDataType is ignored; the only data built is a text value holding the repository
            // name.
            td = new TestDataText(GetRepositoryName());
            return td;

        }

        protected override object[] GetPropertyNames() {
            return m_properties;
        }
    }
}
