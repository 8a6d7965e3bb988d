using System.Drawing;

using MelleVan.Ft.Domain;
using MelleVan.Ft.Domain.Web;
using MelleVan.Ft.Domain.Siebel;
using MelleVan.Ft.Domain.Win;
using MelleVan.Ft;
using MelleVan.Ft.Sys;
using MelleVan.Ft.Vp;
using MelleVan.Ft.Util;
using MelleVan.Ft.IO;
using MelleVan.Ft.Vp.Impl;


namespace MelleVan.Ft.Domain.Siebel
{
	/// <summary>
	/// List box for the navigation drop-down whose child lookup goes through the Siebel domain.
	/// </summary>
	public class SiebelNavDropProxy : ListBoxProxy
	{
		private static FtDebug	debug	= new FtDebug("SiebelDomain");

		public SiebelNavDropProxy(WinTestDomainImplementation domain, IChannel channel, IWinControl theTestObject) : base(domain, channel, theTestObject)
		{
			debug.Verbose("SiebelNavDropProxy created:"+GetObjectClassName());
		}
		/// <summary>
		/// Get the child at the location given by "pt"
		/// </summary>
		/// <param name="pt">A point relative to the extend of the control</param>
		/// <returns>The test object if there is one</returns>
		public override object GetChildAtPoint(Point pt)
		{
			// The domain's last-used ODS is preferred, so the child found is the most recently
			// addressed Siebel object rather than one under pt.
			SiebelTestDomainImplementation treeDomainImpl	= MelleVan.Ft.Sys.TestContext.GetRunningTestContext().FindDomainImplementation("Siebel") as SiebelTestDomainImplementation;
			if(treeDomainImpl != null)	
			{
				string	ods	= treeDomainImpl.LastODS;
				if(	ods != null)
				{
					// The wrapper is built from this control's whole screen rectangle; pt does not
					// affect the lookup.
					SiebelWrapperObject	swb	= SiebelWrapperObject.Get(ods, GetScreenRectangle());
					ProxyTestObject		obj	= treeDomainImpl.GetProxy(swb) as ProxyTestObject;
					return obj;
				}
			}
			// If the Siebel domain or its last ODS is unavailable, the normal list box lookup is
			// used.
			return base.GetChildAtPoint(pt);
		}
	}
}
