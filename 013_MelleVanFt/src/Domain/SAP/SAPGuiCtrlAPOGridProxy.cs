/*
 * Drives an SAP APO grid control for test scripts through the proxy's Submit call. Each public
 * method packs its arguments into an object array, submits a member name with a kind ("Method",
 * "GetProperty" or "SetProperty") and then casts the answer. Cell calls take the column before the
 * row. ConvertRangeToArray separately turns a text list of numbers and ranges into integers.
 */
using System;
using System.Collections;
using MelleVan.Ft.Domain;
using MelleVan.Ft;
using MelleVan.Ft.Script;
using MelleVan.Ft.Sys;
using Interop.SAPScripting;

namespace MelleVan.Ft.Domain.SAP
{
	using Object = System.Object;
	public class SAPGuiCtrlAPOGridProxy : SAPGuiComponentProxy
	{

	/// <summary>
	/// These are the names reported by GetObjectClassName and GetTestObjectClassName.
	/// </summary>
	public const string OBJECT_CLASSNAME = "SAPGuiAPOGridTestObject";
	public const string CLASSNAME = "SAPGuiAPOGrid";

	// Test Data Types
	protected const string TESTDATA_CONTENTS 			= "contents";
	protected const string TESTDATA_CONTENTS_DESCRIPTION = "Table Contents";
	protected const string TESTDATA_SELECTED_ROW 		= "selected Rows";
	protected const string TESTDATA_SELECTED_COLUMN		= "selected Columns";
	protected const string TESTDATA_SELECTED_CELLS		= "selected Cells";		
	protected const string TESTDATA_SELECTED_ROW_DESCRIPTION = "Selected Rows";
	protected const string TESTDATA_SELECTED_COLUMN_DESCRIPTION = "Selected Columns";
	protected const string TESTDATA_SELECTED_CELLS_DESCRIPTION = "Selected Cells";
	
	public SAPGuiCtrlAPOGridProxy( SAPTestDomainImplementation domain, IChannel channel, Object theTestObject ) : 
					base( domain, channel, theTestObject )
	{
		Log("SAPGuiCtrlAPOGrid Proxy created :");
	}

	public override String GetObjectClassName() {				
		return CLASSNAME;
	}

	public override String GetTestObjectClassName() {
		return OBJECT_CLASSNAME;
	}

	/// <summary>
	/// Expands a comma list of numbers and inclusive ranges into an int array, so "1-3,5" gives 1,
	/// 2, 3 and 5. Parts are taken in order and duplicates are kept. A range whose start exceeds
	/// its end adds nothing, and a part that is not an integer makes int.Parse throw.
	/// </summary>
	private System.Array ConvertRangeToArray(string range)
	{
		System.Collections.ArrayList selections = new System.Collections.ArrayList() ;
		string parseRange = range.Clone() as string;
		// An empty range skips the loop and yields an empty int array.
		if(range != null && range.CompareTo("") != 0)
		{
		do
		{
			// When there is a comma, the text before it is one part; the rest is handled on the
			// next pass by the Substring at the end of the loop.
			int delimeterPos = parseRange.IndexOf(",");
			if(delimeterPos > -1)
			{
				string firstRange =parseRange.Substring(0,delimeterPos);
				int rangePos = firstRange.IndexOf("-");
				if(rangePos > -1)
				{
					string portion1 = firstRange.Substring(0,rangePos);
					string portion2 = firstRange.Substring(rangePos+1);
					// Both bounds are parsed again on every pass; with "1-3" the loop adds 1, 2
					// and 3.
					for(int i = int.Parse(portion1); i <= int.Parse(portion2); i++)
					{
						selections.Add(i);
					}
				}
				else
				{
					selections.Add(int.Parse(firstRange));
				}
			}
			else
			{
				// With no comma left this is the last part, so parseRange is cleared. The
				// Substring below then gets delimeterPos -1, which is Substring(0) of an empty
				// string; that stays empty and ends the loop.
				string finalRange = parseRange;
				int rangePos = finalRange.IndexOf("-");
				if(rangePos > -1)
				{
					string portion1 = finalRange.Substring(0,rangePos);
					string portion2 = finalRange.Substring(rangePos+1);
					for(int i = int.Parse(portion1); i <= int.Parse(portion2); i++)
					{
						selections.Add(i);
					}
				}
				else
				{
					selections.Add(int.Parse(finalRange));
				}
				parseRange = "";
			}
		
			// For "1-3,5" the first pass leaves "5" and the second leaves an empty string.
			parseRange = parseRange.Substring(delimeterPos+1);
		}
		while(parseRange.CompareTo("") != 0) ;
		}
		// ToArray(typeof(int)) gives an int[] typed as System.Array; every element added above is
		// an int.
		return selections.ToArray(typeof(int));
	}

