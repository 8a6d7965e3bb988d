/*
 * Wraps a SAP GUI table column so scripts can read its title, fixed flag, selection and width, and
 * can change the selection and width. GetProperty reads the four column properties from the COM
 * GuiTableColumn. It then runs every result through ConvertProperty, including results from the
 * base class. GetProperties adds the four to the base table, and SetProperty parses incoming
 * values from their string form.
 */
using System;
using System.Collections;
using MelleVan.Ft;
using MelleVan.Ft.Script;
using MelleVan.Ft.Domain;

using MelleVan.Ft.Sys;
// If your test object is an SAP object then use Interop directly.
using Interop.SAPScripting;

namespace MelleVan.Ft.Domain.SAP {
	using Object = System.Object;
	public class SAPGuiTableColumnProxy : SAPGuiVContainerProxy {
        protected const string PROPERTY_TILE = "Title";
        protected const string PROPERTY_FIXED = "Fixed";
        protected const string PROPERTY_SELECTED = "Selected";
        protected const string PROPERTY_WIDTH = "Width";

        #region constructor
        public SAPGuiTableColumnProxy(SAPTestDomainImplementation domain, IChannel channel, Object theTestObject) : base(domain, channel, theTestObject) {

        }
        #endregion
		
        #region Proxy overrides

        /// <summary>
        /// Columns report this role string rather than one of their own.
        /// </summary>
        public override String GetRole() {
            return "TableTree";
        }

        public override Object GetProperty(String propertyName) {

            Object result = null;

            switch (propertyName) {

                case PROPERTY_TILE:
                    result = ((GuiTableColumn)theTestObject).Title;
                    break;

                case PROPERTY_FIXED:
                    result = ((GuiTableColumn)theTestObject).Fixed;
                    break;

                case PROPERTY_SELECTED:
                    result = ((GuiTableColumn)theTestObject).Selected;
                    break;

                case PROPERTY_WIDTH:
                    result = ((GuiTableColumn)theTestObject).Width;
                    break;

                default:
                    result = base.GetProperty(propertyName);
                    break;
            }

            // Conversion happens after the switch, so values taken from the base lookup are
            // converted as well.
            return ConvertProperty(result);
        }

        
        public override Hashtable GetProperties() {

            Hashtable properties = base.GetProperties();
            properties.Add(PROPERTY_TILE, GetPropertyInternal(PROPERTY_TILE));
            properties.Add(PROPERTY_FIXED, GetPropertyInternal(PROPERTY_FIXED));
            properties.Add(PROPERTY_SELECTED, GetPropertyInternal(PROPERTY_SELECTED));
            properties.Add(PROPERTY_WIDTH, GetPropertyInternal(PROPERTY_WIDTH));

            return properties;
        }

        
        public override void SetProperty(String propertyName, Object val) {

            switch (propertyName) {

                case PROPERTY_SELECTED:
                    ((GuiTableColumn)theTestObject).Selected = Boolean.Parse(val.ToString());
                    break;

                case PROPERTY_WIDTH:
                    ((GuiTableColumn)theTestObject).Width = int.Parse(val.ToString());
                    break;

                case PROPERTY_TILE:
                case PROPERTY_FIXED:
                    // Title and Fixed can only be read. The message names the object class and the
                    // property, for example "<class>.Fixed".
                    throw new PropertyAccessException(string.Format("{0}.{1}", GetObjectClassName(), propertyName));

                default:
                    base.SetProperty(propertyName, val);
                    break;

            }
        }

        #endregion

    }
}
