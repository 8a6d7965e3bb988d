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
   /// Interface to manipulate Tree object
   /// </summary>
   /// <remarks>
   /// This interface is for use with RFT version 8.6.0.7
   /// The interface may change in subsequent releases of RFT.
   /// </remarks>
   public class GenericTreeTestObject : GuiSubitemTestObject
   {
      /// <summary>
      /// Each constructor only forwards to the matching GuiSubitemTestObject constructor. No state
      /// is added here, so the class is defined by the proxy calls below.
      /// </summary>
      public GenericTreeTestObject(MelleVan.Ft.Object.Map.SpyMappedTestObject mappedObject) : 
            base(mappedObject)
      {
      }

      public GenericTreeTestObject(MelleVan.Ft.Object.Map.SpyMappedTestObject mappedObject, MelleVan.Ft.Object.TestObject anchor) : 
            base(mappedObject, anchor)
      {
      }

      public GenericTreeTestObject(MelleVan.Ft.Object.Map.SpyMappedTestObject mappedObject, MelleVan.Ft.Object.TestObject anchor, long scriptCommandFlags) : 
            base(mappedObject, anchor, scriptCommandFlags)
      {
      }

      public GenericTreeTestObject(MelleVan.Ft.Object.TestObjectReference reference) : 
            base(reference)
      {
      }

      public GenericTreeTestObject(MelleVan.Ft.Object.TestObject obj) : 
            base(obj)
      {
      }

      /// <summary>
      /// Selects the specified item. In this context we treat item and node as synonyms. 
      /// Click with subitem sends Subitem class parameter. For the Click the whole tree is 
      /// searched for an Item with the Text property set to path[n].item.text.
      /// </summary>
      /// <param name="Path">Subitem class determines which characteristic values from Item class 
      /// should be taken into account at the search.</param>
      public virtual void Click(MelleVan.Ft.Script.Subitem Path)
      {
         // The signature string declares one Subitem parameter and must agree with the one-element
         // argument array. Path is passed on unchecked.
         object ret = this.InvokeProxyWithGuiDelay("Click", "(L.script.Subitem;)", new object[] { Path });
      }

      /// <summary>
      /// Expands a tree item like if a user would click on ”+” sign in front. The name of 
      /// this method was changed because of a reserved word.
      /// </summary>
      /// <param name="path"> Searches for the specified path in the tree menu.</param>
      public virtual void expand(MelleVan.Ft.Script.Subitem path)
      {
         // The proxy name is capitalized while this C# method is lowercase. The string, not the
         // method name, selects the proxy method, so it must stay "Expand".
         object ret = this.InvokeProxyWithGuiDelay("Expand", "(L.script.Subitem;)", new object[] { path });
      }

      /// <summary>
      /// Collapses a tree item like if using mouse. The name of this method was changed 
      /// because of a reserved word.
      /// </summary>
      /// <param name="path">path Searches for the specified path in the tree menu.</param>
      public virtual void collapse(MelleVan.Ft.Script.Subitem path)
      {
         // As with expand, the proxy name "Collapse" is capitalized and differs from the C# method
         // name. Changing either one alone breaks the link.
         object ret = this.InvokeProxyWithGuiDelay("Collapse", "(L.script.Subitem;)", new object[] { path });
      }

      /// <summary>
      /// Fully expands the tree. If the tree is not completely expanded because data is 
      /// loaded with Ajax (Dojo tree) then it may not be fully expanded.
      /// </summary>
      public virtual void expandAllNodes()
      {
         // Unlike Expand and Collapse, this proxy name is lowercase and takes no arguments, so no
         // signature string is given. Nodes that load later may stay unexpanded, as the summary
         // notes.
         object ret = this.InvokeProxyWithGuiDelay("expandAllNodes");
      }

      /// <summary>
      /// Collapse the tree to its most small expression. If the tree is Ajax based (Dojo tree) 
      /// it is possible these nodes get loaded with Ajax after they are expanded but before they are collapsed. 
      /// This also means that these nodes will not be collapsed.
      /// </summary>
      public virtual void collapseAllNodes()
      {
         // Nodes that are loaded while this call runs may stay expanded. Nothing here waits or
         // retries beyond the proxy call itself.
         object ret = this.InvokeProxyWithGuiDelay("collapseAllNodes");
      }
   }
}
