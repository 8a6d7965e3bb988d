/*
 * Forwards three operations to the inherited InvokeProxyWithGuiDelay. Select and IsExists send an
 * item name, and GetPDQByIndex sends an int index. Each builds a one-element object array whose
 * entry matches the type descriptor passed alongside, and the replies are cast to string or bool.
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
    
    
    public class SiebPDQTestObject : SiebTestObject
    {

        public const string CLASSNAME = "SiebPDQ";

        public SiebPDQTestObject(SpyMappedTestObject mappedObject) : 
                base(mappedObject)
        {
        }

        public SiebPDQTestObject(SpyMappedTestObject mappedObject, TestObject anchor) : 
                base(mappedObject, anchor)
        {
        }

        public SiebPDQTestObject(SpyMappedTestObject mappedObject, TestObject anchor, long scriptCommandFlags) : 
                base(mappedObject, anchor, scriptCommandFlags)
        {
        }

        public SiebPDQTestObject(TestObjectReference ref_Renamed) : 
                base(ref_Renamed)
        {
        }

        public SiebPDQTestObject(TestObject obj) : 
                base(obj)
        {
        }

        public virtual void Select(string ItemName)
        {
            object[] objArray1;
            object[] objArray = new object[1];
            objArray[0] = ItemName;
            objArray1 = objArray;
            this.InvokeProxyWithGuiDelay("Select", "(L.String;)", objArray1);
        }

        public virtual string GetPDQByIndex(int Index)
        {
            object[] objArray;
            object obj2;
            object[] objArray1 = new object[1];
            // Index is boxed as an int for "(I;)", and no bounds check happens here. A null reply
            // comes back as a null string.
            objArray1[0] = Index;
            objArray = objArray1;
            obj2 = this.InvokeProxyWithGuiDelay("GetPDQByIndex", "(I;)", objArray);
            return ((string)(obj2));
        }

        public virtual bool IsExists(string ItemName)
        {
            object[] objArray;
            object obj2;
            object[] objArray1 = new object[1];
            objArray1[0] = ItemName;
            objArray = objArray1;
            obj2 = this.InvokeProxyWithGuiDelay("IsExists", "(L.String;)", objArray);
            // Unboxing the reply to bool throws if the proxy returns null or a non-bool. This
            // method returns false only when the proxy itself returns false.
            return ((bool)(obj2));
        }
    }
}
