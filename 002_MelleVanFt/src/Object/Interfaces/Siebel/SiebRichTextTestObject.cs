/*
 * Declares a test-object type whose only operation, SetText, forwards one string through the
 * inherited InvokeProxyWithGuiDelay under the name "SetText" with the descriptor "(L.String;)".
 * The five constructors pass their arguments unchanged to the SiebTestObject base, and the class
 * adds no fields.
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
    
    
    public class SiebRichTextTestObject : SiebTestObject
    {

        public const string CLASSNAME = "SiebRichText";

        public SiebRichTextTestObject(SpyMappedTestObject mappedObject) : 
                base(mappedObject)
        {
        }

        public SiebRichTextTestObject(SpyMappedTestObject mappedObject, TestObject anchor) : 
                base(mappedObject, anchor)
        {
        }

        public SiebRichTextTestObject(SpyMappedTestObject mappedObject, TestObject anchor, long scriptCommandFlags) : 
                base(mappedObject, anchor, scriptCommandFlags)
        {
        }

        public SiebRichTextTestObject(TestObjectReference ref_Renamed) : 
                base(ref_Renamed)
        {
        }

        public SiebRichTextTestObject(TestObject obj) : 
                base(obj)
        {
        }

        public virtual void SetText(string Text)
        {
            object[] objArray1;
            // A null Text is placed in the array as is, and the reply from the call is discarded.
            object[] objArray = new object[1];
            objArray[0] = Text;
            objArray1 = objArray;
            this.InvokeProxyWithGuiDelay("SetText", "(L.String;)", objArray1);
        }
    }
}
