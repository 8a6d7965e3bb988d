using System;
using System.Collections;
using System.Windows;
using System.Windows.Controls;
using MelleVan.Ft.Domain;
using MelleVan.Ft.Script;

namespace MelleVan.Ft.Domain.Net.Wpf
{
	/// <summary>
	/// Proxy of a WPF ListBoxItem (the container of an item of a list box, combo box or list view).
	/// A click on it is recorded against its list, the way the list records a click on an item: as
	/// the item's Text, or as its Index when it shows no text.
	/// </summary>
	[ThreadingModel(ThreadingModel.RenderThread)]
	public class ListBoxItemProxy : ContentControlProxy
	{
		public ListBoxItemProxy(NetTestDomainImplementation domain, IChannel channel, object theTestObject)
			: base(domain, channel, theTestObject)
		{
		}

		public override string GetRole()
		{
			return "ListItem";
		}

		/// <summary>The list that generated this item's container, or null.</summary>
		private ItemsControl GetList()
		{
			return ItemsControl.ItemsControlFromItemContainer((DependencyObject)theTestObject);
		}

		protected override ArrayList GetActionArgs(System.Drawing.Point point)
		{
			ItemsControl list = GetList();
			if (list == null)
			{
				return base.GetActionArgs(point);
			}
			methodSpecBelongToOtherProxy = true;
			ArrayList args = new ArrayList();
			string text = GetTextContent(theTestObject);
			if (text != null && text.Length > 0)
			{
				args.Add(new Text(text));
			}
			else
			{
				args.Add(new Index(list.ItemContainerGenerator.IndexFromContainer((DependencyObject)theTestObject)));
			}
			return args;
		}

		protected override ProxyTestObject GetTestObjectForMethodSpec()
		{
			ItemsControl list = GetList();
			return list == null ? null : domain.GetProxy(list, channel);
		}
	}
}
