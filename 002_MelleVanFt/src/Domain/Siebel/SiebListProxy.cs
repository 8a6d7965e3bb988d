/*
 * Exposes a Siebel list control to the test framework: it reports fixed identity and state values,
 * lists the columns as child proxies and turns the list's screen data into test data. Most public
 * methods follow one pattern. They check the column name and/or row index against the live list,
 * then return early if the wrapped object is not a SiebelWrapperObject, and then send a named
 * command with its arguments through Submit to the object's ODS. String queries return an empty
 * string when Submit yields null, but return null when there is no wrapper object. The last
 * clicked row is held in a static field, so every instance shares it.
 */
using System;
using MelleVan.Ft.Vp;
using MelleVan.Ft.Vp.Impl;
using MelleVan.Ft.Util;
using MelleVan.Ft.Object.Interfaces;

namespace MelleVan.Ft.Domain.Siebel
{
	using Object = System.Object;
	#region Siebel SiebList Proxy object
	/// <summary>
	/// TO various SWE actions on Siebel SiebList control.
	/// </summary>
	/// <example>
	/// How to use this class to perform different actions on SiebList:
	/// <code>
	/// SiebelScreen screen = new SiebelScreen("Siebel Universal 7.7");
	/// SiebList slist = (SiebList)screen.SiebList("Iteminventorylist");
	/// slist.SelectRow(1,"NONE");
	/// Log(slist.GetTotalsValue("Phone_Avail"),LogMessageType.Information);
	/// </code>
	/// </example>
	public class SiebListProxy:SiebelObjectProxy
	{
		//For GetTestData
		protected const string TESTDATA_SELECTEDTEXT = "selected text";

		/// <summary>
		/// Resolved from the message catalog once per instance; GetTestDataTypes pairs it with the
		/// "selected text" key.
		/// </summary>
		protected readonly string TESTDATA_SELECTEDTEXT_DESCRIPTION = 
			Message.Fmt("siebel.list.datavp_selectedelements");

		/// <summary>
		/// Static, so every list proxy in the process reads and writes the same value; -1 means no
		/// row has been recorded through SetLastClickedRow.
		/// </summary>
		private static int lastClickedRow = -1;

		/// <summary>
		/// Property names reported through GetPropertyNames; RowsCount, ColumnsCount and
		/// SelectedRows are also read by the methods below to check indexes and pick rows.
		/// </summary>
		private static Object[] m_properties = new Object[]
		{"ClassName", "RepositoryName", "UIName", "RowsCount",
		 "ColumnsCount", "ActiveRow", "SelectedRows"};

		public SiebListProxy(SiebelTestDomainImplementation domain, IChannel channel, Object theObject):base(domain, channel,theObject)
		{
			Log("SiebListProxy created - ");
		}

		/// <summary>
		/// A simple string constant with the class name of the SiebList
		/// </summary>
		/// <returns>The name of the Test Object class</returns>
		public override string GetTestObjectClassName()
		{
			return SIEBLISTOBJECT_CLASSNAME; 
		}

		/// <summary>
		/// A simple string constant with the role name of the SiebList
		/// </summary>
		/// <returns>The name of the Test Object role</returns>
		public override string GetRole()
		{			
			return "List";
		}


		/// <summary>
		/// This method indicates whether this test object is enabled for testing.
		///		When an object is disabled, a window is grayed-out indicating that
		///		it can't be interacted with.
		/// </summary>
		/// <remarks>Method always returns true.</remarks>
		public  override bool  IsEnabled()
		{
			return true; 
		}

		/// <summary>
		/// This method indicates whether this test object is visible onscreen.
		/// </summary>
		/// <remarks>Method always returns true.</remarks> 
		public  override bool  IsShowing()
		{
			return true;
		}

