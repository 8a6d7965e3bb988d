using System;
using MelleVan.Ft.Domain.Win;

namespace MelleVan.Ft.Domain.PBWin32
{
	/// <summary>
	/// A scroll bar of a DataWindow, vertical or horizontal, as the Win domain sees it.
	/// </summary>
	public class CScrollBar : NCScrollBar
	{
		public CScrollBar(IntPtr hWnd, bool vertical) : base(hWnd, vertical)
		{
		}
	}
}
