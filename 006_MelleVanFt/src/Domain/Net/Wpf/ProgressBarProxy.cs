/*
 * Treats a WPF progress bar as a range control, so its test data comes from the range base proxy;
 * only the reported role changes.
 */
using System.Windows.Controls;
using MelleVan.Ft.Domain;
using System;
using System.Windows;

namespace MelleVan.Ft.Domain.Net.Wpf {
	[ThreadingModel(ThreadingModel.Privaro)]
	public class ProgressBarProxy : RangeBaseProxy {
		private ProgressBar myTestObject;

		public ProgressBarProxy(NetTestDomainImplementation domain, IChannel channel, object theTestObject)
			: base(domain, channel, theTestObject) {

			myTestObject = (ProgressBar) theTestObject;
		}

		public override String GetRole() {
			return "ProgressBar";
		}
	}
}
