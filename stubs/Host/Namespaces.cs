// Stand-in for the host test tool: namespaces that the parts import and of which they use nothing.
// Each holds one marker type so that the parts' using directives resolve.
// (MelleVan.Ft.Exception is left out on purpose: a namespace of that name would take the name
// Exception from System.Exception in every MelleVan.Ft.* file.)
namespace ZenbeRo.Util { public sealed class NamespaceMarker { } }
namespace MelleVan.Ft { public sealed class NamespaceMarker { } }
namespace MelleVan.Ft.Log { public sealed class NamespaceMarker { } }
namespace MelleVan.Ft.Value { public sealed class NamespaceMarker { } }
namespace MelleVan.Ft.Wrappings { public sealed class NamespaceMarker { } }
namespace MelleVan.Ft.Async { public sealed class NamespaceMarker { } }
namespace MelleVan.Ft.Datapool { public sealed class NamespaceMarker { } }
namespace MelleVan.Ft.Applet { public sealed class NamespaceMarker { } }
namespace MelleVan.Ft.Io { public sealed class NamespaceMarker { } }
namespace MelleVan.Ft.Valid { public sealed class NamespaceMarker { } }
namespace MelleVan.Ft.Object.Interfaces.GUI { public sealed class NamespaceMarker { } }
namespace MelleVan.Ft.Object.Interfaces.Web { public sealed class NamespaceMarker { } }
namespace MelleVan.Ft.Object.Interfaces.WPF { public sealed class NamespaceMarker { } }
namespace MelleVan.Ft.Object.Interfaces.SAPGUI { public sealed class NamespaceMarker { } }
namespace MelleVan.Ft.Object.Interfaces.SWT { public sealed class NamespaceMarker { } }
namespace MelleVan.Ft.Object.Interfaces.SWF { public sealed class NamespaceMarker { } }
namespace MelleVan.Ft.Object.Interfaces.Siebel { public sealed class NamespaceMarker { } }
namespace MelleVan.Ft.Object.Interfaces.DOJO { public sealed class NamespaceMarker { } }
namespace MelleVan.Ft.Object.Interfaces.JSF { public sealed class NamespaceMarker { } }
namespace MelleVan.Ft.Object.Interfaces.SL { public sealed class NamespaceMarker { } }
