/*
 * Presents a SAP GUI custom control to the test framework as a container proxy. It reports fixed
 * object and test-object class names and the role "GuiCustomControl", logs when it is created, and
 * answers false to ShouldBeMapped; everything else comes from SAPGuiVContainerProxy.
 */
using System;
using MelleVan.Ft;
using MelleVan.Ft.Network;
using MelleVan.Ft.Object;
using MelleVan.Ft.Object.Interfaces;
using MelleVan.Ft.Vp;
using MelleVan.Ft.Script;
using MelleVan.Ft.Sys;

namespace MelleVan.Ft.Domain.SAP
{
    public class SAPGuiCustomControlProxy : SAPGuiVContainerProxy
    {
        public const string OBJECT_CLASSNAME = "SAPGuiCustomControlTestObject";
        public const string CLASSNAME = "SAPGuiCustomControl";

        public SAPGuiCustomControlProxy(SAPTestDomainImplementation domain, IChannel channel, object theTestObject)
            : base(domain,channel, theTestObject)
        {
            this.Log("SAPGuiCustomControl Proxy created :");
        }

        /// <summary>
        /// Returning false opts this proxy out of mapping whatever its properties are.
        /// </summary>
        public override bool ShouldBeMapped()
        {
            return false;
        }

        public override string GetTestObjectClassName()
        {
            return OBJECT_CLASSNAME;
        }


        public override String GetObjectClassName()
        {
            return CLASSNAME;
        }

        public override string GetRole()
        {
            return "GuiCustomControl";
        }
    }
}
