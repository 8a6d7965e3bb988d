/*
 * Proxy for a WPF RibbonTextBox that extends TextBoxProxy, using the ribbon label as its name and
 * a client-point action argument. GetDescriptiveName prefers a non-blank Label and otherwise uses
 * the base name. GetDefaultActionArgs records one DPoint from PointToClient. The constructor sets
 * ribbonTextBox only when the wrapped object is a RibbonTextBox, and GetDescriptiveName reads it.
 */
using MelleVan.Ft.Domain.Net;
using System;
using System.Collections;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Controls.Ribbon;

namespace MelleVan.Ft.Domain.Net.Wpf {
    using Object = System.Object;
    public class RibbonTextBoxProxy : TextBoxProxy {

        #region Private Variables

        private RibbonTextBox ribbonTextBox;
        		



        #endregion

        #region Constructors



        public RibbonTextBoxProxy(NetTestDomainImplementation domain, IChannel channel, Object theTestObject)
            : base(domain, channel, theTestObject) {
            if (theTestObject is RibbonTextBox) {
                ribbonTextBox = theTestObject as RibbonTextBox;
            }

        }
        #endregion

        #region  Public Methods Properties  

        public override String GetDescriptiveName() {
            
            String label = ribbonTextBox.Label;

            // Labels made only of whitespace count as missing. A usable label is passed untrimmed
            // to ProxyUtilities.GetIdentifier with 128.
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
        /// Records one DPoint argument with fractions truncated. For example, (5.9, 3.4) from
        /// PointToClient becomes DPoint(5, 3).
        /// </summary>
        protected override System.Collections.ArrayList GetDefaultActionArgs(System.Drawing.Point point) {
            ArrayList posArg = new ArrayList(2);
            System.Windows.Point clientPt = this.PointToClient(point);
            posArg.Add(new MelleVan.Ft.Value.DPoint((int)clientPt.X, (int)clientPt.Y));
            return posArg;

        }


        #endregion
        

		#region Public Testdata Methods

		#endregion

        #region Record/Playback Methods

        #endregion  
		
}
}
