/*
 * Represents a text field. It is data-driven like the text area: GetDataDrivableCommand produces a
 * SetText call whose datapool reference is seeded with the current Text property. Besides SetText,
 * the proxy can open the field's popup and send a named key, and each command goes to the wrapped
 * object's ODS. Each command logs and does nothing when theTestObject is not a
 * SiebelWrapperObject.
 */
using MelleVan.Ft.Sys;

namespace MelleVan.Ft.Domain.Siebel {

    /// <summary>
    /// Represents Siebel Text
    /// </summary>
    public class SiebTextProxy : SiebelObjectProxy {

        /// <summary>
        /// The single data-method row used for text test data, keyed on the "Text" property.
        /// </summary>
        protected static string[,] m_defaultTextDataMethods = {
                            {"Text",    "Text",    TESTDATA_TEXT,      "Visible Text",    "0"}};
        /// <summary>
        /// Adds IsEncrypted and PopupType to the properties the text area proxy exposes.
        /// </summary>
        static object[] m_properties = { CLASS_NAME, REPOSITORY_NAME, "UIName",  
                                                      "IsEnabled", "IsRequired", "IsEncrypted", "Text", "PopupType"};
        public SiebTextProxy(SiebelTestDomainImplementation domain, IChannel channel, object theObject)
            : base(domain, channel, theObject) {
            Log("SiebTextProxy created:" + GetObjectClassName());
        }

        public override string GetTestObjectClassName() {
            return SIEBTEXTOBJECT_CLASSNAME;
        }

        public override string GetRole() {
            return "Text";
        }

        public override bool IsEnabled() {
            // The IsEnabled property must be a boxed bool; otherwise the unboxing throws.
            return (bool)GetProperty("IsEnabled");
        }

        public override bool IsShowing() {

            return true;
        }

        public override MethodSpecification GetDataDrivableCommand() {
            // A null or non-string Text becomes an empty string before it seeds the datapool
            // reference.
            string value = this.GetProperty("Text") as string;

            if (null == value) {
                value = "";
            }

            return MethodSpecification.ProxyMethod(this, "SetText", new object[] { MethodSpecification.DatapoolRef(value) });
        }

        public void SetText(string Text) {
            SiebelWrapperObject wrappedObj = theTestObject as SiebelWrapperObject;

            if (null == wrappedObj) {
                Log("SiebText::SetText testObj is null. returning");
                return;
            }

            Submit(wrappedObj.ODS, "SetText", new object[] { Text });
        }

        public void OpenPopup() {
            SiebelWrapperObject wrappedObj = theTestObject as SiebelWrapperObject;

            if (null == wrappedObj) {
                Log("SiebText::OpenPopup testObj is null. returning");
                return;
            }

            // Sent with a null argument array; the popup kind is not checked against PopupType
            // here.
            Submit(wrappedObj.ODS, "OpenPopup", null);
        }

        public void ProcessKey(string KeyName) {
            SiebelWrapperObject wrappedObj = theTestObject as SiebelWrapperObject;

            if (null == wrappedObj) {
                Log("SiebText::SetText testObj is null. returning");
                return;
            }

            // The key name is forwarded as a string and is not checked locally.
            Submit(wrappedObj.ODS, "ProcessKey", new object[] { KeyName });
        }

        protected override object[] GetPropertyNames() {
            return m_properties;
        }

        protected override string[,] GetDataMethods() {
            return m_defaultTextDataMethods;
        }
    }
}
