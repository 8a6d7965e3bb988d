using System;
using MelleVan.Ft;
using MelleVan.Ft.Object;
using MelleVan.Ft.Object.Map;
using MelleVan.Ft.Script;
using MelleVan.Ft.Vp;

namespace MelleVan.Ft.Object.Interfaces.Flex
{
    /// <summary>
    /// API class for testing objects of type {com.rational.test.ft.rational_ft.FlexTree}.
    /// </summary>
    public class FlexTreeTestObject :  FlexListTestObject
    {
        
        /// <summary>
        /// The constructors only forward to FlexListTestObject, so list behaviour is inherited.
        /// Only expand, collapse and mouseScroll are added here.
        /// </summary>
        public FlexTreeTestObject(MelleVan.Ft.Object.Map.SpyMappedTestObject mappedObject) : 
                base(mappedObject)
        {
        }
        
        public FlexTreeTestObject(MelleVan.Ft.Object.Map.SpyMappedTestObject mappedObject, TestObject anchor) : 
                base(mappedObject, anchor)
        {
        }
        
        public FlexTreeTestObject(MelleVan.Ft.Object.Map.SpyMappedTestObject mappedObject, TestObject anchor, long scriptCommandFlags) : 
                base(mappedObject, anchor, scriptCommandFlags)
        {
        }
        
        public FlexTreeTestObject(MelleVan.Ft.Object.TestObjectReference @ref) : 
                base(@ref)
        {
        }
        
        public FlexTreeTestObject(TestObject obj) : 
                base(obj)
        {
        }
        
        /// <summary>
        /// Expends the tree node represented by path.
        /// </summary>
        /// <param name="path"></param>
        public virtual void expand(MelleVan.Ft.Script.Subitem path)
        {
            // A node is addressed by a Subitem path. Expand and collapse share the same
            // one-Subitem signature and differ only in the method name sent.
            this.InvokeProxyWithGuiDelay("expand", "(L.script.Subitem;)", path);
        }
        
        /// <summary>
        /// Collapses the tree node represented by path.
        /// </summary>
        /// <param name="path"></param>
        public virtual void collapse(MelleVan.Ft.Script.Subitem path)
        {
            this.InvokeProxyWithGuiDelay("collapse", "(L.script.Subitem;)", path);
        }
        
        /// <summary>
        /// Scrolls the contents of the tree by delta.
        /// </summary>
        /// <param name="delta"></param>
        public virtual void mouseScroll(int delta)
        {
            // The delta is sent as a plain int under signature "(I)". It is not range-checked
            // here, so zero or negative values reach the proxy unchanged.
            this.InvokeProxyWithGuiDelay("mouseScroll", "(I)", delta);
        }
    }
}
