// Stand-in for the host test tool: the .NET (Windows Forms) domain. It hands out the proxy of an
// object of the application: the one registered for it, else a new one of the proxy class
// registered for its class. The registrations come from the parts (ProxyRegistrations.RegisterWith,
// e.g. 003's registration file), with the host's own proxies of the plain Windows Forms classes
// under them; the most derived registered class wins.
using System;
using System.Collections;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using MelleVan.Ft.Sys;
using MelleVan.Ft.Sys.Graphical;

namespace MelleVan.Ft.Domain.Net
{
	public partial class NetTestDomainImplementation : TestDomainImplementation
	{
		/// <summary>The domain's name.</summary>
		public const string DOMAIN_NAME = "Net";

		/// <summary>The host's own proxies of the Windows Forms classes (registration file format).</summary>
		private const string HOST_PROXIES =
			"MelleVan.Ft.Domain.Net.ComponentProxy <- System.ComponentModel.Component\n" +
			"MelleVan.Ft.Domain.Net.ControlProxy <- System.Windows.Forms.Control\n" +
			"MelleVan.Ft.Domain.Net.FormProxy <- System.Windows.Forms.Form\n" +
			"MelleVan.Ft.Domain.Net.UserControlProxy <- System.Windows.Forms.UserControl\n" +
			"MelleVan.Ft.Domain.Net.TextBoxBaseProxy <- System.Windows.Forms.TextBoxBase\n" +
			"MelleVan.Ft.Domain.Net.PictureBoxProxy <- System.Windows.Forms.PictureBox\n" +
			"MelleVan.Ft.Domain.Net.ScrollBarProxy <- System.Windows.Forms.ScrollBar\n" +
			"MelleVan.Ft.Domain.Net.MainMenuProxy <- System.Windows.Forms.MainMenu\n" +
			"MelleVan.Ft.Domain.Net.MenuItemProxy <- System.Windows.Forms.MenuItem\n";

		private readonly ArrayList hostRegistrations = ProxyRegistrations.Read(new StringReader(HOST_PROXIES), "host");
		private readonly IChannel domainChannel = new ThreadChannel(IntPtr.Zero, Thread.CurrentThread.ManagedThreadId);

		public NetTestDomainImplementation() : base(DOMAIN_NAME)
		{
		}

		/// <summary>
		/// The proxy of <paramref name="theObject"/> on <paramref name="channel"/>: the one registered
		/// for it, else a new one of the proxy class registered for its class, or null.
		/// </summary>
		public virtual ProxyTestObject GetProxy(object theObject, IChannel channel)
		{
			if (theObject == null)
				return null;
			ProxyTestObject proxy = TestContext.GetRunningTestContext().GetRegisteredObjects().FindObject(theObject) as ProxyTestObject;
			if (proxy != null)
				return proxy;
			ArrayList registrations = new ArrayList(GetProxyRegistrations());
			registrations.AddRange(hostRegistrations);
			return ProxyRegistrations.CreateProxy(registrations, theObject, this, channel);
		}

		/// <summary>The proxy of <paramref name="theObject"/> on the domain's channel.</summary>
		public override ProxyTestObject GetProxy(object theObject)
		{
			return GetProxy(theObject, domainChannel);
		}

		/// <summary>The proxies of the application's open forms.</summary>
		public override IEnumerator GetTopLevelObjects()
		{
			ArrayList topLevel = new ArrayList();
			foreach (Form form in Application.OpenForms)
				topLevel.Add(GetProxy(form));
			return topLevel.GetEnumerator();
		}

		/// <summary>The channel of the thread that owns the window <paramref name="hWnd"/>.</summary>
		public static ThreadChannel GetUsableChannel(IntPtr hWnd)
		{
			int processId;
			return new ThreadChannel(hWnd, Win32Layer.GetWindowThreadProcessId(hWnd, out processId));
		}
	}
}