		/// <summary>
		/// Builds one child proxy per column, appending a wrapper child under this list for each
		/// column's repository name and type. If a column matches the active control name, the
		/// partly filled array is dropped and a one-element array holding just that column's proxy
		/// is returned. For example, with 4 columns where column 2 is active, the result has length
		/// 1. If there is no match, the result holds every column.
		/// </summary>
		public override ProxyTestObject[] GetChildren()
		{
			int i = 0;
			String repname = null;
			String controlType = null;
			int columns = 0;
			// If ColumnsCount cannot be read or converted, the error is swallowed and columns
			// stays 0, so an empty array is returned.
			try
			{
				columns = Convert.ToInt32(GetProperty("ColumnsCount"));
			}
			catch (Exception)
			{
			}
			ProxyTestObject[] proxyObjects = new ProxyTestObject[columns];
			SiebelWrapperObject me = this.theTestObject as SiebelWrapperObject;
			string activeControlName = GetActiveControlName();
			for(;i<columns;i++)
			{
				repname = GetColumnRepositoryNameByIndex(i);
				// GetColumnType runs its own IsColumnExists check, so each column costs several
				// Submit round trips and can throw SiebelItemNotFoundException.
				controlType = GetColumnType(repname);
				SiebelWrapperObject newSiebelWrapperObject = SiebelWrapperObject.AppendChild(me,controlType,repname);
				if (repname != null && repname.Equals(activeControlName))
				{
					proxyObjects = null;
					proxyObjects = new ProxyTestObject[1];
					proxyObjects[0] = domain.GetProxy(newSiebelWrapperObject);  
					break;
				}
				proxyObjects[i] = domain.GetProxy(newSiebelWrapperObject);
			}
			return proxyObjects;
		}

		public override System.Collections.Hashtable GetTestDataTypes()
		{
			// Extends the base table instead of replacing it, so the inherited test data types
			// stay available next to "selected text".
			System.Collections.Hashtable table = base.GetTestDataTypes();
			// Add test data types for SiebelTable object
			table.Add(TESTDATA_SELECTEDTEXT, TESTDATA_SELECTEDTEXT_DESCRIPTION);

			return table;
		}

		/// <summary>
		/// For "selected text", fetches the whole grid with a GetData submit and copies out the
		/// header row plus the rows listed in SelectedRows into a TestDataTable. If the submit
		/// fails, the status is non-empty or no item comes back, the result is an empty
		/// TestDataText. Every other type goes to the base class.
		/// </summary>
		public override MelleVan.Ft.Vp.ITestData GetTestData(string testDataType)
		{
			Log("GetTestData - "+testDataType);
			SiebelWrapperObject siebObject = theTestObject as SiebelWrapperObject;
			if (siebObject == null) 
				return null;

			string objRepName      = siebObject.ODS; 
			ITestData toReturn     = null;

			GetDataMethods();
			
			// Variables to hold response data, and status
			Object item = null;
			String status = null;

			int result = -1;

			// Get TestDataItem based on test data type value
			switch (testDataType)
			{
				// Default text
				case TESTDATA_SELECTEDTEXT:

					// A result of 0, together with an empty or null status and a non-null item, is
					// treated as a usable answer; any other outcome falls through to the empty
					// text result.
					result = SiebelInfoProviderHelper.GetSiebelCASInfoProvider().Submit(objRepName, "GetData", null, out item, out status);
					if (result == 0)
					{
						if ((status == String.Empty)||(status == null))
						{
							if(item != null)
							{
								MelleVan.Ft.Vp.Impl.TestDataTable temp = new TestDataTable("Table data","Table data","TESTDATA_TABLE");		

								object[,] tableData = item as object[,];
								// One buffer sized to the column count of the grid's second
								// dimension is reused for every row that is copied.
								object[] tempdata = new object[tableData.GetUpperBound(1)+1];
								
								//Check whether all rows are selected
								object tempSelRows = GetProperty("SelectedRows");

								// SelectedRows is a '|'-separated list of zero-based row indexes.
								// Each index is shifted by one because row 0 of the grid is the
								// header.
								string[] splitRows = tempSelRows.ToString().Split('|');
								// Slot 0 stays 0 so the first pass of the copy loop always reads
								// the header row; slots 1..n hold grid row numbers.
								int[] actRows = new int[splitRows.GetLength(0)+1]; 
								actRows[0] = 0;
								int splitLen = splitRows.GetLength(0);
								for(int k=0; k<splitLen; k++)
								{
									try
									{
										// Example: "2|5" gives actRows {0, 3, 6}, so grid rows 0,
										// 3 and 6 are read.
										actRows[k+1] = Convert.ToInt32(splitRows[k])+1;
									}
									catch
									{
										// An empty SelectedRows string fails conversion. When the
										// grid has more than two rows, it is mapped to grid row 1,
										// the first data row. Otherwise the slot stays 0.
										if((splitLen == 1) && (splitRows[k].CompareTo("")==0) && (tableData.GetUpperBound(0)>1))
										{		
											actRows[k+1] = 1;			
										}
									}
								}
								// Loop on rows ( Header + large data )
								for ( int j = 0; j < (splitLen+1); ++j )
								{
									// Loop on columns
									for ( int diColumn = tableData.GetLowerBound(1); diColumn <= tableData.GetUpperBound(1); ++diColumn )
									{
										int rowidnum = actRows[j];
										Object toAdd = tableData[rowidnum,diColumn];

										// Since we can't have null items, convert to empty string for text output
										if ( toAdd == null )
											toAdd = String.Empty;
										tempdata[diColumn] = toAdd;
									}
									// Keeps the header (0 <= 0) and any row whose grid number is
									// at least its position. A selection slot left at 0 by a
									// failed conversion (for example j = 1, actRows[1] = 0) is
									// skipped instead of adding the header a second time.
									if(j <= actRows[j])
									{
										temp.Add(tempdata);
									}
								}
								
								toReturn = temp;
								// Leaves the switch with the table; without this break the code
								// would continue on and overwrite the result with the empty text.
								break;
							}
						}
					}
					toReturn = new TestDataText("");
					break;
				// Call base
				default:
					toReturn = base.GetTestData(testDataType);
					break;
			}

			return toReturn;
		}

