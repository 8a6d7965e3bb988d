using System;
using System.Collections;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Xml;
using mshtml;
using MelleVan.Ft;
using MelleVan.Ft.Sys;
using MelleVan.Ft.Script;
using MelleVan.Ft.Util;
using MelleVan.Ft.Vp;
using MelleVan.Ft.Vp.Impl;
using MelleVan.Ft.Domain.Win;
using MelleVan.Ft.Domain.ActiveX;
using MelleVan.Ft.Domain.Siebel.Internal;

namespace MelleVan.Ft.Domain.Siebel
{	
  using Object = System.Object;
  public class SiebCheckboxProxy: SiebelObjectProxy
  {       
    /// <summary>
    /// These are the properties cached for the checkbox, and IsChecked must be among them for the
    /// state data and replay to work.
    /// </summary>
    private static object[] m_properties = new object[] {"ClassName", "RepositoryName", "UIName",
      "IsChecked", "IsEnabled", "IsRequired"};
    protected readonly string CHECKBOX_STATE_DESCRIPTION = MelleVan.Ft.Util.Message.Fmt("siebel.checkbox.datavp_state");
    protected readonly string CHECKBOX_TEXT_DESCRIPTION = MelleVan.Ft.Util.Message.Fmt("siebel.button.datavp_text");

    protected const string CHECKBOX_STATE       = "state";
    protected const string CHECKBOX_TEXT        = "text";
    

    public SiebCheckboxProxy(SiebelTestDomainImplementation domain, 
      IChannel channel, Object theObject) : base(domain, channel, theObject)
    { 
        Log("SiebCheckboxProxy created:" + GetObjectClassName());
    }
    
     /*
    * Returns the Test Object Name 
    */
    public override String GetTestObjectClassName()  
    {
      return SIEBCHECKBOXOBJECT_CLASSNAME; // "SiebCheckboxObject";
    }
    
    /*
    * Returns the Role for this object 
    */
    public override String GetRole() 
    {
      return "CheckBox";
    }
  
    /*
    * Returns if checkbox is enabled 
    */
    public override bool IsEnabled() 
    {
      return (bool) GetProperty("IsEnabled");
    }
    /* 
    * Returns if the Checkbox is visible
    */
   public override bool IsShowing()
    {
      // Siebel checkboxes are probably visible
      return true;
    }

    #region derived class specific APIs and constants

    /*
        Checkbox Specific API: SetOn. turns the pointer to On position.
     */
    public void SetOn()
    {
      SiebelWrapperObject testObj = theTestObject as SiebelWrapperObject;
      // A proxy whose object is not a wrapper only logs and does nothing, so the action is
      // silently skipped.
      if( testObj == null )
      {
        Log("SiebCheckbox::SetOn testObj is null. returning");
        return;
      }
      Submit( testObj.ODS, "SetOn", null );
    }

    /*
        Checkbox Specific API: SetOff. turns the pointer to Off position.
     */
    public void SetOff()
    {
      SiebelWrapperObject testObj = theTestObject as SiebelWrapperObject;
      if( testObj == null )
      {
        Log("SiebCheckbox::SetOff testObj is null. returning");
        return;
      }
      Submit( testObj.ODS, "SetOff", null );
    }

    /*
        Checkbox Specific API: SetIndeterminate. turns the Checkbox state to Indeterminate state.
     */
    public void SetIndeterminate()
    {
      // Versions that compare at or below 7.7 throw before the wrapper is checked, so an
      // unsupported version always fails, even when the wrapper is missing.
      if ( compareVersion( SiebelWrapperObject.GetVersion(), siebel77Version ) <= 0 ) 
      {
         throw new SiebelInvalidMethodException ( String.Format("SetIndeterminate() API is supported only from Siebel 7.8 onwards for SiebCheckbox Control" )); 
      }
      SiebelWrapperObject testObj = theTestObject as SiebelWrapperObject;
      if( testObj == null ) 
      {
        Log("SiebCheckbox::SetIndeterminate testObj is null. returning");
        return;
      }
      Submit( testObj.ODS, "SetIndeterminate", null );
    }

    /*  Sends a Key command to SiebelCheckbox through the SiebelApplication plugin.
    */
    public void ProcessKey( String KeyName )
    {
      if ( compareVersion( SiebelWrapperObject.GetVersion(), siebel77Version ) <= 0 ) 
      {
	      throw new SiebelInvalidMethodException (String.Format("ProcessKey() API is supported only from Siebel 7.8 onwards for SiebCheckbox  Control" )); 
      }
      SiebelWrapperObject testObj = theTestObject as SiebelWrapperObject;
      if( testObj == null ) 
      {
        Log("SiebCheckbox::ProcessKey testObj is null. returning");
        return;
      }
      Submit( testObj.ODS, "ProcessKey", KeyName );
    }

