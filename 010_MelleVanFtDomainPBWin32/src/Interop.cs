/*
 * Declares two user32 imports: GetWindowRect, which writes a window's screen coordinates into the
 * referenced Rectangle, and GetFocus, which returns the handle of the window with keyboard focus.
 */
using System;
using System.Runtime.InteropServices;
using System.Drawing;

namespace MelleVan.Ft.Domain.PBWin32
{
    internal class Interop
    {
        [DllImport("user32")] public static extern
            int GetWindowRect (IntPtr hWnd, ref Rectangle rect);
        [DllImport("user32")] public static extern
            IntPtr GetFocus();
    }
}	
