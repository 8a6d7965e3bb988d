/*
 * Resolves an SAP GUI scripting object to the proxy that wraps it. The constructor turns an
 * enumerator of Proxy2 pairs into a table from component type name to proxy class name. GetProxy
 * first asks the registered objects for an existing proxy. Otherwise it derives a type name from
 * the component, gets a constructor through GetProxyConstructor and builds the proxy by
 * reflection. GetProxyConstructor replaces a table entry's class name with the resolved
 * ConstructorInfo on first use, so the table holds a mix of strings and constructors. The
 * registered objects come from the test context running when the map is built.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Reflection;
using MelleVan.Ft;
using MelleVan.Ft.Domain;
using MelleVan.Ft.Domain.CS;
using MelleVan.Ft.Script;
using MelleVan.Ft.Sys;
using MelleVan.Ft.Util;
using MelleVan.Ft.Vp;
using MelleVan.Ft.Vu;
using ArgumentException=System.ArgumentException;
using ArgumentNullException=System.ArgumentNullException;
using Debug=System.Diagnostics.Debug;
using Process=System.Diagnostics.Process;
using SystemException=System.SystemException;

using Interop.SAPScripting;

namespace MelleVan.Ft.Domain.SAP
{
    using Object = System.Object;
    /// <summary>
    /// Summary description for SAPProxyMap.
    /// </summary>
    public class SAPProxyMap
    {
        /// <summary>
        /// Keys are component type names. Values start as proxy class name strings, become
        /// ConstructorInfo once resolved, and are removed when no matching constructor exists.
        /// </summary>
        private Hashtable mapFromClassNameToProxy = null;
        private RegisteredObjects registeredObjects = null;
        /// <summary>
        /// This is the (domain, channel, test object) parameter list that each proxy class must
        /// declare; it is set only when a proxy enumerator was given.
        /// </summary>
        private Type[] proxyConstructorSignature = null;
        private static FtDebug debug = new FtDebug("SAPDomain");


        public SAPProxyMap(IEnumerator proxies)
        {
            registeredObjects = TestContext.GetRunningTestContext().GetRegisteredObjects();
            mapFromClassNameToProxy = new Hashtable(25);

            if (proxies != null)
            {
                while (proxies.MoveNext())
                {
                    Proxy2 proxyPair = (Proxy2) proxies.Current;
                    ArrayList classNames = proxyPair.GetClasses();
                    int length = classNames.Count;
                    string proxyName = proxyPair.GetProxy();

                    for (int i = 0; i < length; i++)
                    {
                        // Hashtable.Add throws ArgumentException if two pairs list the same class
                        // name, which aborts construction.
                        mapFromClassNameToProxy.Add((string) classNames[i], proxyName);
                        debug.Verbose("\tclass[" + ((string) classNames[i]) + "] proxy[" + proxyName + "]");
                    }
                }

                proxyConstructorSignature = new Type[]
                {typeof (SAPTestDomainImplementation), typeof (IChannel), typeof (object)};
            }
        }

        public ProxyTestObject GetProxy(SAPTestDomainImplementation domain, IChannel channel, Object theTestObject)
        {
            if (theTestObject == null)
                return null;

            ProxyTestObject proxy = null;

            // Create a wrapper if the test object doesn't already exist
            if (theTestObject != null)
            {
                // An object that already has a proxy gets that same proxy back. Only a
                // GuiComponent without one gets a new proxy, and any other object yields null.
                proxy = registeredObjects.FindObject(theTestObject) as ProxyTestObject;
                if (proxy == null && theTestObject is GuiComponent)
                {
                    try
                    {
                        GuiComponent component = theTestObject as GuiComponent;
                        string theClassName = component.Type;
                        // Container shells are keyed by type plus subtype, so a GuiShell with
                        // subtype X is looked up as "GuiShell.X"; an empty subtype leaves the
                        // plain type name.
                        if (component.ContainerType && component is GuiShell)
                        {
                            GuiShell shell = component as GuiShell;
                            string containerSubType = shell.SubType;

                            if (!String.Equals(containerSubType, ""))
                                theClassName = theClassName + "." + containerSubType;
                            
                        }

                        
                        ConstructorInfo constructor = GetProxyConstructor(theClassName);

                        // Try and create the proxy based on the classname

                        if (constructor != null)
                        {
                            proxy =
                                FtReflection.InvokeConstructor(constructor, new object[] {domain, channel, theTestObject}) as
                                    ProxyTestObject;
                            // A newly built proxy is registered before it is returned.
                            if (proxy != null)
                                proxy.RegisterTransiently();
                        }
                        else 
                        {
                            // Proxy not explicitly supported -- try and create a base
                            //class proxy
                            
                            if (component is GuiVContainer)
                                theClassName = typeof (GuiVContainer).Name;
                            else if ( component is GuiVComponent)
                                theClassName = typeof ( GuiVComponent).Name;
                            else
                                theClassName = typeof ( GuiComponent).Name;


                            
                            constructor = GetProxyConstructor(theClassName);

                            proxy =
                                FtReflection.InvokeConstructor(constructor, new object[] {domain, channel, theTestObject}) as
                                    ProxyTestObject;

                            if (proxy != null)
                                proxy.RegisterTransiently();

                        }
                    }
                    catch (Exception ex)
                    {
                        // Any failure is only logged; the method then returns null unless the
                        // exception came after the proxy was created.
                        debug.Warning("GetProxy, exception:" + ex.Message);
                        debug.Warning("StackTrace" + ex.StackTrace);
                    }
                }
                else
                {
                    if (proxy != null)
                        debug.Verbose("Found existing proxy for the object " + proxy.GetType().Name);
                }
            }
            return proxy;
        }

        private ConstructorInfo GetProxyConstructor(string theTestObjectClassName)
        {
            // The lookup gives null for an unknown name, a string before first use, or a
            // ConstructorInfo afterwards.
            Object proxyConstructor = mapFromClassNameToProxy[theTestObjectClassName];
            if (proxyConstructor != null && proxyConstructor is string)
            {
                // First create a fully qualified name for the 'by name' reference
                //    'MelleVan.Ft.Xyz.Proxy, MyAssembly' + 'ComponentName'

                string qualifiedNameForTypeitest = FtReflection.GetQualifiedNameForType((string)proxyConstructor);

                // An unresolvable class name is logged and left in the table as a string, so each
                // later call tries to resolve it again.
                if(qualifiedNameForTypeitest==null)
                {
                    debug.Error(String.Format("GetProxyConstructor can't get qualified name for proxy: {0}",(string)proxyConstructor));
                    return null;
                }

                // Then grab the constructor 
                ConstructorInfo constructor =
                FtReflection.GetConstructor(FtReflection.GetTypeForQualifiedName(qualifiedNameForTypeitest),
                        proxyConstructorSignature);

                if (constructor == null)
                {
                    // A type without the required constructor is dropped from the table, so later
                    // lookups for this name return null at once.
                    mapFromClassNameToProxy.Remove(theTestObjectClassName);
                    return null;
                }

                // Update the hash table so we don't look it up by name again
                mapFromClassNameToProxy[theTestObjectClassName] = constructor;

                return constructor;
            }
                
            // Returns the cached constructor, or null when the name has no entry.
            return (ConstructorInfo) (proxyConstructor);
        }
    }
}
