/*
 * Proxy for a WPF RibbonMenuItem built on MenuItemProxy that reports the role RibbonMenuItem and
 * measures its screen bounds through a RibbonMenuItemAutomationPeer. The constructor keeps the
 * item only when the wrapped object is a RibbonMenuItem. GetScreenRectangle converts the peer's
 * bounding rectangle to whole numbers and falls back to the base rectangle when the peer raises
 * InvalidOperationException. RibbonSplitMenuItemProxy subclasses this proxy.
 */
using MelleVan.Ft.Domain.Net;
using System;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Controls.Ribbon;

namespace MelleVan.Ft.Domain.Net.Wpf {
	using Object = System.Object;
	/// <summary>
	/// <p>
	/// This class is a proxy for TestObject, and it subclasses the
	/// MenuItemProxy.
	/// </p>
    /// </summary>
    [ThreadingModel(ThreadingModel.SERIAL)]
    public class RibbonMenuItemProxy : MenuItemProxy{

        #region Private Class Constants

		
		#endregion
		
		#region Private Class Variables

        
		
		#endregion
        #region Private Variables

        private RibbonMenuItem ribbonMenuItem;
        		



        #endregion

        #region Constructors



        public RibbonMenuItemProxy(NetTestDomainImplementation domain, IChannel channel, Object theTestObject)
            : base(domain, channel, theTestObject) {
            if (theTestObject is RibbonMenuItem) {
                ribbonMenuItem = (RibbonMenuItem)theTestObject;
            }

        }
        #endregion

        #region  Public Methods Properties  

  

        public override string GetRole() {
            return "RibbonMenuItem";
        }

        public override System.Drawing.Rectangle GetScreenRectangle() {
            try {
                RibbonMenuItemAutomationPeer peer = new RibbonMenuItemAutomationPeer(ribbonMenuItem);
                if (peer != null) {
                    System.Windows.Rect bounds = peer.GetBoundingRectangle();
                    // The int casts drop fractions, so a Y of 99.9 becomes 99.
                    return new System.Drawing.Rectangle((int)bounds.X, (int)bounds.Y, (int)bounds.Width, (int)bounds.Height);
                }
            }
            catch (InvalidOperationException) {
                //do nothing .
            }
            return base.GetScreenRectangle();
        }
     

        #endregion
		

		#region Public Testdata Methods

		#endregion

        #region Record/Playback Methods

        #endregion  
		
}
}
