/*
 * Base for button proxies. It only changes how action arguments are built, so recorded button
 * actions carry no arguments, wherever the click landed.
 */
using System.Collections;
using DrawingPoint = System.Drawing.Point;

namespace MelleVan.Ft.Domain.UIA
{
    /// <summary>
    /// Base proxy for button controls.
    /// </summary>
    [ThreadingModel(ThreadingModel.STA)]
    public class ButtonBaseProxy : ContentControlProxy
    {
        public ButtonBaseProxy(UIATestDomainImplementation domain, object theTestObject)
            : base(domain, theTestObject)
        {
        }

        /// <summary>
        /// The point is ignored and the returned list is always empty.
        /// </summary>
        protected override ArrayList GetActionArgs(DrawingPoint point)
        {
            ArrayList args = new ArrayList();
            return args;
        }
    }
}
