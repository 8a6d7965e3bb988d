using System.Drawing;
using System.Text;
using System;
using System.Reflection;
using System.Collections;
using System.Globalization;
using System.Diagnostics;
using Interop.SAPScripting;
using MelleVan.Ft.Vp;
using MelleVan.Ft.Log;
using MelleVan.Ft.Util;
using MelleVan.Ft.Sys;
using MelleVan.Ft.Value;
using MelleVan.Ft.Value.Property;
using MethodInfo = MelleVan.Ft.Value.MethodInfo;
using RationalMethodInfo = MelleVan.Ft.Value.MethodInfo;

using SAPScripting = global::Interop.SAPScripting;

namespace MelleVan.Ft.Domain.SAP
{
	/// <summary>
	/// Summary description for SAPGuiComponentProxy.
	/// </summary>
	public class SAPGuiComponentProxy : ProxyTestObject
	{
		#region Constructor
		/// <summary>
		/// The channel may be null; GetChannel then falls back to the channel held by the base.
		/// </summary>
		public SAPGuiComponentProxy(SAPTestDomainImplementation theDomain, IChannel theChannel, object theTestObject) : base(theTestObject)
		{
			domain = theDomain;
			channel = theChannel;
		}
		#endregion

		#region -- Properties --

		protected const string PROPERTY_CLASS					= ".class";
		protected const string PROPERTY_CONTAINERTYPE			= "ContainerType";
		protected const string PROPERTY_ID						= "Id";
		protected const string PROPERTY_NAME					= "Name";
		protected const string PROPERTY_PARENT					= "Parent";
		protected const string PROPERTY_TYPE					= "Type";
		protected const string PROPERTY_TYPEASNUMBER			= "TypeAsNumber";
		#endregion

		/// <summary>
		/// Invoke checks for these case-sensitive prefixes to turn a name into a property set or
		/// get instead of a method call.
		/// </summary>
		private const string setPrefix = "set_";
		private const string getPrefix = "get_";
		
		protected SAPTestDomainImplementation domain;
		protected IChannel channel;

		// private arracy lists to store added properties
		protected Hashtable addedRecProps			= null;
		/// <summary>
		/// Both tables are created together on the first AddRecognitionProperty and stay null until
		/// then.
		/// </summary>
		protected Hashtable addedRecPropsWeight		= null;

		// mappedParentCtrl : 1st mappable parent control
		// parentCtrl       : immediate parent control
		public ProxyTestObject mappedParentCtrl = null;
		/// <summary>
		/// GetParent fills parentCtrl on its first successful lookup and returns the cached proxy
		/// after that.
		/// </summary>
		public ProxyTestObject parentCtrl = null;

		public override IChannel GetChannel()
		{
			if (channel == null)
			{
				return base.GetChannel();
			}
			return channel;
		}

		//DesignPattern Test:
		public override string GetTestObjectClassName()
		{
			return "TestObject";
		}

		//DesignPattern Test:
		public override TestDomainImplementation GetTestDomain()
		{
			return domain;
		}
		//DesignPattern Test:
		public override string GetDescriptiveName()
		{
			return ProxyUtilities.GetIdentifier(GetObjectClassName(), 128);
		}
		//DesignPattern Test:
		public override string GetUniqueId()
		{
			// Example: the Id "/app/con[0]/ses[0]/wnd[0]" becomes "_app_con_0__ses_0__wnd_0_". The
			// parent text is appended only when the top mappable parent is a frame window or
			// dialog shell, and this class's GetTopMappableParent returns null.
			string uniqueId = "";

			// First Child Identification gotten Id Property
			uniqueId = NormalizeId(((GuiComponent)theTestObject).Id);

			//Second Children identification gotten from App object parent's "Text" property
			ProxyTestObject parent = GetTopMappableParent();
			if (parent != null)
			{
				string textProp = null;
				if (parent is SAPGuiFrameWindowProxy) {
					textProp = ((SAPGuiFrameWindowProxy)parent).GetProperty("Text") as string;
				} else if (parent is SAPGuiDialogShellProxy) {
					textProp = ((SAPGuiDialogShellProxy)parent).GetProperty("Title") as string;
				}

				if (textProp != null) {
					uniqueId += NormalizeId(textProp);
				}
			}

			return uniqueId;
		}

