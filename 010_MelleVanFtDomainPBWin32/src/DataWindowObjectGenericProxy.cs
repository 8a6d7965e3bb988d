/*
 * Fallback proxy for DataWindow columns without a dedicated type. Its role is dwo.ControlTypeName
 * and its class name is "pbdw" plus that name, used for both recognition and GetObjectClassName.
 * It offers no test data types.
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
	/// Proxy class for the Datawindow Child Object
	/// </summary>
	public class DataWindowObjectGenericProxy : DataWindowObjectBaseProxy
	{
		static private FtDebug debug = new FtDebug("DWGenericProxy");

        public DataWindowObjectGenericProxy(WinTestDomainImplementation theDomain, IChannel theChannel, IWinControl theTestObject, DataWindowObject dwo
            ) : base(theDomain, theChannel, theTestObject, dwo)
        {
			   	
            // The role and class follow the control type: a type "checkbox" gives the class
            // "pbdwcheckbox".
            dwo.Role = dwo.ControlTypeName;
            
			dwo.ClassIndex = PBUtils.GetIndexFortheCurrentObject(dwo.Handle, dwo.Name);
			AddRecognitionProperty(PropertyNames.PROPERTY_CLASS, "pbdw"+dwo.ControlTypeName, 100);
			AddRecognitionProperty(PropertyNames.PROPERTY_CLASSINDEX, dwo.ClassIndex, 50);
        }
		public override string GetObjectClassName()
		{
			return "pbdw" + dwo.ControlTypeName ;
		}


		public override string GetRole()
		{
			return dwo.ControlTypeName  ;
		}

		/// <summary>
		/// Null here means no data verification points are offered for this column.
		/// </summary>
		public override Hashtable GetTestDataTypes() 
		{
			return null;
		}


	}
}