		/// <summary>
		/// This and the other paging and hierarchy commands below carry no arguments and do no
		/// local checks; each one only forwards its command name to the Siebel side.
		/// </summary>
		public void NextRowSet()
		{
			SiebelWrapperObject me = theTestObject as SiebelWrapperObject;
			if (me == null)
			{
				Log("SiebList::NextRowSet testObj is null. returning");
				return;
			}
			base.Submit(me.ODS, "NextRowSet", null);
		}

		public void LastRowSet()
		{
			SiebelWrapperObject me = theTestObject as SiebelWrapperObject;
			if (me == null)
			{
				Log("SiebList::LastRowSet testObj is null. returning");
				return;
			}
			base.Submit(me.ODS, "LastRowSet", null);
		}

		public void NextRow()
		{
			SiebelWrapperObject me = theTestObject as SiebelWrapperObject;
			if (me == null)
			{
				Log("SiebList::NextRow testObj is null. returning");
				return;
			}
			base.Submit(me.ODS, "NextRow", null);
		}

		public void PreviousRowSet()
		{
			SiebelWrapperObject me = theTestObject as SiebelWrapperObject;
			if (me == null)
			{
				Log("SiebList::PreviousRowSet testObj is null. returning");
				return;
			}
			base.Submit(me.ODS, "PreviousRowSet", null);
		}

		public void FirstRowSet()
		{
			SiebelWrapperObject me = theTestObject as SiebelWrapperObject;
			if (me == null)
			{
				Log("SiebList::FirstRowSet testObj is null. returning");
				return;
			}
			base.Submit(me.ODS, "FirstRowSet", null);
		}

		public void PreviousRow()
		{
			SiebelWrapperObject me = theTestObject as SiebelWrapperObject;
			if (me == null)
			{
				Log("SiebList::PreviousRow testObj is null. returning");
				return;
			}
			base.Submit(me.ODS, "PreviousRow", null);
		}

		public void ClickHier()
		{
			SiebelWrapperObject me = theTestObject as SiebelWrapperObject;
			if (me == null)
			{
				Log("SiebList::ClickHier testObj is null. returning");
				return;
			}
			base.Submit(me.ODS, "ClickHier", null);			
		}

		/// <summary>
		/// Row indexes are zero-based and checked against the live RowsCount, so the valid range is
		/// 0..RowsCount-1; with RowsCount 10, index 10 throws. The count is read before the wrapper
		/// check, so GetProperty runs even when the method later returns without submitting.
		/// </summary>
		public void ActivateRow(int RowId)
		{
			int numRows = Convert.ToInt32(GetProperty("RowsCount"));
			if (RowId < 0  || RowId >= numRows)
				throw new SiebelItemNotFoundException(String.Format("SiebList.ActivateRow({0}), Row index {0} is not valid or visible; Valid range is [0..{1}];", RowId, numRows-1));

			SiebelWrapperObject me = theTestObject as SiebelWrapperObject;
			if (me == null)
			{
				Log("SiebList::ActivateRow testObj is null. returning");
				return;
			}			
			this.Submit(me.ODS, "ActivateRow", new object[]{RowId});			
		}

