/*
 * Runs a CAS submit on a named background thread by handing a CASSubmitRunnable to the given
 * channel, then blocks the calling thread until the worker ends or the configured timeout passes.
 * On timeout it marks the runnable and throws; otherwise it passes the collected results to
 * SiebelObjectProxy.HandleError. Send returns null when it does not throw.
 */
using System;
using MelleVan.Ft.Passport;
using System.Threading;
using MelleVan.Ft.Services;
using MelleVan.Ft.Config;
using MelleVan.Ft.Vista;
using MelleVan.Ft.Vp;
using MelleVan.Ft.Script;
using MelleVan.Ft.Util;

namespace MelleVan.Ft.Domain.Siebel
{
    using Object = System.Object;
    internal class CreateNewThread : ChannelRunnable
    {
        public String m_ods;
        public String m_method;
        public Object[] m_args;
        IChannel m_channel;
        public CASSubmitRunnable submitObj = null;
        /// <summary>
        /// Submit timeout in seconds, shared by all instances; -1 means it has not yet been read
        /// from the install options.
        /// </summary>
        public static int m_casTimeOut = -1;

        public CreateNewThread(String ods, String method, Object[] subItems, IChannel channel)
        {
            m_ods = ods;
            m_method = method;
            m_args = subItems;
            m_channel = channel;
        }

        public override Object Send()
        {
            submitObj = new CASSubmitRunnable(m_ods, m_method, m_args);
            Thread t = new Thread(new ThreadStart(NewThreadExecution));
            t.Name = "SiebelCASSubmitThread";            
            // A background thread does not keep the process alive if it is still stuck in the
            // submit.
            t.IsBackground = true;
            t.Start();
            // A thread still running after the timeout is left to finish on its own; the flag
            // records that it overran and the submit is reported as failed.
            if (!t.Join(TimeSpan.FromSeconds(GetCASSubmitTimeOutValue())))
            {
                submitObj.m_timed_out = true;
                throw new TimeoutException("CAS submit did not complete within " + GetCASSubmitTimeOutValue() + " seconds.");
            }
            // The worker has finished, so its results are complete here.
            SiebelObjectProxy.HandleError(submitObj.m_ods, submitObj.m_method, submitObj.m_args, submitObj.m_ret, submitObj.m_retVal, submitObj.m_err, true);
            return null;
        }

        public void NewThreadExecution()
        {
            m_channel.Send(submitObj);
        }

        public static int GetCASSubmitTimeOutValue()
        {
            // The option is read on the first call only; later calls reuse the cached value.
            if (m_casTimeOut == -1)
            {
                m_casTimeOut = FtInstallOptions.GetIntOption("rational.test.ft.siebel.cas_submit_timeout", 1);
            }
            return m_casTimeOut;
        }


    }

}
