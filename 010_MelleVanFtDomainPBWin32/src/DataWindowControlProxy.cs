/*
 * Exposes a datawindow control to the test framework as a parent of per-object child proxies,
 * recorded click arguments, playback points and verification-point data. The constructor checks
 * visibility and reads install options that choose old, hybrid or new-only child proxies.
 * GetChildren and GetChildAtPoint query the native Describe interface for object names, types and
 * column edit styles, and build one typed proxy per object. When recording, a single-click predown
 * becomes a "click" method specification built from GetActionArgs. When playing back, the
 * GetScreenPoint overloads turn a subitem back into a point through GetCellRectangle. Native
 * initialization is lazy, tracked by a static flag shared by every instance.
 */
namespace MelleVan.Ft.Domain.PBWin32 {
	using System;
	using System.Collections;
	using System.Runtime.InteropServices;
	using System.Drawing;
	using System.Text;
	using System.Windows.Forms;
	using MelleVan.Ft;
	using MelleVan.Ft.Domain.Win;
	using MelleVan.Ft.Domain.Net;
	using MelleVan.Ft.Sys;
	using MelleVan.Ft.Sys.Windowed;
	using MelleVan.Ft.Sys.Graphical;
	using MelleVan.Ft.Script;
	using MelleVan.Ft.Script.Internal;
	using MelleVan.Ft.Vp;
	using MelleVan.Ft.Vp.Impl;
	using MelleVan.Ft.Domain;
	using MelleVan.Ft.Util;
	using MelleVan.Ft.Services;
	using MelleVan.Ft.Manager;
	using Point = System.Drawing.Point;
	using Rectangle = System.Drawing.Rectangle;
	
	/**
	 * DataWindowControlProxy 
	 * 
	 */
	public class DataWindowControlProxy : SubitemProxy {
		/// <summary>
		/// Static, so one PBN_Initialize call serves every instance. Describe, GetChildAtPoint,
		/// ProcessMouseEvent, GetSubitemAtPoint and GetCellRectangle each check it before their
		/// first native call and set it afterwards. No shown code resets it.
		/// </summary>
		private static bool bPBProxyInitialized = false;
		private static FtDebug debug = new FtDebug("DWControlProxy");
	
		/// <summary>
		/// Keys returned by GetTestDataTypes and matched by the GetTestData switch. They must stay
		/// const to be usable as case labels.
		/// </summary>
		const String TESTDATA_ALL_DATA = "alldata";	
		const String TESTDATA_CURRENT_ROW = "currentrow";	
		/// <summary>
		/// This key is also used as its own description in GetTestDataTypes.
		/// </summary>
		const String TESTDATA_COMPOSITE_DW = "Composite DataWindow";	
		/// <summary>
		/// Localized descriptions resolved through Message.Fmt when each instance is created.
		/// </summary>
		private readonly string TESTDATA_ALL_DATA_DESCRIPTION = MelleVan.Ft.Util.Message.Fmt("pb.win32.datawindow.datavp_alldata");
		private readonly string TESTDATA_CURRENT_ROW_DESCRIPTION = MelleVan.Ft.Util.Message.Fmt("pb.win32.datawindow.datavp_currentrow");
		
		/// <summary>
		/// Replaced by every GetDataWindowObjectAtPoint call and holds the object described by the
		/// most recent call.
		/// </summary>
		private DataWindowObject dwo=null; 
	
		[DllImport("rtxivsys.dll")]
		public static extern UInt32 PBN_DataWindowSaveAs(IntPtr hWnd, int iSaveAsType, StringBuilder strFileName, bool bIncludeHeadings );
	
		/// <summary>
		/// Caller-allocated StringBuilder output buffer; ulMaxLength tells the native side how much
		/// room it has.
		/// </summary>
		[DllImport("rtxivsys.dll")]
		[return : MarshalAs(UnmanagedType.U4)]
		public static extern UInt32 PBN_DataWindowDescribe(
			IntPtr hWnd, 
			StringBuilder strin, 
			StringBuilder strout, 
			uint ulMaxLength);
	
		[DllImport("rtxivsys.dll")]
		[return : MarshalAs(UnmanagedType.U4)]
		public static extern UInt32 PBN_Initialize();
	
		[DllImport("rtxivsys.dll")]
		[return : MarshalAs(UnmanagedType.U4)]
		public static extern uint PBN_IsDatawindowAtPoint(int x, int y);
		
		[DllImport("rtxivsys.dll")]
		[return : MarshalAs(UnmanagedType.U4)]
		public static extern uint PBN_DataWindowGetObjectAtPointer(IntPtr hWnd, StringBuilder str, uint iMaxLength);
	
		[DllImport("rtxivsys.dll")]
		[return : MarshalAs(UnmanagedType.U4)]
		public static extern uint PBN_DataWindowGetBandAtPointer(IntPtr hWnd, StringBuilder str, uint iMaxLength);
	
		[DllImport("rtxivsys.dll")]
		public static extern IntPtr FNX_DataWindowGetChild(IntPtr hWnd, StringBuilder str);
	
		[DllImport("rtxivsys.dll")]
		[return : MarshalAs(UnmanagedType.U4)]
		public static extern uint PBN_DataWindowGetCurrentColumn(IntPtr hWnd);
	
		[DllImport("rtxivsys.dll")]
		public static extern ulong PBN_ScrollAction( IntPtr hWnd, int ScrollAction, int nScrollVal );
	
		[DllImport("rtxpb.dll")]
		[return : MarshalAs(UnmanagedType.U4)]
		public static extern uint InitializeWrapper(IntPtr hWnd);

