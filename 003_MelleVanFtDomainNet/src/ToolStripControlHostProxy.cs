/*
 * Adapts a ToolStripControlHost for the test domain by sending hit tests and mouse events to the
 * proxies of real controls rather than handling them as a plain item, as the base class does.
 */
using System;
using System.Windows.Forms;

using MelleVan.Ft.Domain;

using MelleVan.Ft.Vp;
using MelleVan.Ft.Vp.Impl;

namespace MelleVan.Ft.Domain.Net
{
	using Object = System.Object;
	/// <summary>
	/// The Net domain proxy for .NET System.Windows.Forms.ToolStripControlHost.
	/// </summary>
	[ThreadingModelAttribute(ThreadingModel.Both)]
	public class ToolStripControlHostProxy : ToolStripItemProxy
	{		
		/// <summary>
		/// Typed view of the host object given to the base constructor; the cast in the constructor
		/// throws if the object is not a ToolStripControlHost.
		/// </summary>
		protected ToolStripControlHost myTestObject;

        public ToolStripControlHostProxy(NetTestDomainImplementation domain, IChannel channel, Object theTestObject) : base(domain, channel, theTestObject)
        {
            myTestObject = (ToolStripControlHost) theTestObject;
        }

        /// <summary>
        /// Asks the strip now holding the host for its child control at pt, in that strip's client
        /// coordinates, and returns the domain proxy for that control.
        /// </summary>
        public override object GetChildAtPoint(System.Drawing.Point pt)
        {
            Control child = myTestObject.GetCurrentParent().GetChildAtPoint(pt);
            ProxyTestObject childProxy = domain.GetProxy(child, channel);
            return childProxy;
        }

        public override void ProcessMouseEvent(IMouseActionInfo action)
        {
            // A host with no control ignores the event.
            if (myTestObject.Control != null)
            {
                ProxyTestObject pto = domain.GetProxy(myTestObject.Control, channel);
                pto.ProcessMouseEvent(action);
            } 
        }
	}
}
