/*
 * Wraps a value fetched by reflection and exposes its Value property as an int; the getter returns
 * -1 when the wrapped object is null or the property is missing or null.
 */
using System;
using MelleVan.Ft.Util;
namespace MelleVan.Ft.Domain.Net.PB
{
    using Object = System.Object;
    public class Int32Property
    {
        static FtDebug debug = new FtDebug("Int32Property");
        private Object int32Value;

        public Int32Property(object obj)
        {
            int32Value = obj;
        }

        public int Value
        {
            get
            {
                int retVal = -1;
                Object obj = PBUtil.GetPowerBuilderPropertyValue(int32Value, "Value");
                if (obj != null)
                {
                    // Unboxing means the property must hold a boxed int; any other type throws
                    // InvalidCastException.
                    retVal = (int)obj;
                }
                return retVal;
            }
        }
    }
}
