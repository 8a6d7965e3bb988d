using System.Collections;
using MelleVan.Ft.Util;
using MelleVan.Ft.Repository;
using MelleVan.Ft.Script;
using MelleVan.Ft.Sys;
using MelleVan.Ft.Vp;
using MelleVan.Ft.Vp.Impl;
using MelleVan.Ft.Domain;
using MelleVan.Ft.Domain.Net;

namespace MelleVan.Ft.Domain.Net.PB
{
	/// <summary>
	/// PictureBoxProxy disables TestData methods for PB.
	/// </summary>
	class PictureBoxProxy : MelleVan.Ft.Domain.Net.PictureBoxProxy
	{
		public PictureBoxProxy(NetTestDomainImplementation domain, IChannel channel, object theTestObject) :
			base(domain, channel, theTestObject) {}

		//Overridden to disable Image TestData
		public override Hashtable GetTestDataTypes()
		{
			return null;
		}
	}
}