		[DllImport("Gdi32")]
		static extern IntPtr CreateDC(string driver, string device, string output, IntPtr initData);

		[DllImport("Gdi32")]
		static extern void DeleteDC(IntPtr dc);

		[DllImport("Gdi32")]
		static extern Int32 GetDeviceCaps(IntPtr hdc, int index);
	
		[DllImport("user32")]
		public static extern int GetWindowRect(IntPtr hwnd, ref System.Drawing.Rectangle lpRect);

		/// <summary>
		/// Copied from the test object only when the window is visible at construction, so it stays
		/// IntPtr.Zero for invisible windows until ProcessMouseEvent refreshes it.
		/// </summary>
		private IntPtr HWND=System.IntPtr.Zero;
		private Point preDownPoint = new Point();
		private Point PostUpPoint = new Point();
		/// <summary>
		/// The constructor overwrites these from install options only for visible windows;
		/// invisible windows keep these defaults.
		/// </summary>
		private bool bUseHybridProxy = true; 
		private bool bUseNewProxyOnly = false;
		/// <summary>
		/// Set once in the constructor. GetChildren returns null when it is true, unless the
		/// old-proxies-only branch returns earlier.
		/// </summary>
		private Boolean bInvisible = false; 
		/// <summary>
		/// Filled by the constructor and compared by IsSupportedControl with exact, case-sensitive
		/// ArrayList.Contains.
		/// </summary>
		private ArrayList lstSupportedEmbeddedControlClassNames = new ArrayList();
		private CScrollBar vScrollBar=null;
		private CScrollBar hScrollBar=null;

		/// <summary>
		/// Invisible windows skip native initialization, option reading and the supported-class
		/// list. Every query made later on such an instance therefore uses a zero handle and
		/// default flags.
		/// </summary>
		public DataWindowControlProxy(WinTestDomainImplementation domain, IChannel channel, IWinControl theTestControl)
			: base(domain,channel, theTestControl) {
			if (!Win32Layer.IsWindowVisible(this.theTestObject.HWND))
			{
				if (FtDebug.DEBUG) debug.Debug(string.Format("This is an invisible Window {0:X}", ((int)this.theTestObject.HWND)),null);
				bInvisible = true ;
			}
			else
			{
				PBUtils.InitializePBNative();
				this.HWND = this.theTestObject.HWND;
				lstSupportedEmbeddedControlClassNames.Add(".Checkbutton");
				lstSupportedEmbeddedControlClassNames.Add(".Radiobutton");
				// Happy path for both Hybrid proxy and new proxy
				bUseHybridProxy = FtInstallOptions.GetBooleanOption("rational.test.ft.pb.datawindow.freeform.usehybridproxy", true);
				// The new-only flag is checked before the hybrid flag in GetChildren, so it wins
				// when both are true.
				bUseNewProxyOnly = FtInstallOptions.GetBooleanOption("rational.test.ft.pb.datawindow.freeform.usenewproxyonly", false);
				if (FtDebug.DEBUG) debug.Debug("HybridProxyFlag = " + bUseHybridProxy + " ; NewProxyOnlyFlag = " + bUseNewProxyOnly, null);
				if (FtDebug.DEBUG) debug.Debug(string.Format("construct hwnd = {0:X} Obj = {1}", ((int)this.HWND),theTestControl), null);
			}
		}

		/// <summary>
		/// Only test objects that are AccessibilityObject instances hold something to release here;
		/// other kinds are left untouched.
		/// </summary>
		public override void Release()
		{
			if (FtDebug.DEBUG) debug.Debug("Release DWControlProxy " + theTestObject, null);
			AccessibilityObject aObj = theTestObject as AccessibilityObject;
			if (aObj != null)
				aObj.Release();
		}

