/*
 * Proxy for a WPF RibbonMenuButton built on MenuProxy, covering recording, subitem lookup, test
 * data and playback for the button and the galleries in its drop-down. During recording,
 * ProcessPreDownMouseEvent asks the virtual IsToggleButtonClicked hook whether the press hit the
 * drop-down part; if it did, the press is recorded as clickDropDown, which ClickDropDown plays
 * back through the proxy of the inner RibbonToggleButton. FindSubitem turns script subitems into a
 * small rectangle around a clickable point. The OPEN button maps to the toggle button, and text or
 * image subitems are matched against gallery items inside categories, and only while the drop-down
 * is open. The ribbonMenuButton field is set by the constructor only for a RibbonMenuButton, and
 * the label, drop-down and gallery lookups read it.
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
using System.Windows.Media;
using MelleVan.Ft.Vp;
using MelleVan.Ft.Vp.Impl;


namespace MelleVan.Ft.Domain.Net.Wpf {
    using Object = System.Object;
    public class RibbonMenuButtonProxy : MenuProxy {

        #region Private Variables

        private RibbonMenuButton ribbonMenuButton;
        /// <summary>
        /// This class name is reported by GetTestObjectClassName for this proxy and for any
        /// subclass that does not override it.
        /// </summary>
        private String WPFRIBBONMENUBUTTONTESTOBJECT_CLASSNAME = "WpfRibbonMenuButtonTestObject";
        private FtDebug debug = new FtDebug("RibbonMenuButtonProxy");
        		



        #endregion

        #region Constructors



        /// <summary>
        /// ribbonMenuButton stays null when the wrapped object is not a RibbonMenuButton. The
        /// label, drop-down and gallery methods below depend on it being set.
        /// </summary>
        public RibbonMenuButtonProxy(NetTestDomainImplementation domain, IChannel channel, Object theTestObject)
            : base(domain, channel, theTestObject) {
            if (theTestObject is RibbonMenuButton) {
                ribbonMenuButton = theTestObject as RibbonMenuButton;
            }

        }
        #endregion

        #region  Public Methods Properties  

        public override String GetDescriptiveName() {
            
            String label = ribbonMenuButton.Label;

            // A label made only of spaces counts as empty and falls back to the base name.
            // Otherwise the untrimmed label is passed to ProxyUtilities.GetIdentifier with 128.
            if (label != null && label.Trim().Length > 0) {
                return ProxyUtilities.GetIdentifier(label, 128);
            }
            else {
                return base.GetDescriptiveName();
            }

        }
     

        #endregion
      
        #region  Protected Methods Properties  
        /// <summary>
        /// Records the click as one DPoint built from the point PointToClient returns, with
        /// fractions truncated. For example, (12.6, 8.2) becomes DPoint(12, 8).
        /// </summary>
        protected override System.Collections.ArrayList GetDefaultActionArgs(System.Drawing.Point point) {
            ArrayList posArg = new ArrayList(2);
            System.Windows.Point clientPt = this.PointToClient(point);
            posArg.Add(new MelleVan.Ft.Value.DPoint((int)clientPt.X, (int)clientPt.Y));
            return posArg;

        }

        protected override void ProcessPreDownMouseEvent(MelleVan.Ft.Domain.IMouseActionInfo action) {
            debug.fatal("ProcessPreDownMouseevent called for " + this.GetType().ToString());
            
            // The first event of the action gives the press location and the last gives the
            // modifiers. With a down and an up event, GetEventCount is 2 and the up event is index
            // 1.
            MelleVan.Ft.Domain.IMouseEventInfo e = action.GetEventInfo(0);
            int evtCount = action.GetEventCount() - 1;
            MelleVan.Ft.Domain.IMouseEventInfo upEvt = action.GetEventInfo(evtCount);
            System.Drawing.Point pt = new System.Drawing.Point(e.GetX(), e.GetY());
            // When the subclass hook accepts the point, the press is recorded as clickDropDown.
            // clickArgs is null, so no position is cached, and the arguments come from
            // SetClickArgs with the release's modifiers. Any other press takes the base recording
            // path.
            if (IsToggleButtonClicked(pt)) {
                currentMethod = "clickDropDown";
                clickArgs = null;
                SetRecordCache(clickArgs, pt);
                preDownState = GetScriptCommandFlags();
                SetMethodSpecification(action, currentMethod, base.SetClickArgs(upEvt.GetModifiers()), preDownState);
            }
            else {
                base.ProcessPreDownMouseEvent(action);
            }
        }

        /// <summary>
        /// By default no press is on the toggle part, so without an override every press is
        /// recorded by the base class.
        /// </summary>
        protected virtual bool IsToggleButtonClicked(System.Drawing.Point pt) {
            return false;
        }

        protected override WpfSubitemInfo FindSubitem(Subitem subitem) {
            if (!ribbonMenuButton.HasGallery) {
                if (FtDebug.DEBUG) {
                  debug.verbose("The RibbonButton " +  this.GetType().ToString() + " doesn't hv gallery , going to base") ;
                }
                return base.FindSubitem(subitem); 
            }
            // The later checks overwrite this value, so a subitem that matches none of the
            // three kinds leaves it null and the base fallback is
            // reached.
            WpfSubitemInfo subitemInfo = null;
            if (subitem as MelleVan.Ft.Script.Button != null) {
                subitemInfo = GetOpenButtonSubItemInfo(subitem);
            }
            if (subitem as MelleVan.Ft.Script.Text != null) {
                subitemInfo = GetTextSubitemInfo(subitem as MelleVan.Ft.Script.Text);

            }
            if (subitem as MelleVan.Ft.Script.List != null) {

               subitemInfo =  GetListSubitem(subitem as MelleVan.Ft.Script.List);
            }

            // Null here covers both unhandled kinds and handled kinds that found nothing, such as
            // a Text subitem whose text matches no gallery item, or any lookup made while the
            // drop-down is closed. Both cases fall to the base lookup.
            if (subitemInfo != null) {
                return subitemInfo;
            }



            return base.FindSubitem(subitem);
        }

        /// <summary>
        /// Resolves a List subitem by its first element alone. A Text element is matched by its
        /// text and an Image element by its tag. An empty list or any other first element returns
        /// null, and later elements are ignored.
        /// </summary>
        private WpfSubitemInfo GetListSubitem(MelleVan.Ft.Script.List subitem) {
            WpfSubitemInfo wpfSubitem = null;
            int count = subitem.GetSubitemCount();
            if (count > 0) {
                MelleVan.Ft.Script.Subitem itemAt0 = subitem.GetFirstSubitem();
                if (itemAt0 as MelleVan.Ft.Script.Text != null) {
                    wpfSubitem = GetTextSubitemInfo(itemAt0 as MelleVan.Ft.Script.Text);
                }
                if (itemAt0 as MelleVan.Ft.Script.Image != null) {
                    wpfSubitem = GetWpfSubitemForImage(itemAt0 as MelleVan.Ft.Script.Image);
                }
            }
            return wpfSubitem;

        }

        /// <summary>
        /// Matches the image's tag against gallery item data with textOnly false, where the text
        /// search passes true. Only an open drop-down is searched. The loop does not stop at a
        /// match, so with several galleries the last gallery that matches decides the rectangle.
        /// </summary>
        private WpfSubitemInfo GetWpfSubitemForImage(MelleVan.Ft.Script.Image subitem) {
            WpfSubitemInfo imageSubitem = null;
            string imageTag = subitem.GetTag();
            bool isDropDownOpen = ribbonMenuButton.IsDropDownOpen;
	         
          
            if (isDropDownOpen) {
                ItemCollection icoll = ribbonMenuButton.Items;
                for (int i = 0; i < icoll.Count; i++) {
                    if (icoll[i] is RibbonGallery) {
                        RibbonGalleryItem textGalleryItem = GetGalleryItemWithText(icoll[i] as RibbonGallery, imageTag, false);
                       
                        if (textGalleryItem != null) {
                            RibbonGalleryItemAutomationPeer peer = new RibbonGalleryItemAutomationPeer(textGalleryItem);
                            Rect bounds = peer.GetBoundingRectangle();
                            Point pnt = peer.GetClickablePoint();
                            Point clientpnt = myTestObject.PointFromScreen(pnt);
                            imageSubitem = new WpfSubitemInfo();
                            
                            debug.verbose("Found Image subitem ");
                            // The subitem rectangle is 2 by 2 around the clickable point in
                            // myTestObject's coordinates. For example, a point at (40, 12) gives
                            // corners (39, 11) and (41, 13).
                            imageSubitem.SetSubitemRect(new System.Windows.Rect(new System.Windows.Point(clientpnt.X - 1, clientpnt.Y - 1), new System.Windows.Point(clientpnt.X + 1, clientpnt.Y + 1)));
                        }
                    }

                }
            }

            return imageSubitem; 

        }
        /// <summary>
        /// Same search as the image lookup, but it matches the Text subitem's string with textOnly
        /// true and stops at the first gallery with a match. A closed drop-down yields null.
        /// </summary>
        private WpfSubitemInfo GetTextSubitemInfo(MelleVan.Ft.Script.Text subitem) {
            WpfSubitemInfo textSubitem = null;
            string subitemText = subitem.GetText();
            bool isDropDownOpen = ribbonMenuButton.IsDropDownOpen;
            
            if (isDropDownOpen) {
                ItemCollection icoll = ribbonMenuButton.Items;
                for (int i = 0; i < icoll.Count; i++) {
                    if (icoll[i] is RibbonGallery) {
                        RibbonGalleryItem textGalleryItem = GetGalleryItemWithText(icoll[i] as RibbonGallery, subitemText, true);
                        if (textGalleryItem != null) {
                            RibbonGalleryItemAutomationPeer peer = new RibbonGalleryItemAutomationPeer(textGalleryItem);
                            Rect bounds = peer.GetBoundingRectangle();
                            Point pnt = peer.GetClickablePoint();
                            Point clientpnt = myTestObject.PointFromScreen(pnt);
                            textSubitem = new WpfSubitemInfo();
                            // Same 2 by 2 rectangle around the clickable point as the image and
                            // OPEN lookups use.
                            textSubitem.SetSubitemRect(new System.Windows.Rect(new System.Windows.Point(clientpnt.X - 1, clientpnt.Y - 1), new System.Windows.Point(clientpnt.X + 1, clientpnt.Y + 1)));
                            if (FtDebug.DEBUG) {
                                debug.verbose("Found TEXT subitem ,breakout");
                            }
                            break;
                                
                        }
                    }

                }
            }
            return textSubitem;
        }

        /// <summary>
        /// Extends the base table with textcontent. Hashtable.Add throws ArgumentException if the
        /// base table already holds that key.
        /// </summary>
        public override Hashtable GetTestDataTypes() {
            Hashtable htbl = base.GetTestDataTypes();
            htbl.Add("textcontent", TESTDATA_TEXT_CONTENT_DESCRIPTION);
            return htbl;


        }


        public override ITestData GetTestData(string testDataType) {

            // A null or empty label gives null. A label made of spaces is still returned as data,
            // unlike in GetDescriptiveName, which trims.
            if (testDataType.Equals("textcontent")) {
                string contentText = ribbonMenuButton.Label;
                if (contentText != null && contentText.Length > 0) {
                    return VpUtil.GetTestData(contentText);
                }
                else {
                    return null;
                }
            }
            // Gallery text is returned when the button has any gallery children. Otherwise, or
            // when GetAllItemsTextData returns null, the base answers the same key.
            if (testDataType.Equals("allitemstext")) {
                ITestData data = GetAllItemsTextData();
                if (data != null) {
                    return data;
                }
            }
            return base.GetTestData(testDataType);

        }

        private ITestData GetAllItemsTextData() {
            return GetAllItemsTextFromGallery(ribbonMenuButton);
        }

        /// <summary>
        /// Collects the texts of each RibbonGallery logical child of parent in order, appending one
        /// gallery's list after another, and wraps them with VpUtil.GetTestData. Returns null when
        /// parent has no gallery children, which lets callers fall back.
        /// </summary>
        protected ITestData GetAllItemsTextFromGallery(DependencyObject parent) {
            RibbonGallery[] galleries = WpfRibbonUtil.GetLogicalChildByType<RibbonGallery>(parent);
            if (galleries.Length > 0) {
                ArrayList allItems = new ArrayList();
                foreach (RibbonGallery gallery in galleries) {
                    allItems.AddRange(GetAllGalleryItemsText(gallery));
                }

                return VpUtil.GetTestData(allItems);
            }

            return null;


        }

        /// <summary>
        /// Handles only a Button subitem whose name is exactly OPEN, compared case-sensitively. Any
        /// other name, or no RibbonToggleButton under the button, gives null.
        /// </summary>
        private WpfSubitemInfo GetOpenButtonSubItemInfo(Subitem subitem) {
            WpfSubitemInfo subitemInfo = null;
            bool nameEquals = ((MelleVan.Ft.Script.Button)subitem as MelleVan.Ft.Script.Button).GetName().Equals("OPEN");
            if (nameEquals) {
            
                Visual v =  WpfUtil.GetDescendantByType( ribbonMenuButton,typeof(RibbonToggleButton));
                if (v != null && v as RibbonToggleButton != null) {
                    RibbonToggleButtonAutomationPeer tglBtnPeer = new RibbonToggleButtonAutomationPeer(((v as RibbonToggleButton)));
                    if (tglBtnPeer != null) {
                        Rect r;
                        subitemInfo = new WpfSubitemInfo();
                        r = tglBtnPeer.GetBoundingRectangle();
                        if (FtDebug.DEBUG) {
                            debug.verbose("Bounding RECT  tglbtn " + r.ToString());
                        }
                        System.Windows.Point pnt = tglBtnPeer.GetClickablePoint();


                        System.Windows.Point clientpnt = myTestObject.PointFromScreen(pnt);
                         subitemInfo.SetSubitemRect(new System.Windows.Rect( new System.Windows.Point(clientpnt.X -1 , clientpnt.Y -1), new System.Windows.Point(clientpnt.X + 1 , clientpnt.Y + 1)));
                    }
                }
            }
            return subitemInfo;
        }

        /// <summary>
        /// Looks only inside the gallery's RibbonGalleryCategory entries, in order, and returns the
        /// first category's match. Items placed directly in the gallery are never compared. Returns
        /// null when nothing matches.
        /// </summary>
        protected RibbonGalleryItem GetGalleryItemWithText(RibbonGallery gallery, String text, bool textOnly) {
            ItemCollection gcoll = gallery.Items;
            RibbonGalleryItem textGalleryItem = null;
            
            for (int i = 0; i < gcoll.Count; i++) {
                  if (gcoll[i] is RibbonGalleryCategory) {
                      if (FtDebug.DEBUG) {
                          debug.verbose("Found Gallery Category , going to get its items");
                      }
                    textGalleryItem = GetGalleryItemWithText(gcoll[i] as RibbonGalleryCategory, text, textOnly);
                    if (textGalleryItem != null) {
                        return textGalleryItem;
                    }
                }
            }
            return textGalleryItem;
        }

        /// <summary>
        /// Compares each category item's GetItemData result to the search string with exact,
        /// case-sensitive Equals. Items that are not FrameworkElements reach GetItemData as null
        /// through the as cast. A match is logged at fatal level and a miss at error level.
        /// </summary>
        private RibbonGalleryItem GetGalleryItemWithText(RibbonGalleryCategory category, string texttoSearch, bool textOnly) {
            ItemCollection gitems = category.Items;
            
            for (int i = 0; i < gitems.Count; i++) {
                string text =  GetItemData(gitems[i] as FrameworkElement,textOnly);
                if (text != null && text.Equals(texttoSearch)) {
                    debug.fatal("Text " + text + " match found");
                    return gitems[i] as RibbonGalleryItem;
                }
            }
            debug.error("NO Gallery item found with text " + texttoSearch);
            return null;
        }







        #endregion
        

        #region  Private Methods Properties  

        /// <summary>
        /// Returns the RibbonGallery logical children of parent. RibbonComboBoxProxy.GetItemsCount
        /// uses it to find the galleries it counts.
        /// </summary>
        public RibbonGallery[] GetGallery(DependencyObject parent) {
            return WpfRibbonUtil.GetLogicalChildByType<RibbonGallery>(parent);
        }

        private RibbonGalleryCategory[] GetGalleryCategories(RibbonGallery gallery) {
            return WpfRibbonUtil.GetLogicalChildByType<RibbonGalleryCategory>(gallery);
        }
        /// <summary>
        /// Walks from the gallery to its categories and then to their items in logical-tree order,
        /// keeping only non-empty texts from GetTextContent. Items without text are therefore
        /// neither listed nor counted by RibbonComboBoxProxy.GetItemsCount. Items outside a
        /// category are not visited.
        /// </summary>
        protected virtual ArrayList GetAllGalleryItemsText(RibbonGallery g) {
            ArrayList itemsTextArray = new ArrayList();
            RibbonGalleryCategory[] galleryCategories = WpfRibbonUtil.GetLogicalChildByType<RibbonGalleryCategory>(g);
                    

                foreach (RibbonGalleryCategory category in galleryCategories) {
                    RibbonGalleryItem[] galleryItems = WpfRibbonUtil.GetLogicalChildByType<RibbonGalleryItem>(category);
                    foreach (RibbonGalleryItem item in galleryItems) {

                        string text = GetTextContent(item);
                        if (text != null && text.Length > 0) {
                            itemsTextArray.Add(text);
                        }

                    }

                }
          

            return itemsTextArray;

        }
        #endregion

        #region Public Testdata Methods
	
		public override string GetTestObjectClassName() {
			return WPFRIBBONMENUBUTTONTESTOBJECT_CLASSNAME;
		}
		
		#endregion


        /// <summary>
        /// Plays back clickDropDown by clicking the inner RibbonToggleButton through its own proxy.
        /// It needs such a descendant whose proxy is a RibbonToggleButtonProxy; otherwise proxy is
        /// null and Click throws NullReferenceException.
        /// </summary>
        public void ClickDropDown() {

            Visual toggleButtonChild = WpfUtil.GetDescendantByType((Visual)this.ribbonMenuButton,typeof(RibbonToggleButton));
            RibbonToggleButtonProxy proxy = domain.GetProxy(toggleButtonChild) as RibbonToggleButtonProxy;
            proxy.Click();



        }

        /// <summary>
        /// Plays back clickDropDown recorded with modifiers (a press other than the left button
        /// alone), through the proxy of the inner toggle button as ClickDropDown() does.
        /// </summary>
        public void ClickDropDown(MouseModifiers modifiers) {
            // Unlike the overload without modifiers, this casts the proxy directly, so a proxy of
            // another type throws InvalidCastException rather than NullReferenceException.
            Visual toggleButtonChild = WpfUtil.GetDescendantByType((Visual)this.ribbonMenuButton, typeof(RibbonToggleButton));
            ((RibbonToggleButtonProxy)domain.GetProxy(toggleButtonChild)).Click(modifiers);
        }
        #region Record/Playback Methods

        #endregion  
		
}
}
