/*
 * Represents a WPF tab item by routing much of its work through the enclosing TabControl, found by
 * walking up the visual tree. Actions are recorded against the tab control, with the tab named by
 * a Header subitem taken from the clicked point or, failing that, from the tab's index. Header
 * rect lookup turns text, index or image headers back into rectangles. Child listing exposes the
 * header and, for the selected tab only, its content. Reading content data or preparing for an
 * action may select the tab first, and reading content restores the previous selection afterwards.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows;
using MelleVan.Ft.Domain;
using rtxftnet;
using MelleVan.Ft.Script;
using MelleVan.Ft.Util;
using MelleVan.Ft.Vp;
using MelleVan.Ft.Vp.Impl;
using System.Windows.Automation.Peers;
using Point = System.Windows.Point;
using Rect = System.Windows.Rect;

namespace MelleVan.Ft.Domain.Net.Wpf {

	[ThreadingModel(ThreadingModel.Privaro)]
	public class TabItemProxy : HeaderedContentControlProxy {

		/// <summary>
		/// The wrapped tab item, cast once in the constructor; the cast throws if the test object
		/// is not a TabItem.
		/// </summary>
		private TabItem myTabItemtObject;

		public TabItemProxy(NetTestDomainImplementation domain, IChannel channel, object theTestObject)
			: base(domain, channel, theTestObject) {

				myTabItemtObject = (TabItem) theTestObject;
		}

		public override String GetRole() {
			return "TabbedPage"; //$NON-NLS-1$
		}

		/// <summary>
		/// The returned rectangle is that of the enclosing tab control's proxy, not the tab's own
		/// bounds.
		/// </summary>
		public override System.Drawing.Rectangle GetClippedScreenRectangle() {
			TabControl prn = getTabControlParent();
			TabControlProxy tabCtrlProxy = (TabControlProxy) domain.GetProxy(prn, channel);
			return tabCtrlProxy.GetClippedScreenRectangle();
		}

		/// <summary>
		/// Method specs are attributed to the enclosing TabControl's proxy; the result is null when
		/// there is no TabControl ancestor.
		/// </summary>
		protected override ProxyTestObject GetTestObjectForMethodSpec() {
			ProxyTestObject po = null;
			TabControl parent = getTabControlParent();
			if (parent != null) {
				po = domain.GetProxy(parent, channel);
			}
			return po;
		}

		protected ProxyTestObject GetProxyTestObject() {
			TabControl tabControl = getTabControlParent();
			return domain.GetProxy(tabControl, channel);
		}

		protected override ArrayList GetActionArgs(System.Drawing.Point point) {
			ArrayList args = new ArrayList();
			// The flag is set before any branch, so it stays set even when the base arguments are
			// returned.
			methodSpecBelongToOtherProxy = true;
			// The subitem under the point is tried first, then the tab's index in its TabControl,
			// and the base arguments only if both fail. For example, with no subitem at the point
			// on the third generated tab, the args hold Header(Index(2)).
			Subitem subitem = GetSubitemAtPoint(WpfConverter.GetWpfPoint(point));
			if (subitem == null) {
				TabControl parent = getTabControlParent();
				subitem = getIndexSubitem(parent, myTabItemtObject);
				if (subitem == null) {
					return base.GetActionArgs(point);
				}
			}
			if (subitem != null) {
				args.Add(new Header(subitem));
			}
			return args;

		}

		/// <summary>
		/// The tab's position is looked up in order: container index from the generator, then the
		/// tab as an item, then its header, then its content. This covers tabs added directly and
		/// tabs generated from data. If every lookup gives -1, an error is logged and null is
		/// returned.
		/// </summary>
		private Subitem getIndexSubitem(TabControl parent, TabItem child) {
			Subitem subitem = null;
			int index = parent.ItemContainerGenerator.IndexFromContainer(child);
			if (index == -1) {
				index = parent.Items.IndexOf(child);
				if (index == -1 && child.HasHeader) {
					index = parent.Items.IndexOf(child.Header);
				}
				if (index == -1 && child.HasContent) {
					index = parent.Items.IndexOf(child.Content);
				}
			}
			if (index != -1) {
				subitem = new MelleVan.Ft.Script.Index(index);
			} else {
				UIElementProxy.debug.Error("Error situation:child = " + child + ", parent = " + parent);
			}
			return subitem;
		}

		/// <summary>
		/// A header subitem is mapped by what it holds: text, index or image. Any other header kind
		/// yields Rect.Empty, and non-header subitems go to the base.
		/// </summary>
		protected override Rect GetSubitemRect(Subitem subitem) {
			Rect rect = Rect.Empty;
			if (subitem is Header) {
				Header header = (Header) subitem;
				Subitem dim = header.GetHeader();
				if (dim is Text) {
					rect = getRectForTextSubitem((Text) dim);
				}
				else if (dim is MelleVan.Ft.Script.Index) {
					rect = getRectForIndexSubitem((MelleVan.Ft.Script.Index) dim);
				}
				else if (dim is MelleVan.Ft.Script.Image) {
					rect = getRectForImageSubitem((MelleVan.Ft.Script.Image) dim);
				}
			}
			else {
				rect = base.GetSubitemRect(subitem);
			}
			return rect;
		}

		private String getTabItemHeaderName(TabItem tabItem, TabControl prn) {
			// Automation peers are built on the fly to get the name UI Automation reports for the
			// tab. This is used for headers that are neither a string nor a panel.
			TabControlAutomationPeer tabPeer = new TabControlAutomationPeer(prn);
			TabItemAutomationPeer tabItemPeer = new TabItemAutomationPeer(tabItem, tabPeer);
			return tabItemPeer.GetName();
		}

		/// <summary>
		/// A header that is a single Image with a matching tag gives the whole client rect. In a
		/// Panel header, the first matching image gives its bounds transformed into the tab's
		/// coordinates. No match leaves Rect.Empty.
		/// </summary>
		private Rect getRectForImageSubitem(MelleVan.Ft.Script.Image subitem) {
			Rect rect = Rect.Empty;
			String src = subitem.GetTag();
			TabItem tabItem = (TabItem) theTestObject;
			if (tabItem.HasHeader) {
				String imgTag = String.Empty;
				if (tabItem.Header is System.Windows.Controls.Image) {					
					imgTag = GetTagForImage((System.Windows.Controls.Image) tabItem.Header);
					if (imgTag.Equals(src)) {
						rect = GetClientRectangle();
					}
				} else if (tabItem.Header is Panel) {
					Panel panel = (Panel) tabItem.Header;
					foreach (UIElement uiElement in panel.Children) {
						if (uiElement is System.Windows.Controls.Image) {
							imgTag = GetTagForImage((System.Windows.Controls.Image) uiElement);
							if (imgTag.Equals(src)) {
								GeneralTransform tr = uiElement.TransformToVisual(tabItem);
								rect = tr.TransformBounds(new Rect(uiElement.RenderSize));
								break;
							}
						}
					}
				}
			}
			return rect;
		}

		/// <summary>
		/// A string header matches only when it is non-blank and exactly equal to the text. In a
		/// panel, the first TextBlock with equal text gives its bounds relative to the tab. Any
		/// other header is compared by its automation name.
		/// </summary>
		private Rect getRectForTextSubitem(Text subitem) {
			Rect rect = Rect.Empty;
			String text = subitem.GetText();
			TabItem tabItem = (TabItem) theTestObject;
			String headerStr = String.Empty;
			if (tabItem.HasHeader) {
				if (tabItem.Header is String) {
					headerStr = tabItem.Header.ToString();
					if (headerStr.Trim().Length > 0) {
						if (headerStr.Equals(text)) {
							rect = GetClientRectangle();
						}
					}
				}
				else if (tabItem.Header is Panel) {
					Panel panel = (Panel) tabItem.Header;
					foreach (UIElement uiElement in panel.Children) {
						if (uiElement is TextBlock) {
							if (((TextBlock) uiElement).Text.Equals(text)) {
								GeneralTransform tr = uiElement.TransformToVisual(tabItem);
								rect = tr.TransformBounds(new Rect(uiElement.RenderSize));
								break;
							}
						}
					}
				}
				else {
					TabControl tabControl = getTabControlParent();
					headerStr = getTabItemHeaderName(tabItem, tabControl);
					if (headerStr.Equals(text)) {
						rect = GetClientRectangle();
					}
				}

			}
			return rect;
		}

		/// <summary>
		/// The index value is not consulted; the whole client rect is returned.
		/// </summary>
		private Rect getRectForIndexSubitem(MelleVan.Ft.Script.Index subitem) {
			return GetClientRectangle();
		}

		/// <summary>
		/// The logical parent is preferred; the TabControl visual ancestor is the fallback when
		/// Parent is null.
		/// </summary>
		public override ProxyTestObject GetParent() {
			DependencyObject prn = myTabItemtObject.Parent;
			if (prn == null) {
				prn = getTabControlParent();
			}
			if (prn != null) {
				return domain.GetProxy(prn, channel);
			}
			return null;
		}

		public override ProxyTestObject[] GetChildren() {
			ArrayList childProxies = new ArrayList();
			ProxyTestObject[] proxies = null;
			// A Visual header is exposed directly. A non-visual header, such as a string, is
			// exposed through the first ContentPresenter found inside the tab.
			if (myTabItemtObject.HasHeader) {
				if (myTabItemtObject.Header is Visual) {
					childProxies.Add(domain.GetProxy(myTabItemtObject.Header, channel));
				}
				else {
					ContentPresenter presenter = this.FindVisualChild<ContentPresenter>(myTabItemtObject);
					childProxies.Add(domain.GetProxy(presenter, channel));
				}
			}
			// Content is listed only for the selected tab. Non-visual content is reached through
			// the first ContentPresenter inside the TabControl.
			if (myTabItemtObject.IsSelected && myTabItemtObject.HasContent) {
				if (myTabItemtObject.Content is Visual) {
					childProxies.Add(domain.GetProxy(myTabItemtObject.Content, channel));
				}
				else if (myTabItemtObject.IsSelected) {
					TabControl tabControl = getTabControlParent();
					ContentPresenter presenter = this.FindVisualChild<ContentPresenter>(tabControl);
					childProxies.Add(domain.GetProxy(presenter, channel));
				}
			}
			// An empty list falls back to the base children.
			if (childProxies.Count > 0) {
				proxies = new ProxyTestObject[childProxies.Count];
				childProxies.CopyTo(proxies);
			}
			else {
				proxies = base.GetChildren();
			}
			return proxies;
		}

		/// <summary>
		/// Visual parents are walked until a TabControl is found; the result is null if there is
		/// none.
		/// </summary>
		private TabControl getTabControlParent() {
			DependencyObject child = VisualTreeHelper.GetParent(myTabItemtObject);
			while (child != null && !(child is TabControl)) {
				child = VisualTreeHelper.GetParent(child);
			}
			if (child != null) {
				return (TabControl) child;
			}
			return null;
		}

		protected override ArrayList GetContentDataUsingPeers(System.Windows.Controls.ContentControl contentCtrl, bool textOnly) {
			if (contentCtrl != myTabItemtObject) {
				return base.GetContentDataUsingPeers(contentCtrl, textOnly);
			}
			ArrayList arrayList = new ArrayList();
			TabControl tabControl = null;
			// -100 marks that the selection was not changed here, and it differs from any real
			// SelectedIndex, including -1.
			int selectedIndex = -100;
			if (!myTabItemtObject.IsSelected) {
				tabControl = getTabControlParent();
				selectedIndex = tabControl.SelectedIndex;
				// Selecting the tab and forcing layout and template application lets its content
				// be built before it is read.
				tabControl.SelectedItem = myTabItemtObject;
				myTabItemtObject.UpdateLayout();
				tabControl.UpdateLayout();
				tabControl.ApplyTemplate();
			}
			if (myTabItemtObject.HasContent && myTabItemtObject.Content is FrameworkElement) {
				arrayList = GetDataUsingPeers((FrameworkElement) myTabItemtObject.Content, textOnly);
			}
			// When the content gives no data, the tab's automation peer children are read instead.
			// With textOnly, only text blocks count; otherwise image peers give image tags and
			// others give names. Blank names are skipped, and with no peers the tab's own name is
			// used.
			if (arrayList.Count == 0) {
				if (tabControl == null) {
					tabControl = getTabControlParent();
				}
				TabControlAutomationPeer tab = new TabControlAutomationPeer(tabControl);
				TabItemAutomationPeer tabItem = new TabItemAutomationPeer(myTabItemtObject, tab);
				List<AutomationPeer> peers = tabItem.GetChildren();
				if (peers != null) {
					foreach (AutomationPeer peer in peers) {
						if (textOnly) {
							if (peer is TextBlockAutomationPeer) {
								String txt = peer.GetName();
								if (txt != null && txt.Trim().Length > 0) {
									arrayList.Add(txt);
								}
							}
						}
						else if (peer is ImageAutomationPeer) {
							UIElement ownerElement = (UIElement) ((ImageAutomationPeer) peer).Owner;
							if (ownerElement is System.Windows.Controls.Image)
								arrayList.Add(GetTagForImage((System.Windows.Controls.Image) ownerElement));
						}
						else {
							String txt = peer.GetName();
							if (txt != null && txt.Trim().Length > 0)
								arrayList.Add(txt);
						}
					}
				}
				else {
					String txt = tabItem.GetName();
					if (txt != null && txt.Trim().Length > 0)
						arrayList.Add(txt);
				}
			}
			// The earlier selection is restored, so reading content leaves the tab control's
			// selection as it was.
			if (selectedIndex != -100) {
				tabControl.SelectedIndex = selectedIndex;
				tabControl.UpdateLayout();
			}
			return arrayList;
		}

		public override Hashtable GetTestDataTypes() {
			Hashtable table = base.GetTestDataTypes();
			table.Add(TESTDATA_TAB_PLACEMENT, TESTDATA_TAB_PLACEMENT_DESCRIPTION);
			return table;
		}

		public override ITestData GetTestData(String testDataType) {
			ITestData testData = null;
			debug.Debug("getting testdata: " + testDataType);
			switch (testDataType) {
				case TESTDATA_TAB_PLACEMENT:
					// The tab strip placement is reported as its enum name, for example Top.
					testData = new TestDataText(myTabItemtObject.TabStripPlacement.ToString());
					break;
				default:
					testData = base.GetTestData(testDataType);
					break;
			}
			return testData;
		}

		/// <summary>
		/// A visible but unselected tab is selected before an action. SelectedIndex is set to the
		/// tab's position in Items, or else to its header's position. When neither is found the
		/// selection is unchanged, and the base result is returned either way.
		/// </summary>
		protected override bool GetObjectReadyForAction() {
			bool ready = base.GetObjectReadyForAction();
			if (myTabItemtObject.IsVisible && !myTabItemtObject.IsSelected) {
				TabControl tc = getTabControlParent();
				if (tc != null) {
					int indx = tc.Items.IndexOf(myTabItemtObject);
					if (indx == -1) {
						indx = tc.Items.IndexOf(myTabItemtObject.Header);
					}
					if (indx != -1) {
						tc.SelectedIndex = indx;
					}
				}
			}
			return ready;
		}
	}
}
