/*
 * Exposes a SAP GUI main frame window as a top-level window proxy. It reads frame-specific
 * properties from the wrapped GuiFrameWindow, parses connection and session numbers from its Id,
 * and takes the title text from a child named "titl". Only ElementVisualizationMode among these
 * can be written. Window actions call GuiFrameWindow directly or use a TopLevelWindow built from
 * the handle, and label search and scrolling go to the "usr" child. When a SendVKey command
 * becomes a script step, keyDescription turns the key code into a named constant. Application,
 * connection and session are reached through the parent chain.
 */
using System;
using System.Collections;
using System.Resources;
using MelleVan.Ft;
using MelleVan.Ft.Network;
using MelleVan.Ft.Object;
using MelleVan.Ft.Object.Interfaces;
using MelleVan.Ft.Object.Library;
using MelleVan.Ft.Vp;
using MelleVan.Ft.Sys;
using MelleVan.Ft.Script;
using MelleVan.Ft.Domain.JavaScript;
using MelleVan.Ft.Exceptions;
using MelleVan.Ft.Domain.Web;
using MelleVan.Ft.Sys.Graphical;
using MelleVan.Ft.Java.Vp;
using Interop.SAPScripting;
using System.Drawing;
using System.Diagnostics;

namespace MelleVan.Ft.Domain.SAP
{
    using Point = System.Drawing.Point;
    using Object = System.Object;

    /// <summary>
    /// Maps to a SAPGuiFrameWindow test object.
    /// </summary>
    public class SAPGuiFrameWindowProxy : SAPGuiVContainerProxy,
                                          ITopWindow,
                                          IFrame,
                                          IGraphical
                                          
