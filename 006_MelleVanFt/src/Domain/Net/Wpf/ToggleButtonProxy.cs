using System;
using System.Windows.Controls.Primitives;
using MelleVan.Ft.Domain;
using MelleVan.Ft.Script;

namespace MelleVan.Ft.Domain.Net.Wpf
{
	/// <summary>Proxy of a WPF ToggleButton (and of the check boxes and radio buttons built on it): its state.</summary>
	[ThreadingModel(ThreadingModel.STA)]
	public class ToggleButtonProxy : ButtonBaseProxy
	{
		public ToggleButtonProxy(NetTestDomainImplementation domain, IChannel channel, object theTestObject)
			: base(domain, channel, theTestObject)
		{
		}

		public override string GetRole()
		{
			return "ToggleButton";
		}

		/// <summary>Selected when checked, not selected when unchecked, indeterminate when neither.</summary>
		public virtual State GetState()
		{
			bool? isChecked = ((ToggleButton)theTestObject).IsChecked;
			if (!isChecked.HasValue)
			{
				return State.Indeterminate();
			}
			return isChecked.Value ? State.Selected() : State.NotSelected();
		}
	}
}
