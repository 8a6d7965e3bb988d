/*
 * Wraps a WPF TextBox in a proxy that keeps the behaviour of ControlProxy and differs only in the
 * role it reports.
 */
using System;
using MelleVan.Ft.Domain;

namespace MelleVan.Ft.Domain.Net.Wpf
{
	/// <summary>Proxy of a WPF TextBox.</summary>
	[ThreadingModel(ThreadingModel.STA)]
	public class TextBoxProxy : ControlProxy
	{
		public TextBoxProxy(NetTestDomainImplementation domain, IChannel channel, object theTestObject)
			: base(domain, channel, theTestObject)
		{
		}

		public override string GetRole()
		{
			return "Text";
		}
	}
}
