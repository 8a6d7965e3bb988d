/*
 * Connects the automation framework to SAP GUI scripting for recording and for playback. During
 * recording, the SAP session callback turns each user action into method specifications on
 * component proxies and hands them to the shared SAPGuiMethodSpecProvider, from which
 * GetProxyEvents later drains them as one sequence. During playback, Find joins the Id properties
 * of a mapped path into one SAP component id and searches the session windows for it.
 * GetTopLevelObject ties a native window to a frame or dialog proxy. The recordLocker lock and the
 * inPlaybackMode and processEvents flags decide whether callbacks record anything, and
 * RegisterProxies must run before any proxy lookup.
 */
using System;

using Interop.SAPScripting;

using MelleVan.Ft;
using MelleVan.Ft.Domain;
using MelleVan.Ft.Monitoring;
using MelleVan.Ft.Object.Manager;
using MelleVan.Ft.Object.Map;

using MelleVan.Ft.Sys;
using MelleVan.Ft.Sys.Graphical;
using MelleVan.Ft.Value;
using MelleVan.Ft.Script;

using MelleVan.Ft.Reflection;

using MelleVan.Ft.Services;
using MelleVan.Ft.Util;
using MelleVan.Util;


using System.Collections;
using System.Diagnostics;
using System.Threading;

namespace MelleVan.Ft.Domain.SAP
{
    using Object = System.Object;
    public partial class SAPTestDomainImplementation : TestDomainImplementation
    {
        public const String NAME = "SAP";
        /// <summary>
        /// Property keys for the connection and session numbers, read from the first element of a
        /// mapped path and from each frame proxy to pick the matching session window.
        /// </summary>
        private const String PROPERTY_CONNECTIONNUMBER = ".connectionNumber";
        private const String PROPERTY_SESSIONNUMBER = ".sessionNumber";
        private const String PROPERTY_ID = "Id";
        private const String PROPERTY_ROLE = "#role";

        private static FtDebug debug = new FtDebug("SAPDomainEvent");

        /// <summary>
        /// Stays null until RegisterProxies runs; the event callback skips all work while it is
        /// null.
        /// </summary>
        private SAPProxyMap proxyMap = null;

        /// <summary>
        /// Static, so one lock serialises the event callback and SetPlayBackMode across every
        /// instance of this domain.
        /// </summary>
        private static object recordLocker = new Object();
        public object SAPAppObj;
        public ArrayList sessions;
        public int sessionCount;
        public GuiSession theSession;
        public GuiConnection theConnection;
        public GuiApplication theApp;
        private String[] sapApps;
        /// <summary>
        /// Recording happens only while processEvents is true and inPlaybackMode is false;
        /// PrepareDomainsForRecording clears both.
        /// </summary>
        private bool processEvents = false;
        /// <summary>
        /// When set, the next ResizeWorkingPane event info ends the current batch and clears this
        /// flag again.
        /// </summary>
        private bool stopRecording = false;
        private bool inPlaybackMode = false;
        private bool isRecorderRunning = false;
        /// <summary>
        /// Maps a window's UI thread id to its IChannel; GetUsableChannel fills it, so windows on
        /// one thread share one channel.
        /// </summary>
        private Hashtable channels;

        /// <summary>
        /// Runs the callback under recordLocker so that events and playback-mode changes cannot
        /// interleave.
        /// </summary>
        private void SAPSessionChangeEvent(GuiSession session, GuiComponent component, object commandArray)
        {
            lock (recordLocker)
            {
                SAPSessionChangeEvent(session, component, commandArray, true);
            }
        }

