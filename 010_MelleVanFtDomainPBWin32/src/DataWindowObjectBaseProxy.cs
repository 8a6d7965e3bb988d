using System;
using System.Drawing;
using MelleVan.Ft.Domain;
using MelleVan.Ft.Domain.Win;
using MelleVan.Ft.Util;

namespace MelleVan.Ft.Domain.PBWin32
{
	/// <summary>
	/// Base of the proxies of the objects inside a DataWindow. The object is known by its
	/// DataWindowObject, whose handle is the DataWindow's; its place on the screen comes from the
	/// object's own position in the DataWindow.
	/// </summary>
	public class DataWindowObjectBaseProxy : GenericProxy
	{
		static private FtDebug debug = new FtDebug("DWObjectBaseProxy");

		protected DataWindowObject dwo;

		public DataWindowObjectBaseProxy(WinTestDomainImplementation theDomain, IChannel theChannel, IWinControl theTestObject, DataWindowObject dwo
			) : base(theDomain, theChannel, theTestObject)
		{
			this.dwo = dwo;
		}

		/// <summary>
		/// The object's name in the DataWindow: Describe, the child DataWindow and the data columns
		/// know it by that name.
		/// </summary>
		protected string GetTargetObjectName()
		{
			return dwo.Name;
		}

		public override Rectangle GetScreenRectangle()
		{
			return PBUtils.GetScreenRectangle(dwo.Handle, GetTargetObjectName());
		}
	}
}
