/*
 * Exposes the in-browser listener's CAS automation calls as a MarshalByRefObject so another
 * application domain can use them through remoting. Most methods read the listener's
 * CASAutomationObject, which runs a frame search while none is cached, and forward to it. Record
 * keeps the latest event and queues it only while the action recorder service reports it is
 * running. GetLastCASInfo removes queued events one at a time in arrival order. The constructor
 * registers the action recorder event service with the service broker, which Record later looks
 * up. The nested helper runs GetObjectFromId either on a separate thread or through a channel
 * switch.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading;
using MelleVan.Ft;
using MelleVan.Ft.Sys;
using MelleVan.Util;

using MelleVan.Ft.Domain.Siebel.Internal;
using MelleVan.Ft.Services;
using Interop.cascomLib;
using MelleVan.Ft.Util;

namespace MelleVan.Ft.Domain.Siebel.Internal
{
    using Object = System.Object;
    /// <summary>
    /// This class is used to marshal the property ITransport
    /// from the IE process to the tool process using Remoting
    /// </summary>
    internal partial class SiebelCASInfoProvider : MarshalByRefObject, ISiebelCASInfoProvider, IDisposable
    {
        private static MelleVan.Ft.Util.FtDebug debug = new MelleVan.Ft.Util.FtDebug("SiebelDomain");
        /// <summary>
        /// One recorded event, boxed into the queue in arrival order.
        /// </summary>
        private struct EventInfo
        {
            public string ods;
            public string eventName;
            public object pArgs;
            public EventInfo(string ods, string eventName, object pArgs)
            {
                this.ods = ods;
                this.eventName = eventName;
                this.pArgs = pArgs;
            }
        }
        /// <summary>
        /// Static, so it is shared by every provider in the AppDomain: only the first Submit ever
        /// sets the timeout of 30, and later Submits skip it even on new instances.
        /// </summary>
        private static Boolean m_bIsTimeOutCalled = false;
        /// <summary>
        /// Carries one GetObjectFromId request to another thread or channel. Results stay in the
        /// public fields ReturnValue, ODS and Error for the caller to read once it has finished.
        /// </summary>
        public class GetObjectFromIdChannelHelper : ChannelRunnable
        {
            private static MelleVan.Ft.Util.FtDebug debug = new MelleVan.Ft.Util.FtDebug("SiebelDomain");
            public string HtmlID;
            public int ReturnValue;
            public string ODS;
            public string Error;
            private ISSCASAutomation m_casAutomation;
            public GetObjectFromIdChannelHelper(ISSCASAutomation casAutomation, string htmlID)
            {
                this.HtmlID = htmlID;
                m_casAutomation = casAutomation;
            }
            public void ThreadSent()
            {
                this.Send();
            }

            public override object Send()
            {
                // times-- > 0 is tested after each attempt, so a lookup that keeps failing is made
                // six times, logged with try values 5, 4, 3, 2, 1, 0. A zero ReturnValue stops the
                // loop early.
                int times = 5;
                do
                {
                    debug.Debug("GetObjectFromIdChannelHelper Thread:" + Thread.CurrentThread.Name);
                    this.ReturnValue = m_casAutomation.GetObjectFromId(this.HtmlID, out this.ODS, out this.Error);
                    debug.Debug("GetObjectFromIdChannelHelper for:" + this.HtmlID + " ods:" + this.ODS + " err:" + this.Error+"ret:"+this.ReturnValue+" try:"+times);

                    if (this.ReturnValue == 0) break;

                }
                while (times-- > 0);
                // ODS comes from the last attempt even when ReturnValue is nonzero, so callers
                // must check ReturnValue rather than rely on a non-null ODS.
                return this.ODS;
            }

        }
        
        /// <summary>
        /// m_casODS, m_eventName and m_args hold the most recent event seen by Record, whether or
        /// not it was queued. ClearCASInfo resets them; GetLastCASInfo reads the queue, not these
        /// fields.
        /// </summary>
        private string m_casODS;
        private string m_eventName;
        private Object m_args;
        
        private SiebelCASListener m_casListener;

        private Boolean m_bRecording = false;
        Boolean m_bListenerSetup = false;
        /// <summary>
        /// FIFO of EventInfo values: Record enqueues, GetLastCASInfo dequeues, ClearCASInfo empties
        /// it.
        /// </summary>
        Queue eventQueue = new Queue();

        public SiebelCASInfoProvider(SiebelCASListener casListener)
        {
            this.m_casListener = casListener;

            // need to provide action recorder event service so we can filter events
            ServiceBroker.GetServiceBroker().ProvideService(
                typeof(IActionRecorderEventService).FullName,
                new BaseActionRecorderEventService());
            
        }

        /// <summary>
        /// The finalizer and Dispose only drop the listener reference; no COM object is released
        /// here.
        /// </summary>
        ~SiebelCASInfoProvider()
        {
            this.Dispose();
        }

        public Boolean IsRecording()
        {
            return m_bRecording;
        }


        /// <summary>
        /// Returns an empty string when no automation object can be found. Otherwise returns the
        /// content XML from a mode-1 GetObjectContents call, dropping that call's error text.
        /// </summary>
        public string GetScreenDefinition(string casODS)
        {
            ISSCASAutomation casServer = this.m_casListener.CASAutomationObject;
            if (casServer == null)
            {
                debug.Warning("StartRecording() Could not locate automation server. Try again later.");
                return String.Empty;
            }

            string casContentXML, errMsg;
            casServer.GetObjectContents(1, casODS, out casContentXML, out errMsg);

            return casContentXML;
        }
        /// <summary>
        /// Get the last CAS event.  This function will remove the event from the event queue.
        /// </summary>
        /// <param name="casODS"></param>
        /// <param name="eventName"></param>
        /// <param name="args"></param>
        public void GetLastCASInfo(out String casODS, out String eventName, out object args)
        {
            // All three outputs are null on an empty queue, so a caller can drain the queue by
            // calling until casODS comes back null.
            casODS = null; eventName = null; args = null;
            if (eventQueue.Count > 0)
            {
                EventInfo evt = (EventInfo)eventQueue.Dequeue();
                casODS = evt.ods;
                eventName = evt.eventName;
                args = evt.pArgs;
            }
        }

        public int Submit(string casODS, string method, 
                        object args, out object retVal, out string err)
        {
            debug.Verbose("CAS Request Submit - {0}", casODS);
            int iResult = 0;
            
            ISSCASAutomation pCasServer = this.m_casListener.CASAutomationObject;
            if (m_bIsTimeOutCalled == false)
            {
                pCasServer.SetSubmitTimeout(30, out err);
                m_bIsTimeOutCalled = true;
            }

            // Unlike GetScreenDefinition and GetRootObject, this method and the plain forwarders
            // below expect the listener to have an automation object and do not test it for null.
            iResult = pCasServer.Submit(casODS, method, args, out retVal, out err);

            debug.Verbose("CAS Request Submit. method:" + method + " err:" + err);
            return iResult;
        }

        public int SetSubmitTimeout(int timeOut, out string errMsg)
        {
            debug.Verbose("CAS Setting SubmitTimeout");
            ISSCASAutomation pCasServer = this.m_casListener.CASAutomationObject;
            int iResult = pCasServer.SetSubmitTimeout(timeOut, out errMsg);
            return iResult;
        }


        public int GetObjectFromId(string htmlId, out string casODS, out string err)
        {
            ISSCASAutomation pCasServer = this.m_casListener.CASAutomationObject;
            return pCasServer.GetObjectFromId(htmlId, out casODS, out err);
        }

        public int GetObjectContents(int nMode, string casODS, out string casContentXML, out string errMsg)
        {
            ISSCASAutomation pCasServer = this.m_casListener.CASAutomationObject;
            return pCasServer.GetObjectContents(nMode, casODS, out casContentXML, out errMsg);
        }

        public int GetObjectDefinitions(string ver, out string caseDefnXML, out string errMsg)
        {
            ISSCASAutomation pCasServer = this.m_casListener.CASAutomationObject;
            return pCasServer.GetObjectDefinitions(ver, out caseDefnXML, out errMsg);
        }

        /// <summary>
        /// Runs the lookup on a new named thread and blocks on Join until it ends. The out
        /// parameters always stay at null, null and -100; only the returned ODS carries the result.
        /// </summary>
        public string GetObjectFromIDHelper(string htmlId, out string casODS, out string err, out int ret)
        {
            casODS = null;
            err = null;
            ret = -100;
            GetObjectFromIdChannelHelper helper = new GetObjectFromIdChannelHelper(m_casListener.CASAutomationObject, htmlId);
            Thread thread = new Thread(new ThreadStart(helper.ThreadSent));
            thread.Name = "GetObjectFromIDHelper Thread";
            thread.Start();
            thread.Join();
            return helper.ODS;            
        }
        /// <summary>
        /// On the base channel this returns null at once. Anywhere else it throws
        /// ChannelSwitchException carrying a helper whose Send performs the lookup, so it never
        /// returns a found ODS itself.
        /// </summary>
        public string GetObjectFromIDHelper1(string htmlId, out string casODS, out string err, out int ret)
        {
            casODS = null;
            err = null;
            ret = -100;
          
            if (TestContext.GetBaseChannel().IsCurrentChannel())
            {
                // we are here, we are done, just return the errors
                // eat the exception to propigate results back.
                return null;
            }

            ISSCASAutomation pCasServer = this.m_casListener.CASAutomationObject;
            // we are not are there, we can go only later, we need to throw an exception
            GetObjectFromIdChannelHelper chanHelper = new GetObjectFromIdChannelHelper(pCasServer, htmlId);
            throw new ChannelSwitchException(chanHelper);
        }

        public int GetRootObject(out string casODS, out string err)
        {
            // A result of -1 with null outputs means no automation object was available.
            int iResult = -1;
            casODS = null; 
            err = null;
            ISSCASAutomation pCasServer = this.m_casListener.CASAutomationObject;
            
            if (pCasServer != null)
            {
                iResult = pCasServer.GetRootObject(out casODS, out err);                
            }

            return iResult;
        }

        public string GetLastError()
        {
            string err = null;
            ISSCASAutomation pCasServer = this.m_casListener.CASAutomationObject;
            pCasServer.GetLastError(out err);
            return err;
        }

        //
        // Return true if the Siebel window has been fully downloaded, false otherwise.
        public Boolean IsDocumentComplete()
        {
            ISSCASAutomation pCasServer = m_casListener.CASAutomationObject;
            return m_casListener.IsDocumentComplete();
        }

        //
        // Clear the state managed by this class.
        public void ClearCASInfo()
        {
            // Also drops every queued event, so recorded events not yet fetched are lost.
            m_eventName = null;
            m_args = null;
            m_casODS = null;
            eventQueue.Clear();
        }

        //
        // attach   
        public void AttachCAS(int hWnd, string frmName)
        {
            debug.Verbose("Attach to CAS requested for {0} : {1}", hWnd, frmName);
            
            ISSCASAutomation pCasServer = this.m_casListener.CASAutomationObject;
        }

        /// <summary>
        /// Detaches only when an automation object is cached; DetachCASObject stops recording
        /// before releasing it.
        /// </summary>
        public void DetachCAS(int hWnd, string frmName)
        {
            debug.Verbose("Detach from CAS requested for {0} : {1}", hWnd, frmName);
            
            if (m_casListener.CASAvailable)
                m_casListener.DetachCASObject();
        }

        public Object GetConnectedBrowser()
        {
            // Null when the last site was missing or was not an IWebBrowser2.
            return m_casListener.ConnectedBrowser;
        }


        public void Dispose()
        {
            m_casListener = null;
        }

        /// <summary>
        /// Always stores the event as the latest one. It is queued, and the "Siebel" domain marked
        /// as having pending events, only while the recorder runs; otherwise it lives only in the
        /// latest-event fields until overwritten.
        /// </summary>
        private void Record(string casODS, string eventName, ref object pArgs)
        {
            debug.Verbose("CAS Record Event: ODS:" + casODS + " Event:" + eventName);

            this.m_casODS = casODS;
            this.m_eventName = eventName;
            this.m_args = pArgs;

            // fire Event if recorder is running.
            IActionRecorderEventService arInst =(IActionRecorderEventService)
                ServiceBroker.GetServiceBroker().FindService(
                    typeof(IActionRecorderEventService).FullName);
            if (arInst.IsRecorderRunning())
            {
                PushEvent(casODS, eventName, pArgs);
                arInst.SetPendingEventsDomain("Siebel");
            }
        }

     


        private void PushEvent(String ods, String eventName, Object pArgs)
        {
            eventQueue.Enqueue(new EventInfo(ods, eventName, pArgs));
        }
    }
}