        private void SAPSessionChangeEvent(GuiSession session, GuiComponent component, object commandArray, bool isSynchronized)
        {
            debug.Debug("SAPSessionChangeEvent():Playback mode flag is : " + inPlaybackMode);
            // Events raised while Find has put the domain in playback mode, or before
            // processEvents is set, are ignored.
            if ((!inPlaybackMode) && processEvents)
            {
                IActionRecorderEventService recorderService = (IActionRecorderEventService)ServiceBroker.GetServiceBroker().FindService(typeof(IActionRecorderEventService).FullName);
                try
                {
                    // A commandArray that is not an object[] leaves commands null, and that null
                    // is still passed to GetProxySAPEventInfo.
                    object[] commands = commandArray as object[];
                    if (commands != null && commands.Length > 0 && component != null)
                        debug.Debug("Command: " + commands[0].ToString() + " on component: " + component.Type);

                    if (proxyMap != null)
                    {
                        GuiFrameWindow window = session.ActiveWindow;
                        // The active window's handle selects the channel by its owning thread, so
                        // all proxies made here share that window's channel.
                        IntPtr windowHandle = (IntPtr)window.Handle;

                        //component may be null when an session clicked handler is triggered, ex:close session.
                        if (component == null)
                            component = window as GuiComponent;

                        SAPGuiComponentProxy proxy = proxyMap.GetProxy(this, GetUsableChannel(windowHandle), component) as SAPGuiComponentProxy;
                        // One SAP event can yield several method infos, each recorded as its own
                        // specification.
                        SAPGuiComponentProxy.SAPMethodInfo[] sapEventInfo = proxy.GetProxySAPEventInfo(component, commands);
                        for (int i = 0; i < sapEventInfo.Length; i++)
                        {
                            // A ResizeWorkingPane info while stopRecording is set drops itself and
                            // every later info in this batch.
                            if (stopRecording && sapEventInfo[i].method.Equals("ResizeWorkingPane"))
                            {
                                stopRecording = false;
                                break;
                            }

                            MethodSpecification theSpec = null;
                            // When an info names a different component (compared by Id), the
                            // specification is built on that component's own proxy rather than on
                            // the event source's.
                            if (sapEventInfo[i].component != null && sapEventInfo[i].component.Id != component.Id)
                            {
                                SAPGuiComponentProxy cProxy = proxyMap.GetProxy(this, GetUsableChannel(windowHandle), sapEventInfo[i].component) as SAPGuiComponentProxy;
                                theSpec = MethodSpecification.ProxyMethod((ProxyTestObject)cProxy, sapEventInfo[i].method, sapEventInfo[i].args, sapEventInfo[i].isDataDrivable);
                            }
                            else
                                theSpec = MethodSpecification.ProxyMethod((ProxyTestObject) proxy, sapEventInfo[i].method, sapEventInfo[i].args, sapEventInfo[i].isDataDrivable);

                            if (theSpec != null)
                            {
                                // Each specification goes to the shared provider and the recorder
                                // is told the SAP domain has pending events; GetProxyEvents
                                // collects them later.
                                SAPGuiMethodSpecProvider.GetMethodSpecProvider().SetMethodSpec(theSpec);
                                //propagate it to the recorder
                                recorderService.SetPendingEventsDomain(NAME);
                            }
                        }
                    }

                }
                catch (Exception e)
                {
                    // Exceptions are logged and swallowed, so a failure never propagates back into
                    // the SAP callback.
                    debug.Error("Exception in SAP Event Callback: " + e.ToString());
                }
            }
        }

        /// <summary>
        /// Removes the destroyed session from sessions by matching Id, then turns off recording on
        /// it if the recorder is running.
        /// </summary>
        private void DestroySAPSessionEvent(GuiSession session)
        {
            debug.Debug("Destroy Called for session");

            

            // Holds the count before removal; the loop breaks right after RemoveAt, so the shifted
            // indices and this count are not used again.
            sessionCount = sessions.Count;
            debug.Debug("Destroy(): session count " + sessionCount);

            for (int sessionNum = 0; sessionNum < sessionCount; sessionNum++)
            {
                try
                {
                    debug.Debug("Destry(): processing the session :" + sessionNum + " session value is : " + sessions[sessionNum]);
                    GuiSession theSession = sessions[sessionNum] as GuiSession;
                    String id = theSession.Id;
                    debug.Debug("Session id is " + session.Id);
                    if (id.Equals(session.Id))
                    {
                        debug.Debug("Destroy(): Removing the session");
                        sessions.RemoveAt(sessionNum);
                        break;
                    }
                }
                catch (Exception ex)
                {
                    debug.Debug("DestroySAPSessionEvent(): got exception : " + ex.StackTrace);
                    // Any exception while reading an entry ends the scan without removing anything
                    // further.
                    break;
                }
            }

            debug.Debug("Now checking isRecorderRunning : " + isRecorderRunning + " and session count: " + sessions.Count);
            if (isRecorderRunning)
            {
                debug.Debug("Destry(): setting the Record to false");
                session.Record = false;
            }

            debug.Debug("Destroy finished for session");
        }

        private void SAPErrorEvent(Int32 ErrorId, String Desc1, String Desc2, String Desc3, String Desc4)
        {
        }

        public override String GetImplementationName()
        {
            return GetName();
        }