		private string NormalizeId(string id)
		{
			// Brackets and slashes all become underscores, so Ids that differ only in those
			// characters map to the same string.
			id = id.Replace("[", "_");
			id = id.Replace("]", "_");

			id = id.Replace("/", "_");

			return id;
		}
		//DesignPattern Test:
		public override bool ShouldBeMapped()
		{
			return false;
		}
		//DesignPattern Test:
		public override ProxyTestObject GetParent()
		{
			if (parentCtrl != null)
				return(parentCtrl);

			ProxyTestObject parent = null;
			object parentObject = ((GuiComponent)theTestObject).Parent;
			if (parentObject != null)
			{
				// The parent proxy is built through the domain's proxy map on this proxy's
				// channel.
				parent = domain.GetProxyMap().GetProxy(domain, channel, parentObject);
			}

			// A null parent is not cached, so the SAP object is asked again on the next call.
			parentCtrl = parent;
			return(parent);
		}
		//DesignPattern Test:
		public override ProxyTestObject GetMappableParent()
		{
			return(null);
		}
		//DesignPattern Test:
		public override ProxyTestObject GetTopParent()
		{
			// Walks up until GetParent returns null; with no parent at all the result is null.
			ProxyTestObject holder = GetParent();
			ProxyTestObject topParent = holder;

			while (holder != null)
			{
				topParent = holder;
				holder = holder.GetParent();
			}

			return topParent;
		}
		//DesignPattern Test:
		public override ProxyTestObject GetTopMappableParent()
		{
			return null;
		}
		//DesignPattern Test:
		public override ProxyTestObject[] GetChildren()
		{
			ProxyTestObject[] newChildren = new ProxyTestObject[0];
			return newChildren;
		}
		//DesignPattern Test:
		public override ProxyTestObject[] GetMappableChildren()
		{
			ProxyTestObject[] newChildren = new ProxyTestObject[0];
			return newChildren;
		}
		//DesignPattern Test:
		public override ProxyTestObject GetOwner()
		{
			return null;
		}
		//DesignPattern Test:
		public override ProxyTestObject[] GetOwnedObjects()
		{
			ProxyTestObject[] newChildren = new ProxyTestObject[0];
			return newChildren;
		}
		//DesignPattern Test:
		public override void ProcessMouseEvent(IMouseActionInfo action)
		{
			action.SetMouseEventFilter(7);
		}
		//DesignPattern Test:
		public override MethodSpecification GetMethodSpecForPoint(Point pt)
		{
			return null;
		}
		//DesignPattern Test:
		public override Hashtable GetRecognitionProperties()
		{
			// Returns an empty table; properties added through AddRecognitionProperty are kept in
			// separate tables.
			Hashtable t = new HashtableEx(10);
			return t;
		}
		//DesignPattern Test:
		public override int GetRecognitionPropertyWeight(string propertyName)
		{
			return 0;
		}
		//DesignPattern Test:
		public override void AddRecognitionProperty(string property, object val, int weight)
		{
			if (addedRecProps == null)
			{
				addedRecProps = new Hashtable(10);
				addedRecPropsWeight = new Hashtable(10);
			}

			// Adding a property that is already present replaces both its value and its weight.
			addedRecProps[property] = val;
			addedRecPropsWeight[property] = weight;
		}
		//DesignPattern Test:
		public override bool HasAddedRecognitionProperties()
		{
			return (addedRecProps != null && addedRecProps.Count > 0);
		}
		//DesignPattern Test:
		public override Hashtable GetProperties()
		{
			// Each value is read through GetPropertyInternal, so a property that fails to read
			// gives a null entry instead of an exception.
			Hashtable ht = new HashtableEx();
			ht.Add(PROPERTY_CLASS,			GetPropertyInternal(PROPERTY_CLASS));
			ht.Add(PROPERTY_CONTAINERTYPE,	GetPropertyInternal(PROPERTY_CONTAINERTYPE));
			ht.Add(PROPERTY_ID,				GetPropertyInternal(PROPERTY_ID));
			ht.Add(PROPERTY_NAME,			GetPropertyInternal(PROPERTY_NAME));
			ht.Add(PROPERTY_TYPE,			GetPropertyInternal(PROPERTY_TYPE));
			ht.Add(PROPERTY_TYPEASNUMBER,	GetPropertyInternal(PROPERTY_TYPEASNUMBER));
			return ht;
		}

