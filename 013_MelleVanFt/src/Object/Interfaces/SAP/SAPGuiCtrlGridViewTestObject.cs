namespace MelleVan.Ft.Object.Interfaces.SAP {
    using System;
    using MelleVan.Ft;
    using MelleVan.Ft.Object;
    using MelleVan.Ft.Object.Interfaces;
    using MelleVan.Ft.Object.Interfaces.SAP;
    using MelleVan.Ft.Object.Map;
    using MelleVan.Ft.Script;
    using MelleVan.Ft.Vp;
    
    
    /// <summary>
    /// Proxy for a grid-view control. Every member forwards by name to InvokeProxyWithGuiDelay with
    /// a type signature and an argument array, and nothing is computed locally. The signature lists
    /// argument types in array order: "I" int, "Z" bool, "J" long, "L.String;" string, "[L.Object;"
    /// object array. Nothing here checks that the signature, array order and proxy method name
    /// agree.
    /// </summary>
    public class SAPGuiCtrlGridViewTestObject : GuiTestObject {
        
        public SAPGuiCtrlGridViewTestObject(SpyMappedTestObject mappedObject) : 
                base(mappedObject) {
        }
        
        public SAPGuiCtrlGridViewTestObject(SpyMappedTestObject mappedObject, TestObject anchor) : 
                base(mappedObject, anchor) {
        }
        
        public SAPGuiCtrlGridViewTestObject(SpyMappedTestObject mappedObject, TestObject anchor, long scriptCommandFlags) : 
                base(mappedObject, anchor, scriptCommandFlags) {
        }
        
        public SAPGuiCtrlGridViewTestObject(TestObjectReference obj) : 
                base(obj) {
        }
        
        public SAPGuiCtrlGridViewTestObject(TestObject obj) : 
                base(obj) {
        }
        
        /// <summary>
        /// Forwards to the proxy's own Invoke, so generic calls take the same delayed path as the
        /// typed members.
        /// </summary>
        public override object Invoke(string method) {
            return this.InvokeProxyWithGuiDelay("Invoke", "(L.String;)", new object[] {
                        method});
        }
        
        /// <summary>
        /// args travels as one element of the outer array, matching "[L.Object;". The proxy
        /// therefore always sees three arguments: an args of length 4 still gives an outer array of
        /// length 3.
        /// </summary>
        public override object Invoke(string method, string methodSignature, object[] args) {
            return this.InvokeProxyWithGuiDelay("Invoke", "(L.String;L.String;[L.Object;)", new object[] {
                        method,
                        methodSignature,
                        args});
        }
        
        public virtual void SetCurrentCellRow(int row) {
            this.InvokeProxyWithGuiDelay("SetCurrentCellRow", "(I)", new object[] {
                        row});
        }
        
        public virtual void SetCurrentCellColumn(string column) {
            this.InvokeProxyWithGuiDelay("SetCurrentCellColumn", "(L.String;)", new object[] {
                        column});
        }
        
        /// <summary>
        /// rows is passed through as one string, and no format is checked here. InsertRows,
        /// DuplicateRows and DeleteRows do the same.
        /// </summary>
        public virtual void SetSelectedRows(string rows) {
            this.InvokeProxyWithGuiDelay("SetSelectedRows", "(L.String;)", new object[] {
                        rows});
        }
        
        public virtual void SetFirstVisibleRow(int row) {
            this.InvokeProxyWithGuiDelay("SetFirstVisibleRow", "(I)", new object[] {
                        row});
        }
        
        public virtual void SetFirstVisibleColumn(string column) {
            this.InvokeProxyWithGuiDelay("SetFirstVisibleColumn", "(L.String;)", new object[] {
                        column});
        }
        
        public virtual void ClearSelection() {
            this.InvokeProxyWithGuiDelay("ClearSelection");
        }
        
        public virtual void DoubleClickCurrentCell() {
            this.InvokeProxyWithGuiDelay("DoubleClickCurrentCell");
        }
        
        /// <summary>
        /// row is boxed as an int and column stays a string, so "(IL.String;)" must list them in
        /// that order. SetCurrentCell, PressTotalRow, PressButton, Click and the cell getters use
        /// the same row/column layout.
        /// </summary>
        public virtual void DoubleClick(int row, string column) {
            object[] args_0;
            string signature_0;
            object[] tmp_0 = new object[2];
            tmp_0[0] = row;
            tmp_0[1] = column;
            args_0 = tmp_0;
            signature_0 = "(IL.String;)";
            this.InvokeProxyWithGuiDelay("DoubleClick", signature_0, args_0);
        }
        
        public virtual void SetCurrentCell(int row, string column) {
            object[] args_0;
            string signature_0;
            object[] tmp_1 = new object[2];
            tmp_1[0] = row;
            tmp_1[1] = column;
            args_0 = tmp_1;
            signature_0 = "(IL.String;)";
            this.InvokeProxyWithGuiDelay("SetCurrentCell", signature_0, args_0);
        }
        
        /// <summary>
        /// Column comes first and width second, so the signature is "(L.String;I)", the reverse of
        /// the row/column members.
        /// </summary>
        public virtual void SetColumnWidth(string column, int width) {
            object[] args_0;
            string signature_0;
            object[] tmp_2 = new object[2];
            tmp_2[0] = column;
            tmp_2[1] = width;
            args_0 = tmp_2;
            signature_0 = "(L.String;I)";
            this.InvokeProxyWithGuiDelay("SetColumnWidth", signature_0, args_0);
        }
        
        public virtual void SelectToolbarMenuItem(string id) {
            object[] args_0;
            string signature_0;
            object[] tmp_3 = new object[1];
            tmp_3[0] = id;
            args_0 = tmp_3;
            signature_0 = "(L.String;)";
            this.InvokeProxyWithGuiDelay("SelectToolbarMenuItem", signature_0, args_0);
        }
        
        public virtual void SelectionChanged() {
            this.InvokeProxyWithGuiDelay("SelectionChanged");
        }
        
        public virtual void SelectColumn(string column) {
            object[] args_0;
            string signature_0;
            object[] tmp_4 = new object[1];
            tmp_4[0] = column;
            args_0 = tmp_4;
            signature_0 = "(L.String;)";
            this.InvokeProxyWithGuiDelay("SelectColumn", signature_0, args_0);
        }
        
        public virtual void SelectAll() {
            this.InvokeProxyWithGuiDelay("SelectAll");
        }
        
        public virtual void PressTotalRowCurrentCell() {
            this.InvokeProxyWithGuiDelay("PressTotalRowCurrentCell");
        }
        
        public virtual void PressTotalRow(int row, string column) {
            object[] args_0;
            string signature_0;
            object[] tmp_5 = new object[2];
            tmp_5[0] = row;
            tmp_5[1] = column;
            args_0 = tmp_5;
            signature_0 = "(IL.String;)";
            this.InvokeProxyWithGuiDelay("PressTotalRow", signature_0, args_0);
        }
        
        public virtual void PressToolbarContextButton(string id) {
            object[] args_0;
            string signature_0;
            object[] tmp_6 = new object[1];
            tmp_6[0] = id;
            args_0 = tmp_6;
            signature_0 = "(L.String;)";
            this.InvokeProxyWithGuiDelay("PressToolbarContextButton", signature_0, args_0);
        }
        
        public virtual void PressToolbarButton(string id) {
            object[] args_0;
            string signature_0;
            object[] tmp_7 = new object[1];
            tmp_7[0] = id;
            args_0 = tmp_7;
            signature_0 = "(L.String;)";
            this.InvokeProxyWithGuiDelay("PressToolbarButton", signature_0, args_0);
        }
        
        public virtual void PressF4() {
            this.InvokeProxyWithGuiDelay("PressF4");
        }
        
        public virtual void PressF1() {
            this.InvokeProxyWithGuiDelay("PressF1");
        }
        
        public virtual void PressEnter() {
            this.InvokeProxyWithGuiDelay("PressEnter");
        }
        
        public virtual void PressColumnHeader(string column) {
            object[] args_0;
            string signature_0;
            object[] tmp_8 = new object[1];
            tmp_8[0] = column;
            args_0 = tmp_8;
            signature_0 = "(L.String;)";
            this.InvokeProxyWithGuiDelay("PressColumnHeader", signature_0, args_0);
        }
        
        public virtual void PressButtonCurrentCell() {
            this.InvokeProxyWithGuiDelay("PressButtonCurrentCell");
        }
        
        public virtual void PressButton(int row, string column) {
            object[] args_0;
            string signature_0;
            object[] tmp_9 = new object[2];
            tmp_9[0] = row;
            tmp_9[1] = column;
            args_0 = tmp_9;
            signature_0 = "(IL.String;)";
            this.InvokeProxyWithGuiDelay("PressButton", signature_0, args_0);
        }
        
        /// <summary>
        /// The three ints are sent by position as fromRow, toRow, destRow. Swapping any two still
        /// matches "(III)", so the signature cannot reveal an order mistake.
        /// </summary>
        public virtual void MoveRows(int fromRow, int toRow, int destRow) {
            object[] args_0;
            string signature_0;
            object[] tmp_10 = new object[3];
            tmp_10[0] = fromRow;
            tmp_10[1] = toRow;
            tmp_10[2] = destRow;
            args_0 = tmp_10;
            signature_0 = "(III)";
            this.InvokeProxyWithGuiDelay("MoveRows", signature_0, args_0);
        }
        
        /// <summary>
        /// The proxy is called as "ModifyCheckBox", which differs in case from this method's name,
        /// so renaming the method leaves the called name unchanged. check goes as a boxed bool
        /// under "Z".
        /// </summary>
        public virtual void ModifyCheckbox(int row, string column, bool check) {
            object[] args_0;
            string signature_0;
            object[] tmp_11 = new object[3];
            tmp_11[0] = row;
            tmp_11[1] = column;
            tmp_11[2] = check;
            args_0 = tmp_11;
            signature_0 = "(IL.String;Z)";
            this.InvokeProxyWithGuiDelay("ModifyCheckBox", signature_0, args_0);
        }
        
        public virtual void ModifyCell(int row, string column, string val) {
            object[] args_0;
            string signature_0;
            object[] tmp_12 = new object[3];
            tmp_12[0] = row;
            tmp_12[1] = column;
            tmp_12[2] = val;
            args_0 = tmp_12;
            signature_0 = "(IL.String;L.String;)";
            this.InvokeProxyWithGuiDelay("ModifyCell", signature_0, args_0);
        }
        
        public virtual void InsertRows(string rows) {
            object[] args_0;
            string signature_0;
            object[] tmp_13 = new object[1];
            tmp_13[0] = rows;
            args_0 = tmp_13;
            signature_0 = "(L.String;)";
            this.InvokeProxyWithGuiDelay("InsertRows", signature_0, args_0);
        }
        
        /// <summary>
        /// The (string) cast passes a null result through and throws InvalidCastException on a
        /// non-string result.
        /// </summary>
        public virtual string GetToolbarButtonType(int buttonPos) {
            object[] args_0;
            string signature_0;
            object[] tmp_14 = new object[1];
            tmp_14[0] = buttonPos;
            args_0 = tmp_14;
            signature_0 = "(I)";
            return ((string)(this.InvokeProxyWithGuiDelay("GetToolbarButtonType", signature_0, args_0)));
        }
        
        public virtual string GetToolbarButtonText(int buttonPos) {
            object[] args_0;
            string signature_0;
            object[] tmp_15 = new object[1];
            tmp_15[0] = buttonPos;
            args_0 = tmp_15;
            signature_0 = "(I)";
            return ((string)(this.InvokeProxyWithGuiDelay("GetToolbarButtonText", signature_0, args_0)));
        }
        
        public virtual string GetToolbarButtonId(int buttonPos) {
            object[] args_0;
            string signature_0;
            object[] tmp_16 = new object[1];
            tmp_16[0] = buttonPos;
            args_0 = tmp_16;
            signature_0 = "(I)";
            return ((string)(this.InvokeProxyWithGuiDelay("GetToolbarButtonId", signature_0, args_0)));
        }
        
        /// <summary>
        /// Unboxing with (bool) throws NullReferenceException on a null result and
        /// InvalidCastException on any other boxed type.
        /// </summary>
        public virtual bool GetToolbarButtonEnabled(int buttonPos) {
            object[] args_0;
            string signature_0;
            object[] tmp_17 = new object[1];
            tmp_17[0] = buttonPos;
            args_0 = tmp_17;
            signature_0 = "(I)";
            return ((bool)(this.InvokeProxyWithGuiDelay("GetToolbarButtonEnabled", signature_0, args_0)));
        }
        
        public virtual bool GetToolbarButtonChecked(int buttonPos) {
            object[] args_0;
            string signature_0;
            object[] tmp_18 = new object[1];
            tmp_18[0] = buttonPos;
            args_0 = tmp_18;
            signature_0 = "(I)";
            return ((bool)(this.InvokeProxyWithGuiDelay("GetToolbarButtonChecked", signature_0, args_0)));
        }
        
        /// <summary>
        /// (int) unboxing needs exactly a boxed int. A boxed long or short from the proxy throws
        /// InvalidCastException instead of converting.
        /// </summary>
        public virtual int GetRowTotalLevel(int row) {
            object[] args_0;
            string signature_0;
            object[] tmp_19 = new object[1];
            tmp_19[0] = row;
            args_0 = tmp_19;
            signature_0 = "(I)";
            return ((int)(this.InvokeProxyWithGuiDelay("GetRowTotalLevel", signature_0, args_0)));
        }
        
        public virtual string GetDisplayedColumnTitle(string column) {
            object[] args_0;
            string signature_0;
            object[] tmp_20 = new object[1];
            tmp_20[0] = column;
            args_0 = tmp_20;
            signature_0 = "(L.String;)";
            return ((string)(this.InvokeProxyWithGuiDelay("GetDisplayedColumnTitle", signature_0, args_0)));
        }
        
        public virtual string GetCellValue(int row, string column) {
            object[] args_0;
            string signature_0;
            object[] tmp_21 = new object[2];
            tmp_21[0] = row;
            tmp_21[1] = column;
            args_0 = tmp_21;
            signature_0 = "(IL.String;)";
            return ((string)(this.InvokeProxyWithGuiDelay("GetCellValue", signature_0, args_0)));
        }
        
        public virtual int GetColumnPosition(string column) {
            object[] args_0;
            string signature_0;
            object[] tmp_22 = new object[1];
            tmp_22[0] = column;
            args_0 = tmp_22;
            signature_0 = "(L.String;)";
            return ((int)(this.InvokeProxyWithGuiDelay("GetColumnPosition", signature_0, args_0)));
        }
        
        public virtual string GetCellType(int row, string column) {
            object[] args_0;
            string signature_0;
            object[] tmp_23 = new object[2];
            tmp_23[0] = row;
            tmp_23[1] = column;
            args_0 = tmp_23;
            signature_0 = "(IL.String;)";
            return ((string)(this.InvokeProxyWithGuiDelay("GetCellType", signature_0, args_0)));
        }
        
        public virtual bool GetCellCheckBoxChecked(int row, string column) {
            object[] args_0;
            string signature_0;
            object[] tmp_24 = new object[2];
            tmp_24[0] = row;
            tmp_24[1] = column;
            args_0 = tmp_24;
            signature_0 = "(IL.String;)";
            return ((bool)(this.InvokeProxyWithGuiDelay("GetCellCheckBoxChecked", signature_0, args_0)));
        }
        
        public virtual int GetCellMaxLength(int row, string column) {
            object[] args_0;
            string signature_0;
            object[] tmp_25 = new object[2];
            tmp_25[0] = row;
            tmp_25[1] = column;
            args_0 = tmp_25;
            signature_0 = "(IL.String;)";
            return ((int)(this.InvokeProxyWithGuiDelay("GetCellMaxLength", signature_0, args_0)));
        }
        
        public virtual bool GetCellChangeable(int row, string column) {
            object[] args_0;
            string signature_0;
            object[] tmp_26 = new object[2];
            tmp_26[0] = row;
            tmp_26[1] = column;
            args_0 = tmp_26;
            signature_0 = "(IL.String;)";
            return ((bool)(this.InvokeProxyWithGuiDelay("GetCellChangeable", signature_0, args_0)));
        }
        
        public virtual void DuplicateRows(string rows) {
            object[] args_0;
            string signature_0;
            object[] tmp_27 = new object[1];
            tmp_27[0] = rows;
            args_0 = tmp_27;
            signature_0 = "(L.String;)";
            this.InvokeProxyWithGuiDelay("DuplicateRows", signature_0, args_0);
        }
        
        public virtual void DeselectColumn(string column) {
            object[] args_0;
            string signature_0;
            object[] tmp_28 = new object[1];
            tmp_28[0] = column;
            args_0 = tmp_28;
            signature_0 = "(L.String;)";
            this.InvokeProxyWithGuiDelay("DeselectColumn", signature_0, args_0);
        }
        
        public virtual void DeleteRows(string rows) {
            object[] args_0;
            string signature_0;
            object[] tmp_29 = new object[1];
            tmp_29[0] = rows;
            args_0 = tmp_29;
            signature_0 = "(L.String;)";
            this.InvokeProxyWithGuiDelay("DeleteRows", signature_0, args_0);
        }
        
        public virtual void CurrentCellMoved() {
            this.InvokeProxyWithGuiDelay("CurrentCellMoved");
        }
        
        public virtual void ContextMenu() {
            this.InvokeProxyWithGuiDelay("ContextMenu");
        }
        
        public virtual void ClickCurrentCell() {
            this.InvokeProxyWithGuiDelay("ClickCurrentCell");
        }
        
        public virtual void Click(int row, string column) {
            object[] args_0;
            string signature_0;
            object[] tmp_30 = new object[2];
            tmp_30[0] = row;
            tmp_30[1] = column;
            args_0 = tmp_30;
            signature_0 = "(IL.String;)";
            this.InvokeProxyWithGuiDelay("Click", signature_0, args_0);
        }
        
        public virtual void ShowContextMenu() {
            this.InvokeProxyWithGuiDelay("ShowContextMenu");
        }
        
        public virtual void SelectContextMenuItem(string functionCode) {
            this.InvokeProxyWithGuiDelay("SelectContextMenuItem", "(L.String;)", new object[] {
                        functionCode});
        }
        
        public void SelectContextMenuItemByText(string text) {
            this.InvokeProxyWithGuiDelay("SelectContextMenuItemByText", "(L.String;)", new object[] {
                        text});
        }
        
        /// <summary>
        /// The C# name omits "Item", but the proxy is called as "SelectContextMenuItemByPosition".
        /// </summary>
        public void SelectContextMenuByPosition(string positionDesc) {
            this.InvokeProxyWithGuiDelay("SelectContextMenuItemByPosition", "(L.String;)", new object[] {
                        positionDesc});
        }
        
        public string GetColumnName(string columnTitle) {
            return ((string)(this.InvokeProxyWithGuiDelay("GetColumnName", "(L.String;)", new object[] {
                        columnTitle})));
        }
        
        /// <summary>
        /// The as-cast turns any result that is not a TestObject, including null, into null instead
        /// of throwing.
        /// </summary>
        public TestObject FindByName(string name, string type) {
            return (this.InvokeProxyWithGuiDelay("FindByName", "(L.String;L.String;)", new object[] {
                        name,
                        type}) as TestObject);
        }
        
        /// <summary>
        /// raiseEx is forwarded under "Z". Whatever the proxy does when nothing matches, a
        /// non-TestObject result comes back here as null.
        /// </summary>
        public TestObject FindById(string id, bool raiseEx) {
            return (this.InvokeProxyWithGuiDelay("FindById", "(L.String;Z)", new object[] {
                        id,
                        raiseEx}) as TestObject);
        }
        
        /// <summary>
        /// type is a long sent as "J". Narrowing it to int would mean changing the signature to "I"
        /// as well.
        /// </summary>
        public TestObject FindByNameEx(string name, long type) {
            return (this.InvokeProxyWithGuiDelay("FindByNameEx", "(L.String;J)", new object[] {
                        name,
                        type}) as TestObject);
        }
        
        /// <summary>
        /// Never returns null: a null or non-array result yields an empty array. A returned array
        /// is handed on as the same instance.
        /// </summary>
        public TestObject[] FindAllByName(string name, string type) {
            TestObject[] dummyFindByNameRet = new TestObject[0];
            object result = this.InvokeProxyWithGuiDelay("FindAllByName", "(L.String;L.String;)", new object[] {
                        name,
                        type});
            if ((result is TestObject[])) {
                dummyFindByNameRet = ((TestObject[])(result));
            }
            return dummyFindByNameRet;
        }
        
        /// <summary>
        /// Same empty-array fallback as FindAllByName, with type sent as a long under "J".
        /// </summary>
        public TestObject[] FindAllByNameEx(string name, long type) {
            TestObject[] dummyFindByNameRet = new TestObject[0];
            object result = this.InvokeProxyWithGuiDelay("FindAllByNameEx", "(L.String;J)", new object[] {
                        name,
                        type});
            if ((result is TestObject[])) {
                dummyFindByNameRet = ((TestObject[])(result));
            }
            return dummyFindByNameRet;
        }
        
        public virtual void SetFocus() {
            this.InvokeProxyWithGuiDelay("SetFocus");
        }
        
        /// <summary>
        /// Unlike the Find members, this uses a direct cast. Null comes back as null, and any other
        /// non-array result throws InvalidCastException.
        /// </summary>
        public TestObject[] DumpState(string innerObject) {
            return ((TestObject[])(this.InvokeProxyWithGuiDelay("DumpState", "(L.String;)", new object[] {
                        innerObject})));
        }
        
        /// <summary>
        /// on precedes innerObject, so the signature starts with "Z". A null result throws when
        /// unboxed to bool.
        /// </summary>
        public bool Visualize(bool on, string innerObject) {
            return ((bool)(this.InvokeProxyWithGuiDelay("Visualize", "(ZL.String;)", new object[] {
                        on,
                        innerObject})));
        }
    }
}