		/// <summary>
		/// Four cases. If new-only is set, only native-built proxies are returned. If hybrid is set
		/// outside recording, base children come first and native-built proxies follow. If hybrid
		/// is set while recording, only native-built proxies are returned. If neither flag is set,
		/// the base result is returned alone.
		/// </summary>
		public override ProxyTestObject[] GetChildren() {
			if (FtDebug.DEBUG) debug.Debug("GetChildren", null);

			ArrayList children = new ArrayList();

			if (!bUseNewProxyOnly) // If new proxies only skip the old proxies
				if (bUseHybridProxy) 
				{
					if(!TestContext.IsRecorderRunning())
					{
						if (FtDebug.DEBUG) debug.Debug("GetChildren CASE 1; Hybrid Proxy", null);
						// Gets the child datawindow objects as proxies
						ProxyTestObject[] baseChildren = base.GetChildren();

						// adds the baseChildren to the list of children, and also adds new children
						children.AddRange(baseChildren);
						debug.Debug("BaseChildren added to the children list", null);
					}
					else
						if (FtDebug.DEBUG) debug.Debug("GetChildren CASE 2; Record time..Hybrid Proxy mode",null);
				}
				else
				{
					if (FtDebug.DEBUG) debug.Debug("GetChildren CASE 3 ; Forced to use the old proxies only",null);
					return base.GetChildren();
				}
			else
				if (FtDebug.DEBUG) debug.Debug("GetChildren CASE 4 ; Only new proxies",null);

			// Returns null even in the hybrid case, dropping any base children gathered above.
			// GetMappableChildren passes that null on.
			if(bInvisible){
				if (FtDebug.DEBUG) debug.Debug("Invisible window.. Don't try to find children", null);
				return null;	
			}
			try 
			{ 
				// The result is a tab-separated list of object names. Each name is then described
				// again with a ".Type" suffix to decide which proxy class to build.
				String strDescribe = PBUtils.Describe(this.HWND,"DataWindow.Objects");

				if (strDescribe.Equals("!") || strDescribe.Equals("?"))
					if (FtDebug.DEBUG) debug.Debug("We have a null list", null);


				String[] splitList=strDescribe.Split('\t');

				for(int sidx =0;sidx < splitList.Length;sidx++)
				{

					String type=PBUtils.Describe(this.HWND,splitList[sidx]+".Type");

					ProxyTestObject testObject = null;

					DataWindowObject wndItem = new DataWindowObject(this.HWND);

					// Type, Name and RefreshAll must all be set before DataWindowItem wraps the
					// object, because the proxy constructors read them.
					wndItem.Type = wndItem.GetControlType(type);
					wndItem.Name = splitList[sidx];

					wndItem.RefreshAll(this.HWND);

					DataWindowItem item = new DataWindowItem(wndItem);

					if (wndItem.Type == DataWindowObject.ControlType.COLUMN)
					{
						// For a column, the ".Edit.Style" description chooses the proxy. For
						// example, an EDITMASK column gets a text proxy and a DROPDOWNLISTBOX
						// column gets a list box proxy. Edit styles not listed here leave
						// testObject null, and that column is left out of the children.
						String editstyle = PBUtils.Describe(this.HWND,splitList[sidx]+".Edit.Style");
						wndItem.EditStyle = wndItem.GetColumnEditStyle(editstyle);

						switch (wndItem.EditStyle) 
						{																
							case DataWindowObject.ColumnEditStyle.EDIT:
							case DataWindowObject.ColumnEditStyle.EDITMASK:
							case DataWindowObject.ColumnEditStyle.INKEDIT:
								testObject = new DataWindowObjectTextProxy(this.domain,this.channel,item,wndItem);
								break;
			
							case DataWindowObject.ColumnEditStyle.DROPDOWNDATAWINDOW:
							/* what kind of proxy for dddw */
								testObject = new DataWindowObjectDropDownProxy(this.domain,this.channel,item,wndItem);
								break;
			
							case DataWindowObject.ColumnEditStyle.DROPDOWNLISTBOX:
								testObject = new DataWindowObjectListBoxProxy(this.domain,this.channel,item,wndItem);
								break;
			
							case DataWindowObject.ColumnEditStyle.CHECKBOX:
								// RFE : 147846 - Support for image check box control
								testObject = new DataWindowObjectCheckBoxProxy(this.domain,this.channel,item,wndItem);
								break;
			
							case DataWindowObject.ColumnEditStyle.RADIOBUTTONS:
								// RFE : 147846 - Support for image radio button control
								testObject = new DataWindowObjectRadioButtonProxy(this.domain,this.channel,item,wndItem);
								break;
						}
					}
					else
					{
						// Every non-column object is given style NONE and a generic proxy,
						// whatever its type.
						wndItem.EditStyle = DataWindowObject.ColumnEditStyle.NONE;
						testObject = new DataWindowObjectGenericProxy(this.domain,this.channel,item,wndItem);
					}

					if (testObject != null)
					{
						// Each child is registered transiently before it is handed back to the
						// caller.
						testObject.RegisterTransiently();
						if (FtDebug.DEBUG) debug.Debug(string.Format("New Proxy created name ={0} editstyle = {1} controltype = {2}",wndItem.Name,wndItem.EditStyleName,wndItem.ControlTypeName),null);
						children.Add(testObject);
					}
				}
			}
			catch ( Exception e )
			{
				// Any exception, native or parsing, ends the loop. The proxies gathered so far,
				// including base children, are still returned.
				if (FtDebug.DEBUG) debug.Debug("Exception " + e.Message, null);
			}
			
			return (ProxyTestObject[]) children.ToArray(typeof(ProxyTestObject));
		}

		/**
		 * Overriden to get the GetMappableChildren. Returns null if 
		 * there are no TestObject Children.
		 */
		public override ProxyTestObject[] GetMappableChildren()
		{
			// Null from GetChildren (an invisible window) is returned as null rather than an empty
			// array.
			ProxyTestObject[] children = GetChildren();
			// for windows that may gives a null children list
			if (null == children)
				return null;

			ArrayList childrenList = new ArrayList();
			/*
			 * For every normal object inside the diagram get all the 
			 * testables one should find only CCTestObject inside this 
			 * diagram.
			 */
			foreach (ProxyTestObject tObject in children)
			{
				// A child that declines mapping is replaced by its own mappable descendants, found
				// through its GetMappableChildren. The flattening is therefore recursive through
				// every unmapped level.
				if (!tObject.ShouldBeMapped()) 
				{
					// Get mappable children underneath child
					ProxyTestObject[] grandchildren = tObject.GetMappableChildren();
					if (grandchildren.Length > 0) 
					{
						if (FtDebug.DEBUG) debug.Debug("Found Mappable GrandChildren",null);
						childrenList.AddRange(grandchildren);
					}
				} 
				else
					childrenList.Add(tObject);
			}
			return (ProxyTestObject[]) childrenList.ToArray(typeof(ProxyTestObject));
		}

		/**
		 * Do not ever call this method directly. Use <code>trace(String)</code>.
		 * @see ProxyUtil#trace(String)
		 */
		private void trace(String msg) {
			if (FtDebug.DEBUG) debug.Debug("PBProxy : " + msg, null);
		}

		public override string GetDescriptiveName()
		{
			// The name comes from the native class-name helper for the test object's window, not
			// from the framework's default naming.
			return PBUtils.PBNGetObjectClassName(this.theTestObject.HWND);
		}