		private bool IsSupportedValueClass(Type cls) {
			return(RegisteredConverters.IsValueClass(cls) && !cls.FullName.Equals("System.Object"));
		}

		//DesignPattern Test:
		public override Hashtable GetStandardProperties()
		{
			// these are all standard
			return(GetProperties());
		}
		//DesignPattern Test:
		public override object GetProperty(string propertyName)
		{
			object returnValue = null;

			switch(propertyName) 
			{
				case PROPERTY_CLASS:
					// This is the actual SAP class
					returnValue = GetObjectClassName();
					break;
				case PROPERTY_CONTAINERTYPE:
					//the type of the container that holds this control
					returnValue = ((GuiComponent)theTestObject).ContainerType;
					break;

				case PROPERTY_ID:
					// Identifiers have a "Class/Type/Name" format
					// but sometimes they are not fully qualified
					// We need to make sure we return just the name
					String propId = ((GuiComponent)theTestObject).Id;
					// Example: "wnd[0]/usr/txtA" gives "/txtA", with the slash kept because
					// Substring starts at it. An Id without a slash is returned whole.
					int nameDivider = propId.LastIndexOf("/");
					nameDivider = nameDivider == -1 ? 0 : nameDivider;
					propId = propId.Substring(nameDivider);
					returnValue = propId;
					break;

				case PROPERTY_NAME:
					returnValue = ((GuiComponent)theTestObject).Name;
					break;

				case PROPERTY_PARENT:
					//the parent of this control
					returnValue = ((GuiComponent)theTestObject).Parent;
					break;

				case PROPERTY_TYPE:
					//the object type of this control
					returnValue = ((GuiComponent)theTestObject).Type;
					break;

				case PROPERTY_TYPEASNUMBER:
					//the number version of the type of this control
					returnValue = ((GuiComponent)theTestObject).TypeAsNumber;
					break;

			
				default:
					// Unknown names throw here, and GetPropertyInternal turns that into a null
					// value.
					throw new PropertyNotFoundException(
							string.Format("{0}.{1}", GetObjectClassName(), propertyName));
			}

			return ConvertProperty(returnValue);
		}

		/// <summary>
		/// Returns an internal get property or null if an exception was thrown
		/// </summary>
		protected object GetPropertyInternal(string propertyName)
		{
			object returnValue = null;
			try 
			{
				returnValue = GetProperty(propertyName);
			}
			catch (Exception ex) 
			{
				// The exception is logged and swallowed, so callers only ever see null.
				debug.Error("Exception in GetPropertyInternal: "+ex.Message
					+ " getting property: "+propertyName+" on: "+GetObjectClassName());
			}

			return returnValue;
		}
		//DesignPattern Test:
		protected object ConvertProperty(object propertyValue) 
		{			
			if (propertyValue == null) 
			{
				return(null);
			}

			IConvertPropertyClass converter;
			
			// Every enum type is distinct, so they all share the single converter registered for
			// Enum.
			if (propertyValue is Enum)
				converter = RegisteredConverters.ForPropertyClass(typeof(Enum));
			else
				converter = RegisteredConverters.ForPropertyClass(propertyValue.GetType());
			
			// With no registered converter the raw value is returned unchanged.
			if (converter == null) // no preset type is defined for the core... Let the PropertyClass decide about his value
				return (propertyValue);
			
