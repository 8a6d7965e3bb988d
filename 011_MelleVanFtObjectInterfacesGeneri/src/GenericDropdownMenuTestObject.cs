namespace MelleVan.Ft.Object.Interfaces.GenericHtmlSubDomain
{
   using System;
   using MelleVan.Ft;
   using MelleVan.Ft.Script;
   using MelleVan.Ft.Vp;
   using MelleVan.Ft.Object;
   using MelleVan.Ft.Object.Interfaces;
   using MelleVan.Ft.Object.Interfaces.Web;
   using MelleVan.Ft.Object.Interfaces.WPF;
   using MelleVan.Ft.Object.Interfaces.SAPGUI;
   using MelleVan.Ft.Object.Interfaces.SWT;
   using MelleVan.Ft.Object.Interfaces.SWF;
   using MelleVan.Ft.Object.Interfaces.Siebel;
   using MelleVan.Ft.Object.Interfaces.DOJO;
   using MelleVan.Ft.Object.Interfaces.JSF;
   using MelleVan.Ft.Object.Interfaces.SL;
   /// <summary>
   /// Interface to manipulate DropdownMenu object
   /// </summary>
   /// <remarks>
   /// This interface is for use with RFT version 8.6.0.7
   /// The interface may change in subsequent releases of RFT.
   /// </remarks>
   public class GenericDropdownMenuTestObject : GuiSubitemTestObject
   {
      /// <summary>
      /// Each constructor only forwards to the matching GuiSubitemTestObject constructor. No state
      /// is added, so all overloads give the same behavior once built.
      /// </summary>
      public GenericDropdownMenuTestObject(MelleVan.Ft.Object.Map.SpyMappedTestObject mappedObject) : 
            base(mappedObject)
      {
      }

      public GenericDropdownMenuTestObject(MelleVan.Ft.Object.Map.SpyMappedTestObject mappedObject, MelleVan.Ft.Object.TestObject anchor) : 
            base(mappedObject, anchor)
      {
      }

      public GenericDropdownMenuTestObject(MelleVan.Ft.Object.Map.SpyMappedTestObject mappedObject, MelleVan.Ft.Object.TestObject anchor, long scriptCommandFlags) : 
            base(mappedObject, anchor, scriptCommandFlags)
      {
      }

      public GenericDropdownMenuTestObject(MelleVan.Ft.Object.TestObjectReference reference) : 
            base(reference)
      {
      }

      public GenericDropdownMenuTestObject(MelleVan.Ft.Object.TestObject obj) : 
            base(obj)
      {
      }

      /// <summary>
      /// Selects the specified item. In this context we treat item and node as synonyms. 
      /// Click with subitem sends Subitem class parameter. For the Click the whole list is 
      /// searched for an Item with the Text property set to path[n].item.text.
      /// </summary>
      /// <param name="Path">Subitem class determines which characteristic values from Item class should be 
      /// taken into account at the search.</param>
      public virtual void Click(MelleVan.Ft.Script.Subitem Path)
      {
         // The signature string declares a single Subitem parameter and must agree with the
         // one-element argument array. Path is not checked here, so a null or unmatched path
         // reaches the proxy as given.
         object ret = this.InvokeProxyWithGuiDelay("Click", "(L.script.Subitem;)", new object[] { Path });
      }

      /// <summary>
      /// Hover an item. 
      /// </summary>
      /// <param name="Path">Subitem class determines which characteristic values from Item class 
      /// should be taken into account at the search.</param>
      public virtual void Hover(MelleVan.Ft.Script.Subitem Path)
      {
         // Hover uses the same signature string as Click, so one Subitem can be passed to either.
         // Only the proxy method name differs.
         object ret = this.InvokeProxyWithGuiDelay("Hover", "(L.script.Subitem;)", new object[] { Path });
      }
   }
}
