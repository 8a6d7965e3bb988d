using System;
using System.Drawing;
using System.Windows;
using MelleVan.Ft.Sys;
using MelleVan.Ft.Domain;
using MelleVan.Ft.Domain.Net;
using MelleVan.Ft.Value;
using MelleVan.Ft.Script;
using MelleVan.Ft.Util;

namespace MelleVan.Ft.Value.Property
{

	/// <summary>
	/// This class converts the System.Windows.Point to MelleVan.Ft.Value.DPoint
	/// </summary>
	public class WpfPointPropertyConverter : IConvertPropertyClass
	{
		/// <summary>
		/// Debug category name shared by all three converters in this file.
		/// </summary>
		protected static FtDebug debug = new FtDebug("WPFPropertyConverter");

		// Source class is the WPF class that must be converted
		private const string SOURCE_CLASSNAME = "System.Windows.Point";
		// Target class is the Functional Tester class we are converting it to
		private const string TARGET_CLASSNAME = "MelleVan.Ft.Value.DPoint";

		/// <summary>
		/// Returns source class name
		/// </summary>
		/// <returns></returns>
		public string GetSourceClassName()
		{
			return SOURCE_CLASSNAME;
		}


		/// <summary>
		/// Returns target class name
		/// </summary>
		/// <returns></returns>
		public string GetTargetClassName()
		{
			return TARGET_CLASSNAME;
		}


		/// <summary>
		/// Convert the source class into target class
		/// </summary>
		/// <param name="theObject">The object to convert</param>
		/// <returns>The converted object</returns>
		public object Convert(object theObject)
		{
			debug.Debug("Convert Called for " + theObject);
			// Unboxing cast: anything other than a boxed System.Windows.Point throws
			// InvalidCastException, and null throws NullReferenceException.
			System.Windows.Point wpfPoint = (System.Windows.Point)theObject;

			// Coordinates are copied as doubles, unrounded; e.g. (10.5, 3.25) stays (10.5, 3.25).
			return new DPoint(wpfPoint.X, wpfPoint.Y);
		}
	}
    
    /// <summary>
    /// converts the System.Windows.Media.Color to System.Drawing.Color
    /// </summary>
    public class WpfColorPropertyConverter : IConvertPropertyClass
    {
        /// <summary>
        /// Same debug category as the point converter, so output from both shares one name.
        /// </summary>
        protected static FtDebug debug = new FtDebug("WPFPropertyConverter");

        // Source class is the WPF class that must be converted
        private const string SOURCE_CLASSNAME = "System.Windows.Media.Color";
        // Target class is the Functional Tester class we are converting it to
        private const string TARGET_CLASSNAME = "System.Drawing.Color";

        /// <summary>
        /// Returns source class name
        /// </summary>
        /// <returns></returns>
        public string GetSourceClassName()
        {
            return WpfColorPropertyConverter.SOURCE_CLASSNAME;
        }


        /// <summary>
        /// Returns target class name
        /// </summary>
        /// <returns></returns>
        public string GetTargetClassName()
        {
            return WpfColorPropertyConverter.TARGET_CLASSNAME;
        }


        /// <summary>
        /// Convert the source class into target class
        /// </summary>
        /// <param name="theObject">The object to convert</param>
        /// <returns>The converted object</returns>
        public object Convert(object theObject)
        {
            debug.Debug("Convert Called for " + theObject);
            // Unboxing cast; a non-Color or null argument throws.
            System.Windows.Media.Color color = (System.Windows.Media.Color)theObject;
            // Alpha is dropped: FromArgb with three components yields a fully opaque colour, so
            // #80FF0000 becomes #FFFF0000. ScRGB precision beyond the byte channels is also lost.
            System.Drawing.Color wpfColor = System.Drawing.Color.FromArgb((int) color.R, (int) color.G, (int) color.B);
            return wpfColor;
        }
    }

    /// <summary>
    /// This class converts the System.Windows.Size to MelleVan.Ft.Value.Size
    /// </summary>
    public class SizePropertyConverter : IConvertPropertyClass
    {
        protected static FtDebug debug = new FtDebug("WPFPropertyConverter");

        // Source class is the WPF class that must be converted
        private const string SOURCE_CLASSNAME = "System.Windows.Size";
        // Target class is the Functional Tester class we are converting it to
        private const string TARGET_CLASSNAME = "MelleVan.Ft.Value.Size";

        /// <summary>
        /// Returns source class name
        /// </summary>
        /// <returns></returns>
        public string GetSourceClassName()
        {
            return SOURCE_CLASSNAME;
        }


        /// <summary>
        /// Returns target class name
        /// </summary>
        /// <returns></returns>
        public string GetTargetClassName()
        {
            return TARGET_CLASSNAME;
        }


        /// <summary>
        /// Convert the source class into target class
        /// </summary>
        /// <param name="theObject">The object to convert</param>
        /// <returns>The converted object</returns>
        public object Convert(object theObject)
        {
            debug.Debug("Convert Called for " + theObject);
            // Unboxing cast; a non-Size or null argument throws.
            System.Windows.Size wpfSize = (System.Windows.Size)theObject;
            // Width and height pass through as doubles; Size.Empty carries negative infinity
            // values into the target unchanged.
            return new MelleVan.Ft.Value.Size(wpfSize.Width, wpfSize.Height);
        }
    }
}