		public override Object GetProperty(String propertyName)
        {
            // The option is read again on every call instead of using bUseNewProxyOnly. Only the
            // ".name" property is redirected to the native class name; all other properties go to
            // the base proxy.
            if (".name".Equals(propertyName) && FtInstallOptions.GetBooleanOption("rational.test.ft.pb.datawindow.freeform.usenewproxyonly", false))
                return PBUtils.PBNGetObjectClassName(this.theTestObject.HWND);
            else
                return base.GetProperty(propertyName);
        }
	
		public String Describe(String propertyList) {
			String retVal = null;
			// A null or empty property list returns null without touching the native layer. Any
			// failure returns the literal string "Exception" rather than throwing, so callers must
			// check for that value.
			if (propertyList != null && !propertyList.Equals("")) {
				try {
					if (!IsPBProxyInitialized()) {
						PBN_Initialize();
						bPBProxyInitialized = true;
					}
					IntPtr hWnd = theTestObject.HWND;
					DataWindowControl dControl = new DataWindowControl(hWnd);
					retVal = dControl.Describe(propertyList);
				} catch (Exception) {
					retVal = "Exception";
				}
			}
			return retVal;
		}

		public override bool ShouldBeMapped() {
			return true;
		}

		/**
		 * Determines whether this Datawindow is a FreeForm style 
		 */
		private bool IsFreeFormDataWindowStyle()
		{
			// Free-form here means processing mode "0" with exactly one row per page. For example,
			// firstrowonpage 5 and lastrowonpage 5 give true, while 1 and 20 give false.
			// Convert.ToInt32 throws FormatException if either description is not numeric.
			if (PBUtils.Describe(HWND,"DataWindow.Processing").CompareTo("0") != 0) return false;

			int firstrow = Convert.ToInt32(PBUtils.Describe(HWND,"DataWindow.firstrowonpage"));
			int lastrow = Convert.ToInt32(PBUtils.Describe(HWND,"DataWindow.lastrowonpage"));

			if (firstrow != lastrow) return false ;
		
			return true ;
		}

		/**
		 * This method handles GetChildAtPoint for datawindows.
		 * The proxy for child object@point is returned based on the type of
		 * the the datawindow object@point.Recognizes normal datawindow
		 * objects and  checkbutton,radiobutton proxy is queried for
		 * embedded datawindow objects that are controls
		 */
		public object GetDataWindowObjectAtPoint(Point pt) {
			// Only the handle is passed. The method depends on that constructor to fill Type, Name
			// and EditStyle for the object under the pointer.
			dwo = new DataWindowObject(this.HWND);

			ProxyTestObject TestObject=null;
			DataWindowItem item = new DataWindowItem(dwo);		
			if (FtDebug.DEBUG) debug.Debug("GetDataWindowObjectAtPoint " + dwo.Type, null);
			switch(dwo.Type) {
				case DataWindowObject.ControlType.COLUMN:
					if (FtDebug.DEBUG) debug.Debug("Found Column Object = " + dwo.Name + " type = " + dwo.Type + " editstyle =  " + dwo.EditStyle, null);
					// Same edit-style mapping as GetChildren, except that unlisted edit styles
					// fall back to a generic proxy instead of being skipped.
					switch (dwo.EditStyle) 
					{																
						case DataWindowObject.ColumnEditStyle.EDIT:
						case DataWindowObject.ColumnEditStyle.EDITMASK:
						case DataWindowObject.ColumnEditStyle.INKEDIT:
							TestObject = new DataWindowObjectTextProxy(this.domain,this.channel,item,dwo);
							break;
			
						// what kind of proxy for dddw
						case DataWindowObject.ColumnEditStyle.DROPDOWNDATAWINDOW:
							TestObject = new DataWindowObjectDropDownProxy(this.domain,this.channel,item,dwo);
							break;
			
						case DataWindowObject.ColumnEditStyle.DROPDOWNLISTBOX:
							TestObject = new DataWindowObjectListBoxProxy(this.domain,this.channel,item,dwo);
							break;
			
						case DataWindowObject.ColumnEditStyle.CHECKBOX:
							TestObject = new DataWindowObjectCheckBoxProxy(this.domain,this.channel,item,dwo);
							break;
			
						case DataWindowObject.ColumnEditStyle.RADIOBUTTONS:
							TestObject = new DataWindowObjectRadioButtonProxy(this.domain,this.channel,item,dwo);
							break;

						default:		
							TestObject= new DataWindowObjectGenericProxy(this.domain,this.channel,item,dwo);
							break;
					}
					break;
				case DataWindowObject.ControlType.TEXT:
					DataWindowControl dwControl = new DataWindowControl(this.HWND);
					// Text in the header band yields null, so header clicks are not turned into
					// child proxies. Text in any other band gets a generic proxy.
					BandType bType=dwControl.GetBandAtPointer();
					if(bType!=BandType.Header)			
						TestObject = new DataWindowObjectGenericProxy(this.domain,this.channel,item,dwo);
					break;
				
				// A NONE type returns null, which GetChildAtPoint treats as a click on the
				// datawindow itself.
				case DataWindowObject.ControlType.NONE: // as of now group , n-up and tabular
					TestObject =null;
					break;

				default:
					TestObject = new DataWindowObjectGenericProxy(this.domain,this.channel,item,dwo);
					break;
			}
			if (TestObject != null) {
				if (FtDebug.DEBUG) debug.Debug("Proxy = " + TestObject, null);
				((RegisteredObject) TestObject).RegisterTransiently();
			}
			return TestObject;
		}



