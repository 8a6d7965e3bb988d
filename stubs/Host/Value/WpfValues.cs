// Stand-in for the host test tool: the host's values that WPF property values are converted to (a
// size, the bounds of a geometry, an ellipse). They hold their numbers for real.
namespace MelleVan.Ft.Value
{
	/// <summary>A width and a height.</summary>
	public partial class Size
	{
		private readonly double width;
		private readonly double height;

		public Size(double width, double height)
		{
			this.width = width;
			this.height = height;
		}

		public override bool Equals(object obj)
		{
			Size other = obj as Size;
			return other != null && other.width.Equals(width) && other.height.Equals(height);
		}

		public override int GetHashCode()
		{
			return width.GetHashCode() ^ (31 * height.GetHashCode());
		}

		public override string ToString()
		{
			return "Size(" + width + ", " + height + ")";
		}
	}

	/// <summary>A geometry, by its bounding rectangle.</summary>
	public partial class Geometry
	{
		private readonly double x;
		private readonly double y;
		private readonly double width;
		private readonly double height;

		public Geometry(double x, double y, double width, double height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}

		public override string ToString()
		{
			return "Geometry(" + x + ", " + y + ", " + width + ", " + height + ")";
		}
	}

	/// <summary>An ellipse, by its centre and radii.</summary>
	public partial class EllipseGeometry
	{
		private readonly double centerX;
		private readonly double centerY;
		private readonly double radiusX;
		private readonly double radiusY;

		public EllipseGeometry(double centerX, double centerY, double radiusX, double radiusY)
		{
			this.centerX = centerX;
			this.centerY = centerY;
			this.radiusX = radiusX;
			this.radiusY = radiusY;
		}

		public override string ToString()
		{
			return "EllipseGeometry(" + centerX + ", " + centerY + ", " + radiusX + ", " + radiusY + ")";
		}
	}
}
