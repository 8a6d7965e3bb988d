/*
 * Wraps a mapped or referenced test object and exposes four operations. Each one forwards an
 * operation name, plus any argument, to the inherited InvokeProxyWithGuiDelay and ignores whatever
 * comes back. All five constructors pass their arguments straight to the SiebTestObject base, and
 * this class adds no fields of its own.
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
    
    
    public class SiebCheckboxTestObject : SiebTestObject
    {

        public const string CLASSNAME = "SiebCheckbox";

        public SiebCheckboxTestObject(SpyMappedTestObject mappedObject) : 
                base(mappedObject)
        {
        }

        public SiebCheckboxTestObject(SpyMappedTestObject mappedObject, TestObject anchor) : 
                base(mappedObject, anchor)
        {
        }

        public SiebCheckboxTestObject(SpyMappedTestObject mappedObject, TestObject anchor, long scriptCommandFlags) : 
                base(mappedObject, anchor, scriptCommandFlags)
        {
        }

        public SiebCheckboxTestObject(TestObjectReference ref_Renamed) : 
                base(ref_Renamed)
        {
        }

        public SiebCheckboxTestObject(TestObject obj) : 
                base(obj)
        {
        }

        public virtual void SetOn()
        {
            this.InvokeProxyWithGuiDelay("SetOn");
        }

        public virtual void SetOff()
        {
            this.InvokeProxyWithGuiDelay("SetOff");
        }

        public virtual void SetIndeterminate()
        {
            this.InvokeProxyWithGuiDelay("SetIndeterminate");
        }

        public virtual void ProcessKey(string KeyName)
        {
            object[] objArray1;
            // The key name is boxed into a one-element array whose order must match the descriptor
            // "(L.String;)" passed beside it. A null KeyName is put into the array as is and is
            // not rejected here.
            object[] objArray = new object[1];
            objArray[0] = KeyName;
            objArray1 = objArray;
            this.InvokeProxyWithGuiDelay("ProcessKey", "(L.String;)", objArray1);
        }
    }
}
