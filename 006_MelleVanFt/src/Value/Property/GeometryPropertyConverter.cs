/*
 * Converts a WPF Geometry into the tool's Geometry value, which holds only the geometry's bounding
 * box. The source and target class names are reported through GetSourceClassName and
 * GetTargetClassName.
 */
using System;
using MelleVan.Ft.Util;
using System.Windows.Media;

namespace MelleVan.Ft.Value.Property
{
    using Object = System.Object;
    public class GeometryPropertyConverter : IConvertPropertyClass
    {
        private const String SOURCE_CLASSNAME = "System.Windows.Media.Geometry";
        private const String TARGET_CLASSNAME = "MelleVan.Ft.Value.Geometry";

        protected static FtDebug debug = new FtDebug("WPFPropertyConverter");

        public String GetSourceClassName()
        {
            return SOURCE_CLASSNAME;
        }

        public String GetTargetClassName()
        {
            return TARGET_CLASSNAME;
        }

        public Object Convert(Object theObject)
        {
            debug.Debug("Convert Called for " + theObject);
            System.Windows.Media.Geometry g = (System.Windows.Media.Geometry)(theObject);
            System.Windows.Rect r = g.Bounds;
            // The value is built from Bounds X, Y, Width and Height. For example, a rectangle at
            // (10,20) sized 30x40 becomes (10,20,30,40).
            return new MelleVan.Ft.Value.Geometry(r.X, g.Bounds.Y, g.Bounds.Width, g.Bounds.Height);
        }
    }
}
