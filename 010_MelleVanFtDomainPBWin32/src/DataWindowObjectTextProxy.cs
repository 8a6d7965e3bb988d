/*
 * Proxy for a DataWindow edit column, with the role Text and the class pbdwedit. Its text property
 * is the column's cell in the parent DataWindow's first data row. The cell is looked up first by
 * the column's dbname, then by its own name if that fails. GetProperties and the text verification
 * point both reuse this lookup.
 */
#region Using directives

using System;
using System.Collections;
using MelleVan.Ft;
using MelleVan.Ft.Vp;
using MelleVan.Ft.Vp.Impl;
using MelleVan.Ft.Domain;
using MelleVan.Ft.Domain.Win;
using MelleVan.Ft.Util;
using System.Diagnostics;
using System.Windows.Forms;
using System.Drawing;

#endregion

namespace MelleVan.Ft.Domain.PBWin32
{
	/// <summary>
	/// Proxy class for the Datawindow Child Object
	/// </summary>
	public class DataWindowObjectTextProxy : DataWindowObjectBaseProxy
	{
		static private FtDebug debug = new FtDebug("DWTextProxy");

        public DataWindowObjectTextProxy(WinTestDomainImplementation theDomain, IChannel theChannel, IWinControl theTestObject, DataWindowObject dwo
            ) : base(theDomain, theChannel, theTestObject, dwo)
        {
			dwo.Role = "Text";
			
			dwo.ClassIndex = PBUtils.GetIndexFortheCurrentObject(dwo.Handle, dwo.Name);
			AddRecognitionProperty(PropertyNames.PROPERTY_CLASS,"pbdwedit",100);
			AddRecognitionProperty(PropertyNames.PROPERTY_CLASSINDEX, dwo.ClassIndex, 50);
        }
        public override string GetObjectClassName()
		{
			return "pbdwedit";
		}

		public override string GetRole()
		{
			return "Text" ;
		}

		public override object GetChildAtPoint(Point pt) 
		{
			return null;
		}

		public override object GetProperty(string propertyName)
		{		
			if (propertyName.Equals(PROPERTY_TEXT))
			{
				if(FtDebug.DEBUG) debug.debug("Fetch text property");
				DataWindowData data = new DataWindowData(dwo.Handle);
				// The dbname can differ from the control name, so the cell is first fetched by the
				// dbname from Describe.
				string targetName = PBUtils.Describe(dwo.Handle, dwo.Name+ ".dbname");
				string text = data.GetCellData(targetName, 1);
				// The retry by name happens only when the names differ, since the same name would
				// repeat the failed lookup.
				if(text == null && !targetName.Equals(dwo.Name))// this is atleast another level childview /dataview  => not a group box
				{
					if(FtDebug.DEBUG) debug.warning("Could not fetch data with dbName. Now try with name");
					text = data.GetCellData(dwo.Name , 1);
					if(FtDebug.DEBUG && text == null )
						debug.error("Failed to get the data again");
				}
				return text;
			}			
			else
				return base.GetProperty(propertyName);
		}
		public override Hashtable GetProperties() 
		{ 
			Hashtable h = base.GetProperties();
			// Text is added even when null; Hashtable.Add throws if the base table already has
			// this key.
			h.Add(PROPERTY_TEXT, GetProperty(PROPERTY_TEXT));
			return h;
		} 
		public override Hashtable GetTestDataTypes() 
		{
			if(FtDebug.DEBUG) debug.Debug("GetTestDataTypes");
			// No types are added here; the base list is returned unchanged.
			Hashtable testDataTypes = base.GetTestDataTypes();
			
			return testDataTypes;
		}
		public override ITestData GetTestData(string testDataType) 
		{
			ITestData data = null;
			switch(testDataType)
			{
		    
				case PROPERTY_TEXT :

					if(FtDebug.DEBUG) debug.Debug("Text DataVp");
					object text = GetProperty(PROPERTY_TEXT);
					// A null text leaves data null instead of wrapping an empty string.
					if (text != null)
						data = new TestDataText(text.ToString());
					break;

				default:
					// Any other type goes to the base proxy.
					data = base.GetTestData(testDataType);
					break;
			}
			return data;
		}

	}
}
