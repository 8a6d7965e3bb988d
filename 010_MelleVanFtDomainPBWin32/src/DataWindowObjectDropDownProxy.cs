/*
 * Exposes a PowerBuilder DataWindow drop-down column as a ComboBox test object. The selected text
 * comes from a two-step lookup. First, the column's stored value is read from the parent
 * DataWindow's first data row. Then that value is found in the child drop-down DataWindow's data
 * column, and the entry at the same index in its display column is returned. The value and
 * selectedtext properties reach that lookup through GetSelectedText, and the text property reaches
 * getAllItems. GetTestData repeats the lookup inline for selectedText and builds a table of the
 * child's rows for alldata. In every DataWindowData read here, row 0 holds column names and data
 * starts at row 1.
 */
using System;
using System.Collections;
using System.Drawing;
using MelleVan.Ft;
using MelleVan.Ft.Util;
using MelleVan.Ft.Vp;
using MelleVan.Ft.Sys;
using MelleVan.Ft.Vp.Impl;
using MelleVan.Ft.Domain;
using MelleVan.Ft.Domain.Win;
using System.Diagnostics;

namespace MelleVan.Ft.Domain.PBWin32
{
	
    public class DataWindowObjectDropDownProxy:DataWindowObjectBaseProxy
    {
        /// <summary>
        /// These keys are both the test data types advertised by GetTestDataTypes and the labels
        /// GetTestData switches on; the descriptions are localized message texts.
        /// </summary>
        private const string TESTDATA_ALL_DATA = "alldata";
        protected const string TESTDATA_SELECTED = "selectedText";
        private readonly string TESTDATA_ALL_DATA_DESCRIPTION = Message.Fmt("pb.win32.datawindow.datavp_alldata");
        protected string TESTDATA_SELECTED_DESCRIPTION = Message.Fmt("wpf.textbox.datavp_selectedtext");

        static private FtDebug debug = new FtDebug("DWDropDownProxy");
        protected const string PROPERTY_SELECTED_TEXT	= "selectedtext";
		
        public DataWindowObjectDropDownProxy(WinTestDomainImplementation theDomain, IChannel theChannel, IWinControl theTestObject, DataWindowObject dwo
            ) : base(theDomain, theChannel, theTestObject, dwo)
        {
            // The class index is computed before it is registered as a recognition property, so
            // this order must hold; the class name is weighted 100 and the index 50.
            dwo.Role = "ComboBox";

            dwo.ClassIndex = PBUtils.GetIndexFortheCurrentObject(dwo.Handle, dwo.Name);		
			AddRecognitionProperty(PropertyNames.PROPERTY_CLASS, "pbdwdropdown", 100);
			AddRecognitionProperty(PropertyNames.PROPERTY_CLASSINDEX, dwo.ClassIndex, 50);
        }

        /// <summary>
        /// A drop-down column reports no child at any point.
        /// </summary>
        public override object GetChildAtPoint(Point pt) 
        {
            return null;
        }

        public override string GetObjectClassName()
        {
            return "pbdwdropdown";
        }

        public override string GetRole()
        {
            return "ComboBox" ;
        }

        /// <summary>
        /// Collects only the last column of each data row of the child drop-down DataWindow. Row 0
        /// is the header, so the array holds RowCount - 1 entries; with RowCount 4, rows 1 to 3
        /// fill indexes 0 to 2.
        /// </summary>
        private string[] getAllItems()
        {
            //this must return the data from the child datawindow. of the dropdown datawindow...
            IntPtr hWnd;
            DataWindowData childData;
            string[] allDetailData;
            //get the target object name
            string targetObjectName = GetTargetObjectName();
            //get the child datawindow handle from the target object name
            hWnd = (IntPtr)PBUtils.PBNDataWindowGetChild(dwo.Handle, targetObjectName);
            //create a datawindow data object from the handle
            childData = new DataWindowData(hWnd);
            allDetailData = new string[childData.RowCount - 1];
            for (int r = 1; r < childData.RowCount; ++r)
                allDetailData[r-1] = (childData.getDataWindowRow(r))[childData.ColumnCount - 1];
            //add the data to an array,
            return allDetailData;
        }

