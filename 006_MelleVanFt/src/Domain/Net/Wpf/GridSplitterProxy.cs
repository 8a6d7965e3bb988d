/*
 * Proxy for a WPF GridSplitter that adds nothing to ControlProxy's behaviour beyond keeping the
 * wrapped object typed as a GridSplitter.
 */
using System;
using MelleVan.Ft.Domain;
using RationalSystem = MelleVan.Ft.Sys;
using System.Windows.Controls;
using System.Windows;

namespace MelleVan.Ft.Domain.Net.Wpf
{
    using Object = System.Object;
    [ThreadingModelAttribute(ThreadingModel.Any)]
    public class GridSplitterProxy : ControlProxy
    {
        private GridSplitter myGridSplitterObject;

        public GridSplitterProxy(NetTestDomainImplementation domain, IChannel channel,
            Object theTestObject) :
            base(domain, channel, theTestObject)
        {
            // Throws if the wrapped object is not a GridSplitter.
            myGridSplitterObject = (GridSplitter)theTestObject;
        }


    }

}