		/**
		 * We don't want to replay a datawindow click on the datawindow itself.
		 * We want replay the action on subitems in the datawindow.
		 * On playback we dont want to use the proper datawindow proxy, instead we
		 * want to get a subitem proxy.
		 */
		public override Object GetChildAtPoint(Point pt) 
		{
			// Native initialization must come before the Describe call, because every later branch
			// relies on native queries.
			if (!IsPBProxyInitialized()) {
				PBN_Initialize();
				bPBProxyInitialized = true;
			}
			String style = PBUtils.Describe(this.HWND,"DataWindow.Processing");
			trace("Style : " + style);

			switch(style) {	
				case "0" :
					trace("DataWindow Presentation Style : Default");
					// IsFreeFormDataWindowStyle queries the processing mode again, then compares
					// the first and last row on the page.
					if(!IsFreeFormDataWindowStyle()) { // return null to behave consistently same as before
						trace("DataWindow Presentation Style : group/n-up/tabular");
						return null;
					} else {
						trace("DataWindow Presentation Style : FreeForm");

						// Either new-proxy flag sends free-form clicks to
						// GetDataWindowObjectAtPoint. Only when both are off does the base subitem
						// lookup handle them.
						if (bUseHybridProxy || bUseNewProxyOnly)
						{
							debug.Debug("Recording with new proxies", null);
							Object TestObject = GetDataWindowObjectAtPoint(pt);
							if (null == TestObject)
								if (FtDebug.DEBUG) debug.debug("GetDataWindowObjectAtPoint returned null.. It is a datawindow click AtPoint");
							return TestObject;
						}
						else
						{
							debug.Debug("Recording with old proxies", null);
							return base.GetChildAtPoint(pt);
						}
					}
				// Processing mode "1" and any unknown mode both return null, so the click is
				// recorded against the datawindow itself.
				case "1":
						return null;
				default:
					trace("DataWindow Presentation Style : Unknown");
					return null;
			}
		}

		/** 
		 * Returns true if the given class name is a supported control. More controls can be allowed by
		 * modifying the constructor.
		 * @param className Object 
		 * @return boolean
		 */
		private bool IsSupportedControl(Object className) {
			// Null, non-string and blank values all give false. Non-blank values are matched
			// untrimmed, so " .Checkbutton" does not match ".Checkbutton".
			bool retVal = false;

			if (className != null && className is String) {
				String testVal = ((String) className);

				if (testVal.Trim().Length > 0)
					retVal = lstSupportedEmbeddedControlClassNames.Contains(testVal);
			}

			return retVal;
		}

		/** 
		 * @param action
		 */
		public override void ProcessMouseEvent(IMouseActionInfo action) {
		// The handle is refreshed from the test object on every event, because the constructor
		// leaves it zero for windows that were invisible at creation.
		HWND = this.theTestObject.HWND;
		if (!IsPBProxyInitialized()) {
			PBN_Initialize();
			bPBProxyInitialized = true;
		}

		switch (action.GetEventState()) {			
			case AbstractProxyTestObject.PREDOWN_EVENT:
			// Only the predown of a single click records anything. Double-click predowns and every
			// later event state are ignored here.
			if (1 == action.GetClickCount())
				ProcessPreDownMouseEvent(action);
			break;

			case AbstractProxyTestObject.DOWN_EVENT:
				//Nothing will be done on post down	
			break;

			case AbstractProxyTestObject.UP_EVENT:
				//Nothing will be done on up
			break;

			case AbstractProxyTestObject.POSTUP_EVENT:
			break;

			case AbstractProxyTestObject.CLICK_EVENT:
			break;
		}
		}

		/**
		 * @param action
		 */
		protected void ProcessPostUpMouseEvent(IMouseActionInfo action) {
			trace("POSTUP_EVENT");

			// Compares the stored predown point with this event's point for tracing only; the
			// recorded click uses this event's position either way.
			IMouseEventInfo firstMouseEvent = action.GetEventInfo(1);
			int lastEventCount = action.GetEventCount() - 1;
			IMouseEventInfo lastMouseEvents = action.GetEventInfo(lastEventCount);

			Point PostUpScreenPoint = new Point(firstMouseEvent.GetX(), firstMouseEvent.GetY());
			
			trace("predownpoint = " + preDownPoint + " postuppoint = " + PostUpScreenPoint);

			if (preDownPoint.Equals(PostUpScreenPoint))
				trace ("We Have same point after POST_UP");
			else
				trace ("We Have Different point after POST_UP");

			ArrayList argsStr = GetActionArgs(PostUpScreenPoint);
			SetMethodSpecification(action, "click", argsStr, null);
		}

		/**
		
		 * @param action
		 */
		protected void ProcessPreDownMouseEvent(IMouseActionInfo action) {
			trace("PREDOWN_EVENT");

			// The first event gives the click position, which is stored for
			// ProcessPostUpMouseEvent. The last event gives the modifier keys.
			IMouseEventInfo preDownEvents = action.GetEventInfo(0);
			int lastEventCount = action.GetEventCount() - 1;
			IMouseEventInfo lastMouseEvents = action.GetEventInfo(lastEventCount);

			Point ScreenPoint = new Point(preDownEvents.GetX(), preDownEvents.GetY());
			this.preDownPoint = ScreenPoint;

			ArrayList Args = GetActionArgs(ScreenPoint);

			int modifiers = lastMouseEvents.GetModifiers();
			// No key and Shift alone add nothing. Any other modifier value is inserted first, so
			// the recorded call becomes click(modifiers, subitem, offset) instead of
			// click(subitem, offset).
			switch (modifiers)
			{
			case AbstractProxyTestObject.NO_KEY:
				break;

			case AbstractProxyTestObject.SHIFT_KEY:
				break;

			default:
				Args.Insert(0, new MouseModifiers(modifiers));
				break;
			}

			SetMethodSpecification(action, "click", Args, null);

			// The action's mouse event filter is set to the post-down and alternate post-down
			// events once the click is specified.
			action.SetMouseEventFilter( RecordedMidLevelEvents.POSTDOWN_EVENT |
										RecordedMidLevelEvents.POSTDOWN_ALTERNATE_EVENT);
		}

