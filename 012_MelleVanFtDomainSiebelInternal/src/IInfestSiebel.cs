/*
 * Declares a COM-visible, IUnknown-based interface whose single method hands a site object,
 * expected to be a web browser, to the listener.
 */
using System.Runtime.InteropServices;

namespace MelleVan.Ft.Domain.Siebel.Internal
{
    /// <summary>
    /// IInfestSiebel Interface
    /// </summary>
    [
    ComVisible(true),
    Guid("C2D4E35C-0404-4a6f-93C4-3D78485192DB"),
    InterfaceType(ComInterfaceType.InterfaceIsIUnknown)
    ]
    public interface IInfestSiebel
    {
        void InfestSiebel([MarshalAs(UnmanagedType.IUnknown)] object site);

    }
}
