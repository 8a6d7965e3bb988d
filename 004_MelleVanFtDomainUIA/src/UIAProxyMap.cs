using System;
using System.Collections;
using System.Reflection;
using System.Windows;
using System.Windows.Automation;
using MelleVan.Ft;
using MelleVan.Ft.Script;
using MelleVan.Ft.Sys;
using MelleVan.Ft.Util;


namespace MelleVan.Ft.Domain.UIA
{
	using Object = System.Object;
	/// <summary>
	/// This class is only an internal implementation to automatically 
	/// map objects.
	/// the main method which which it supports is "getProxy()"
	/// but it also maintains information for getSupportedWindows,
	/// and the list of all third party controls metaclasses.
	/// </summary>
	/// 
	public class UIAProxyMap  
	{
		/// maps class names to proxy constructor info objects
		private Hashtable mapFromClassNameToProxy;
		/// used to get an object that corresponds to a window handle
		private MelleVan.Ft.Sys.RegisteredObjects registeredObjects;

		/// <summary>
		/// console instance.
		/// </summary>
		private static FtDebug debug = new FtDebug("UIAProxyMap");

		// constructor signature for proxy objects
		private Type[] proxyConstructorSignature;

		/// <summary>
		/// Construct a proxy map, initializing from the given proxy descriptions
		/// </summary>
        public UIAProxyMap(IEnumerator proxies)
		{
			//----- initialize the registered objects  -----------------------
			registeredObjects = TestContext.GetRunningTestContext().GetRegisteredObjects();
				
			//----- create the class name to proxy map -----------------------
			mapFromClassNameToProxy = new Hashtable(100);

			//----- process the map files of all packages --------------------
            InitializeProxyClassMap(proxies);

			// Initialize proxy constructor signature
			proxyConstructorSignature = new Type[]{typeof(UIATestDomainImplementation), typeof(Object)};
		}

		/// <summary>
		/// process all proxy classes 
		/// </summary>
		private void InitializeProxyClassMap(IEnumerator proxies) 
		{

					//----- put the classes into the map --------------
	    while (proxies.MoveNext()) 
		{
			Proxy2 proxy = (Proxy2) proxies.Current;
						
						ArrayList clazzes = proxy.GetClasses();

						int count = clazzes.Count;
	    				string value = proxy.GetProxy();

						for (int i=0; i< count; i++) 
						{						
						    // Hashtable.Add throws on a duplicate key, so two proxies listing the
						    // same control type stop the map from being built.
						    mapFromClassNameToProxy.Add((string) clazzes[i], value);

						    if (FtDebug.DEBUG) 
							    debug.Debug("\tclass[" + ((string)clazzes[i]) + "] proxy[" + value + "]");
					}					
			}

	    }

		/// <summary>
		///  Retrieves the constructor for the proxy object associated with the control type of the given element.
		///  The proxy object is determined by searching for the control type's programmatic name
		///  in the mapFromClassNameToProxy hash table.
		/// </summary>
		///  <param name="theTestObject"> The GUI object for which we are searching for the proxy.</param>
		///  
		/// <return>
		/// Returns the ConstructorInfo of the proxy object associated with the control type of the incoming test object,
		///  or null if there is none.
		/// </return>
		private ConstructorInfo GetProxyConstructor(AutomationElement theTestObject)
		{
			string eleName = theTestObject.Current.ControlType.ProgrammaticName;
			if (FtDebug.DEBUG) debug.Verbose("GetProxyConstructor called for for: {0}", eleName);

			object proxyRef = null;
			// The map is keyed by programmatic names such as "ControlType.List". Its values start
			// as proxy type names and are replaced by ConstructorInfo on first use.
			proxyRef = mapFromClassNameToProxy[eleName];

			// if nothing, then return
			if (proxyRef == null) 
			{
				if (FtDebug.DEBUG) debug.Verbose("GetProxyConstructor can't find proxy for: {0}", eleName);
				return null;
			}
			// cache the proxy constructor if not already done
			if (proxyRef is string) 
			{
				string qualifiedProxyName = FtReflection.GetQualifiedNameForType((string) proxyRef);
				if (qualifiedProxyName == null) 
				{
					debug.Error("GetProxyConstructor can't get qualified name for proxy: {0}", (string) proxyRef);
					return null;
				}

				if (FtDebug.DEBUG) debug.Verbose("GetProxyConstructor  qualified name - : {0}", qualifiedProxyName);

                // The constructor must take (UIATestDomainImplementation, Object) exactly,
                // matching the arguments passed in GetProxy.
                ConstructorInfo proxyRefInfo = FtReflection.GetConstructor(FtReflection.GetTypeForQualifiedName(qualifiedProxyName),
																			proxyConstructorSignature);
				if (proxyRefInfo == null) 
				{
					debug.Warning("GetProxyConstructor - can't get proxy constructor for: {0}", qualifiedProxyName);
					// The entry is removed once its constructor cannot be resolved, so later calls
					// fall back to the generic proxy without retrying.
					mapFromClassNameToProxy.Remove(eleName); // We don't need it again
					return null;
				}
				mapFromClassNameToProxy[eleName] = proxyRefInfo;
				return proxyRefInfo;
			} 
			else 
			{
				return (ConstructorInfo) proxyRef;
			}
		}

		/// <summary>
		///  Retrieves the proxy object representing the incoming test object. The test object needs
		///  to be an AutomationElement.
		/// </summary>
		///  <param name="theTestObject">
		/// The incoming test object for which we are to retrieve the proxy representation.
		///  </param>
		///
		/// <return>
		/// Returns the proxy object for the incoming test object.
		///  A registered proxy is reused; otherwise the proxy mapped to the control type is constructed,
		///  or a generic AutomationElementProxy if no proxy is mapped.
		/// </return>
		public ProxyTestObject GetProxy(UIATestDomainImplementation domain, Object theTestObject)
		{
			if (FtDebug.DEBUG)
			{
				if( theTestObject is AutomationElement )
					debug.Debug("GetProxy Called for : " + ((AutomationElement)theTestObject).Current.ControlType.ProgrammaticName);
			}

			// Get from registered list.
			ProxyTestObject proxy = (ProxyTestObject)registeredObjects.FindObject(theTestObject);
			// A registered proxy is returned before the type check, so one already registered for
			// any object is reused.
			if( proxy != null )
			{
				if (FtDebug.DEBUG) debug.debug("GetProxy, registered already.");
				// return it.
				return proxy;
			}

			// Not in the table, construct the proxy.
			System.Type modified = theTestObject.GetType();

			// Must be an Automation Object to proceed.
			if(!(theTestObject is AutomationElement))
			{
				// Non-AutomationElement objects get no proxy, not even the generic one.
				return null;
			}

			if (FtDebug.DEBUG)
				debug.Debug("GetProxy, constructing new proxy for : " + ((AutomationElement)theTestObject).Current.ControlType.ProgrammaticName);

			// Use a specific constructor, if there is one, otherwise, generic one.
			ConstructorInfo constructor = GetProxyConstructor((AutomationElement)theTestObject);
			if (constructor != null)
			{
				proxy = (ProxyTestObject)FtReflection.InvokeConstructor(constructor, new Object[]{domain, theTestObject});
			}
			else
			{
				proxy = new AutomationElementProxy(domain, theTestObject);
			}

			// Register this but temporarily, until it is mapped.
			if (proxy != null)
			{
				// Transient registration lets later calls for the same element return this
				// instance until it is mapped.
				proxy.RegisterTransiently();
			}

			return proxy;
		}
	}
}
