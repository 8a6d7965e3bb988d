/*
 * Proxy that passes its constructor arguments unchanged to ControlProxy and returns null from
 * GetTestDataTypes.
 */
using System;
using System.Collections;
using MelleVan.Ft.Domain;

namespace MelleVan.Ft.Domain.Net.PB
{
    using Object = System.Object;
    class HProgressBarProxy : ControlProxy
    {
        public HProgressBarProxy(NetTestDomainImplementation domain, IChannel channel, Object theTestObject) : base(domain,channel,theTestObject)
        {
        }
        public override Hashtable GetTestDataTypes()
        {
            return null;
        }
    }
}
