/*
 * Proxy for an SAP GUI tab page. It reports the class name SAPGuiTabTestObject and the role
 * PageTab, and always asks to be mapped. Its clipped rectangle is taken straight from its screen
 * rectangle, and ScrollToLeft and Select are forwarded to the underlying GuiTab.
 */
using System;
using MelleVan.Ft.Util.Protocol;
using MelleVan.Ft.Script;
using System.Drawing;
using Interop.SAPScripting;
namespace MelleVan.Ft.Domain.SAP
{
    public class SAPGuiTabProxy : SAPGuiVContainerProxy
    {

        public SAPGuiTabProxy(SAPTestDomainImplementation domain, IChannel channel, object theTestObject) : base(domain, channel, theTestObject)
        {
         
            
        }            

        #region Objects

        public override System.String GetTestObjectClassName()
        {
            return "SAPGuiTabTestObject";
        }
        

        public override System.String GetRole() 
        {
            return "PageTab";
        }


        public override System.Boolean ShouldBeMapped()
        {
            return true;
        }


        #region Props
        #endregion Props
        #region Conditions

        //do not compute the clipped rectangle from the scrollable container
        public override System.Drawing.Rectangle GetClippedScreenRectangle()
        {
            // No intersection with any parent is applied; the result equals GetScreenRectangle()
            // exactly, and the debug branch only logs it.
            System.Drawing.Rectangle prepRect = GetScreenRectangle();
            System.Drawing.Rectangle result =  prepRect;
            if (MelleVan.Ft.Util.FtDebug.DEBUG)
            {
                debug.Debug("GetClippedScreenRectangle clippedRect: " + result);
            }
            return result;
        }
        #endregion Conditions



        #endregion Objects

        #region Logic

        /// <summary>
        /// Casts theTestObject to GuiTab, so the proxy must wrap a tab object or the cast throws
        /// InvalidCastException.
        /// </summary>
        public virtual void ScrollToLeft()
        {
            ((GuiTab)theTestObject).ScrollToLeft();
        }

        public virtual void Select()
        {
            ((GuiTab)theTestObject).Select();
        }


        #endregion Logic
   
    }
}
