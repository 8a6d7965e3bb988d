/*
 * Performs one CAS submit through the Siebel CAS info provider and keeps its status code, return
 * value and error text in public fields, so the code that started it can read them once it
 * finishes.
 */
using System;
using MelleVan.Ft.Passport;
using MelleVan.Ft.Services;
using MelleVan.Ft.Config;
using MelleVan.Ft.Vista;
using MelleVan.Ft.Vp;
using MelleVan.Ft.Script;
using MelleVan.Ft.Util;

namespace MelleVan.Ft.Domain.Siebel
{
    using Object = System.Object;
    internal class CASSubmitRunnable : ChannelRunnable
    {
        static protected FtDebug debug = new FtDebug("SiebelDomain");
        public String m_ods;
        public String m_method;
        public Object[] m_args;
        public Object m_retVal;
        public String m_err;
        /// <summary>
        /// Status code from Submit; it stays 0 until a submit runs.
        /// </summary>
        public int m_ret = 0;
        /// <summary>
        /// Set by the code that waited on this object, never by Send.
        /// </summary>
        public bool m_timed_out = false;
        /// <summary>
        /// When true, Send skips the submit and leaves the result fields as they are.
        /// </summary>
        public bool returnCall = false;
        
        
        public CASSubmitRunnable(String ods, String method, Object[] subItems)
        {
            m_ods = ods;
            m_method = method;
            m_args = subItems;
        }

        public override Object Send()
        {
            if (!this.returnCall)
            {
                m_ret = SiebelInfoProviderHelper.GetSiebelCASInfoProvider().Submit(m_ods, m_method, m_args, out m_retVal, out m_err);
            }
            return null;
        }

        public String CASError
        {
            get
            {
                return m_err;
            }
        }

        public int ReturnValue
        {
            get
            {
                return m_ret;
            }
        }       
    }
}
