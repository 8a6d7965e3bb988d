/*
 * Maps a WPF ContainerVisual into the proxy tree. Children are read from the visual's
 * VisualCollection, and the parent from its Parent property. Each object found is turned into a
 * proxy by the domain on this proxy's channel. GetChildrenAtPoint converts a screen point into the
 * visual's own coordinates and runs a WPF hit test with filter and result callbacks. It then
 * builds proxies from the list those callbacks leave behind.
 */
using System;
using System.Windows.Media;
using System.Collections;
using System.Windows;
using System.Drawing;

using MelleVan.Ft.Domain;
using MelleVan.Ft.Sys;
using MelleVan.Ft.Script;
using MelleVan.Ft.Util;
using MelleVan.Ft.Value;
using MelleVan.Ft.Value.Configure;
using MelleVan.Ft.Value.Configure.Impl;
using MelleVan.Ft.Value.TestData;
using MelleVan.Ft.Value.TestData.Impl;
using MelleVan.Ft.Value.Translate;
using MelleVan.Ft.Vp;
using MelleVan.Ft.Vp.Impl;
using MelleVan.Rpttest.ss.dlldom;
using MelleVan.Ft.Wscript;
using MelleVan.Ft.Value.Translate.DomainSpecific;

using MelleVan.Ft.Log;
using MelleVan.Ft.Services;
using MelleVan.Ft.Domain.Net.Wpf;
using MelleVan.Ft.Associator.Wpf;

namespace MelleVan.Ft.Domain.Net.Wpf
{
    /// <summary>
    /// Provides proxy support for ContainerVisual and subclasses.
    /// </summary>
    /// <date>12/21/2006</date>
    /// <category>VP</category>
    /// <category>Verification Points</category>
    /// <category>Associator</category>
    /// <category>Recognition</category>
    [ThreadingModel(ThreadingModel.MAIN_THREAD)]
    public class ContainerVisualProxy : VisualProxy
    {
        public ContainerVisualProxy(NetTestDomainImplementation domain, IChannel channel, object theTestObject) : base(domain, channel, theTestObject) {
        }

        /// <summary>
        /// Keeps the collection's order, so index i of the result is child i of the visual. With no
        /// children it defers to VisualProxy's children instead of returning an empty array.
        /// </summary>
        public override ProxyTestObject[] GetChildren() {
            ArrayList proxyObject = new ArrayList();
            ContainerVisual theControl = (ContainerVisual)theTestObject;

            VisualCollection childCollection = theControl.Children; 
            if(childCollection != null && childCollection.Count > 0){
                for (int i = 0; i < childCollection.Count; i++) {
                    proxyObject.Add(domain.GetProxy(childCollection[i], this.channel));
                }
            }
            
            ProxyTestObject[] theObjects = null;
            if (proxyObject.Count > 0) {
                theObjects = new ProxyTestObject[proxyObject.Count];
                proxyObject.CopyTo(theObjects);
            } else {
                theObjects = base.GetChildren();
            }
            return theObjects;
        }

        /// <summary>
        /// Returns null when the visual has no parent, for example at the root of a tree. There is
        /// no fallback to the base class here.
        /// </summary>
        public override ProxyTestObject GetParent() {
            ProxyTestObject parent = null;
            ContainerVisual theObject = (ContainerVisual)theTestObject;
            if(theObject.Parent != null){
                parent = domain.GetProxy(theObject.Parent, this.channel);
            }
            return parent;
        }

        /// <summary>
        /// The screen point goes through two steps. WpfConverter turns the System.Drawing point
        /// into a WPF point, and PointFromScreen then makes it relative to this visual.
        /// PointFromScreen needs the visual to be attached to a presentation source. Returns null,
        /// not an empty array, when the hit test leaves b empty.
        /// </summary>
        public override ProxyTestObject[] GetChildrenAtPoint(System.Drawing.Point screenPt) {
            ProxyTestObject[] proxyObjects = null;
            ContainerVisual theObject = (ContainerVisual)theTestObject;
            System.Windows.Point converted = theObject.PointFromScreen(WpfConverter.GetWpfPoint(screenPt));
            // Both collections are cleared before the hit test, so entries from an earlier call
            // cannot leak into this result.
            this.hitTestRslts.Clear();  //  reset everytime
            b.Clear();
            theObject.HitTest( new HitTestFilterCallback(HitTestFilterFunc), new HitTestResultCallback(HitTestResultFunc), new PointHitTestParameters(converted));
            if(this.b.Count > 0){
                proxyObjects = new ProxyTestObject[b.Count];
                // Proxies are created in the order the entries sit in b after the callbacks have
                // run.
                for(int i = 0; i < b.Count; i++){
                    proxyObjects[i] = domain.GetProxy(b[i], this.channel);
                }
            }
            return proxyObjects;
        }

    }
}
