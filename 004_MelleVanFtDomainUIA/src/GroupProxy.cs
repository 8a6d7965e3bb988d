/*
 * Wraps a UI Automation group element as a test object with role "GroupBox" that is never mapped
 * itself. When the group sits inside a data grid, UseNestedProxyForControl returns the grid's
 * mappable proxy in its place.
 */
using System.Windows.Automation;
using MelleVan.Ft.Util;

namespace MelleVan.Ft.Domain.UIA
{
	public class GroupProxy : AutomationElementProxy, INestedControl
	{
		public GroupProxy(UIATestDomainImplementation domain, object theTestObject) : base(domain, theTestObject)
		{
			myTestObject = (AutomationElement)theTestObject;
		}

		public override string GetRole()
		{
			return "GroupBox";
		}

		public override bool ShouldBeMapped()
		{
		    return false;
		}

		public ProxyTestObject UseNestedProxyForControl()
		{
			if (FtDebug.DEBUG)
			{
				debug.debug("GroupProxy, UseNestedProxyForControl.");
			}
			AutomationElement containingDataGridElement = UIAHelper.IsContainedInDataGrid(myTestObject);
			if (containingDataGridElement != null)
			{
				if (FtDebug.DEBUG)
				{
					debug.debug("GroupProxy, UseNestedProxyForControl, Group in Data Grid.");
				}
				return GetMappableProxy(containingDataGridElement);
			}
			// Null means no other proxy stands in for this group.
			return null;
		}
	}
}
