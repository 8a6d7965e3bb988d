/*
 * Exposes a DataWindow column with a code table as a ComboListBox. Its entries come from
 * describing "<column>.values": the string is split on '/' into entries, and each entry is split
 * on a tab into a display part and a data part. The alldata type yields a two-column table of
 * these parts. The selectedText type matches the parent's first-row value against each data part
 * and returns the display part.
 */
#region Using directives

using System;
using MelleVan.Ft;
using MelleVan.Ft.Sys;
using MelleVan.Ft.Util;
using MelleVan.Ft.Domain;
using MelleVan.Ft.Domain.Win;
using MelleVan.Ft.Vp;
using MelleVan.Ft.Vp.Impl;


using System.Collections;
using System.Diagnostics;
using System.Drawing;
#endregion

namespace MelleVan.Ft.Domain.PBWin32
{
	/// <summary>
	/// Proxy class for the Datawindow Child Object
	/// </summary>
	public class DataWindowObjectListBoxProxy : DataWindowObjectBaseProxy
	{
		static private FtDebug debug = new FtDebug("DWListBoxProxy");

		/// <summary>
		/// These keys are the names GetTestData switches on; the descriptions are localized texts.
		/// </summary>
		private const string TESTDATA_ALL_DATA = "alldata";
		protected const string TESTDATA_SELECTED = "selectedText";
		private readonly string TESTDATA_ALL_DATA_DESCRIPTION = Message.Fmt("pb.win32.datawindow.datavp_alldata");
		protected string TESTDATA_SELECTED_DESCRIPTION = Message.Fmt("wpf.textbox.datavp_selectedtext");

        public DataWindowObjectListBoxProxy(WinTestDomainImplementation theDomain, IChannel theChannel, IWinControl theTestObject, DataWindowObject dwo
            ) : base(theDomain, theChannel, theTestObject, dwo)
        {			
            dwo.Role = "ComboListBox";

            // The class index is set on dwo before being registered, weighted 50 against the class
            // name's 100.
            dwo.ClassIndex = PBUtils.GetIndexFortheCurrentObject(dwo.Handle, dwo.Name);
			AddRecognitionProperty(PropertyNames.PROPERTY_CLASS, "pbdwlistbox", 100);
			AddRecognitionProperty(PropertyNames.PROPERTY_CLASSINDEX, dwo.ClassIndex, 50);
        }

		public override string GetObjectClassName()
		{
			return "pbdwlistbox" ;
		}

		public override string GetRole()
		{
			return "ComboListBox";
		}

		public override object GetChildAtPoint(Point pt) 
		{
			return null;
		}


		public override Hashtable GetTestDataTypes() 
		{
			Hashtable testDataTypes = new HashtableEx();
			testDataTypes.Add(TESTDATA_ALL_DATA, TESTDATA_ALL_DATA_DESCRIPTION);
			testDataTypes.Add(TESTDATA_SELECTED, TESTDATA_SELECTED_DESCRIPTION);
			return testDataTypes;
		}


		/// <summary>
		/// The values string is read and split before the switch. Example: "Red\tR/Blue\tB" gives
		/// the entries "Red\tR" and "Blue\tB".
		/// </summary>
		public override ITestData GetTestData(string testDataType) 
		{
            int i=0;
			ITestData data = null;
			string gsTargetObjectName = GetTargetObjectName();
			// read the entire data
			string values = PBUtils.Describe(dwo.Handle, gsTargetObjectName+".values");		// this gives a string where each row entry is seperated by a /
			values = values.Trim();    
			if(FtDebug.DEBUG) 
				debug.Debug("Values = "+values);
			string [] lines = values.Split('/');
			TestDataTable testData = new TestDataTable("Table data", "Table data", "TESTDATA_TABLE");

			switch(testDataType)
			{
			
				case TESTDATA_ALL_DATA :
					object[] colname = {"DisplayValue", "DataValue"};
					testData.SetColumnHeader(0, colname[0]);
					testData.SetColumnHeader(1, colname[1]);

					// Fill the cells of interest with data.
					try
					{
						// Any exception ends filling; rows already added stay, and the error is
						// only logged in debug mode. For example, an entry without a tab stops the
						// loop at that entry.
						for( i=0; i<=lines.Length-1; i++)
						{
							testData.Add(getDataWindowRowAt(i,lines[i]));
						}
					}
					catch (Exception e)
					{
						if(FtDebug.DEBUG)
							debug.Debug("Exception "+e.Message);
					}

					// Add comparison regions for each column.
					testData.AddComparisonRegion(TestDataTableRegion.AllCells());
					testData.SetCompareBothByLeftRegions(true);

					data = testData; 
					break;
			    
				// get the display column value and row no.
				case TESTDATA_SELECTED:
			    // The selected value is matched against the data part of each entry, and the
			    // display part of the matching entry is returned.
			    DataWindowData mainWindowData = new DataWindowData(dwo.Handle);
					// The column's value is taken from the parent's first data row, matched by
					// column name.
					bool foundMatchingColumn = false;
					string value = null; 
					string[] colNames = mainWindowData.getDataWindowRow(0);
					string[] colValues = mainWindowData.getDataWindowRow(1);

					// The loop reuses the method-level counter i.
					for (i= 0 ; i <mainWindowData.ColumnCount; i++)
					{
						if ( colNames[i].Equals(gsTargetObjectName ))
						{
							value = colValues[i];
							foundMatchingColumn=true;
							break;
						}
					}
					string dispVal="";
					if(foundMatchingColumn)
					{
						foreach (string line in lines)
						{
							string [] temp = line.Split('\t');
							// Entries without a tab are skipped, and the first match wins: with
							// value "B", "Blue\tB" gives "Blue".
							if (temp.Length > 1 && temp[1].Equals(value))
							{
								dispVal= temp[0];
								break;
							}
						}
					}
					// When no match is found, the result is text holding an empty string.
					data = new TestDataText(dispVal);
					break;

				// Unknown types return null instead of going to the base proxy.
				default:
					break;

			}
					return data;
		}
		
		/// <summary>
		/// separates the display value from value 
		/// </summary>
		/// <param name="nIndex"></param>
		/// <param name="rowData"></param>
		/// <returns></returns>
		private object[] getDataWindowRowAt(int nIndex, string rowData)
		{
			// Only the first two tab-separated parts are kept; an entry with fewer than two parts
			// throws IndexOutOfRangeException.
			object[] objct = new object[2];
			string[] datawindowRow = rowData.Split('\t');
			objct[0]= datawindowRow[0];
			objct[1] = datawindowRow[1];

			return objct;
		}
	}
}
