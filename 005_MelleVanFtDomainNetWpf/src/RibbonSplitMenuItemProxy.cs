/*
 * Proxy for a WPF RibbonSplitMenuItem built on RibbonMenuItemProxy that changes the reported role
 * and turns off child lookup by point. It inherits the peer-based screen bounds of its base, and
 * RibbonApplicationSplitMenuItemProxy builds on it.
 */
using MelleVan.Ft.Domain.Net;
using System;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Controls.Ribbon;
using MelleVan.Ft.Value;

namespace MelleVan.Ft.Domain.Net.Wpf {
	using Object = System.Object;
	/// <summary>
	/// <p>
	/// This class is a proxy for TestObject, and it subclasses the
	/// RibbonMenuItemProxy.
	/// </p>
    /// </summary>
    [ThreadingModel(ThreadingModel.SERIAL)]
    public class RibbonSplitMenuItemProxy : RibbonMenuItemProxy{

        #region Private Class Constants

		
		#endregion
		
		#region Private Class Variables

        
		
		#endregion
        #region Private Variables

        private RibbonSplitMenuItem ribbonSplitMenuItem;
        		



        #endregion

        #region Constructors



        public RibbonSplitMenuItemProxy(NetTestDomainImplementation domain, IChannel channel, Object theTestObject)
            : base(domain, channel, theTestObject) {
            if (theTestObject is RibbonSplitMenuItem) {
                ribbonSplitMenuItem = (RibbonSplitMenuItem)theTestObject;
            }

        }
        #endregion

        #region  Public Methods Properties  



        public override string GetRole() {
            return "RibbonSplitMenuItem";
        }

        /// <summary>
        /// Reports no child for any point, whatever lies under it, so a point query never returns a
        /// child object from this proxy.
        /// </summary>
        public override object GetChildAtPoint(DPoint pt) {
            return null;
        }
        

     

        #endregion
		

		#region Public Testdata Methods

		#endregion

        #region Record/Playback Methods

        #endregion  
		
}
}