        /// <summary>
        /// Both value and selectedtext resolve to the same display text, looked up by this column's
        /// own name; text yields the item array; any other name yields null.
        /// </summary>
        private object GetPropertyInternal(string property)
        {
            object o = null;
            if(property.Equals(PROPERTY_VALUE) || property.Equals(PROPERTY_SELECTED_TEXT))
	        {
                o = GetSelectedText(dwo.Name);
                debug.Debug("GetProperty 'Value' : " + o.ToString());
	        }
            else if(property.Equals(PROPERTY_TEXT))
                o=getAllItems();
			
            return o;
        }


        /// <summary>
        /// Only these three names are answered here; every other property goes to the base proxy.
        /// </summary>
        public override object GetProperty(String propertyName)
        {
            if(propertyName.Equals(PROPERTY_VALUE) || propertyName.Equals(PROPERTY_TEXT) || propertyName.Equals(PROPERTY_SELECTED_TEXT))
                return GetPropertyInternal(propertyName);
            else
                return base.GetProperty(propertyName);
        }

        /// <summary>
        /// Hashtable.Add throws on a duplicate key, so the base table must not already hold value
        /// or text. Value is added only when non-null, while the text array is added even if null.
        /// </summary>
        public override Hashtable GetProperties()
        {
            Hashtable props = base.GetProperties();
            string propertyValue = (string) GetProperty(PROPERTY_VALUE);
            if (propertyValue!= null)
                props.Add(PROPERTY_VALUE, propertyValue);
            string[] text = (string[])GetProperty(PROPERTY_TEXT);
            props.Add(PROPERTY_TEXT, text);
            return props;
        }

		
        public override Hashtable GetTestDataTypes() 
        {
            Hashtable testDataTypes = new HashtableEx();
            testDataTypes.Add(TESTDATA_ALL_DATA, TESTDATA_ALL_DATA_DESCRIPTION);
            testDataTypes.Add(TESTDATA_SELECTED, TESTDATA_SELECTED_DESCRIPTION);
            return testDataTypes;
        }

