// Stand-in for the host test tool: a native window control as the Win domain knows it (its window
// handle, name and accessibility role and children).
using System;

namespace MelleVan.Ft.Domain.Win
{
	public partial interface IWinControl
	{
		IntPtr HWND { get; }
		string Name { get; }
		string AccessibleRole { get; }
		IWinControl[] AccessibleChildren { get; }
	}
}
