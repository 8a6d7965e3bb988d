/*
 * Presents a SAP GUI GOS shell as a container proxy. It reports fixed object and test-object class
 * names and the role "GuiGOSShell" and logs its creation; all other behavior is inherited from
 * SAPGuiVContainerProxy.
 */
using MelleVan.Ft;
using MelleVan.Ft.Network;
using MelleVan.Ft.Object;
using MelleVan.Ft.Object.Interfaces;
using MelleVan.Ft.Vp;
using MelleVan.Ft.Script;
using MelleVan.Ft.Sys;

namespace MelleVan.Ft.Domain.SAP
{
    public class SAPGuiGOSShellProxy : SAPGuiVContainerProxy
    {
        public const string OBJECT_CLASSNAME = "SAPGuiGOSShellTestObject";
        public const string CLASSNAME = "SAPGuiGOSShell";

        public SAPGuiGOSShellProxy(SAPTestDomainImplementation domain, IChannel channel, object theTestObject)
            : base(domain,channel, theTestObject)
        {
            // Logs once for each proxy instance, at construction.
            this.Log("SAPGOSShell Proxy created :");
        }

      
        public override string GetObjectClassName()
        {
            return CLASSNAME;
        }

        public override string GetTestObjectClassName()
        {
            return OBJECT_CLASSNAME;
        }


        public override string GetRole()
        {
            return "GuiGOSShell";
        }
    }
}
