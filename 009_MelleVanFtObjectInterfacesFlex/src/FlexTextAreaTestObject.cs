/*
 * Drives a text area control from test scripts by sending each call to the proxy as a method name,
 * a type signature string and the arguments. Input and click actions go through the GUI-delay
 * variant, while getText, getSelectedText and setText call InvokeProxy directly. Several methods
 * are aliases: both type overloads send inputKeys, and input sends inputChars, so each behaves the
 * same as its counterpart.
 */
using System;
using System.Drawing;
using MelleVan.Ft;
using MelleVan.Ft.Object;
using MelleVan.Ft.Object.Map;
using MelleVan.Ft.Vp;

namespace MelleVan.Ft.Object.Interfaces.Flex
{
    /// <summary>
    /// API class for testing objects of type {com.rational.test.ft.rational_ft.FlexTextArea}.
    /// </summary>
    public class FlexTextAreaTestObject :  FlexScrollBaseTestObject
    {
        
        /// <summary>
        /// The constructors only forward to the scroll-base class, and the type keeps no state of
        /// its own.
        /// </summary>
        public FlexTextAreaTestObject(MelleVan.Ft.Object.Map.SpyMappedTestObject mappedObject) : 
                base(mappedObject)
        {
        }
        
        public FlexTextAreaTestObject(MelleVan.Ft.Object.Map.SpyMappedTestObject mappedObject, TestObject anchor) : 
                base(mappedObject, anchor)
        {
        }
        
        public FlexTextAreaTestObject(MelleVan.Ft.Object.Map.SpyMappedTestObject mappedObject, TestObject anchor, long scriptCommandFlags) : 
                base(mappedObject, anchor, scriptCommandFlags)
        {
        }
        
        public FlexTextAreaTestObject(MelleVan.Ft.Object.TestObjectReference @ref) : 
                base(@ref)
        {
        }
        
        public FlexTextAreaTestObject(TestObject obj) : 
                base(obj)
        {
        }
        
        public virtual void inputChars(string text)
        {
            this.InvokeProxyWithGuiDelay("inputChars", "(L.String;)", text);
        }
        
        public virtual void selectText(System.Drawing.Point point)
        {
            this.InvokeProxyWithGuiDelay("selectText", "(L.Point;)", point);
        }
        
        public virtual void inputKeys(string keyCode)
        {
            this.InvokeProxyWithGuiDelay("inputKeys", "(L.String;)", keyCode);
        }
        
        public virtual void inputKeys(string keyCode, int keyModifier)
        {
            this.InvokeProxyWithGuiDelay("inputKeys", "(L.String;I)", keyCode, keyModifier);
        }
        
        public virtual void type(string keyCode)
        {
            this.InvokeProxyWithGuiDelay("inputKeys", "(L.String;)", keyCode);
        }
        
        public virtual void type(string keyCode, int keyModifier)
        {
            this.InvokeProxyWithGuiDelay("inputKeys", "(L.String;I)", keyCode, keyModifier);
        }
        
        public virtual void click()
        {
            // With no signature or argument, this call selects the parameterless click rather than
            // the Point overload below.
            this.InvokeProxyWithGuiDelay("click");
        }
        
        public virtual void click(System.Drawing.Point pt)
        {
            this.InvokeProxyWithGuiDelay("click", "(L.Point;)", pt);
        }
        
        public virtual string getText()
        {
            object retVal = this.InvokeProxy("getText");
            // The cast throws InvalidCastException if the proxy returns a value that is not a
            // string, while a null result comes back as null.
            return ((string)(retVal));
        }
        
        public virtual void setText(string text)
        {
            this.InvokeProxy("setText", "(L.String;)", text);
        }
        
        public virtual string getSelectedText()
        {
            object retVal = this.InvokeProxy("getSelectedText");
            // This follows the same cast rule as getText: null passes through, and any other
            // non-string result throws.
            return ((string)(retVal));
        }
        
        public virtual void input(string text)
        {
            this.InvokeProxyWithGuiDelay("inputChars", "(L.String;)", text);
        }
    }
}
