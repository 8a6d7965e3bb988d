// Stand-in for the host test tool: native windows and the host's Win32 layer over them. No Win32
// is called: the only windows are those a caller declares (Win32Layer.Declare), with their class,
// text, process, bounds, parent and styles; every query answers from that table, and an unknown
// handle gives the answer for "no such window" (0, null, empty, false). Input and window actions
// go to the screen's input log (Screen.GetInputLog()).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using MelleVan.Ft.Script;
using DrawingPoint = System.Drawing.Point;

namespace MelleVan.Ft.Sys.Graphical
{
	/// <summary>A window declared to the stand-in's window table.</summary>
	public partial class DeclaredWindow
	{
		public long Handle { get; set; }
		public long Parent { get; set; }
		public long Owner { get; set; }
		public int ProcessId { get; set; }
		public int ThreadId { get; set; }
		public string ClassName { get; set; }
		public string Text { get; set; }
		public string ModuleFileName { get; set; }
		/// <summary>Screen rectangle of the window.</summary>
		public Rectangle Bounds { get; set; }
		public bool Visible { get; set; } = true;
		public long Style { get; set; }
		public long ExStyle { get; set; }
	}

	public enum GetWindowLong
	{
		GWL_EXSTYLE = -20,
		GWL_STYLE = -16
	}

	public enum WindowExStyles : uint
	{
		WS_EX_TOPMOST = 0x00000008,
		WS_EX_TOOLWINDOW = 0x00000080,
		WS_EX_APPWINDOW = 0x00040000
	}

	public static partial class Win32Layer
	{
		/// <summary>What lies at a point of a window's non-client area (caption, scroll bar ...); the stand-in's windows have none.</summary>
		public partial class NonClientObject
		{
		}

		private static readonly List<DeclaredWindow> windows = new List<DeclaredWindow>();
		private static long foreground;

		/// <summary>Adds (or replaces, by handle) a window in the table.</summary>
		public static void Declare(DeclaredWindow window)
		{
			lock (windows)
			{
				windows.RemoveAll(w => w.Handle == window.Handle);
				windows.Add(window);
			}
		}

		public static void ClearDeclaredWindows()
		{
			lock (windows)
				windows.Clear();
			foreground = 0;
		}

		/// <summary>The declared window with this handle, or null.</summary>
		public static DeclaredWindow Find(long handle)
		{
			lock (windows)
				return handle == 0 ? null : windows.Find(w => w.Handle == handle);
		}

		private static DeclaredWindow Find(IntPtr handle)
		{
			return Find(handle.ToInt64());
		}

		public static string GetClassName(IntPtr hWnd)
		{
			DeclaredWindow w = Find(hWnd);
			return w == null ? null : w.ClassName;
		}

		public static string GetWindowText(IntPtr hWnd)
		{
			DeclaredWindow w = Find(hWnd);
			return w == null ? null : w.Text;
		}

		public static string GetModuleFileName(IntPtr hWnd)
		{
			DeclaredWindow w = Find(hWnd);
			return w == null ? null : w.ModuleFileName;
		}

		/// <summary>The window's thread id, and its process id in <paramref name="processId"/> (0 for no window).</summary>
		public static int GetWindowThreadProcessId(IntPtr hWnd, out int processId)
		{
			DeclaredWindow w = Find(hWnd);
			processId = w == null ? 0 : w.ProcessId;
			return w == null ? 0 : w.ThreadId;
		}

		public static IntPtr GetForegroundWindow()
		{
			return new IntPtr(foreground);
		}

		/// <summary>Makes a window the foreground window (what the host does when it activates one).</summary>
		public static void SetForegroundWindow(IntPtr hWnd)
		{
			foreground = hWnd.ToInt64();
		}

		public static bool IsWindowVisible(IntPtr hWnd)
		{
			DeclaredWindow w = Find(hWnd);
			return w != null && w.Visible;
		}

