/*
 * Two value-type wrappers for the object under the mouse pointer, each reading properties by
 * reflection through PBUtil. ObjectAtPointerWrapper hands out further wrappers for the band and
 * graphic object, so callers can chain lookups; every wrapper is built even when its lookup yields
 * null, and the getters then return defaults. Because these are structs, copies share the same
 * wrapped reference.
 */
using System;
using MelleVan.Ft.Util;

namespace MelleVan.Ft.Domain.Net.PB
{
    using Object = System.Object;
    public struct DataWindowBand
    {
        private Object bandObj;
        static FtDebug debug = new FtDebug("DataWindowBand");

        public DataWindowBand(object obj)
        {
            bandObj = obj;
        }

        public BandType Type
        {
            get
            {
                BandType retVal = BandType.None;
                Object obj = PBUtil.GetPowerBuilderPropertyValue(bandObj,"Type");
                if (obj != null)
                {
                    // A missing or null Type property gives BandType.None; the cast accepts a
                    // boxed BandType or a value of its underlying type.
                    retVal = (BandType)obj ;
                }
                return retVal;
            }
        }

    }

    public struct ObjectAtPointerWrapper
    {
        private Object objectAtPointer;
        static FtDebug debug = new FtDebug("ObjectAtPointer");

        public ObjectAtPointerWrapper(object obj)
        {
            objectAtPointer = obj;
        }

        public DataWindowBand Band
        {
            get
            {
                return new DataWindowBand(PBUtil.GetPowerBuilderPropertyValue(objectAtPointer,"Band"));
            }
        }

        public int RowNumber
        {
            get
            {
                // Defaults to -1, so a missing or null row number is reported as -1, not as 0.
                int retVal = -1;
                Object obj = PBUtil.GetPowerBuilderPropertyValue(objectAtPointer, "RowNumber");
                if (obj != null)
                {
                    retVal = (int)obj;
                }
                return retVal;
            }
        }

        public GraphicObjectWrapper Gob
        {
            get
            {
                return new GraphicObjectWrapper(PBUtil.GetPowerBuilderPropertyValue(objectAtPointer, "Gob"));
            }
        }
    }
}
