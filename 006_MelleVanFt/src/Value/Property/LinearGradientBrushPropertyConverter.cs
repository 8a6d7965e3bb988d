/*
 * Converter that reports LinearGradientBrush as its source class and otherwise converts exactly as
 * the gradient-brush base does. It lists IConvertPropertyClass again, so calls through that
 * interface bind to the class-name and Convert methods declared here, which hide the base ones
 * rather than override them.
 */
using System;
using MelleVan.Ft.Value.Translate;
using System.Windows.Media;
using System.Collections;
using System.Drawing;

namespace MelleVan.Ft.Value.Property
{
    public class LinearGradientBrushPropertyConverter : GradientBrushPropertyConverter, IConvertPropertyClass
    {
        private const string SOURCE_CLASSNAME = "System.Windows.Media.LinearGradientBrush";
        private const string TARGET_CLASSNAME = "System.Object[]";
        /// <summary>
        /// Hides the base logger with a separate instance that has the same category name.
        /// </summary>
        protected static new MelleVan.Ft.Util.FtDebug debug = new MelleVan.Ft.Util.FtDebug("WPFPropertyConverter");
        public string GetSourceClassName() {
            return SOURCE_CLASSNAME;
        }
        public string GetTargetClassName() {
            return TARGET_CLASSNAME;
        }

        /// <summary>
        /// Adds nothing to the base stop-color list.
        /// </summary>
        protected override ArrayList GetProperties(object theObject) {
            ArrayList properties = base.GetProperties(theObject);
            return properties;
        }
        /// <summary>
        /// Same steps as the base Convert, but calls on this type or its interface log through this
        /// class's logger.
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
