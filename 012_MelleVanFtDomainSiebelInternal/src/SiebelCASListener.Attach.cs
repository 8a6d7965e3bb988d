using Interop.Shdocvw;

namespace MelleVan.Ft.Domain.Siebel.Internal
{
    /// <summary>
    /// Attach: the listener follows a browser (the site InfestSiebel is given): it is the browser
    /// the automation object is looked for in (CASAutomationObject), and each page it finishes
    /// loading is searched for the automation object (WebBrowserDocumentComplete).
    /// </summary>
    public partial class SiebelCASListener
    {
        public void Attach(IWebBrowser2 browser)
        {
            if (browser == null)
            {
                debug.Warning("SiebelCASListener Attach - the site is not a browser");
                return;
            }
            m_lastSite = browser;
            DWebBrowserEvents2_Event events = browser as DWebBrowserEvents2_Event;
            if (events != null)
            {
                debug.Verbose("SiebelCASListener Attach - listening for DocumentComplete on HWND {0}", browser.HWND);
                events.DocumentComplete += new DWebBrowserEvents2_DocumentCompleteEventHandler(this.WebBrowserDocumentComplete);
            }
        }
    }
}
