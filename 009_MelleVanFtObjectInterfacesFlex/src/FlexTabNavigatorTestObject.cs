/*
 * Wraps a tab navigator control for test scripts. Every constructor hands its arguments to the
 * view-stack base class. The one action sends a tab selection to the proxy, along with the subitem
 * that names the tab.
 */
using System;
using MelleVan.Ft;
using MelleVan.Ft.Object;
using MelleVan.Ft.Object.Map;
using MelleVan.Ft.Script;
using MelleVan.Ft.Vp;

namespace MelleVan.Ft.Object.Interfaces.Flex
{
    /// <summary>
    /// API class for testing objects of type {com.rational.test.ft.rational_ft.FlexTabNavigator}.
    /// </summary>
    public class FlexTabNavigatorTestObject :  FlexViewStackTestObject
    {
        
        /// <summary>
        /// Each constructor overload passes its arguments unchanged to the matching base
        /// constructor and adds nothing of its own, so the class keeps no fields or extra state.
        /// </summary>
        public FlexTabNavigatorTestObject(MelleVan.Ft.Object.Map.SpyMappedTestObject mappedObject) : 
                base(mappedObject)
        {
        }
        
        public FlexTabNavigatorTestObject(MelleVan.Ft.Object.Map.SpyMappedTestObject mappedObject, TestObject anchor) : 
                base(mappedObject, anchor)
        {
        }
        
        public FlexTabNavigatorTestObject(MelleVan.Ft.Object.Map.SpyMappedTestObject mappedObject, TestObject anchor, long scriptCommandFlags) : 
                base(mappedObject, anchor, scriptCommandFlags)
        {
        }
        
        public FlexTabNavigatorTestObject(MelleVan.Ft.Object.TestObjectReference @ref) : 
                base(@ref)
        {
        }
        
        public FlexTabNavigatorTestObject(TestObject obj) : 
                base(obj)
        {
        }
        
        /// <summary>
        /// Selects the indicated tab.
        /// </summary>
        /// <param name="item"></param>
        public virtual void click(MelleVan.Ft.Script.Subitem item)
        {
            // The signature string declares exactly one script subitem argument, which matches the
            // single item passed after it; the proxy call is made through the GUI-delay variant.
            this.InvokeProxyWithGuiDelay("click", "(L.script.Subitem;)", item);
        }
    }
}
