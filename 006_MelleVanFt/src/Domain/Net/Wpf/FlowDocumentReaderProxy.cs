using System.Windows.Controls;

using MelleVan.Ft.Sys;
using MelleVan.Ft.Domain;

namespace MelleVan.Ft.Domain.Net.Wpf
{
    /// <summary>
    /// Provides proxy support of System.Windows.Controls.FlowDocumentReader
    /// </summary>
    /// <date>12/21/2006</date>
    /// <category>VP</category>
    /// <category>Verification Points</category>
    /// <category>Associator</category>
    /// <category>Recognition</category>
    [ThreadingModel(ThreadingModel.MAIN_THREAD)]
    public class FlowDocumentReaderProxy : ControlProxy
    {
        /// <summary>
        /// Adds no behaviour of its own; everything comes from ControlProxy.
        /// </summary>
        public FlowDocumentReaderProxy(NetTestDomainImplementation domain, IChannel channel, object theTestObject) : base(domain, channel, theTestObject) {
        }
    }
}