        public void SAPApplication_CreateSession(GuiSession session)
        {
            // do nothing
        }

        /// <summary>
        /// Entering playback also clears isRecorderRunning; leaving playback leaves that flag as it
        /// was.
        /// </summary>
        private void SetPlayBackMode(bool mode)
        {
            lock (recordLocker)
            {
                inPlaybackMode = mode;
                debug.Debug("Setting the playback mode " + inPlaybackMode);
                if (inPlaybackMode)
                {
                    isRecorderRunning = false;
                }
            }
        }

        /// <summary>
        /// Scans the path once to build the id, stopping early at a description object, then looks
        /// for it first in the frame whose connection and session match the path and then in any
        /// frame. Example: Id segments "/a" and "/b" give "/a/b", and FindById receives "a/b".
        /// </summary>
        public override FindResult Find(IMappedTestObject[] pathToFind)
        {
            debug.Debug("calling synchronized Find()");
            // Playback mode stays on after Find returns, so SAP events raised while finding and
            // replaying are not recorded until PrepareDomainsForRecording clears it.
            SetPlayBackMode(true);

            ProxyTestObject proxy = null;
            ProxyTestObject[] foundTestObjects = null;
            int[] grandParentTraversal = null;
            String id = String.Empty;
            // With no number on the first element these stay -1, and the first search pass then
            // matches only a frame that reports -1.
            int connectionNumber = -1;
            int sessionNumber = -1;
            bool foundAtLeastOneDomain = false;
            bool searchForDescriptionObject = false;
            int i = -1;
            // can we find an object matching pathToFind
            for (int j = 0; j < pathToFind.Length; j++)
            {
                SpyMappedPair.MappedPair aPair = new SpyMappedPair.MappedPair();
                IMappedTestObject result = pathToFind[j];
                String[] propertyNames = result.GetPropertyNames();
                String propertyValue = null;
                for (int k = 0; k < propertyNames.Length; k++)
                {
                    String propertyName = propertyNames[k];
                    // Only the first path element supplies the connection and session numbers.
                    if (j == 0)
                    {
                        if (propertyName.Equals(PROPERTY_CONNECTIONNUMBER))
                            connectionNumber = (int)result.GetProperty(PROPERTY_CONNECTIONNUMBER);
                        else if (propertyName.Equals(PROPERTY_SESSIONNUMBER))
                            sessionNumber = (int)result.GetProperty(PROPERTY_SESSIONNUMBER);
                    }
                    // A description object stops this element's property scan, so its own Id is
                    // never read; the outer loop then also stops, leaving id with the earlier
                    // segments only.
                    if (propertyName.Equals("#descriptionobject"))
                    {
                        searchForDescriptionObject = true;
                        break;
                    }
                    else if (propertyName.Equals(PROPERTY_ID))
                    {
                        Object theValue = result.GetProperty(PROPERTY_ID);
                        // A regular-expression Id cannot be turned into one FindById string, so
                        // the whole search reports CAN_NOT_FIND.
                        if (theValue is RegularExpression)
                        {
                            debug.Debug("Synchronized Find() Returned");
                            return new FindResult(FindResult.CAN_NOT_FIND, (ProxyTestObject[])null, (int[])null);
                        }
                        // A non-string Id gives null here, which adds nothing to id.
                        propertyValue = result.GetProperty(PROPERTY_ID) as String;
                    }
                    else if (propertyName.Equals(PROPERTY_ROLE))
                    {
                        String role = result.GetProperty(PROPERTY_ROLE) as String;
                        // Elements with the role Label are reported as not findable by this
                        // domain.
                        if (role.Equals("Label"))
                        {
                            debug.Debug("Synchronized Find() Returned");
                            return new FindResult(FindResult.CAN_NOT_FIND, (ProxyTestObject[])null, (int[])null);
                        }
                    }
                }

                // i keeps the index of the last element processed; description-object children
                // report it as their parent index.
                i = j;
                if (searchForDescriptionObject)
                    break;

                id = id + propertyValue;
            }

            debug.Debug("Calling TopLevel objects");
            IEnumerator frames = GetTopLevelObjects();
            while (frames.MoveNext())
            {
                SAPGuiFrameWindowProxy SAPProxyFrame = (SAPGuiFrameWindowProxy)frames.Current;
                int curConnectionNumber = (int)SAPProxyFrame.GetProperty(PROPERTY_CONNECTIONNUMBER);
                int curSessionNumber = (int)SAPProxyFrame.GetProperty(PROPERTY_SESSIONNUMBER);

                // The first pass prefers the frame whose connection and session numbers match the
                // path's first element.
                if ((connectionNumber == curConnectionNumber) && (sessionNumber == curSessionNumber))
                {
                    SAPGuiSessionProxy session = SAPProxyFrame.GetSession();
                    // Substring(1) drops the leading separator of the first segment. An empty id
                    // finds nothing.
                    proxy = (id.Length > 0) ? session.FindById(id.Substring(1), false) : null;
                    if (proxy != null)
                    {
                        // For a description object, every mappable child of the found proxy is
                        // returned as a partial match, each with grandparent -1 and parent index
                        // i.
                        if (searchForDescriptionObject)
                        {
                            ProxyTestObject[] children = proxy.GetMappableChildren();
                            grandParentTraversal = new int[children.Length];
                            int[] parentTraversal = new int[children.Length];
                            for (int a = 0; a < children.Length; a++)
                            {
                                grandParentTraversal[a] = -1;
                                parentTraversal[a] = i;
                            }
                            debug.Debug("Synchronized Find() Returned");
                            return new FindResult(FindResult.FOUND_PARTIALLY, children, grandParentTraversal, parentTraversal);
                        }
                        else
                        {
                            // The window is brought to the front before the object is returned for
                            // playback.
                            SAPProxyFrame.BringWindowToFront();
                            foundTestObjects = new ProxyTestObject[1];
                            grandParentTraversal = new int[1];
                            foundTestObjects[0] = proxy;
                            grandParentTraversal[0] = 0;
                            debug.Debug("Synchronized Find() Returned");
                            return new FindResult(FindResult.FOUND, foundTestObjects, grandParentTraversal);
                        }
                    }
                    else
                    {
                        //The correct window was found-- return NOT_FOUND
                        debug.Debug("Synchronized Find() Returned");
                        // When the matching session lacks the object, NOT_FOUND is returned at
                        // once without trying other sessions.
                        return new FindResult(FindResult.NOT_FOUND, (ProxyTestObject[])null, (int[])null);
                    }
                }
            }
            

            //Session Isn't correct.  Find the first session and the first matching object
            frames.Reset();
            // Fallback pass: the first frame of any session holding the id wins, and a hit is
            // always returned as FOUND, even for a description object.
            while (frames.MoveNext())
            {
                foundAtLeastOneDomain = true;
                SAPGuiFrameWindowProxy SAPProxyFrame = (SAPGuiFrameWindowProxy)frames.Current;
                SAPGuiSessionProxy session = SAPProxyFrame.GetSession();
                proxy = (id.Length > 0) ? session.FindById(id.Substring(1), false) : null;
                if (proxy != null)
                {
                    SAPProxyFrame.BringWindowToFront();
                    foundTestObjects = new ProxyTestObject[1];
                    grandParentTraversal = new int[1];
                    foundTestObjects[0] = proxy;
                    grandParentTraversal[0] = 0;
                    debug.Debug("Synchronized Find() Returned");
                    return new FindResult(FindResult.FOUND, foundTestObjects, grandParentTraversal);
                }
            }

            //found a session, not the object.
            if (foundAtLeastOneDomain)
            {
                debug.Debug("Synchronized Find() Returned");
                return new FindResult(FindResult.CAN_NOT_FIND, (ProxyTestObject[])null, (int[])null);
            }
            
            debug.Debug("Synchronized Find() Returned");
            return new FindResult(FindResult.NOT_FOUND, (ProxyTestObject[])null, (int[])null);
        }

