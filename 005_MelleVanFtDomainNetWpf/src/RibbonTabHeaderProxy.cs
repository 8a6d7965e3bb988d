/*
 * Records clicks on a WPF RibbonTabHeader against the Ribbon that contains it rather than against
 * the header itself. GetActionArgs marks the method specification as belonging to another proxy,
 * hit-tests the whole parent Ribbon at the click point and wraps the text or image found there in
 * a Header argument. GetTestObjectForMethodSpec then supplies the proxy of that parent Ribbon as
 * the recorded object. Both depend on GetParentRibbon, which climbs the visual tree. The base
 * behaviour takes over when no parent Ribbon is found or no subitem comes back.
 */
using MelleVan.Ft.Domain.Net;
using System;
using System.Collections;
using System.Drawing;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Controls.Ribbon;
using System.Windows.Media;
using MelleVan.Ft.Domain;
using MelleVan.Ft.Script;
using MelleVan.Ft.Util;
using MelleVan.Ft.Value;

namespace MelleVan.Ft.Domain.Net.Wpf {
    using Object = System.Object;
    [ThreadingModel(ThreadingModel.SERIAL)]
    public class RibbonTabHeaderProxy : ContentControlProxy {

        #region Private Variables

        private RibbonTabHeader ribbonTabHeader;
        private FtDebug dbg = new FtDebug("RibbonTabHeaderProxy");        		



        #endregion

        #region Constructors



        public RibbonTabHeaderProxy(NetTestDomainImplementation domain, IChannel channel, Object theTestObject)
            : base(domain, channel, theTestObject) {
            if (theTestObject is RibbonTabHeader) {
                ribbonTabHeader = theTestObject as RibbonTabHeader;
            }

        }
        #endregion

        #region  Public Methods Properties  

        protected override System.Collections.ArrayList GetActionArgs(System.Drawing.Point point) {
            /* This is how a Ribbon table header tab click works .
             * System.Windows.Controls.Decorator was the class that actually got its Visual state changed on click.
             * Everything else was just binding of commands etc and eventually the ExecuteCommand event (RoutedMessage) made it change the visual state of System.Windows.Controls.Decorator.
             * so the test object is the Ribbon object and the method is SelectTab("SWT-object-id")
             * as of now this whole thing is working only for Blend approach  using TabHeader as Trigger and the SWT identifiers set in properties bar as it looses its wpf information.
             */
            if (FtDebug.DEBUG) {
               dbg.verbose("GetActionArgs called for Point " + point.ToString());
            }
            // The flag is set before the lookup, so it stays true even when the base arguments are
            // used below.
            methodSpecBelongToOtherProxy = true;
           

            ArrayList posArg = new ArrayList();
            Subitem subitem =  GetSubitemAtPoint(WpfConverter.GetWpfPoint(point));
            if (subitem != null) {
                // The list holds one Header argument. For example, when the hit element's text
                // content is Home, it holds a Header wrapping a Text subitem with "Home".
                Header headersubitem = new Header(subitem);
                posArg.Add(headersubitem);
                return posArg;
           }
            else {
                if (FtDebug.DEBUG) {
                    dbg.debug("Going to call base for action args");
                }
                return base.GetActionArgs(point);
            }


          
        }




        /// <summary>
        /// Returns the proxy of the Ribbon above the header, so the recorded call targets the
        /// Ribbon. When no Ribbon is found, GetProxy receives null. Control goes to the base only
        /// when the returned proxy is null.
        /// </summary>
        protected override ProxyTestObject GetTestObjectForMethodSpec() {

            Ribbon ribbon = GetParentRibbon();
            ProxyTestObject obj = domain.GetProxy(ribbon, channel);
            if (obj != null) {
                if (FtDebug.DEBUG) {
                    dbg.verbose("Returning object for methodspec " + obj.GetType().ToString());
                }
                return obj;
            }
                 

            return base.GetTestObjectForMethodSpec();
        }

        /// <summary>
        /// Converts the screen point to Ribbon coordinates and hit-tests the whole parent Ribbon,
        /// not just this header. Non-blank text content gives a Text subitem; failing that, an
        /// Image element with a non-blank tag gives an Image subitem. Any other hit returns null
        /// without consulting the base. The base is used only when there is no parent Ribbon or the
        /// hit test finds nothing.
        /// </summary>
        protected override Subitem GetSubitemAtPoint(System.Windows.Point screenPt) {
            if (FtDebug.DEBUG) {
                dbg.verbose("GetSubitemAtPoint called for point " + screenPt.ToString());
            }
            Subitem subitem = null;
            DependencyObject parent = GetParentRibbon() as DependencyObject;
            if (parent != null) {
                System.Windows.Point pt = (parent as Ribbon).PointFromScreen(screenPt);
                HitTestResult result = VisualTreeHelper.HitTest(parent as Ribbon, pt);
                string hit = "";
                if (result != null) {
                    DependencyObject dep = result.VisualHit;
                    if (FtDebug.DEBUG) {
                        dbg.verbose("VISUAL HIT OBJ " + dep.GetType().ToString());
                    }
                    if (dep != null) {
                        hit = GetTextContent(dep);
                        if (hit == null || hit.Trim().Length <= 0) {
                            if (dep as System.Windows.Controls.Image != null) {
                                hit = base.GetTagForImage(dep as System.Windows.Controls.Image);
                                if (hit != null && !hit.Trim().Equals("")) {
                                    subitem = new MelleVan.Ft.Script.Image(hit);
                                }
                            }

                        }
                        else {
                            subitem = new MelleVan.Ft.Script.Text(hit);
                        }
                    }


                    if (FtDebug.DEBUG) {
                        dbg.verbose("Returning subitem " + (subitem == null ? "!!NULL!!" : subitem.ToString()));
                    }
                    return subitem;
                }

            }
             return base.GetSubitemAtPoint(screenPt);
        }

        /// <summary>
        /// Starts from the header's visual parent, not the header itself, and climbs until it
        /// reaches a Ribbon or the top of the tree. Returns null when no ancestor is a Ribbon.
        /// </summary>
        private Ribbon GetParentRibbon() {
            DependencyObject parent = ribbonTabHeader;
            do {
                parent = VisualTreeHelper.GetParent(parent);
            } while (parent != null && parent as Ribbon == null);
            if (parent != null && parent as Ribbon != null) {
                if (FtDebug.DEBUG) {
                    dbg.verbose("Returning the parent Ribbon now");
                }
                return parent as Ribbon;
            }
            else {
                return null;
            }
        }


        #endregion
      
        #region  Protected Methods Properties  

        #endregion
        

		#region Public Testdata Methods

		#endregion

        #region Record/Playback Methods

        #endregion  
		
}
}
