/*
 * Dual COM interface whose one method returns the recording and submission provider.
 */
namespace MelleVan.Ft.Domain.Siebel
{
    using System;
    using System.Runtime.InteropServices;

    [Guid("1512474A-07AA-43c7-8D3A-394599F50500"), InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface ISiebelCASListener
    {
        ISiebelCASInfoProvider GetCASInfoProvider();
    }
}
