/*
 * Exposes a wrapped test object through a fixed set of typed members, reading its properties and
 * calling its methods by reflection, so no compile-time reference to its runtime type is needed.
 * Property getters go through PBUtil.GetPowerBuilderPropertyValue and fall back to a default (0,
 * an empty string or DataWindowStyle.None) when the lookup yields null. Method wrappers look the
 * method up on the object's runtime type, invoke it, trace the outcome and catch exceptions,
 * returning an empty or zero value instead. Objects that come back are wrapped again
 * (ObjectAtPointerWrapper, dwObjectWrapper, GraphicObjectWrapper), so callers keep navigating the
 * same way.
 */
using System;
using MelleVan.Ft.Util;
using System.Reflection;
using System.Windows.Forms;

namespace MelleVan.Ft.Domain.Net.PB
{
    using Object = System.Object;
    public class DataWindowWrapper : Control
    {
        /// <summary>
        /// Shared trace channel for every instance; each reflective call below logs through it.
        /// </summary>
        static FtDebug debug = new FtDebug("DataWindowWrapper");
        public DataWrapper PrimaryData;
        /// <summary>
        /// Every property read and method call is forwarded to this object; it is public, so
        /// replacing it redirects all later calls.
        /// </summary>
        public Object theTestObject;

        public DataWindowWrapper(object theTestObject)
        {
            this.theTestObject = theTestObject;
        }


        public int FirstRowOnPage
        {
            get
            {
                int retVal = 0;
                Object obj = PBUtil.GetPowerBuilderPropertyValue(theTestObject,"FirstRowOnPage");
                if (obj != null)
                {
                    // The cast unboxes, so the property must hold a boxed int; any other type
                    // throws InvalidCastException out of the getter, which has no catch, while a
                    // missing or null property gives 0.
                    retVal = (int)obj;
                }
                return retVal;
            }
        }

        public int LastRowOnPage
        {
            get
            {
                int retVal = 0;
                Object obj = PBUtil.GetPowerBuilderPropertyValue(theTestObject, "LastRowOnPage");
                if (obj != null)
                {
                    retVal = (int)obj;
                }
                return retVal;
            }
        }

        public String Name
        {
            get
            {
                String retVal = "";
                Object obj = PBUtil.GetPowerBuilderPropertyValue(theTestObject, "Name");
                if (obj != null)
                {
                    // A missing or null property gives an empty string, not null.
                    retVal = (String)obj;
                }
                return retVal;
            }
        }

        public DataWindowStyle Style
        {
            get
            {
                DataWindowStyle retVal = DataWindowStyle.None;
                Object obj = PBUtil.GetPowerBuilderPropertyValue(theTestObject, "Style");
                if (obj != null)
                {
                    // Unboxing to the enum accepts a boxed DataWindowStyle or a boxed value of its
                    // underlying type; a missing property gives DataWindowStyle.None.
                    retVal = (DataWindowStyle)obj;
                }
                return retVal;
            }
        }

        public int CurrentRow
        {
            get
            {
                int retVal = 0;
                Object obj = PBUtil.GetPowerBuilderPropertyValue(theTestObject, "CurrentRow");
                if (obj != null)
                {
                    retVal = (int)obj;
                }
                return retVal;
            }
        }

        public int RowCount
        {
            get
            {
                int retVal = 0;
                Object obj = PBUtil.GetPowerBuilderPropertyValue(theTestObject, "RowCount");
                if (obj != null)
                {
                    retVal = (int)obj;
                }
                return retVal;
            }
        }        
        
        public ObjectAtPointerWrapper ObjectUnderMouse
        {
            get
            {
                Object obj = PBUtil.GetPowerBuilderPropertyValue(theTestObject, "ObjectUnderMouse");
                // Wrapped even when the lookup returns null; that wrapper's getters then fall back
                // to their own defaults, for example RowNumber gives -1.
                return new ObjectAtPointerWrapper(obj);
            }
        }

        public void SaveAs(String FileName, FileSaveAsType SaveAsType, bool IncludeColumnHeaders)
        {
            // Tries the exact overload (String, FileSaveAsType, bool) first. If it is absent,
            // every public method named SaveAs is traced with its parameters, and each one with
            // exactly three parameters is invoked with the same arguments. Any exception is traced
            // and not rethrown, so the caller gets no return value or error either way.
            debug.Trace("TODO : DataWindowWrapper.SaveAs File = " + FileName + " Type = " + SaveAsType);
            try
            {
                MethodInfo methodInfo = theTestObject.GetType().GetMethod("SaveAs", new Type[]{typeof(String),
                                                    typeof(FileSaveAsType),typeof(bool)});
                if (methodInfo != null)
                {
                    debug.Trace("Found Method 'SaveAs' in " + theTestObject.GetType().Name);
                    Object retVal = methodInfo.Invoke(theTestObject, new Object[]{FileName,SaveAsType,IncludeColumnHeaders});
                    debug.Trace("invoke_SaveAs (" + FileName + ") = " + retVal.ToString());
                }
                else
                {
                    MethodInfo[] methods = theTestObject.GetType().GetMethods(); 
                    for (int x = 0; x < methods.Length; x++)
                    {
                        if (methods[x].Name.CompareTo("SaveAs") == 0)
                        {
                            debug.Trace("Method[" + x + "] = " + methods[x].Name);
                            ParameterInfo[] pInfo = methods[x].GetParameters();
                            for (int y = 0; y < pInfo.Length; y++)
                            {
                                debug.Trace("          Param[" + y + "] = " + pInfo[y].ToString());
                            }
                            // Only the parameter count is checked here; Invoke itself rejects
                            // arguments that do not fit the parameter types, and that exception
                            // ends the scan through the catch.
                            if (pInfo.Length == 3)
                            {
                                debug.Trace("invoke_SaveAs");
                                methods[x].Invoke(theTestObject, new Object[]{FileName,SaveAsType,IncludeColumnHeaders});
                                debug.Trace("invoke_SaveAs Complete");
                            }
                        }
                    }
                    debug.Trace("Method 'SaveAs' not Found");
                }
            }
            catch (Exception ex)
            {
                debug.Trace("Exception in Invoke method " + ex.Message);
            }
        }

