using System;
using Interop.cascomLib;

namespace MelleVan.Ft.Domain.Siebel.Internal
{
    /// <summary>
    /// Recording: StartRecording hooks Record to the automation object's record event (once) and
    /// asks it to report the user's actions; StopRecording ends that and unhooks.
    /// </summary>
    internal partial class SiebelCASInfoProvider
    {
        public int StartRecording(out string err)
        {
            err = null;
            // A disposed provider has no listener left.
            ISSCASAutomation casServer = this.m_casListener == null ? null : this.m_casListener.CASAutomationObject;
            if (casServer == null)
            {
                debug.Warning("StartRecording() Could not locate automation server. Try again later.");
                err = "Could not locate automation server";
                return -1;
            }

            if (!m_bListenerSetup)
            {
                casServer.Record += new CASRecordEventHandler(this.Record);
                m_bListenerSetup = true;
            }

            int iResult = casServer.StartRecording(out err);
            m_bRecording = (iResult == 0);
            debug.Verbose("CAS StartRecording result:" + iResult + " err:" + err);
            return iResult;
        }

        public int StopRecording(out string err)
        {
            err = null;
            m_bRecording = false;
            // A disposed provider has no listener left.
            ISSCASAutomation casServer = this.m_casListener == null ? null : this.m_casListener.CASAutomationObject;
            if (casServer == null)
            {
                debug.Warning("StopRecording() Could not locate automation server.");
                err = "Could not locate automation server";
                return -1;
            }

            int iResult = casServer.StopRecording(out err);
            if (m_bListenerSetup)
            {
                casServer.Record -= new CASRecordEventHandler(this.Record);
                m_bListenerSetup = false;
            }
            debug.Verbose("CAS StopRecording result:" + iResult + " err:" + err);
            return iResult;
        }
    }
}
