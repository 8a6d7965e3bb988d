/*
 * Gives test scripts typed calls on an HTML viewer control. Each method builds an object array of
 * its arguments and passes it to the inherited InvokeProxyWithGuiDelay, together with a proxy
 * method name and a type-signature string. No fields are kept, so nothing on this side links one
 * call to the next. Menu items can be chosen by id, by text, by function code or by a position
 * description. The Find members turn unexpected results into null or an empty array, while
 * DumpState and Visualize cast directly.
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
    
    
    public class SAPGuiCtrlHTMLViewerTestObject : GuiTestObject {
        
        /// <summary>
        /// Each constructor only forwards its arguments to the matching base constructor and stores
        /// nothing.
        /// </summary>
        public SAPGuiCtrlHTMLViewerTestObject(SpyMappedTestObject mappedObject) : 
                base(mappedObject) {
        }
        
        public SAPGuiCtrlHTMLViewerTestObject(SpyMappedTestObject mappedObject, TestObject anchor) : 
                base(mappedObject, anchor) {
        }
        
        public SAPGuiCtrlHTMLViewerTestObject(SpyMappedTestObject mappedObject, TestObject anchor, long scriptCommandFlags) : 
                base(mappedObject, anchor, scriptCommandFlags) {
        }
        
        public SAPGuiCtrlHTMLViewerTestObject(TestObject obj) : 
                base(obj) {
        }
        
        public SAPGuiCtrlHTMLViewerTestObject(TestObjectReference obj) : 
                base(obj) {
        }
        
        public override object Invoke(string method) {
            return this.InvokeProxyWithGuiDelay("Invoke", "(L.String;)", new object[] {
                        method});
        }
        
        /// <summary>
        /// The caller's method name, signature and argument array are sent to the proxy's Invoke
        /// member. The args array is nested as one element, marked [L.Object; in the signature.
        /// </summary>
        public override object Invoke(string method, string methodSignature, object[] args) {
            return this.InvokeProxyWithGuiDelay("Invoke", "(L.String;L.String;[L.Object;)", new object[] {
                        method,
                        methodSignature,
                        args});
        }
        
        public virtual void ContextMenu() {
            this.InvokeProxyWithGuiDelay("ContextMenu");
        }
        
        /// <summary>
        /// Three strings are sent in the order frameName, postData, url, hence three L.String;
        /// entries. The array order has to stay in step with the parameter order the receiver
        /// expects.
        /// </summary>
        public virtual void SapEvent(string frameName, string postData, string url) {
            this.InvokeProxyWithGuiDelay("SapEvent", "(L.String;L.String;L.String;)", new object[] {
                        frameName,
                        postData,
                        url});
        }
        
        public virtual void ShowContextMenu() {
            this.InvokeProxyWithGuiDelay("ShowContextMenu");
        }
        
        public virtual void SelectMenuItem(string id) {
            this.InvokeProxyWithGuiDelay("SelectMenuItem", "(L.String;)", new object[] {
                        id});
        }
        
        public virtual void SelectMenuItemByText(string text) {
            this.InvokeProxyWithGuiDelay("SelectMenuItemByText", "(L.String;)", new object[] {
                        text});
        }
        
        public virtual void SelectContextMenuItem(string functionCode) {
            this.InvokeProxyWithGuiDelay("SelectContextMenuItem", "(L.String;)", new object[] {
                        functionCode});
        }
        
        /// <summary>
        /// Not virtual, and the proxy name includes Item even though this method's name leaves it
        /// out.
        /// </summary>
        public void SelectContextMenuByPosition(string positionDesc) {
            this.InvokeProxyWithGuiDelay("SelectContextMenuItemByPosition", "(L.String;)", new object[] {
                        positionDesc});
        }
        
        /// <summary>
        /// The as conversion yields null for any result that is not a TestObject, so callers must
        /// check for null.
        /// </summary>
        public TestObject FindByName(string name, string type) {
            return (this.InvokeProxyWithGuiDelay("FindByName", "(L.String;L.String;)", new object[] {
                        name,
                        type}) as TestObject);
        }
        
        /// <summary>
        /// raiseEx travels as a bool (Z), but a non-TestObject result still becomes null on this
        /// side.
        /// </summary>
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
        
        public TestObject[] FindAllByName(string name, string type) {
            // Starting from an empty array means a null or non-array result gives zero elements
            // instead of null.
            TestObject[] found = new TestObject[0];
            object result = this.InvokeProxyWithGuiDelay("FindAllByName", "(L.String;L.String;)", new object[] {
                        name,
                        type});
            if ((result is TestObject[])) {
                found = ((TestObject[])(result));
            }
            return found;
        }
        
        public TestObject[] FindAllByNameEx(string name, long type) {
            TestObject[] found = new TestObject[0];
            // Same fallback as FindAllByName, with type sent as a long (J).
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
        /// A direct cast with no fallback: null is returned as null, and any other type throws
        /// InvalidCastException.
        /// </summary>
        public TestObject[] DumpState(string innerObject) {
            return ((TestObject[])(this.InvokeProxyWithGuiDelay("DumpState", "(L.String;)", new object[] {
                        innerObject})));
        }
        
        /// <summary>
        /// The signature (ZL.String;) puts the bool before the string. Unboxing the result throws
        /// on null.
        /// </summary>
        public bool Visualize(bool on, string innerObject) {
            return ((bool)(this.InvokeProxyWithGuiDelay("Visualize", "(ZL.String;)", new object[] {
                        on,
                        innerObject})));
        }
    }
}
