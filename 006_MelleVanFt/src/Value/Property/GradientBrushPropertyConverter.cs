/*
 * Converts a WPF GradientBrush property value into an array of System.Drawing colors, one per
 * gradient stop in stop order. The class names it reports tell callers which source type it
 * accepts and which target type it produces. GetProperties builds the list, and Convert copies
 * that list into a typed array.
 */
using System;
using MelleVan.Ft.Value.Translate;
using System.Windows.Media;
using System.Collections;
using System.Drawing;

namespace MelleVan.Ft.Value.Property
{
    public class GradientBrushPropertyConverter : IConvertPropertyClass
    {
        private const string SOURCE_CLASSNAME = "System.Windows.Media.GradientBrush";
        private const string TARGET_CLASSNAME = "System.Object[]";
        protected static MelleVan.Ft.Util.FtDebug debug = new MelleVan.Ft.Util.FtDebug("WPFPropertyConverter");
        public string GetSourceClassName() {
            return SOURCE_CLASSNAME;
        }
        public string GetTargetClassName() {
            return TARGET_CLASSNAME;
        }

        /// <summary>
        /// Only red, green and blue are copied, and the three-argument FromArgb makes every result
        /// opaque. A stop whose color has alpha 0x80, red 0xFF, green 0 and blue 0 becomes alpha
        /// 255, red 255, green 0, blue 0.
        /// </summary>
        protected virtual ArrayList GetProperties(object theObject) {
            GradientBrush theBrush = (GradientBrush)theObject;
            ArrayList properties = new ArrayList();
            foreach(GradientStop theStop in theBrush.GradientStops){
                System.Windows.Media.Color theStopColor = theStop.Color;
                System.Drawing.Color convertedColor = System.Drawing.Color.FromArgb(theStopColor.R, theStopColor.G, theStopColor.B);
                properties.Add(convertedColor);
            }
            return properties;
        }
        /// <summary>
        /// A brush with no stops gives an empty array. An object that is not a GradientBrush throws
        /// at the cast in GetProperties.
        /// </summary>
        public object Convert(object theObject) {
            debug.Debug("Convert Called for " + theObject );
            ArrayList properties = GetProperties(theObject);
            System.Drawing.Color[] convertedColor = new System.Drawing.Color[properties.Count];
            properties.CopyTo(convertedColor);
            return convertedColor;
        }
    }
}
