using MelleVan.Ft.Domain;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.Integration;

namespace MelleVan.Ft.Domain.Net.Wpf {
	[ThreadingModel(ThreadingModel.Privaro)]
	public class ElementHostProxy : MelleVan.Ft.Domain.Net.ControlProxy {

		public ElementHostProxy(NetTestDomainImplementation domain, IChannel channel, object theTestObject)
			: base(domain, channel, theTestObject) {
		}


		/// <summary>
		/// This will return the child object at the specified location or null if no child is
		/// at the location.
		/// </summary>
		/// <param name="pt">Relative screen coordinates.</param>
		/// <returns>The found child element proxy test object or null.</returns>
		public override object GetChildAtPoint(Point pt) {
			ProxyTestObject child = null;
			ElementHost tb = (ElementHost) this.theTestObject;
			if (tb.Child != null) {
				child = domain.GetProxy(tb.Child, channel);
			}
			return child;
		}

		/// <summary>
		/// Returns null rather than an empty array when nothing is hosted, and otherwise exactly
		/// one element for the hosted WPF child.
		/// </summary>
		public override ProxyTestObject[] GetChildren() {
			ProxyTestObject[] po = null;
			ElementHost tb = (ElementHost) this.theTestObject;
			if (tb.Child != null) {
				po = new ProxyTestObject[1];
				po[0] = domain.GetProxy(tb.Child, channel);
			}
			return po;
		}
	}
}