		public bool IsRowExpanded(int RowId)
		{
			int numRows = Convert.ToInt32(GetProperty("RowsCount"));
			if (RowId < 0  || RowId >= numRows)
				throw new SiebelItemNotFoundException(String.Format("SiebList.IsRowExpanded({0}), Row index {0} is not valid or visible; Valid range is [0..{1}];", RowId, numRows-1));
			
			SiebelWrapperObject me = theTestObject as SiebelWrapperObject;
			if (me == null)
			{
				Log("SiebList::IsRowExpanded testObj is null. returning");
				return false;
			}			
			// The reply is cast straight to bool.
			object obj = this.Submit(me.ODS, "IsRowExpanded", new object[]{RowId});
			return (bool)obj;
		}


		/// <summary>
		/// The column is checked first, then the row, so an unknown column is reported even when
		/// the row index is also out of range.
		/// </summary>
		public void DrillDownColumn(string ColumnName,int RowId)
		{
			if(!IsColumnExists(ColumnName))
				throw new SiebelItemNotFoundException(String.Format("SiebList.DrillDownColumn({0}, ..), Column {0} is not found",ColumnName));

			int numRows = Convert.ToInt32(GetProperty("RowsCount"));
			if (RowId < 0  || RowId >= numRows)
				throw new SiebelItemNotFoundException(String.Format("SiebelList.DrillDownColumn(..,{0}), Row index {0} is not valid or visible; Valid range is [0..{1}];", RowId, numRows-1));


			SiebelWrapperObject me = theTestObject as SiebelWrapperObject;
			if (me == null)
			{
				Log("SiebList::DrillDownColumn testObj is null. returning");
				return;
			}			
			this.Submit(me.ODS, "DrillDownColumn", new object[]{ColumnName,RowId});			
		}

		public void AscendSort(string ColumnName)
		{
			if(!IsColumnExists(ColumnName))
				throw new SiebelItemNotFoundException(String.Format("SiebList.AscendSort({0}),Column {0} is not found",ColumnName));

			SiebelWrapperObject me = theTestObject as SiebelWrapperObject;
			if (me == null)
			{
				Log("SiebList::AscendSort testObj is null. returning");
				return;
			}			
			this.Submit(me.ODS, "AscendSort", new object[]{ColumnName});			
		}

		public void DescendSort(string ColumnName)
		{
			if(!IsColumnExists(ColumnName))
				throw new SiebelItemNotFoundException(String.Format("SiebList.DescendSort({0}),Column {0} is not found",ColumnName));

			SiebelWrapperObject me = theTestObject as SiebelWrapperObject;
			if (me == null)
			{
				Log("SiebList::DescendSort testObj is null. returning");
				return;
			}			
			this.Submit(me.ODS, "DescendSort", new object[]{ColumnName});			
		}

		/// <summary>
		/// Used as the guard by most column-based methods. A missing wrapper or a null reply both
		/// count as "not found", which makes the callers throw SiebelItemNotFoundException.
		/// </summary>
		public bool IsColumnExists(string ColumnName)
		{
			SiebelWrapperObject me = theTestObject as SiebelWrapperObject;
			if (me == null)
			{
				Log("SiebList::IsColumnExists testObj is null. returning");
				return false;
			}			
			object theObject = this.Submit(me.ODS, "IsColumnExists", new object[]{ColumnName});			
			if (theObject == null)
				return false;
			return (bool)theObject;
		}

		public bool IsColumnDrillDown(string ColumnName)
		{
			if(!IsColumnExists(ColumnName))
				throw new SiebelItemNotFoundException(String.Format("SiebList.IsColumnDrillDown({0}),Column {0} is not found",ColumnName));

			SiebelWrapperObject me = theTestObject as SiebelWrapperObject;
			if (me == null)
			{
				Log("SiebList::IsColumnDrillDown testObj is null. returning");
				return false;
			}			
			object theObject =this.Submit(me.ODS, "IsColumnDrillDown", new object[]{ColumnName});			
			if (theObject == null)
				return false;
			return (bool)theObject;
		}

		/// <summary>
		/// Takes a UI name, so unlike most column methods it runs no IsColumnExists check before
		/// submitting.
		/// </summary>
		public string GetColumnRepositoryName(string ColumnUIName)
		{
			SiebelWrapperObject me = theTestObject as SiebelWrapperObject;
			if (me == null)
			{
				Log("SiebList::GetColumnRepositoryName testObj is null. returning");
				return null;
			}			
			object theObject =  this.Submit(me.ODS, "GetColumnRepositoryName", new object[]{ColumnUIName});			
			if (theObject == null)
				return "";
			return (string)theObject;
		}