        /// <summary>
        /// Resolves the display text for the column named targetObjectName. Its dddw.DataColumn and
        /// dddw.DisplayColumn are described on the parent, and only its value in the parent's first
        /// data row is used. Example: parent value "20", child data column ["10","20"], display
        /// column ["Sales","Support"], result "Support".
        /// </summary>
        private string GetSelectedText(string targetObjectName)
        {
            IntPtr hWnd;
            DataWindowData detailsDataWindowData;
            string valueColumn;
            string textColumn;
            DataWindowData mainWindowData;
            string[] colNames;
            string[] colValues;

            hWnd = (IntPtr)PBUtils.PBNDataWindowGetChild(dwo.Handle, targetObjectName);
            detailsDataWindowData = new DataWindowData(hWnd);

            valueColumn = PBUtils.Describe(dwo.Handle,targetObjectName+".dddw.DataColumn");
            textColumn = PBUtils.Describe(dwo.Handle,targetObjectName+".dddw.DisplayColumn");
            mainWindowData = new DataWindowData(dwo.Handle );
            colNames = mainWindowData.getDataWindowRow(0);
            colValues = mainWindowData.getDataWindowRow(1);

            bool foundMatchingColumn = false;	
            string value = null; 
            int c;
            // The first column whose name matches wins.
            for (c = 0 ; c < mainWindowData.ColumnCount; c++)
            {
                if ( colNames[c].Equals(targetObjectName ))  
                {
                    debug.Debug("Column Found");
                    value = colValues[c];
                    foundMatchingColumn=true;
                    break;
                }
            }
            // An empty string is returned when no parent column matches, no child row matches, or
            // either child column comes back null.
            string desc = "";
            if (foundMatchingColumn) {
                if (FtDebug.DEBUG) debug.Debug("Found a matching column for " + targetObjectName +  "Value = " +  value);
                string[] data  =  detailsDataWindowData.getDataWindowColumn(valueColumn);
                string[] disp = detailsDataWindowData.getDataWindowColumn(textColumn);
                if (data != null && disp != null) {
                    // On duplicate data values the first row's display text is taken.
                    for (int i = 0; i < data.Length; i++) {
                        if (data[i].Equals(value)) {
                            desc  =  disp[i];
                            break;
                        }
                    }
                } else {
                    if (FtDebug.DEBUG) {
                        if (data == null) debug.debug("Got DataCol  as null");
                        if (disp == null) debug.debug("Got DispCol is null");
                    }
                }
            }
            return desc;
        }
         /// <summary>
         /// The child DataWindow is fetched before the switch, so this happens for every type,
         /// including those passed to the base.
         /// </summary>
         public override ITestData GetTestData(string testDataType) 
        {
			ITestData data = null;
            // 1. get the relevant data from Describe(variable is equal to testDataType).getData(row no.)
            // 2. format and present it as a table
			string DropDownWindowName = GetTargetObjectName();
            IntPtr hWnd;//get the child datawindow handle from the target object name
            hWnd = (IntPtr)PBUtils.PBNDataWindowGetChild(dwo.Handle, DropDownWindowName);
            //create a datawindow data object from the handle
            DataWindowData dddwData = new DataWindowData(hWnd);
            // The table is built for every call but only returned for alldata.
            TestDataTable testData = new TestDataTable("Table data", "Table data", "TESTDATA_TABLE");    
			switch(testDataType)
			{
				    
		    	case TESTDATA_ALL_DATA :
			        // Headers come from the child's row 0, one per column; each following row is
			        // added whole.
			        string[] colnames = dddwData.getDataWindowRow(0);
				    for(int i=0;i<dddwData.ColumnCount;i++)
					    testData.SetColumnHeader(i, colnames[i]);

				    // Fill the cells of interest with data.
				    for(int rowIndex = 1;rowIndex < dddwData.RowCount;rowIndex++)
				    {
					    testData.Add(dddwData.getDataWindowRow(rowIndex));
				    }
				    // Add comparison regions for each column.
				    testData.AddComparisonRegion(TestDataTableRegion.AllCells());
				    // Regions are compared by their left-hand definitions in both directions, over
				    // all cells.
				    testData.SetCompareBothByLeftRegions(true);

				    data = testData; 
				    break;

			    // get the display column value & datacolumn value
			    case TESTDATA_SELECTED:
			        // Same value-to-display lookup as GetSelectedText, including the null checks
			        // on the fetched columns.
			        string data_column = PBUtils.Describe(dwo.Handle,DropDownWindowName+".dddw.DataColumn");
			        string display_column = PBUtils.Describe(dwo.Handle,DropDownWindowName+".dddw.DisplayColumn");

			        DataWindowData mainWindowData = new DataWindowData(dwo.Handle);
			        string[] colNames = mainWindowData.getDataWindowRow(0);
			        string[] colValues = mainWindowData.getDataWindowRow(1);

			        bool foundMatchingColumn = false;	
			        string selectedValue = null; 
			        for (int c = 0 ; c < mainWindowData.ColumnCount; c++)
			        {
				        if ( colNames[c].Equals(DropDownWindowName ))  
				        {
					        selectedValue = colValues[c];
					        foundMatchingColumn=true;
					        break;
				        }
			        }

			        string selectedDataWindowValue = "";
			        if(foundMatchingColumn)
			        {
				        if (FtDebug.DEBUG) debug.Debug("Found a matching column for " + DropDownWindowName + "Value = " + selectedValue);
				        //look for value corresponding to data_column with desired row number
				        string[] children_dataColumns = dddwData.getDataWindowColumn(data_column);
				        string[] children_dispColumns = dddwData.getDataWindowColumn(display_column);

				        // Null checks on either fetched column sit in the loop condition, so a
				        // null column ends the search with the empty default.
				        for(int i=0;children_dataColumns != null && children_dispColumns != null && i<children_dataColumns.Length;i++)
				        {
					        if(children_dataColumns[i].Equals(selectedValue))
					        {
						        selectedDataWindowValue = children_dispColumns[i];
                                break;
					        }
				        }
			        }

			        // When nothing matched, the verification point holds an empty string rather
			        // than null.
			        data = new TestDataText(selectedDataWindowValue);
			        break;

				// Unknown types fall through to the base proxy.
				default:
					data = base.GetTestData(testDataType);
					break;
			}

			return data;
        }
    }
}
