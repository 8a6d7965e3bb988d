/*
 * Carries the result of locating a WPF subitem: the element found, an optional inner element, a
 * clickable point and a rectangle in the owning control's coordinates, each filled in by its
 * setter.
 */
using System.Windows;
using System.Windows.Controls;
using MelleVan.Ft.Domain;
using MelleVan.Ft.Util;
using MelleVan.Ft.Vp;
using MelleVan.Ft.Vp.Impl;
using MelleVan.Ft;
using MelleVan.Ft.Script;
using System.Windows.Automation.Peers;

namespace MelleVan.Ft.Domain.Net.Wpf
{		
	public class WpfSubitemInfo : SubitemInfo
	{
		protected UIElement uiElem;
		protected UIElement subitemUIElem;
		/// <summary>
		/// NaN coordinates mark that no clickable point has been set.
		/// </summary>
		protected Point clickablePoint = new Point(double.NaN, double.NaN);
		/// <summary>
		/// Stays Rect.Empty unless SetSubitemRect is called; header lookups leave it so when
		/// nothing matches.
		/// </summary>
		protected Rect subitemRect = Rect.Empty; 
		
		public WpfSubitemInfo() : base()
		{
		}

		public void SetClikablePoint(Point clickablePt)
		{
			clickablePoint = clickablePt;
		}

		public Point GetClickablePoint()
		{
			return clickablePoint;
		}
		
		public Rect GetSubitemRect()
		{
			return subitemRect;
		}
		
		public void SetSubitemUIElement(UIElement element)
		{
			subitemUIElem = element;
		}
		
		public UIElement GetSubitemUIElement()
		{
			return subitemUIElem;
		}
		
		public void SetUIElement(UIElement element)
		{
			uiElem = element;
		}
		
		public UIElement GetUIElement()
		{
			return uiElem;
		}

		public void SetSubitemRect(Rect clientRect)
		{
			subitemRect = clientRect;
		}
	}
}
