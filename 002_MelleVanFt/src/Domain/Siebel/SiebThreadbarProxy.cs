/*
 * Represents the threadbar of navigation links. Goto checks a link name with IsExists before
 * sending "Goto", so an unknown name raises SiebelItemNotFoundException. GetThreadItemByIndex
 * checks an index against the Count property before asking the remote side for the item. When
 * data-driven, the proxy records a Goto whose datapool value starts as the active thread item, and
 * recorded "goto" events are renamed to match that command.
 */
using System;
using MelleVan.Ft.Vp;
using MelleVan.Ft.Vp.Impl;
using MelleVan.Ft.Sys;


namespace MelleVan.Ft.Domain.Siebel {
    public class SiebThreadbarProxy : SiebelObjectProxy {

        /// <summary>
        /// The single data-method row used for text test data. Unlike the text proxies, it reads
        /// the "ThreadItems" property.
        /// </summary>
        protected static string[,] m_defaultTextDataMethods = {
                           {"Text",    "ThreadItems",    TESTDATA_TEXT,      "Link Name",    "0"}
                                                              };
        static object[] m_properties = { CLASS_NAME, REPOSITORY_NAME, "UIName",
                                                      "Count", "ActiveThreadItem", "ThreadItems"};


        public SiebThreadbarProxy(SiebelTestDomainImplementation domain, IChannel channel, object theObject)
            : base(domain, channel, theObject) {
            Log("SiebThreadbarProxy created:" + GetObjectClassName());
        }

        public override string GetTestObjectClassName() {
            return SIEBTHREADBAROBJECT_CLASSNAME;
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

        /// <summary>
        /// Normalizes a recorded "goto" in any case to "Goto", matching the name used by
        /// GetDataDrivableCommand.
        /// </summary>
        protected override string SuggestEventName(string eventName) {

            // ToLower makes the match ignore case, so "GOTO" and "goto" both become "Goto". A null
            // event name would throw here.
            if (eventName.ToLower().CompareTo("goto") == 0) {
                return "Goto";
            }
            
            return eventName;
        }

        public override MethodSpecification GetDataDrivableCommand() {

            // The active item is the default datapool value. A null or non-string property gives
            // an empty string.
            string value = this.GetProperty("ActiveThreadItem") as string;

            if (null == value) {
                value = "";
            }

            return MethodSpecification.ProxyMethod(this, "Goto", new object[] { MethodSpecification.DatapoolRef(value) });
        }

        public void Goto(string ThreadbarLinkName) {

            // IsExists makes its own remote call, so a Goto costs two round trips. A missing
            // wrapper makes IsExists return false, so Goto throws here before its own wrapper
            // check.
            if (!IsExists(ThreadbarLinkName)) {
                throw new SiebelItemNotFoundException("SiebThreadbar.Goto(\"" + ThreadbarLinkName + "\")" +
                    ", Link name \"" + ThreadbarLinkName + "\" is not valid;");
            }

            SiebelWrapperObject wrappedObj = theTestObject as SiebelWrapperObject;

            if (null == wrappedObj) {
                Log("SiebThreadbar::Goto testObj is null. returning");
                return;
            }

            Submit(wrappedObj.ODS, "Goto", new object[] { ThreadbarLinkName });
        }

        public string GetThreadItemByIndex(int Index) {
            // A null Count converts to 0, and then every index is rejected.
            int Count = System.Convert.ToInt32(GetProperty("Count"));

            // Example: with Count 3, indexes 0 to 2 pass. Index 3 throws with the message "Valid
            // range is [0..2]". With Count 0, the message shows [0..-1].
            if (Index < 0 || Index >= Count) {
                throw new SiebelItemNotFoundException("SiebThreadbar.GetThreadItemByIndex(" + Index + ")" +
                    ", Thread item index " + Index + " is not valid; Valid range is [0.." + (Count - 1) + "];");
            }

            SiebelWrapperObject wrappedObj = theTestObject as SiebelWrapperObject;

            if (null == wrappedObj) {
                Log("SiebThreadbar::GetThreadItemByIndex testObj is null. returning");
                return null;
            }

            object val = Submit(wrappedObj.ODS, "GetThreadItemByIndex", new object[] { Index });

            if (val == null) {
                return null;
            }

            return (string)val;
        }
        /// <summary>
        /// Returns false for a missing wrapper or a null reply. Otherwise the reply must be a boxed
        /// bool, or the unboxing throws.
        /// </summary>
        public bool IsExists(string ThreadbarLinkName) {

            SiebelWrapperObject wrappedObj = theTestObject as SiebelWrapperObject;

            if (null == wrappedObj) {
                Log("SiebThreadbar::IsExists testObj is null. returning");
                return false;
            }

            object val = Submit(wrappedObj.ODS, "IsExists", new object[] { ThreadbarLinkName });

			if (val == null) {
				return false;
			}
			
			return (bool)val;
        }
        protected override string[,] GetDataMethods() {
            return m_defaultTextDataMethods;
        }

        protected override object[] GetPropertyNames() {
            return m_properties;
        }
    }
}
