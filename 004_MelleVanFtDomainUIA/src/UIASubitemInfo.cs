/*
 * Carries UI Automation details for a subitem on top of SubitemInfo: the owning element, the
 * subitem's element, a clickable point and the subitem's rectangle, each stored and returned
 * unchanged by its setter and getter.
 */
using System.Windows;
using System.Windows.Automation;
using MelleVan.Ft.Domain.Net;

namespace MelleVan.Ft.Domain.UIA {
	public class UIASubitemInfo : SubitemInfo {
		protected AutomationElement uiElem;
		protected AutomationElement subitemUIElem;
		/// <summary>
		/// Both coordinates are NaN until set, which tells an unset point apart from a real one
		/// such as 0,0.
		/// </summary>
		protected Point clickablePoint = new Point(double.NaN, double.NaN);
		/// <summary>
		/// Rect.Empty marks a rectangle not yet set.
		/// </summary>
		protected Rect subitemRect = Rect.Empty;      
		
		public UIASubitemInfo() : base() {
		}
		
		public void SetClikablePoint(Point clickablePt) {
			this.clickablePoint = clickablePt;
		}

		public Point GetClickablePoint() {
			return this.clickablePoint;
		}
		
		public Rect GetSubitemRect() {
			return subitemRect;
		}

		public void SetSubitemUIElement(AutomationElement element) {
			subitemUIElem = element;
		}
		public AutomationElement GetSubitemUIElement() {
			return subitemUIElem;
		}

		public void SetUIElement(AutomationElement element) {
			uiElem = element;
		}
		public AutomationElement GetUIElement() {
			return uiElem;
		}
		public void SetSubitemRect(Rect clientRect) {
			this.subitemRect = clientRect;
		}
	}
}
