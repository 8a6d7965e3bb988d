/*
 * Proxy for hyperlink buttons that only adds a debug log of the wrapped object on construction and
 * leaves all behaviour to ButtonBaseProxy.
 */
using System;
using System.Windows.Automation;
using MelleVan.Ft.Script;
using MelleVan.Ft.Domain;
using MelleVan.Ft.Object.Interfaces;
using MelleVan.Ft.Vp;

namespace MelleVan.Ft.Domain.UIA
{
    using Object = System.Object;
    public class HyperlinkButtonProxy : ButtonBaseProxy
    {
        public HyperlinkButtonProxy(UIATestDomainImplementation domain, Object theTestObject)
            : base(domain, theTestObject)
        {
            debug.debug("HyperlinkButton proxy:" + theTestObject);
        }
    }
}
