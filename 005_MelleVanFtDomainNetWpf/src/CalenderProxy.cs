/*
 * Wraps a WPF Calendar as a test-object proxy under the slave threading model, adding nothing to
 * ControlProxy except a typed reference to the wrapped control.
 */
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using MelleVan.Ft.Domain;
using MelleVan.Ft.Domain.Net;
using MelleVan.Ft.Exceptions;
using MelleVan.Ft.Script;
using MelleVan.Ft.Util;
using MelleVan.Ft.Vp;
using MelleVan.Ft.Vp.Impl;

namespace MelleVan.Ft.Domain.Net.Wpf {
    [ThreadingModel(ThreadingModel.Slave)]
    internal class CalenderProxy : ControlProxy {
        private Calendar myTestObject;
        
        public CalenderProxy(NetTestDomainImplementation domain, IChannel channel, object theTestObject) : 
                base(domain, channel, theTestObject) {
            // Direct cast: an object that is not a Calendar throws InvalidCastException here.
            myTestObject = ((Calendar) (theTestObject));
        }
    }
}
