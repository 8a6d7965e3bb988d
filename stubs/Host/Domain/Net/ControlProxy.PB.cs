// Stand-in for the host test tool: the .NET domain answers a control's properties by name, as part
// 007's radio buttons need for the datapool (their "Text", through DatapoolUtilities).
using System.Reflection;

namespace MelleVan.Ft.Domain.Net
{
	public partial class ControlProxy
	{
		/// <summary>The public property of that name of the object the proxy stands for, else a property set on the proxy.</summary>
		public override object GetProperty(string propertyName)
		{
			PropertyInfo property = theTestObject == null ? null : theTestObject.GetType().GetProperty(propertyName, BindingFlags.Public | BindingFlags.Instance);
			if (property == null || property.GetIndexParameters().Length != 0)
				return base.GetProperty(propertyName);
			return property.GetValue(theTestObject, null);
		}
	}
}
