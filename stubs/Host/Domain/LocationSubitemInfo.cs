// Stand-in for the host test tool: what a proxy found for a Location subitem (a named place on a
// control, such as a scroll-bar part).
namespace MelleVan.Ft.Domain
{
	public partial class LocationSubitemInfo : SubitemInfo
	{
		public LocationSubitemInfo()
		{
		}
	}
}
