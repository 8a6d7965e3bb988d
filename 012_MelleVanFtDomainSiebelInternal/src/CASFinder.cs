/*
 * Finds an embedded object element with the id "S_CAS" in a browser page's frames and returns the
 * scriptable object it hosts. GetCASObject (also run through Send as a channel task) takes the
 * browser's HTML document and passes its frames collection to the recursive Find. It then unwraps
 * the found element as an object element. Find only searches frames whose frame element has height
 * 0, looking first in the frame's own document and then in its child frames. Temporary COM
 * wrappers are released along the way, and any failure during the search gives a null result
 * instead of an exception.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;

using MelleVan.Ft.Domain.Siebel.Internal;
using MelleVan.Ft.Util;
using Interop.Shdocvw;
using mshtml;
using Interop.cascomLib;

namespace MelleVan.Ft.Domain.Siebel.Internal
{
    public class CASFinder : MelleVan.Ft.Domain.ChannelRunnable
    {
        static private MelleVan.Ft.Util.FtDebug debug = new MelleVan.Ft.Util.FtDebug("SiebelDomain");
        private Interop.Shdocvw.IWebBrowser2 m_browser = null;

        public CASFinder(Interop.Shdocvw.IWebBrowser2 browser)
        {
            m_browser = browser;
            // The field is assigned before this check, but the constructor throws on a null
            // browser, so no instance ever exists without one.
            if (browser == null)
            {
                debug.Error("CASFinder - Browser object empty");
                throw (new ArgumentNullException("browser","Browser object empty"));
            }
        }

        /// <summary>
        /// Running this channel task gives the same result as GetCASObject: the hosted object or
        /// null.
        /// </summary>
        public override object Send()
        {
            return this.GetCASObject();
        }

        public object GetCASObject()
        {
            object o = null;
            try
            {
                HTMLDocument doc = m_browser.Document as HTMLDocument;
                if (doc != null)
                {
                    try
                    {
                        FramesCollection fcol = doc.frames;
                        IHTMLElement element = CASFinder.Find(fcol);

                        if (element != null)
                        {
                            try
                            {
                                IHTMLObjectElement obj = element as IHTMLObjectElement;
                                if (obj != null)
                                {
                                    // @object is the object hosted by an OBJECT tag. A found
                                    // element of any other kind leaves the result null.
                                    o = obj.@object;
                                }
                            }
                            finally
                            {
                                // The element is released in finally even when reading @object
                                // throws. That exception then reaches the outer catch and is only
                                // logged.
                                Marshal.ReleaseComObject(element);
                            }
                        }
                    }
                    finally
                    {
                        //release all temporary COM objects to assure they are not in use
                        Marshal.ReleaseComObject(doc);
                    }
                }
            }
            catch (Exception e)
            {
                // Failures are logged as warnings and swallowed, so callers only ever see a null
                // return.
                debug.Warning("GetCASObject: Exception when looking for CAS object : " + e.Message);
            }
            return o;
        }

        /// <summary>
        /// Depth-first search that returns the first element with id "S_CAS", visiting frames in
        /// collection order. A match in a frame's own document wins over matches in its child
        /// frames. Returns null when nothing matches or the collection is empty. The caller owns
        /// the returned element and must release it.
        /// </summary>
        static internal IHTMLElement Find(FramesCollection fcol)
        {
            HTMLWindow2 w;
            for (int i = 0; i < fcol.length; i++)
            {
                object varindex = i;
                w = fcol.item(ref varindex) as HTMLWindow2;
                IHTMLFrameElement2 hfe = ((HTMLWindow2)w).frameElement as IHTMLFrameElement2;
                object objHeight = hfe.height;
                // Any frame whose element reports a nonzero height is skipped together with all
                // its child frames. Convert.ToInt32 throws on a non-numeric value such as "50%",
                // which ends the whole search.
                if (Convert.ToInt32(objHeight) != 0)
                {
                    if (Marshal.IsComObject(w)) Marshal.ReleaseComObject(w);
                    if (Marshal.IsComObject(hfe)) Marshal.ReleaseComObject(hfe);
                    continue;
                }
                debug.Debug("Frame name:" + w.name);

                IHTMLFrameBase2 frame = ((HTMLWindow2)w).frameElement as IHTMLFrameBase2;

                IHTMLDocument3 hFrameDoc = frame.contentWindow.document as IHTMLDocument3;
                if (Marshal.IsComObject(frame)) Marshal.ReleaseComObject(frame);
                if (hFrameDoc != null)
                {
                    IHTMLElement e = hFrameDoc.getElementById("S_CAS");
                    // The frame document is released before e is tested; e keeps its own COM
                    // reference.
                    if (Marshal.IsComObject(hFrameDoc)) Marshal.ReleaseComObject(hFrameDoc);
                    if (e != null)
                    {
                        debug.Debug("Found element in frame:" + w.name);
                        if (Marshal.IsComObject(w)) Marshal.ReleaseComObject(w);
                        if (Marshal.IsComObject(hfe)) Marshal.ReleaseComObject(hfe);
                        return e;
                    }
                }
                // No match in this frame's document, so its child frames are searched with the
                // same rules.
                IHTMLElement pel0 = Find(w.frames);
                if (pel0 != null)
                {
                    if (Marshal.IsComObject(w)) Marshal.ReleaseComObject(w);
                    if (Marshal.IsComObject(hfe)) Marshal.ReleaseComObject(hfe);
                    return pel0;   // recurse only if not found yet
                }
                if (Marshal.IsComObject(w)) Marshal.ReleaseComObject(w);
                if (Marshal.IsComObject(hfe)) Marshal.ReleaseComObject(hfe);
                continue;
            }       // for
            return null; // not found
        }

    } // class
} // namespace
