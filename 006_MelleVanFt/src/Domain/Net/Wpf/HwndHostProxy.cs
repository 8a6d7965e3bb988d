using System;
using MelleVan.Ft.Domain;

namespace MelleVan.Ft.Domain.Net.Wpf
{
	/// <summary>
	/// Proxy of a WPF HwndHost, an element that hosts a native window. It is always mapped, so that
	/// a hit test stops at it and the hosted window's controls can be reached through it.
	/// </summary>
	[ThreadingModel(ThreadingModel.STA)]
	public class HwndHostProxy : FrameworkElementProxy
	{
		public HwndHostProxy(NetTestDomainImplementation domain, IChannel channel, object theTestObject)
			: base(domain, channel, theTestObject)
		{
		}

		public override bool ShouldBeMapped()
		{
			return true;
		}
	}
}
