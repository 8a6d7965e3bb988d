using System;
using System.Collections;
using System.Reflection;


namespace MelleVan.Ft.Domain.Siebel
{
	/// <summary>
	/// The SiebelProxyMap
	/// </summary>
	public class SiebelProxyMap 
	{
		/// <summary>
		/// Values start as proxy class name strings and are replaced by their ConstructorInfo on
		/// first successful lookup, so one table serves as both map and cache.
		/// </summary>
		Hashtable mapFromClassNameToProxy = null;
		Type[] proxyConstructorSignature  = null;
		MelleVan.Ft.Sys.RegisteredObjects registeredObjects = null;


		private static MelleVan.Ft.Util.FtDebug debug = new MelleVan.Ft.Util.FtDebug("SiebelProxyMap");

		/// <summary>
		/// Each class name may appear in only one proxy's class list; Hashtable.Add throws on a
		/// duplicate key and the constructor fails.
		/// </summary>
		public SiebelProxyMap(IEnumerator proxies)
		{
			/* holds objects until during test context is on, then gone, thus reducing crosstalk between runs*/
			registeredObjects = MelleVan.Ft.Sys.TestContext.GetRunningTestContext().GetRegisteredObjects();

			mapFromClassNameToProxy = new Hashtable(15);
			while (proxies.MoveNext())
			{
				MelleVan.Ft.Sys.Proxy2 proxy = (MelleVan.Ft.Sys.Proxy2)proxies.Current;
				ArrayList classList = proxy.GetClasses(); 
				int count = classList.Count;
				string proxyClass = proxy.GetProxy();
				for (int lp1=0;lp1<count;lp1++)
				{
					mapFromClassNameToProxy.Add(classList[lp1], proxyClass);
					Log("\tclass[" + classList[lp1] + "] proxy[" + proxyClass + "]");
				}
			}

			// Proxy types must expose a constructor taking exactly (domain, channel, test object)
			// in this order, matching the initargs built in GetProxy.
			proxyConstructorSignature = new Type[]
				{
					typeof(SiebelTestDomainImplementation), 
					typeof(IChannel), 
					typeof(object)
				};
		}


		private static void Log(string msg) { debug.Verbose(msg); }
		private static void Log(string msgFormat, string msg) { debug.Verbose(msgFormat, msg); }


		/// <summary>
		/// Returns null for anything that is not a SiebelWrapperObject, when no constructor
		/// resolves, or when construction throws; an already registered proxy for the same object
		/// is returned instead of a new one.
		/// </summary>
		public ProxyTestObject  GetProxy(SiebelTestDomainImplementation domain, IChannel channel, object theTestObject)
		{
			ProxyTestObject proxyObj = null;
			Log("GetProxy(" + theTestObject.GetType().FullName + ")");

			if (theTestObject is SiebelWrapperObject)  // Get the Siebel Context from the Wrapper Object - check Class Name to determine proxy
			{
				proxyObj = registeredObjects.FindObject(theTestObject) as ProxyTestObject;

				if (proxyObj == null)
				{
					SiebelWrapperObject wrapperObj = theTestObject as SiebelWrapperObject;

					// Now create a proxy for it
					try
					{
						// We need to get the mapping from the class name associated with the 
						// object handle. Use the ClassName. If the return string is empty then use the Active X ClassName
				
						string clsName = wrapperObj.ClassName;
				
						// An empty class name falls back to the ActiveX class name before the
						// lookup.
						if(clsName == null || clsName == string.Empty || clsName.Length == 0)
						{
							clsName = ((SiebelWrapperObject)theTestObject).ActiveXClassName;
						}
			
						Log("GetProxy: clsname:" + clsName);

						ConstructorInfo constructorInfo = GetProxyConstructor(clsName);
	
						if (constructorInfo != null)
						{
							object[] initargs = new object[3];
							initargs[0] = domain;
							initargs[1] = channel;
							initargs[2] = theTestObject;

							proxyObj = MelleVan.Ft.Sys.FtReflection.InvokeConstructor(constructorInfo, initargs) as ProxyTestObject;

							/* if a proxy exists for the test object, hold on to it so that it doesn't become garbage*/
							if (proxyObj != null)
								proxyObj.RegisterTransiently();
						}
					}
					catch ( Exception e)
					{
						Log("GetProxy, exception:" + e.Message);
					}
				}
				else
					Log("Found existing proxy for the object " + proxyObj.GetType().Name);
			}
			else
				Log("Underlying object is not SiebelWrapperObject");

			return proxyObj;
		}


		private ConstructorInfo GetProxyConstructor(String theTestObjectClassName)
		{
			Log(String.Format("GetProxyConstructor called for : {0}", theTestObjectClassName));

			// Unmapped class names fall back to the "SiebelObject" entry; if that is also absent
			// the result is null.
			object proxyOrConstructor = mapFromClassNameToProxy[theTestObjectClassName];

			if (proxyOrConstructor == null)
			{
				proxyOrConstructor = mapFromClassNameToProxy["SiebelObject"];
				Log(String.Format("GetProxyConstructor failed to get a proxy for : {0}", theTestObjectClassName));
			}

			if (proxyOrConstructor != null && proxyOrConstructor is String)
			{
				string qualifiedClassName = MelleVan.Ft.Sys.FtReflection.GetQualifiedNameForType((string)proxyOrConstructor);
				if (qualifiedClassName == null)
				{
					Log(String.Format("GetProxyConstructor can't get qualified name for proxy: {0}", (string)proxyOrConstructor));
					return null;
				}
				Log("GetProxyConstructor  qualified name - : {0}", qualifiedClassName);

				ConstructorInfo constructorInfo = MelleVan.Ft.Sys.FtReflection.GetConstructor(MelleVan.Ft.Sys.FtReflection.GetTypeForQualifiedName(qualifiedClassName), proxyConstructorSignature);

				// The failed entry is removed so the next call falls back to "SiebelObject"
				// instead of retrying the same type.
				if (constructorInfo == null)
				{
					Log("GetProxyConstructor - can't get proxy constructor for: {0}", qualifiedClassName);
					mapFromClassNameToProxy.Remove(theTestObjectClassName);
					return null;
				}

				// The constructor is cached under the requested class name, including when it came
				// from the "SiebelObject" fallback.
				mapFromClassNameToProxy[theTestObjectClassName] = constructorInfo;
				return constructorInfo;
			}

			// already in cache or null
			return (ConstructorInfo)proxyOrConstructor;
		}
	}
}
