/*
 * Adapts WPF ItemsControls, exposing item count, all items and all item texts as test data, and
 * item containers as children. The control is cast once in the constructor and kept in a field.
 * Container access goes through GetItemContainers, which first calls the overridable
 * GenerateContainersForItems hook. Grouped controls give up container children in favour of the
 * base children, and GetGroupedChildren finds GroupItems either around a given container or under
 * the control's ItemsPresenter.
 */
using System;
using System.Windows.Media;
using System.Windows;
using System.Windows.Media.Animation;
using System.Windows.Automation;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Documents;
using System.Collections;
using System.Collections.Generic;

using MelleVan.Ft.Domain;
using MelleVan.Ft.Sys;
using MelleVan.Ft.Script;
using MelleVan.Ft.Util;
using MelleVan.Ft.Value;
using MelleVan.Ft.Value.TestData;
using MelleVan.Ft.Value.TestData.Impl;
using MelleVan.Ft.Value.Translate;
using MelleVan.Ft.Value.Configure;
using MelleVan.Ft.Value.Configure.Impl;
using MelleVan.Ft.Vp;
using MelleVan.Ft.Vp.Impl;
using MelleVan.Rpttest.ss.dlldom;
using MelleVan.Ft.Wscript;
using MelleVan.Ft.Value.Translate.DomainSpecific;
using MelleVan.Ft.Log;
using MelleVan.Ft.Services;
using MelleVan.Ft.Associator.Wpf;

namespace MelleVan.Ft.Domain.Net.Wpf {
	/// <summary>
	/// Provides proxy support for ItemsControl and subclasses.
	/// </summary>
	/// <date>12/21/2006</date>
	/// <category>VP</category>
	/// <category>Verification Points</category>
	/// <category>Associator</category>
	/// <category>Recognition</category>
	[ThreadingModel(ThreadingModel.MAIN_THREAD)]
	public class ItemsControlProxy : ControlWithSubobjectsProxy {
		/// <summary>
		/// Set once in the constructor; the cast there throws if the test object is not an
		/// ItemsControl.
		/// </summary>
		private ItemsControl myItemsControlObject;

		public ItemsControlProxy(NetTestDomainImplementation domain, IChannel channel, object theTestObject) : base(domain, channel, theTestObject) {
			myItemsControlObject = (ItemsControl) theTestObject;
		}

		public override Hashtable GetTestDataTypes() {
			Hashtable willReturn = base.GetTestDataTypes(); 
			willReturn.Add(TESTDATA_ALL_ITEMS, TESTDATA_ALL_ITEMS_DESCRIPTION);
			willReturn.Add(TESTDATA_ALL_ITEMS_TEXT, TESTDATA_ALL_ITEMS_TEXT_DESCRIPTION);
			willReturn.Add(TESTDATA_ITEM_COUNT, TESTDATA_ITEM_COUNT_DESCRIPTION);
			return willReturn;
		}
		
		/// <summary>
		/// The item count is returned as text, and the two list types differ only in the textOnly
		/// flag passed to GetAllItemsData.
		/// </summary>
		public override ITestData GetTestData(string testDataType) {
			ITestData testData = null;
			UIElementProxy.debug.Debug("getting testdata: " + testDataType);
			switch (testDataType) {
			case TESTDATA_ITEM_COUNT:
				testData = new TestDataText(GetItemsCount().ToString());
				break;
			case TESTDATA_ALL_ITEMS:
				string[] allItems = GetAllItemsData(false);
				testData = new TestDataList(new TestDataElementList(allItems));
				break;
			case TESTDATA_ALL_ITEMS_TEXT:
				string[] alltextItems = GetAllItemsData(true);
				testData = new TestDataList(new TestDataElementList(alltextItems));
				break;
			default:
				testData = base.GetTestData(testDataType);
				break;
			}
			return testData;
		}
		
		/// <summary>
		/// Returns null, not an empty array, when the control has no items. Each container yields
		/// one entry, in container order. A container that is not a FrameworkElement yields an
		/// empty string, so indexes stay aligned with the containers.
		/// </summary>
		protected virtual string[] GetAllItemsData(bool textOnly) {
			string[] items = null;
			if (myItemsControlObject.HasItems) {
				ArrayList containers = GetItemContainers();
				items = new string[containers.Count];
				for (int i = 0; i < containers.Count; i++) {
					string itemData = string.Empty;
					DependencyObject container = (DependencyObject) containers[i];
					if (container is FrameworkElement) {
						itemData = GetItemData((FrameworkElement) container, textOnly);
					}
					items[i] = itemData;
				}
			}
			return items;
		}
		
		/// <summary>
		/// Counts Items, not generated containers. With three items of which only two have
		/// containers, this gives 3 while GetAllItemsData gives two entries.
		/// </summary>
		protected virtual int GetItemsCount() {
			int count = 0;
			if (myItemsControlObject.HasItems) {
				count = myItemsControlObject.Items.Count;
			}
			return count;
		}
		
