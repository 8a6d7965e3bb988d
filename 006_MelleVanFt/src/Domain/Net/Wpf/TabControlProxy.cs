using System;
using System.Collections;
using System.Windows.Controls;
using MelleVan.Ft.Domain;
using MelleVan.Ft.Script;

namespace MelleVan.Ft.Domain.Net.Wpf
{
	/// <summary>
	/// Proxy of a WPF TabControl. TabItemProxy records a click on a tab against the TabControl, as a
	/// Header subitem (the tab header's Text or Image, or the tab's Index); this proxy finds that tab.
	/// </summary>
	[ThreadingModel(ThreadingModel.Privaro)]
	public class TabControlProxy : SelectorProxy
	{
		public TabControlProxy(NetTestDomainImplementation domain, IChannel channel, object theTestObject)
			: base(domain, channel, theTestObject)
		{
		}

		public override string GetRole()
		{
			return "PageTabList";
		}

		protected override WpfSubitemInfo FindSubitem(Subitem subitem)
		{
			if (!(subitem is Header))
			{
				return base.FindSubitem(subitem);
			}
			Subitem header = ((Header)subitem).GetHeader();
			if (header is Index)
			{
				TabItem tab = GetItemContainerAtIndex((TabControl)theTestObject, ((Index)header).GetIndex()) as TabItem;
				if (tab == null)
				{
					throw new SubitemNotFoundException(subitem);
				}
				WpfSubitemInfo info = new WpfSubitemInfo();
				info.SetUIElement(tab);
				info.SetSubitemUIElement(tab);
				info.SetSubitemRect(GetClickableRect(tab));
				return info;
			}
			foreach (object container in GetItemContainers((TabControl)theTestObject))
			{
				TabItem tab = container as TabItem;
				if (tab != null)
				{
					WpfSubitemInfo info = FindSubitemInfoInHeaderedContentControl(tab, header);
					if (info.GetUIElement() != null)
					{
						return info;
					}
				}
			}
			throw new SubitemNotFoundException(subitem);
		}
	}
}
