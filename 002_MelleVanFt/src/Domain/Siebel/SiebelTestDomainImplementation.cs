using System;
using System.Collections;
using System.Diagnostics;
using System.Drawing;

using MelleVan.Ft.Script;
using MelleVan.Ft.Logging;
using MelleVan.Ft.Object.Map;
using MelleVan.Ft.Object.Manager;
using MelleVan.Ft.Value;
using MelleVan.Ft.Util;
using MelleVan.Ft.Network;
using MelleVan.Ft.Vp;
using MelleVan.Ft.Spec;

using MelleVan.Ft.Sys;
using MelleVan.Ft.Sys.Graphical;
using MelleVan.Ft.Sys.Graphical.Events;


namespace MelleVan.Ft.Domain.Siebel
{
	using Object = System.Object;
	/// <summary>
	/// Summary description for SiebelTestDomainImplementation.
	/// </summary>
	public class SiebelTestDomainImplementation : TestDomainImplementation
	{
		private SiebelProxyMap proxyMap = null;

		private string m_lastHtmlID = null;
		private string m_lastODS = "";

		/// <summary>
		/// A map from thread IDs (as ints) to ThreadChannel objects...used
		/// to reuse existing channels when transitioning into a thread
		/// (rather than relying on RXRegisterMessageFilter to notify us
		/// when a new WIn32 thread has been created).
		/// </summary>
		private static Hashtable thrHash = new Hashtable();

		private static FtDebug debug = new FtDebug("SiebelDomain");

		private const string s_szComDlg32 = "comdlg32.dll";
		private const string s_szComCtl32 = "comctl32.dll";

		// Describing Siebel Objects
		// Use the NT classname and Rep Name to describe objects.
		private const string PROPERTY_CLASS_NAME = "ClassName";
		private const string PROPERTY_REPOSITORY_NAME = "RepositoryName";          
		public static string BOUNDSPROPERTY = ".bounds";

		public static string ODSPROPERTY = "SiebelODS";

		private const int SIEB_TIMEOUT = 60;
		public SiebelTestDomainImplementation() 
			: base("Siebel")
		{
			debug.Debug( "Siebel Domain created");
		}


		public override string GetImplementationName()
		{
			return GetName();
		}


		/// <summary>
		/// Yields at most one proxy, for the application root; an empty enumeration when
		/// GetRootObject fails or no application name is resolved.
		/// </summary>
		public override System.Collections.IEnumerator GetTopLevelObjects()
		{
			debug.Debug("SiebelTestDomainImplementation getTopLevelObjects called");

			ArrayList resultList= new ArrayList();

			string strCLSID; 
			string strVerInd;
			int ret = SiebelInfoProviderHelper.GetSiebelCASInfoProvider().GetRootObject(out strCLSID, out strVerInd); // added -052801

			// Failure is recognised only when both out values are null as well as ret being -1;
			// other nonzero results go through HandleError and processing continues.
			if (ret == -1 && strCLSID == null && strVerInd == null)		// GetRootObject failed
			{
				debug.Verbose("Could not get RootObject");
				return resultList.GetEnumerator();
			}

			if (strVerInd != null && strVerInd.Length != 0)
			{
				SiebelObjectProxy.HandleError(null, "GetRootObject", null, ret, strCLSID, strVerInd, true);
			}
			strCLSID = SiebelInfoProviderHelper.GetSiebelApplicationName(strCLSID);	// added -052801

			if (strCLSID != null && strCLSID != String.Empty)
			{
				// Create Siebel Object for the Siebel Application
				SiebelWrapperObject recObj1 = SiebelWrapperObject.Get(strCLSID, System.Drawing.Rectangle.Empty);

				debug.Debug("SiebelTestDomainImplementation GetTopLevelObjects: CAS:" + strCLSID + " testobj:" + recObj1);

				if (recObj1 != null)
				{
					// Now create a proxy for it
					// Determine the main window of the process that is running the application
					// and pass it on to the proxy to establish the right channel

					IntPtr hwnd = Process.GetCurrentProcess().MainWindowHandle;

					ThreadChannel tChannel = GetUsableChannel(hwnd);

					ProxyTestObject proxyObj = proxyMap.GetProxy(this, tChannel, recObj1);
					resultList.Add(proxyObj);
				}
			}

			return resultList.GetEnumerator();
		}


