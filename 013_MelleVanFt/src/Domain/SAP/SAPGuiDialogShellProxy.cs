/*
 * Exposes a SAP GUI dialog shell as a top-level window proxy with the role "Dialog". Keyboard and
 * sizing actions go through the TopLevelWindow from GetWindow, and Move casts the wrapped object
 * to GuiFrameWindow. Scroll, virtual-key, session and label-search operations throw
 * UnsupportedMethodException. Recognition properties and their weights come from
 * RecognitionAttributesManager, first by class name and then by the base types of the wrapped
 * object, and property values are read through GetProperty. The application, session and
 * connection are taken from the owning SAPGuiFrameWindowProxy.
 */
using System;
using System.Collections;
using MelleVan.Ft;
using MelleVan.Ft.Network;
using MelleVan.Ft.Object;
using MelleVan.Ft.Object.Interfaces;
using MelleVan.Ft.Object.Library;
using MelleVan.Ft.Vp;
using MelleVan.Ft.Script;
using MelleVan.Ft.Sys;
using MelleVan.Ft.Domain.JavaScript;
using MelleVan.Ft.Sys.Graphical;
using Interop.SAPScripting;
using System.Drawing;

namespace MelleVan.Ft.Domain.SAP
{
    using Point = System.Drawing.Point;
    public partial class SAPGuiDialogShellProxy : SAPGuiVContainerProxy, 
                                          ITopWindow,
                                          IFrame,
                                          IGraphical
    {
        protected const String PROPERTY_TITLE = "Title";

        public SAPGuiDialogShellProxy(SAPTestDomainImplementation domain, IChannel channel, object theTestObject)
            : base(domain,channel, theTestObject)
        {
            
        }
        /// <summary>
        /// Reports the top-level test-object class name rather than a shell-specific one.
        /// </summary>
        public override string GetTestObjectClassName()
        {
            return "SAPTopLevelTestObject";
        }

        public override string GetRole()
        {
            return "Dialog";
        }

        /// <see cref="ObjectProxy.GetProperties" />
        public override Hashtable GetProperties()
        {
            // The cast requires the base class to return a HashtableEx, and the table is passed
            // back unchanged.
            HashtableEx properties = ((HashtableEx)base.GetProperties());
            return properties;
        }

        /// <see cref="ObjectProxy.GetRecognitionProperties"/>
        public override Hashtable GetRecognitionProperties()
        {
            // Attribute lookups are keyed by both the object class name and the test domain name.
            String testDomainName = ((TestDomain)domain).GetName();
            Hashtable recognitionAttrMap = RecognitionAttributesManager.GetRecognitionAttributes(GetObjectClassName(), testDomainName);

            // When the class name has no entry, the wrapped object's .NET base types are tried by
            // full name from nearest to farthest, and the first match is used. The exception is
            // thrown only when no ancestor matches either.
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
            // Only the keys of the attribute map are used here; GetRecognitionPropertyWeight reads
            // the stored values as weights.
            foreach (String key in recognitionAttrMap.Keys)
            {
                // A key whose property cannot be found is left out rather than failing the whole
                // lookup, so the result may hold fewer entries than the attribute map.
                try
                {
                    res.Put(key, GetProperty(key));
                }
                catch (PropertyNotFoundException) {}
            }
            return res;
        }


        public override int GetRecognitionPropertyWeight(String propertyName)
        {
            // A null, empty or whitespace-only name has weight 0, and the attribute manager is not
            // consulted.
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

            // The weight is stored as a string and parsed as an int, so a stored "100" yields 100.
            // A missing or blank entry throws RecognitionAttributesManagerException, and a
            // non-numeric one makes int.Parse throw FormatException.
            String attrValue = (String)recognitionAttrMap[propertyName];
            if (attrValue != null && attrValue.Trim().Length > 0)
                return int.Parse(attrValue);

            throw new RecognitionAttributesManagerException("Unable to find the recognition properties for class" + GetObjectClassName() + propertyName + " properties weight");
        }
    
        #region -- ITopWindow (also IFrame, IGraphical) --

        /// <see cref="TopWindow.InputKeys"/>
        public void InputKeys(string keys)
        {
            // Keys go to the native window from GetWindow, not through the SAP scripting object.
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
            TopLevelWindow window = GetWindow();

            // When GetWindow returns null, Maximize, Minimize, Resize and Restore do nothing.
            if (window != null)
            {
                window.Maximize();
            }
        }

        /// <see cref="TopWindow.ContextHelp"/>
        public void ContextHelp()
        {
        }

        /// <see cref="TopWindow.IsIconified"/>
        public bool IsIconified()
        {
            // Stays false when GetWindow returns null.
            bool isIconified = false;

            TopLevelWindow window = GetWindow();
            if (window != null)
            {
                isIconified = window.IsIconified();
            }
            return isIconified;
        }

        /// <see cref="TopWindow.Minimize"/>
        public void Minimize()
        {            
            TopLevelWindow window = GetWindow();

            if (window != null)
            {
                window.Minimize();
            }
        }

        /// <see cref="TopWindow.Resize"/>
        public void Resize(int width, int height)
        {
            TopLevelWindow window = GetWindow();

            if (window != null)
            {
                window.Resize(width, height);
            }
        }

        /// <see cref="TopWindow.Restore"/>
        public void Restore()
        {
            TopLevelWindow window = GetWindow();

            if (window != null)
            {
                window.Restore();
            }
        }

        /// <see cref="TopWindow.Move"/>
        public void Move(Point pt)
        {
            // Passing the current Width and Height means only the position changes. The wrapped
            // object must be a GuiFrameWindow, or the cast throws InvalidCastException.
            GuiFrameWindow obj = ((GuiFrameWindow)theTestObject);
            obj.MoveWindow(pt.X, pt.Y, obj.Width, obj.Height);
        }

        /// <see cref="TopWindow.ResizeWorkingPane"/>
        public void ResizeWorkingPane(int width, int height, Boolean throwOnFail)
        {
            // Working-pane resizing, virtual keys, session creation, label search and scroll bar
            // positioning are all unsupported on a dialog shell. Each throws
            // UnsupportedMethodException naming the class and the method.
            throw new UnsupportedMethodException(GetObjectClassName(), "ResizeWorkingPane");
        }

        /// <see cref="TopWindow.IsVKeyAllowed"/>
        public bool IsVKeyAllowed(int vKey)
        {
            throw new UnsupportedMethodException(GetObjectClassName(), "IsVKeyAllowed");
        }

        /// <see cref="TopWindow.SendVKey"/>
        public void SendVKey(int vKey)
        {
            throw new UnsupportedMethodException(GetObjectClassName(), "SendVKey");
        }

        /// <see cref="TopWindow.Close"/>
        public void Close()
        {
            // Close goes through the inherited Invoke by method name rather than through a typed
            // GuiFrameWindow call.
            Invoke("Close");
        }

        public void CreateSession()
        {
            throw new UnsupportedMethodException(GetObjectClassName(), "CreateSession");
        }

        public ProxyTestObject FindByLabel(string text, string type)
        {
            throw new UnsupportedMethodException(GetObjectClassName(), "FindByLabel");
        }

        public void SetVerticalScrollBar(Position position)
        {
            throw new UnsupportedMethodException(GetObjectClassName(), "SetVerticalScrollBar");
        }

        public void SetHorizontalScrollBar(Position position)
        {
            throw new UnsupportedMethodException(GetObjectClassName(), "SetHorizontalScrollBar");
        }
        #endregion


        public SAPGuiApplicationProxy GetApplication()
        {
            // Requires the owner to be a SAPGuiFrameWindowProxy. The application, session and
            // connection are all delegated to that frame window, which walks its own parent chain.
            SAPGuiFrameWindowProxy frameWindow = GetOwner() as SAPGuiFrameWindowProxy;
            return frameWindow.GetApplication();
        }

        public SAPGuiSessionProxy GetSession()
        {
            SAPGuiFrameWindowProxy frameWindow = GetOwner() as SAPGuiFrameWindowProxy;
            return frameWindow.GetSession();
        }

        public SAPGuiConnectionProxy GetConnection()
        {
            SAPGuiFrameWindowProxy frameWindow = GetOwner() as SAPGuiFrameWindowProxy;
            return frameWindow.GetConnection();
        }

    }
        
}
