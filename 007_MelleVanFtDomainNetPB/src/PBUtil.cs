/*
 * Reads a named public property from any object by reflection; every wrapper getter in this
 * namespace uses it. It returns null when the object or name is null, when the runtime type has no
 * such public property, when the value is null, or when the lookup or getter throws, which it
 * traces instead of rethrowing.
 */
using System;
using MelleVan.Ft.Util;
using System.Reflection;

namespace MelleVan.Ft.Domain.Net.PB
{
    using Object = System.Object;
    class PBUtil
    {
        static FtDebug debug = new FtDebug("RadioButtonProxy");

        public static Object GetPowerBuilderPropertyValue(Object obj, string propertyName)
        {
            Object retVal = null;
            if (obj == null || propertyName == null)
            {
                debug.Trace("Input NULL for GetPowerBuilderPropertyValue");
                return null;
            }
            try
            {
                PropertyInfo pInfo = obj.GetType().GetProperty(propertyName);
                if (pInfo != null)
                {
                    // A null index list reads a non-indexed property; an indexed property makes
                    // GetValue throw, which ends in the catch and a null result.
                    retVal = pInfo.GetValue(obj, null);
                    if (retVal != null)
                    {
                        debug.Trace("GetPowerBuilderPropertyValue(" + obj.GetType().Name + "," + propertyName + ") = " + retVal.ToString());
                    }
                }
            }
            catch (Exception ex)
            {
                debug.Trace("Exception in getting PB Property " + ex.Message);
            }
            return retVal;
        }
    }
}
