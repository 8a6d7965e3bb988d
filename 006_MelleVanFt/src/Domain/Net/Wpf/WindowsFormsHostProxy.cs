/*
 * Represents a WPF WindowsFormsHost as a "Panel" and bridges into the Windows Forms control it
 * hosts. Child listing and hit testing first use the WPF side from the base class. When that finds
 * nothing, GetChildProxy supplies the proxy of the hosted control, climbing to a mappable parent
 * when needed.
 */
using System;

using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms.Integration;

using MelleVan.Ft.Domain;
using MelleVan.Ft.Domain.Net;
using MelleVan.Ft.Script;
using MelleVan.Ft.Util;
using MelleVan.Ft.Value;

using ACCESS=System.Windows.Automation;

namespace MelleVan.Ft.Domain.Net.Wpf
{
    using Object = System.Object;
    [ThreadingModelAttribute(ThreadingModel.SingleThreaded)]
    public class WindowsFormsHostProxy : HwndHostProxy
    {
        public WindowsFormsHostProxy(NetTestDomainImplementation domain, IChannel channel, Object theTestObject)
                            : base(domain, channel, theTestObject)
        {
        }

        public override string GetRole()
        {
            return "Panel";
        }

        public override ProxyTestObject GetParent()
        {
            return base.GetParent();
        }

        /// <summary>
        /// Falls back to the hosted control only when the base returns null or an empty array,
        /// giving a one-element array.
        /// </summary>
        public override ProxyTestObject[] GetChildren()
        {
            // returns the native children or the child derived from the Hwnd, either one counts
            // as children
            ProxyTestObject[] objects = base.GetChildren();
            if ((objects == null) || (objects.Length == 0)) {
                ProxyTestObject child = GetChildProxy();
                if (child != null) {
                    ProxyTestObject[] obj = { child };
                    objects = obj;
                }
            }
            return objects;
        }

        public override Object GetChildAtPoint(DPoint pt)
        {
            // First look for children that are native to WPF (in other words not hosted Win32 items)
            Object obj = base.GetChildAtPoint(pt);
            // The hosted control is returned whatever the point, as the host has a single Child.
            if (obj == null) {
                // Look for child that is HWND based
                obj = GetChildProxy();
            }

            return obj;
        }

        private ProxyTestObject GetChildProxy()
        {
            System.Windows.Forms.Integration.WindowsFormsHost wfh =
                (System.Windows.Forms.Integration.WindowsFormsHost)theTestObject;

            System.Windows.Forms.Control child = wfh.Child;
            if (child != null) {
                ProxyTestObject tempProxy = domain.GetProxy(child, channel);
                // A hosted control that should not be mapped is replaced by its mappable parent.
                if (!tempProxy.ShouldBeMapped()) {
                    tempProxy = tempProxy.GetMappableParent();
                }
                // If that parent is this host itself, null is returned so the host never lists
                // itself as its own child.
                if (this.Equals(tempProxy)) {
                    return null;
                }
                return tempProxy;
            }
            return null;
        }

    }
}