    #endregion derived class specific APIs and constants

    private MelleVan.Ft.Script.State GetState()
    {
      object val = GetProperty( "IsChecked");
      String strVal = val.ToString();
      // The string comparison is exact and case-sensitive, so any value other than "True" counts
      // as not selected.
      if ( strVal.CompareTo("True") == 0 )
      {
        return State.Selected();
      }
      return State.NotSelected();
    }

    #region VP Support
    public override System.Collections.Hashtable GetTestDataTypes()  
    {
      Hashtable testDataTypes = new HashtableEx();

      testDataTypes.Add( CHECKBOX_TEXT, CHECKBOX_TEXT_DESCRIPTION ); 
      testDataTypes.Add( CHECKBOX_STATE, CHECKBOX_STATE_DESCRIPTION ); 

      return testDataTypes;
    }

    public override ITestData GetTestData( String testDataType ) 
    {
      ITestData testData = null;

      switch (testDataType) 
      {
        case CHECKBOX_TEXT:
          {
            Object val = GetProperty("UIName");
            testData = new TestDataText ( val.ToString() );
            break;
          }
        case CHECKBOX_STATE:
          {
            testData = new TestData();
            State state = GetState();
            testData.SetData( state );
            // The state data is returned at once, which skips the shared return below. The result
            // is the same either way.
            return testData;
          }
        default:
          {
            testData = base.GetTestData( testDataType );
            break;
          }
      }
      return testData;
    }
    #endregion 

    
    //Bug: 
    //If the original checkbox in Siebel Impedes mode was On, 
    //RegisterObject() will register it as On state (even if the Imposter repackages the blockpacket to Off state)    
    // Hence the Re-register is implemented for Checkboxes in case, its going to be reported as no-change back in 
    // SiebelApplicationProxy::HandleEventResponse() method if the current state is same as the previous state in Imager Flow    
    protected override int PreProcessAction(ref string casODS, ref string eventName, ref object pargs, ref Point point)
    {
      int retVal = -1;
      try
      {
        // Arguments are cleared because SetOn and SetOff take none.
        pargs = null;
        // Replay always sends an explicit SetOn or SetOff that matches the state read now, never
        // the recorded event with its arguments. A checkbox registered as On therefore still
        // replays the state it actually has.
        eventName = ( ( bool ) GetProperty( "IsChecked") )? "SetOn": "SetOff";
        retVal = 0;
      }
      catch ( System.Exception e ) // we just log the error for tracing, but this shouldn't result in hangs
      { 
        Log( "Exception when trying to determine the state of checkbox : " + e.Message );
      }      
      return retVal;
    }

    protected override Object[] GetPropertyNames () 
    {
       return m_properties;
    }
  }

  public class SiebCommunicationsToolbarProxy : SiebelObjectProxy
  {

    #region Private / protected 
    
    private static object[] m_properties = new object[] {"ClassName", "RepositoryName", "UIName",
      "IsVisible", "IsEnabled", "Text", "CurrentWorkItem", "WorkItemDuration","MediaType", "Message"};    

    #endregion //Private/ protected

    #region Constructors

    public SiebCommunicationsToolbarProxy ( SiebelTestDomainImplementation domain, 
      IChannel channel, Object theObject ) : base( domain, channel, theObject )
    {
      Log("SiebCommunicationsToolbarProxy created:" + GetObjectClassName());
    }

    #endregion

    #region Public Overloaded Methods

    /*
    * Returns the Test Object Name 
    */
    public override String GetTestObjectClassName()  
    {
      return SIEBCOMMUNICATIONSTOOLBAROBJECT_CLASSNAME;
    }
    
    /*
    * Returns the Role for this object 
    */
    public override String GetRole() 
    {
      return "ToolBar";
    }
  
    /*
    * Returns if toolbar is enabled 
    */
    public override bool IsEnabled() 
    {
      return (bool) GetProperty("IsEnabled");
    }

    /* 
    * Returns if the toolbar is visible
    */
    public override bool IsShowing()
    {
      return true;
    }

    /* Returns a DataDrivableCommand for the currently focussed object:
        a SetText command whose text comes from a datapool reference holding the current text.
    */
    public override MethodSpecification  GetDataDrivableCommand( ) 
    {
      String currentText = GetProperty( "Text") as String;
      // A null or non-string Text becomes an empty datapool value, so the command always has one
      // argument.
      if ( currentText == null )
        currentText = "";
      return MethodSpecification.ProxyMethod(this, "SetText", new object[] { MethodSpecification.DatapoolRef( currentText ) } );
    }

