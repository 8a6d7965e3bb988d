using System;
using MelleVan.Ft.Object;
using MelleVan.Ft.Object.Interfaces;
using MelleVan.Ft.Object.Map;
using TestObject = MelleVan.Ft.Object.TestObject;

namespace Com.MelleVan.Ft.Object.Interfaces.SapWebPortal
{
  /// <summary>
  /// Test-script wrapper for the portal's data grid, built on StatelessGuiSubitemTestObject. Every
  /// action method forwards only its own name to the proxy, so the proxy on the other side must
  /// expose a method with exactly that name; renaming a method here changes what is invoked.
  /// </summary>
  public class SapGridTestObject : StatelessGuiSubitemTestObject
  {
    /// <summary>
    /// Initializes a new instance of the <see cref="T:Com.MelleVan.Ft.Object.Interfaces.SapWebPortal.SapGridTestObject" /> class, which corresponds to the specified mapped object.
    /// </summary>
    /// <param name="mappedObject">Identifies the mapped object that corresponds to the run-time object.</param>
    public SapGridTestObject(SpyMappedTestObject mappedObject)
      : base(mappedObject)
    {
    }

    /// <summary>
    ///  Initializes a new instance of the <see cref="T:Com.MelleVan.Ft.Object.Interfaces.SapWebPortal.SapGridTestObject" /> class, which corresponds to the specified mapped object and has the specified anchor.
    /// </summary>
    /// <param name="mappedObject">Identifies the mapped object.</param>
    /// <param name="anchor">Identifies the Anchor object to use for dynamic retrieval attempts for the test object; a value of null indicates that no Anchor should be used.</param>
    public SapGridTestObject(SpyMappedTestObject mappedObject, TestObject anchor)
      : base(mappedObject, anchor)
    {
    }

    /// <summary>
    ///  Initializes a new instance of the <see cref="T:Com.MelleVan.Ft.Object.Interfaces.SapWebPortal.SapGridTestObject" /> class, which corresponds to the specified mapped object.
    /// </summary>
    /// <param name="mappedObject">Identifies the mapped object that corresponds to the run-time object.</param>
    /// <param name="anchor">Identifies the Anchor object to use for dynamic retrieval attempts for the test object; a value of null indicates that no Anchor should be used.</param>
    /// <param name="scriptCommandFlags">Identifies the command processing flags that should be associated with the object; a value of -1 indicates that the flags should be defaulted to low-level playback processing.</param>
    public SapGridTestObject(SpyMappedTestObject mappedObject, TestObject anchor, long scriptCommandFlags)
      : base(mappedObject, anchor, scriptCommandFlags)
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="T:Com.MelleVan.Ft.Object.Interfaces.SapWebPortal.SapGridTestObject" /> class, which has an empty test object reference.
    /// </summary>
    /// <param name="reference">Identifies the test object reference that corresponds to the run-time object.</param>
    public SapGridTestObject(TestObjectReference reference) : base(reference)
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="T:Com.MelleVan.Ft.Object.Interfaces.SapWebPortal.SapGridTestObject" /> class from another object.
    /// </summary>
    /// <param name="obj">Identifies the object to construct this object from.</param>
    public SapGridTestObject(TestObject obj)
      : base(obj)
    {
    }

    /// <summary>
    /// Sends a click event to the horizontalNextItem button in the grid.
    /// </summary>
    public void horizontalNextItem()
    {
      // nameof ties the proxy method name to this method's name, so the two stay in step under a
      // rename; a literal string could drift out of step without any compile error.
      this.InvokeProxyWithGuiDelay(nameof (horizontalNextItem));
    }

    /// <summary>
    /// Sends a click event to the horizontalNextPage button in the grid.
    /// </summary>
    public void horizontalNextPage()
    {
      // Each call goes through InvokeProxyWithGuiDelay rather than a plain proxy call, so scripts
      // wait out the standard GUI delay before the next step acts on a page that may still be
      // redrawing.
      this.InvokeProxyWithGuiDelay(nameof (horizontalNextPage));
    }

    /// <summary>
    /// Sends a click event to the horizontalLastItem button in the grid.
    /// </summary>
    public void horizontalLastItem()
    {
      // Takes no arguments, so the proxy is called with its zero-argument form; the grid decides
      // on its own which item counts as last.
      this.InvokeProxyWithGuiDelay(nameof (horizontalLastItem));
    }

    /// <summary>
    /// Sends a click event to the horizontalPrevItem button in the grid.
    /// </summary>
    public void horizontalPrevItem()
    {
      this.InvokeProxyWithGuiDelay(nameof (horizontalPrevItem));
    }

    /// <summary>
    /// Sends a click event to the horizontalPrevPage button in the grid.
    /// </summary>
    public void horizontalPrevPage()
    {
      this.InvokeProxyWithGuiDelay(nameof (horizontalPrevPage));
    }

    /// <summary>
    /// Sends a click event to the horizontalFirstItem button in the grid.
    /// </summary>
    public void horizontalFirstItem()
    {
      this.InvokeProxyWithGuiDelay(nameof (horizontalFirstItem));
    }

    /// <summary>
    /// Sends a click event to the verticalNextItem button in the grid.
    /// </summary>
    public void verticalNextItem()
    {
      this.InvokeProxyWithGuiDelay(nameof (verticalNextItem));
    }

    /// <summary>
    /// Sends a click event to the verticalNextPage button in the grid.
    /// </summary>
    public void verticalNextPage()
    {
      this.InvokeProxyWithGuiDelay(nameof (verticalNextPage));
    }

    /// <summary>
    /// Sends a click event to the verticalLastItem button in the grid.
    /// </summary>
    public void verticalLastItem()
    {
      this.InvokeProxyWithGuiDelay(nameof (verticalLastItem));
    }

    /// <summary>
    /// Sends a click event to the verticalPrevItem button in the grid.
    /// </summary>
    public void verticalPrevItem()
    {
      this.InvokeProxyWithGuiDelay(nameof (verticalPrevItem));
    }

    /// <summary>
    /// Sends a click event to the verticalPrevPage button in the grid.
    /// </summary>
    public void verticalPrevPage()
    {
      this.InvokeProxyWithGuiDelay(nameof (verticalPrevPage));
    }

    /// <summary>
    ///  Sends a click event to the verticalFirstItem button in the grid.
    /// </summary>
    public void verticalFirstItem()
    {
      // Vertical actions mirror the horizontal set one for one; a new direction button needs a
      // method here and a proxy method of the same name.
      this.InvokeProxyWithGuiDelay(nameof (verticalFirstItem));
    }

    /// <summary>
    /// Sends a click event to the horizontalPageInputBox text box in the grid.
    /// </summary>
    public void horizontalPageInputBox()
    {
      // This only clicks the page input box and passes no page number; entering a value has to be
      // done as a separate step after the click.
      this.InvokeProxyWithGuiDelay(nameof (horizontalPageInputBox));
    }

    /// <summary>
    /// Sends a click event to the verticalPageInputBox text box in the grid.
    /// </summary>
    public void verticalPageInputBox()
    {
      // Same rule as the horizontal input box: focus only, with no text sent.
      this.InvokeProxyWithGuiDelay(nameof (verticalPageInputBox));
    }
  }
}
