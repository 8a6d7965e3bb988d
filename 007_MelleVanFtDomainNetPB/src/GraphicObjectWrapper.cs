/*
 * Wraps a graphic object and reads its properties by reflection through PBUtil, returning defaults
 * when a lookup yields null. X and Y chain one level further by wrapping the fetched value in
 * Int32Property, whose Value getter performs a second lookup.
 */
using System;
using MelleVan.Ft.Util;
namespace MelleVan.Ft.Domain.Net.PB
{
    using Object = System.Object;
    public class GraphicObjectWrapper
    {
        static FtDebug debug = new FtDebug("GraphicObject");
        private Object graphicObject;

        public GraphicObjectWrapper(object obj)
        {
            graphicObject = obj;
        }

        public String Name
        {
            get
            {
                String retVal = "";
                Object obj = PBUtil.GetPowerBuilderPropertyValue(graphicObject, "Name");
                if (obj != null)
                {
                    // A missing or null property gives an empty string; a value that is not a
                    // String throws InvalidCastException.
                    retVal = (String)obj;
                }
                return retVal;
            }
        }
        /// <summary>
        /// The class name of the wrapped graphic object; empty when there is none.
        /// </summary>
        public String TypeName
        {
            get { return graphicObject == null ? "" : graphicObject.GetType().Name; }
        }

        public bool Empty
        {
            get
            {
                // Defaults to true, so a null wrapped object or a missing property reports the
                // object as empty.
                bool retVal = true;
                Object obj = PBUtil.GetPowerBuilderPropertyValue(graphicObject, "Empty");
                if (obj != null)
                {
                    retVal = (bool)obj;
                }
                return retVal;
            }
        }

        public Int32Property X
        {
            get
            {
                // The wrapper is created even when the lookup returns null; its Value then reads
                // -1.
                return new Int32Property(PBUtil.GetPowerBuilderPropertyValue(graphicObject, "X"));
            }
        }

        public Int32Property Y
        {
            get
            {
                return new Int32Property(PBUtil.GetPowerBuilderPropertyValue(graphicObject, "Y"));
            }
        }
    }
}
