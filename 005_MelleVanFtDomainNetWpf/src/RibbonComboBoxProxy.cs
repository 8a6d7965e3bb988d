/*
 * Adapts the ribbon menu-button proxy to a RibbonComboBox. Its role reads "ComboBox", a press
 * counts as a drop-down click when WpfRibbonUtil places it on the toggle part, and test data adds
 * the shown text and an item count. The constructor keeps the control in comboBox, which the later
 * methods read, so the field is set only when the wrapped object is a RibbonComboBox. Item
 * counting walks the galleries through the inherited GetGallery and GetAllGalleryItemsText. Data
 * types not handled here go to the base GetTestData.
 */
using MelleVan.Ft.Domain.Net;
using System;
using System.Collections;
using MelleVan.Ft.Domain;

using MelleVan.Ft.Script;

using MelleVan.Ft.Util;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Controls.Ribbon;
using MelleVan.Ft.Sys;
using MelleVan.Ft.Vp;
using MelleVan.Ft.Vp.Impl;


namespace MelleVan.Ft.Domain.Net.Wpf {
    using Object = System.Object;
    public class RibbonComboBoxProxy : RibbonMenuButtonProxy {

        #region Private Variables

        private RibbonComboBox comboBox;
        private FtDebug debug = new FtDebug("RibbonComboBoxProxy");
        		



        #endregion

        #region Constructors



        public RibbonComboBoxProxy(NetTestDomainImplementation domain, IChannel channel, Object theTestObject)
            : base(domain, channel, theTestObject) {
            if (theTestObject is RibbonComboBox) {
                comboBox = theTestObject as RibbonComboBox;
            }

        }
        #endregion

        #region  Public Methods Properties  

        public override String GetRole() {
            return "ComboBox";
        }
     

        #endregion

      
        #region  Protected Methods Properties  

        /// <summary>
        /// Overrides the base hook, which returns false, so
        /// RibbonMenuButtonProxy.ProcessPreDownMouseEvent records clickDropDown for presses on the
        /// toggle part. pt is the point of the action's first mouse event.
        /// </summary>
        protected override bool IsToggleButtonClicked(System.Drawing.Point pt) {
            return  WpfRibbonUtil.IsToggleButtonClicked(comboBox, pt);

        }

      

        #endregion
        

        /// <summary>
        /// Builds a fresh table instead of extending the base one, so only these three keys are
        /// offered. "allitemstext" is still answered by the base GetTestData.
        /// </summary>
        public override Hashtable GetTestDataTypes() {
            Hashtable htbl = new HashtableEx();
            htbl.Add("allitemstext", TESTDATA_ALL_ITEMS_TEXT_DESCRIPTION);
            htbl.Add("itemcount", TESTDATA_ITEM_COUNT_DESCRIPTION);
            htbl.Add("selecteditem", TESTDATA_SELECTED_ITEM_TEXT_DESCRIPTION);
            return htbl;       
        }

        public override ITestData GetTestData(string testDataType) {
            // Equals is case-sensitive, so only the exact lowercase key matches, and a null
            // testDataType throws NullReferenceException here.
            if (testDataType.Equals("selecteditem")) {
			    return VpUtil.GetTestData(GetSelectedItemText());
            }
           
            if (testDataType.Equals("itemcount")) {
                return new TestDataText(GetItemsCount().ToString());
            }
            
            return base.GetTestData(testDataType);

        }
       /// <summary>
       /// Uses the Text property, so the value is whatever text the combo box currently shows. It
       /// is logged only when FtDebug.DEBUG is on.
       /// </summary>
       private string GetSelectedItemText() {
           string selText = "";
           
            selText = comboBox.Text;
            if (FtDebug.DEBUG)
            {
                debug.verbose("SELECTED TEXT " + selText);
            }
           
	           return selText;
        }

        /// <summary>
        /// With a gallery, counts only items whose text is non-empty, across all galleries. For
        /// example, two galleries with 3 and 2 such items give 5, and an item without text adds
        /// nothing. Without a gallery the base count is used.
        /// </summary>
        protected override int GetItemsCount() {
            int itemscount = 0;
            if (comboBox.HasGallery) {
                RibbonGallery[] galls = GetGallery(comboBox);
                 foreach (RibbonGallery g in galls) {
                    itemscount += this.GetAllGalleryItemsText(g).Count;
                 }
                 return itemscount;
            }
            else {
                return base.GetItemsCount();
            }
        }


		#region Public Testdata Methods

		#endregion

        #region Record/Playback Methods

        #endregion  
		
}
}
