/*
 * Wraps a WPF document viewer as a test proxy tagged to run on the render thread, with all
 * behavior inherited from ControlWithSubobjectsProxy.
 */
using System.Windows.Controls;

using MelleVan.Ft;
using MelleVan.Ft.Domain;
using MelleVan.Ft.Domain.Net;
using MelleVan.Ft.Util;

namespace MelleVan.Ft.Domain.Net.Wpf
{
    /// <summary>
    /// Summary description for DocumentViewerBaseProxy.
    /// </summary>
    /// 

    [ThreadingModel(ThreadingModel.RenderThread)]
    public class DocumentViewerBaseProxy : ControlWithSubobjectsProxy
    {
        /// <summary>
        /// Hands all three arguments straight to the base constructor and adds no state of its own.
        /// </summary>
        public DocumentViewerBaseProxy(NetTestDomainImplementation domain, IChannel channel, object theTestObject)
            : base(domain, channel, theTestObject)
        {
        }
    }
}
