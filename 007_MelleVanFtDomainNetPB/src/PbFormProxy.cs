using System;
using System.Windows.Forms;
using System.Drawing;

using MelleVan.Ft.Util;
using MelleVan.Ft.Repository;
using MelleVan.Ft.Script;
using MelleVan.Ft.Sys.Graphical;
using MelleVan.Ft.Sys;
using MelleVan.Ft.Vp;
using MelleVan.Ft.Vp.Impl;
using MelleVan.Ft.Domain;
using MelleVan.Ft.Domain.Net;
using Point = System.Drawing.Point;

namespace MelleVan.Ft.Domain.Net.PB
{
	using Object = System.Object;
	/// <summary>
	/// PBFormProxy is a proxy-object used for PowerClass recordings
	/// in the .NET domain.
	/// All actions are recorded on this object, and method requests are 
	/// sent via the channel to the TestObject.
	/// </summary>
	[ThreadingModelAttribute(ThreadingModel.UI_Thread_Only)]
	public class PbFormProxy : FormProxy
	{
		Form myTestObject;
		//Debugging
		FtDebug debug = new FtDebug("PBFormProxy");

		/// <summary>
		/// Initializes an instance of .NET PBFormProxy 
		/// based on the passed-in TestObject CS Form.
		/// </summary>
		public PbFormProxy(NetTestDomainImplementation domain, IChannel channel, Object theTestObject) :
			base(domain, channel, theTestObject)
		{
			myTestObject = (Form)theTestObject;
		}

		public new void Click(Subitem subitem)
		{
			// For a maximized MDI child, the system menu is reached through the MDI parent's menu
			// bar. This path only acts when that bar is the owner-drawn menu type; otherwise the
			// click does nothing.
			if (myTestObject.IsMdiChild && myTestObject.WindowState == FormWindowState.Maximized &&
				subitem.IsSystemMenu())
			{

				if (myTestObject.MdiParent.Menu.GetType().Name.CompareTo("WinOwnerdrawMainMenu") == 0)
				{
					WinOwnerdrawMainMenuProxy controlMenu = (WinOwnerdrawMainMenuProxy)(domain).GetProxy(myTestObject.MdiParent.Menu, channel);
					controlMenu.Click(MouseModifiers.Left(),subitem);
				}
			}
			else
			{
				base.Click(subitem);
			}
		}

		//Handle Scrollbar properties for PowerClass recording event replays
		protected override Win32Layer.NonClientObject GetNonClientObject(Point point)
		{
			try
			{
				// Hit-testing uses whichever window is under the screen point, which may be the
				// MDI client rather than the form itself.
				System.IntPtr targetHwnd = 
					Win32Layer.WindowFromPoint(new MelleVan.Ft.Sys.Graphical.Point()
						{x=point.X,y=point.Y});
				{
				Win32Layer.NonClientObject nonClient = 
					Win32Layer.GetNonClientObject(targetHwnd, point);
				return nonClient;
				}
			}
			catch (System.Exception ex)
			{
				debug.Debug(ex.Message);
				// Any failure in the Win32 lookup falls back to the base form's non-client
				// detection.
				return base.GetNonClientObject(point);
			}
		}

		public override Object GetChildAtPoint(Point point)
		{
			if (IsPointWithinScrollBar(point))
			{
				System.IntPtr targetHwnd = 
					Win32Layer.WindowFromPoint(
					new MelleVan.Ft.Sys.Graphical.Point(){x=point.X,y=point.Y});
				{
				System.IntPtr thisHwnd = ((Form)theTestObject).Handle;
				// A hit on the form's own window means no separate child owns the scrollbar.
				if (targetHwnd == thisHwnd)
						return null;
				else
				{
					// Returns a proxy for the .NET control that owns the window under the point.
					Control ctlScroll = Control.FromHandle(targetHwnd);
					{
						ProxyTestObject proxy = domain.GetProxy(ctlScroll, this.channel);
						return proxy;
					}
				}
				}
			}
			else
				return base.GetChildAtPoint(point);
		}

		/// <summary>
		/// Determine if we are within a scrollbar.
		/// Here we test for the MDI client's scrollbars.
		/// </summary>
		protected override bool IsPointWithinScrollBar(Point point)
		{
			bool isInScrollBar = false;
			Point clientPoint = ((Form)theTestObject).PointToClient(point);
			Control ctl = ((Form)theTestObject).GetChildAtPoint(clientPoint);
			if (ctl is System.Windows.Forms.MdiClient)
			{
				Rectangle bRect = ctl.Bounds;
				if (bRect.Contains(clientPoint))
				{
					//if it is not within the client area, it is within a scrollbar
					if (!ctl.ClientRectangle.Contains(ctl.PointToClient(point)))
						isInScrollBar = true;
				}
			}
			else
				return base.IsPointWithinScrollBar(point);
			return isInScrollBar;
		}//end is PointWithinScrollBar


	}//end class PbFormProxy
}//end namespace