		private bool IsPBProxyInitialized() {
			return bPBProxyInitialized;
		}

		private void DrawRect(Rectangle rect)
		{
			// DrawReversibleFrame inverts screen pixels, so drawing the same rectangle a second
			// time erases the frame.
			ControlPaint.DrawReversibleFrame(rect, System.Drawing.Color.DeepPink, FrameStyle.Thick);
		}

		private void DrawRect(Rectangle rect, System.Drawing.Color color)
		{
			ControlPaint.DrawReversibleFrame(rect, color, FrameStyle.Thick);
		}

		/**
		 * @param point
		 * @return
		 */
		protected override ArrayList GetActionArgs(Point point) {
			ArrayList argStrData = new ArrayList();

			Subitem subItem = GetSubitemAtPoint(point, this.HWND);
			if (subItem != null) 
			{
				argStrData.Add(subItem);

				if (subItem is Cell) 
				{
					DataWindowControl dwControl = new DataWindowControl(this.HWND);
					Cell cellItem = (Cell)subItem;

					/* on pb for cell item, column name may be
					 * 				formatted as atColumn(atName("my_column"));
					 * 				following code handles it.
					 */
		
					String columnName = cellItem.GetColumn().GetName().GetName() ;

					String rowName=null;
					if (cellItem.GetRow().GetSubitem() is Name)
						rowName = ((Name) cellItem.GetRow().GetSubitem()).GetName();

					Rectangle rect = dwControl.GetCellRect(rowName, columnName);
					// The offset is added only when the point is inside the cell rectangle. For
					// example, point (120,80) with cell rect (100,70,50,20) records offset
					// (20,10). Otherwise the subitem alone is recorded.
					if (rect.Contains(point)) 
					{
						Point pt = new Point(point.X - rect.X, point.Y - rect.Y);
						argStrData.Add(pt);
					}
				}
			} 
			else 
			{
				// Client coordinates are recorded so that GetScreenPoint(Point) can convert them
				// back to screen coordinates at playback.
				PBUtils.ScreenToClient(this.HWND, ref point);
				argStrData.Add(new Point(point.X, point.Y));
			}

			return argStrData;
		}

		/**
		 * @param point
		 * @return
		 */
		protected Subitem GetScrollbarSubitem(Point point) 
		{
			// Returns the scroll-down location for any point passed in.
			Subitem subItem = null;

			subItem = Location.GetScrollDown();
			return subItem;
		}

		/**
		 * Gets the datawindow subitem at a position in the datawindow.
		 * Callers need to provide absolute coordinates. Mostly used to
		 * get relative position of subitem inside datawindow.
		 * @param point of the object relative to datawindow or Rational thinks you are
		 * trying to get someothing else ie a scroll bar.
		 * @return the datawindow subitem - cell, row or column
		 */
		public Subitem GetSubitemAtPoint(Point point,IntPtr hWnd) 
		{
			if (!IsPBProxyInitialized()) {
				PBN_Initialize();
				bPBProxyInitialized = true;
			}

			DataWindowControl dwControl = new DataWindowControl(hWnd);
			Subitem subitem = null;

			BandType bandType = dwControl.GetBandAtPointer();
			DataWindowData data = new DataWindowData(hWnd);

			// The object under the pointer, which may be a cell, row or column, comes from the
			// native lookup using the screen point.
			subitem = dwControl.GetObjectAtPointer(point);

			return subitem;
		}

		/// <summary>
		/// Point conversions exist because Win32Layer.ClientToScreen takes the framework's own
		/// point type by reference.
		/// </summary>
		private Point ConvertFTPointToSystemPoint(MelleVan.Ft.Sys.Graphical.Point pt)
		{
			System.Drawing.Point point = new System.Drawing.Point(pt.x, pt.y);
			return point;
		}
		private MelleVan.Ft.Sys.Graphical.Point ConvertSystemPointToFTPoint(System.Drawing.Point pt)
		{
			return new MelleVan.Ft.Sys.Graphical.Point{x=pt.X, y=pt.Y};
		}

		/**
		 * @param action
		 * @param method
		 * @param args
		 * @param flags
		 */
		protected void SetMethodSpecification(IMouseActionInfo action, String method, ArrayList args,ScriptCommandFlags flags) 
		{
			// A null list gives an empty argument array. The resulting proxy method is invoked on
			// this same proxy at playback.
			int size = 0;

			if (args != null) 
				size = args.Count;

			object[] argsArray = new object[size];
			for (int i = 0; i < size; i++)
				argsArray[i] = args[i];

			action.SetActionMethodSpecification(MethodSpecification.ProxyMethod(this, method, argsArray, flags));
		}

		public override Point GetScreenPoint(Subitem subitem)
		{
			if (FtDebug.DEBUG) debug.debug("Playback Subitem " + subitem);
			// Plays back at the rectangle's centre using integer halves. For example, rect
			// (100,70,50,20) gives (125,80). Location subitems scroll and leave an empty
			// rectangle, so they give (0,0).
			Rectangle rect = this.GetCellRectangle(subitem);
			System.Drawing.Point newpoint = new Point(rect.X+(int)(rect.Width/2), rect.Y+(int)(rect.Height/2)) ;

			return newpoint;
		}

