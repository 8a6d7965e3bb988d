/*
 * Defines a proxy that takes everything from ControlProxy except test data. The constructor passes
 * the domain, channel and object straight to the base.
 */
using System;
using System.Windows.Forms;
using System.Collections;

using MelleVan.Ft.Sys.Graphical;
using MelleVan.Ft.Domain;
using MelleVan.Ft.Domain.Win;
using MelleVan.Ft.Domain.Net;
using MelleVan.Ft.Util;
using MelleVan.Ft.Sys;
using MelleVan.Ft.Script;
using MelleVan.Ft.Object.Interfaces;
using MelleVan.Ft.Vp;
using MelleVan.Ft.Vp.Impl;

namespace MelleVan.Ft.Domain.Net.PB
{
	using Object = System.Object;
	/// <summary>
	/// Summary description for VProgressBarProxy.
	/// </summary>
	class VProgressBarProxy : ControlProxy
	{
		public VProgressBarProxy(NetTestDomainImplementation domain, IChannel channel, 
			Object theTestObject)
			: base(domain, channel, theTestObject)
		{
		}

		public override Hashtable GetTestDataTypes()
		{
			// Returns null instead of the base table, so this proxy offers no test data types.
			return null;
		}
	}
}