    protected override MethodSpecification GetMethodSpecification(String method, object[] args, ScriptCommandFlags flags)
    {    
      // for SiebCommunicationsToolbarProxy we need to map Click method to PerformAction
      if (method == "Click")
        method = "PerformAction";

      return base.GetMethodSpecification(method, args, flags);
    }


    #endregion

    //
    // Siebel CommunicationsToolbarObject class methods
    //

    /*
        Set Text for the UI element
    */
    public void SetText( String Text )
    {
      SiebelWrapperObject testObj = theTestObject as SiebelWrapperObject;
      if( testObj == null ) 
      {
        Log("SiebCommunicationsToolbar::SetText testObj is null. returning");
        return;
      }
      Submit(testObj.ODS, "SetText", Text );  
    }
    
    public string GetButtonTooltip( String ButtonName )
    {
      SiebelWrapperObject testObj = theTestObject as SiebelWrapperObject;
      if( testObj == null ) 
      {
        Log("SiebCommunicationsToolbar::GetButtonTooltip testObj is null. returning");
        return null;
      }
      object retVal = Submit( testObj.ODS, "GetButtonTooltip", ButtonName );
      
      if (retVal == null)
        return null; 
      else
        return (String) retVal;
    }
   
    public void PerformAction( String ButtonName )
    {
      SiebelWrapperObject testObj = theTestObject as SiebelWrapperObject;
      if( testObj == null ) 
      {
        Log("SiebCommunicationsToolbar::Click testObj is null. returning");
        return;
      }
      
      object retVal = Submit( testObj.ODS, "Click", ButtonName);
    }
   
    public void SelectWorkItem( int Item )
    {
      SiebelWrapperObject testObj = theTestObject as SiebelWrapperObject;
      if( testObj == null ) 
      {
        Log("SiebCommunicationsToolbar::SelectWorkItem testObj is null. returning");
        return;
      }
      object retVal = Submit( testObj.ODS, "SelectWorkItem", Item);
    }
    
    public String GetButtonState( String ButtonName )
    {
      SiebelWrapperObject testObj = theTestObject as SiebelWrapperObject;
      if( testObj == null ) 
      {
        Log("SiebCommunicationsToolbar::GetButtonState testObj is null. returning");
        return null;
      }
      object retVal = Submit( testObj.ODS, "GetButtonState", ButtonName );
	    
      if (retVal == null)
        return null; 
      else
        return (String) retVal;
    }
    
    public void ShowButtonTooltip( String ButtonName )
    {
      SiebelWrapperObject testObj = theTestObject as SiebelWrapperObject;
      if( testObj == null ) 
      {
        Log("SiebCommunicationsToolbar::ShowButtonTooltip testObj is null. returning");
        return;
      }
      object retVal = Submit( testObj.ODS, "ShowButtonTooltip", ButtonName );
      
    }
 
    #region Private Methods

    /*
    * Returns an array of property names to be cached 
    */
    protected override Object[] GetPropertyNames ()
    {
      return m_properties;
    }
    #endregion Private Methods
  }

  public class SiebCurrencyProxy : SiebelObjectProxy 
  {

    #region Private / protected 
    
    private static object[] m_properties = new object[] {CLASS_NAME, REPOSITORY_NAME, "UIName",
      "IsEnabled", "IsRequired", "Text", "CurrencyCode", "ExchangeDate","Amount", "IsOpen"};


    // cotains the text data methods we are able to access    
    // ref doc: Users Guide: Object Testing: Extension Object C++: Testing Other Associated Window Objects
    protected static string[,] m_defaultTextDataMethods = 
    {      
	{ "Text",
	  "Text",
	  TESTDATA_TEXT,
	  "Visible Text", // description
	  "0"   // weight
      },
    };
    #endregion //Private/ protected

    #region Constructors

    public SiebCurrencyProxy ( SiebelTestDomainImplementation domain, 
      IChannel channel, Object theObject ) : base( domain, channel, theObject )
    {
      Log("SiebCurrencyProxy created:" + GetObjectClassName());
    }

    #endregion
    
    #region Public Overloaded Methods
    
    /*
    * Returns the Test Object Name 
    */
    public override String GetTestObjectClassName()  
    {
      return SIEBCURRENCYOBJECT_CLASSNAME; // "SiebCurrencyObject";
    }
  
    /*
    * Returns if textbox is enabled 
    */
    public override bool IsEnabled() 
    {
      return (bool) GetProperty("IsEnabled");
    }

    /* 
    * Returns if the textbox is visible
    */
    public override bool IsShowing()
    {
      return true;
    }

