using System;
using MelleVan.Ft.Object;
using MelleVan.Ft.Object.Interfaces;
using MelleVan.Ft.Object.Map;
using TestObject = MelleVan.Ft.Object.TestObject;

namespace Com.MelleVan.Ft.Object.Interfaces.SapWebPortal
{
  
  /// <summary>
  /// Test-script wrapper for the portal's paginator. It has the same set of action names as the
  /// grid wrapper, but it is bound to its own proxy, so each action here reaches the paginator's
  /// buttons and not the grid's. Keep the two classes matched when adding an action, or scripts
  /// will find the action on one control and not the other.
  /// </summary>
  public class SapPaginatorTestObject : StatelessGuiSubitemTestObject
  {
    /// <summary>
    /// Initializes a new instance of the <see cref="T:Com.MelleVan.Ft.Object.Interfaces.SapWebPortal.SapPaginatorTestObject" /> class, which corresponds to the specified mapped object.
    /// </summary>
    /// <param name="mappedObject">Identifies the mapped object that corresponds to the run-time object.</param>
    public SapPaginatorTestObject(SpyMappedTestObject mappedObject)
      : base(mappedObject)
    {
    }

    /// <summary>
    ///  Initializes a new instance of the <see cref="T:Com.MelleVan.Ft.Object.Interfaces.SapWebPortal.SapPaginatorTestObject" /> class, which corresponds to the specified mapped object and has the specified anchor.
    /// </summary>
    /// <param name="mappedObject">Identifies the mapped object.</param>
    /// <param name="anchor">Identifies the Anchor object to use for dynamic retrieval attempts for the test object; a value of null indicates that no Anchor should be used.</param>
    public SapPaginatorTestObject(SpyMappedTestObject mappedObject, TestObject anchor)
      : base(mappedObject, anchor)
    {
    }

    /// <summary>
    ///  Initializes a new instance of the <see cref="T:Com.MelleVan.Ft.Object.Interfaces.SapWebPortal.SapPaginatorTestObject" /> class, which corresponds to the specified mapped object.
    /// </summary>
    /// <param name="mappedObject">Identifies the mapped object that corresponds to the run-time object.</param>
    /// <param name="anchor">Identifies the Anchor object to use for dynamic retrieval attempts for the test object; a value of null indicates that no Anchor should be used.</param>
    /// <param name="scriptCommandFlags">Identifies the command processing flags that should be associated with the object; a value of -1 indicates that the flags should be defaulted to low-level playback processing.</param>
    public SapPaginatorTestObject(SpyMappedTestObject mappedObject, TestObject anchor, long scriptCommandFlags)
      : base(mappedObject, anchor, scriptCommandFlags)
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="T:Com.MelleVan.Ft.Object.Interfaces.SapWebPortal.SapPaginatorTestObject" /> class, which has an empty test object reference.
    /// </summary>
    /// <param name="reference">Identifies the test object reference that corresponds to the run-time object.</param>
    public SapPaginatorTestObject(TestObjectReference reference) : base(reference)
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="T:Com.MelleVan.Ft.Object.Interfaces.SapWebPortal.SapPaginatorTestObject" /> class from another object.
    /// </summary>
    /// <param name="obj">Identifies the object to construct this object from.</param>
    public SapPaginatorTestObject(TestObject obj)
      : base(obj)
    {
    }

    /// <summary>
    /// Sends a click event to the horizontalNextItem button in the paginator.
    /// </summary>
    public void horizontalNextItem()
    {
      // Each action sends only its own method name through nameof, and the proxy must have a
      // matching method name. This keeps the name in step if the method is renamed, which a
      // literal string would not.
      this.InvokeProxyWithGuiDelay(nameof (horizontalNextItem));
    }

    /// <summary>
    /// Sends a click event to the horizontalNextPage button in the paginator.
    /// </summary>
    public void horizontalNextPage()
    {
      // The GUI delay is applied on every call, so repeated paging from a script is spaced out
      // rather than sent back to back.
      this.InvokeProxyWithGuiDelay(nameof (horizontalNextPage));
    }

    /// <summary>
    /// Sends a click event to the horizontalLastItem button in the paginator.
    /// </summary>
    public void horizontalLastItem()
    {
      this.InvokeProxyWithGuiDelay(nameof (horizontalLastItem));
    }

    /// <summary>
    /// Sends a click event to the horizontalPrevItem button in the paginator.
    /// </summary>
    public void horizontalPrevItem()
    {
      this.InvokeProxyWithGuiDelay(nameof (horizontalPrevItem));
    }

    /// <summary>
    /// Sends a click event to the horizontalPrevPage button in the paginator.
    /// </summary>
    public void horizontalPrevPage()
    {
      this.InvokeProxyWithGuiDelay(nameof (horizontalPrevPage));
    }

    /// <summary>
    /// Sends a click event to the horizontalFirstItem button in the paginator.
    /// </summary>
    public void horizontalFirstItem()
    {
      // With no arguments, the jump to the first item is left to the control itself; this wrapper
      // holds no paging state.
      this.InvokeProxyWithGuiDelay(nameof (horizontalFirstItem));
    }

    /// <summary>
    /// Sends a click event to the verticalNextItem button in the paginator.
    /// </summary>
    public void verticalNextItem()
    {
      this.InvokeProxyWithGuiDelay(nameof (verticalNextItem));
    }

    /// <summary>
    /// Sends a click event to the verticalNextPage button in the paginator.
    /// </summary>
    public void verticalNextPage()
    {
      this.InvokeProxyWithGuiDelay(nameof (verticalNextPage));
    }

    /// <summary>
    /// Sends a click event to the verticalLastItem button in the paginator.
    /// </summary>
    public void verticalLastItem()
    {
      this.InvokeProxyWithGuiDelay(nameof (verticalLastItem));
    }

    /// <summary>
    /// Sends a click event to the verticalPrevItem button in the paginator.
    /// </summary>
    public void verticalPrevItem()
    {
      this.InvokeProxyWithGuiDelay(nameof (verticalPrevItem));
    }

    /// <summary>
    /// Sends a click event to the verticalPrevPage button in the paginator.
    /// </summary>
    public void verticalPrevPage()
    {
      this.InvokeProxyWithGuiDelay(nameof (verticalPrevPage));
    }

    /// <summary>
    ///  Sends a click event to the verticalFirstItem button in the paginator.
    /// </summary>
    public void verticalFirstItem()
    {
      // The vertical actions match the horizontal ones one for one, and each is forwarded by name
      // in the same way.
      this.InvokeProxyWithGuiDelay(nameof (verticalFirstItem));
    }

    /// <summary>
    /// Sends a click event to the horizontalPageInputBox text box in the paginator.
    /// </summary>
    public void horizontalPageInputBox()
    {
      // This clicks the page input box to give it focus but sends no page number; the script has
      // to type the value after this call.
      this.InvokeProxyWithGuiDelay(nameof (horizontalPageInputBox));
    }

    /// <summary>
    /// Sends a click event to the verticalPageInputBox text box in the paginator.
    /// </summary>
    public void verticalPageInputBox()
    {
      // Focus-only click on the vertical box, matching the horizontal one.
      this.InvokeProxyWithGuiDelay(nameof (verticalPageInputBox));
    }
  }
}