    {
        // Define properties that are not in the common set of properties defined in the ObjectProxy class.
        protected const String PROPERTY_PROCESSNAME = ".processName";
        /// <summary>
        /// Names starting with a dot are computed by this proxy. The others map onto same-named
        /// members of GuiFrameWindow, read at call time.
        /// </summary>
        protected const String PROPERTY_CONNECTIONNUMBER = ".connectionNumber";
        protected const String PROPERTY_SESSIONNUMBER = ".sessionNumber";
        protected const String PROPERTY_TITLEBARTEXT = ".titlebarText";
        protected const String PROPERTY_ICONIC = "Iconic";
        protected const String PROPERTY_WORKINGPANEWIDTH = "WorkingPaneWidth";
        protected const String PROPERTY_WORKINGPANEHEIGHT = "WorkingPaneHeight";
        protected const String PROPERTY_HANDLE = "Handle";
        protected const String PROPERTY_SYSTEMFOCUS = "SystemFocus";
        protected const String PROPERTY_GUIFOCUS = "GuiFocus";
        protected const String PROPERTY_ELEMENTVISUALIZATIONMODE = "ElementVisualizationMode";

        /// <summary>
        /// parseArrayIndex looks for these prefixes in the window Id, each followed by "[", to find
        /// the bracketed connection or session index.
        /// </summary>
        private const string SESSION_PREFIX = "ses";
        private const string CONNECTION_PREFIX = "con";
        /// <summary>
        /// The position of each entry is its virtual key code, and null entries are codes that have
        /// no name in this table.
        /// </summary>
        protected String[] keyDescription = { "VKEY_ENTER", 
"VKEY_F1",
"VKEY_F2",
"VKEY_F3",
"VKEY_F4",
"VKEY_F5",
"VKEY_F6",
"VKEY_F7",
"VKEY_F8",
"VKEY_F9",
"VKEY_F10",
"VKEY_CTRL_S",
"VKEY_F12",
"VKEY_SHIFT_F1",
"VKEY_SHIFT_F2",
"VKEY_SHIFT_F3",
"VKEY_SHIFT_F4",
"VKEY_SHIFT_F5",
"VKEY_SHIFT_F6",
"VKEY_SHIFT_F7",
"VKEY_SHIFT_F8",
"VKEY_SHIFT_F9",
"VKEY_SHIFT_CTRL_0",
"VKEY_SHIFT_F11",
"VKEY_SHIFT_F12",
"VKEY_CTRL_F1",
"VKEY_CTRL_F2",
"VKEY_CTRL_F3",
"VKEY_CTRL_F4",
"VKEY_CTRL_F5",
"VKEY_CTRL_F6",
"VKEY_CTRL_F7",
"VKEY_CTRL_F8",
"VKEY_CTRL_F9",
"VKEY_CTRL_F10",
"VKEY_CTRL_F11",
"VKEY_CTRL_F12",
"VKEY_CTRL_SHIFT_F1",
"VKEY_CTRL_SHIFT_F2",
"VKEY_CTRL_SHIFT_F3",
"VKEY_CTRL_SHIFT_F4",
"VKEY_CTRL_SHIFT_F5",
"VKEY_CTRL_SHIFT_F6",
"VKEY_CTRL_SHIFT_F7",
"VKEY_CTRL_SHIFT_F8",
"VKEY_CTRL_SHIFT_F9",
"VKEY_CTRL_SHIFT_F10",
"VKEY_CTRL_SHIFT_F11",
"VKEY_CTRL_SHIFT_F12",
null,
null,
null,
null,
null,
null,
null,
null,
null,
null,
null,
null,
null,
null,
null,
null,
null,
null,
null,
null,
null,
"VKEY_CTRL_E",
"VKEY_CTRL_F",
"VKEY_CTRL_FSLASH",
"VKEY_CTRL_BSLASH",
"VKEY_CTRL_N",
"VKEY_CTRL_O",
"VKEY_CTRL_X",
"VKEY_CTRL_C",
"VKEY_CTRL_V",
"VKEY_CTRL_Z",
"VKEY_CTRL_PAGEUP",
"VKEY_PAGEUP",
"VKEY_PAGEDOWN",
"VKEY_CTRL_PAGEDOWN",
"VKEY_CTRL_G",
"VKEY_CTRL_R",
"VKEY_CTRL_P",
null,
null,
null,
null,
null,
null,
null,
"VKEY_SHIFT_F10"};

        public SAPGuiFrameWindowProxy(SAPTestDomainImplementation domain, IChannel channel, object theTestObject)
            : base(domain, channel, theTestObject)
        {

        }
        /// <see cref="ObjectProxy.GetProperty"/>
        public override Object GetProperty(String propertyName)
        {
            object val = null;
            // A null name is handed to the base class unchanged.
            if (propertyName !=null)
            {
                switch (propertyName)
                {
                    case PROPERTY_PROCESSNAME:
                        // Reports the main module name of the process running this code, wrapped
                        // in a ProcessName.
                        val = new ProcessName(Process.GetCurrentProcess().MainModule.ModuleName);
                        break;

                    case PROPERTY_CONNECTIONNUMBER:
                        val = GetConnectionNumber();
                        break;

                    case PROPERTY_SESSIONNUMBER:
                        val = GetSessionNumber();
                        break;

                    case PROPERTY_ICONIC:
                       val= ((GuiFrameWindow)theTestObject).Iconic;
                        break;

                    case PROPERTY_WORKINGPANEWIDTH:
                        val = ((GuiFrameWindow)theTestObject).WorkingPaneWidth;
                        break;

                    case PROPERTY_WORKINGPANEHEIGHT:
                         val=((GuiFrameWindow)theTestObject).WorkingPaneHeight;
                        break;

                    case PROPERTY_HANDLE:
                        val = ((GuiFrameWindow)theTestObject).Handle;
                        break;

                    case PROPERTY_SYSTEMFOCUS:
                        val = ((GuiFrameWindow)theTestObject).SystemFocus;
                        break;
                   
                    case PROPERTY_GUIFOCUS:
                        val=((GuiFrameWindow)theTestObject).GuiFocus;
                        break;

                    case PROPERTY_ELEMENTVISUALIZATIONMODE:
                        val = ((GuiFrameWindow)theTestObject).ElementVisualizationMode;
                        break;

                    case PROPERTY_TITLEBARTEXT:
                        // Scans the children from GetChildren for one whose name is exactly "titl"
                        // and returns that child's text. A child whose property reads throw is
                        // skipped, and with no match the value stays null.
                        ProxyTestObject[] children = GetChildren();
                        for (int i = 0; i < children.Length; i++)
                        {
                             try
                             {
                                 String name = children[i].GetProperty(PROPERTY_NAME) as String;
                                 if (name != null && name.Equals("titl"))
                                 {
                                        val = children[i].GetProperty(PROPERTY_TEXT);
                                        break;
                                 }
                             }
                             catch (System.Exception)
                             { }
                        }
                        break;

                    default:
                        val = base.GetProperty(propertyName);
                        break;
                }
            }
            else
            {
                val = base.GetProperty(propertyName);
            }
            return val;
        }

        /// <see cref="ObjectProxy.GetProperties" />
        public override Hashtable GetProperties()
        {
            // Hashtable.Add rejects keys that are already present, so this relies on the base
            // table holding none of these names.
            Hashtable properties = base.GetProperties();
            properties.Add(PROPERTY_PROCESSNAME, GetPropertyInternal(PROPERTY_PROCESSNAME));
            properties.Add(PROPERTY_CONNECTIONNUMBER, GetPropertyInternal(PROPERTY_CONNECTIONNUMBER));
            properties.Add(PROPERTY_SESSIONNUMBER, GetPropertyInternal(PROPERTY_SESSIONNUMBER));
            properties.Add(PROPERTY_ICONIC, GetPropertyInternal(PROPERTY_ICONIC));
            properties.Add(PROPERTY_WORKINGPANEWIDTH,GetPropertyInternal(PROPERTY_WORKINGPANEWIDTH));
            properties.Add(PROPERTY_WORKINGPANEHEIGHT, GetPropertyInternal(PROPERTY_WORKINGPANEHEIGHT));
            properties.Add(PROPERTY_HANDLE, GetPropertyInternal(PROPERTY_HANDLE));
            properties.Add(PROPERTY_ELEMENTVISUALIZATIONMODE, GetPropertyInternal(PROPERTY_ELEMENTVISUALIZATIONMODE));
            properties.Add(PROPERTY_TITLEBARTEXT, GetPropertyInternal(PROPERTY_TITLEBARTEXT));
            return properties;
        }

        /// <see cref="ObjectProxy.GetNonValueProperties" />
        public override Hashtable GetNonValueProperties()
        {
            // The two focus flags are reported here as non-value properties and not in
            // GetProperties.
            Hashtable nonValueProps = base.GetNonValueProperties();
            nonValueProps.Add(PROPERTY_SYSTEMFOCUS, GetPropertyInternal(PROPERTY_SYSTEMFOCUS));
            nonValueProps.Add(PROPERTY_GUIFOCUS, GetPropertyInternal(PROPERTY_GUIFOCUS));
            return nonValueProps;
        }

        /// <see cref="ObjectProxy.GetRecognitionProperties"/>
        public override Hashtable GetRecognitionProperties()
        {
            // Uses the same lookup as the other SAP proxies: the class name first, then the
            // wrapped object's .NET base types by full name. Keys whose property is not found are
            // omitted.
            String testDomainName = ((TestDomain)domain).GetName();
            Hashtable recognitionAttrMap = RecognitionAttributesManager.GetRecognitionAttributes(GetObjectClassName(), testDomainName);

            if (recognitionAttrMap == null)
            {
                Type type = theTestObject.GetType();
                for (Type superType = type.BaseType; superType != null; superType = superType.BaseType)
                {
                    recognitionAttrMap = RecognitionAttributesManager.GetRecognitionAttributes(superType.FullName, testDomainName);
                    if (recognitionAttrMap != null)
                        break;
                }
                if (recognitionAttrMap == null)
                    throw new RecognitionAttributesManagerException("Recognition Attributes of class " + GetObjectClassName() + " are not found");
            }

            HashtableEx res = new HashtableEx();
            foreach (String key in recognitionAttrMap.Keys)
            {
                try
                {
                    res.Put(key, GetProperty(key));
                }
                catch (PropertyNotFoundException) { }
            }
            return res;
        }

        /// <see cref="ObjectProxy.SetProperty"/>
        /// <exception cref="PropertyAccessException">If an attempt is made to set a read-only property.</exception>

        public override void SetProperty(String propertyName, Object val)
        {
            // A null name skips the switch and goes to the base class.
            if (propertyName !=null)
            {
                switch (propertyName)
                {
                    // Accepts any value whose string form Convert.ToBoolean parses, such as true,
                    // "True" or "false". Any other text throws FormatException.
                    case PROPERTY_ELEMENTVISUALIZATIONMODE:
                        ((GuiFrameWindow)theTestObject).ElementVisualizationMode = Convert.ToBoolean(val.ToString());
                        break;

                    // Every other frame-specific property is read-only, and writing one throws
                    // PropertyAccessException naming the class and the property. Unknown names
                    // fall through to the base class.
                    case PROPERTY_PROCESSNAME:
                    case PROPERTY_CONNECTIONNUMBER:
                    case PROPERTY_SESSIONNUMBER:
                    case PROPERTY_ICONIC:
                    case PROPERTY_WORKINGPANEWIDTH:
                    case PROPERTY_WORKINGPANEHEIGHT:
                    case PROPERTY_HANDLE:
                    case PROPERTY_SYSTEMFOCUS:
                    case PROPERTY_GUIFOCUS:
                    case PROPERTY_TITLEBARTEXT:
                        throw new PropertyAccessException(GetObjectClassName() + "." + propertyName);

                    default:
                        base.SetProperty(propertyName, val);
                        break;
                }
            }
            else
            {
                base.SetProperty(propertyName, val);
            }

        }

        public override int GetRecognitionPropertyWeight(String propertyName)
        {
            // A blank name gives 0. Otherwise the stored weight string is parsed with int.Parse,
            // and a missing or blank weight throws RecognitionAttributesManagerException.
            if (propertyName == null || propertyName.Trim().Length == 0)
                return 0;

            String testDomainName = ((TestDomain)domain).GetName();
            Hashtable recognitionAttrMap = RecognitionAttributesManager.GetRecognitionAttributes(GetObjectClassName(), testDomainName);

            if (recognitionAttrMap == null)
            {
                Type type = theTestObject.GetType();
                for (Type superType = type.BaseType; superType != null; superType = superType.BaseType)
                {
                    recognitionAttrMap = RecognitionAttributesManager.GetRecognitionAttributes(superType.FullName, testDomainName);
                    if (recognitionAttrMap != null)
                        break;
                }

                if (recognitionAttrMap == null)
                    throw new RecognitionAttributesManagerException("Unable to find the recognition properties of class" + GetObjectClassName() + propertyName + " properties weight");
            }


            String attrValue = (String)recognitionAttrMap[propertyName];
            if (attrValue != null && attrValue.Trim().Length > 0)
                return int.Parse(attrValue);

            throw new RecognitionAttributesManagerException("Unable to find the recognition properties for class" + GetObjectClassName() + propertyName + " properties weight");
        }

        public override bool ShouldBeMapped()
        {
            return false;
        }
        
        #region -- ITopWindow ---

        /// <see cref="TopWindow.InputKeys"/>
        public void InputKeys(string keys)
        {
            // Keyboard input, activation and resizing go to the native window through GetWindow.
            // Maximize, minimize, restore, close and move call the SAP scripting object directly.
            GetWindow().KeyEmit(keys);
        }

        /// <see cref="TopWindow.InputChars"/>
        public void InputChars(string characters)
        {
            GetWindow().KeyEmitUninterpreted(characters);
        }

        /// <see cref="TopWindow.ClickDisabled"/>
        public void ClickDisabled()
        {
            GetWindow().ClickDisabled();
        }

        /// <see cref="TopWindow.Activate"/>
        public void Activate()
        {
            TopLevelWindow window = GetWindow();
            window.Activate();
        }

        /// <see cref="TopWindow.Maximize"/>
        public void Maximize()
        {
            ((GuiFrameWindow)theTestObject).Maximize(); 
        }

        /// <see cref="TopWindow.ContextHelp"/>
        public void ContextHelp()
        {
        }

        /// <see cref="TopWindow.IsIconified"/>
        public bool IsIconified()
        {
              // Reads Iconic from the scripting object, not from the native window.
              return ((GuiFrameWindow)theTestObject).Iconic;
        }

        /// <see cref="TopWindow.Minimize"/>
        public void Minimize()
        {
            ((GuiFrameWindow)theTestObject).Iconify(); 
        }

        /// <see cref="TopWindow.Close"/>
        public void Close()
        {
            ((GuiFrameWindow)theTestObject).Close();
        }

        /// <see cref="TopWindow.Resize"/>
        public void Resize(int width, int height)
        {
            TopLevelWindow window = GetWindow();
            window.Resize(width, height);
        }

        /// <see cref="TopWindow.Restore"/>
        public void Restore()
        {
            ((GuiFrameWindow)theTestObject).Restore(); 
        }

        /// <see cref="TopWindow.Move"/>
        public void Move(Point pt)
        {
            // Passing the current Width and Height means only the position changes.
            GuiFrameWindow obj = ((GuiFrameWindow)theTestObject);
            obj.MoveWindow(pt.X, pt.Y, obj.Width, obj.Height); 
        }

        private int GetSessionNumber()
        {
            string id = ((GuiFrameWindow)theTestObject).Id;
            // Both numbers are parsed from the window Id as the scripting object reports it at
            // call time.
            return parseArrayIndex(id, SESSION_PREFIX);
        }

        private int GetConnectionNumber()
        {
            string id = ((GuiFrameWindow)theTestObject).Id;
            return parseArrayIndex(id, CONNECTION_PREFIX);
        }

        /// <summary>
        /// Finds the first occurrence of the prefix plus "[" and parses the text up to the next
        /// "]". For example, the Id "/app/con[0]/ses[1]/wnd[0]" with prefix "ses" puts start just
        /// after "ses[" and stop at the following "]", giving the text "1" and the result 1. A
        /// missing prefix, a missing "]" or empty brackets return 0. Text that int.Parse rejects is
        /// logged as an error and also returns 0.
        /// </summary>
        private int parseArrayIndex(string str, string prefix)
        {
            int index = 0;
            prefix = prefix + "[";
            int start = str.IndexOf(prefix);

            if (start != -1)
            {
                start += prefix.Length;
                int stop = str.IndexOf("]", start);
                if (stop != -1)
                {
                    string sessionStr = str.Substring(start, stop - start);
                    if (sessionStr.Length > 0)
                    {
                        try
                        {
                            index = int.Parse(sessionStr);
                        }
                        catch (System.Exception ex)
                        {
                            SAPGuiComponentProxy.debug.Error("Exception parsing index for con/ses: " + ex.ToString());
                        }
                    }
                }
            }

            return index;
        }

        protected TopLevelWindow GetWindow()
        {
            // Builds a new TopLevelWindow from the native Handle on every call, so no window state
            // is kept between calls.
            return new TopLevelWindow((long)((GuiFrameWindow)theTestObject).Handle);
        }

        // Attaching virtual key codes to task descriptions took place in SAP 6.2. Rather then write a method to return the SAP toolbar key code 
        // in the appropriate script format, just retrieve it from these arrays. The order of these enumerations should not change.
         
        protected override SAPMethodInfo GetProxyMethodInfo(GuiComponent component, Object[] commandArray)
        {
            // commandArray[1] holds the method name. For SendVKey, commandArray[2] holds the key
            // code as a boxed int.
            String methodName = commandArray[1] as String;
            // Upper-cases the first letter with fixed en-US rules, so a recorded "sendVKey"
            // compares equal to "SendVKey" whatever the machine's locale. The name must be
            // non-empty, because Substring(0, 1) throws on an empty string.
            methodName = methodName.Substring(0, 1).ToUpper(new System.Globalization.CultureInfo("en-US")) + methodName.Substring(1);
            if (methodName.CompareTo("SendVKey") == 0)
            {
                // The named constant is built only when the top mappable parent's parent is a
                // session proxy. In every other case the base class builds the method info.
                SAPGuiVComponentProxy topProxyParent = GetTopMappableParent() as SAPGuiVComponentProxy;
                if (topProxyParent != null)
                {
                    SAPGuiSessionProxy sessionProxy = topProxyParent.GetParent() as SAPGuiSessionProxy;
                    if (sessionProxy != null)
                    {
                        int vkKey = (int)commandArray.GetValue(2);
                        // The key code must be a valid index into keyDescription. For example,
                        // code 0 gives "SAPTopLevelTestObject.VKEY_ENTER", which is passed as a
                        // script constant so the step shows the name instead of the number.
                        String methodSpec = "SAPTopLevelTestObject." + keyDescription[vkKey];
                        SAPMethodInfo info = new SAPMethodInfo();
                        info.component = component;
                        info.method = methodName;
                        info.args = new Object[] { MethodSpecification.ScriptConstant(methodSpec) };
                        info.isDataDrivable = false;

                        return info;
                    }
                }
            }

            return base.GetProxyMethodInfo(component, commandArray);
        }
        /// <see cref="ITopWindow.IsVKeyAllowed"/>
        public bool IsVKeyAllowed(int vKey)
        {
                // Forwards to the scripting object, whereas the dialog shell throws
                // UnsupportedMethodException for these.
                return ((GuiFrameWindow)theTestObject).IsVKeyAllowed(vKey);
        }

        /// <see cref="ITopWindow.SendVKey"/>
        public void SendVKey(int vKey)
        {
              ((GuiFrameWindow)theTestObject).SendVKey(vKey);
        }

        ///<see cref = "GuiFrameWindow.ResizeWorkingPane" />
        public void ResizeWorkingPane(int width, int height, bool throwOnFail)
        {
            // Unlike SendVKey, this goes through the inherited Invoke, with width, height and
            // throwOnFail as the arguments in that order.
            Invoke("ResizeWorkingPane", null, new Object[] { width, height, throwOnFail });
        }

        /// <summary>
        /// The window's user area (usr) finds fields by label and scrolls.
        /// </summary>
        public ProxyTestObject FindByLabel(string text, string type)
        {
            // The child with Id "usr" must be a SAPGuiUserAreaProxy, or the cast throws
            // InvalidCastException. The same holds for both scroll bar methods below.
            return ((SAPGuiUserAreaProxy)FindById("usr", true)).FindByLabel(text, type);
        }

        public void SetVerticalScrollBar(Position position)
        {
            ((SAPGuiUserAreaProxy)FindById("usr", true)).SetVerticalScrollBar(position);
        }

        public void SetHorizontalScrollBar(Position position)
        {
            ((SAPGuiUserAreaProxy)FindById("usr", true)).SetHorizontalScrollBar(position);
        }

        ///<see cref = "GuiFrameWindow.HardCopy" />
        public string HardCopy(string fileName)
        {
            // Passes straight through to GuiFrameWindow and returns its result unchanged.
            return ((GuiFrameWindow)theTestObject).HardCopy(fileName);
        }

        ///<see cref = "GuiFrameWindow.ShowMessageBox" />
        public int ShowMessageBox(string title, string text, int msgIcon, int msgType)
        {
            return ((GuiFrameWindow)theTestObject).ShowMessageBox(title, text, msgIcon, msgType);
        }
       #endregion

        ///<summary>
        ///Return the SAPApplicationProxy representing the parent of this test object.
        ///</summary>
        public SAPGuiApplicationProxy GetApplication()
        {
            // Requires the parent to be a SAPGuiSessionProxy and that session's parent to be a
            // SAPGuiConnectionProxy. The application is the connection's parent.
            return this.GetConnection().GetParent() as SAPGuiApplicationProxy;
        }

        ///<summary>
        ///Return the SAPGuiConnectionProxy representing the parent of this test object.
        ///</summary>
        public SAPGuiConnectionProxy GetConnection()
        {
            return this.GetSession().GetParent() as SAPGuiConnectionProxy;
        }

        ///<summary>
        ///Return the SAPGuiSessionProxy representing the parent of this test object.
        ///</summary>
        public SAPGuiSessionProxy GetSession()
        {
            return GetParent() as SAPGuiSessionProxy;
        }

        /// <summary>
        /// Declared virtual, unlike the other members here, and this implementation always throws
        /// UnsupportedMethodException.
        /// </summary>
        public virtual void CreateSession()
        {
            throw new UnsupportedMethodException(GetObjectClassName(), "CreateSession");
        }

        /// <summary>
        /// Typed counterpart of writing ElementVisualizationMode through SetProperty; it takes a
        /// bool instead of a string.
        /// </summary>
        public void SetElementVisualizationMode(bool elementVisualizationMode)
        {
            ((GuiFrameWindow)theTestObject).ElementVisualizationMode = elementVisualizationMode;
        }

        public void BringWindowToFront()
        {
            // Restores an iconified window and otherwise activates it. Any exception is caught and
            // written to the debug log, so the caller carries on.
            try
            {
                if (IsIconified())
                {
                    Restore();
                }
                else
                {
                    Activate();
                }
            }
            catch (Exception ex)
            {
                debug.Debug("This is a modal window" + ex.ToString());
            }
        }
    }

}
