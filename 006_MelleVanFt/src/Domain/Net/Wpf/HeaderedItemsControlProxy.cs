/*
 * Wraps a WPF HeaderedItemsControl as a test-domain proxy, and treats its header as a child, a
 * property and test data alongside the items that ItemsControlProxy handles. The header becomes a
 * Text or Image subitem in two steps. Direct type checks come first (string, TextBlock, Image),
 * and composite headers fall back to a walk over the header's automation peer children. The same
 * two-step order is used to name a subitem from a screen point and to find a named subitem's
 * element and rectangle. All lookups read the control cast once in the constructor, and the text
 * results (HeaderText, header test data, descriptive name) come from GetHeaderData.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Automation.Peers;
using MelleVan.Ft.Domain;
using MelleVan.Ft;
using MelleVan.Ft.Vp;
using MelleVan.Ft.Util;
using MelleVan.Ft.Script;
using MelleVan.Ft.Vp.Impl;
using Image = MelleVan.Ft.Script.Image;

namespace MelleVan.Ft.Domain.Net.Wpf
{
	[ThreadingModelAttribute(ThreadingModel.Main)]
	public class HeaderedItemsControlProxy : ItemsControlProxy
	{
		/// <summary>
		/// Property name answered by this class; every other name goes to the base proxy unchanged.
		/// </summary>
		private const string HEADERTEXT_PROPERTY = "HeaderText";
		/// <summary>
		/// Same object as the constructor's test object, typed so header members can be read; the
		/// constructor's cast throws InvalidCastException for any other type.
		/// </summary>
		private HeaderedItemsControl myHeaderedItemsControlObject;

		public HeaderedItemsControlProxy(NetTestDomainImplementation domain, IChannel channel, object theTestObject) : base(domain, channel, theTestObject)
		{
			myHeaderedItemsControlObject = (HeaderedItemsControl)theTestObject;
		}
		
		/// <summary>
		/// Adds the header proxy first, then one proxy per item container in container order, so a
		/// TextBlock header with three items gives four entries with the header at index 0. A
		/// header that is not a Visual, such as a plain string, adds no child.
		/// </summary>
		public override ProxyTestObject[] GetChildren()
		{
			ArrayList list = new ArrayList();
			ProxyTestObject[] proxies = null;
			
			if (myHeaderedItemsControlObject.HasHeader && myHeaderedItemsControlObject.Header is Visual)
			{
				list.Add(domain.GetProxy(myHeaderedItemsControlObject.Header, channel));
			}
			if (myHeaderedItemsControlObject.HasItems)
			{
				ArrayList itemContainers = this.GetItemContainers();
				for (int i = 0; i < itemContainers.Count; i++)
				{
					// Each container returned by GetItemContainers is cast to Visual; a non-Visual
					// entry would throw here.
					Visual item = (Visual)itemContainers[i];
					list.Add(domain.GetProxy(item, channel));
				}
			}
			if (list.Count > 0)
			{
				proxies = new ProxyTestObject[list.Count];
				list.CopyTo(proxies);
			}
			else
			{
				// The base children are used only when neither the header nor the items produced
				// anything; they are never combined with them.
				proxies = base.GetChildren();
			}
			
			return proxies;
		}
		
		public override ProxyTestObject GetParent()
		{
			ProxyTestObject	result = null;
			// Prefers the logical parent; when Parent is null, as for an element that exists only
			// in the visual tree, the base lookup decides.
			DependencyObject	parent = myHeaderedItemsControlObject.Parent;
			if (parent != null)
			{
				result = domain.GetProxy(parent, channel);
			}
			else
			{
				result =  base.GetParent();
			}
			
			return result;
		}		
		
		public override object GetProperty(string propertyName)
		{
			object	result = null;
			switch(propertyName)
			{
				case HEADERTEXT_PROPERTY:
					result = getHeaderProperty();
					break;
				default:
					result = base.GetProperty(propertyName);
					break;
			}
			return result;
		}

		private string getHeaderProperty()
		{
			// Joins the text header data: a single entry is returned as its ToString, and several
			// are each wrapped in angle brackets and concatenated, so {"File", "Open"} gives
			// "<File><Open>". Null or zero-length data yields an empty string.
			string	property = string.Empty;
			
			object[] data = GetHeaderData(true);
			if (data != null)
			{
				if (data.Length == 1)
				{
					property = data[0].ToString();
				}
				else
				{
					for (int i = 0; i < data.Length; ++i)
					{
						property += string.Format("<{0}>", data[i]);
					}
				}
			}

			return property;
		}
		
		public override Hashtable GetTestDataTypes()
		{
			// Extends the base table with the two header data types; Hashtable.Add throws
			// ArgumentException if the base table already holds either key.
			Hashtable	testDataTypes = base.GetTestDataTypes();
			testDataTypes.Add(TESTDATA_HEADER_TEXT, TESTDATA_HEADER_TEXT_DESCRIPTION);
			testDataTypes.Add(TESTDATA_HEADER, TESTDATA_HEADER_DESCRIPTION);
			return testDataTypes;
		}
		
		public override ITestData GetTestData(string testDataType)
		{
			ITestData testData = null;
            debug.Debug("getting testdata: " + testDataType, new object[]{});
			// The two header types differ only in the textOnly flag passed to GetHeaderData; both
			// wrap the resulting array as a single list of test data.
			switch(testDataType)
			{
				case TESTDATA_HEADER:
					object[] headerData = GetHeaderData(false);
					testData = new TestDataList(new TestDataElementList(headerData));
					break;
				case TESTDATA_HEADER_TEXT:
					object[] headerTextData = GetHeaderData(true);
					testData = new TestDataList(new TestDataElementList(headerTextData));
					break;
				default:
					testData = base.GetTestData(testDataType);
					break;
			}
			return testData;
		}

		protected virtual object[] GetHeaderData(bool textOnly)
		{
			// Virtual hook so subclasses can change which object supplies header data; here it
			// always reads the wrapped control.
			return GetHeaderData(myHeaderedItemsControlObject, textOnly);
		}
		
		// This method tries to detect image based on how the HeaderedItemsControl has
		// been used in the application. This is very imperfect as we are giving up on multiple 
		// inner controls and assuming that the control has a single image (some images though)
		// in a textblock or a panel. Having an image in a ListViewItem header while making template
		// significantly different from the HeaderedItemsControl default (we wont take care for most
		// programmers will be doing it in this way).
		protected virtual Subitem GetHeaderSubitemUsingPeers(HeaderedItemsControl hdrItmsCtrl)
		{
			// Only the header's direct automation children are examined. The first TextBlock peer
			// with a non-blank name ends the scan as a Text subitem. An image tag is taken only
			// while no non-blank tag is held, so the first tagged image wins. Null is returned
			// when the header is not a FrameworkElement or neither kind is found.
			object hdrObject = hdrItmsCtrl.Header;
			Subitem subitem = null;
			if (hdrObject is FrameworkElement)
			{
				string tag = string.Empty;
				FrameworkElementAutomationPeer peer = new FrameworkElementAutomationPeer((FrameworkElement)hdrObject);
				List<AutomationPeer> children = peer.GetChildren();
				foreach (AutomationPeer childPeer in children)
				{
					if (childPeer is ImageAutomationPeer && tag.Trim().Length == 0)
					{
						UIElement uiElem = ((ImageAutomationPeer)childPeer).Owner; 
						if (uiElem is System.Windows.Controls.Image)
							tag = GetTagForImage((System.Windows.Controls.Image)uiElem);
					}
					else if (childPeer is TextBlockAutomationPeer)
					{
						string text = childPeer.GetName();
						if (text != null && text.Trim().Length > 0)
						{
							subitem = new Text(text);
							break;
						}
					}
				}
				// we give preference to text if we found some
				if (subitem == null && tag != null && tag.Trim().Length > 0)
				{
					subitem = new Image(tag);
				}
			}
			return subitem;
		}
		
		protected virtual Subitem GetHeaderSubitem(HeaderedItemsControl hdrItmsCtrl)
		{
			// Checks header types from simplest to most general: a string or a TextBlock yields
			// Text, a bare Image yields an Image built from its tag, and anything else, such as a
			// panel holding both, goes to the peer walk. Returns null when HasHeader is false.
			Subitem item = null; 
			if (hdrItmsCtrl.HasHeader)
			{
				object hdrObject = hdrItmsCtrl.Header;
				if (hdrObject is string)
				{
					item = new Text(hdrObject.ToString());
				}
				else if (hdrObject is TextBlock)
				{
					item = new Text(((TextBlock)hdrObject).Text);
				}
				else if (hdrObject is System.Windows.Controls.Image)
				{
					item = new Image(GetTagForImage((System.Windows.Controls.Image)hdrObject));
				}
				else
				{
					item = GetHeaderSubitemUsingPeers(hdrItmsCtrl);
				}
			}
			return item;
		}
		
		protected override Subitem GetSubitemAtPoint(Point screenPt)
		{
			// I am giving preference to the inner objects than to the item control
			// inside the item container.. hopefully this is what the client wannt
			// as well for example a header is text but it also has an image on 
			// it but we run text anyway.
			Subitem subitem = null;
			if (myHeaderedItemsControlObject.HasHeader)
			{
				System.Windows.Controls.Image uiElemImage = null;
				object hdrObject = myHeaderedItemsControlObject.Header;
				
				// The screen point is converted into the control's coordinates before hit testing;
				// the element hit may belong to the header or to anything else inside the control.
				Point point = myHeaderedItemsControlObject.PointFromScreen(screenPt);
				IInputElement uiElem = myHeaderedItemsControlObject.InputHitTest(point);
				if (uiElem is FrameworkElement)
				{
					object ctrlHdr = myHeaderedItemsControlObject.Header;
					if (uiElem is TextBlock)
					{
						// A hit TextBlock is reported directly only when the header is a Panel
						// holding it as a direct child; nested or item text falls through to the
						// header-wide lookup.
						if (ctrlHdr is Panel)
						{
							Panel panel = (Panel)ctrlHdr;
							if (panel.Children.Contains((TextBlock)uiElem))
							{
								subitem = new Text (((TextBlock)uiElem).Text);
							}
						}
					}
					else if (uiElem is System.Windows.Controls.Image)
					{
						if (ctrlHdr is Panel)
						{
							Panel panel = (Panel)ctrlHdr;
							if (panel.Children.Contains((System.Windows.Controls.Image)uiElem))
							{
								// An image hit is only remembered here, not returned, because the
								// header-wide lookup may still prefer text.
								uiElemImage = (System.Windows.Controls.Image)uiElem;
							}
						}
					}
				}
				
				if (subitem == null)
				{
					subitem = GetHeaderSubitem(myHeaderedItemsControlObject);
					// When the header resolves to an Image and the point was on a header image,
					// the tag of the image under the point replaces the first-found one. For a
					// panel with two tagged images and no text, a hit on the second reports the
					// second's tag. A Text result keeps priority and ignores the image hit.
					if (subitem != null && subitem is MelleVan.Ft.Script.Image && uiElemImage != null)
					{
						string imgTag = GetTagForImage(uiElemImage);
						subitem = new Image(imgTag);
					}
				}
			}
			return subitem;
		}

		// must be called when the subitem is in the header.. no check done
		protected virtual WpfSubitemInfo FindSubitemInHeaderUsingPeers(HeaderedItemsControl hdrItmsCtrl, Subitem subitem)
		{
			// Stays empty (no element, Rect.Empty) when no peer matches, and callers get this
			// instead of an exception.
			WpfSubitemInfo info = new WpfSubitemInfo();
			if (hdrItmsCtrl.HasHeader)
			{
				string tag = string.Empty;
				int index = 0;
				if (subitem is MelleVan.Ft.Script.Text)
				{
					if (hdrItmsCtrl.Header is FrameworkElement)
					{
						tag = ((MelleVan.Ft.Script.Text)subitem).GetText();
						// The subitem's index selects among peers with equal text: each match seen
						// while the index is above zero decrements it, so Text("Save", 1) over two
						// "Save" text blocks resolves to the second.
						index = ((MelleVan.Ft.Script.Text)subitem).GetIndex();
						// get automation peers now.. with WM_GETOBJECT calls
						FrameworkElementAutomationPeer peer = new FrameworkElementAutomationPeer((FrameworkElement)hdrItmsCtrl.Header);
						List<AutomationPeer> children = peer.GetChildren();
						foreach (AutomationPeer childPeer in children)
						{
							if (childPeer is TextBlockAutomationPeer)
							{
								string text = childPeer.GetName();
								if (text != null && text.Trim().Length > 0 && text.Equals(tag))
								{
									if (index == 0)
									{
										TextBlockAutomationPeer txtblkPeer = (TextBlockAutomationPeer)childPeer;
										// For a TextBlock owner the rectangle comes from
										// GetChildRectWRTParent. Otherwise the peer's screen
										// bounding rectangle is moved into the control's
										// coordinates with PointFromScreen, keeping its size.
										if (txtblkPeer.Owner is System.Windows.Controls.TextBlock)
										{
											info.SetSubitemRect(GetChildRectWRTParent(txtblkPeer.Owner, hdrItmsCtrl));
											info.SetUIElement(txtblkPeer.Owner);
											break;
										}
										else
										{
											Rect	rectangle 		= txtblkPeer.GetBoundingRectangle();
											Point	topLeftPixelsInTargetWindow	= hdrItmsCtrl.PointFromScreen(rectangle.Location);
											
											info.SetUIElement(txtblkPeer.Owner);
											info.SetSubitemRect(new Rect(topLeftPixelsInTargetWindow, rectangle.Size));
											break;
										}
									}
									else
									{
										index--;
									}
								}
							}
						}
					}
				}
				else if (subitem is MelleVan.Ft.Script.Image && hdrItmsCtrl.Header is FrameworkElement)
				{
					tag = ((MelleVan.Ft.Script.Image)subitem).GetTag();
					// Image matching works the same way: it compares each image peer owner's tag
					// with the requested tag and counts the index down across equal tags.
					index = ((MelleVan.Ft.Script.Image)subitem).GetIndex();
					// get automation peers now.. with WM_GETOBJECT calls
					FrameworkElementAutomationPeer peer = new FrameworkElementAutomationPeer((FrameworkElement)hdrItmsCtrl.Header);
					List<AutomationPeer> children = peer.GetChildren();
					foreach (AutomationPeer childPeer in children)
					{
						if (childPeer is ImageAutomationPeer)
						{
							UIElement uiElem = ((ImageAutomationPeer)childPeer).Owner;
							if (uiElem is System.Windows.Controls.Image)
							{
								string childTag = GetTagForImage((System.Windows.Controls.Image)uiElem);
								if (tag.Equals(childTag))
								{
									if (index == 0)
									{
										info.SetSubitemRect(GetChildRectWRTParent(uiElem, hdrItmsCtrl));
										info.SetUIElement(uiElem);
										break;
									}
									else
									{
										index --;
									}
								}
							}
						}
					}
				}
			}
			return info;
		}
		
		protected virtual WpfSubitemInfo FindSubitemInHeader(HeaderedItemsControl hdrItmsCtrl, Subitem subitem)
		{
			// A direct string, TextBlock or Image header holds only one occurrence, so a matching
			// tag with an index above zero throws SubitemNotFoundException. A non-matching tag
			// leaves the info empty, and other header types go to the peer walk.
			WpfSubitemInfo info = new WpfSubitemInfo();
			if (hdrItmsCtrl.HasHeader)
			{
				string tag = string.Empty;
				int index = 0;
				if (subitem is MelleVan.Ft.Script.Text)
				{
					tag = ((MelleVan.Ft.Script.Text)subitem).GetText();
					index = ((MelleVan.Ft.Script.Text)subitem).GetIndex();
					object header = hdrItmsCtrl.Header;
					if (header is string)
					{
						if (header.ToString().Equals(tag))
						{
							if (index == 0)
							{
								// A string header has no element of its own, so the control itself
								// and its clickable rectangle stand for the subitem.
								info.SetUIElement(hdrItmsCtrl);
								info.SetSubitemRect(GetClickableRect((FrameworkElement)hdrItmsCtrl));
							}
							else
							{
								throw new SubitemNotFoundException("Not able to find text at index " + index);
							}
						}
					}
					else if (header is TextBlock)
					{
						TextBlock txtBlock = (TextBlock)header;
						if (tag.Equals(txtBlock.Text))
						{
							if (index == 0)
							{
								info.SetSubitemRect(GetChildRectWRTParent(txtBlock, hdrItmsCtrl));
								info.SetUIElement(txtBlock);
							}
							else
							{
								throw new SubitemNotFoundException("Not able to find text at index " + index);
							}
						}
					}
					else
					{
						info = FindSubitemInHeaderUsingPeers(hdrItmsCtrl, subitem);
					}
				}
				else if (subitem is MelleVan.Ft.Script.Image)
				{
					tag = ((MelleVan.Ft.Script.Image)subitem).GetTag();
					index = ((MelleVan.Ft.Script.Image)subitem).GetIndex();
					if (hdrItmsCtrl.Header is System.Windows.Controls.Image)
					{
						System.Windows.Controls.Image uiElemImage = (System.Windows.Controls.Image)hdrItmsCtrl.Header;
						string imageTag = GetTagForImage(uiElemImage);
						if (imageTag.Equals(tag))
						{
							if (index == 0)
							{
								info.SetSubitemRect(GetChildRectWRTParent(uiElemImage, hdrItmsCtrl));
								info.SetUIElement(uiElemImage);
							}
							else
							{
								throw new SubitemNotFoundException("Not able to find image at index " + index);
							}
						}
					}
					else
					{
						info = FindSubitemInHeaderUsingPeers(hdrItmsCtrl, subitem);
					}
				}
			}
			return info;
		}
		
		public override string GetDescriptiveName()
		{
			string	theName = null;
			// Uses the first text header entry as the name; when there is none or it is blank, the
			// base proxy's name is returned instead.
			object[] headerData = GetHeaderData(true);
			if (headerData != null && headerData.Length > 0)
			{
				theName = headerData[0].ToString();
			}
			
			if (theName == null || theName.Trim().Length == 0)
			{
				return base.GetDescriptiveName();
			}
			else
			{
				// A non-blank header text is not returned raw but passed through
				// ProxyUtilities.GetIdentifier.
				return ProxyUtilities.GetIdentifier(theName, 128);
			}
		}
	}
}
