using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using MelleVan.Ft.Domain;
using MelleVan.Ft.Util;

namespace MelleVan.Ft.Domain.Net.Wpf
{
	/// <summary>
	/// Proxy of a WPF Visual (also of the visuals that are no UIElement, such as a ContainerVisual):
	/// its place in the visual tree, and the visuals under a screen point, found by hit-testing.
	/// </summary>
	[ThreadingModel(ThreadingModel.FTNET)]
	public class VisualProxy : ObjectProxy
	{
		/// <summary>Every visual that a hit test visits, in the order the filter sees them.</summary>
		protected ArrayList hitTestRslts = new ArrayList();

		/// <summary>The visuals that a hit test hits, topmost first.</summary>
		protected List<DependencyObject> b = new List<DependencyObject>();

		public VisualProxy(NetTestDomainImplementation domain, IChannel channel, object theTestObject)
			: base(domain, channel, theTestObject)
		{
		}

		/// <summary>The proxy of the visual parent, or null at the root of the visual tree.</summary>
		public override ProxyTestObject GetParent()
		{
			DependencyObject parent = VisualTreeHelper.GetParent((DependencyObject)theTestObject);
			return parent == null ? null : domain.GetProxy(parent, channel);
		}

		/// <summary>The proxies of the visual children.</summary>
		public override ProxyTestObject[] GetChildren()
		{
			DependencyObject visual = (DependencyObject)theTestObject;
			int count = VisualTreeHelper.GetChildrenCount(visual);
			ArrayList children = new ArrayList(count);
			for (int i = 0; i < count; i++)
			{
				ProxyTestObject child = domain.GetProxy(VisualTreeHelper.GetChild(visual, i), channel);
				if (child != null)
				{
					children.Add(child);
				}
			}
			return (ProxyTestObject[])children.ToArray(typeof(ProxyTestObject));
		}

		/// <summary>
		/// The proxies of the visuals under a screen point, topmost first, or null when none is hit.
		/// </summary>
		public virtual ProxyTestObject[] GetChildrenAtPoint(System.Drawing.Point screenPt)
		{
			Visual visual = (Visual)theTestObject;
			hitTestRslts.Clear();
			b.Clear();
			Point point = visual.PointFromScreen(WpfConverter.GetWpfPoint(screenPt));
			VisualTreeHelper.HitTest(visual, new HitTestFilterCallback(HitTestFilterFunc),
				new HitTestResultCallback(HitTestResultFunc), new PointHitTestParameters(point));
			if (b.Count == 0)
			{
				return null;
			}
			ProxyTestObject[] proxies = new ProxyTestObject[b.Count];
			for (int i = 0; i < b.Count; i++)
			{
				proxies[i] = domain.GetProxy(b[i], channel);
			}
			return proxies;
		}

		/// <summary>Keeps every visual that the hit test visits, and goes on.</summary>
		protected virtual HitTestFilterBehavior HitTestFilterFunc(DependencyObject potentialHitTestTarget)
		{
			hitTestRslts.Add(potentialHitTestTarget);
			return HitTestFilterBehavior.Continue;
		}

		/// <summary>Keeps every visual that is hit, and goes on.</summary>
		protected virtual HitTestResultBehavior HitTestResultFunc(HitTestResult result)
		{
			if (result.VisualHit != null && !b.Contains(result.VisualHit))
			{
				b.Add(result.VisualHit);
			}
			return HitTestResultBehavior.Continue;
		}
	}
}
