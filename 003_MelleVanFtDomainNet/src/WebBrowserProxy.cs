/*
 * Proxies a WinForms WebBrowser with the role "Browser". Its only child is an HtmlDescribedObject
 * built on the native "Shell Embedding" window found inside the control. GetChildAtPoint and
 * GetChildren both rely on the same lookup, getDescribedObject, which logs and returns null when
 * that window cannot be found.
 */
namespace MelleVan.Ft.Domain.Net
{
  using System;
  using System.Windows.Forms;
  using System.Collections;
  using Graphics = System.Drawing.Graphics;
  using Bitmap = System.Drawing.Bitmap;
  using Rectangle = System.Drawing.Rectangle;
  using Point = System.Drawing.Point;
  using Clipboard = System.Windows.Forms.Clipboard;
  using Css = System.Drawing.KnownColor;
  using Color = System.Drawing.Color;
  using State = MelleVan.Ft.Script.State;
  using vp = MelleVan.Ft.Vp;
  using impl = MelleVan.Ft.Vp.Impl;
  using sys = MelleVan.Ft.Sys;
  using params_nsp = MelleVan.Ft.Sys.Params;
  using MelleVan.Ft.Domain;
  using MelleVan.Ft.Script;
  using MelleVan.Ft.Util;
  using CompareStringsMode = MelleVan.Ft.CompareStringsMode;
  using string_list = MelleVan.Ft.Script.List;
  using MarshalByRefObject = System.MarshalByRefObject;


  /// <summary>
  /// Summary description for WebBrowserProxy.
  /// </summary>
  [ThreadingModel(ThreadingModel.Main)]
  public class WebBrowserProxy: ControlProxy
  {
     
    private WebBrowser myTestObject = null; 

    // Local constructors
    public WebBrowserProxy(NetTestDomainImplementation domain,IChannel channel , object theTestObject):base(domain , channel , theTestObject)
    {
      this.myTestObject = (WebBrowser) theTestObject;
    }
    public override string GetRole()
		{
            return "Browser";
		}

    public override object GetChildAtPoint(Point pt)
    {
        if(FtDebug.DEBUG)
            debug.Debug("GetChildAtPoint:called for" + myTestObject.GetType().FullName);
        // The point is ignored; every point maps to the same embedded document object.
        return getDescribedObject();
    }

    /// <summary>
    /// Searches the control's descendant windows for the class "Shell Embedding" and wraps the
    /// first match. If several matches exist, a warning is logged and the first is still used. If
    /// no match is found or any step throws, the error is logged and null is returned.
    /// </summary>
    private DescribedObjectReference getDescribedObject()
    {
        
           
        try
        {
            System.Collections.ArrayList subWindows = MelleVan.Ft.Sys.Graphical.Win32Layer.FindDescendentWindowMatchingClass(myTestObject.Handle, "Shell Embedding", true);
            if(subWindows != null && subWindows.Count > 0)
            {
                // The first match is converted to a long handle through its string form.
                long hwnd = (long.Parse(subWindows[0].ToString()));                    
                DescribedObjectReference doRef = new HtmlDescribedObject(hwnd, IntPtr.Zero);
                if(subWindows.Count > 1)
                {
                    debug.Warning("TWO INSTANCES OF SHELL EMBEDDING FOUND INSIDE WEBBROWSER CONTROL");
                }
                return doRef;
            }
        }
        catch(Exception ex)
        {
           debug.Error(ex.Message);
           if(FtDebug.DEBUG)
            debug.Warning(ex.StackTrace);;
        }
        debug.Warning("getDescribedObject:returned null");
        return null;
    }
    public override ProxyTestObject[] GetChildren()
    {
        if(FtDebug.DEBUG)
            debug.Debug("GetChildren:called for" + myTestObject.GetType().FullName);
        // The array always has exactly one slot, which holds null when no embedded window was
        // found.
        ProxyTestObject[] children = new ProxyTestObject[1];
        children[0] = getDescribedObject();
        return children;
    }
   }
}