		public string GetColumnUIName(string ColumnName)
		{
			if(!IsColumnExists(ColumnName))
				throw new SiebelItemNotFoundException(String.Format("SiebList.GetColumnUIName({0}),Column {0} is not found",ColumnName));

			SiebelWrapperObject me = theTestObject as SiebelWrapperObject;
			if (me == null)
			{
				Log("SiebList::GetColumnUIName testObj is null. returning");
				return null;
			}			
			object theObject = this.Submit(me.ODS, "GetColumnUIName", new object[]{ColumnName});			
			if (theObject == null)
				return "";
			return (string)theObject;
		}

		public string GetColumnType(string ColumnName)
		{
			if(!IsColumnExists(ColumnName))
				throw new SiebelItemNotFoundException(String.Format("SiebList.GetColumnType({0}),Column {0} is not found",ColumnName));

			SiebelWrapperObject me = theTestObject as SiebelWrapperObject;
			if (me == null)
			{
				Log("SiebList::GetColumnType testObj is null. returning");
				return null;
			}			
			object theObject =  this.Submit(me.ODS, "GetColumnType", new object[]{ColumnName});			
			if (theObject == null)
				return "";
			return (string)theObject;
		}

		/// <summary>
		/// Column indexes are zero-based and checked against the live ColumnsCount; with 5 columns,
		/// indexes 0..4 are accepted.
		/// </summary>
		public string GetColumnRepositoryNameByIndex(int ColumnIndex)
		{
			int numColumns = Convert.ToInt32(GetProperty("ColumnsCount"));
			if (ColumnIndex < 0  || ColumnIndex >= numColumns)
				throw new SiebelItemNotFoundException(String.Format("SiebelList.GetColumnRepositoryNameByIndex({0}), Column index {0} is not valid; Valid range is [0..{1}];", ColumnIndex, numColumns-1));

			SiebelWrapperObject me = theTestObject as SiebelWrapperObject;
			if (me == null)
			{
				Log("SiebList::GetColumnRepositoryNameByIndex testObj is null. returning");
				return null;
			}			
			object theObject =  this.Submit(me.ODS, "GetColumnRepositoryNameByIndex", new object[]{ColumnIndex});			
			if (theObject == null)
				return "";
			return (string)theObject;
		}


		public string GetColumnSort(string ColumnName)
		{
			if(!IsColumnExists(ColumnName))
				throw new SiebelItemNotFoundException(String.Format("SiebList.GetColumnSort({0}),Column {0} is not found",ColumnName));

			SiebelWrapperObject me = theTestObject as SiebelWrapperObject;
			if (me == null)
			{
				Log("SiebList::GetColumnSort testObj is null. returning");
				return null;
			}			
			object theObject=this.Submit(me.ODS, "GetColumnSort", new object[]{ColumnName});			
			if (theObject == null)
				return "";
			return (string)theObject;
		}


		/// <summary>
		/// A null or empty SelectType routes to ActivateRow, which range-checks the row. Any other
		/// SelectType is submitted as given, with no local row check.
		/// </summary>
		public void SelectRow(int RowNum,string SelectType)
		{
			SiebelWrapperObject me = theTestObject as SiebelWrapperObject;
			if (me == null)
			{
				Log("SiebList::SelectRow testObj is null. returning");
				return;
			}			
			if(SelectType == null || SelectType.Equals(System.String.Empty))
			{
				ActivateRow(RowNum);
				return;
			}
			this.Submit(me.ODS, "SelectRow", new object[]{RowNum,SelectType});			
		}

		/// <summary>
		/// The column check runs before the row check, and each check does its own Submit or
		/// GetProperty call before the cell text is requested.
		/// </summary>
		public string GetCellText(string ColumnName,int RowNum)
		{
			if (!IsColumnExists(ColumnName))
				throw new SiebelItemNotFoundException(String.Format("SiebList.GetCellText({0}, ..),Column {0} is not found",ColumnName));

			int numRows = Convert.ToInt32(GetProperty("RowsCount"));
			if (RowNum < 0  || RowNum >= numRows)
				throw new SiebelItemNotFoundException(String.Format("SiebelList.GetCellText(..,{0}), Row index {0} is not valid or visible; Valid range is [0..{1}];", RowNum, numRows-1));

			SiebelWrapperObject me = theTestObject as SiebelWrapperObject;
			if (me == null)
			{
				Log("SiebList::GetCellText testObj is null. returning");
				return null;
			}			
			object theObject=this.Submit(me.ODS, "GetCellText", new object[]{ColumnName,RowNum});			
			if (theObject == null)
				return "";
			return (string)theObject;
		}