		/// <summary>
		/// Same resolution order as the content-control version. Specific text types come first,
		/// ContentControls recurse into their content, Hyperlinks use their automation peer's name,
		/// and other FrameworkElements use the first TextBlock peer among their automation
		/// children.
		/// </summary>
		protected virtual string GetTextContent(object element) {
			string textContent = string.Empty;
			if (element != null) {
				if (element is string) {
					textContent = element.ToString();
				} else if (element is TextBlock) {
					textContent = ((TextBlock) element).Text;
				} else if (element is AccessText) {
					textContent = ((AccessText) element).Text;
				} else if (element is ContentControl) {
					textContent = GetTextContent(((ContentControl) element).Content);
				} else if (element is System.Windows.Documents.Hyperlink) {
					Hyperlink hyperLink = (Hyperlink) element;
					HyperlinkAutomationPeer linkPeer = new HyperlinkAutomationPeer(hyperLink);
					textContent = linkPeer.GetName();
				} else if (element is FrameworkElement) {
					FrameworkElement felement = (FrameworkElement) element;
					FrameworkElementAutomationPeer elementPeer = new FrameworkElementAutomationPeer(felement);
					List<AutomationPeer> childrenPeers = elementPeer.GetChildren();
					if (childrenPeers != null) {
						foreach (AutomationPeer childPeer in childrenPeers) {
							if (childPeer is TextBlockAutomationPeer) {
								TextBlockAutomationPeer tbPeer = (TextBlockAutomationPeer) childPeer;
								textContent = tbPeer.GetName();
								break;
							}
						}
					}
				} else {
					debug.Debug("GetTextContent called for " + element.GetType());
				}
			}
			return textContent;
		}
		
		protected virtual Visual GetItemContainerAtIndex(int index) {
			return GetItemContainerAtIndex(myItemsControlObject, index);
		}
		
		/// <summary>
		/// The hook runs before the containers are read, so a subclass can make containers exist
		/// first. The cast assumes the overload returns an ArrayList.
		/// </summary>
		protected virtual ArrayList GetItemContainers() {
			GenerateContainersForItems();
			return (ArrayList) GetItemContainers(myItemsControlObject);
		}
		
		/// <summary>
		/// Does nothing in this class; it is only an extension point for GetItemContainers.
		/// </summary>
		protected virtual void GenerateContainersForItems() {
		}

		/// <summary>
		/// Never returns null. Given a container, it climbs to the nearest GroupItem ancestor and
		/// returns every GroupItem among that group's visual siblings, the group itself included.
		/// Given null, it collects every GroupItem below the control's ItemsPresenter. If no
		/// GroupItem or presenter is found, the list is empty.
		/// </summary>
		protected virtual ArrayList GetGroupedChildren(Visual container) {
			ArrayList willReturn = new ArrayList();
			if (container != null) {
				GroupItem group = this.FindVisualParent<GroupItem>(container);
				if (group != null) {
					Visual theParent = GetVisualParent(group);
					List<Visual> children = GetVisualChildren(theParent);
					if (children != null && children.Count > 0) {
						for (int i = 0; i < children.Count; i++) {
							if (children[i] is GroupItem) {
								willReturn.Add(domain.GetProxy(children[i], base.channel));
							}
						}
					}
				}
			} else {
				ItemsPresenter ip = this.FindVisualChild<ItemsPresenter>(myItemsControlObject);
				if (ip != null) {
					List<GroupItem> groupItems = this.FindVisualChildren<GroupItem>(ip);
					if (groupItems != null && groupItems.Count > 0) {
						for (int i = 0; i < groupItems.Count; i++) {
							willReturn.Add(domain.GetProxy(groupItems[i], base.channel));
						}
					}
				}
			}
			return willReturn;
		}

		/// <summary>
		/// Container children are used only when the control is not grouping or has no GroupStyle.
		/// A grouped control, an empty one, or one with no generated containers ends in
		/// base.GetChildren. Every container must be a Visual for the cast inside the loop.
		/// </summary>
		public override ProxyTestObject[] GetChildren() {
			ProxyTestObject[] willReturn = null;
			if (!myItemsControlObject.IsGrouping || myItemsControlObject.GroupStyle == null) {
				if (myItemsControlObject.HasItems) {
					ArrayList children = new ArrayList();
					ArrayList itemContainers = GetItemContainers();
					if (itemContainers.Count > 0) {
						for (int i = 0; i < itemContainers.Count; i++) {
							Visual v = (Visual) itemContainers[i];
							children.Add(domain.GetProxy(v, base.channel));
						}
					}
					
					if (children.Count > 0) {
						willReturn = new ProxyTestObject[children.Count];
						children.CopyTo(willReturn);
					}
				}
			}
			if (willReturn == null) {
				willReturn = base.GetChildren();
			}
			return willReturn;
		}
	}
}
