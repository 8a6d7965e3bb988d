// Stand-in for the host test tool: a point of a script step that lies outside the object it names.
namespace MelleVan.Ft
{
	public partial class CoordinateOnWrongObjectException : MelleVanException
	{
		public CoordinateOnWrongObjectException(System.Drawing.Point point) : base("coordinate on wrong object: " + point)
		{
		}
	}
}
