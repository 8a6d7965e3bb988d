/*
 * Holds an object given at construction; Rows does not read that object and returns a one-element
 * array holding an empty string.
 */
using System;
using MelleVan.Ft.Util;

namespace MelleVan.Ft.Domain.Net.PB
{
    using Object = System.Object;
    public class DataWrapper
    {
        static FtDebug debug = new FtDebug("DataWrapper");
        private Object data;

        public DataWrapper(object obj)
        {
           data = obj;
        }

        public Object[] Rows 
        {
            get
            {
                debug.Trace("TODO : get_Rows");
                return new Object[]{""};
            }
        }
    }
}
