/*
 * Gives the listener a top-level window that receives the registered "IvoryEvent" message and
 * turns it into recording and attach calls on the CAS information provider. The form only supplies
 * the window handle and a title built from the type name and the process id. RFTEventListener
 * subclasses that handle, handles the registered message itself and passes every other message on
 * to default processing. WParam selects the action: start or resume begins recording, stop or
 * pause ends it, and two more codes attach or detach. The subclass is released when the form
 * closes and again on disposal.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Diagnostics;
using System.Runtime.InteropServices;

using MelleVan.Ft.Util;

namespace MelleVan.Ft.Domain.Siebel.Internal
{
    public class RFTEventListenerTopLevelForm : System.Windows.Forms.Form
    {
        private static MelleVan.Ft.Util.FtDebug debug = new MelleVan.Ft.Util.FtDebug("SiebelDomain");
        private ISiebelCASListener m_casListener = null;

        private RFTEventListener m_evt = null;

        private System.ComponentModel.Container components = null;

        public RFTEventListenerTopLevelForm(ISiebelCASListener casListener)
        {
            InitializeComponent();

            // Gives titles like "RFTEventListenerTopLevelForm_4242", replacing the one set in
            // InitializeComponent, so each process gets its own window title.
            this.Text = string.Format("{0}_{1:d}",GetType().Name,Process.GetCurrentProcess().Id);
            m_casListener = casListener;
            m_evt = new RFTEventListener(casListener);
            debug.Verbose("Attaching listener to : 0x{0:x}",this.Handle);
            // Reading Handle creates the window if it does not exist yet. AssignHandle then routes
            // this window's messages through RFTEventListener.WndProc first.
            m_evt.AssignHandle(this.Handle);
            
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
                // m_evt is nulled after disposal so the Closed handler and Dispose never release
                // the same handle twice.
                if (m_evt != null)
                {
                    m_evt.Dispose();
                    m_evt = null;
                }
                m_casListener = null;
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.Name = "RFTEventListenerTopLevelForm";
            this.Text = "RFTEventListenerTopLevelForm";
            this.Closed += new EventHandler(this.RFTEventListenerTopLevelForm_Closed);

        }

        /// <summary>
        /// Releases the subclass when the form closes, so the registered message is no longer
        /// handled even before the form is disposed.
        /// </summary>
        private void RFTEventListenerTopLevelForm_Closed(object sender, EventArgs e)
        {
            debug.Debug("Removing top level window listener");
            if (m_evt != null)
            {
                m_evt.Dispose();
                m_evt = null;
            }
        }
    }


    // Tag-along Window to process registered Windows messages to capture
    // record and playback state changes
    internal class RFTEventListener : System.Windows.Forms.NativeWindow, IDisposable
    {
        private static MelleVan.Ft.Util.FtDebug debug = new MelleVan.Ft.Util.FtDebug("SiebelDomain");
      
        private const uint WM_CLOSE = 0x10;
        private const uint WM_DESTROY = 0x2;

        /// <summary>
        /// WParam codes carried by the registered message. Any other code is still consumed with
        /// result zero and no action.
        /// </summary>
        private const Int32 START_EVENT = 0;
        private const Int32 STOP_EVENT = 1;
        private const Int32 PAUSE_EVENT = 2;
        private const Int32 RESUME_EVENT = 3;
        private const Int32 CASATTACH_EVENT = 100;
        private const Int32 CASDETACH_EVENT = 101;
        /// <summary>
        /// Registered once when the type loads. Every process that registers the same string gets
        /// the same message id, which lets other processes post it.
        /// </summary>
        private static int IVORYMSG = RegisterWindowMessage("IvoryEvent");

        [DllImport("user32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        private static extern int RegisterWindowMessage(string lpString);

        private int windowHandle;

        private ISiebelCASListener m_casListener = null;

        public RFTEventListener(ISiebelCASListener casListener)
        {
            this.m_casListener = casListener;
        }

        #region IDisposable Members

        public void Dispose()
        {
            ReleaseHandle();
        }

        #endregion

        #region Overrides

        /// <summary>
        /// Called whenever AssignHandle or ReleaseHandle changes the handle; after ReleaseHandle
        /// the stored value is 0.
        /// </summary>
        protected override void OnHandleChange()
        {
            this.windowHandle = (Int32)this.Handle;
        }

        /// <summary>
        /// The registered message never reaches the form's own window procedure: its Result is set
        /// to zero and the method returns before base.WndProc. Each case asks the listener for its
        /// provider again, and SiebelCASListener creates one on first request.
        /// </summary>
        protected override void WndProc(ref System.Windows.Forms.Message m)
        {
            if (m.Msg == IVORYMSG)
            {
                debug.Debug("WndProc: Received Msg:" + m.Msg + ":" + m);
            }

            // Check for record/playback state msgs.
            if (m.Msg == IVORYMSG)
            {
                // Record/playback State change
                IntPtr newStateInt = m.WParam;
                
                ISiebelCASInfoProvider prv;
                string error;
                switch (newStateInt.ToInt32())
                {
                    case START_EVENT:
                    case RESUME_EVENT: // resume
                        prv = m_casListener.GetCASInfoProvider();
                        error = null;
                        // The error text is discarded; recording state is changed for its side
                        // effect only.
                        prv.StartRecording(out error);
                        break;
                    case STOP_EVENT:
                    case PAUSE_EVENT: // pause
                        prv = m_casListener.GetCASInfoProvider();
                        error = null;
                        prv.StopRecording(out error);
                        break;
                    case CASATTACH_EVENT:
                        // Zero and null are passed because the provider's AttachCAS and DetachCAS
                        // only log these arguments.
                        m_casListener.GetCASInfoProvider().AttachCAS(0, null);
                        break;
                    case CASDETACH_EVENT:
                        m_casListener.GetCASInfoProvider().DetachCAS(0, null);
                        break;
                }
                m.Result = IntPtr.Zero;  
                return;
            }
            base.WndProc(ref m);

        }
        #endregion
    }
}