    /* Returns a DataDrivableCommand for the currently focussed object:
        a SetText command whose text comes from a datapool reference holding the current text,
        or null while the popup is open.
    */
    public override MethodSpecification  GetDataDrivableCommand( ) 
    {

      String currentText = GetProperty( "Text") as String;
      if ( currentText == null )
        currentText = "";

      // No data-driven command is offered while the popup is open, because the field only receives
      // its value once the popup closes.
      if (Convert.ToBoolean(GetProperty( "IsOpen")) )
        return null;
      else
        return MethodSpecification.ProxyMethod(this, "SetText", new object[] { MethodSpecification.DatapoolRef( currentText ) } );
      // LIMITATION: we cant handle fields like this... its populated when the popup is closed !
    }

    /* Method to return a collection of children to be added to the object map.
       Returns the owned objects while the popup is open, otherwise no children */
    public override ProxyTestObject[] GetChildren()
    {
      Log("GetChildren - ");
      // Children are exposed only while the popup is open, so the object map never gets popup
      // items from a closed field.
      if (Convert.ToBoolean(GetProperty( "IsOpen")) )
        return PvtGetOwnedObjects();
      else
        return new ProxyTestObject[0];
    }
    #endregion

    //
    // Siebel CurrencyObject class methods
    //

    /*
        Set Text for the currency.
    */
    public void SetText( String Text )
    {
      SiebelWrapperObject testObj = theTestObject as SiebelWrapperObject;
      if( testObj == null ) 
      {
        Log("SiebCurrency::SetText testObj is null. returning");
        return;
      }
      Submit(testObj.ODS, "SetText", Text );  
    }

    public void OpenPopup()
    {
      SiebelWrapperObject testObj = theTestObject as SiebelWrapperObject;
      if( testObj == null ) 
      {
        Log("SiebCurrency::OpenPopup testObj is null. returning");
        return;
      }
      Submit(testObj.ODS, "OpenPopup", null);
    } 

    public void ClosePopup()
    {
      SiebelWrapperObject testObj = theTestObject as SiebelWrapperObject;
      if( testObj == null ) 
      {
        Log("SiebCurrency::ClosePopup testObj is null. returning");
        return;
      }
      Submit(testObj.ODS, "ClosePopup", null);

      // 243313 - force resync so the popup will be destroyed now vs later
      SiebApplicationProxy app = GetTopParent() as SiebApplicationProxy;
      if (app != null)
        app.Sync();

      ClearFocus();
    }

    /* Returns a count for the number of childs objects with
    * the required ClassName */
    public int GetClassCount(String ClassName)
    {
      SiebelWrapperObject testObj = theTestObject as SiebelWrapperObject;
      if( testObj == null ) 
      {
        Log("SiebCurrency::GetClassCount testObj is null. returning");
        return -1;
      }

      // -1 stands for both a missing wrapper and a null reply, so callers cannot tell these apart
      // from the count alone.
      object retObj = Submit(testObj.ODS, "GetClassCount", ClassName);    
      if (retObj == null)
        return -1;
      else
        return(int) retObj;
    }

    /* 
        Returns the Repository Name of the object at given index, 
        if it contained a childobject of the class "ClassName"
    */
    public string GetRepositoryNameByIndex(string ClassName, int Index)
    {
      SiebelWrapperObject testObj = theTestObject as SiebelWrapperObject;
      if( testObj == null ) 
      {
        Log("SiebCurrency::GetRepositoryNameByIndex testObj is null. returning");
        return null;
      }

      // The class name and the index are sent as one array, in this order.
      Object[] pArgs =  new Object[] {ClassName, Index};

      object retObj = Submit(testObj.ODS, "GetRepositoryNameByIndex", pArgs);    
      if (retObj == null)
        return null;
      else
        return(string) retObj;
    }

    public string GetRepositoryName(string ClassName, string UIName)
    {
      SiebelWrapperObject testObj = theTestObject as SiebelWrapperObject;
      if( testObj == null ) 
      {
        Log("SiebCurrency::GetRepositoryName testObj is null. returning");
        return null;
      }

      Object[] pArgs =  new Object[] {ClassName, UIName};

      object repNameVal = Submit(testObj.ODS, "GetRepositoryName", pArgs);    

      // A null reply gives an empty string here, while a missing wrapper gives null.
      if (repNameVal == null)
        return string.Empty;
      else
        return(string) repNameVal;
    }

    /*#  Sends a Key command to Siebel Currency
    */
    public void ProcessKey( String KeyName )
    {
      if ( compareVersion( SiebelWrapperObject.GetVersion(), siebel77Version ) <= 0 ) 
      {
	      throw new SiebelInvalidMethodException (String.Format( "ProcessKey() API is supported only from Siebel 7.8 onwards for SiebCurrency Control" )); 
      }
      SiebelWrapperObject testObj = theTestObject as SiebelWrapperObject;
      if( testObj == null ) 
      {
        Log("SiebCurrency::ProcessKey testObj is null. returning");
        return;
      }
      Submit( testObj.ODS, "ProcessKey", KeyName );
    }

