using MelleVan.Ft.Sys;
using MelleVan.Ft.Vp;

namespace MelleVan.Ft.Domain.UIA
{
    //For containers to indicate that they would rather have the children
    //proxies have their Parent set to a proxy created for the container
    //instead than for one to be created dynamically.  ie, we want
    //the MenuProxy back from MenuItemProxy.GetParent()
    //instead of a new MenuProxy because we want to be able to bypass
    //the cache of MenuProxies and just use their delayed constructor
    //and property caching mechanism (asynchronous transfer of data).
    public interface INestedControl
    {
        /// <summary>
        /// Returns the container's own proxy, so child proxies use it as their parent instead of
        /// creating a new one.
        /// </summary>
        ProxyTestObject UseNestedProxyForControl();
    }
}
