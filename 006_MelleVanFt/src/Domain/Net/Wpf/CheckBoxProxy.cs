/*
 * Inherits the checked, unchecked or indeterminate state reading from ToggleButtonProxy; only the
 * reported role differs.
 */
using System;
using MelleVan.Ft.Domain;

namespace MelleVan.Ft.Domain.Net.Wpf
{
	/// <summary>Proxy of a WPF CheckBox.</summary>
	[ThreadingModel(ThreadingModel.STA)]
	public class CheckBoxProxy : ToggleButtonProxy
	{
		public CheckBoxProxy(NetTestDomainImplementation domain, IChannel channel, object theTestObject)
			: base(domain, channel, theTestObject)
		{
		}

		public override string GetRole()
		{
			// Overrides the "ToggleButton" role of the base.
			return "CheckBox";
		}
	}
}
