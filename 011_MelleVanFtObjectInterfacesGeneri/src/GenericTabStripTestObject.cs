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
   /// Interface to manipulate TabStrip object
   /// </summary>
   /// <remarks>
   /// This interface is for use with RFT version 8.6.0.7
   /// The interface may change in subsequent releases of RFT.
   /// </remarks>
   public class GenericTabStripTestObject : GuiSubitemTestObject
   {
      /// <summary>
      /// Each constructor only forwards to the matching GuiSubitemTestObject constructor. The
      /// overloads cover mapped objects with optional anchor and flags, references, and existing
      /// test objects.
      /// </summary>
      public GenericTabStripTestObject(MelleVan.Ft.Object.Map.SpyMappedTestObject mappedObject) : 
            base(mappedObject)
      {
      }

      public GenericTabStripTestObject(MelleVan.Ft.Object.Map.SpyMappedTestObject mappedObject, MelleVan.Ft.Object.TestObject anchor) : 
            base(mappedObject, anchor)
      {
      }

      public GenericTabStripTestObject(MelleVan.Ft.Object.Map.SpyMappedTestObject mappedObject, MelleVan.Ft.Object.TestObject anchor, long scriptCommandFlags) : 
            base(mappedObject, anchor, scriptCommandFlags)
      {
      }

      public GenericTabStripTestObject(MelleVan.Ft.Object.TestObjectReference reference) : 
            base(reference)
      {
      }

      public GenericTabStripTestObject(MelleVan.Ft.Object.TestObject obj) : 
            base(obj)
      {
      }

      /// <summary>
      /// Simulates a user clicking the next tab. 
      /// </summary>
      public void next()
      {
         // The string, not the C# method name, picks the proxy method, so renaming next does not
         // change what runs. No signature string is passed because the call takes no arguments.
         this.InvokeProxyWithGuiDelay("next");
      }

      /// <summary>
      /// Simulates a user clicking the previous tab. 
      /// </summary>
      public void prev()
      {
         // This works like next; only the proxy method name differs.
         this.InvokeProxyWithGuiDelay("prev");
      }
   }
}
