/*
 * Lets a WPF FixedPage's child elements be walked as test proxies, so content placed on a fixed
 * page can be reached like any other element's children.
 */
using System.Windows.Controls;

using MelleVan.Ft;
using MelleVan.Ft.Domain;
using MelleVan.Ft.Domain.Net;
using MelleVan.Ft.Util;
using MelleVan.Ft.Object.Interfaces;

using System.Windows.Documents;

namespace MelleVan.Ft.Domain.Net.Wpf
{
    /// <summary>
    /// Summary description for FixedPageProxy.
    /// </summary>
    [ThreadingModel(ThreadingModel.RenderThread)]
	public class FixedPageProxy : FrameworkElementProxy
	{

        public FixedPageProxy(NetTestDomainImplementation domain, IChannel channel, object theTestObject) : base (domain, channel, theTestObject){ 
        }

        /// <summary>
        /// Returns null rather than an empty array when the page has no children, so callers must
        /// check for null; a test object that is not a FixedPage makes the cast throw
        /// InvalidCastException.
        /// </summary>
        override public ProxyTestObject[] GetChildren(){
            ProxyTestObject[] retVal = null;


            UIElementCollection children = ((FixedPage)theTestObject).Children;
            if (children != null && children.Count  > 0)
            {
                retVal = new ProxyTestObject[children.Count];
                for (int i = 0; i < children.Count; i++)
                {
                    // Each child is turned into a proxy by the domain over the same channel, and
                    // the array keeps the page's child order.
                    retVal[i] = domain.GetProxy(children[i], channel);
                }
            }
 
            return retVal;
        }

    }
}