			return converter.Convert(propertyValue);
		}
		//DesignPattern Test:
		public override void SetProperty(string propertyName, object propertyValue)
		{	
			// Every known property is read-only, so all paths through this switch throw.
			switch(propertyName) 
			{
				case PROPERTY_CLASS:
				case PROPERTY_CONTAINERTYPE:
				case PROPERTY_ID:
 				case PROPERTY_NAME:
				case PROPERTY_PARENT:
				case PROPERTY_TYPE:
				case PROPERTY_TYPEASNUMBER:
					//can't set this property
					throw new PropertyAccessException(
						string.Format("{0}.{1}", GetObjectClassName(), propertyName));

				default:
					//unknown property
					throw new PropertyNotFoundException(
						string.Format("{0}.{1}", GetObjectClassName(), propertyName));
			}
		}
		//DesignPattern Test:
		/// <summary>
		/// Properties that have a type that is not recognized
		/// as a value type. For example, this method is used to return the Parent object
		/// of the SAP GUI component. Although
		/// it is valid to set a value for any property of any type, only those property
		/// values that are returned by this function are recorded during a proxy operation.
		/// </summary>
		public override Hashtable GetNonValueProperties()
		{
			Hashtable returnValue = new HashtableEx();
			returnValue.Add(PROPERTY_PARENT,			GetPropertyInternal(PROPERTY_PARENT));
			return(returnValue);
		}
		//DesignPattern Test:
		public override object GetIndexer(string name, object[] indexes)
		{
			return(null);
		}
		//DesignPattern Test:
		public override IndexerInfo[] GetIndexers()
		{
			IndexerInfo[] list = new IndexerInfo[0];
			return(list);
		}
		//DesignPattern Test:
		public override void SetIndexer(string name, object[] indexes, object val)
		{
			// this class does not have any indexers
			throw new UnsupportedMethodException(GetObjectClassName(), "SetIndexer");
		}
		//DesignPattern Test:
		public override RationalMethodInfo[] GetMethods()
		{
			//Get the interface type associated with this GUI object. ex: GuiStatusbar
			string interfaceClassName = "Interop.SAPScripting.";
			// Example: a Type of "GuiStatusbar" gives "Interop.SAPScripting.GuiStatusbarClass".
			// The lookup ignores case and returns null instead of throwing, and then the runtime
			// type of the object is used.
			interfaceClassName+=(string)GetProperty(PROPERTY_TYPE);
			interfaceClassName+="Class";

			Type checkSAPClass = typeof(GuiComponent);
			Type interfaceType = checkSAPClass.Assembly.GetType(interfaceClassName, false, true);

			if (interfaceType != null)
			{
				return FtReflection.GetMethods(interfaceType);
			}

			return FtReflection.GetMethods(theTestObject.GetType());
		}

		/// <summary>
		/// Invoke the specific method using Reflection'
		/// </summary>
		/// <param name="method">method name</param>
		/// <returns>object result</returns>
		public object Invoke(string method)
		{
			string inParam = method;
			string sigParam = null;
			object[] argsParam = new object[0];

			return Invoke(inParam, sigParam, argsParam);
		}

		/// <summary>
		/// Invoke the specific method using Reflection'
		/// </summary>
		/// <param name="method">method name</param>
		/// <param name="signature">method signature</param>
		/// <param name="args">method arguments</param>
		/// <returns>object result</returns>
		public object Invoke(string method, string signature, object[] args)
		{
			// Example: "set_Text" sets the property Text from args, "get_Text" reads it, and any
			// other name is called as a method.
			object retVal = null;

			//Check to see if we are invoking a SetProperty or a GetProperty instead of a Method
			if (method.StartsWith(setPrefix))
			{
				method = method.Remove(0, setPrefix.Length);
				retVal = theTestObject.GetType().InvokeMember(method, BindingFlags.SetProperty, null, theTestObject, args);
			}
			else if (method.StartsWith(getPrefix))
			{
				method = method.Remove(0, getPrefix.Length);
				retVal = theTestObject.GetType().InvokeMember(method, BindingFlags.GetProperty, null, theTestObject, args);
			}
			else
			{
				retVal = theTestObject.GetType().InvokeMember(method, BindingFlags.InvokeMethod, null, theTestObject, args);
			}

			return retVal;
		}
		//DesignPattern Test:
		public override Hashtable GetTestDataTypes()
		{
			return (new HashtableEx());
		}
		//DesignPattern Test:
		public override string GetObjectClassName()
		{
			// All SAP GUI Components are effectively overridden
			// with a generic SAPGuiTestObject as they completely lack
			// any inheritance relationship within the test object model itself

			return ((GuiComponent)theTestObject).Type;
		}
		//DesignPattern Test:
		/// <summary>
		///  Qualifier of wether to suppress sending the key to the control or
		///  to suppress the event delivery in general. The filter needs to be
		///  set earlier in KeyActionInfo for each event.
		///  If the event should be suppressed TRUE will be set.
		///  FALSE will be set by default
		/// </summary>
		/// <returns>TRUE or FALSE</returns>
		public override bool SuppressKeyAction()
		{
			// Currently it does not seem to be feasable to do it
			// but this will stay here to adapt SAPGuiComponentProxy
			
			return true;
		}