		public override Point GetScreenPoint(Subitem subitem, Point pt)
		{
			if (FtDebug.DEBUG) debug.debug("Playback Subitem subitem, System.Drawing.Point pt " +subitem + " point = " + pt);
			Rectangle rect  = this.GetCellRectangle(subitem);
			// the sent subitems will not always be a cell , 
			// it can be a scrollbar subitem.
			Point newpoint = new Point(rect.X + pt.X, rect.Y + pt.Y);
			if (!rect.Contains(newpoint))
			{
				throw new CoordinateOnWrongObjectException(newpoint);
			}
			else
			{
				return newpoint;
			}
		}

		/**
		 * @param subject
		 * @return
		 */
		public override Point GetScreenPoint(Point point)
		{
			if (FtDebug.DEBUG) debug.Debug("Playback Click at point",null);
			IntPtr hwnd = this.theTestObject.HWND;

	 		/*
			 * NOTE : Screen point will be used as client point of datawindow 
			 * To play atpoint each cell should be treated as separate individual
			 * client control
			 */
			trace("Playback ...Click at point " + point);

			// The stored point is in client coordinates of the datawindow and is converted to
			// screen coordinates through the current handle.
			MelleVan.Ft.Sys.Graphical.Point POINT = ConvertSystemPointToFTPoint(point);
			Win32Layer.ClientToScreen(hwnd, ref POINT);
			point = ConvertFTPointToSystemPoint(POINT);

			return point;
		}

		/// <summary>
		/// Scrolls first, because cell rectangles are only meaningful once the row is in view.
		/// Cells are resolved to a 1-based row index. Headers must be named. Any other subitem kind
		/// returns an empty rectangle.
		/// </summary>
		private System.Drawing.Rectangle GetCellRectangle(Subitem subitem) {
			System.Drawing.Rectangle rect = new Rectangle();
			System.Drawing.Point cellOrgPoint = System.Drawing.Point.Empty;
			UInt32 res =0;
			if (!IsPBProxyInitialized()) {
				res=PBN_Initialize();
				bPBProxyInitialized = true;
			}
			IntPtr hWnd = this.theTestObject.HWND;
			// if subitem to scroll just scroll only and return
			if (subitem is Location) {
				Location dwSubItem = (Location) subitem;
				switch (dwSubItem.GetLocation()) {
					case "SCROLL_RIGHT": PBN_ScrollAction( hWnd, (int) PBNMectrlmsgs.PBM_NEXTPIXEL, 1000 ); break;
					case "SCROLL_RIGHTBUTTON": PBN_ScrollAction( hWnd, (int) PBNMectrlmsgs.PBM_NEXTPAGE, 1 ); break;
					case "SCROLL_LEFT": PBN_ScrollAction( hWnd, (int) PBNMectrlmsgs.PBM_PREVPIXEL, 1 ); break;
					case "SCROLL_LEFTBUTTON": PBN_ScrollAction( hWnd, (int) PBNMectrlmsgs.PBM_PREVPAGE, 1 ); break;
					case "SCROLL_DOWN": PBN_ScrollAction( hWnd, (int) PBNMectrlmsgs.PBM_NEXTROW, 1 ); break;
					case "SCROLL_UP": PBN_ScrollAction( hWnd, (int) PBNMectrlmsgs.PBM_PREVROW, 1 ); break;
				}
			} else if (subitem is Cell) {
				// scroll rows/cols into view and get its rect

				DataWindowControl dwControl = new DataWindowControl(hWnd);
				Cell cellitem = (Cell) subitem;
				Row rowitem = cellitem.GetRow();
				Column colitem = cellitem.GetColumn();
				Subitem subIt = colitem.GetSubitem();
				// The column must be given by name; any other subitem kind for the column throws
				// UnsupportedSubitemException.
				if (subIt!=null && !(subIt is Name )){
					if(FtDebug.DEBUG)debug.debug("Unsupported subitem for Column : Use atCoumn(atName('something')) instead "+subIt);
					throw new UnsupportedSubitemException(subIt);
				}
				Name columnitem = (Name) colitem.GetSubitem();
				if(!dwControl.IsValidColumn(columnitem.GetName())){
					if(FtDebug.DEBUG)debug.debug("It's not a valid column "+columnitem);
					throw new SubitemNotFoundException(columnitem);
				}

				String rowName=null;
				int rowIndex = -1;

				// A named row is looked up by its value in the named column, while an Index row is
				// taken as is. A missing row subitem leaves -1, which the range check below
				// rejects.
				Subitem rowSubItem = rowitem.GetSubitem();
				if(rowSubItem!=null){
					if(rowSubItem is Name ) {
						rowName = ((Name) rowSubItem).GetName();

						String colName = ((Name) colitem.GetSubitem()).GetName() ;
						rowIndex = dwControl.GetDataWindowRowIndex(colName,rowName);
					} else if(rowSubItem is Index) {
						rowIndex = ((Index) rowSubItem).GetIndex();
					} else {
						throw new UnsupportedSubitemException(subitem);
					}
				}
				// Row indexes are 1-based and must not exceed the row count. For example, with 10
				// rows, atIndex(0) and atIndex(11) both throw SubitemNotFoundException.
				if  (rowIndex < 1 || rowIndex > dwControl.GetDataWindowRowCount()){
					if(FtDebug.DEBUG)debug.debug("Found an invalid row mentioned in the script "+subitem);
					throw new SubitemNotFoundException(subitem);
				}
				
				dwControl.ScrollIntoViewVertical( rowIndex ); // no scrolling in new proxies possible.

				rect = dwControl.GetCellRect (rowIndex, columnitem.GetName());
			} else if (subitem is Header) {
				// get the rect and return

				Header headeritem = (Header) subitem;
				rect = Rectangle.Empty;
				DataWindowControl dwControl = new DataWindowControl(hWnd);
				
				// Only a Name value is accepted for headers, and its value is cast to string to
				// look up the header rectangle.
				if (headeritem.GetValue() is Name) {
					Name testItem=(Name) headeritem.GetValue();
					rect = dwControl.GetHeaderRect((string)testItem.GetValue());
				} else 
					throw new UnsupportedSubitemException("SubItem of type [Name] is supported in datawindow header");
			} 
			return rect;
		}