		public static long GetWindowLongPtr(IntPtr hWnd, GetWindowLong index)
		{
			DeclaredWindow w = Find(hWnd);
			if (w == null)
				return 0;
			return index == GetWindowLong.GWL_EXSTYLE ? w.ExStyle : w.Style;
		}

		/// <summary>The handles (IntPtr) of the window's direct children.</summary>
		public static ArrayList GetChildren(IntPtr hWnd)
		{
			ArrayList children = new ArrayList();
			lock (windows)
				foreach (DeclaredWindow w in windows)
					if (w.Parent == hWnd.ToInt64() && w.Handle != 0)
						children.Add(new IntPtr(w.Handle));
			return children;
		}

		/// <summary>The handles (IntPtr) of the window's descendants (or, when <paramref name="allLevels"/> is false, children) of a class.</summary>
		public static ArrayList FindDescendentWindowMatchingClass(IntPtr hWnd, string className, bool allLevels)
		{
			ArrayList found = new ArrayList();
			foreach (IntPtr child in GetChildren(hWnd))
			{
				if (GetClassName(child) == className)
					found.Add(child);
				if (allLevels)
					found.AddRange(FindDescendentWindowMatchingClass(child, className, true));
			}
			return found;
		}

		/// <summary>The deepest visible window whose bounds hold the screen point, or 0.</summary>
		public static IntPtr WindowFromPoint(Point pt)
		{
			long best = 0;
			int bestDepth = -1;
			lock (windows)
				foreach (DeclaredWindow w in windows)
				{
					if (!w.Visible || !w.Bounds.Contains(pt.x, pt.y))
						continue;
					int depth = Depth(w);
					if (depth >= bestDepth)
					{
						best = w.Handle;
						bestDepth = depth;
					}
				}
			return new IntPtr(best);
		}

		private static int Depth(DeclaredWindow w)
		{
			int depth = 0;
			for (DeclaredWindow p = Find(w.Parent); p != null && depth < 64; p = Find(p.Parent))
				++depth;
			return depth;
		}

		/// <summary>What lies at a point of the window's non-client area: the stand-in's windows have none, so null.</summary>
		public static NonClientObject GetNonClientObject(IntPtr hWnd, DrawingPoint pt)
		{
			return null;
		}

		public static bool GetWindowRect(IntPtr hWnd, ref Rect rect)
		{
			DeclaredWindow w = Find(hWnd);
			if (w == null)
				return false;
			rect.left = w.Bounds.Left;
			rect.top = w.Bounds.Top;
			rect.right = w.Bounds.Right;
			rect.bottom = w.Bounds.Bottom;
			return true;
		}

		public static bool GetClientRect(IntPtr hWnd, ref Rect rect)
		{
			DeclaredWindow w = Find(hWnd);
			if (w == null)
				return false;
			rect.left = 0;
			rect.top = 0;
			rect.right = w.Bounds.Width;
			rect.bottom = w.Bounds.Height;
			return true;
		}

		public static bool ClientToScreen(IntPtr hWnd, ref Point pt)
		{
			DeclaredWindow w = Find(hWnd);
			if (w == null)
				return false;
			pt.x += w.Bounds.Left;
			pt.y += w.Bounds.Top;
			return true;
		}

		/// <summary>There are no window procedures here: every message gives 0.</summary>
		public static int SendMessage(IntPtr hWnd, int message, int wParam, int lParam)
		{
			return 0;
		}
	}

	/// <summary>Native menus: the stand-in's windows have none.</summary>
	public static partial class MenuBarLayer
	{
		public static IntPtr GetMenu(IntPtr hWnd) { return IntPtr.Zero; }
		public static Rectangle GetMenuItemRect(IntPtr hWnd, IntPtr menu, uint item) { return Rectangle.Empty; }
		public static int MenuItemFromPoint(IntPtr hWnd, IntPtr menu, DrawingPoint pt) { return -1; }
		public static object GetMenuItemText(IntPtr menu, uint item, bool byPosition) { return null; }
	}