        /// <summary>
        /// Creates at most one channel per UI thread, lazily, and returns the cached one after
        /// that.
        /// </summary>
        public IChannel GetUsableChannel(IntPtr hWnd)
        {
            int aDontCare;
            int aThreadId;

            // The thread id is the key; the process id is discarded.
            aThreadId = Win32Layer.GetWindowThreadProcessId(hWnd, out aDontCare);
            if (channels.ContainsKey(aThreadId))
                return (IChannel)channels[aThreadId];

            IChannel aNewChannel = new ThreadChannel(hWnd, aThreadId);
            channels.Add(aThreadId, aNewChannel);
            return aNewChannel;
        }

        public ProxyTestObject GetProxy(Object testObj, IChannel channel)
        {
            // Create a proxy of the correct type based on the real test object type passed.
            return proxyMap.GetProxy(this, channel, testObj);
        }

        /**
         * @see com.rational.test.ft.domain.TestDomain#getActionRecordingFlags()
         */
        public override int GetActionRecordingFlags()
        {
            // We have no custom recording flags: you either record or you don't.
            return 0;
        }

        public override DomainProxy GetDomainProxy()
        {
            return new SAPDomainProxy(this);
        }

        /// <summary>
        /// The domain object itself maps to a domain proxy; anything else goes through the proxy
        /// map with no channel.
        /// </summary>
        public override ProxyTestObject GetProxy(Object theObject)
        {
            if (theObject != this)
                return this.GetProxy(theObject, null);
            else
                return GetDomainProxy();
        }

