using System;
using System.Collections;
using System.Collections.Generic;
using MelleVan.Ft;
using MelleVan.Ft.Domain;
using MelleVan.Ft.Domain.Net.Wpf;
using MelleVan.Ft.Sys;
using UITypes= System.Windows.Automation.ControlType;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Automation;
using System.Windows.Automation.Peers;
using System.Windows;
using System.Collections.ObjectModel;

namespace MelleVan.Ft.Domain.Net.Wpf
{
    /// -----------------------------------------------------------------------
    /// <summary>
    ///     This class is a proxy for the tool bar tray on the client side. 
    /// </summary>
    /// -----------------------------------------------------------------------
    public class ToolBarTrayProxy : FrameworkElementProxy
	{
        /// -------------------------------------------------------------------
        /// <summary>
        ///     Creates a ToolBarTray proxy taking the required parameters.
        /// </summary>
        /// <param name="domain">
        ///     The domain implementation providing driver infrastructure.
        /// </param>
        /// <param name="channel">
        ///     The channel through which the domain is communicating with the
        ///     InvisionGui in question.
        /// </param>
        /// <param name="theTestObject">
        ///     The test object that the adapter communicates with.
        /// </param>
        /// -------------------------------------------------------------------
        public ToolBarTrayProxy(NetTestDomainImplementation domain, IChannel channel, object theTestObject)
            : base(domain, channel, theTestObject) { }

        public override String GetRole()
        {
            return "ToolBar";
        }

        /// <summary>
        /// Only the toolbars in the tray's ToolBars collection become children; any other content
        /// the tray holds is not reported. The order of the collection is kept.
        /// </summary>
        public override ProxyTestObject[] GetChildren()
        {
            ToolBarTray tb = (ToolBarTray)theTestObject;
            Collection<ToolBar> children = tb.ToolBars;
            IEnumerator<ToolBar> enumerator = children.GetEnumerator();
            ProxyTestObject[] retList = new ProxyTestObject[children.Count];

            int count = 0;
            while (enumerator.MoveNext())
            {
                ToolBar child = (ToolBar)enumerator.Current;
                retList[count++] = domain.GetProxy(child, channel);
            }

            return retList;
        }
	}
}
