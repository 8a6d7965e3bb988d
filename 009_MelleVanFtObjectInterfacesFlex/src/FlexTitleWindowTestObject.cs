/*
 * Wraps a title window for test scripts. Its five constructors forward to the container base
 * class. close sends a single call with no arguments to the proxy through the GUI-delay path.
 */
using System;
using MelleVan.Ft;
using MelleVan.Ft.Object;
using MelleVan.Ft.Object.Map;
using MelleVan.Ft.Vp;
using MelleVan.Ft.Script;

namespace MelleVan.Ft.Object.Interfaces.Flex
{
    /// <summary>
    /// API class for testing objects of type {com.rational.test.ft.rational_ft.FlexTitleWindow}.
    /// </summary>
    public class FlexTitleWindowTestObject :  FlexContainerTestObject
    {
        
        public FlexTitleWindowTestObject(MelleVan.Ft.Object.Map.SpyMappedTestObject mappedObject) : 
                base(mappedObject)
        {
        }
        
        public FlexTitleWindowTestObject(MelleVan.Ft.Object.Map.SpyMappedTestObject mappedObject, TestObject anchor) : 
                base(mappedObject, anchor)
        {
        }
        
        public FlexTitleWindowTestObject(MelleVan.Ft.Object.Map.SpyMappedTestObject mappedObject, TestObject anchor, long scriptCommandFlags) : 
                base(mappedObject, anchor, scriptCommandFlags)
        {
        }
        
        public FlexTitleWindowTestObject(TestObject obj) : 
                base(obj)
        {
        }
        
        /// <summary>
        /// This overload takes a TestObjectReference under the name obj. It is told apart from the
        /// TestObject overload above by its parameter type alone.
        /// </summary>
        public FlexTitleWindowTestObject(MelleVan.Ft.Object.TestObjectReference obj) : 
                base(obj)
        {
        }
        
        /// <summary>
        /// Clicks on the close button in the title bar.
        /// </summary>
        public virtual void close()
        {
            // No signature string or arguments are sent, so the proxy call carries only the method
            // name.
            this.InvokeProxyWithGuiDelay("close");
        }
    }
}
