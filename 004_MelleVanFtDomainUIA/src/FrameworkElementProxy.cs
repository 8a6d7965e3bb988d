/*
 * Proxy for a UI Automation framework element that requires the STA threading model, logs the
 * control type it wraps when created, and always asks to be mapped.
 */
using System;
using System.Windows;
using MelleVan.Ft.Script;
using MelleVan.Ft.Domain;

namespace MelleVan.Ft.Domain.UIA
{
    using Object = System.Object;
    [ThreadingModel(ThreadingModel.STA)]
    public class FrameworkElementProxy : AutomationElementProxy
    {
        public FrameworkElementProxy(UIATestDomainImplementation domain, Object theTestObject) : base(domain, theTestObject)
        {
            debug.debug("Frameworkelement proxy:" + myTestObject.Current.ControlType.ProgrammaticName);
        }

        public override bool ShouldBeMapped()
        {
            return true;
        }
    }
}
