/*
 * Adapts WPF ContentControls for recording and verification. It supplies child proxies, text
 * extraction from the content, text-content and full-content test data, a Text property, a
 * descriptive name, and subitems found by hit testing the content. Test data, the Text property
 * and the descriptive name all draw on GetContentData and GetContentDataInStringFormat, which take
 * a textOnly flag. Subitem lookup hit tests the content and then falls back to a search of the
 * whole control.
 */
using System;
using System.Windows.Controls;
using System.Windows.Automation.Peers;
using System.Windows.Documents;
using System.Collections;
using System.Collections.Generic;

using MelleVan.Ft.Domain;
using MelleVan.Ft.Sys;
using MelleVan.Ft.Script;
using MelleVan.Ft.Util;
using MelleVan.Ft.Value;
using MelleVan.Ft.Value.Configure;
using MelleVan.Ft.Value.Configure.Impl;
using MelleVan.Ft.Value.TestData;
using MelleVan.Ft.Value.TestData.Impl;
using MelleVan.Ft.Value.Translate;
using MelleVan.Ft.Vp;
using MelleVan.Ft.Vp.Impl;
using MelleVan.Rpttest.ss.dlldom;
using MelleVan.Ft.Wscript;
using System.Windows;
using MelleVan.Ft.Value.Translate.DomainSpecific;

using System.Reflection;
using MelleVan.Ft.Log;
using MelleVan.Ft.Services;
using MelleVan.Ft.Associator.Wpf;
using System.Windows.Media;

namespace MelleVan.Ft.Domain.Net.Wpf {
	/// <summary>
	/// Provides proxy support for ContentControl and subclasses.
	/// </summary>
	/// <date>12/21/2006</date>
	/// <category>VP</category>
	/// <category>Verification Points</category>
	/// <category>Associator</category>
	/// <category>Recognition</category>
	[ThreadingModel(ThreadingModel.MAIN_THREAD)]
	public class ContentControlProxy : ControlWithSubobjectsProxy {
		/// <summary>
		/// Property name handled in GetProperty. Any other name goes to the base implementation.
		/// </summary>
		protected const string TEXTPROPERTY = "Text";

		public ContentControlProxy(NetTestDomainImplementation domain, IChannel channel, object theTestObject) : base(domain, channel, theTestObject) {
		}

		/// <summary>
		/// The content itself becomes the only child only when the install option is exactly the
		/// string "false" (case-sensitive) and the content is a Visual. If the option is missing,
		/// has any other value, or the content is not a Visual, the base children are used.
		/// </summary>
		public override ProxyTestObject[] GetChildren() {
			string val = FtInstallOptions.GetOption("privaro.test.ft.Wpf.visual.enabled");
			ProxyTestObject[] willReturn = null;
			if (val != null && val.Equals("false")) {
				ContentControl cc = (ContentControl)theTestObject;
				if (cc.HasContent && cc.Content is Visual) {
					willReturn = new ProxyTestObject[1];
					willReturn[0] = domain.GetProxy(cc.Content, channel);
				} else {
					willReturn = base.GetChildren();
				}
			} else {
				willReturn = base.GetChildren();
			}
			return willReturn;
		}

