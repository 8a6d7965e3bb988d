/*
 * Chooses which proxy stands in for a button when a recorded method is attributed and when nested
 * handling applies. For method specifications, a button whose UI Automation parent is a Tree or
 * TreeItem hands over to its parent's proxy; any other button uses its own. For nested handling,
 * the parent's control type decides. A Group parent yields the proxy of the data grid around it,
 * and a Slider, TreeItem, Calendar or ScrollBar parent yields the parent's own mappable proxy.
 */
using System;
using System.Windows.Automation;
using MelleVan.Ft.Vp;
using MelleVan.Ft.Vp.Impl;
using MelleVan.Ft.Sys;
using MelleVan.Ft.Script;
using Object = System.Object;
using DrawingPoint = System.Drawing.Point;
using Point = System.Drawing.Point;
using MelleVan.Ft.Object.Interfaces;
using MelleVan.Ft.Util;



/// <summary>
/// Inspired from Silverlight and XALAN.
/// </summary>
namespace MelleVan.Ft.Domain.UIA {
	/// <summary>
	/// Summary description for ButtonProxy
	/// PlaceHolder class for XALAN and other proxies that should overwrite GetObjectForMethodSpec
	/// if we know we want the nested Proxy
	/// </summary>
	public class ButtonProxy: ButtonBaseProxy,INestedControl {

		public ButtonProxy(UIATestDomainImplementation domain, object theTestObject):base(domain, theTestObject) {
			
			
			}

        /// <summary>
        /// Ignores its argument and always checks the parent of myTestObject. The test compares the
        /// parent's ProgrammaticName string, so only Tree and TreeItem parents return false.
        /// </summary>
        private bool IsProxyCandidate(AutomationElement element)
        {
            AutomationElement parent = null;
            parent = UIAHelper.GetParent(myTestObject);
            string parentId = parent.Current.ControlType.ProgrammaticName;
            if (parentId.Equals("ControlType.Tree") || parentId.Equals("ControlType.TreeItem"))
            {
                return false;
            }
            return true;
        }
        protected override ProxyTestObject GetTestObjectForMethodSpec()
        {
            ProxyTestObject mappableObject = null;
            if (!IsProxyCandidate(myTestObject))
            {
                //Its the UI Automation tree parent.
                AutomationElement parent = null;
                parent = UIAHelper.GetParent(myTestObject);
                mappableObject = domain.GetProxy(parent);
            }
            else
            {
                mappableObject = domain.GetProxy(myTestObject);
            }
            return mappableObject;
            
        }

      
        /// <summary>
        /// Returns null when the parent is none of the listed types, so the button is then handled
        /// on its own.
        /// </summary>
        public ProxyTestObject UseNestedProxyForControl()
        {
            ProxyTestObject tobject = null;
            AutomationElement datagrid = null;

            if (FtDebug.DEBUG) { 
                debug.debug("ButtonProxy, UseNestedProxyForControl.");
            }
            AutomationElement parent = UIAHelper.GetParent(myTestObject);
            ControlType parentControlType = parent.Current.ControlType;

            if (FtDebug.DEBUG)
            {
                debug.debug("ButtonProxy, UseNestedProxyForControl, get parent to find group : " + parent.Current.ControlType.ProgrammaticName);
            }
            if (ControlType.Group.Equals(parentControlType))
            {
                // The Group is searched upward for an enclosing data grid, and that grid's proxy
                // is used.
                datagrid = UIAHelper.IsContainedInDataGrid(parent);
                tobject = GetMappableProxy(datagrid);
            }else 
                if(ControlType.Slider.Equals(parentControlType)
                   ||ControlType.TreeItem.Equals(parentControlType)
                   || ControlType.Calendar.Equals(parentControlType)
                    || ControlType.ScrollBar.Equals(parentControlType)
                    ){
                tobject = GetMappableProxy(parent);
            }    
                return tobject;
        }

    }   

    
}
