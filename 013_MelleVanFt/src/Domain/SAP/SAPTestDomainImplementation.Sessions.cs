using System;
using System.Collections;

using Interop.SAPScripting;

using MelleVan.Ft.Services;

namespace MelleVan.Ft.Domain.SAP
{
    /// <summary>
    /// The domain's start and its sessions. The SAP GUI application is the scripting engine that
    /// SAPUtils finds; the frame windows of its sessions are the domain's top-level objects. While
    /// the recorder records, every session records and reports its changes to the handlers of the
    /// other half.
    /// </summary>
    public partial class SAPTestDomainImplementation
    {
        /// <summary>
        /// Host option naming further SAP GUI processes besides the logon pads, as a comma-separated
        /// list of process names (e.g. "sapgui.exe"). Their windows are SAP windows too.
        /// </summary>
        public const String SAP_APPLICATIONS_OPTION = "ft.sap.applications";

        public SAPTestDomainImplementation() : base(NAME)
        {
            channels = new Hashtable();
            sessions = new ArrayList();
            String applications = FtInstallOptions.GetOption(SAP_APPLICATIONS_OPTION);
            sapApps = applications == null ? new String[0] : applications.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            for (int i = 0; i < sapApps.Length; i++)
            {
                sapApps[i] = sapApps[i].Trim();
            }
            debug.Debug("SAP Domain created");
        }

        /// <summary>
        /// The SAP GUI application (the scripting engine), or null when none can be reached.
        /// </summary>
        private GuiApplication GetApplication()
        {
            try
            {
                SAPAppObj = SAPUtils.Instance.Application;
            }
            catch (Exception e)
            {
                // No running object table here, or no SAP GUI in it.
                debug.Error("Cannot reach the SAP GUI scripting engine: " + e.Message);
                SAPAppObj = null;
            }
            if (!SAPUtils.Instance.isConnected(SAPAppObj))
                return null;
            theApp = (GuiApplication)SAPAppObj;
            return theApp;
        }

        /// <summary>
        /// The sessions of every connection of the application, connection by connection.
        /// </summary>
        private ArrayList GetSessions(GuiApplication application)
        {
            ArrayList allSessions = new ArrayList();
            GuiComponentCollection connections = ((_Dsapfewse)application).Connections;
            for (int c = 0; c < connections.Length; c++)
            {
                GuiConnection connection = connections.ElementAt(c) as GuiConnection;
                if (connection == null)
                    continue;
                GuiComponentCollection connectionSessions = connection.Sessions;
                for (int s = 0; s < connectionSessions.Length; s++)
                {
                    GuiSession session = connectionSessions.ElementAt(s) as GuiSession;
                    if (session != null)
                        allSessions.Add(session);
                }
            }
            return allSessions;
        }

        /// <summary>
        /// The proxies of the frame windows (wnd[n]) of all sessions, each on the channel of its
        /// window's thread. Empty when there is no application or no proxies are registered.
        /// </summary>
        public override IEnumerator GetTopLevelObjects()
        {
            ArrayList frames = new ArrayList();
            GuiApplication application = GetApplication();
            if (application == null || proxyMap == null)
                return frames.GetEnumerator();

            foreach (GuiSession session in GetSessions(application))
            {
                GuiComponentCollection children = session.Children;
                for (int i = 0; i < children.Length; i++)
                {
                    GuiFrameWindow window = children.ElementAt(i) as GuiFrameWindow;
                    if (window == null)
                        continue;
                    SAPGuiFrameWindowProxy frame = proxyMap.GetProxy(this, GetUsableChannel((IntPtr)window.Handle), window) as SAPGuiFrameWindowProxy;
                    if (frame != null)
                        frames.Add(frame);
                }
            }
            return frames.GetEnumerator();
        }

        /// <summary>
        /// Recording starts (PrepareDomainsForRecording): every session of the application
        /// reports to this domain and records; sessions hooked before are let go first. Events
        /// are taken once all sessions are hooked.
        /// </summary>
        private void ResetSessionEvents()
        {
            lock (recordLocker)
            {
                ReleaseSessions();
                GuiApplication application = GetApplication();
                if (application != null)
                {
                    application.CreateSession -= SAPApplication_CreateSession;
                    application.CreateSession += SAPApplication_CreateSession;
                    foreach (GuiSession session in GetSessions(application))
                    {
                        session.Change += SAPSessionChangeEvent;
                        session.Destroy += DestroySAPSessionEvent;
                        session.Error += SAPErrorEvent;
                        session.Record = true;
                        sessions.Add(session);
                    }
                }
                sessionCount = sessions.Count;
                isRecorderRunning = true;
                stopRecording = false;
                processEvents = true;
            }
        }

        /// <summary>
        /// Lets go of the hooked sessions: they no longer report to this domain nor record.
        /// </summary>
        private void ReleaseSessions()
        {
            foreach (GuiSession session in sessions)
            {
                try
                {
                    session.Change -= SAPSessionChangeEvent;
                    session.Destroy -= DestroySAPSessionEvent;
                    session.Error -= SAPErrorEvent;
                    session.Record = false;
                }
                catch (Exception e)
                {
                    debug.Debug("ReleaseSessions(): " + e.Message);
                }
            }
            sessions.Clear();
            sessionCount = 0;
        }

        /// <summary>
        /// The recorder is asked to stop (PrepareToStop): events are no longer taken and the
        /// hooked sessions stop recording.
        /// </summary>
        private void EndSessions()
        {
            lock (recordLocker)
            {
                processEvents = false;
                SetSessionsRecording(false);
            }
        }

        /// <summary>
        /// The recorder goes on (ReadyToStop): while it still records, the hooked sessions record
        /// again and events are taken. A session whose recording restarts reports its working
        /// pane size first; stopRecording drops that step (see SAPSessionChangeEvent).
        /// </summary>
        private void StartSessions()
        {
            lock (recordLocker)
            {
                if (!isRecorderRunning)
                    return;
                stopRecording = true;
                processEvents = true;
                SetSessionsRecording(true);
            }
        }

        private void SetSessionsRecording(bool record)
        {
            foreach (GuiSession session in sessions)
            {
                try
                {
                    session.Record = record;
                }
                catch (Exception e)
                {
                    debug.Debug("SetSessionsRecording(): " + e.Message);
                }
            }
        }
    }
}