		/// <summary>
		/// Common dialog and common control windows are never claimed by this domain.
		/// </summary>
		public override ProxyTestObject GetTopLevelObject(Window window)
		{
			string moduleName = Win32Layer.GetModuleFileName( new IntPtr(window.GetHandle()) );
			if (moduleName != null)
			{
				moduleName = moduleName.ToLower();
				if ( moduleName.EndsWith(s_szComCtl32) || moduleName.EndsWith(s_szComDlg32) )
				{
					return null;
				}
			}
		
			// Check to see if the object belongs to the running process
			string strCLSID;
			string strVerInd;
			int ret = SiebelInfoProviderHelper.GetSiebelCASInfoProvider().GetRootObject(out strCLSID, out strVerInd); // added -052801

			if (ret == -1 && strCLSID == null && strVerInd == null)		// GetRootObject failed
			{
				debug.Verbose("GetTopLevelObject: GetRootObject failed");
				return null;
			}

			if(strVerInd != null && strVerInd.Length != 0)
			{
				SiebelObjectProxy.HandleError(null, "GetRootObject", null, ret, strCLSID, strVerInd, true);
			}
			strCLSID = SiebelInfoProviderHelper.GetSiebelApplicationName(strCLSID);	// added -052801


			if (strCLSID != null && strCLSID != string.Empty)
			{
				// Create Siebel Object for the Siebel Application
				SiebelWrapperObject recObj1 = SiebelWrapperObject.Get(strCLSID, System.Drawing.Rectangle.Empty);
				
				debug.Debug("SiebelTestDomainImplementation GetTopLevelObject: CAS:" + strCLSID + " testobj:" + recObj1);

				if (recObj1 != null)
				{
					// Now create a proxy for it
					// Determine the main window of the process that is running the application
					// and pass it on to the proxy to establish the right channel

					IntPtr hwnd = Process.GetCurrentProcess().MainWindowHandle;

					ThreadChannel tChannel = GetUsableChannel(hwnd);

					// The root proxy is returned only when the given window belongs to the same
					// process as this process's main window.
					int origPid = Process.GetProcessById(window.GetPid()).Id;

					Window origWin = new Window((long)hwnd);

					int recPid = Process.GetProcessById(origWin.GetPid()).Id;

					if (origPid != recPid)
						return null;

					ProxyTestObject proxyObj = proxyMap.GetProxy(this, tChannel, recObj1);
					
					return proxyObj;
					
				}
			}

			return null;
		}


