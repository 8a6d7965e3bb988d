using System;
using System.Collections;
using System.Windows.Documents;
using MelleVan.Ft.Domain;

namespace MelleVan.Ft.Domain.Net.Wpf
{
	/// <summary>Proxy of a WPF Span (an inline that holds inlines, such as a Hyperlink): its children are its inlines.</summary>
	[ThreadingModel(ThreadingModel.Privaro)]
	public class SpanProxy : FrameworkContentElementProxy
	{
		public SpanProxy(NetTestDomainImplementation domain, IChannel channel, object theTestObject)
			: base(domain, channel, theTestObject)
		{
		}

		public override ProxyTestObject[] GetChildren()
		{
			ArrayList proxies = new ArrayList();
			foreach (Inline inline in ((Span)theTestObject).Inlines)
			{
				proxies.Add(domain.GetProxy(inline, channel));
			}
			return (ProxyTestObject[])proxies.ToArray(typeof(ProxyTestObject));
		}
	}
}
