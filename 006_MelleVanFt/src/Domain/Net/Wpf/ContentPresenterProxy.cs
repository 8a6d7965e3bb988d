/*
 * Finds the test-hierarchy parent of a WPF content presenter. If the install option
 * "rational.test.ft.Wpf.visual.enabled" is exactly "false", the element's templated parent becomes
 * the candidate. When that candidate is an ItemsControl that is not grouping, the item container
 * generated for this element's DataContext replaces it. A non-null candidate is wrapped through
 * domain.GetProxy; otherwise the lookup falls back to the base class's GetParent.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using MelleVan.Ft.Domain;
using MelleVan.Ft.Services;
using MelleVan.Ft.Util;

namespace MelleVan.Ft.Domain.Net.Wpf
{
    using Object = System.Object;
    [ThreadingModelAttribute(ThreadingModel.Any)]
	public class ContentPresenterProxy : FrameworkElementProxy
	{
        public ContentPresenterProxy(NetTestDomainImplementation domain, IChannel channel, Object theTestObject)
            : base(domain, channel, theTestObject)
		{ }

        public override MelleVan.Ft.Domain.ProxyTestObject GetParent()
        {
            MelleVan.Ft.Domain.ProxyTestObject par = null;
            DependencyObject testobj = null;

            FrameworkElement fe = (FrameworkElement)theTestObject;
            String templatedParentAsParent = FtInstallOptions.GetOption("rational.test.ft.Wpf.visual.enabled");
            bool treatTemplatedParentAsParent = false;
            // The test is inverted on purpose: only the value "false" turns templated-parent
            // handling on. A missing option or any other value leaves it off, so testobj stays
            // null and the base lookup runs.
            if (templatedParentAsParent != null && templatedParentAsParent.Equals("false"))
                 treatTemplatedParentAsParent = true;
            if (treatTemplatedParentAsParent && fe.TemplatedParent != null)
            {
                testobj = fe.TemplatedParent;
            }
            if (testobj is ItemsControl)
            {
                bool grouping = false;
                ItemsControl parentListbox = (ItemsControl)testobj;
                try
                {
                    // If reading the grouping state throws, the exception is logged and grouping
                    // stays false, so the container lookup below is still tried.
                    grouping = parentListbox.IsGrouping && parentListbox.GroupStyle != null;
                }
                catch (Exception exc)
                {
                    debug.Debug("Exception Handled :" + exc.Message);
                }
                try
                {
                    if (!grouping)
                    {
                        DependencyObject obj = null; 
                        // ContainerFromItem returns null when no container exists for the item.
                        // testobj then becomes null, and the base GetParent is used.
                        obj = parentListbox.ItemContainerGenerator.ContainerFromItem(fe.DataContext);
                        testobj = obj;
                    }
                }
                catch (Exception exc)
                {
                    debug.Debug("Exception Handled :" + exc.Message);
                }
            }
            if (testobj != null)
            {
                par = domain.GetProxy(testobj, channel);
            }
            else
            {
                par = base.GetParent();
            }

            return par;
        }
	}
}
