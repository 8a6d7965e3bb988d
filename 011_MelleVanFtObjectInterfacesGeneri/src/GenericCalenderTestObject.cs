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
   /// Interface to manipulate Calender object
   /// </summary>
   /// <remarks>
   /// This interface is for use with RFT version 8.6.0.7
   /// The interface may change in subsequent releases of RFT.
   /// </remarks>
   public class GenericCalenderTestObject : GuiSubitemTestObject
   {
      /// <summary>
      /// Each constructor only forwards to the matching GuiSubitemTestObject constructor. The
      /// overloads let a script build this object from a mapped object (optionally with an anchor
      /// and command flags), from a reference, or from another test object.
      /// </summary>
      public GenericCalenderTestObject(MelleVan.Ft.Object.Map.SpyMappedTestObject mappedObject) : 
            base(mappedObject)
      {
      }

      public GenericCalenderTestObject(MelleVan.Ft.Object.Map.SpyMappedTestObject mappedObject, MelleVan.Ft.Object.TestObject anchor) : 
            base(mappedObject, anchor)
      {
      }

      public GenericCalenderTestObject(MelleVan.Ft.Object.Map.SpyMappedTestObject mappedObject, MelleVan.Ft.Object.TestObject anchor, long scriptCommandFlags) : 
            base(mappedObject, anchor, scriptCommandFlags)
      {
      }

      public GenericCalenderTestObject(MelleVan.Ft.Object.TestObjectReference reference) : 
            base(reference)
      {
      }

      public GenericCalenderTestObject(MelleVan.Ft.Object.TestObject obj) : 
            base(obj)
      {
      }

      /// <summary>
      /// Simulates a user clicking the next month button. 
      /// </summary>
      public void nextMonth()
      {
         // The string, not the C# method name, selects the proxy method, so it must stay in step
         // with the proxy's name. No signature or arguments are sent because the call takes none.
         this.InvokeProxyWithGuiDelay("nextMonth");
      }

      /// <summary>
      /// Simulates a user clicking the previous month button. 
      /// </summary>
      public void prevMonth()
      {
         // This works like nextMonth; only the proxy method name differs.
         this.InvokeProxyWithGuiDelay("prevMonth");
      }
   }
}