        /// <summary>
        /// Replaces any earlier map; every later proxy lookup depends on this call.
        /// </summary>
        public override void RegisterProxies(IEnumerator proxies)
        {
            proxyMap = new SAPProxyMap(proxies);
        }

        /// <summary>
        /// Claims the window only for SAP processes, then matches it to a frame proxy or dialog
        /// shell proxy; returns null when the process is not SAP or nothing matches.
        /// </summary>
        public override ProxyTestObject GetTopLevelObject(Window window)
        {
            ProxyTestObject proxy = null;
            String processName = MelleVan.Ft.Sys.OperatingSystem.GetProcessName(window.GetPid());
            bool mineWindow = false;
            
            // Process names are compared exactly and case matters; the two logon executables are
            // always accepted, and sapApps adds further names.
            if ((processName.CompareTo("saplogon.exe") == 0) || (processName.CompareTo("saplgpad.exe") == 0))
            {
                mineWindow = true;
            }
            else
            {
                for (int i = 0; i < sapApps.Length; i++)
                {
                    if (processName.CompareTo(sapApps[i]) == 0)
                        mineWindow = true;
                }
            }
            if (mineWindow)
            {

                IntPtr hWindow = new IntPtr(window.GetHandle());

                IEnumerator topLevelObjectProxies = GetTopLevelObjects();
                while (topLevelObjectProxies.MoveNext())
                {
                    if (topLevelObjectProxies.Current is SAPGuiFrameWindowProxy)
                    {
                        SAPGuiFrameWindowProxy possibleProxy = topLevelObjectProxies.Current as SAPGuiFrameWindowProxy;
                        //check for a direct match
                        if (hWindow.ToInt32().Equals(possibleProxy.GetProperty("Handle")))
                        {
                            proxy = possibleProxy;
                            break;
                        }
                        else if (window.IsMenu() || window.IsComboListBox())
                        {
                            IntPtr foregroundWindow = Win32Layer.GetForegroundWindow();
                            if (!foregroundWindow.ToInt32().Equals(possibleProxy.GetProperty("Handle")))
                                continue;
                            proxy = possibleProxy;
                            break;
                        }
                        else
                        {
                            Window[] childWins = window.EnumChildWindows();
                            Window ownerWindow = null;

                            // A window whose only child is a ListBox goes to the frame that is in
                            // the foreground or that owns it.
                            if (childWins.Length == 1 && childWins[0].GetWindowClassname().Equals("ListBox"))
                            {
                                IntPtr foregroundWindow = Win32Layer.GetForegroundWindow();
                                ownerWindow = window.GetOwnerWindow();
                                if (foregroundWindow.ToInt32().Equals(possibleProxy.GetProperty("Handle")) ||
                                    (ownerWindow != null && ownerWindow.GetHandle().Equals(possibleProxy.GetProperty("Handle"))))
                                {
                                    proxy = possibleProxy;
                                    break;
                                }
                            }

                            ownerWindow = window.GetOwnerWindow();
                            if (ownerWindow != null)
                                ownerWindow.GetWindowClassname();
                            Window parentWindow = window.GetParentWindow();
                            String parentWindowClassName = (parentWindow != null) ? parentWindow.GetWindowClassname() : String.Empty;

                            // The extended style and caption feed the DataTip test below.
                            long currentExtendedStyle = Win32Layer.GetWindowLongPtr(hWindow, GetWindowLong.GWL_EXSTYLE);
                            String txt = window.GetWindowCaption();
                            try
                            {
                                //See if we are a DataTip
                                if ( ((txt != null) && (txt.CompareTo("This is a DataTip :)") == 0))
                                     || (((currentExtendedStyle & (uint)WindowExStyles.WS_EX_TOOLWINDOW) == (uint)WindowExStyles.WS_EX_TOOLWINDOW) &&
                                     parentWindowClassName.CompareTo("#32769") == 0)) 
                                {
                                    proxy = possibleProxy;
                                    break;
                                }
                           }
                           catch (Exception except)
                           {
                               debug.Error("Exception in SAP GetTopLevelWindow: " + except.ToString());
                           }
                            
                        }
                    }
                    else
                    {
                        //So we may find True SAPGuidDialogShell Descendants....:/
                        if (topLevelObjectProxies.Current is SAPGuiDialogShellProxy)
                        {
                            //We sometimes dont get the owner window so dont have to check it-- also since we might see the
                            // SAPGuiDialogShells with the owner sometimes the window returned will be null
                            Window ownerWindow = window.GetOwnerWindow();
                            // Dialog shells can only be matched through an owner window, so a
                            // window without one skips them.
                            if (ownerWindow == null)
                                continue;
                            SAPGuiDialogShellProxy proxyDialog = topLevelObjectProxies.Current as SAPGuiDialogShellProxy;
                            SAPGuiFrameWindowProxy owner = proxyDialog.GetOwner() as SAPGuiFrameWindowProxy;
                            IntPtr ownerHWindow = new IntPtr(ownerWindow.GetHandle());
                            // The dialog's owning frame must have the same handle as the window's
                            // owner.
                            if (!ownerHWindow.ToInt32().Equals(owner.GetProperty("Handle")))
                                continue;
                            String txt = window.GetWindowCaption();

                            String theTitle = proxyDialog.GetProperty("Title") as String;
                            // The dialog is matched by its Title equalling the window caption, or
                            // by both being missing or empty.
                            if ((theTitle != null) && theTitle.Equals(txt))
                            {
                                proxy = proxyDialog;
                                break;
                            }
                            else if ((txt == null) && (theTitle == null || theTitle == ""))
                            {
                                proxy = proxyDialog;
                                break;
                            }
                        }
                        else
                        {
                            // Other proxy types are only logged and never claimed.
                            debug.Error("We have a topWindow in SAP that is not a SAPGuiFrameWindow descendant?!?!");
                        }
                    }
                }
            }
            return proxy;
        }