		/// <summary>
		/// Returns the column's totals value as text; a null reply becomes an empty string.
		/// </summary>
		public string GetTotalsValue(string ColumnName)
		{
			if(!IsColumnExists(ColumnName))
				throw new SiebelItemNotFoundException(String.Format("SiebList.GetTotalsValue({0}),Column {0} is not found",ColumnName));

			SiebelWrapperObject me = theTestObject as SiebelWrapperObject;
			if (me == null)
			{
				Log("SiebList::GetTotalsValue testObj is null. returning");
				return null;
			}			
			object theObject = this.Submit(me.ODS, "GetTotalsValue", new object[]{ColumnName});			
			if (theObject == null)
				return "";
			return (string)theObject;
		}

		/// <summary>
		/// Reads the shared static value, which is -1 until SetLastClickedRow is called on any
		/// instance.
		/// </summary>
		public int GetLastClickedRow()
		{
			return lastClickedRow;
		}

		/// <summary>
		/// Writes the shared static value, so the change is seen by every other list proxy too.
		/// </summary>
		public void SetLastClickedRow(int val)
		{
			lastClickedRow = val;
		}

		/// <summary>
		/// When compareVersion of the running Siebel version against siebel77Version returns zero
		/// or less, the base lookup is used. Otherwise the list itself is asked. GetChildren
		/// depends on this name to pick out the active column.
		/// </summary>
		public  string GetActiveControlName()
		{
			if (compareVersion(SiebelWrapperObject.GetVersion(), siebel77Version) <= 0)
			{
				return base.GetActiveControlName();
			}
			SiebelWrapperObject me = theTestObject as SiebelWrapperObject;
			if (me == null)
			{
				Log("SiebList::ClickHier testObj is null. returning");
				return null;
			}
			object theObject = base.Submit(me.ODS, "GetActiveControlName", null);
			if (theObject == null)
				return "";
			return (string)theObject;
		}

		public void SetActiveControl(string ControlRepName)
		{
			// Uses the same version test as GetActiveControlName; on versions that take the base
			// path, setting the active control is refused with SiebelInvalidMethodException
			// instead of submitted.
			if (compareVersion(SiebelWrapperObject.GetVersion(), siebel77Version) <= 0)
			{
				throw new SiebelInvalidMethodException(String.Format("SetActiveControl() API is supported only from Siebel 7.8 onwards for SiebList Control"));
			}
			SiebelWrapperObject me = theTestObject as SiebelWrapperObject;
			if (me == null)
			{
				Log("SiebList::GetTotalsValue testObj is null. returning");
				return;
			}
			this.Submit(me.ODS, "SetActiveControl", new object[]{ControlRepName});			
		}

		/// <summary>
		/// Forwards the given repository name with no column check.
		/// </summary>
		public void ToggleFrozenColumns(string ControlRepName)
		{
			SiebelWrapperObject me = theTestObject as SiebelWrapperObject;
			if (me == null)
			{
				Log("SiebList::ToggleFrozenColumns testObj is null. returning");
				return;
			}
			this.Submit(me.ODS, "ToggleFrozenColumns", new object[]{ControlRepName});			
		}

		/// <summary>
		/// Validates the column, then the row, in the same way as GetCellText before submitting the
		/// row number and column repository name.
		/// </summary>
		public void DoubleClick(int rowNumber, string columnRepName)
		{
			if (!IsColumnExists(columnRepName))
				throw new SiebelItemNotFoundException(String.Format("SiebList.GetCellText({0}, ..),Column {0} is not found",columnRepName));

			int numRows = Convert.ToInt32(GetProperty("RowsCount"));
			if (rowNumber < 0  || rowNumber >= numRows)
				throw new SiebelItemNotFoundException(String.Format("SiebelList.GetCellText(..,{0}), Row index {0} is not valid or visible; Valid range is [0..{1}];", rowNumber, numRows-1));

			SiebelWrapperObject me = theTestObject as SiebelWrapperObject;
			if (me == null)
			{
				Log("SiebList::DoubleClick testObj is null. returning");
				return ;
			}			
			this.Submit(me.ODS, "DoubleClick", new object[]{rowNumber, columnRepName});			
		}

		/// <summary>
		/// Returns the shared static array itself, so a caller that changes its entries changes the
		/// property names for every instance.
		/// </summary>
		protected override Object[] GetPropertyNames()
		{
			return m_properties;
		}
	}
	#endregion Siebel SiebList Proxy object
}
