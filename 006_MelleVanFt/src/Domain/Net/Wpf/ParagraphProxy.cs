/*
 * Gives a flow-document block's children: for a Paragraph, a proxy for each of its inlines, in
 * order, made by the .NET domain on this proxy's channel; any other block keeps the children its
 * base gives.
 */
using System;
using System.Collections;
using System.Windows.Documents;
using MelleVan.Ft.Domain;

namespace MelleVan.Ft.Domain.Net.Wpf
{
	/// <summary>Proxy of a block of a flow document; the children of a Paragraph are its inlines.</summary>
	[ThreadingModel(ThreadingModel.Privaro)]
	public class ParagraphProxy : FrameworkContentElementProxy
	{
		public ParagraphProxy(NetTestDomainImplementation domain, IChannel channel, object theTestObject)
			: base(domain, channel, theTestObject)
		{
		}

		public override ProxyTestObject[] GetChildren()
		{
			Paragraph paragraph = theTestObject as Paragraph;
			// The proxy also stands for blocks that are not a Paragraph, so a failed cast falls
			// back instead of throwing.
			if (paragraph == null)
			{
				return base.GetChildren();
			}
			ArrayList proxies = new ArrayList();
			foreach (Inline inline in paragraph.Inlines)
			{
				proxies.Add(domain.GetProxy(inline, channel));
			}
			return (ProxyTestObject[])proxies.ToArray(typeof(ProxyTestObject));
		}
	}
}
