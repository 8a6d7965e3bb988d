using System;
using System.Windows.Automation;
using MelleVan.Ft.Util;

namespace MelleVan.Ft.Domain.UIA
{
	/// <summary>
	/// Control pattern look-ups shared by the UIA proxies: a pattern the element does not
	/// support, or that it cannot give (the element is gone), comes back as null.
	/// </summary>
	public class AutomationHelper
	{
		private static FtDebug debug = new FtDebug("AutomationHelper");

		private static int delayPeriod = 0;

		/// <summary>
		/// The delay period in milliseconds, kept for the proxies (AutomationElementProxy.DelayPeriod).
		/// </summary>
		public static int DelayPeriod
		{
			get { return delayPeriod; }
			set { delayPeriod = value; }
		}

		/// <summary>
		/// The element's current pattern object (e.g. a ScrollPattern for ScrollPattern.Pattern), or null.
		/// </summary>
		public static object GetControlPattern(AutomationElement element, AutomationPattern pattern)
		{
			if (element == null)
				return null;
			object patternObject = null;
			try
			{
				if (!element.TryGetCurrentPattern(pattern, out patternObject))
					return null;
			}
			catch (ElementNotAvailableException e)
			{
				if (FtDebug.DEBUG) debug.debug("GetControlPattern, element not available : " + e.Message);
				return null;
			}
			return patternObject;
		}

		public static bool ImplementsPattern(AutomationElement element, AutomationPattern pattern)
		{
			return GetControlPattern(element, pattern) != null;
		}

		/// <summary>
		/// The element's GridItemPattern, else its TableItemPattern (a GridItemPattern too), or null.
		/// </summary>
		public static GridItemPattern GetGridOrTableItemPattern(AutomationElement element)
		{
			GridItemPattern p = GetControlPattern(element, GridItemPattern.Pattern) as GridItemPattern;
			if (p == null)
				p = GetControlPattern(element, TableItemPattern.Pattern) as GridItemPattern;
			return p;
		}
	}
}
