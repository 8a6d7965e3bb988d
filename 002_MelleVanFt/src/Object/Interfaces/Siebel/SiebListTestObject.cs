/*
 * Drives a row-and-column list through the inherited InvokeProxyWithGuiDelay. Navigation methods
 * such as NextRow or FirstRowSet send only an operation name. The rest pack their arguments into
 * an object array and pass a type descriptor whose entries follow the array order. Queries cast
 * the returned object to bool or string, and actions ignore any reply. The class holds no state
 * and does no range checks, so row and column identifiers go to the proxy unchanged on every call.
 */
namespace MelleVan.Ft.Object.Interfaces.Siebel
{
    using System;
    using MelleVan.Ft;
    using MelleVan.Ft.Object;
    using MelleVan.Ft.Object.Interfaces;
    using MelleVan.Ft.Object.Map;
    using MelleVan.Ft.Object.Verification;
    using MelleVan.Ft.Recorder;
    using MelleVan.Ft.Script;
    using MelleVan.Ft.VP;
    
    
    public class SiebListTestObject : SiebTestObject
    {

        public const string CLASSNAME = "SiebList";

        public SiebListTestObject(SpyMappedTestObject mappedObject) : 
                base(mappedObject)
        {
        }

        public SiebListTestObject(SpyMappedTestObject mappedObject, TestObject anchor) : 
                base(mappedObject, anchor)
        {
        }

        public SiebListTestObject(SpyMappedTestObject mappedObject, TestObject anchor, long scriptCommandFlags) : 
                base(mappedObject, anchor, scriptCommandFlags)
        {
        }

        public SiebListTestObject(TestObjectReference ref_Renamed) : 
                base(ref_Renamed)
        {
        }

        public SiebListTestObject(TestObject obj) : 
                base(obj)
        {
        }

        /// <summary>
        /// Uses the name-only overload, so no argument array or descriptor is sent.
        /// </summary>
        public virtual void NextRowSet()
        {
            this.InvokeProxyWithGuiDelay("NextRowSet");
        }

        public virtual void LastRowSet()
        {
            this.InvokeProxyWithGuiDelay("LastRowSet");
        }

        public virtual void NextRow()
        {
            this.InvokeProxyWithGuiDelay("NextRow");
        }

        public virtual void PreviousRowSet()
        {
            this.InvokeProxyWithGuiDelay("PreviousRowSet");
        }

        public virtual void FirstRowSet()
        {
            this.InvokeProxyWithGuiDelay("FirstRowSet");
        }

        public virtual void PreviousRow()
        {
            this.InvokeProxyWithGuiDelay("PreviousRow");
        }

        public virtual void ClickHier()
        {
            this.InvokeProxyWithGuiDelay("ClickHier");
        }

        public virtual void ActivateRow(int RowId)
        {
            object[] objArray1;
            object[] objArray = new object[1];
            // RowId is boxed as an int to match "(I;)". Negative or out-of-range ids are not
            // checked here.
            objArray[0] = RowId;
            objArray1 = objArray;
            this.InvokeProxyWithGuiDelay("ActivateRow", "(I;)", objArray1);
        }

        public virtual bool IsRowExpanded(int RowId)
        {
            object[] objArray;
            object obj2;
            object[] objArray1 = new object[1];
            // The explicit object cast boxes RowId exactly as the implicit boxing in ActivateRow
            // does.
            objArray1[0] = (object)RowId;
            objArray = objArray1;
            obj2 = this.InvokeProxyWithGuiDelay("IsRowExpanded", "(I;)", objArray);
            // Unboxing to bool throws NullReferenceException if the proxy returns null and
            // InvalidCastException for any non-bool reply. A missing answer therefore never
            // becomes a default false.
            return ((bool)(obj2));
        }

        public virtual void DrillDownColumn(string ColumnName, int RowId)
        {
            object[] objArray1;
            object[] objArray = new object[2];
            // The column name goes first and the row id second, in the order "(L.String;I;)" lists
            // them. Reordering only one of the two would pair the values with the wrong types.
            objArray[0] = ColumnName;
            objArray[1] = RowId;
            objArray1 = objArray;
            this.InvokeProxyWithGuiDelay("DrillDownColumn", "(L.String;I;)", objArray1);
        }

        public virtual void AscendSort(string ColumnName)
        {
            object[] objArray1;
            object[] objArray = new object[1];
            objArray[0] = ColumnName;
            objArray1 = objArray;
            this.InvokeProxyWithGuiDelay("AscendSort", "(L.String;)", objArray1);
        }

        public virtual void DescendSort(string ColumnName)
        {
            object[] objArray1;
            object[] objArray = new object[1];
            objArray[0] = ColumnName;
            objArray1 = objArray;
            this.InvokeProxyWithGuiDelay("DescendSort", "(L.String;)", objArray1);
        }

        public virtual bool IsColumnExists(string ColumnName)
        {
            object[] objArray;
            object obj2;
            object[] objArray1 = new object[1];
            objArray1[0] = ColumnName;
            objArray = objArray1;
            obj2 = this.InvokeProxyWithGuiDelay("IsColumnExists", "(L.String;)", objArray);
            // Same bool unboxing as IsRowExpanded: a null or non-bool reply throws instead of
            // returning false.
            return ((bool)(obj2));
        }

