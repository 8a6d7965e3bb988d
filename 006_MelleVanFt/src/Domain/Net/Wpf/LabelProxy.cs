/*
 * Represents a WPF Label to the test domain with the role "Label" and no point-derived action
 * arguments.
 */
using System;
using System.Collections;
using System.Drawing;

using System.Windows;
using System.Windows.Controls;

using MelleVan.Ft.Domain;
using MelleVan.Ft.Domain.Net;
using MelleVan.Ft.Util;

using ACCESS=System.Windows.Automation;

namespace MelleVan.Ft.Domain.Net.Wpf
{
    using Object = System.Object;
    [ThreadingModelAttribute(ThreadingModel.SingleThreaded)]
    public class LabelProxy : ContentControlProxy
    {
        public LabelProxy(NetTestDomainImplementation domain, IChannel channel, Object theTestObject)
                            : base(domain, channel, theTestObject)
        {
        }

        public override string GetRole()
        {
            return "Label";
        }

        /// <summary>
        /// Returns a new empty list on every call, so a label contributes no arguments describing
        /// where it was clicked.
        /// </summary>
        protected override ArrayList GetActionArgs(System.Drawing.Point point)
        {
            ArrayList args = new ArrayList();
            return args;
        }
    }
}
