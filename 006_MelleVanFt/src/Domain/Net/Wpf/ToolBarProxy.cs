using System;
using System.Collections;
using System.Drawing;
using System.Windows;
using System.Windows.Controls;
using MelleVan.Ft;
using MelleVan.Ft.Sys;
using MelleVan.Ft.Domain;
using MelleVan.Ft.Util;
using MelleVan.Ft.Script;
using MelleVan.Ft.Vp;
using MelleVan.Ft.Value;
using System.Windows.Automation.Peers;
using System.Collections.Generic;
using System.Windows.Automation;

namespace MelleVan.Ft.Domain.Net.Wpf
{
	/// <summary>
	/// WPF ToolBar TestObject proxy class.
	/// </summary>
	[ThreadingModel(ThreadingModel.STA)]
	public class ToolBarProxy : HeaderedItemsControlProxy
	{
		/// <summary>
		/// Constructor for this class.
		/// </summary>
		public ToolBarProxy(NetTestDomainImplementation domain, 
			IChannel channel,
			object theTestObject):
			base(domain, channel, theTestObject)
		{
		}

		///<summary>
		/// Returns the toolbar's role for Findability.
		///</summary>
		public override String GetRole()
		{
			// Role string used for findability; changing it changes how recorded toolbars are
			// matched.
			return "ToolBar";
		}

		/// <summary>
		/// Return a list of any extra arguments needed to perform the action recorded by the Recorder.
		/// </summary>
		/// <param name="point">
		/// The point where the action is taking place.
		/// </param>
		/// <returns>
		/// The list of arguments.
		/// </returns>
		protected override ArrayList GetActionArgs(System.Drawing.Point point)
		{
			ArrayList args = new ArrayList();
			// A fresh peer is built on each call to enumerate the template's automation children.
			FrameworkElementAutomationPeer peer = new FrameworkElementAutomationPeer((FrameworkElement) theTestObject);
			List<AutomationPeer> children = peer.GetChildren();
			foreach (AutomationPeer child in children)
			{
				// GetAutomationId returns a string; an empty id fails Equals without throwing.
				String id = child.GetAutomationId();
				if (id.Equals("OverflowButton"))
				{
					// Bounding rectangle is in screen coordinates, so the recorded point is
					// compared in that space after WPF conversion.
					System.Windows.Rect bound = child.GetBoundingRectangle();
					if (bound.Contains(WpfConverter.GetWpfPoint(point)))
					{
						// Click on the overflow button is recorded as Location "POPUP";
						// FindSubitem must recognise the same string.
						Location location = new Location("POPUP");
						args.Add(location);
						return args;
					}
				}
			}
			// Overflow button not hit: try an item under the point, else fall back to the base
			// arguments.
			Subitem subitem = GetSubitemAtPoint(WpfConverter.GetWpfPoint(point));
			if (subitem != null)
			{
				args.Add(subitem);
			}
			else
			{
				return base.GetActionArgs(point);
			}
			return args;
		}

		/// <summary>
		/// Return raw subitem information for the indicated subitem.
		/// </summary>
		/// <param name="subitem">
		/// The subitem to find.
		/// </param>
		/// <returns>
		/// The subitem information
		/// </returns>
		protected override WpfSubitemInfo FindSubitem(Subitem subitem)
		{
			if (subitem is Location)
			{
				String location = ((Location)subitem).GetLocation();
				if (location.Equals("POPUP"))
				{
					FrameworkElementAutomationPeer peer = new FrameworkElementAutomationPeer((FrameworkElement) theTestObject);
					List<AutomationPeer> children = peer.GetChildren();
					// Children of any peer type are examined; only the overflow button's id
					// matches.
					foreach (AutomationPeer child in children)
					{
						String id = child.GetAutomationId();
						if (id.Equals("OverflowButton"))
						{
							WpfSubitemInfo info = new WpfSubitemInfo();
							System.Windows.Rect bound = child.GetBoundingRectangle();
							// Converts the screen-space top-left to toolbar-relative coordinates;
							// width and height are kept unchanged.
							System.Windows.Point point = ((FrameworkElement) theTestObject).PointFromScreen(bound.TopLeft);
							info.SetSubitemRect(new System.Windows.Rect(point.X, point.Y, bound.Width, bound.Height));
							return info;
						}
					}
				}
				// Reached for any Location other than "POPUP", and for "POPUP" when no overflow
				// button child exists.
				throw new SubitemNotFoundException(subitem);
			}
			else
			{
				return base.FindSubitem(subitem);
			}
		}
	}
}