        public virtual bool IsColumnDrillDown(string ColumnName)
        {
            object[] objArray;
            object obj2;
            object[] objArray1 = new object[1];
            objArray1[0] = ColumnName;
            objArray = objArray1;
            obj2 = this.InvokeProxyWithGuiDelay("IsColumnDrillDown", "(L.String;)", objArray);
            return ((bool)(obj2));
        }

        /// <summary>
        /// GetColumnRepositoryName, GetColumnUIName and GetColumnType differ only in the operation
        /// name they send. Each passes the column name alone and casts the reply to string.
        /// </summary>
        public virtual string GetColumnRepositoryName(string ColumnName)
        {
            object[] objArray;
            object obj2;
            object[] objArray1 = new object[1];
            objArray1[0] = ColumnName;
            objArray = objArray1;
            obj2 = this.InvokeProxyWithGuiDelay("GetColumnRepositoryName", "(L.String;)", objArray);
            return ((string)(obj2));
        }

        public virtual string GetColumnUIName(string ColumnName)
        {
            object[] objArray;
            object obj2;
            object[] objArray1 = new object[1];
            objArray1[0] = ColumnName;
            objArray = objArray1;
            obj2 = this.InvokeProxyWithGuiDelay("GetColumnUIName", "(L.String;)", objArray);
            return ((string)(obj2));
        }

        public virtual string GetColumnType(string ColumnName)
        {
            object[] objArray;
            object obj2;
            object[] objArray1 = new object[1];
            objArray1[0] = ColumnName;
            objArray = objArray1;
            obj2 = this.InvokeProxyWithGuiDelay("GetColumnType", "(L.String;)", objArray);
            return ((string)(obj2));
        }

        public virtual string GetColumnRepositoryNameByIndex(int ColumnName)
        {
            object[] objArray;
            object obj2;
            object[] objArray1 = new object[1];
            // The parameter called ColumnName is an int here. It is boxed as an int and sent with
            // "(I;)", not the string descriptor the other column queries use.
            objArray1[0] = ColumnName;
            objArray = objArray1;
            obj2 = this.InvokeProxyWithGuiDelay("GetColumnRepositoryNameByIndex", "(I;)", objArray);
            return ((string)(obj2));
        }

        public virtual string GetColumnSort(string ColumnName)
        {
            object[] objArray;
            object obj2;
            object[] objArray1 = new object[1];
            objArray1[0] = ColumnName;
            objArray = objArray1;
            obj2 = this.InvokeProxyWithGuiDelay("GetColumnSort", "(L.String;)", objArray);
            return ((string)(obj2));
        }

        public virtual void SelectRow(int RowNum, string SelectType)
        {
            object[] objArray1;
            object[] objArray = new object[2];
            // The row number comes before the selection type, matching "(I;L.String;)". This is
            // the reverse of the string-then-int order used by DrillDownColumn and GetCellText.
            objArray[0] = RowNum;
            objArray[1] = SelectType;
            objArray1 = objArray;
            this.InvokeProxyWithGuiDelay("SelectRow", "(I;L.String;)", objArray1);
        }

        public virtual string GetCellText(string ColumnName, int RowNum)
        {
            object[] objArray;
            object obj2;
            object[] objArray1 = new object[2];
            objArray1[0] = ColumnName;
            objArray1[1] = RowNum;
            objArray = objArray1;
            obj2 = this.InvokeProxyWithGuiDelay("GetCellText", "(L.String;I;)", objArray);
            // A null reply passes through the string cast as null, and any non-string reply throws
            // InvalidCastException.
            return ((string)(obj2));
        }

        /// <summary>
        /// Takes only a column name, with no row, and casts the reply to string like the other
        /// column queries.
        /// </summary>
        public virtual string GetTotalsValue(string ColumnName)
        {
            object[] objArray;
            object obj2;
            object[] objArray1 = new object[1];
            objArray1[0] = ColumnName;
            objArray = objArray1;
            obj2 = this.InvokeProxyWithGuiDelay("GetTotalsValue", "(L.String;)", objArray);
            return ((string)(obj2));
        }

        public virtual string GetActiveControlName()
        {
            // There are no arguments, so the name-only overload is used and its object reply is
            // cast straight to string.
            object obj2 = this.InvokeProxyWithGuiDelay("GetActiveControlName");
            return ((string)(obj2));
        }

        public virtual void SetActiveControl(string ControlRepName)
        {
            object[] objArray1;
            object[] objArray = new object[1];
            objArray[0] = ControlRepName;
            objArray1 = objArray;
            this.InvokeProxyWithGuiDelay("SetActiveControl", "(L.String;)", objArray1);
        }

        /// <summary>
        /// Unlike the methods above, this one and DoubleClick are not virtual, so a derived class
        /// can hide them but cannot override them.
        /// </summary>
        public void ToggleFrozenColumns(string columnRepName)
        {
            object[] objArray1;
            object[] objArray = new object[1];
            objArray[0] = columnRepName;
            objArray1 = objArray;
            this.InvokeProxyWithGuiDelay("ToggleFrozenColumns", "(L.String;)", objArray1);
        }

        public void DoubleClick( int rowNumber, string columnRepName)
        {
            object[] objArray1;
            object[] objArray = new object[2];
            // The row number goes first and the column repository name second, as "(I;L.String;)"
            // lists them.
            objArray[0] = rowNumber;
            objArray[1] = columnRepName;
            objArray1 = objArray;
            this.InvokeProxyWithGuiDelay("DoubleClick", "(I;L.String;)", objArray1);
        }
    }
}