		public override Hashtable GetTestDataTypes()
		{
			// Offers exactly three data types. The composite entry uses its key as its
			// description.
			Hashtable map = new HashtableEx();

			map.Add(TESTDATA_CURRENT_ROW,TESTDATA_CURRENT_ROW_DESCRIPTION);
			map.Add(TESTDATA_ALL_DATA,TESTDATA_ALL_DATA_DESCRIPTION);
			map.Add(TESTDATA_COMPOSITE_DW,TESTDATA_COMPOSITE_DW);

			return map;
		}

		public override ITestData GetTestData(String testDataType)
		{
			ITestData testData=null;
			TestDataTable testDataTable= new TestDataTable("Table data","Table data","TESTDATA_TABLE");
		switch (testDataType)
		{
			case TESTDATA_ALL_DATA:
			{
				DataWindowData data = new DataWindowData(this.HWND);
				// Row 0 of DataWindowData supplies the column names. Data rows start at 1, so a
				// RowCount of 4 adds rows 1, 2 and 3.
				String[] columns = data.getDataWindowRow(0);
				// Column headers are set here only when this install option is on; the current-row
				// case always sets them.
				if(FtInstallOptions.GetBooleanOption("rational.test.ft.pb.datawindow.grid.vpalldatawithcolumnheaders", false)) {
					for (int i = 0; i <  data.ColumnCount ; i++) {
	
						testDataTable.SetColumnHeader(i, columns[i]);
					}
				}
				for (int j= 1; j <=(data.RowCount - 1); j++) {
					
					testDataTable.Add(data.getDataWindowRow(j));
				}
				testDataTable.AddComparisonRegion(TestDataTableRegion.AllCells());
				testDataTable.SetCompareBothByLeftRegions(true);
				testData = testDataTable;
				break;
			}
			case TESTDATA_CURRENT_ROW:
			{
				DataWindowData data = new DataWindowData(this.HWND);
				String[] columns = data.getDataWindowRow(0);
				for (int i = 0; i <  data.ColumnCount ; i++) {

					testDataTable.SetColumnHeader(i, columns[i]);
				}
				// The single row added is the one whose index the native current-row helper
				// returns.
				testDataTable.Add(data.getDataWindowRow(PBUtils.PBNGetDataWindowCurrentRow(this.HWND)));
				testDataTable.AddComparisonRegion(TestDataTableRegion.AllCells());
				testDataTable.SetCompareBothByLeftRegions(true);
				testData = testDataTable;
				break;
			}
			case TESTDATA_COMPOSITE_DW:
			{
				if(FtDebug.DEBUG)debug.verbose("Getting Composite Data");
				String result = PBUtils.Describe(this.HWND,"DataWindow.Objects");
				// "!" or "?" means no child objects, and an empty table is returned without
				// reading any data.
				if (result.Equals("!") || result.Equals("?"))
				{
					if (FtDebug.DEBUG) debug.Debug("Data window does not have child datawindows", null);
					return testDataTable;
				}
				if(FtDebug.DEBUG)debug.verbose("Number  of DataWindow objects " + result.Length);
				String[] allChildObjects = result.Split('\t');
				if(FtDebug.DEBUG)debug.debug("Tokens "+ allChildObjects.Length);
				ArrayList drawDataObject= new ArrayList();
				for(int i =0; i < allChildObjects.Length; i++)
				{
					if(FtDebug.DEBUG)debug.debug("Going through  token "+i);
					String type=PBUtils.Describe(this.HWND,allChildObjects[i]+ ".Type");
					ProxyTestObject testObject = null;

					DataWindowObject wndItem = new DataWindowObject(this.HWND);

					wndItem.Type = wndItem.GetControlType(type);
					wndItem.Name = allChildObjects[i];
					wndItem.RefreshAll(this.HWND);
					DataWindowItem item = new DataWindowItem(wndItem);
					if(FtDebug.DEBUG) debug.Debug("token["+i+"] = "+allChildObjects[i]+" Name "+wndItem.Name+" Type = "+wndItem.Type+" ControlTypeName: "+wndItem.ControlTypeName,null);
					// Only child objects whose control type name is "report" feed the composite
					// data.
					if("report".Equals(wndItem.ControlTypeName))
					{
						if(FtDebug.DEBUG)debug.debug("Adding datawindow child: "+wndItem.Name +" to arraylist");
						drawDataObject.Add(wndItem.Name);
					}
				}
				// data from report windows
				DataWindowData data = new DataWindowData(this.HWND,drawDataObject);
				// Unlike the all-data case, this loop starts at row 0, so every row DataWindowData
				// returns for the report children is added.
				for (int j= 0; j <=(data.RowCount - 1); j++) {
					testDataTable.Add(data.getDataWindowRow(j));
				}
				testDataTable.AddComparisonRegion(TestDataTableRegion.AllCells());
				testDataTable.SetCompareBothByLeftRegions(true);
				testData = testDataTable;
				break;

			}

			default:
			{
				// Any other data type is handled by the base proxy.
				testData = base.GetTestData(testDataType);
				break;
			}
		}//switch (testDataType)
		return testData;
		}

	}
}
