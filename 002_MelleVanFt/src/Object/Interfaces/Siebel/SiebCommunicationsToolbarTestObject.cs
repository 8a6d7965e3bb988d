/*
 * Exposes a set of button and work-item operations. Each one packs its argument into an object
 * array and forwards it, with a matching type descriptor, through the inherited
 * InvokeProxyWithGuiDelay. SetText, PerformAction, SelectWorkItem and ShowButtonTooltip discard
 * the proxy's reply, while GetButtonTooltip and GetButtonState cast the returned object to string.
 * The class keeps no state of its own, so every call is independent of the ones before it.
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
    
    
    public class SiebCommunicationsToolbarTestObject : SiebTestObject
    {

        public const string CLASSNAME = "SiebCommunicationsToolbar";

        public SiebCommunicationsToolbarTestObject(SpyMappedTestObject mappedObject) : 
                base(mappedObject)
        {
        }

        public SiebCommunicationsToolbarTestObject(SpyMappedTestObject mappedObject, TestObject anchor) : 
                base(mappedObject, anchor)
        {
        }

        public SiebCommunicationsToolbarTestObject(SpyMappedTestObject mappedObject, TestObject anchor, long scriptCommandFlags) : 
                base(mappedObject, anchor, scriptCommandFlags)
        {
        }

        public SiebCommunicationsToolbarTestObject(TestObjectReference ref_Renamed) : 
                base(ref_Renamed)
        {
        }

        public SiebCommunicationsToolbarTestObject(TestObject obj) : 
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

        public virtual string GetButtonTooltip(string ButtonName)
        {
            object[] objArray;
            object obj2;
            object[] objArray1 = new object[1];
            objArray1[0] = ButtonName;
            objArray = objArray1;
            // The proxy reply arrives as object. The string cast turns a null reply into null and
            // throws InvalidCastException for any non-string value.
            obj2 = this.InvokeProxyWithGuiDelay("GetButtonTooltip", "(L.String;)", objArray);
            return ((string)(obj2));
        }

        public virtual void PerformAction(string ButtonName)
        {
            object[] objArray1;
            object[] objArray = new object[1];
            objArray[0] = ButtonName;
            objArray1 = objArray;
            this.InvokeProxyWithGuiDelay("PerformAction", "(L.String;)", objArray1);
        }

        public virtual void SelectWorkItem(int Item)
        {
            object[] objArray1;
            object[] objArray = new object[1];
            // Item is boxed as an int, which is why this descriptor is "(I;)" rather than the
            // string form the other methods use.
            objArray[0] = Item;
            objArray1 = objArray;
            this.InvokeProxyWithGuiDelay("SelectWorkItem", "(I;)", objArray1);
        }

        public virtual string GetButtonState(string ButtonName)
        {
            object[] objArray;
            object obj2;
            object[] objArray1 = new object[1];
            objArray1[0] = ButtonName;
            objArray = objArray1;
            // Same path as GetButtonTooltip: one string goes out and the reply is cast to string,
            // so a null reply passes through as null.
            obj2 = this.InvokeProxyWithGuiDelay("GetButtonState", "(L.String;)", objArray);
            return ((string)(obj2));
        }

        public virtual void ShowButtonTooltip(string ButtonName)
        {
            object[] objArray1;
            object[] objArray = new object[1];
            objArray[0] = ButtonName;
            objArray1 = objArray;
            this.InvokeProxyWithGuiDelay("ShowButtonTooltip", "(L.String;)", objArray1);
        }
    }
}
