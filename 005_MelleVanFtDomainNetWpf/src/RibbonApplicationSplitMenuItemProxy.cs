/*
 * Proxy for a WPF RibbonApplicationSplitMenuItem that takes all its behaviour from
 * RibbonSplitMenuItemProxy and changes only the role it reports.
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
	/// RibbonSplitMenuItemProxy.
	/// </p>
    /// </summary>
    [ThreadingModel(ThreadingModel.SERIAL)]
    public class RibbonApplicationSplitMenuItemProxy : RibbonSplitMenuItemProxy{

        #region Private Class Constants

		
		#endregion
		
		#region Private Class Variables

        
		
		#endregion
        #region Private Variables

        private RibbonApplicationSplitMenuItem ribbonApplicationSplitMenuItem;
        		



        #endregion

        #region Constructors



        /// <summary>
        /// ribbonApplicationSplitMenuItem stays null when theTestObject is some other type. The
        /// base constructor runs first either way.
        /// </summary>
        public RibbonApplicationSplitMenuItemProxy(NetTestDomainImplementation domain, IChannel channel, Object theTestObject)
            : base(domain, channel, theTestObject) {
            if (theTestObject is RibbonApplicationSplitMenuItem) {
                ribbonApplicationSplitMenuItem = (RibbonApplicationSplitMenuItem)theTestObject;
            }

        }
        #endregion

        #region  Public Methods Properties  



        /// <summary>
        /// This role replaces the inherited RibbonSplitMenuItem role.
        /// </summary>
        public override string GetRole() {
            return "RibbonApplicationSplitMenuItem";
        }

        #endregion
		

		#region Public Testdata Methods

		#endregion

        #region Record/Playback Methods

        #endregion  
		
}
}