		/// <summary>
		/// Retrieve the Domain Proxy Method Specification defined by
		/// the Domain Generator based on an XML Metadata (.mdl) file
		/// </summary>
		/// <returns>The proxy method specification</returns>
		public MethodSpecification GetProxyEvents()
		{
			return (domain.GetProxyEvents());
		}

		public virtual SAPMethodInfo[] GetProxySAPEventInfo(GuiComponent component, object[] commandArray)
		{
			// Builds one entry per command, and each command is expected to be an object[].
			SAPMethodInfo[] proxyMethodInfo = new SAPMethodInfo[commandArray.Length];

			for ( int i = 0; i < commandArray.Length; i++)
			{
				object[] thisCommand = commandArray[i] as object[];
				proxyMethodInfo[i] = GetProxyMethodInfo(component, thisCommand);
			}

			return (proxyMethodInfo);
		}

		public struct SAPMethodInfo
		{
			public string method;
			public object[] args;
			public GuiComponent component;
			// Added to be used in IntelliScript recording.
			public bool isDataDrivable;
		}

		protected virtual SAPMethodInfo GetProxyMethodInfo(GuiComponent component, object[] commandArray)
		{
			SAPMethodInfo proxyMethodInfo;
			
			// Command layout is [0] type, [1] name, [2..] arguments. Example: {"SP","text","abc"}
			// gives method "SetText", args {"abc"}, data drivable. An empty or null name throws
			// here.
			string methodType = commandArray[0] as string;
			string methodName = commandArray[1] as string;
			// A fixed en-US culture keeps the capitalisation of the first letter independent of
			// the machine's culture.
			methodName = methodName.Substring(0,1).ToUpper(new CultureInfo("en-US")) + methodName.Substring(1);
	
			object[] args   = new object[0];
			int numArgs		= commandArray.Length - 2;
			
			if ( numArgs > 0)
			{
				args = new object[numArgs];
				for ( int i = 0; i < numArgs; i++)
				{
					args[i] = commandArray[i+2];
				}
			}

			
			// return get / set method names
			if ( methodType.CompareTo("SP") == 0)
			{
				methodName = "Set" + methodName;
			}
		
			proxyMethodInfo.method		= methodName;
			proxyMethodInfo.component	= component;
			proxyMethodInfo.args		= args;

			
			// Only SetText is marked data drivable; every other method is not.
			if(methodName.Equals("SetText"))
			{
				proxyMethodInfo.isDataDrivable = true;
			}
			else
				proxyMethodInfo.isDataDrivable = false;

			return (proxyMethodInfo);			
		}

		// just a wrapper to log a message
		protected void Log(string msg)
		{
			debug.Verbose(this.GetObjectClassName()+ ":" + msg);
			System.Diagnostics.Trace.WriteLine(this.GetType().FullName + ":" + msg);
		}

		// just a wrapper to log a message
		protected void Log(string format, string msg)
		{
			this.Log(String.Format(format, msg));
		}

		// just a wrapper to log 2 arguments in a message
		protected void Log(string format, string msg1, string msg2)
		{
			this.Log(String.Format(format, msg1, msg2));
		}

		public object Submit(string method, string methodType, object[] pArgs)
		{
			try
			{
				Log("Submit - " + method);

				// methodType is compared case-insensitively. An unknown type or a failed call
				// returns null, the same as a null result from SAP.
				if (methodType.ToLower().CompareTo("method") == 0)
				{
					return theTestObject.GetType().InvokeMember(method,BindingFlags.InvokeMethod,
						null, theTestObject, pArgs);
				}
				else if (methodType.ToLower().CompareTo("setproperty") == 0)
				{
					return theTestObject.GetType().InvokeMember(method, BindingFlags.SetProperty,
						null, theTestObject, pArgs);
				}
				// return get property
				else if (methodType.ToLower().CompareTo("getproperty") == 0)
				{
					return theTestObject.GetType().InvokeMember(method, BindingFlags.GetProperty,
						null, theTestObject, pArgs);
				}
			}
			catch(Exception ex)
			{
				Log(" Exception " + ex.Message);
				Log("StackTrace" + ex.StackTrace);
			}

			return null;		
		}

		/// <summary>
		/// One logger shared by all proxies in this domain.
		/// </summary>
		protected static FtDebug debug = new FtDebug("SapDomain");
	}
}
