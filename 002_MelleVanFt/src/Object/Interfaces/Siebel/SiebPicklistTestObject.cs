/*
 * Forwards five single-argument operations to the inherited InvokeProxyWithGuiDelay: selecting or
 * testing an item by name, setting text, reading an item by index, and processing a key. Each call
 * packs its argument into an object array matched by a type descriptor. The two queries cast the
 * reply to string or bool.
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
    
    
    public class SiebPicklistTestObject : SiebTestObject
    {

        public const string CLASSNAME = "SiebPicklist";

        public SiebPicklistTestObject(SpyMappedTestObject mappedObject) : 
                base(mappedObject)
        {
        }

        public SiebPicklistTestObject(SpyMappedTestObject mappedObject, TestObject anchor) : 
                base(mappedObject, anchor)
        {
        }

        public SiebPicklistTestObject(SpyMappedTestObject mappedObject, TestObject anchor, long scriptCommandFlags) : 
                base(mappedObject, anchor, scriptCommandFlags)
        {
        }

        public SiebPicklistTestObject(TestObjectReference ref_Renamed) : 
                base(ref_Renamed)
        {
        }

        public SiebPicklistTestObject(TestObject obj) : 
                base(obj)
        {
        }

        /// <summary>
        /// Select and SetText both send one string, and only the operation name tells the proxy
        /// which one to perform.
        /// </summary>
        public virtual void Select(string LOVItem)
        {
            object[] objArray1;
            object[] objArray = new object[1];
            objArray[0] = LOVItem;
            objArray1 = objArray;
            this.InvokeProxyWithGuiDelay("Select", "(L.String;)", objArray1);
        }

        public virtual void SetText(string Text)
        {
            object[] objArray1;
            object[] objArray = new object[1];
            objArray[0] = Text;
            objArray1 = objArray;
            this.InvokeProxyWithGuiDelay("SetText", "(L.String;)", objArray1);
        }

        public virtual string GetItemByIndex(int Index)
        {
            object[] objArray;
            object obj2;
            object[] objArray1 = new object[1];
            // The int index is boxed for "(I;)" and not range-checked. A null reply comes back as
            // null.
            objArray1[0] = Index;
            objArray = objArray1;
            obj2 = this.InvokeProxyWithGuiDelay("GetItemByIndex", "(I;)", objArray);
            return ((string)(obj2));
        }

        public virtual bool IsExists(string LOVItem)
        {
            object[] objArray;
            object obj2;
            object[] objArray1 = new object[1];
            objArray1[0] = LOVItem;
            objArray = objArray1;
            obj2 = this.InvokeProxyWithGuiDelay("IsExists", "(L.String;)", objArray);
            // Unboxing throws NullReferenceException on a null reply and InvalidCastException on a
            // non-bool one. False is returned only when the proxy returns false.
            return ((bool)(obj2));
        }

        public virtual void ProcessKey(string KeyName)
        {
            object[] objArray1;
            object[] objArray = new object[1];
            objArray[0] = KeyName;
            objArray1 = objArray;
            this.InvokeProxyWithGuiDelay("ProcessKey", "(L.String;)", objArray1);
        }
    }
}