	public virtual void CancelCut()
	{
		// A null argument array means the member is called with no arguments.
		Submit("CancelCut", "Method", null);
	}

	public virtual void ClearSelection()
	{
		Submit("ClearSelection", "Method", null);
	}

	public virtual void Cut()
	{
		Submit("Cut", "Method", null);
	}

	public virtual void DeselectCell(int column,int row)
	{
		// Arguments go in column, row order, and the other cell calls in this class keep the same
		// order.
		Object[] args = new Object[] {column,row};
		Submit("DeselectCell", "Method", args);
	}

	public virtual void DeselectColumn(int column)
	{
		Object[] args = new Object[] {column};
		Submit("DeselectColumn", "Method", args);
	}

	public virtual void DeselectRow(int row)
	{
		Object[] args = new Object[] {row};
		Submit("DeselectRow", "Method", args);
	}

	public virtual void DoubleClickCell(int column,int row)
	{
		Object[] args = new Object[] {column,row};
		Submit("DoubleClickCell", "Method", args);
	}

	public virtual bool GetCellChangeable(int column,int row)
	{
		Object[] args = new Object[] {column,row};
		// The answer is unboxed with a cast, so a null or non-bool result throws instead of giving
		// false.
		Object result = Submit("CellChangeable", "GetProperty", args);	
		return (bool) result;
	}

	public virtual String GetCellFormat(int column,int row)
	{
		Object[] args = new Object[] {column,row};
		Object result = Submit("CellFormat", "GetProperty", args);
		// "as String" yields null when the answer is null or not a string, instead of throwing.
		return result as String;
	}

	public virtual String GetCellTooltip(int column,int row)
	{
		Object[] args = new Object[] {column,row};
		// The tooltip is fetched by calling a method with the cell, not by reading a property.
		Object result = Submit("CellTooltip", "Method", args);
		return result as String;
	}

	public virtual String GetCellValue(int column,int row)
	{
		Object[] args = new Object[] {column,row};
		Object result = Submit("CellValue", "GetProperty", args);
		return result as String;
	}

	/// <summary>
	/// innerObject is passed through unchanged, and the rectangle comes back uncast.
	/// </summary>
	public virtual Object GetRect(string innerObject)
	{
		Object[] args = new Object[] {innerObject};
		Object result = Submit("Rect", "GetProperty", args);	
		return result;
	}

	public virtual String HitTest(int xScreen,int yScreen)
	{
		Object[] args = new Object[] {xScreen,yScreen};
		Object result = Submit("HitTest", "Method", args);
		return result as String;
	}

	/// <summary>
	/// The dispatch id is passed as given, and the answer is unboxed to int.
	/// </summary>
	public virtual int IsReadOnlyCall(int dispId) 
	{
		Object[] args = new Object[] {dispId};
		Object result = Submit("IsReadOnlyCall", "Method", args);
		return (int) result;
	}

	public virtual void Notify(int Type, int Param)
	{
		Object[] args = new Object[] {Type,Param};
		Submit("Notify", "Method", args);
	}

	public virtual void NotifyContainerSink(Object pSink)
	{
		Object[] args = new Object[] {pSink};
		Submit("NotifyContainerSink", "Method", args);
	}
	/// <summary>
	/// arrayParams is forwarded without being read or checked.
	/// </summary>
	public virtual void NotifyControlEvent(int idEvent, bool isShellEvent, Object arrayParams)
	{
		Object[] args = new Object[] {idEvent,isShellEvent,arrayParams};
		Submit("NotifyControlEvent", "Method", args);
	}
	/// <summary>
	/// CellValues is forwarded as a single object together with the column count.
	/// </summary>
	public virtual void Paste(Object CellValues, int ColumnCount)
	{
		Object[] args = new Object[] {CellValues,ColumnCount};
		Submit("Paste", "Method", args);
	}
	
	public virtual void PressEnter()
	{
		Object[] args = null;
		Submit("PressEnter", "Method", args);
	}

