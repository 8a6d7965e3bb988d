using MelleVan.Ft.Vp;
using MelleVan.Ft.Vp.Impl;

namespace MelleVan.Ft.Domain.Net.PB
{
	class RadioButtonPBWrapper
	{
		private object theTestObject;

		public RadioButtonPBWrapper(object testObject)
		{
			theTestObject = testObject;
		}

		/// <summary>
		/// Reads the value through PBUtil and treats a missing value as unchecked. The setter
		/// sets the property the same way.
		/// </summary>
		public bool Checked
		{
			get
			{
				object val = PBUtil.GetPowerBuilderPropertyValue(theTestObject, "Checked");
				if (val != null)
					return (bool)val;
				else
					return false;
			}
			set
			{
				theTestObject.GetType().GetProperty("Checked").SetValue(theTestObject, value, null);
			}
		}
	}
}
