using System;
using MelleVan.Ft.Domain.Win;

namespace MelleVan.Ft.Domain.PBWin32
{
	/// <summary>
	/// A DataWindow object as a Win domain control: its window is the DataWindow's, its name the
	/// object's, its role the one its proxy gave it; it has no children.
	/// </summary>
	public class DataWindowItem : IWinControl
	{
		private DataWindowObject dwo;

		public DataWindowItem(DataWindowObject dwo)
		{
			this.dwo = dwo;
		}

		public IntPtr HWND
		{
			get { return dwo.Handle; }
		}

		public string Name
		{
			get { return dwo.Name; }
		}

		public string AccessibleRole
		{
			get { return dwo.Role; }
		}

		public IWinControl[] AccessibleChildren
		{
			get { return new IWinControl[0]; }
		}
	}
}
