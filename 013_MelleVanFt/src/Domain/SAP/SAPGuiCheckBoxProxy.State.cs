using System;
using Interop.SAPScripting;

using MelleVan.Ft.Script;

namespace MelleVan.Ft.Domain.SAP
{
	using Object = System.Object;
	/// <summary>
	/// The check box's state: read from and written to the SAP check box's Selected.
	/// </summary>
	public partial class SAPGuiCheckBoxProxy
	{
		/// <summary>
		/// Selected or not selected; an SAP check box has no indeterminate state.
		/// </summary>
		public State GetState()
		{
			return ((GuiCheckBox)theTestObject).Selected ? State.Selected() : State.NotSelected();
		}

		public virtual void SetSelected(bool selected)
		{
			((GuiCheckBox)theTestObject).Selected = selected;
		}

		/// <summary>
		/// A check box is set, not pressed (the toggle test object offers Press for buttons).
		/// </summary>
		public virtual void Press()
		{
			throw new MelleVan.Ft.UnsupportedMethodException(GetObjectClassName(), "Press");
		}

		public override Object GetProperty(string propertyName)
		{
			if (propertyName == PROPERTY_SELECTED)
			{
				return ConvertProperty(((GuiCheckBox)theTestObject).Selected);
			}
			return base.GetProperty(propertyName);
		}
	}
}
