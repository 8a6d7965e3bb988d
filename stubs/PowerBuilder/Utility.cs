// Stand-in for the PowerBuilder .NET runtime: unit/pixel conversion. Part 007 loads it by
// Assembly.Load("Sybase.PowerBuilder.DataWindow.Win"), type "Sybase.DataWindow.Utility",
// Activator.CreateInstance, GetMethod(name) and Invoke(utility, { int, its own Axis enum }).
using System;

namespace Sybase.DataWindow
{
	/// <summary>
	/// Converts between DataWindow units and pixels by a fixed factor per axis:
	/// one pixel is <see cref="UnitsPerPixelX"/> units across and <see cref="UnitsPerPixelY"/> units down.
	/// Units to pixels rounds to the nearest pixel (halves away from zero); pixels to units is exact.
	/// The DataWindow control uses the same rule for its layout, Describe and hit-testing.
	/// </summary>
	public class Utility
	{
		public const int UnitsPerPixelX = 4;
		public const int UnitsPerPixelY = 5;

		/// <summary>
		/// The axis is taken as any enum whose number is an <see cref="Axis"/> value (0 = X, 1 = Y): callers pass
		/// their own copy of the enum by reflection, and Mono will not convert one enum type to another.
		/// One method per name, because callers look it up by name alone.
		/// </summary>
		public static int UnitsToPixels(int unitValue, Enum axis)
		{
			return (int)Math.Round((double)unitValue / UnitsPerPixel(axis), MidpointRounding.AwayFromZero);
		}

		public static int PixelsToUnits(int pixelValue, Enum axis)
		{
			return pixelValue * UnitsPerPixel(axis);
		}

		private static int UnitsPerPixel(Enum axis)
		{
			switch ((Axis)Convert.ToInt32(axis))
			{
				case Axis.X:
					return UnitsPerPixelX;
				case Axis.Y:
					return UnitsPerPixelY;
				default:
					throw new ArgumentOutOfRangeException("axis", axis, "Axis must be X (0) or Y (1)");
			}
		}
	}
}
