using System;
using MelleVan.Ft;
using MelleVan.Ft.Object;
using MelleVan.Ft.Object.Map;
using MelleVan.Ft.Script;
using MelleVan.Ft.Vp;

namespace MelleVan.Ft.Object.Interfaces.Flex
{
    /// <summary>
    /// API class for testing objects of type {com.rational.test.ft.rational_ft.SparkRichEditableText}.
    /// </summary>
    public class SparkRichEditableTextTestObject :  FlexObjectTestObject
    {
        
        /// <summary>
        /// The constructors only forward to FlexObjectTestObject. Character positions below are
        /// given as Subitems rather than ints.
        /// </summary>
        public SparkRichEditableTextTestObject(MelleVan.Ft.Object.Map.SpyMappedTestObject mappedObject) : 
                base(mappedObject)
        {
        }
        
        public SparkRichEditableTextTestObject(MelleVan.Ft.Object.Map.SpyMappedTestObject mappedObject, TestObject anchor) : 
                base(mappedObject, anchor)
        {
        }
        
        public SparkRichEditableTextTestObject(MelleVan.Ft.Object.Map.SpyMappedTestObject mappedObject, TestObject anchor, long scriptCommandFlags) : 
                base(mappedObject, anchor, scriptCommandFlags)
        {
        }
        
        public SparkRichEditableTextTestObject(MelleVan.Ft.Object.TestObjectReference @ref) : 
                base(@ref)
        {
        }
        
        public SparkRichEditableTextTestObject(TestObject obj) : 
                base(obj)
        {
        }
        
        /// <summary>
        /// Clicks at the center of the character at character index.
        /// </summary>
        /// <param name="characterIndex"></param>
        public virtual void click(MelleVan.Ft.Script.Subitem characterIndex)
        {
            this.InvokeProxyWithGuiDelay("click", "(L.script.Subitem;)", characterIndex);
        }
        
        /// <summary>
        /// Change selected text.
        /// </summary>
        /// <param name="beginIndex"></param>
        /// <param name="endIndex"></param>
        public virtual void selectText(MelleVan.Ft.Script.Subitem beginIndex, MelleVan.Ft.Script.Subitem endIndex)
        {
            // The indices are sent begin first, then end, matching the two-Subitem signature.
            // Swapping the arguments swaps their roles on the proxy side.
            this.InvokeProxyWithGuiDelay("selectText", "(L.script.Subitem;L.script.Subitem;)", beginIndex, endIndex);
        }
        
        /// <summary>
        /// Get text.
        /// </summary>
        public virtual string getText()
        {
            object retVal = this.InvokeProxy("getText");
            // The cast yields null when the proxy returns null and throws InvalidCastException for
            // any non-string result.
            return ((string)(retVal));
        }
        
        /// <summary>
        /// Sets the text of the control.
        /// </summary>
        /// <param name="text"></param>
        public virtual void setText(string text)
        {
            // This uses InvokeProxy without the GUI delay, unlike click and selectText above.
            this.InvokeProxy("setText", "(L.String;)", text);
        }
    }
}
