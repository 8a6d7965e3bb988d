using System.Windows.Forms;
using MelleVan.Ft.Script;

using MelleVan.Ft.Util;
using MelleVan.Ft.Repository;
using MelleVan.Ft.Object.Interfaces;

using MelleVan.Ft.Sys;
using MelleVan.Ft.Sys.Graphical;
using MelleVan.Ft.Vp;
using MelleVan.Ft.Vp.Impl;
using MelleVan.Ft.Domain;
using MelleVan.Ft.Domain.Net;

namespace MelleVan.Ft.Domain.Net.PB
{
	/// <summary>
	/// WinOwnerdrawMenuItemProxy is a class representing a .NET MenuItem.
	/// Target application is PowerClasses.
	/// MenuItems are items within a Menu that either are action items 
	/// that post commands, or are submenus.
	/// </summary>
	[ThreadingModelAttribute(ThreadingModel.UI_Thread_Only)]
	public class WinOwnerdrawMenuItemProxy : MenuItemProxy
	{
		/// <summary>
		/// Keeps a typed reference so the item can be reached directly; the cast throws if the
		/// object is not a Windows Forms MenuItem.
		/// </summary>
		private System.Windows.Forms.MenuItem myTestObject;

		/// <summary>
		/// Creates a MenuControlProxy for MenuItems.
		/// </summary>
		public WinOwnerdrawMenuItemProxy(NetTestDomainImplementation domain, IChannel channel, object theTestObject):
			base(domain, channel, theTestObject)
		{
			//Direct access to theTestObject GUI methods instead of reflection
			myTestObject = (System.Windows.Forms.MenuItem)theTestObject;
		}
	}
}
