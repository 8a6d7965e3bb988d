/*
 * Forwards text entry, popup opening and closing, key processing and several repository-name
 * lookups to the inherited InvokeProxyWithGuiDelay. For each call it builds an object array whose
 * element order matches the type descriptor passed with it. The lookups return the proxy's object
 * reply cast to int or string. OpenPopup and ClosePopup send no arguments and use the name-only
 * overload.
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
    
    
    public class SiebCurrencyTestObject : SiebTestObject
    {

        public const string CLASSNAME = "SiebCurrency";

        public SiebCurrencyTestObject(SpyMappedTestObject mappedObject) : 
                base(mappedObject)
        {
        }

        public SiebCurrencyTestObject(SpyMappedTestObject mappedObject, TestObject anchor) : 
                base(mappedObject, anchor)
        {
        }

        public SiebCurrencyTestObject(SpyMappedTestObject mappedObject, TestObject anchor, long scriptCommandFlags) : 
                base(mappedObject, anchor, scriptCommandFlags)
        {
        }

        public SiebCurrencyTestObject(TestObjectReference ref_Renamed) : 
                base(ref_Renamed)
        {
        }

        public SiebCurrencyTestObject(TestObject obj) : 
                base(obj)
        {
        }

        public virtual void SetText(string Text)
        {
            object[] objArray1;
            object[] objArray = new object[1];
            objArray[0] = Text;
            objArray1 = objArray;
            this.InvokeProxyWithGuiDelay("SetText", "(L.String;)", objArray1);
        }

        public virtual void OpenPopup()
        {
            this.InvokeProxyWithGuiDelay("OpenPopup");
        }

        public virtual void ClosePopup()
        {
            this.InvokeProxyWithGuiDelay("ClosePopup");
        }

        public virtual int GetClassCount(string ClassName)
        {
            object[] objArray;
            object obj2;
            object[] objArray1 = new object[1];
            objArray1[0] = ClassName;
            objArray = objArray1;
            obj2 = this.InvokeProxyWithGuiDelay("GetClassCount", "(L.String;)", objArray);
            // Unboxing to int needs the proxy to return a boxed int. A null reply throws
            // NullReferenceException, and a boxed value of another numeric type throws
            // InvalidCastException instead of being converted.
            return ((int)(obj2));
        }

        public virtual string GetRepositoryNameByIndex(string ClassName, int Index)
        {
            object[] objArray;
            object obj2;
            object[] objArray1 = new object[2];
            objArray1[0] = ClassName;
            // Index is boxed after ClassName to match "(L.String;I;)", a string followed by an
            // int. Changing the array order without changing the descriptor would pair each value
            // with the wrong type.
            objArray1[1] = Index;
            objArray = objArray1;
            obj2 = this.InvokeProxyWithGuiDelay("GetRepositoryNameByIndex", "(L.String;I;)", objArray);
            return ((string)(obj2));
        }

        public virtual string GetRepositoryName(string ClassName, string UIName)
        {
            object[] objArray;
            object obj2;
            object[] objArray1 = new object[2];
            objArray1[0] = ClassName;
            objArray1[1] = UIName;
            objArray = objArray1;
            // Both arguments are strings, so the descriptor lists the string entry twice. The
            // reply is cast to string and may be null.
            obj2 = this.InvokeProxyWithGuiDelay("GetRepositoryName", "(L.String;L.String;)", objArray);
            return ((string)(obj2));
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
