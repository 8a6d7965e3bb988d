/*
 * Proxy for a DataWindow radio-button column, with the role RadioButton and the class
 * pbdwradiobuttons. Recognition weighs the class at 100 and the per-name class index at 50. It
 * offers no test data types, and all other behavior comes from the base DataWindow proxy.
 */
#region Using directives

using System;
using MelleVan.Ft;
using MelleVan.Ft.Vp;
using MelleVan.Ft.Util;
using MelleVan.Ft.Domain;
using MelleVan.Ft.Domain.Win;
using System.Collections;

#endregion

namespace MelleVan.Ft.Domain.PBWin32
{
	/// <summary>
	/// Proxy class for the Datawindow Child Object
	/// </summary>
	public class DataWindowObjectRadioButtonProxy : DataWindowObjectBaseProxy
	{
		static private FtDebug debug = new FtDebug("DWRadioButtonProxy");

        public DataWindowObjectRadioButtonProxy(WinTestDomainImplementation theDomain, IChannel theChannel, IWinControl theTestObject, DataWindowObject dwo
            ) : base(theDomain, theChannel, theTestObject, dwo)
        {
            dwo.Role = "RadioButton";
			
			// The index must be set on dwo before it is read for the recognition property.
			dwo.ClassIndex = PBUtils.GetIndexFortheCurrentObject(dwo.Handle, dwo.Name);
			AddRecognitionProperty(PropertyNames.PROPERTY_CLASS,"pbdwradiobuttons",100);
			AddRecognitionProperty(PropertyNames.PROPERTY_CLASSINDEX, dwo.ClassIndex, 50);
        }
		public override string GetObjectClassName()
		{
			return "pbdwradiobuttons" ;
		}
		
		public override string GetRole()
		{
			return "RadioButton" ;
		}

		///////////TestData/////////////////////
		public override Hashtable GetTestDataTypes() 
		{
			// Null means no data verification points are offered.
			return null;
		}

	}
}
