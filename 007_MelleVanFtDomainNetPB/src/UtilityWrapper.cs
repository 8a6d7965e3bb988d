/*
 * Converts a coordinate value along an axis between pixels and other units by loading an assembly
 * by name at call time and invoking a same-named method on a freshly created utility instance.
 * PixelsToUnits and UnitsToPixels only pass their method name to GetConvertedValue, which returns
 * 0 whenever the assembly, type or method is missing or the call throws, so callers cannot tell a
 * failure from a real 0 result.
 */
using System;
using MelleVan.Ft.Util;
using System.Reflection;

namespace MelleVan.Ft.Domain.Net.PB
{
    using Object = System.Object;
    public class UtilityWrapper
    {
        static FtDebug debug = new FtDebug("UtilityWrapper");

        public UtilityWrapper()
        { 
        }

        private static int GetConvertedValue(String convType, int val, Axis axis)
        {
            int retVal = 0;
            try
            {
                // Look for the "Sybase.DataWindow.Utility" Class
                // in Sybase.PowerBuilder.DataWindow.Win.DLL
                Assembly dwAssembly = Assembly.Load("Sybase.PowerBuilder.DataWindow.Win");

                Type DataWindowUtilityType = dwAssembly.GetType("Sybase.DataWindow.Utility");
                if (DataWindowUtilityType != null)
                {
                    debug.Trace("Type Found");
                    // A new instance is created on every conversion; the type needs a public
                    // parameterless constructor or CreateInstance throws, which the catch turns
                    // into 0.
                    Object utility = System.Activator.CreateInstance(DataWindowUtilityType);
                    MethodInfo methodInfo = utility.GetType().GetMethod(convType);
                    if (methodInfo != null)
                    {
                        debug.Trace("Method '" + convType + "' Found");
                        // Arguments go in as (value, axis), and the result is unboxed to int, so
                        // the target must take these two and return an int.
                        retVal = (int)methodInfo.Invoke(utility, new Object[] { val, axis });
                        debug.Trace("RetVal = " + retVal);
                    }
                }
            }
            catch (Exception ex)
            {
                debug.Trace("Exception = " + ex.Message);
            }
            return retVal;
        }
        public static int PixelsToUnits(int PixelValue, Axis Axis)
        {
            debug.Trace("Utility : PixelsToUnits (" + PixelValue + "," + Axis + ")");
            return GetConvertedValue("PixelsToUnits",PixelValue, Axis);
        }
        public static int UnitsToPixels(int UnitValue, Axis Axis)
        {
            debug.Trace("Utility : UnitsToPixels");
            return GetConvertedValue("UnitsToPixels", UnitValue, Axis);
        }
    }
}
