using System;
using MelleVan.Ft;
using MelleVan.Ft.Sys;
using MelleVan.Ft.Util;
using MelleVan.Ft.Domain;
using MelleVan.Ft.Script;
using MelleVan.Ft.Value;
using MelleVan.Ft.Vp;
using MelleVan.Ft.Vp.Impl;
using System.Collections;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Controls.Ribbon;
using MelleVan.Ft.Domain.Net.Wpf;

namespace MelleVan.Ft.Domain.Net.Wpf
{
    using Object = System.Object;
    /// <summary>
    /// Proxy for an item inside a ribbon gallery. When the item sits in a menu-like parent, actions
    /// are recorded against that parent's test object, with this item as a subitem.
    /// </summary>
    public class RibbonGalleryItemProxy : ContentControlProxy
    {

        private RibbonGalleryItem galleryItem;
        private FtDebug debug = new FtDebug("RibbonGalleryItemProxy");
        
        public RibbonGalleryItemProxy(NetTestDomainImplementation domain, IChannel channel, Object theTestObject)
            : base(domain, channel, theTestObject)
        {
            if(theTestObject is RibbonGalleryItem)
            {
                // galleryItem stays null when the object is not a RibbonGalleryItem, and every
                // other member here reads it without a check.
                galleryItem = theTestObject as RibbonGalleryItem;
            }

        }

        private String getText()
        {
            String text = base.GetTextContent(galleryItem);
            // Whitespace-only text counts as missing, so the item's data (the image path) is used
            // instead.
            if (text == null || text.Trim().Length == 0)
            {
                text = base.GetItemData(galleryItem, false);
            }
            return text;
        }



        /// <summary>
        ///     Gets the ProxyTestObject for the parent menu of this RibbonGalleryItem proxy
        ///     </summary>
        protected override ProxyTestObject GetTestObjectForMethodSpec()
        {
            ProxyTestObject parent = null;

            DependencyObject parentMenu = GetPotentialMenuParent();
            debug.verbose("For MethodSpec got potential Menu parent " + ( parentMenu != null ? parentMenu.GetType().ToString() : "<NULL>" ));
            if (parentMenu != null)
            {
                parent = domain.GetProxy(parentMenu, channel);
            }

            if (parent != null)
            {
                return parent;
            }

            // With no menu parent, or no proxy for it, the method spec stays on this proxy.
            return base.GetTestObjectForMethodSpec();
        }


        public override string GetRole()
        {
            return "RibbonGalleryItem";
        }

        /// <summary>
        ///     Returns a list of subitem at the given co-ordinate
        /// </summary>
        /// <param name="point">A Point </param>
        /// <returns>An ArrayList of Subitem objects</returns>
        protected override ArrayList GetActionArgs(System.Drawing.Point point)
        {
            if (FtDebug.DEBUG)
            {
                debug.verbose("GetActionArgs called for Point " + point.ToString());
            }
            Subitem subitem = GetSubitemAtPoint(WpfConverter.GetWpfPoint(point));
            if (subitem != null)
            {
                ArrayList a = new ArrayList();
                // Set only when a subitem was found. It tells the recorder that the action belongs
                // to the parent menu proxy chosen in GetTestObjectForMethodSpec.
                this.methodSpecBelongToOtherProxy = true;
                a.Add(subitem);
                return a;
            }
            else
            {
                if (FtDebug.DEBUG)
                {
                    debug.verbose("Going to call base for action args");
                }
                // No menu parent means no subitem, so the action is recorded as a plain coordinate
                // action by the base class.
                return base.GetActionArgs(point);
            }
        }



        /// <summary>
        /// Gets the subitem at the given screen co-ordinate
        /// </summary>
        /// <param name="screenPt"></param>
        /// <returns></returns>
        protected override Subitem GetSubitemAtPoint(System.Windows.Point screenPt)
        {
            if (FtDebug.DEBUG)
            {
                debug.verbose("GetSubitemAtPoint called for point " + screenPt.ToString());
            }
            Subitem subitem = null;
            Subitem subitemContainer = new Script.List();
            

            DependencyObject parentMenu = GetPotentialMenuParent();
            
            if (parentMenu == null)
            {
                if (FtDebug.DEBUG)
                {
                    debug.debug("Did not get a menu as parent , will let the base class get subitem for me");
                }
                // Null here makes GetActionArgs fall back to the base class.
                return null;
            }

            String subitemId = "";
                subitemId = base.GetTextContent(galleryItem);
                
                // Unlike getText, only an empty string is rejected here, so whitespace-only
                // content still becomes a Text subitem.
                if (subitemId != null && subitemId.Length > 0)
                    subitem = new Text(subitemId);
                else
                {
                    if (FtDebug.DEBUG)
                        debug.verbose("TEXT could not be found , will try image");
                    subitemId = base.GetItemData(galleryItem, false);
                    if (subitemId != null && subitemId.Length > 0)
                        subitem = new Script.Image(subitemId);
                }

                // A RibbonComboBox parent takes the bare subitem. Other menu parents expect it
                // wrapped in a List. subitem may still be null here when neither text nor data was
                // found.
                if (!(parentMenu is RibbonComboBox))
                    return new Script.List(subitem);
                else
                    return subitem;
           
        }

        #region methods used internally within this proxy
        /// <summary>
        ///The gallery item may not be in the same control but the ribbon's logical children inside RibbonMenuButton or RibbonContextMenu or RibbonGroup or RibbonTab ,
        /// so find the parent - rather we need to find whether the gallery item is in a RibbonMenuButton's popup items 
        ///  Here is how the structure looks like 
        ///
        /// RibbonMenuButton Menu (ContextMenu)( == DropDownButton in .NET2.0)
        /// --RibbonGallery(isLogicalChildOfParent is set to false here)
        /// ----RibbonGalleryGategoryList(isLogicalChildOfParent is set to false here)
        /// ------RibbonGalleryCategory(isLogicalChildOfParent is set to false here)
        /// --------RibbonMenuItem(isLogicalChildOfParent is set to false here)
        /// ----------RibbonGalleryItem
        /// 
        /// 
        /// OR 
        /// 
        /// RibbonComboBox
        /// 
        /// --RibbonMenuButton
        /// ----DropdownButton(==ContextMenu)(IsLogicalChildOfParent here is set to true)
        /// 
        /// ------RibbonGallery(IsLogicalChildOfParent is set to false here)
        /// --------RibbonGalleryGategoryList(IsLogicalChildOfParent is set to false here)
        /// ----------RibbonGalleryCategory(IsLogicalChildOfParent is set to false here)
        /// ------------RibbonMenuItem(IsLogicalChildOfParent is set to false here)
        /// --------------RibbonGalleryItem 
        /// 
        /// </summary>
        /// <returns></returns>
        private System.Windows.DependencyObject GetPotentialMenuParent()
        {
            DependencyObject parent = galleryItem.Parent;
            // Walks the logical tree upward and stops at the first RibbonMenuButton or
            // RibbonContextMenu. Intermediate gallery, category and menu item levels are skipped.
            // Returns null when no such ancestor exists.
            while (parent != null && !(parent is RibbonMenuButton || parent is RibbonContextMenu))
            {
                parent = LogicalTreeHelper.GetParent(parent);
            }
            if (FtDebug.DEBUG)
            {
                debug.verbose("GetPotentialMenuParent , returns " + ( parent != null ? parent.GetType().ToString() : "<NULL>" ));
            }
            return parent;
        }

        #endregion
    }
}
