/*
 * Turns WPF property values into types the test framework records. Each converter reports the
 * source and target type names it handles and converts one instance by casting and copying fields.
 */
using System;
using System.Drawing;
using System.Windows;
using System.Windows.Media;

using MelleVan.Ft;
using MelleVan.Ft.Domain;
using MelleVan.Ft.Domain.Net;
using MelleVan.Ft.Domain.Net.Utils;
using MelleVan.Ft.Util;

using MelleVan.Ft.Object.Impl.Wpf;

namespace MelleVan.Ft.Value.Property {
	using Object = System.Object;
	public class SolidColorBrushPropertyConverter : IConvertPropertyClass {

		/// <summary>
		/// These names are what identify the types a converter handles, so they must match the full
		/// type names exactly.
		/// </summary>
		private const string SOURCE_CLASSNAME = "System.Windows.Media.SolidColorBrush";
		private const string TARGET_CLASSNAME = "System.Drawing.Color";

		/// <summary>
		/// Each converter class has its own logger, although both use the same category name.
		/// </summary>
		protected static FtDebug debug = new FtDebug("WPFPropertyConverter");

		public string GetSourceClassName() {
			return SOURCE_CLASSNAME;
		}

		public string GetTargetClassName() {
			return TARGET_CLASSNAME;
		}

		public Object Convert(Object theObject) {
			debug.Debug("Convert Called for " + theObject);
			SolidColorBrush solidBrush = (SolidColorBrush) theObject;
			System.Windows.Media.Color myWinMediaColor = solidBrush.Color;
			// Alpha is dropped and FromArgb with three components gives an opaque color; a brush
			// color of A=128, R=255, G=0, B=0 becomes A=255, R=255, G=0, B=0.
			System.Drawing.Color drawingColor = System.Drawing.Color.FromArgb(myWinMediaColor.R, myWinMediaColor.G, myWinMediaColor.B);
			return drawingColor;
		}
	}
	
	public class EllipseGeometryPropertyConverter : IConvertPropertyClass {

		private const string SOURCE_CLASSNAME = "System.Windows.Media.EllipseGeometry";
		private const string TARGET_CLASSNAME = "MelleVan.Ft.Value.EllipseGeometry";

		protected static FtDebug debug = new FtDebug("WPFPropertyConverter");

		public string GetSourceClassName() {
			return SOURCE_CLASSNAME;
		}
		
		public string GetTargetClassName() {
			return TARGET_CLASSNAME;
		}
		
		public Object Convert(Object theObject) {
			debug.Debug("Convert Called for " + theObject);
			System.Windows.Media.EllipseGeometry moveingEllipse = (System.Windows.Media.EllipseGeometry) theObject;
			System.Windows.Point center = moveingEllipse.Center;
			// Copies only the center coordinates and the two radii into the framework's own
			// EllipseGeometry value.
			return new MelleVan.Ft.Value.EllipseGeometry(center.X, moveingEllipse.Center.Y, moveingEllipse.RadiusX, moveingEllipse.RadiusY);
		}
	}

}
