/*
 * Publishes one MarshalByRefObject into the current AppDomain's data under a fixed key and counts
 * how many times it was published. The first successful MarshallCASInfoProvider stores the object;
 * later calls only raise the count, so the first object stays published. UnmarshallCASInfoProvider
 * lowers the count and, when it reaches zero, clears the slot and forces a garbage collection.
 */
using System;
using MelleVan.Ft.Util;

namespace MelleVan.Ft.Domain.Siebel.Internal
{
    public class SiebelCASProviderMarshalHelper
    {
        private static MelleVan.Ft.Util.FtDebug debug = new MelleVan.Ft.Util.FtDebug("SiebelDomain");
        private SiebelCASProviderMarshalHelper()
        {
        }
        private const string CASINFOPROVIDER = "SiebelCASProviderMarshalHelper";
        private static MarshalByRefObject m_casProvider = null;
        /// <summary>
        /// Publishes minus unpublishes. A first publish that throws leaves it at 0, so the next
        /// call tries to store again.
        /// </summary>
        private static int m_refCount = 0;

        public static int MarshallCASInfoProvider(MarshalByRefObject casProvider)
        {
            debug.Debug("Marshalling object : RefCount: {0}",m_refCount);
            if (m_refCount == 0)
            {
                try
                {
                    AppDomain.CurrentDomain.SetData(CASINFOPROVIDER, casProvider);
                    m_casProvider = casProvider;
                    m_refCount++;
                }
                catch (Exception e)
                {
                    debug.Error("MarshalSiebelCASInfoProvider:Exception:" + e.Message);
                }
            }
            else
            {
                m_refCount++;
            }
            return m_refCount;
        }

        public static int UnmarshallCASInfoProvider()
        {
            // After two publishes, the first call here leaves 1 and keeps the slot. The second
            // reaches 0 and clears it.
            m_refCount--;
            debug.Debug("UnMarshalSiebelCASInfoProvider - Unmarshalling object : RefCount: {0}",m_refCount);
            if (m_refCount == 0)
            {
                try
                {
                    try
                    {
                        AppDomain.CurrentDomain.SetData(CASINFOPROVIDER, null);                        
                    }
                    catch (Exception e)
                    {
                        debug.Error("UnMarshalSiebelCASInfoProvider:Exception:{0}",e.Message);
                    }
                }
                finally
                {
                    m_casProvider = null;
                    GC.Collect();
                }
            }

            return m_refCount;
        }

    }
}
