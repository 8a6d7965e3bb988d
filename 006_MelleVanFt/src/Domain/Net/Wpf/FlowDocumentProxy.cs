/*
 * Builds child proxies for a FlowDocument from its top-level blocks. It asks the domain for one
 * proxy per block on this proxy's channel and keeps the blocks' order.
 */
using System.Windows.Controls;
using System.Windows.Documents;
using System.Collections;
using MelleVan.Ft.Domain;
using MelleVan.Ft.Domain.Net;

namespace MelleVan.Ft.Domain.Net.Wpf {

	[ThreadingModel(ThreadingModel.Privaro)]
	public class FlowDocumentProxy : FrameworkContentElementProxy {

		public FlowDocumentProxy(NetTestDomainImplementation domain, IChannel channel, object theTestObject)
			: base(domain, channel, theTestObject) {
		}

		public override ProxyTestObject[] GetChildren() {
			ProxyTestObject[] proxies = null;
			BlockCollection children = ((FlowDocument) theTestObject).Blocks;
			// An empty or missing block collection yields null rather than an empty array.
			if (children != null && children.Count > 0) {
				System.Collections.Generic.IEnumerator<Block> enums = children.GetEnumerator();			
				proxies = new ProxyTestObject[children.Count];
				int i = 0;
				while (enums.MoveNext()) {
					proxies[i++] = domain.GetProxy(enums.Current, channel);
				}
			}
			return proxies;
		}
	}
}