    //
    // Methods needed from base classes
    //

    #region Private Methods

    /*
    * Returns an array of property names to be cached 
    */
    protected override Object[] GetPropertyNames ()
    {
      return m_properties;
    }

    protected override string[,] GetDataMethods()
    {
      return m_defaultTextDataMethods;
    }
    #endregion Private Methods
  }

  public class SiebelActiveXObjectProxy : ActiveXObjectProxy
  {
    private static MelleVan.Ft.Util.FtDebug debug = new MelleVan.Ft.Util.FtDebug("SiebelDomain");
    public SiebelActiveXObjectProxy(ActiveXTestDomainImplementation domain, IChannel channel, Object theObject)
      : base(domain, channel, theObject)
    {     
      debug.Verbose("Created an SiebelActiveXObjectProxy(" + this.GetObjectClassName() + ") theObject=" + theObject.ToString());
    }
	  
    public override object GetChildAtPoint(Point pt) 
    {
      TestDomainImplementation domainImpl = TestContext.GetRunningTestContext().FindDomainImplementation("Siebel");
      if (domainImpl == null) 
        return null;

      
      SiebelTestDomainImplementation sblDomain = null; 
      // This stays null if the registered "Siebel" domain is of another type. Later member
      // accesses on it would then throw NullReferenceException.
      sblDomain = domainImpl as SiebelTestDomainImplementation;

      string htmlid = GetHtmlId() ;

      string strClsName = this.GetObjectClassName();

      debug.Debug("GetChildAtPoint trying to get ODS for htmlid {0} in Thread '{1}' Thread ID:{2}", htmlid, System.Threading.Thread.CurrentThread.Name,AppDomain.GetCurrentThreadId() );
      string ODS = SiebelInfoProviderHelper.GetODS(htmlid, true);
      debug.Debug("GetChildAtPoint ODS for element '{0}':{1}", htmlid, ODS);
      string strPLastODS = sblDomain.LastODS;
      string strPLastHTMLID = sblDomain.LastHtmlID;

      // RFT-613, we must be getting called in Imposter mode.
      // Maintaing a local variable causes problems in Multi-Re-Post case
      if (ODS == null || ODS == string.Empty) {
        if(strPLastHTMLID == htmlid)
        {
          debug.Verbose("GetChildAtPoint : CAS ODS is empty and hence set to Magic !: {0}", strPLastODS);
          ODS = strPLastODS;
        }
      }
      
      SiebelWrapperObject sblWrapperObj = null;
      ProxyTestObject childProxy = null;

      // With no descriptor, the wrapper is looked up by html id and class name within this
      // control's screen rectangle.
      if (ODS == null || ODS == string.Empty) 
      {
        debug.Debug("GetChildAtPoint : CAS ODS is empty for the control:" + htmlid + " cls:"
          + strClsName );
        sblWrapperObj = SiebelWrapperObject.GetFromId(htmlid, strClsName, GetScreenRectangle());
      }
      else
      {
        // The application name is put into the descriptor before the wrapper is looked up, so
        // wrappers are always keyed by a descriptor that carries a RepositoryName.
        ODS = SiebelInfoProviderHelper.GetSiebelApplicationName(ODS);
        sblWrapperObj = SiebelWrapperObject.Get(ODS, htmlid, GetScreenRectangle());
      }

      if (sblWrapperObj != null)
      {
        childProxy = sblDomain.GetProxy(sblWrapperObj, this.channel);				
      }

      // The last descriptor and html id are updated only when a proxy was produced. A failed
      // lookup therefore leaves the previous fallback in place.
      if (childProxy != null)
      {
        sblDomain.LastODS = sblWrapperObj.ODS;
        sblDomain.LastHtmlID = htmlid;
        debug.Verbose("GetChildAtPoint : Storing magic value:" + strPLastODS);
      }
      debug.Debug("SiebelActiveXObjectProxy GetChildAtPoint returning proxy for: {0} as {1}", strPLastODS, childProxy );
      return childProxy;
    }

