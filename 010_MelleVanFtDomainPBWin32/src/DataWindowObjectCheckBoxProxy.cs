/*
 * Proxy for a check-box column inside a DataWindow: the constructor sets the object's role and
 * class index, then registers the class name and that index as recognition properties, the class
 * weighted 100 and the index 50.
 */
#region Using directives

using System;
using MelleVan.Ft;
using MelleVan.Ft.Util;
using MelleVan.Ft.Domain;
using MelleVan.Ft.Domain.Win;
using System.Collections;

#endregion

namespace MelleVan.Ft.Domain.PBWin32
{
	/// <summary>
	/// Proxy for a check-box column of a data window; it uses the class "pbdwcheckbox" and the role
	/// CheckBox.
	/// </summary>
	public class DataWindowObjectCheckBoxProxy : DataWindowObjectBaseProxy
	{
		static private FtDebug debug = new FtDebug("DWCheckBoxProxy");

		public DataWindowObjectCheckBoxProxy(WinTestDomainImplementation theDomain, IChannel theChannel, IWinControl theTestObject, DataWindowObject dwo
			) : base(theDomain, theChannel, theTestObject, dwo)
		{
			// Set on the shared DataWindowObject, so DataWindowItem's AccessibleRole reports it
			// too.
			dwo.Role = "CheckBox";

			dwo.ClassIndex = PBUtils.GetIndexFortheCurrentObject(dwo.Handle, dwo.Name);
			AddRecognitionProperty(PropertyNames.PROPERTY_CLASS,"pbdwcheckbox",100);
			AddRecognitionProperty(PropertyNames.PROPERTY_CLASSINDEX, dwo.ClassIndex, 50);
		}
		public override string GetObjectClassName()
		{
			return "pbdwcheckbox" ;
		}

		public override string GetRole()
		{
			return "CheckBox" ;
		}

		/// <summary>
		/// No test data types: returns null, not an empty table.
		/// </summary>
		public override Hashtable GetTestDataTypes()
		{
			return null;
		}
	}
}