        public SAPProxyMap GetProxyMap()
        {
            return proxyMap;
        }

        protected void Log(String msg)
        {
            // Each message goes both to the debug channel and to System.Diagnostics.Trace,
            // prefixed with the runtime type name.
            debug.Verbose(this.GetType().FullName + ":" + msg);
            System.Diagnostics.Trace.WriteLine(this.GetType().FullName + ":" + msg);
        }

        protected void Log(String format, String msg)
        {
            Log(String.Format(format, msg));
        }

        protected void Log(String format, String msg1, String msg2)
        {
            Log(String.Format(format, msg1, msg2));
        }

        /// <summary>
        /// Collects specs from the provider until GetMethodSpec returns null, clearing after each,
        /// and wraps them in one Sequence; returns null if any step throws.
        /// </summary>
        public MethodSpecification GetProxyEvents()
        {
            MethodSpecification theFinalSpec = null;
            try
            {
                ArrayList specList = new ArrayList();
                while (SAPGuiMethodSpecProvider.GetMethodSpecProvider().GetMethodSpec() != null)
                {
                    MethodSpecification aSpec = SAPGuiMethodSpecProvider.GetMethodSpecProvider().GetMethodSpec();
                    if (aSpec != null)
                        specList.Add(aSpec);
                    SAPGuiMethodSpecProvider.GetMethodSpecProvider().ClearMethodSpec();
                }
                theFinalSpec = MethodSpecification.Sequence(specList);
            }
            catch (Exception thrown)
            {
                debug.Error("Problem Getting Proxy Events: " + thrown.ToString());
            }

            return theFinalSpec;
        }

        public void PrepareDomainsForRecording()
        {
            // Event processing is turned off before ResetSessionEvents starts on its own thread,
            // and playback mode is cleared so recording can resume later.
            processEvents = false;
            SetPlayBackMode(false);
            Thread thread = new Thread(new ThreadStart(ResetSessionEvents));
            thread.Start();
        }

        public void PrepareToStop()
        {
            // Starts EndSessions on a new thread and returns without waiting for it.
            Thread thread = new Thread(new ThreadStart(EndSessions));
            thread.Start();
            // post and forget method
        }

        public void ReadyToStop()
        {
            // Starts StartSessions on a new thread and returns without waiting for it.
            Thread thread = new Thread(new ThreadStart(StartSessions));
            thread.Start();
            // post and forget method
        }
    }
}
