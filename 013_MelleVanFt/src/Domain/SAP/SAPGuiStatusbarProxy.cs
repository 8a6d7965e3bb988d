/*
 * Wraps a SAP GUI status bar so scripts can read the message it shows. MessageType, MessageId,
 * MessageNumber and MessageAsPopup are fetched by name through Submit with a "getproperty" request
 * and passed through ConvertProperty, not read from a typed COM object. They are also added to the
 * table that GetProperties returns. SetProperty rejects those four and Text, and other names go to
 * the base class.
 */
using System;
using System.Collections;
using MelleVan.Ft;
using MelleVan.Ft.Script;
using MelleVan.Ft.Domain;

using MelleVan.Ft.Sys;
// If your test object is an SAP object then use Interop directly.
using Interop.SAPScripting;

namespace MelleVan.Ft.Domain.SAP {
	using Object = System.Object;
	public class SAPGuiStatusbarProxy : SAPGuiVComponentProxy {

        protected const string PROPERTY_MESSAGETYPE = "MessageType";
        protected const string PROPERTY_MESSAGEID = "MessageId";
        protected const string PROPERTY_MESSAGENUMBER = "MessageNumber";
        protected const string PROPERTY_MESSAGEASPOPUP = "MessageAsPopup";

        #region constructor
        public SAPGuiStatusbarProxy(SAPTestDomainImplementation domain, IChannel channel, Object theTestObject) : base(domain, channel, theTestObject) {

        }
        #endregion
		
        #region Proxy overrides

        public override String GetTestObjectClassName() {
			return "SAPGuiStatusbarTestObject";
		}

        /// <summary>
        /// Status bars report this fixed role string.
        /// </summary>
        public override String GetRole() {
            return "StatusBar";
        }

        public override Hashtable GetProperties() {

            Hashtable properties = base.GetProperties();
            properties.Add(PROPERTY_MESSAGETYPE, GetPropertyInternal(PROPERTY_MESSAGETYPE));
            properties.Add(PROPERTY_MESSAGEID, GetPropertyInternal(PROPERTY_MESSAGEID));
            properties.Add(PROPERTY_MESSAGENUMBER, GetPropertyInternal(PROPERTY_MESSAGENUMBER));
            properties.Add(PROPERTY_MESSAGEASPOPUP, GetPropertyInternal(PROPERTY_MESSAGEASPOPUP));

            return properties;
        }

        public override void SetProperty(String propertyName, Object val) {

            switch (propertyName) {

                case PROPERTY_MESSAGETYPE:
                // PROPERTY_TEXT comes from a base class. Text is read-only here, yet GetProperty
                // does not intercept it and reads it through the base class.
                case PROPERTY_TEXT:
                case PROPERTY_MESSAGEID:
                case PROPERTY_MESSAGENUMBER:
                case PROPERTY_MESSAGEASPOPUP:
                    throw new PropertyAccessException(string.Format("{0}.{1}", GetObjectClassName(), propertyName));

                default:
                    base.SetProperty(propertyName, val);
                    break;
            }
        }

        /// <summary>
        /// The message properties are read from the status bar by name.
        /// </summary>
        public override Object GetProperty(String propertyName) {

            switch (propertyName) {

                case PROPERTY_MESSAGETYPE:
                case PROPERTY_MESSAGEID:
                case PROPERTY_MESSAGENUMBER:
                case PROPERTY_MESSAGEASPOPUP:
                    // Each of the four names is passed as the Submit target, so the requested
                    // property name is what gets fetched.
                    return ConvertProperty(Submit(propertyName, "getproperty", null));
            }
            return base.GetProperty(propertyName);
        }

        #endregion

        /// <summary>
        /// The parameter at this index of the message shown (the status bar's MessageParameter).
        /// </summary>
        public String get_MessageParameter(int index) {
            // The index is sent as the only call argument. The result is cast to String, so a
            // non-string result throws InvalidCastException, while null comes back as null.
            return (String)Invoke("get_MessageParameter", null, new Object[] { index });
        }
    }
}