		/// <summary>
		/// Resolves display text from a content object, and returns an empty string for null or for
		/// types it does not handle. The order of the checks matters: TextBlock, AccessText and
		/// ContentControl are all FrameworkElements, so they must be tested before the general
		/// FrameworkElement branch. A nested ContentControl recurses into its own Content. A
		/// Hyperlink is not a FrameworkElement, and its text comes from its automation peer's name.
		/// </summary>
		protected virtual string GetTextContent(object element) {
			string textContent = string.Empty;
			if (element != null) {
				if (element is string) {
					textContent = element.ToString();
				} else if (element is TextBlock) {
					textContent = ((TextBlock)element).Text;
				} else if (element is AccessText) {
					textContent = ((AccessText)element).Text;
				} else if (element is ContentControl) {
					textContent = GetTextContent(((ContentControl)element).Content);
				} else if (element is System.Windows.Documents.Hyperlink) {
					Hyperlink hyperLink = (Hyperlink)element;
					HyperlinkAutomationPeer linkPeer = new HyperlinkAutomationPeer(hyperLink);
					textContent = linkPeer.GetName();
				} else if (element is FrameworkElement) {
					FrameworkElement felement = (FrameworkElement)element;
					FrameworkElementAutomationPeer elementPeer = new FrameworkElementAutomationPeer(felement);
					// For any other FrameworkElement, the first child automation peer that is a
					// TextBlockAutomationPeer supplies the text. Later text blocks are ignored,
					// and if none is found the result stays empty.
					List<AutomationPeer> childrenPeers = elementPeer.GetChildren();
					if (childrenPeers != null) {
						foreach (AutomationPeer childPeer in childrenPeers) {
							if (childPeer is TextBlockAutomationPeer) {
								TextBlockAutomationPeer tbPeer = (TextBlockAutomationPeer)childPeer;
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

		/// <summary>
		/// Extends the base table with two entries. Hashtable.Add throws if the base table already
		/// holds either key.
		/// </summary>
		public override Hashtable GetTestDataTypes() {
			Hashtable willReturn = base.GetTestDataTypes();
			willReturn.Add(TESTDATA_TEXT_CONTENT, TESTDATA_TEXT_CONTENT_DESCRIPTION);
			willReturn.Add(TESTDATA_CONTENT, TESTDATA_CONTENT_DESCRIPTION);

			return willReturn;
		}

		/// <summary>
		/// The two content types differ only in the textOnly flag: true gives text content, false
		/// gives full content. Both results are wrapped as a TestDataList.
		/// </summary>
		public override ITestData GetTestData(string testDataType) {
			ITestData testData = null;
			switch (testDataType) {
				case TESTDATA_TEXT_CONTENT:
					string[] textContentData = GetContentData(true);
					testData = new TestDataList(new TestDataElementList(textContentData)); 
					break;
				case TESTDATA_CONTENT:
					string[] contentData = GetContentData(false);
					testData = new TestDataList(new TestDataElementList(contentData));
					break;
				default:
					testData = base.GetTestData(testDataType);
					break;
			}
			return testData;
		}
		protected virtual string[] GetContentData(bool textOnly) {
			return GetContentData((ContentControl)theTestObject, textOnly);
		}
		protected string GetContentDataInStringFormat(bool textOnly) {
			return GetContentDataInStringFormat((ContentControl)theTestObject, textOnly);
		}
		/// <summary>
		/// Returns null when the control has no content. The screen point is converted to control
		/// coordinates and hit tested. A TextBlock becomes a Text subitem only if it is a direct
		/// child of a Panel that is the content. A hit Image in the same position is only
		/// remembered.
		/// </summary>
		protected override Subitem GetSubitemAtPoint(Point screenPt) {
			ContentControl cc = (ContentControl)theTestObject;
			Subitem subitem = null;
			if (cc.HasContent) {
				System.Windows.Controls.Image imageSubItem = null;
				Point ccPoint = cc.PointFromScreen(screenPt);
				IInputElement hitElement = cc.InputHitTest(ccPoint);
				if (hitElement is FrameworkElement) {
					object ccContent = cc.Content;
					if (hitElement is TextBlock) {
						if (ccContent is Panel) {
							Panel thePanel = (Panel)ccContent;
							if (thePanel.Children.Contains((TextBlock)hitElement)) {
								subitem = new Text(((TextBlock)hitElement).Text);
							}
						}
					} else if (hitElement is System.Windows.Controls.Image) {
						if (ccContent is Panel) {
							Panel thePanel = (Panel)ccContent;
							if (thePanel.Children.Contains((System.Windows.Controls.Image)hitElement)) {
								imageSubItem = (System.Windows.Controls.Image)hitElement;
							}
						}
					}
				} else if (hitElement is FrameworkContentElement) {
				}
				// When no Text subitem was found, the general content search decides. If that
				// search yields an Image subitem and an image was hit, it is rebuilt with the hit
				// image's tag, so that the specific image under the point is identified.
				if (subitem == null) {
					subitem = GetSubitemInContentControl(cc);
					if (subitem != null && subitem is MelleVan.Ft.Script.Image && imageSubItem != null) {
						string imageTag = GetTagForImage(imageSubItem);
						subitem = new MelleVan.Ft.Script.Image(imageTag);
					}
				}
			}
			return subitem;
		}

		/// <summary>
		/// A null or unknown property name falls to the default branch and so to the base class.
		/// </summary>
		public override object GetProperty(string propertyName) {
			object retval = null;
			string property = propertyName;
			switch (property) {
				case TEXTPROPERTY:
					retval = GetContentDataInStringFormat(true);
					break;
				default:
					retval = base.GetProperty(propertyName);
					break;
			}
			return retval;			
		}
		/// <summary>
		/// Uses the first text-only content entry. If there is none, or it is blank or whitespace,
		/// the base name is used instead. Otherwise the text goes through
		/// ProxyUtilities.GetIdentifier with 128.
		/// </summary>
		public override string GetDescriptiveName() {
			string willReturn = null;
			string[] contents = GetContentData(true);
			if (contents != null && contents.Length > 0) {
				willReturn = contents[0].ToString();
			}
			if (willReturn == null || willReturn.Trim().Length == 0) {
				return base.GetDescriptiveName();
			} 
			return ProxyUtilities.GetIdentifier(willReturn, 128);
		}

		/// <summary>
		/// Only Text and Image subitems are looked up in the content. Every other subitem kind is
		/// resolved by the base class.
		/// </summary>
		protected override WpfSubitemInfo FindSubitem(Subitem subitem) {
			WpfSubitemInfo willReturn = null;
			if (subitem is Text || subitem is MelleVan.Ft.Script.Image) {
				willReturn = FindSubitemInfoInContentControl((ContentControl)theTestObject, subitem);
			} else {
				willReturn = base.FindSubitem(subitem);
			}
			return willReturn;
		}
	}
}
