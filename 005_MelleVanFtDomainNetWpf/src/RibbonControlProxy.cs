/*
 * Proxy for a generic WPF RibbonControl that differs from ContentControlProxy only in how its
 * on-screen bounds are measured. The constructor keeps the control when the wrapped object is a
 * RibbonControl. GetScreenRectangle asks a RibbonControlAutomationPeer for the bounding rectangle
 * and falls back to the base rectangle when the peer raises InvalidOperationException.
 */
using MelleVan.Ft.Domain.Net;
using System;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Controls.Ribbon;
using System.Windows.Media;

namespace MelleVan.Ft.Domain.Net.Wpf {
    using Object = System.Object;
    [ThreadingModel(ThreadingModel.SERIAL)]
    public class RibbonControlProxy : ContentControlProxy {

        #region Private Variables

        private RibbonControl ribbonControl;
        		



        #endregion

        #region Constructors



        public RibbonControlProxy(NetTestDomainImplementation domain, IChannel channel, Object theTestObject)
            : base(domain, channel, theTestObject) {
            if (theTestObject is RibbonControl) {
                ribbonControl = theTestObject as RibbonControl;
            }

        }
        #endregion

        #region  Public Methods Properties  

        public override System.Drawing.Rectangle GetScreenRectangle() {
            try {
                RibbonControlAutomationPeer peer = new RibbonControlAutomationPeer(ribbonControl);
                System.Windows.Rect bounds = peer.GetBoundingRectangle();
                // The int casts truncate toward zero, so bounds with X 10.7 and Width 50.9 become
                // X 10 and Width 50.
                return new System.Drawing.Rectangle((int)bounds.X, (int)bounds.Y, (int)bounds.Width, (int)bounds.Height);
            }
            catch (InvalidOperationException) {
                //do nothing .
            }
            return base.GetScreenRectangle();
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