    protected string GetControlHtmlId()
    {
		  ProxyTestObject parentTo = GetParent();
	    if( parentTo == null )
      {
        return null;
      }
		  IEHtmlObjectElementProxy oepx = parentTo as IEHtmlObjectElementProxy;
		  if( oepx == null )
      {
        return null;
      }

      // The parent object is taken to be an IUnknown pointer, and a zero pointer means there is no
      // element to read.
      IntPtr pUnk = (IntPtr) oepx.GetObject();
      if( pUnk == IntPtr.Zero )
      {
        return null;
      }

      // casting can't be used since the interface is not defined as a PIA. The
      // GetObject P interop won't help either, so for now, I have to use 
      // Marshal.GetObjectForIUnknown
      IHTMLObjectElement objElm = Marshal.GetObjectForIUnknown( pUnk ) as IHTMLObjectElement;
      String retVal = null;
      if( objElm != null )
      {
        IHTMLElement htmlElem = objElm as IHTMLElement;
		    if (htmlElem != null)
        {
          retVal = htmlElem.id;
        }
        // The runtime wrapper is released as soon as the id is read, so the COM reference is not
        // held until finalisation.
        if (Marshal.IsComObject(objElm)) Marshal.ReleaseComObject(objElm);
      }
      return retVal;
    }

    protected string GetHtmlId()
    {
      // The html id is resolved once and cached. A null result is not cached, so each later call
      // resolves it again.
      if (m_htmlId != null)
      {
        return m_htmlId;
      }
      m_htmlId = GetControlHtmlId();
      return m_htmlId;
    }

    string m_htmlId = null;
  }  

  /*
        This class wraps the new SiebelHTMLCASInfoProvider CoClass.
        The fix for the defect 499601 (Browser IE Does not Recognize Objects
        Inside Ndop) is devised in this fashion.
  */
  public class GetSiebelChildAtPoint:ChannelRunnable
  {
    string m_htmlID;
    string m_className;
    TestDomainImplementation m_domain;
    /// <summary>
    /// The rectangle is in screen coordinates, not client coordinates.
    /// </summary>
    Rectangle m_rect;	// SCREEN coorindates!
    IChannel m_channel;

    private static MelleVan.Ft.Util.FtDebug debug = new MelleVan.Ft.Util.FtDebug("SiebelDomain");

    public GetSiebelChildAtPoint(TestDomainImplementation domain, string htmlid, string className, Rectangle rect, IChannel channel)
    {
      m_domain = domain;
      m_htmlID = htmlid;
      m_className = className;
      m_rect = rect;
      m_channel = channel;
    }
    public override object Send()
    {
      string ODS = SiebelInfoProviderHelper.GetODS(m_htmlID, true);
      
      debug.Debug("GetChildAtPoint ODS for element '{0}':{1} on thread '{2}' with id {3}", m_htmlID, ODS,System.Threading.Thread.CurrentThread.Name,AppDomain.GetCurrentThreadId());

      ProxyTestObject childProxy = null;
      // A proxy is built from the id whenever the provider returns any descriptor, including an
      // empty one. A null descriptor returns no proxy.
      if (ODS !=  null)
      {
        debug.Debug("CAS ODS is empty for the control:" + m_htmlID + " cls:" + m_className);
        childProxy = ((SiebelTestDomainImplementation)m_domain).GetProxy(SiebelWrapperObject.GetFromId(m_htmlID, m_className, m_rect),m_channel);
      }      
      return childProxy;
    }
  }

  public class SiebelDomainProxy : DomainProxy
	{
    public SiebelDomainProxy( Object theObjectInTheSUT) : base (theObjectInTheSUT)
    {
    }
    public override Hashtable GetTestDataTypes() 
    {
      return new HashtableEx();
    }

    public override ITestData GetTestData( String testDataType ) 
    {
      return null;
    }

    public override ITestData UpdateTestData( String testDataType, ITestData testData ) 
    {
      return testData ;
    }

    public override Hashtable GetRecognitionProperties() 
    {
      return new HashtableEx();
    }

    public override Int32 GetRecognitionPropertyWeight( String propertyName ) 
    {
      // The domain proxy has no properties, so every property query throws
      // PropertyNotFoundException.
      throw new MelleVan.Ft.PropertyNotFoundException ( propertyName);
    }

    public override Hashtable GetProperties() 
    {
      return new HashtableEx();
    }

    public override Hashtable GetStandardProperties() 
    {
      return new HashtableEx();
    }

    public override Object GetProperty ( String propertyName) 
    {
      throw new MelleVan.Ft.PropertyNotFoundException( propertyName);
    }

    public override void SetProperty ( String propertyName, Object Value) 
    {
      throw new MelleVan.Ft.PropertyAccessException ( Message.Fmt("Siebeldomainproxy.setproperty") );
    }

    public override bool ShouldBeMapped() 
    {
      // Mapping is not expected to be asked of the domain proxy. If it is, this fails loudly.
      throw new System.ApplicationException("Siebeldomainproxy.shouldBeMapped was called?");
    }

    public override bool HasImageVPSupport() 
    {
      return false;
    }

	}

  // List of exceptions used in SiebelDomain
  // make sure that these AUT level exceptions are not caught or swallowed in the proxies

  // RFT level EXceptions
  public class SiebelException : MelleVanException 
  { 
    public SiebelException(string message) : base(message) {} 
  };

