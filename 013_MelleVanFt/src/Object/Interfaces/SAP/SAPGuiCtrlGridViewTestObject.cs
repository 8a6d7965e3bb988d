/*
 * Gives test scripts typed calls on a grid control. Each method packs its arguments into an object
 * array and passes that array to the inherited InvokeProxyWithGuiDelay, together with a proxy
 * method name and a type-signature string. Any result is handed back to the caller. The class
 * keeps no fields, so any state that ties calls together, such as a current cell, is not held
 * here, and the calls carry no required order on this side. Getters cast the returned object
 * directly to their declared type, which can throw. The Find members convert softly instead: a
 * wrong type becomes null, or an empty array for the FindAll members.
 */
namespace MelleVan.Ft.Object.Interfaces.SAP {
    using System;
    using MelleVan.Ft;
    using MelleVan.Ft.Object;
    using MelleVan.Ft.Object.Interfaces;
    using MelleVan.Ft.Object.Interfaces.SAP;
    using MelleVan.Ft.Object.Map;
    using MelleVan.Ft.Script;
    using MelleVan.Ft.Vp;
    
    
    public class SAPGuiCtrlGridViewTestObject : GuiTestObject {
        
        /// <summary>
        /// Each constructor only forwards its arguments to the matching base constructor and sets
        /// up nothing else. A wrapper built from a mapped object, an anchor, flags, a reference or
        /// another test object therefore behaves the same in every method below.
        /// </summary>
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
        /// Forwards to the proxy's own Invoke member, not to a member named by method. The
        /// signature (L.String;) tells the proxy that the one argument it receives is a string.
        /// </summary>
        public override object Invoke(string method) {
            return this.InvokeProxyWithGuiDelay("Invoke", "(L.String;)", new object[] {
                        method});
        }
        
        /// <summary>
        /// The caller's args array travels as a single element of the outer array, which the
        /// [L.Object; part of the signature marks as an object array. For example, Invoke("x",
        /// "(I)", new object[] { 5 }) sends Invoke with three values: "x", "(I)" and the array
        /// holding 5.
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
        /// The rows are sent as one string and are not parsed here. Their layout is left to the
        /// receiving side, as with InsertRows, DuplicateRows and DeleteRows.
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
        
        /// <summary>
        /// Calls without arguments use the overload that takes only a name and sends no signature
        /// or array.
        /// </summary>
        public virtual void ClearSelection() {
            this.InvokeProxyWithGuiDelay("ClearSelection");
        }
        
        public virtual void DoubleClickCurrentCell() {
            this.InvokeProxyWithGuiDelay("DoubleClickCurrentCell");
        }
        
        public virtual void DoubleClick(int row, string column) {
            this.InvokeProxyWithGuiDelay("DoubleClick", "(IL.String;)", new object[] {
                        row,
                        column});
        }
        
        public virtual void SetCurrentCell(int row, string column) {
            this.InvokeProxyWithGuiDelay("SetCurrentCell", "(IL.String;)", new object[] {
                        row,
                        column});
        }
        
        /// <summary>
        /// Here the order is column first, then width, so the signature becomes (L.String;I).
        /// Reordering the array without changing the signature would send the values in the wrong
        /// slots.
        /// </summary>
        public virtual void SetColumnWidth(string column, int width) {
            this.InvokeProxyWithGuiDelay("SetColumnWidth", "(L.String;I)", new object[] {
                        column,
                        width});
        }
        
        public virtual void SelectToolbarMenuItem(string id) {
            this.InvokeProxyWithGuiDelay("SelectToolbarMenuItem", "(L.String;)", new object[] {
                        id});
        }
        
        public virtual void SelectionChanged() {
            this.InvokeProxyWithGuiDelay("SelectionChanged");
        }
        
        public virtual void SelectColumn(string column) {
            this.InvokeProxyWithGuiDelay("SelectColumn", "(L.String;)", new object[] {
                        column});
        }
        
        public virtual void SelectAll() {
            this.InvokeProxyWithGuiDelay("SelectAll");
        }
        
        public virtual void PressTotalRowCurrentCell() {
            this.InvokeProxyWithGuiDelay("PressTotalRowCurrentCell");
        }
        
        public virtual void PressTotalRow(int row, string column) {
            this.InvokeProxyWithGuiDelay("PressTotalRow", "(IL.String;)", new object[] {
                        row,
                        column});
        }
        
        public virtual void PressToolbarContextButton(string id) {
            this.InvokeProxyWithGuiDelay("PressToolbarContextButton", "(L.String;)", new object[] {
                        id});
        }
        
        public virtual void PressToolbarButton(string id) {
            this.InvokeProxyWithGuiDelay("PressToolbarButton", "(L.String;)", new object[] {
                        id});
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
            this.InvokeProxyWithGuiDelay("PressColumnHeader", "(L.String;)", new object[] {
                        column});
        }
        
        public virtual void PressButtonCurrentCell() {
            this.InvokeProxyWithGuiDelay("PressButtonCurrentCell");
        }
        
