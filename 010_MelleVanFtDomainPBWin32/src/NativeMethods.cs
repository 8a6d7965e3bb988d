/*
 * Declares two Win32 calls: OutputDebugString sends an ANSI string to an attached debugger, and
 * ClientToScreen converts a point from a window's client coordinates to screen coordinates in
 * place through the ref parameter.
 */
using System.Runtime.InteropServices;
using System;
using System.Drawing;

namespace MelleVan.Ft.Domain.PBWin32
{
	/// <summary>
	/// Wrapper class for native Win32 methods
	/// </summary>
	class NativeMethods
	{
		#region OutputDebugString

		[DllImportAttribute("kernel32.dll", CharSet=CharSet.Ansi)]
		public static extern void OutputDebugString(string lpOutputString);
        #endregion

        #region ClientToScreen

        [DllImportAttribute("user32.dll")]
        public static extern bool ClientToScreen(IntPtr hWnd, ref Point lpPoint);
        #endregion

    }
}