  /// <summary>
  /// Being marked IAutomaticRetry allows the framework to retry the failed request.
  /// </summary>
  public class SiebelRetryException : MelleVanException, IAutomaticRetry 
  {
    public SiebelRetryException(string message) : base(message) {} 
  }
 
  // AUT level Exceptions
	public class SiebelInvalidMethodException : MelleVanException
	{
    public SiebelInvalidMethodException( string message) : base(message)
    {}
	}

  public class SiebelMethodExecutionFailureException : MelleVanException
	{
    public SiebelMethodExecutionFailureException( string message) : base(message)
    {}
	}

  public class SiebelApplicationBusyException : MelleVanException
  {
    public SiebelApplicationBusyException( string message) : base(message)
    {}
  }

  public class SiebelInvalidArgumentsException : MelleVanException
  {
    public SiebelInvalidArgumentsException( string message) : base(message)
    {}
  }

  public class SiebelItemNotFoundException : MelleVanException
  {
    public SiebelItemNotFoundException( string message) : base(message)
    {}
  }

  public class SiebelSubitemNotFoundException : SubitemNotFoundException
  {
    public SiebelSubitemNotFoundException( string message) :base (message) {}
  }

  //If the application was busy (Status == BUSY or WAIT ), 
  //CAS would raise this exception, this can be used for retrying the same request after 
  //sleeping for various amount of time.
  public class SiebelActionRetryException : SubitemNotFoundException
  {
    public SiebelActionRetryException( string message ) : base(message){}
  }

  public class SiebelInvalidODSException : MelleVanException
	{
		public  SiebelInvalidODSException(string message) : base(message){}
	}

  public class SiebelForwardingProxy:MelleVan.Ft.Domain.Win.BaseProxy
  {
    private static MelleVan.Ft.Util.FtDebug debug = new MelleVan.Ft.Util.FtDebug("SiebelDomain");
    public SiebelForwardingProxy(WinTestDomainImplementation domain,
      IChannel channel,
     IWinControl theTestObject)
      : base(domain, channel, theTestObject) 
    {
      debug.Verbose("SiebelForwardingProxy created:" + GetObjectClassName());
    }

    public override Object GetChildAtPoint(Point pt) 
    {
      SiebelWrapperObject sblWrapperObj = null; ;
    
      SiebelTestDomainImplementation sblDomain = TestContext.GetRunningTestContext().FindDomainImplementation("Siebel") as SiebelTestDomainImplementation;
      if (sblDomain != null)
      {
        string lastHTMlid = sblDomain.LastHtmlID;
        string lastODS = sblDomain.LastODS;
        // The last html id is tried first. The last descriptor is used only if the id gives no
        // wrapper, and the base hit-test only if neither does or there is no Siebel domain.
        if (lastHTMlid != null && lastHTMlid.Length != 0) 
        {
          sblWrapperObj = SiebelWrapperObject.GetFromId(lastHTMlid , null, GetScreenRectangle());
        }

        if (sblWrapperObj == null)
        {
          if (lastODS != null && lastODS.Length != 0) 
          {
            sblWrapperObj = SiebelWrapperObject.Get(lastODS, GetScreenRectangle());
          }                
        }
        if (sblWrapperObj != null)        
          return sblDomain.GetProxy(sblWrapperObj);        
      }
      return base.GetChildAtPoint(pt) ;
    }
  }

  #region SiebelInfoProviderHelper
  public class SiebelInfoProviderHelper
  {
    #region Private members
    static ISiebelCASInfoProvider m_sblInfoPrv = null;
    private static MelleVan.Ft.Util.FtDebug debug = new MelleVan.Ft.Util.FtDebug("SiebelDomain");
    #endregion Private members

    /// <summary>
    /// The provider is cached in a static field after the first successful lookup. While the
    /// AppDomain slot holds no listener, the method returns null and tries again on the next call.
    /// </summary>
    public static ISiebelCASInfoProvider GetSiebelCASInfoProvider()
    {
      if (m_sblInfoPrv != null)
        return m_sblInfoPrv;

      // The listener is read from AppDomain data under this exact key, so the code that publishes
      // it must use the same string.
      ISiebelCASListener listener = AppDomain.CurrentDomain.GetData("SiebelCASProviderMarshalHelper") as ISiebelCASListener;      
      if (listener!= null)
      {
        m_sblInfoPrv = listener.GetCASInfoProvider();
      }
      return m_sblInfoPrv;
    }