	public virtual void SelectAll()
	{
		Object[] args = null;
		Submit("SelectAll", "Method", args);
	}
	public virtual void SelectCell(int column,int row)
	{
		Object[] args = new Object[] {column,row};
		Submit("SelectCell", "Method", args);
	}
	public virtual void SelectColumn(int column)
	{
		Object[] args = new Object[] {column};
		Submit("SelectColumn", "Method", args);
	}
	public virtual void SelectRow(int row)
	{
		Object[] args = new Object[] {row};
		Submit("SelectRow", "Method", args);
	}
	public virtual void SetCellValue(int column,int row,String value)
	{
		Object[] args = new Object[] {column,row,value};
		// Writes the cell by setting the CellValue property, the same name GetCellValue reads.
		Submit("CellValue", "SetProperty", args);
	}
    /// <summary>
    /// The grid-wide getters and setters below submit either no arguments or one value. The int and
    /// bool getters unbox their answer, so a null answer throws.
    /// </summary>
    public virtual bool GetChangeable()
	{
		Object[] args = null;
		Object result = Submit("Changeable", "GetProperty", args);	
		return (bool) result;		
	}
	
    public virtual int GetColumnCount()
	{
		Object[] args = null;
		Object result = Submit("ColumnCount", "GetProperty", args);	
		return (int) result;		
	}

	/// <summary>
	/// Sets the Control property to the given object unchanged.
	/// </summary>
	public virtual void SetControl(Object Value) 
	{
		Object[] args = new Object[] {Value};
		Submit("Control", "SetProperty", args);	
	}

	public virtual int GetFirstVisibleColumn()
	{
		Object[] args = null;
		Object result = Submit("FirstVisibleColumn", "GetProperty", args);	
		return (int) result;		
	}

	public virtual void SetFirstVisibleColumn( int Value )
	{
		Object[] args = new Object[] {Value};
		Submit("FirstVisibleColumn", "SetProperty", args);	
	}

	public virtual int GetFirstVisibleRow()
	{
		Object[] args = null;
		Object result = Submit("FirstVisibleRow", "GetProperty", args);	
		return (int) result;		
	}

	public virtual void SetFirstVisibleRow(int Value)
	{
		Object[] args = new Object[] {Value};
		Submit("FirstVisibleRow", "SetProperty", args);	
	}

	public virtual int GetFixedColumnsLeft()
	{
		Object[] args = null;
		Object result = Submit("FixedColumnsLeft", "GetProperty", args);	
		return (int) result;		
	}

	public virtual int GetFixedColumnsRight()
	{
		Object[] args = null;
		Object result = Submit("FixedColumnsRight", "GetProperty", args);	
		return (int) result;		
	}

	public virtual int GetFixedRowsBottom()
	{
		Object[] args = null;
		Object result = Submit("FixedRowsBottom", "GetProperty", args);	
		return (int) result;		
	}

	public virtual int GetFixedRowsTop()
	{
		Object[] args = null;
		Object result = Submit("FixedRowsTop", "GetProperty", args);	
		return (int) result;		
	}

   	public virtual int GetRowCount()
	{
		Object[] args = null;
		Object result = Submit("RowCount", "GetProperty", args);	
		return (int) result;		
	}


	/// <summary>
	/// The selected cells come back uncast, while the selected columns and rows are cast to string.
	/// </summary>
	public virtual Object GetSelectedCells()
	{
		Object[] args = null;
		Object result = Submit("SelectedCells", "GetProperty", args);	
		return result;		
	}


   	public virtual String GetSelectedColumns()
	{
		Object[] args = null;
		Object result = Submit("SelectedColumns", "GetProperty", args);	
		return (string) result;		
	}

    public virtual String GetSelectedRows()
	{
		Object[] args = null;
		Object result = Submit("SelectedRows", "GetProperty", args);	
		return (string) result;		
	}

	/// <summary>
	/// Returns whatever the SetProperty submit answers, cast to string, so a null answer gives
	/// null.
	/// </summary>
	public virtual string SetSelectedRows(string rows)
	{
		Object[] args = new Object[] {rows};
		Object result = Submit("SelectedRows", "SetProperty", args);	
		return (string) result;		
	}

	public virtual String GetText()
	{
		Object[] args = null;
		Object result = Submit("Text", "GetProperty", args);
		return result as string;		
	}
		
	public virtual void SetText(String Value) 
	{
		Object[] args = new Object[] {Value};
		Submit("Text", "SetProperty", args);	
	}

	public virtual String GetTooltip()
	{
		Object[] args = null;
		Object result = Submit("Tooltip", "GetProperty", args);	
		return (String) result;		
	}
	}
}