        public virtual void PressButton(int row, string column) {
            this.InvokeProxyWithGuiDelay("PressButton", "(IL.String;)", new object[] {
                        row,
                        column});
        }
        
        /// <summary>
        /// The three ints go out in the order fromRow, toRow, destRow, matching (III). Swapping two
        /// of them in the array would send different rows, and nothing here would raise an error.
        /// </summary>
        public virtual void MoveRows(int fromRow, int toRow, int destRow) {
            this.InvokeProxyWithGuiDelay("MoveRows", "(III)", new object[] {
                        fromRow,
                        toRow,
                        destRow});
        }
        
        /// <summary>
        /// The proxy is asked for ModifyCheckBox with a capital B, which differs from this method's
        /// name. The trailing Z marks check as a bool.
        /// </summary>
        public virtual void ModifyCheckbox(int row, string column, bool check) {
            this.InvokeProxyWithGuiDelay("ModifyCheckBox", "(IL.String;Z)", new object[] {
                        row,
                        column,
                        check});
        }
        
        /// <summary>
        /// Sends row, column and the new value as (IL.String;L.String;). The value travels as a
        /// string whatever the cell holds.
        /// </summary>
        public virtual void ModifyCell(int row, string column, string val) {
            this.InvokeProxyWithGuiDelay("ModifyCell", "(IL.String;L.String;)", new object[] {
                        row,
                        column,
                        val});
        }
        
        public virtual void InsertRows(string rows) {
            this.InvokeProxyWithGuiDelay("InsertRows", "(L.String;)", new object[] {
                        rows});
        }
        
        /// <summary>
        /// The returned object is cast straight to string. A result of another type throws
        /// InvalidCastException, while null comes back as null. GetToolbarButtonText and
        /// GetToolbarButtonId work the same way.
        /// </summary>
        public virtual string GetToolbarButtonType(int buttonPos) {
            return ((string)(this.InvokeProxyWithGuiDelay("GetToolbarButtonType", "(I)", new object[] {
                        buttonPos})));
        }
        
        public virtual string GetToolbarButtonText(int buttonPos) {
            return ((string)(this.InvokeProxyWithGuiDelay("GetToolbarButtonText", "(I)", new object[] {
                        buttonPos})));
        }
        
        public virtual string GetToolbarButtonId(int buttonPos) {
            return ((string)(this.InvokeProxyWithGuiDelay("GetToolbarButtonId", "(I)", new object[] {
                        buttonPos})));
        }
        
        /// <summary>
        /// Unboxing to bool means a null result throws NullReferenceException and a result of
        /// another type throws InvalidCastException. The same holds for the bool and int getters
        /// that follow.
        /// </summary>
        public virtual bool GetToolbarButtonEnabled(int buttonPos) {
            return ((bool)(this.InvokeProxyWithGuiDelay("GetToolbarButtonEnabled", "(I)", new object[] {
                        buttonPos})));
        }
        
        public virtual bool GetToolbarButtonChecked(int buttonPos) {
            return ((bool)(this.InvokeProxyWithGuiDelay("GetToolbarButtonChecked", "(I)", new object[] {
                        buttonPos})));
        }
        
        public virtual int GetRowTotalLevel(int row) {
            return ((int)(this.InvokeProxyWithGuiDelay("GetRowTotalLevel", "(I)", new object[] {
                        row})));
        }
        
        public virtual string GetDisplayedColumnTitle(string column) {
            return ((string)(this.InvokeProxyWithGuiDelay("GetDisplayedColumnTitle", "(L.String;)", new object[] {
                        column})));
        }
        
        /// <summary>
        /// Row and column go out as (IL.String;), and the cell content comes back cast to string,
        /// with null passed through.
        /// </summary>
        public virtual string GetCellValue(int row, string column) {
            return ((string)(this.InvokeProxyWithGuiDelay("GetCellValue", "(IL.String;)", new object[] {
                        row,
                        column})));
        }
        
        public virtual int GetColumnPosition(string column) {
            return ((int)(this.InvokeProxyWithGuiDelay("GetColumnPosition", "(L.String;)", new object[] {
                        column})));
        }
        
        public virtual string GetCellType(int row, string column) {
            return ((string)(this.InvokeProxyWithGuiDelay("GetCellType", "(IL.String;)", new object[] {
                        row,
                        column})));
        }
        
        public virtual bool GetCellCheckBoxChecked(int row, string column) {
            return ((bool)(this.InvokeProxyWithGuiDelay("GetCellCheckBoxChecked", "(IL.String;)", new object[] {
                        row,
                        column})));
        }
        
        public virtual int GetCellMaxLength(int row, string column) {
            return ((int)(this.InvokeProxyWithGuiDelay("GetCellMaxLength", "(IL.String;)", new object[] {
                        row,
                        column})));
        }
        
        public virtual bool GetCellChangeable(int row, string column) {
            return ((bool)(this.InvokeProxyWithGuiDelay("GetCellChangeable", "(IL.String;)", new object[] {
                        row,
                        column})));
        }
        
