/*
 * Wraps an object returned by DataWindowWrapper.Get_dwObject and reads its Name by reflection
 * through PBUtil, returning an empty string when the wrapped object is null or the property is
 * missing or null.
 */
using System;
using MelleVan.Ft.Util;
namespace MelleVan.Ft.Domain.Net.PB
{
    using Object = System.Object;
    public class dwObjectWrapper
    {
        static FtDebug debug = new FtDebug("dwObject");
        private Object dwObject;

        public dwObjectWrapper(object obj)
        {
            dwObject = obj;
        }

        public String Name
        {
            get
            {
                String retVal = "";
                Object obj = PBUtil.GetPowerBuilderPropertyValue(dwObject, "Name");
                if (obj != null)
                {
                    retVal = (String)obj;
                }
                return retVal;
            }
        }
    }
}
