/*
 * Wraps a SAP GUI scripting session, held in theTestObject, so test scripts can read and set its
 * properties by name and call its session commands. GetProperty and SetProperty switch on the
 * property name. For the six session properties they cast the wrapped object to GuiSession, which
 * throws InvalidCastException if it is anything else. Any other name goes to the container base
 * class. GetProperties and GetNonValueProperties extend the base tables, putting ActiveWindow and
 * Info in the non-value table. The public methods forward to the COM session, and FindByPosition
 * turns a screen hit into another proxy obtained from the domain.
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
	public class SAPGuiSessionProxy : SAPGuiContainerProxy {

        /// <summary>
        /// These strings are the property names callers pass to GetProperty and SetProperty, and
        /// they become the keys in the property tables.
        /// </summary>
        protected const string PROPERTY_ACTIVEWINDOW = "ActiveWindow";
        protected const string PROPERTY_INFO = "Info";
        protected const string PROPERTY_TESTTOOLMODE = "TestToolMode";
        protected const string PROPERTY_RECORD = "Record";
        protected const string PROPERTY_RECORDFILE = "RecordFile";
        protected const string PROPERTY_BUSY = "Busy";

        #region constructor
        public SAPGuiSessionProxy(SAPTestDomainImplementation domain, IChannel channel, Object theTestObject) : base(domain, channel, theTestObject) {

        }
        #endregion

        #region Proxy overrides

        public override String GetTestObjectClassName() {
			return "SAPGuiSessionTestObject";
		}

		/// <summary>
		/// Values come back as the COM session returns them, with no ConvertProperty step. Info is
		/// the exception: GetSessionInfo builds it afresh as a Hashtable on every read.
		/// </summary>
		public override Object GetProperty(String propertyName) {

			Object result = null;

			switch (propertyName) {

                case PROPERTY_ACTIVEWINDOW:
                    result = ((GuiSession)theTestObject).ActiveWindow;
                    break;

                case PROPERTY_INFO:
                    result = GetSessionInfo();
                    break;

                case PROPERTY_TESTTOOLMODE:
                    result = ((GuiSession)theTestObject).TestToolMode;
                    break;

                case PROPERTY_RECORD:
                    result = ((GuiSession)theTestObject).Record;
                    break;

                case PROPERTY_RECORDFILE:
                    result = ((GuiSession)theTestObject).RecordFile;
                    break;

                case PROPERTY_BUSY:
                    result = ((GuiSession)theTestObject).Busy;
                    break;

                default:

                    // Names not handled here, such as inherited container properties, fall through
                    // to the base lookup.
                    result = base.GetProperty(propertyName);
                    break;
            }

			return result;
		}
        
        /// <summary>
        /// Only TestToolMode, Record and RecordFile can be written. If Record or RecordFile is
        /// given a null value, the ToString call throws NullReferenceException.
        /// </summary>
        public override void SetProperty(String propertyName, Object propertyValue) {

            switch (propertyName) {

                case PROPERTY_TESTTOOLMODE:
                    ((GuiSession)theTestObject).TestToolMode = Convert.ToInt32(propertyValue);
                    break;

                case PROPERTY_RECORD:
                    ((GuiSession)theTestObject).Record = Boolean.Parse(propertyValue.ToString());
                    break;

                case PROPERTY_RECORDFILE:
                    ((GuiSession)theTestObject).RecordFile = propertyValue.ToString();
                    break;

                case PROPERTY_ACTIVEWINDOW:
                case PROPERTY_INFO:
                case PROPERTY_BUSY:
                    // ActiveWindow, Info and Busy are read-only. The message joins the object
                    // class name and the property with a dot, for example "<class>.Busy".
                    throw new PropertyAccessException(string.Format("{0}.{1}", GetObjectClassName(), propertyName));

                default:
                    base.SetProperty(propertyName, propertyValue);
                    break;
            }
        }


        /// <summary>
        /// Busy is listed with the value properties even though it cannot be set. The two non-value
        /// properties are added by GetNonValueProperties instead.
        /// </summary>
        public override Hashtable GetProperties() {

            Hashtable properties = base.GetProperties();
            properties.Add(PROPERTY_TESTTOOLMODE, GetPropertyInternal(PROPERTY_TESTTOOLMODE));
            properties.Add(PROPERTY_RECORD, GetPropertyInternal(PROPERTY_RECORD));
            properties.Add(PROPERTY_RECORDFILE, GetPropertyInternal(PROPERTY_RECORDFILE));
            properties.Add(PROPERTY_BUSY, GetPropertyInternal(PROPERTY_BUSY));

            return properties;
        }

        
        public override Hashtable GetNonValueProperties() {

            Hashtable nonValueProperties = base.GetNonValueProperties();
            nonValueProperties.Add(PROPERTY_ACTIVEWINDOW, GetPropertyInternal(PROPERTY_ACTIVEWINDOW));
            nonValueProperties.Add(PROPERTY_INFO, GetPropertyInternal(PROPERTY_INFO));

            return nonValueProperties;
        }

        #endregion

        #region public methods - external API

        /// <summary>
        /// SendCommand, CreateSession, StartTransaction and EndTransaction each pass their argument
        /// unchanged to the GuiSession method of the same name, so any error comes straight from
        /// the COM call.
        /// </summary>
        public void SendCommand(String command) {
            ((GuiSession)theTestObject).SendCommand(command);
        }

        public void CreateSession() {
            ((GuiSession)theTestObject).CreateSession();
        }

        public void StartTransaction(String transaction) {
            ((GuiSession)theTestObject).StartTransaction(transaction);
        }

        public void EndTransaction() {
            ((GuiSession)theTestObject).EndTransaction();
        }

        /// <summary>
        /// This function gets called to obtain the VKey description of the corresponding
        /// virtual key.
        /// </summary>
        public String GetVKeyDescription(int key) {
            return ((GuiSession)theTestObject).GetVKeyDescription(key);
        }

        /// <summary>
        /// SessionInfo holds all information about a session
        /// </summary>
        public Hashtable GetSessionInfo() {

            // Info is read from the session once, and each of the 23 fields below is copied from
            // that one object into a new table.
            Hashtable sessionInfo = new HashtableEx(25);
            GuiSessionInfo info = ((GuiSession)theTestObject).Info;
            sessionInfo.Add("ApplicationServer", ((GuiSessionInfo)info).ApplicationServer);
            sessionInfo.Add("Client", ((GuiSessionInfo)info).Client);
            sessionInfo.Add("Codepage", ((GuiSessionInfo)info).Codepage);
            sessionInfo.Add("Flushes", ((GuiSessionInfo)info).Flushes);
            sessionInfo.Add("Group", ((GuiSessionInfo)info).Group);
            sessionInfo.Add("GuiCodepage", ((GuiSessionInfo)info).GuiCodepage);
            sessionInfo.Add("I18NMode", ((GuiSessionInfo)info).I18NMode);
            sessionInfo.Add("InterpretationTime", ((GuiSessionInfo)info).InterpretationTime);
            sessionInfo.Add("IsLowSpeedConnection", ((GuiSessionInfo)info).IsLowSpeedConnection);
            sessionInfo.Add("Language", ((GuiSessionInfo)info).Language);
            sessionInfo.Add("MessageServer", ((GuiSessionInfo)info).MessageServer);
            sessionInfo.Add("Program", ((GuiSessionInfo)info).Program);
            sessionInfo.Add("ResponseTime", ((GuiSessionInfo)info).ResponseTime);
            sessionInfo.Add("RoundTrips", ((GuiSessionInfo)info).RoundTrips);
            sessionInfo.Add("ScreenNumber", ((GuiSessionInfo)info).ScreenNumber);
            sessionInfo.Add("ScriptingModeReadOnly", ((GuiSessionInfo)info).ScriptingModeReadOnly);
            sessionInfo.Add("ScriptingModeRecordingDisabled", ((GuiSessionInfo)info).ScriptingModeRecordingDisabled);
            sessionInfo.Add("SessionNumber", ((GuiSessionInfo)info).SessionNumber);
            sessionInfo.Add("SystemName", ((GuiSessionInfo)info).SystemName);
            sessionInfo.Add("SystemNumber", ((GuiSessionInfo)info).SystemNumber);
            sessionInfo.Add("SystemSessionId", ((GuiSessionInfo)info).SystemSessionId);
            sessionInfo.Add("Transaction", ((GuiSessionInfo)info).Transaction);
            sessionInfo.Add("User", ((GuiSessionInfo)info).User);

            return sessionInfo;
        }

        public ProxyTestObject FindByPosition(int x, int y) {

            ProxyTestObject result = null;
            // The false argument asks the scripting API not to raise when nothing is at the point.
            // A null or empty collection leaves the result null.
            GuiCollection foundObjects = ((GuiSession)theTestObject).FindByPosition(x, y, false);

            if (foundObjects != null && foundObjects.Length > 0) {

                // Use the first object found
                String id = (String)foundObjects.ElementAt(0);
                GuiComponent theObject = ((GuiSession)theTestObject).FindById(id, false);
                // The domain chooses the proxy for the found component, and that proxy is given
                // this proxy's channel.
                result = domain.GetProxy(theObject, GetChannel());
            }

            return result;
        }


        #endregion
    }
}
