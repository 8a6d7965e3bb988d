/*
 * Proxy for one row of an SAP GUI table control. It adds a readable and writable Selected property
 * on top of the container proxy, reading and writing GuiTableRow.Selected directly, and reports
 * the role TableTree.
 */
using System;
using MelleVan.Ft;
using MelleVan.Ft.Domain;
using MelleVan.Ft.Util;
using MelleVan.Ft.Vp;
using MelleVan.Ft.Sys.Extension;
using MelleVan.Ft.Sys;
using MelleVan.Ft.Util.Logging;
using System.Collections;
using MelleVan.Ft.Util.Protocol;
using MelleVan.Ft.Util.Protocol.Events;
using Interop.SAPScripting;
using MelleVan.Ft.Vp.Impl;
namespace MelleVan.Ft.Domain.SAP
{
    public class SAPGuiTableRowProxy : SAPGuiVContainerProxy
    {
        #region Constants

        protected const string PROPERTY_SELECTED = "Selected";
 
        #endregion Constants

        public SAPGuiTableRowProxy(SAPTestDomainImplementation domain, IChannel channel, object theTestObject) : base(domain, channel, theTestObject)
        {
        }

        #region TestObject

        public override System.String GetRole() 
        {
            return "TableTree";
        }


        #region Props

        /// <summary>
        /// Selected is read from the row and passed through ConvertProperty like every other value;
        /// all other names go to the base proxy.
        /// </summary>
        public override System.Object GetProperty(System.String propertyName)
        {
            object val = null;

            switch (propertyName)
            {
                
                case PROPERTY_SELECTED:

                    val = ((GuiTableRow)theTestObject).Selected;
                    break;
                
                default:
                    val = base.GetProperty(propertyName);
                    break;
            }
            return ConvertProperty(val);
        }

        public override System.Collections.Hashtable GetProperties()
        {
            System.Collections.Hashtable ht = base.GetProperties();
            // Hashtable.Add throws if the base table already holds the key Selected, so the base
            // set must not contain it.
            ht.Add(PROPERTY_SELECTED, GetPropertyInternal(PROPERTY_SELECTED));
            return ht;
        }
        public override void SetProperty(System.String propertyName, System.Object val)
        {
            switch (propertyName)
            {
                
                case PROPERTY_SELECTED:

                    ((GuiTableRow)theTestObject).Selected = bool.Parse(val.ToString());
                    break;
                
                default:
                    base.SetProperty(propertyName, val);
                    break;
            }
        }
        #endregion Props

        #endregion TestObject

    }
 
}