		/// <summary>
		/// Builds one nested query from the whole path, e.g. two entries give &lt;Obj
		/// ...&gt;&lt;Obj ...&gt;&lt;/Obj&gt;&lt;/Obj&gt;, so every step needs a literal class name
		/// and repository name.
		/// </summary>
		public override FindResult Find(IMappedTestObject[] pathToFind)
		{
			ProxyTestObject[] foundObjects = null;
			int[] objectIndices = null;
			string query = null;
			bool describedObject = false;
			int index = -1;

			// First do SetTimeOut
			try
			{
				// The timeout is sent once per domain load; the flag is cleared only after Submit
				// succeeds, so a failure retries on the next Find.
				if (setTimeOut == true)		// Only if the time out period needs to be set 
				{
					int ret1 = 0;
					string s = null;
					ret1 = SiebelInfoProviderHelper.GetSiebelCASInfoProvider().GetRootObject(out query, out s);

					if(query != null && ret1 != -1)		// The siebel application is there.
					{
						object o = null;
						s = null;
						int ret2 = SiebelInfoProviderHelper.GetSiebelCASInfoProvider().Submit(query, "SetTimeOut", SIEB_TIMEOUT, out o, out s);	// added -052801 
						if (ret2 != -1)	// if the Set Time out did not happen, do not set the flag to false
						{
							SetSiebApplicationTimeOut(false);
						}
						else
						{
							debug.Debug("SiebelTestDomainImplementation find: Could not do SetTimeOut ret = " + ret2);
						}
					}
				}


				// Currently doing independent, mandatory child Mapping with a single query
				// path to find is an array of query string, each one gives the ClassName and Repository Name for the Child
				// Use NT Classname and Repository Name to construct obj
				string objChild = null;
				// Reset because query was reused as the out value of GetRootObject above;
				// concatenation onto null starts from an empty string.
				query = null;
				for (int lp1 = 0; lp1 < pathToFind.Length; lp1++)
				{
					object objNTClassName = null;
					object objRepName = null;

					IMappedTestObject to = pathToFind[lp1];
					index = lp1;

					// A description object ends the path; its mappable children are returned as a
					// partial match at that path index.
					if (to.HasProperty("#descriptionobject"))
					{
						describedObject = true;
						break;
					}

					objNTClassName = to.GetProperty(PROPERTY_CLASS_NAME); // use the property class name to look at the NT Classname
					// Regular expressions cannot be expressed in the query, so such paths are
					// reported as not found.
					if (objNTClassName is RegularExpression)
					{
						return new FindResult(FindResult.CAN_NOT_FIND, null, null);
					}

					objRepName = to.GetProperty(PROPERTY_REPOSITORY_NAME);
					if (objRepName is RegularExpression)
					{
						return new FindResult(FindResult.CAN_NOT_FIND, null, null);
					}

					if ( !objRepName.Equals(null) && !objNTClassName.Equals(null))
					{
						query = query + "<Obj ClassName=\"" + objNTClassName + "\" RepositoryName=\"" + objRepName + "\">";
					}
					else
					{
						return new FindResult(FindResult.CAN_NOT_FIND, null, null);
					}

					objChild = objChild + "</Obj>";
				}

				query += objChild;
				SiebelWrapperObject recObj1 = SiebelWrapperObject.Get(query, System.Drawing.Rectangle.Empty);
				ProxyTestObject parent = GetProxy(recObj1);

				if (parent != null)
				{
					if (describedObject)	// only for describedObject
					{
						foundObjects = parent.GetMappableChildren();
						objectIndices = new int[foundObjects.Length];
						int[] pathIndices = new int[foundObjects.Length];
						for (int lp1 = 0; lp1 < foundObjects.Length; lp1++)
						{
							objectIndices[lp1] = -1;
							pathIndices[lp1] = index;
						}
						// Child indices are -1 because the children are not matched against any
						// path entry.
						return new FindResult(FindResult.FOUND_PARTIALLY, foundObjects, objectIndices, pathIndices);
					}

					foundObjects = new ProxyTestObject[1];
					objectIndices = new int[1];
					foundObjects[0] = parent;
					objectIndices[0] = 0;
					return new FindResult(FindResult.FOUND, foundObjects, objectIndices);
				}

				return new FindResult(FindResult.CAN_NOT_FIND, null, null);
			}
			catch (Exception e)
			{
				debug.Debug("SiebelTestDomainImplementation find: " + e.Message);
			}
			return new FindResult(FindResult.CAN_NOT_FIND, null, null);
		}


		public override ProxyTestObject GetProxy(Object theObject)
		{
			if (theObject == null)
				return null;

			if (theObject == this)
				return GetDomainProxy();

			debug.Verbose("Attempt to create Proxy for {0}", theObject.GetType().FullName);

			// Falls back to the channel of the calling thread, created on first use with the
			// process main window.
			return GetProxy(theObject, (IChannel)GetUsableChannel(Process.GetCurrentProcess().MainWindowHandle));
		}


		public ProxyTestObject GetProxy(Object theObject, IChannel channel)
		{
			if (theObject != this)
				return proxyMap.GetProxy(this, channel, theObject);
			else
				return GetDomainProxy();
		}


		public ProxyTestObject GetProxy() // for IMappableScript.CreateProxy
		{
			return null;
		}


		public override void RegisterProxies(IEnumerator proxies)
		{
			this.proxyMap = new SiebelProxyMap(proxies);
		}


		public override DomainProxy GetDomainProxy()
		{
			return new SiebelDomainProxy(this);
		}


