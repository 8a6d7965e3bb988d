/*
 * Declares a test-object type with no operations of its own. Its five constructors hand a mapped
 * object, an optional anchor and script command flags, a test-object reference, or an existing
 * test object straight to the SiebTestObject base. CLASSNAME holds the string "SiebInkData", and
 * all behaviour comes from the base class.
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
    
    
    public class SiebInkDataTestObject : SiebTestObject
    {

        public const string CLASSNAME = "SiebInkData";

        public SiebInkDataTestObject(SpyMappedTestObject mappedObject) : 
                base(mappedObject)
        {
        }

        public SiebInkDataTestObject(SpyMappedTestObject mappedObject, TestObject anchor) : 
                base(mappedObject, anchor)
        {
        }

        public SiebInkDataTestObject(SpyMappedTestObject mappedObject, TestObject anchor, long scriptCommandFlags) : 
                base(mappedObject, anchor, scriptCommandFlags)
        {
        }

        public SiebInkDataTestObject(TestObjectReference ref_Renamed) : 
                base(ref_Renamed)
        {
        }

        public SiebInkDataTestObject(TestObject obj) : 
                base(obj)
        {
        }
    }
}
