using System.Windows.Forms;

using MelleVan.Ft.Util;
using MelleVan.Ft.Repository;
using MelleVan.Ft.Object.Interfaces;
using MelleVan.Ft.Script;
using MelleVan.Ft.Sys;
using MelleVan.Ft.Vp;
using MelleVan.Ft.Vp.Impl;
using MelleVan.Ft.Domain;
using MelleVan.Ft.Domain.Net;


namespace MelleVan.Ft.Domain.Net.PB
{
	/// <summary>
	/// CheckBox Wrapper class for PowerBuilder
	/// </summary>
	public class CheckBoxPBWrapper
	{
		private object theTestObject;
		
		public CheckBoxPBWrapper(object testObject)
		{
			theTestObject = testObject;
		}


		/// <summary>
		/// ThreeState property of the checkbox
		/// </summary>
		public bool ThreeState
		{
			get
			{
				object val = PBUtil.GetPowerBuilderPropertyValue(theTestObject, "ThreeState");
				if (val != null)
					return (bool)val;
				else
					return false;
			}
			set
			{	
				theTestObject.GetType().GetProperty("ThreeState").SetValue(theTestObject, value, null);
			}
		}

		/// <summary>
		/// Checked property of the checkbox or radiobutton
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

		/// <summary>
		/// CheckState property of the checkbox or radiobutton
		/// </summary>
		public CheckState CheckState
		{
			get
			{
				object val = PBUtil.GetPowerBuilderPropertyValue(theTestObject, "CheckState");
				// The raw value is cast directly to the Windows Forms CheckState enum.
				if (val != null)
					return (CheckState)val;
				else
					return CheckState.Unchecked;
			}
			set
			{
				theTestObject.GetType().GetProperty("CheckState").SetValue(theTestObject, value, null);
			}
		}
	}
}
