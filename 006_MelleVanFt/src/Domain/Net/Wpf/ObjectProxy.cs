using System;
using MelleVan.Ft.Domain;

namespace MelleVan.Ft.Domain.Net.Wpf
{
	/// <summary>
	/// The root of the WPF proxies: it holds the .NET domain that made the proxy and the channel of
	/// the thread that owns the WPF object. Both branches of the WPF proxies stand on it: the visual
	/// one (VisualProxy, UIElementProxy, FrameworkElementProxy ...) and the content-element one
	/// (FrameworkContentElementProxy, SpanProxy, ParagraphProxy ...).
	/// </summary>
	[ThreadingModel(ThreadingModel.FTNET)]
	public class ObjectProxy : MelleVan.Ft.Domain.ObjectProxy
	{
		protected NetTestDomainImplementation domain;
		protected IChannel channel;

		public ObjectProxy(NetTestDomainImplementation domain, IChannel channel, object theTestObject)
			: base(theTestObject)
		{
			this.domain = domain;
			this.channel = channel;
		}

		public override IChannel GetChannel()
		{
			return channel;
		}

		public override TestDomainImplementation GetTestDomain()
		{
			return domain;
		}

		/// <summary>
		/// WPF elements that the object map leaves out are many (borders, panels, presenters ...);
		/// the proxies of the elements a user acts on say true.
		/// </summary>
		public override bool ShouldBeMapped()
		{
			return false;
		}
	}
}