	/// <summary>A native window, by handle (0: none); its facts come from Win32Layer.</summary>
	public partial class Window
	{
		private readonly long handle;

		public Window() : this(0)
		{
		}

		public Window(long handle)
		{
			this.handle = handle;
		}

		/// <summary>The window at a screen point.</summary>
		public Window(DrawingPoint screenPoint) : this(Win32Layer.WindowFromPoint(new Point(screenPoint.X, screenPoint.Y)).ToInt64())
		{
		}

		public long GetHandle() { return handle; }

		public int GetPid()
		{
			int pid;
			Win32Layer.GetWindowThreadProcessId(new IntPtr(handle), out pid);
			return pid;
		}

		public string GetWindowClassname() { return Win32Layer.GetClassName(new IntPtr(handle)); }
		public string GetWindowCaption() { return Win32Layer.GetWindowText(new IntPtr(handle)); }
		public bool IsMenu() { return GetWindowClassname() == "#32768"; }
		public bool IsComboListBox() { return GetWindowClassname() == "ComboLBox"; }

		public Window GetParentWindow()
		{
			DeclaredWindow w = Win32Layer.Find(handle);
			return w == null || w.Parent == 0 ? null : new Window(w.Parent);
		}

		public Window GetOwnerWindow()
		{
			DeclaredWindow w = Win32Layer.Find(handle);
			return w == null || w.Owner == 0 ? null : new Window(w.Owner);
		}

		public Window[] EnumChildWindows()
		{
			ArrayList children = Win32Layer.GetChildren(new IntPtr(handle));
			Window[] result = new Window[children.Count];
			for (int i = 0; i < result.Length; ++i)
				result[i] = new Window(((IntPtr)children[i]).ToInt64());
			return result;
		}

		/// <summary>Gives the window the focus (0: takes the focus from every window).</summary>
		public void SetFocus()
		{
			Win32Layer.SetForegroundWindow(new IntPtr(handle));
		}

		public override bool Equals(object obj)
		{
			Window other = obj as Window;
			return other != null && other.handle == handle;
		}

		public override int GetHashCode()
		{
			return handle.GetHashCode();
		}
	}

	/// <summary>A top-level window: keyboard input and window actions, kept in the screen's input log.</summary>
	public partial class TopLevelWindow : Window
	{
		private const string SOURCE = "TopLevelWindow";
		private static readonly HashSet<long> iconified = new HashSet<long>();

		public TopLevelWindow(long handle) : base(handle)
		{
		}

		private void Record(string action, string keys, params double[] values)
		{
			Screen.Record(new InputEvent(SOURCE, action, null, null, 0, keys, GetHandle(), values, false));
		}

		/// <summary>Types keys, written in the host's key syntax (e.g. "{ENTER}").</summary>
		public void KeyEmit(string keys) { Record("keyEmit", keys); }

		/// <summary>Types the characters as they are.</summary>
		public void KeyEmitUninterpreted(string characters) { Record("keyEmitUninterpreted", characters); }

		public void ClickDisabled() { Record("clickDisabled", null); }

		public void Activate()
		{
			Win32Layer.SetForegroundWindow(new IntPtr(GetHandle()));
			Record("activate", null);
		}

		public void Resize(int width, int height) { Record("resize", null, width, height); }
		public void Maximize() { SetIconified(false); Record("maximize", null); }
		public void Minimize() { SetIconified(true); Record("minimize", null); }
		public void Restore() { SetIconified(false); Record("restore", null); }

		/// <summary>True after Minimize, until Maximize or Restore (of any TopLevelWindow of the same handle).</summary>
		public bool IsIconified()
		{
			lock (iconified)
				return iconified.Contains(GetHandle());
		}

		private void SetIconified(bool value)
		{
			lock (iconified)
			{
				if (value)
					iconified.Add(GetHandle());
				else
					iconified.Remove(GetHandle());
			}
		}
	}
}
