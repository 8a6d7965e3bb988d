using System;
using System.Collections;
using System.Windows;
using System.Windows.Controls;
using MelleVan.Ft.Domain;

namespace MelleVan.Ft.Domain.Net.Wpf
{
	/// <summary>
	/// Proxy of a WPF MenuItem: its text and its submenu items, from which MenuBaseProxy builds the
	/// menu hierarchy.
	/// </summary>
	[ThreadingModel(ThreadingModel.Any)]
	public class MenuItemProxy : HeaderedItemsControlProxy
	{
		public MenuItemProxy(NetTestDomainImplementation domain, IChannel channel, object theTestObject)
			: base(domain, channel, theTestObject)
		{
		}

		public override string GetRole()
		{
			return "MenuItem";
		}

		/// <summary>The header's text without its mnemonic mark (the first '_'), as a menu path names the item.</summary>
		public virtual string GetText()
		{
			string text = GetTextContent(((MenuItem)theTestObject).Header);
			int mnemonic = text.IndexOf("_");
			return mnemonic < 0 ? text : text.Remove(mnemonic, 1);
		}

		/// <summary>The proxies of the submenu's items (their containers where generated), or null when it has none.</summary>
		public virtual ProxyTestObject[] GetMenuChildrenArray()
		{
			MenuItem menuItem = (MenuItem)theTestObject;
			if (!menuItem.HasItems)
			{
				return null;
			}
			ProxyTestObject[] children = new ProxyTestObject[menuItem.Items.Count];
			for (int i = 0; i < children.Length; i++)
			{
				object item = menuItem.ItemContainerGenerator.ContainerFromIndex(i) ?? menuItem.Items[i];
				children[i] = domain.GetProxy(item, channel);
			}
			return children;
		}
	}
}
