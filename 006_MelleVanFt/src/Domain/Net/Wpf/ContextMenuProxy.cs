/*
 * Proxy for a WPF ContextMenu that overrides parent resolution. The option
 * "rational.test.ft.Wpf.parent.beforetemplatedparent" (default false) decides whether the logical
 * Parent or the TemplatedParent is preferred. When neither is set, GetParentControl supplies the
 * candidate. Unlike the content presenter, there is no base fallback, so null is returned when
 * nothing is found.
 */
using System;

using MelleVan.Ft.Domain;
using MelleVan.Ft.Script;
using System.Windows.Controls;
using System.Windows;

namespace MelleVan.Ft.Domain.Net.Wpf
{
    using Object = System.Object;
    [ThreadingModelAttribute(ThreadingModel.Any)]
    public class ContextMenuProxy : MenuBaseProxy
    {
        private ContextMenu myMenuObject;

       
        public ContextMenuProxy(NetTestDomainImplementation domain, IChannel channel,
            Object theTestObject) :
            base(domain, channel, theTestObject)
        {            
            // The cast throws if the wrapped object is not a ContextMenu, so this proxy must only
            // be built for context menus.
            myMenuObject = (ContextMenu)theTestObject;
            
        }
        
        public override MelleVan.Ft.Domain.ProxyTestObject GetParent()
        {
            MelleVan.Ft.Domain.ProxyTestObject par = null;
            DependencyObject testobj = null;

            FrameworkElement fe = (FrameworkElement)theTestObject;
            bool gettemplatedParent = false;
            gettemplatedParent = Services.FtInstallOptions.GetBooleanOption("rational.test.ft.Wpf.parent.beforetemplatedparent", false);
            if (gettemplatedParent)
            {
                if (fe.Parent != null)
                {
                        testobj = fe.Parent;
                }
                else if (fe.TemplatedParent != null)
                {
                        testobj = fe.TemplatedParent;
                }
                
            }
            else
            {
                if (fe.TemplatedParent != null)
                {
                    testobj = fe.TemplatedParent;
                }
                else if (fe.Parent != null)
                {
                    testobj = fe.Parent;
                }
            }
            // Both links are null here, so neither branch above set testobj, and GetParentControl
            // is the only remaining source.
            if (fe.TemplatedParent == null && fe.Parent == null)
            {
                testobj = GetParentControl(fe);
            }
            if (testobj != null)
            {
                par = domain.GetProxy(testobj, channel);
            }

            // Null when GetParentControl also found nothing.
            return par;
        }
    }
}
