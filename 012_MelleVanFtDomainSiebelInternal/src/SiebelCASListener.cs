/*
 * Runs inside the browser process as a COM-creatable object that tracks one browser and finds the
 * CAS automation object embedded in its page. It publishes itself for another application domain
 * through the marshal helper. InfestSiebel is the entry point: it stores the site, attaches to the
 * browser, loads the test domain, publishes the listener and creates the message window. The
 * automation object is cached in m_pAutomation, filled by WebBrowserDocumentComplete for a
 * top-level browser or lazily by CASAutomationObject, and cleared by DetachCASObject after
 * recording stops. IsDocumentComplete walks every nested frame to report whether all frame
 * documents have finished loading.
 */
using System;
using System.Runtime.InteropServices;
using System.Threading;

using System.Runtime.Remoting;
using System.Runtime.Remoting.Lifetime;
using Microsoft.Win32;
using Interop.Shdocvw;
using Interop.cascomLib;
using mshtml;

using MelleVan.Ft.Sys;
using MelleVan.Util;
using MelleVan.Ft.Util;


// This assembly is running inside IE's process/thread space.
// All Siebel automation (recording and playback) is serviced
// from this assembly.

namespace MelleVan.Ft.Domain.Siebel.Internal
{
    using Object = System.Object;
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("F4320422-0D32-45af-9AF6-E73966E92F0F")]
    public partial class SiebelCASListener : MarshalByRefObject, ISiebelCASListener, IInfestSiebel, IDisposable
    {
        private static FtDebug debug = new FtDebug("SiebelDomain");

        /// <summary>
        /// Created lazily by GetCASInfoProvider; Dispose drops it without disposing it.
        /// </summary>
        private SiebelCASInfoProvider m_SblCASInfoPrv;
        /// <summary>
        /// Null means not found yet or detached. While it stays null, every read of
        /// CASAutomationObject repeats the frame search.
        /// </summary>
        private ISSCASAutomation m_pAutomation;
        /// <summary>
        /// Site from the latest non-null InfestSiebel call, used by ConnectedBrowser, TryToFindCAS
        /// and IsDocumentComplete.
        /// </summary>
        private object m_lastSite = null;
        private IntPtr m_thisComObject = IntPtr.Zero;
        private RFTEventListenerTopLevelForm m_listenerForm = null;



        public SiebelCASListener()
        {
        }

        ~SiebelCASListener()
        {
            // Runs the same cleanup as an explicit Dispose.
            this.Dispose();
        }

        /***********************************************************/
        #region IInfestSiebel Members
       
        public void InfestSiebel(object site)
        {
            debug.Verbose("Infest Siebel Called");
            // A site that is not an IWebBrowser2 is still stored, and Attach then receives a null
            // browser.
            Interop.Shdocvw.IWebBrowser2 browser = site as Interop.Shdocvw.IWebBrowser2;

            // A null site skips attaching and publishing but still gets the message window created
            // below.
            if (site != null)
            {
                m_lastSite = site;
                this.Attach(browser);

                debug.Verbose("SiebelCASListener Starting Domain...");
                SiebelTestDomainLoader.Load();

                debug.Verbose("SiebelCASListener Exporting CAS information provider");
                // Each non-null call raises the marshal helper's count by one; only the first call
                // actually stores the object in AppDomain data.
                this.MarshalSiebelCASInfoProvider();
            }

            // Created once per listener, so repeated InfestSiebel calls reuse the same message
            // window.
            if (m_listenerForm == null)
            {
                debug.Verbose("SiebelCASListener Creating a listener window.");
                m_listenerForm = new RFTEventListenerTopLevelForm(this);
            }
                        
        }

        public void Dispose()
        {
            // m_lastSite is cleared first, so ConnectedBrowser returns null from here on.
            // DetachCASObject then stops recording and releases the cached automation object
            // before the window is disposed.
            m_lastSite = null;
            this.DetachCASObject();
            this.m_SblCASInfoPrv = null;

            if (m_listenerForm != null)
            {
                m_listenerForm.Dispose();
                m_listenerForm = null;
            }
        }




        #endregion
        /***********************************************************/

        /// <summary>
        /// Get the transport interface
        /// </summary>
        /// <returns></returns>
        public ISiebelCASInfoProvider GetCASInfoProvider()
        {
            // The provider's constructor also registers the action recorder event service, so this
            // first call has that side effect.
            if (m_SblCASInfoPrv == null)
                m_SblCASInfoPrv = new SiebelCASInfoProvider(this);
            
            return m_SblCASInfoPrv;
        }

        /// <summary>
        /// Whenever the WebBrowser document is complete
        /// attempt to get the CASAutomationObject from
        /// the Siebel object template.
        /// </summary>
        /// <param name="pDisp"></param>
        /// <param name="URL"></param>
        private void WebBrowserDocumentComplete(object pDisp, ref object URL)
        {
            
            // get the browser for the specified object
            IWebBrowser2 browser = pDisp as IWebBrowser2;
           
            // Only events for the top-level browser are handled; document-complete events raised
            // for frames are ignored.
            if (browser.TopLevelContainer)
            {
                debug.Verbose("SiebelCASListener WebBrowserDocumentComplete - browser is null {0} CasServer is null {1} IsTopLevel:{2}", browser == null, m_pAutomation == null, browser.TopLevelContainer);
                // Searches only while nothing is cached, so later page loads keep the first object
                // until DetachCASObject clears it.
                if (browser != null && m_pAutomation == null)
                {
                    m_pAutomation = GetCASObject(browser) as ISSCASAutomation;
                    debug.Verbose("SiebelCASListener WebBrowserDocumentComplete - Found CAS object? ({0})",(m_pAutomation!=null));
                    if (m_pAutomation != null)
                    {
                        SiebelWrapperObject.SetObjectDump(null);
                        // If the recorder is already running when the object is found, recording
                        // starts at once so the new page's events are captured.
                        if (TestContext.IsRecorderRunning())
                        {
                            string s;

                            int result = GetCASInfoProvider().StartRecording(out s);
                            debug.Verbose("Result from DocumentComplete StartRecording: " + result + " with error: " + s);
                        }
                    }
                }
            }
        }

        public void DetachCASObject()
        {
            debug.Verbose("SiebelCASListener Detach CAS server");
            // Returns at once when nothing is cached, so repeated calls do nothing further.
            if (m_pAutomation == null) return;

            try
            {
                // make sure events aren't still being record
                ISiebelCASInfoProvider prv = GetCASInfoProvider();
                string err;
                prv.StopRecording(out err);

                if (Marshal.IsComObject(m_pAutomation)) Marshal.ReleaseComObject(m_pAutomation);
            }
            finally
            {
                // Cleared in finally so the cache is reset even if StopRecording throws; that
                // exception still propagates to the caller.
                m_pAutomation = null;
            }
        }

        
        internal Interop.Shdocvw.IWebBrowser2 ConnectedBrowser
        {
            get
            {
                return m_lastSite as Interop.Shdocvw.IWebBrowser2;
            }
        }

        internal Boolean CASAvailable
        {
            get
            {
                return (m_pAutomation != null);
            }
        }

        /// <summary>
        /// Lazy getter: with nothing cached, each read runs a full frame search and can still
        /// return null.
        /// </summary>
        internal ISSCASAutomation CASAutomationObject
        {
            get
            {
                if (m_pAutomation == null)
                    TryToFindCAS();
                return m_pAutomation;
            }
        }

        // attempt to get a hold of the COM automation server
        private void TryToFindCAS()
        {
            debug.Verbose("SiebelCASListener trying to find CAS element");

            // Needs m_lastSite to hold a browser, because GetCASObject reads its HWND for logging
            // before entering its try block.
            object o = GetCASObject(m_lastSite as Interop.Shdocvw.IWebBrowser2);
            if (o != null)
            {
                // A hosted object that is not ISSCASAutomation leaves m_pAutomation null, and the
                // next read searches again.
                m_pAutomation = o as ISSCASAutomation;
            }
        }

        // given a web browser object, look for the Siebel CAS object
        private Object GetCASObject(IWebBrowser2 browser)
        {
            debug.Verbose("SiebelCASListener GetCASObject - on HWND {0} Thread : {1} ThreadID : {2}", browser.HWND, Thread.CurrentThread.Name, AppDomain.GetCurrentThreadId());

            object o = null;

            try
            {
                HTMLDocument doc = browser.Document as HTMLDocument;
                if (doc != null)
                {
                    FramesCollection fcol = doc.frames;
                    IHTMLElement element = CASFinder.Find(fcol);

                    if (element != null)
                    {
                        IHTMLObjectElement obj = element as IHTMLObjectElement;
                        if (obj != null)
                        {
                            o = obj.@object;
                        }
                        if (Marshal.IsComObject(element)) Marshal.ReleaseComObject(element);
                    }
                    if (fcol != null)
                        if (Marshal.IsComObject(fcol)) Marshal.ReleaseComObject(fcol);
                    if (Marshal.IsComObject(doc)) Marshal.ReleaseComObject(doc);
                }
            }
            catch (Exception e)
            {
                debug.Error("SiebelCASListener Exception finding automation server. " + e.Message);
            }
            return o;
        }

        #region Overrides

        /// <summary>
        /// Obtains a lifetime service object to control the lifetime
        /// policy for this instance.
        /// </summary>
        /// <returns>An object of type ILease used to control the lifetime policy</returns>
        public override object InitializeLifetimeService()
        {
            ILease lease = (ILease)base.InitializeLifetimeService();

            // We set this Remoting object to a minute, 
            // however on the client side we Renew
            // the lease object when we have a call from the
            // client application.
            if (lease.CurrentState == LeaseState.Initial)
            {
                // Lease times can only be set while the lease is still Initial, so a lease that is
                // already active is returned unchanged.
                lease.InitialLeaseTime = TimeSpan.FromMinutes(1);
            }
            return lease;
        }

        #endregion

        //
        // Make this listener available to the domain that the
        // client application is running in (RTU)
        private void MarshalSiebelCASInfoProvider()
        {
            SiebelCASProviderMarshalHelper.MarshallCASInfoProvider(this);
            
        }

        private void UnMarshalSiebelCASInfoProvider()
        {
            SiebelCASProviderMarshalHelper.UnmarshallCASInfoProvider();            
        }

        // return true if the siebel document is completely loaded
        // loop through all IFRAMES a document has, and
        // return true if all of them are done = complete
        internal Boolean IsDocumentComplete()
        {
            try
            {
                if (m_lastSite != null)
                {
                    Interop.Shdocvw.IWebBrowser2 webbrowser = m_lastSite as Interop.Shdocvw.IWebBrowser2;
                    return this.IsDocumentComplete(webbrowser);
                }
            }
            catch (Exception e)
            {
                debug.Warning(e.Message);
                return true;
            }
            return true;
        }

        /// <summary>
        /// Starts at true and lets every frame document at every depth vote. A page without frames
        /// counts as complete whatever its own readyState is; two frames reading "complete" and
        /// "interactive" give false.
        /// </summary>
        internal Boolean IsDocumentComplete(Interop.Shdocvw.IWebBrowser2 browser)
        {
            IHTMLDocument2 doc = browser.Document as IHTMLDocument2;
            Boolean bComplete = true;
            FramesCollection fcol = doc.frames;
            IsDocumentComplete(fcol, ref bComplete);
            if(fcol!=null)
                if (Marshal.IsComObject(fcol)) Marshal.ReleaseComObject(fcol);
            if (Marshal.IsComObject(doc)) Marshal.ReleaseComObject(doc);
            return bComplete;
        }

        /// <summary>
        /// bComplete is ANDed across frames, so once it is false it stays false. The walk still
        /// visits and releases every remaining frame.
        /// </summary>
        private void IsDocumentComplete(FramesCollection fcol, ref Boolean bComplete)
        {

            HTMLWindow2 w;
            for (int i = 0; i < fcol.length; i++)
            {
                object varindex = i;
                w = fcol.item(ref varindex) as HTMLWindow2;

                IHTMLFrameBase2 frame = ((HTMLWindow2)w).frameElement as IHTMLFrameBase2;
                if (frame != null)
                {
                    IHTMLWindow2 hFrame1 = frame.contentWindow;
                    if (hFrame1 != null)
                    {
                        IHTMLDocument2 hFrameDoc = hFrame1.document;
                        if (hFrameDoc != null)
                        {
                            // ToLower makes the comparison case-insensitive; any state other than
                            // "complete", such as "loading", makes the result false.
                            bComplete = bComplete &&
                                hFrameDoc.readyState.ToLower() == "complete";
                            
                            if (Marshal.IsComObject(hFrameDoc)) Marshal.ReleaseComObject(hFrameDoc);
                        }
                        if (Marshal.IsComObject(hFrame1)) Marshal.ReleaseComObject(hFrame1);
                    }
                    if (Marshal.IsComObject(frame)) Marshal.ReleaseComObject(frame);
                }
                // Child frames are checked whether or not this window had a frame element.
                FramesCollection col2 = ((HTMLWindow2)w).frames;
                IsDocumentComplete(col2, ref bComplete);

                if (col2 != null)                
                    if (Marshal.IsComObject(col2)) Marshal.ReleaseComObject(col2);
                if (Marshal.IsComObject(w)) Marshal.ReleaseComObject(w);
            }
        }

    }
}
