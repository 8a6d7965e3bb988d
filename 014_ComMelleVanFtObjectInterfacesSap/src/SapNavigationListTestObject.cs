using System;
using MelleVan.Ft.Object;
using MelleVan.Ft.Object.Interfaces;
using MelleVan.Ft.Object.Map;
using MelleVan.Ft.Script;
using TestObject = MelleVan.Ft.Object.TestObject;

namespace Com.MelleVan.Ft.Object.Interfaces.SapWebPortal
{
  
  /// <summary>
  /// Test-script wrapper for the portal's navigation list. It derives from GuiTestObject rather
  /// than StatelessGuiSubitemTestObject, so the click that targets an entry is the single overload
  /// declared below, which takes a Subitem.
  /// </summary>
  public class SapNavigationListTestObject : GuiTestObject
  {
    /// <summary>
    /// Initializes a new instance of the <see cref="T:Com.MelleVan.Ft.Object.Interfaces.SapWebPortal.SapNavigationListTestObject" /> class, which corresponds to the specified mapped object.
    /// </summary>
    /// <param name="mappedObject">Identifies the mapped object that corresponds to the run-time object.</param>
    public SapNavigationListTestObject(SpyMappedTestObject mappedObject)
      : base(mappedObject)
    {
    }

    /// <summary>
    ///  Initializes a new instance of the <see cref="T:Com.MelleVan.Ft.Object.Interfaces.SapWebPortal.SapNavigationListTestObject" /> class, which corresponds to the specified mapped object and has the specified anchor.
    /// </summary>
    /// <param name="mappedObject">Identifies the mapped object.</param>
    /// <param name="anchor">Identifies the Anchor object to use for dynamic retrieval attempts for the test object; a value of null indicates that no Anchor should be used.</param>
    public SapNavigationListTestObject(SpyMappedTestObject mappedObject, TestObject anchor)
      : base(mappedObject, anchor)
    {
    }

    /// <summary>
    ///  Initializes a new instance of the <see cref="T:Com.MelleVan.Ft.Object.Interfaces.SapWebPortal.SapNavigationListTestObject" /> class, which corresponds to the specified mapped object.
    /// </summary>
    /// <param name="mappedObject">Identifies the mapped object that corresponds to the run-time object.</param>
    /// <param name="anchor">Identifies the Anchor object to use for dynamic retrieval attempts for the test object; a value of null indicates that no Anchor should be used.</param>
    /// <param name="scriptCommandFlags">Identifies the command processing flags that should be associated with the object; a value of -1 indicates that the flags should be defaulted to low-level playback processing.</param>
    public SapNavigationListTestObject(SpyMappedTestObject mappedObject, TestObject anchor, long scriptCommandFlags)
      : base(mappedObject, anchor, scriptCommandFlags)
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="T:Com.MelleVan.Ft.Object.Interfaces.SapWebPortal.SapNavigationListTestObject" /> class, which has an empty test object reference.
    /// </summary>
    /// <param name="reference">Identifies the test object reference that corresponds to the run-time object.</param>
    public SapNavigationListTestObject(TestObjectReference reference) : base(reference)
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="T:Com.MelleVan.Ft.Object.Interfaces.SapWebPortal.SapNavigationListTestObject" /> class from another object.
    /// </summary>
    /// <param name="obj">Identifies the object to construct this object from.</param>
    public SapNavigationListTestObject(TestObject obj)
      : base(obj)
    {
    }

    /// <summary>
    /// Sends a click event to the navigation list box when given a subitem in the list.
    /// </summary>
    public void click(Subitem item)
    {
      // The signature string names the parameter type the proxy should resolve, so the call binds
      // to the click overload that takes a script Subitem. If it is left out or does not match,
      // the item argument cannot be matched to that overload. The item is passed as object to
      // satisfy the argument list, and is forwarded as it is, with no null check here.
      this.InvokeProxyWithGuiDelay(nameof (click), "(L.script.Subitem;)", (object) item);
    }

    /// <summary>
    /// Sends a click event to the navigation list to expand it.
    /// </summary>
    public void expand() => InvokeProxyWithGuiDelay(nameof (expand));

    /// <summary>
    /// Sends a click event to the navigation list to collapse it.
    /// </summary>
    public void collapse() => InvokeProxyWithGuiDelay(nameof (collapse));
  }
}
