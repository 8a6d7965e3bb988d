/*
 * Holds references to a browser's event interface and to a SiebelCASListener, both starting out
 * null.
 */
using Interop.Shdocvw;
using MelleVan.Ft.Util;

namespace MelleVan.Ft.Domain.Siebel.Internal
{
    class WebBrowserQuitMonitor
    {
        private static MelleVan.Ft.Util.FtDebug debug = new MelleVan.Ft.Util.FtDebug("SiebelDomain");
        private DWebBrowserEvents2_Event m_browser = null;
        private SiebelCASListener m_casListener = null;
    }
}
