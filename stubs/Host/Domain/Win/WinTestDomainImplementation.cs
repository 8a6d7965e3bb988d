// Stand-in for the host test tool: the Win domain (native windows) and a window as its
// accessibility layer sees it. A window's facts come from Win32Layer (the stand-in's window table).
using System;
using System.Collections;
using System.Reflection;
using MelleVan.Ft.Sys;
using MelleVan.Ft.Sys.Graphical;

namespace MelleVan.Ft.Domain.Win
{
	/// <summary>
	/// The Win domain: it gives each window (IWinControl) a proxy of the class registered for its
	/// window class (RegisterProxies: Proxy2 of window class names), else a GenericProxy, built with
	/// the domain, the channel of the window's thread and the window.
	/// </summary>
	public partial class WinTestDomainImplementation : TestDomainImplementation
	{
		public const string NAME = "Win";

		public WinTestDomainImplementation() : base(NAME)
		{
		}

		public override ProxyTestObject GetProxy(object theObject)
		{
			IWinControl control = theObject as IWinControl;
			if (control == null)
				return base.GetProxy(theObject);
			ProxyTestObject proxy = TestContext.GetRunningTestContext().GetRegisteredObjects().FindObject(control) as ProxyTestObject;
			if (proxy != null)
				return proxy;
			IChannel channel = GetChannel(control.HWND);
			string proxyName = ProxyRegistrations.FindProxyName(GetProxyRegistrations(), Win32Layer.GetClassName(control.HWND));
			ConstructorInfo constructor = FtReflection.GetConstructor(FtReflection.GetTypeForQualifiedName(proxyName),
				new Type[] { typeof(WinTestDomainImplementation), typeof(IChannel), typeof(IWinControl) });
			proxy = constructor == null ? new GenericProxy(this, channel, control)
				: (ProxyTestObject)FtReflection.InvokeConstructor(constructor, new object[] { this, channel, control });
			proxy.RegisterTransiently();
			return proxy;
		}

		/// <summary>The channel of the thread that owns the window.</summary>
		public IChannel GetChannel(IntPtr hWnd)
		{
			int processId;
			return new ThreadChannel(hWnd, Win32Layer.GetWindowThreadProcessId(hWnd, out processId));
		}
	}

	/// <summary>
	/// A window as the host's accessibility layer sees it: its handle, its text as its name, the
	/// role "window", its child windows as its children. Two objects of one handle are equal.
	/// </summary>
	public partial class AccessibilityObject : IWinControl
	{
		private readonly IntPtr hWnd;

		public AccessibilityObject(IntPtr hWnd)
		{
			this.hWnd = hWnd;
		}

		public IntPtr HWND { get { return hWnd; } }
		public string Name { get { return Win32Layer.GetWindowText(hWnd); } }
		public string AccessibleRole { get { return "window"; } }

		public IWinControl[] AccessibleChildren
		{
			get
			{
				ArrayList children = Win32Layer.GetChildren(hWnd);
				IWinControl[] result = new IWinControl[children.Count];
				for (int i = 0; i < result.Length; ++i)
					result[i] = new AccessibilityObject((IntPtr)children[i]);
				return result;
			}
		}

		/// <summary>Frees the host's native accessible object; the stand-in holds none.</summary>
		public void Release()
		{
		}

		public override bool Equals(object obj)
		{
			AccessibilityObject other = obj as AccessibilityObject;
			return other != null && other.hWnd == hWnd;
		}

		public override int GetHashCode()
		{
			return hWnd.GetHashCode();
		}
	}
}