        public String GetText()
        {
            debug.Trace("TODO : DataWindowWrapper.GetText");
            // Matched by name only and invoked with no arguments. The result is cast to String,
            // and an empty string comes back when the method is missing or the call throws.
            MethodInfo methodInfo = theTestObject.GetType().GetMethod("GetText");
            try
            {
                if (methodInfo != null)
                {
                    String retVal = (String)methodInfo.Invoke(theTestObject, null);
                    debug.Trace("invoke_GetText() = " + retVal);
                    return retVal;
                }
            }
            catch (Exception ex)
            {
                debug.Trace("Exception in Invoke method " + ex.Message);
            }
            return "";
        }

        public String Describe(String Syntax)
        {
            // Matched by name only; Syntax is passed as the sole argument. An empty string comes
            // back when the method is missing or fails, which is not distinguishable from an empty
            // result.
            MethodInfo methodInfo = theTestObject.GetType().GetMethod("Describe");
            try
            {
                if (methodInfo != null)
                {
                    String retVal = (String)methodInfo.Invoke(theTestObject, new Object[] { Syntax });
                    debug.Trace("invoke_Describe (" + Syntax + ") = " + retVal);
                    return retVal;
                }
            }
            catch (Exception ex)
            {
                debug.Trace("Exception in Invoke method " + ex.Message);
            }
            return "";
        }

        public dwObjectWrapper Get_dwObject(String given_Name)
        {
            try
            {
                // Matches the overload taking one String. On a missing method or failure the
                // result is null rather than an empty wrapper, so callers must check before
                // reading Name.
                MethodInfo methodInfo = theTestObject.GetType().GetMethod("Get_dwObject", new Type[] { typeof(String) });
                if (methodInfo != null)
                {
                    debug.Trace("Found Method 'Get_dwObject' in " + theTestObject.GetType().Name);
                    Object retVal = methodInfo.Invoke(theTestObject, new Object[] { given_Name });
                    debug.Trace("invoke_Get_dwObject (" + given_Name + ") = " + retVal.ToString());
                    return new dwObjectWrapper(retVal);
                }
                else
                {
                    debug.Trace("Method 'Get_dwObject' not Found");
                }
            }
            catch (Exception ex)
            {
                debug.Trace("Exception in Invoke method " + ex.Message);
            }
            return null;
        }

        public void Modify(String Syntax)
        {
            // Matched by name only; any return value is discarded, and a missing method or a
            // failing call is at most traced, with nothing reported to the caller.
            MethodInfo methodInfo = theTestObject.GetType().GetMethod("Modify");
            try
            {
                if (methodInfo != null)
                {
                    methodInfo.Invoke(theTestObject, new Object[] { Syntax });
                    debug.Trace("invoke_Modify (" + Syntax + ")");
                }
            }
            catch (Exception ex)
            {
                debug.Trace("Exception in Invoke method " + ex.Message);
            }
        }

        public int ScrollToRow(int RowNumber)
        {
            try
            {
                // The target's result is unboxed to int; 0 is returned when the method is missing
                // or the call fails, so it cannot be told apart from a real 0 result.
                MethodInfo methodInfo = theTestObject.GetType().GetMethod("ScrollToRow",new Type[]{typeof(int)});
                if (methodInfo != null)
                {
                    debug.Trace("Found Method 'ScrollToRow' in " + theTestObject.GetType().Name);
                    Object retVal = methodInfo.Invoke(theTestObject, new Object[] { RowNumber });
                    debug.Trace("invoke_ScrollToRow (" + RowNumber + ") = " + retVal.ToString());
                    return (int)retVal;
                }
                else
                {
                    debug.Trace("Method 'ScrollToRow' not Found");
                }
            }
            catch (Exception ex)
            {
                debug.Trace("Exception in Invoke method " + ex.Message);
            }
            return 0;
        }

        public GraphicObjectWrapper GetColumnObjectByNumber(short ColumnNumber)
        {
            debug.Trace("TODO : GetColumnObjectByNumber");
            try
            {
                // Matched by name only, with ColumnNumber passed as the sole argument; the result
                // is wrapped, and null comes back when the method is missing or the call fails.
                MethodInfo methodInfo = theTestObject.GetType().GetMethod("GetColumnObjectByNumber");
                if (methodInfo != null)
                {
                    debug.Trace("Found Method 'GetColumnObjectByNumber' in " + theTestObject.GetType().Name);
                    Object retVal = methodInfo.Invoke(theTestObject, new Object[] { ColumnNumber });
                    debug.Trace("invoke_GetColumnObjectByNumber (" + ColumnNumber + ") = " + retVal.ToString());
                    return new GraphicObjectWrapper(retVal);
                }
                else
                {
                    debug.Trace("Method 'ScrollToRow' not Found");
                }
            }
            catch (Exception ex)
            {
                debug.Trace("Exception in Invoke method " + ex.Message);
            }
            return null;
        }    
    }
}