    public static string GetODS(string htmlId, bool bRecording)
    {
      try
      {
        debug.Verbose("SiebelInfoProviderHelper::GetODS, Htmlid:" + htmlId);
        ISiebelCASInfoProvider sblMethodsInfo = GetSiebelCASInfoProvider();
        if (sblMethodsInfo == null)
        {
          debug.Verbose("SiebelInfoProviderHelper:: SiebelCASInfoProvider is not Found.. return NULL");
          return null;
        }
        string strODS = null;

        string strName = null;

        // RATLC01535316 - this is just cleaner
        debug.Verbose("RATLC01535316 : Handle the exception for Radio Button " );
        // && binds tighter than ||, so this reads as (htmlId != null && strODS == null) || strODS
        // == string.Empty.
        if (htmlId != null && strODS == null || strODS == string.Empty) {
          // Blank or whitespace-only ids are never sent to the provider. In that case the method
          // returns null.
          if (htmlId != null && htmlId.Trim().Length > 0) {
            sblMethodsInfo.GetObjectFromId(htmlId, out strODS, out strName );
          }
        }
        return strODS;
      }
      catch (Exception ex)
      {
        debug.Verbose("SiebelInfoProviderHelper:: message = " + ex.Message +" \n StackTrace =" + ex.StackTrace);
        return null;
      }
    }

    public static string GetSiebelApplicationName(string casODS)
    {
      XmlDocument doc = new XmlDocument();
      // With no resolver, loading the descriptor never fetches external entities or DTDs, so
      // parsing depends only on the string passed in.
      doc.XmlResolver = null;
      try
      {
        // A string that is not well-formed XML throws here. The finally block does not catch it,
        // so the exception reaches the caller.
        doc.LoadXml(casODS);
        XmlElement root = doc.DocumentElement; //Root node should be Object

        // If there is no root element, the descriptor goes back unchanged instead of failing.
        if (root == null)
        {
          return casODS;
        }

        string applicationName = root.GetAttribute("RepositoryName");
        // GetAttribute returns an empty string, not null, when the attribute is missing, so the
        // empty check is the one that applies. A missing name is filled from the configured
        // default.
        if (applicationName == null || applicationName == string.Empty)
        {
          root.SetAttribute("RepositoryName", GetSiebelApplicationNameFromRegistry("Siebel Universal Agent"));
        }
        else
        {
          debug.Debug("GetSiebelApplicationName : Repository Name: {0}", applicationName);
          // A non-empty name is stored as the default, so later descriptors that lack a name pick
          // up the last application seen.
          SetSiebelApplicationNameInRegistry(applicationName);
        }
        // Serialising and then turning " />" into "/>" gives the compact empty-element form the
        // descriptor had before, so strings built here match ones stored earlier by plain text
        // comparison. For example, "<Object a=\"1\" />" becomes "<Object a=\"1\"/>".
        return doc.OuterXml.Replace(" />", "/>"); // this one mimics what
        // the CAS flatlist does.
        // since the CAS code to do the attribute lookups is very expensive
        // the flatlist function is no longer used
      }
      finally
      {
        doc = null;
      }
    }

    public static XmlNode FixApplicationName(XmlNode casODS)
    {
      //Since siebel does not give application name (undocumented feature we found), we will use rational's xml format to store it in the registry.
      try
      {
        // The direct cast throws InvalidCastException for a node that is not an element. That
        // exception is caught below, and the node is returned unchanged.
        XmlElement casElement = (XmlElement)casODS;
        string application = casElement.GetAttribute("RepositoryName");

        if (application == null || application == string.Empty || application.Length == 0)
        {
          // The stored name is given to the node, and written back below in place of the empty one.
          application = GetSiebelApplicationNameFromRegistry("Siebel Universal Agent");
          casElement.SetAttribute("RepositoryName", application);
        }
        SetSiebelApplicationNameInRegistry(application);
      }
      catch (Exception ex)
      {
        debug.Error("Exception when fixing application name : " + ex.Message);
      }
      return casODS;
    }


    private static String GetSiebelApplicationNameFromRegistry(string defaultValue)
    {
      string appName = null;
      try
      {
        appName = MelleVan.Ft.Domain.Siebel.Internal.RFTConfig.GetStringValue("DefaultSiebelApplicationName", defaultValue);
      }
      catch (Exception ex)
      {
        debug.Warning("GetSiebelApplicationNameFromRegistry - Error trying to get default application name from registry. " + ex.Message);
      }
      debug.Verbose("Returning application name:{0}", appName);
      return appName;
    }

    private static void SetSiebelApplicationNameInRegistry(String defaultValue)
    {
      try
      {
        MelleVan.Ft.Domain.Siebel.Internal.RFTConfig.SetStringValue("DefaultSiebelApplicationName", defaultValue);
      }
      catch (Exception ex)
      {
        debug.Error("Error trying to set default application name in registry : {0} ", ex.Message);
      }
    }
  }
  #endregion Helper class
}