		public override int GetActionRecordingFlags()
		{
			return 0;
		}


		internal string LastHtmlID
		{
			get { return m_lastHtmlID; }
			set { m_lastHtmlID = value; }
		}

		internal string LastODS
		{
			get { return m_lastODS; }
			set { m_lastODS = value; }
		}


		public override ProxyTestObject getDescribedObject(DescribedObject describedObject)
		{
			try
			{
				debug.Verbose("SiebelTestDomainImplementation GetDescribedObject called");
				SiebelWrapperObject siebelWrapperObject = null;
				// The casts throw if a property is missing or of another type; the outer catch
				// then returns null.
				long processWindow = (long)describedObject.GetProperty(".window");
				int thread = (int)describedObject.GetProperty(".tid");
				string id = (string)describedObject.GetProperty("HTMLID");

				Rectangle bounds = Rectangle.Empty;
				// Bounds are optional; any missing or mistyped coordinate leaves them empty
				// instead of failing the lookup.
				try
				{
					bounds = new Rectangle((int)describedObject.GetProperty("LEFT"), (int)describedObject.GetProperty("TOP"), (int)describedObject.GetProperty("WIDTH"), (int)describedObject.GetProperty("HEIGHT"));
				}
				catch (Exception)
				{
					debug.Warning("Could not determine bounds for Siebel element '{0}'", id);
				}

				ThreadChannel tChannel = new ThreadChannel((IntPtr)processWindow, thread);
				object ODS = describedObject.GetProperty(ODSPROPERTY);
				// A stored ODS string takes precedence over resolving the HTML id through the info
				// provider.
				if (ODS != null)
				{
					siebelWrapperObject = SiebelWrapperObject.Get(ODS.ToString(), bounds);
				}
				else
				{
					string name; 
					string provider;
					int ret = SiebelInfoProviderHelper.GetSiebelCASInfoProvider().GetObjectFromId(id, out name, out provider);

					if (ret == 0)
					{
						// Objects reported with a nonempty provider are not wrapped, so the lookup
						// yields null.
						if (provider == null || provider == string.Empty)
						{
							siebelWrapperObject = SiebelWrapperObject.Get(name, bounds);
							LastHtmlID = id;
						}
					}
				}

				if (siebelWrapperObject != null)
				{
					ProxyTestObject proxyObject = GetProxy(siebelWrapperObject, tChannel);

					debug.Debug("SiebelTestDomainImplementation GetDescribedObject found proxy: {0}", proxyObject != null);

					LastODS = siebelWrapperObject.ODS;
					return proxyObject;
				}
				else
				{
					// These three ids map to the application root rather than to an element of
					// their own.
					if (id.CompareTo("s_close") == 0 || id.CompareTo("s_gotoinbox") == 0 || id.CompareTo("s_TaskPane") == 0)
					{
						ProxyTestObject proxyObject = GetTopLevelObject(new Window(processWindow));
						return proxyObject;
					}

					return null;
				}
			}
			catch (Exception e)
			{
				debug.Error("SiebelTestDomainImplementation GetDescribed Object : Exception {0}", e.Message);
			}

			return null;
		}


		/// <summary>
		/// Channels are keyed by the calling thread id, not by hwnd; a later call from the same
		/// thread with another hwnd gets the cached channel.
		/// </summary>
		public static ThreadChannel GetUsableChannel(IntPtr hwnd)
		{
			// Will create different channels for each of the thread execution
			// Simpler to do because we have only one domain - no need to differentiate
			// otherwise needs a mapping from wnd to thread
			// not the most efficient to do - but a start point

			// Assume, one hwnd is only used by one thread
			int id = AppDomain.GetCurrentThreadId();

			if (thrHash.ContainsKey(id))
			{
				return (ThreadChannel)thrHash[id];	
			}
			else
			{
				ThreadChannel chObj = new ThreadChannel(hwnd, id);
				thrHash.Add(id, chObj);
				return chObj;
			}
		}


		private static bool setTimeOut = false;
		public static void SetSiebApplicationTimeOut(bool val)
		{
			setTimeOut = val;
		}
	}
}
