/*
 * Represents a text area. It is enabled when its IsEnabled property says so, and it is data-driven
 * through SetText. GetDataDrivableCommand builds a SetText call whose argument is a datapool
 * reference seeded with the current Text property. SetText sends the new text to the wrapped
 * object's ODS.
 */
using MelleVan.Ft.Sys;

namespace MelleVan.Ft.Domain.Siebel {
   
    /// <summary>
    /// Represents Siebel Text Area
    /// </summary>
    public class SiebTextAreaProxy : SiebelObjectProxy {

        /// <summary>
        /// The single row returned by GetDataMethods. It has five string columns that the base
        /// class reads, and it ties the "Text" property to the text test data type.
        /// </summary>
        protected static string[,] m_defaultTextDataMethods = {
                            {"Text",    "Text",    TESTDATA_TEXT,      "Visible Text",    "0"}};
        static object[] m_properties = { CLASS_NAME, REPOSITORY_NAME, "UIName",  
                                                      "IsEnabled", "IsRequired", "Text"};
        public SiebTextAreaProxy(SiebelTestDomainImplementation domain, IChannel channel, object theObject)
            : base(domain, channel, theObject) {
            Log("SiebTextAreaProxy created:" + GetObjectClassName());
        }

        public override string GetTestObjectClassName() {
            return SIEBTEXTAREAOBJECT_CLASSNAME;
        }

        public override string GetRole() {
            return "Text";
        }

        public override bool IsEnabled() {
            // Requires the IsEnabled property to be a boxed bool; null or another type makes the
            // unboxing throw.
            return (bool)GetProperty("IsEnabled");
        }

        public override bool IsShowing() {

            return true;
        }

        public override MethodSpecification GetDataDrivableCommand() {
            // The "as" cast turns a non-string or null Text into null, and the next step replaces
            // that with an empty seed value.
            string value = this.GetProperty("Text") as string;

            if (null == value) {
                value = "";
            }

            return MethodSpecification.ProxyMethod(this, "SetText", new object[] { MethodSpecification.DatapoolRef(value) });
        }

        public void SetText(string Text) {
            SiebelWrapperObject wrappedObj = theTestObject as SiebelWrapperObject;

            if (null == wrappedObj) {
                Log("SiebTextArea::SetText testObj is null. returning");
                return;
            }

            // The text is passed as is, so null is forwarded to the remote side.
            Submit(wrappedObj.ODS, "SetText", new object[] { Text });
        }

        protected override object[] GetPropertyNames() {
            return m_properties;
        }

        protected override string[,] GetDataMethods() {
            return m_defaultTextDataMethods;
        }

    }
}