        public virtual void DuplicateRows(string rows) {
            this.InvokeProxyWithGuiDelay("DuplicateRows", "(L.String;)", new object[] {
                        rows});
        }
        
        public virtual void DeselectColumn(string column) {
            this.InvokeProxyWithGuiDelay("DeselectColumn", "(L.String;)", new object[] {
                        column});
        }
        
        public virtual void DeleteRows(string rows) {
            this.InvokeProxyWithGuiDelay("DeleteRows", "(L.String;)", new object[] {
                        rows});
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
            this.InvokeProxyWithGuiDelay("Click", "(IL.String;)", new object[] {
                        row,
                        column});
        }
        
        public virtual void ShowContextMenu() {
            this.InvokeProxyWithGuiDelay("ShowContextMenu");
        }
        
        public virtual void SelectContextMenuItem(string functionCode) {
            this.InvokeProxyWithGuiDelay("SelectContextMenuItem", "(L.String;)", new object[] {
                        functionCode});
        }
        
        /// <summary>
        /// Unlike most members of this class, this one is not virtual, so subclasses cannot
        /// override it. The same is true of SelectContextMenuByPosition, GetColumnName, the Find
        /// members, DumpState and Visualize.
        /// </summary>
        public void SelectContextMenuItemByText(string text) {
            this.InvokeProxyWithGuiDelay("SelectContextMenuItemByText", "(L.String;)", new object[] {
                        text});
        }
        
        /// <summary>
        /// The C# name leaves out Item, but the proxy is asked for SelectContextMenuItemByPosition.
        /// positionDesc goes through unparsed.
        /// </summary>
        public void SelectContextMenuByPosition(string positionDesc) {
            this.InvokeProxyWithGuiDelay("SelectContextMenuItemByPosition", "(L.String;)", new object[] {
                        positionDesc});
        }
        
        /// <summary>
        /// Maps a column title to a column name on the receiving side. The string cast passes null
        /// and throws on any other type.
        /// </summary>
        public string GetColumnName(string columnTitle) {
            return ((string)(this.InvokeProxyWithGuiDelay("GetColumnName", "(L.String;)", new object[] {
                        columnTitle})));
        }
        
        /// <summary>
        /// The as conversion turns any result that is not a TestObject, including null, into null
        /// instead of throwing. Callers must check for null.
        /// </summary>
        public TestObject FindByName(string name, string type) {
            return (this.InvokeProxyWithGuiDelay("FindByName", "(L.String;L.String;)", new object[] {
                        name,
                        type}) as TestObject);
        }
        
        /// <summary>
        /// raiseEx is sent on as a bool (Z), and whatever it changes happens on the receiving side.
        /// On this side, a result that is not a TestObject still becomes null.
        /// </summary>
        public TestObject FindById(string id, bool raiseEx) {
            return (this.InvokeProxyWithGuiDelay("FindById", "(L.String;Z)", new object[] {
                        id,
                        raiseEx}) as TestObject);
        }
        
        /// <summary>
        /// type is a long here, hence J in the signature rather than L.String; as in FindByName.
        /// </summary>
        public TestObject FindByNameEx(string name, long type) {
            return (this.InvokeProxyWithGuiDelay("FindByNameEx", "(L.String;J)", new object[] {
                        name,
                        type}) as TestObject);
        }
        
        public TestObject[] FindAllByName(string name, string type) {
            // found starts as an empty array, so a null or non-array result yields zero elements
            // rather than null. Only an actual TestObject[] replaces it.
            TestObject[] found = new TestObject[0];
            object result = this.InvokeProxyWithGuiDelay("FindAllByName", "(L.String;L.String;)", new object[] {
                        name,
                        type});
            if ((result is TestObject[])) {
                found = ((TestObject[])(result));
            }
            return found;
        }
        
        /// <summary>
        /// Same fallback as FindAllByName, with type sent as a long (J).
        /// </summary>
        public TestObject[] FindAllByNameEx(string name, long type) {
            TestObject[] found = new TestObject[0];
            object result = this.InvokeProxyWithGuiDelay("FindAllByNameEx", "(L.String;J)", new object[] {
                        name,
                        type});
            if ((result is TestObject[])) {
                found = ((TestObject[])(result));
            }
            return found;
        }
        
        public virtual void SetFocus() {
            this.InvokeProxyWithGuiDelay("SetFocus");
        }
        
        /// <summary>
        /// Unlike the FindAll members, this uses a direct cast with no fallback: null passes
        /// through as null, and any other type throws InvalidCastException.
        /// </summary>
        public TestObject[] DumpState(string innerObject) {
            return ((TestObject[])(this.InvokeProxyWithGuiDelay("DumpState", "(L.String;)", new object[] {
                        innerObject})));
        }
        
        /// <summary>
        /// on goes first as Z and innerObject second as a string, so the signature reads
        /// (ZL.String;). The bool result is unboxed and throws on null.
        /// </summary>
        public bool Visualize(bool on, string innerObject) {
            return ((bool)(this.InvokeProxyWithGuiDelay("Visualize", "(ZL.String;)", new object[] {
                        on,
                        innerObject})));
        }
    }
}
