/*
 * Gives test scripts typed calls on a text-edit control and builds on TextGuiTestObject rather
 * than GuiTestObject. Each method forwards a proxy name, a type-signature string and its arguments
 * to the inherited InvokeProxyWithGuiDelay, then casts any result to the declared type. Besides
 * the menu, search and state calls it shares with the other wrappers, it adds selection by index
 * range, reading and writing of numbered unprotected text parts, and control of the first visible
 * line. No fields are kept, so the class imposes no order of calls.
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
    
    
    public class SAPGuiCtrlTextEditTestObject : TextGuiTestObject {
        
        /// <summary>
        /// Each constructor only forwards its arguments to the matching base constructor and sets
        /// up nothing else.
        /// </summary>
        public SAPGuiCtrlTextEditTestObject(SpyMappedTestObject mappedObject) : 
                base(mappedObject) {
        }
        
        public SAPGuiCtrlTextEditTestObject(SpyMappedTestObject mappedObject, TestObject anchor) : 
                base(mappedObject, anchor) {
        }
        
        public SAPGuiCtrlTextEditTestObject(SpyMappedTestObject mappedObject, TestObject anchor, long scriptCommandFlags) : 
                base(mappedObject, anchor, scriptCommandFlags) {
        }
        
        public SAPGuiCtrlTextEditTestObject(TestObjectReference obj) : 
                base(obj) {
        }
        
        public SAPGuiCtrlTextEditTestObject(TestObject obj) : 
                base(obj) {
        }
        
        public override object Invoke(string method) {
            return this.InvokeProxyWithGuiDelay("Invoke", "(L.String;)", new object[] {
                        method});
        }
        
        /// <summary>
        /// Sends the caller's method name, signature and argument array to the proxy's Invoke
        /// member. The array is nested as a single element, marked [L.Object; in the signature.
        /// </summary>
        public override object Invoke(string method, string methodSignature, object[] args) {
            return this.InvokeProxyWithGuiDelay("Invoke", "(L.String;L.String;[L.Object;)", new object[] {
                        method,
                        methodSignature,
                        args});
        }
        
        /// <summary>
        /// start and end go out as two ints, (II), in that order. Their meaning as positions is
        /// defined on the receiving side.
        /// </summary>
        public virtual void SetSelectionIndexes(int start, int end) {
            this.InvokeProxyWithGuiDelay("SetSelectionIndexes", "(II)", new object[] {
                        start,
                        end});
        }
        
        /// <summary>
        /// part is an int index sent as I. The string cast returns null as null and throws on any
        /// other type.
        /// </summary>
        public virtual string GetUnprotectedTextPart(int part) {
            return ((string)(this.InvokeProxyWithGuiDelay("GetUnprotectedTextPart", "(I)", new object[] {
                        part})));
        }
        
        /// <summary>
        /// part and text go out as (IL.String;), and the proxy's bool answer is unboxed. A null
        /// result throws NullReferenceException.
        /// </summary>
        public virtual bool SetUnprotectedTextPart(int part, string text) {
            return ((bool)(this.InvokeProxyWithGuiDelay("SetUnprotectedTextPart", "(IL.String;)", new object[] {
                        part,
                        text})));
        }
        
        /// <summary>
        /// The file name is forwarded as a plain string, and no file is opened or checked here.
        /// </summary>
        public virtual void SingleFileDropped(string filename) {
            this.InvokeProxyWithGuiDelay("SingleFileDropped", "(L.String;)", new object[] {
                        filename});
        }
        
        public virtual void PressF1() {
            this.InvokeProxyWithGuiDelay("PressF1");
        }
        
        public virtual void PressF4() {
            this.InvokeProxyWithGuiDelay("PressF4");
        }
        
        public virtual void SelectContextMenuItem(string functionCode) {
            this.InvokeProxyWithGuiDelay("SelectContextMenuItem", "(L.String;)", new object[] {
                        functionCode});
        }
        
        /// <summary>
        /// Not virtual, like the other Find, DumpState, Visualize and menu-by-position members of
        /// this class.
        /// </summary>
        public void SelectContextMenuItemByText(string text) {
            this.InvokeProxyWithGuiDelay("SelectContextMenuItemByText", "(L.String;)", new object[] {
                        text});
        }
        
        /// <summary>
        /// The proxy name includes Item even though this method's name leaves it out.
        /// </summary>
        public void SelectContextMenuByPosition(string positionDesc) {
            this.InvokeProxyWithGuiDelay("SelectContextMenuItemByPosition", "(L.String;)", new object[] {
                        positionDesc});
        }
        
        /// <summary>
        /// Any result that is not a TestObject, including null, becomes null through the as
        /// conversion.
        /// </summary>
        public TestObject FindByName(string name, string type) {
            return (this.InvokeProxyWithGuiDelay("FindByName", "(L.String;L.String;)", new object[] {
                        name,
                        type}) as TestObject);
        }
        
        public TestObject FindById(string id, bool raiseEx) {
            return (this.InvokeProxyWithGuiDelay("FindById", "(L.String;Z)", new object[] {
                        id,
                        raiseEx}) as TestObject);
        }
        
        public TestObject FindByNameEx(string name, long type) {
            return (this.InvokeProxyWithGuiDelay("FindByNameEx", "(L.String;J)", new object[] {
                        name,
                        type}) as TestObject);
        }
        
        /// <summary>
        /// found starts empty, so a null or non-array result returns zero elements rather than
        /// null.
        /// </summary>
        public TestObject[] FindAllByName(string name, string type) {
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
        /// A direct cast with no fallback: null passes through, and any other type throws
        /// InvalidCastException.
        /// </summary>
        public TestObject[] DumpState(string innerObject) {
            return ((TestObject[])(this.InvokeProxyWithGuiDelay("DumpState", "(L.String;)", new object[] {
                        innerObject})));
        }
        
        public bool Visualize(bool on, string innerObject) {
            return ((bool)(this.InvokeProxyWithGuiDelay("Visualize", "(ZL.String;)", new object[] {
                        on,
                        innerObject})));
        }
        
        /// <summary>
        /// The line number is sent as a string, although GetFirstVisibleLine returns it as an int.
        /// </summary>
        public void SetFirstVisibleLine(string lineNumber) {
            this.InvokeProxyWithGuiDelay("SetFirstVisibleLine", "(L.String;)V", new object[] {
                        lineNumber});
        }
        
        /// <summary>
        /// Uses the name-only overload with no signature and unboxes the result to int. A null
        /// result throws NullReferenceException, and a result of another type throws
        /// InvalidCastException.
        /// </summary>
        public int GetFirstVisibleLine() {
            return ((int)(this.InvokeProxyWithGuiDelay("GetFirstVisibleLine")));
        }
    }
}
