using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using MelleVan.Ft.Domain;
using MelleVan.Ft.Script;
using MelleVan.Ft.Util;

namespace MelleVan.Ft.Domain.Net.Wpf
{
	using Point = System.Windows.Point;
	using Image = System.Windows.Controls.Image;

	/// <summary>
	/// Proxy of a WPF control with subitems (texts and images in its content or header, items,
	/// cells ...). A script names a subitem; FindSubitem (which UIElementProxy declares, knowing the
	/// parts of the scroll bars) finds it: a WpfSubitemInfo whose rectangle is in the coordinates of
	/// this proxy's control (or, for a non-client subitem, on the screen). Clicks and the other
	/// recorded steps (UIElementProxy) go to the screen at the centre of the subitem's visible part.
	/// The base also reads what content, headers and items show, as texts and image tags, directly
	/// or through their automation peers.
	/// </summary>
	[ThreadingModel(ThreadingModel.STA)]
	public class ControlWithSubobjectsProxy : ControlProxy
	{
		public ControlWithSubobjectsProxy(NetTestDomainImplementation domain, IChannel channel, object theTestObject)
			: base(domain, channel, theTestObject)
		{
		}

		// ----- finding subitems -------------------------------------------------------------------

		/// <summary>The subitem (a Text or an Image) under a screen point; the base finds none.</summary>
		protected virtual Subitem GetSubitemAtPoint(Point screenPt)
		{
			return null;
		}

		/// <summary>
		/// A Text or Image among the automation peers of an element: the n-th (the subitem's index)
		/// text block whose name is the text, or image whose tag is the image's; else the element
		/// itself when its own name is the text. The info names the found element; it names none
		/// when nothing matches.
		/// </summary>
		protected virtual WpfSubitemInfo FindSubitemInfoUsingPeers(FrameworkElement fElement, Subitem subitem)
		{
			WpfSubitemInfo info = new WpfSubitemInfo();
			string wanted = subitem is Text ? ((Text)subitem).GetText()
				: subitem is MelleVan.Ft.Script.Image ? ((MelleVan.Ft.Script.Image)subitem).GetTag() : null;
			if (fElement == null || wanted == null)
			{
				return info;
			}
			int index = subitem is Text ? ((Text)subitem).GetIndex() : ((MelleVan.Ft.Script.Image)subitem).GetIndex();
			AutomationPeer peer = new FrameworkElementAutomationPeer(fElement);
			List<AutomationPeer> children = peer.GetChildren();
			if (children != null)
			{
				foreach (AutomationPeer child in children)
				{
					UIElement owner = null;
					if (subitem is Text && child is TextBlockAutomationPeer && wanted.Equals(child.GetName()))
					{
						owner = ((TextBlockAutomationPeer)child).Owner;
					}
					else if (subitem is MelleVan.Ft.Script.Image && child is ImageAutomationPeer
						&& wanted.Equals(GetTagForImage(((ImageAutomationPeer)child).Owner as Image)))
					{
						owner = ((ImageAutomationPeer)child).Owner;
					}
					if (owner != null && index-- == 0)
					{
						info.SetUIElement(owner);
						info.SetSubitemUIElement(owner);
						info.SetSubitemRect(GetChildRectWRTParent(owner, (UIElement)theTestObject));
						return info;
					}
				}
			}
			else if (subitem is Text && index == 0 && wanted.Equals(peer.GetName()))
			{
				info.SetUIElement(fElement);
				info.SetSubitemUIElement(fElement);
				info.SetSubitemRect(GetClickableRect(fElement));
			}
			return info;
		}

		/// <summary>A Text or Image in the content of a content control.</summary>
		protected WpfSubitemInfo FindSubitemInfoInContentControl(ContentControl contentCtrl, Subitem subitem)
		{
			return FindSubitemInfoInElement(contentCtrl, contentCtrl.HasContent ? contentCtrl.Content : null, subitem);
		}

		/// <summary>A Text or Image (also wrapped in a Header) in the header of a headered content control.</summary>
		protected WpfSubitemInfo FindSubitemInfoInHeaderedContentControl(HeaderedContentControl hdrCtrl, Subitem subitem)
		{
			if (subitem is Header)
			{
				subitem = ((Header)subitem).GetHeader();
			}
			return FindSubitemInfoInElement(hdrCtrl, hdrCtrl.HasHeader ? hdrCtrl.Header : null, subitem);
		}

		/// <summary>
		/// A Text or Image in what a control shows (its content or header): a string, a text block
		/// or an image matches directly (only at index 0); anything else is searched through peers.
		/// Throws SubitemNotFoundException for a direct match asked at a higher index.
		/// </summary>
		private WpfSubitemInfo FindSubitemInfoInElement(FrameworkElement control, object shown, Subitem subitem)
		{
			WpfSubitemInfo info = new WpfSubitemInfo();
			UIElement found = null;
			int index = 0;
			if (subitem is Text)
			{
				string text = ((Text)subitem).GetText();
				index = ((Text)subitem).GetIndex();
				if (shown is string)
				{
					found = text.Equals(shown) ? control : null;
				}
				else if (shown is TextBlock)
				{
					found = text.Equals(((TextBlock)shown).Text) ? (TextBlock)shown : null;
				}
				else
				{
					return FindSubitemInfoUsingPeers(shown as FrameworkElement ?? control, subitem);
				}
			}
			else if (subitem is MelleVan.Ft.Script.Image)
			{
				index = ((MelleVan.Ft.Script.Image)subitem).GetIndex();
				if (shown is Image)
				{
					found = ((MelleVan.Ft.Script.Image)subitem).GetTag().Equals(GetTagForImage((Image)shown)) ? (Image)shown : null;
				}
				else
				{
					return FindSubitemInfoUsingPeers(shown as FrameworkElement ?? control, subitem);
				}
			}
			else
			{
				throw new UnsupportedSubitemException(subitem);
			}
			if (found != null)
			{
				if (index != 0)
				{
					throw new SubitemNotFoundException(subitem);
				}
				info.SetUIElement(found);
				info.SetSubitemUIElement(found);
				info.SetSubitemRect(found == control ? GetClickableRect(control)
					: GetChildRectWRTParent(found, (UIElement)theTestObject));
			}
			return info;
		}

		/// <summary>
		/// The part of an element that a click on it aims at, in the coordinates of this proxy's
		/// control: its first text block, else its first image, else all of it.
		/// </summary>
		protected virtual Rect GetClickableRect(FrameworkElement frameworkElem)
		{
			UIElement part = frameworkElem;
			AutomationPeer peer = new FrameworkElementAutomationPeer(frameworkElem);
			List<AutomationPeer> children = peer.GetChildren();
			if (children != null)
			{
				UIElement image = null;
				foreach (AutomationPeer child in children)
				{
					if (child is TextBlockAutomationPeer)
					{
						part = ((TextBlockAutomationPeer)child).Owner;
						image = null;
						break;
					}
					if (image == null && child is ImageAutomationPeer)
					{
						image = ((ImageAutomationPeer)child).Owner;
					}
				}
				part = image ?? part;
			}
			return GetChildRectWRTParent(part, (UIElement)theTestObject);
		}

		// ----- subitem rectangles and playback ----------------------------------------------------

		/// <summary>The rectangle of a subitem named in a script.</summary>
		protected virtual Rect GetSubitemRect(Subitem subitem)
		{
			return GetSubitemRect(FindSubitem(subitem));
		}

		/// <summary>A drag named by one subitem; the base knows none.</summary>
		public virtual void Drag(MouseModifiers modifiers, Subitem subitem)
		{
			throw new UnsupportedSubitemException(subitem);
		}

		public void Drag(Subitem subitem)
		{
			Drag(MouseModifiers.Left(), subitem);
		}

		// ----- recording -------------------------------------------------------------------------

		/// <summary>Keeps the arguments that the press at a screen point found, for the release to reuse, and the press-time screen rectangle.</summary>
		protected virtual void SetRecordCache(ArrayList args, System.Drawing.Point pt)
		{
			clickArgs = args;
			SetRecordCache();
		}

		// ----- what the control shows -------------------------------------------------------------

		/// <summary>
		/// What an element shows, read through its automation peers: for text only, the non-blank
		/// names of its text blocks; else also the tags of its images and the non-blank names of its
		/// other children. An element without child peers gives its own non-blank name.
		/// </summary>
		protected ArrayList GetDataUsingPeers(FrameworkElement element, bool textOnly)
		{
			ArrayList data = new ArrayList();
			AutomationPeer peer = new FrameworkElementAutomationPeer(element);
			List<AutomationPeer> children = peer.GetChildren();
			if (children == null || children.Count == 0)
			{
				AddName(data, peer.GetName());
				return data;
			}
			foreach (AutomationPeer child in children)
			{
				if (child is TextBlockAutomationPeer)
				{
					AddName(data, child.GetName());
				}
				else if (textOnly)
				{
					continue;
				}
				else if (child is ImageAutomationPeer)
				{
					data.Add(GetTagForImage(((ImageAutomationPeer)child).Owner as Image));
				}
				else
				{
					AddName(data, child.GetName());
				}
			}
			return data;
		}

		private static void AddName(ArrayList data, string name)
		{
			if (name != null && name.Trim().Length > 0)
			{
				data.Add(name);
			}
		}

		/// <summary>What an object shown in a control (content or header) holds: a string, a text block's text, an image's tag, else the peers' data.</summary>
		private ArrayList GetShownData(object shown, bool textOnly)
		{
			ArrayList data = new ArrayList();
			if (shown is string)
			{
				data.Add(shown);
			}
			else if (shown is TextBlock)
			{
				data.Add(((TextBlock)shown).Text);
			}
			else if (shown is AccessText)
			{
				data.Add(((AccessText)shown).Text);
			}
			else if (shown is Image)
			{
				if (!textOnly)
				{
					data.Add(GetTagForImage((Image)shown));
				}
			}
			else if (shown is FrameworkElement)
			{
				data = GetDataUsingPeers((FrameworkElement)shown, textOnly);
			}
			else if (shown != null)
			{
				data.Add(shown.ToString());
			}
			return data;
		}

		/// <summary>What a content control's content shows (texts, and image tags unless textOnly).</summary>
		protected string[] GetContentData(ContentControl contentCtrl, bool textOnly)
		{
			object content = contentCtrl.HasContent ? contentCtrl.Content : null;
			ArrayList data = content is FrameworkElement && !(content is TextBlock) && !(content is AccessText) && !(content is Image)
				? GetContentDataUsingPeers(contentCtrl, textOnly)
				: GetShownData(content, textOnly);
			return (string[])data.ToArray(typeof(string));
		}

		/// <summary>What the element content of a content control shows, read through peers.</summary>
		protected virtual ArrayList GetContentDataUsingPeers(ContentControl contentCtrl, bool textOnly)
		{
			return GetDataUsingPeers((FrameworkElement)contentCtrl.Content, textOnly);
		}

		/// <summary>The content data as one string: one value as it is, several as "&lt;a&gt;&lt;b&gt;".</summary>
		protected string GetContentDataInStringFormat(ContentControl contentCtrl, bool textOnly)
		{
			return InStringFormat(GetContentData(contentCtrl, textOnly));
		}

		private static string InStringFormat(IList data)
		{
			if (data.Count == 1)
			{
				return Convert.ToString(data[0]);
			}
			string text = string.Empty;
			foreach (object value in data)
			{
				text += string.Format("<{0}>", value);
			}
			return text;
		}

		/// <summary>What a headered content control's header shows.</summary>
		protected string[] GetHeaderData(HeaderedContentControl hdrCtrl, bool textOnly)
		{
			return (string[])GetShownData(hdrCtrl.HasHeader ? hdrCtrl.Header : null, textOnly).ToArray(typeof(string));
		}

		/// <summary>What a headered items control's header shows; a header that is an element other than a text block or image is read through peers.</summary>
		protected object[] GetHeaderData(HeaderedItemsControl hdrItmsCtrl, bool textOnly)
		{
			object header = hdrItmsCtrl.HasHeader ? hdrItmsCtrl.Header : null;
			ArrayList data = header is FrameworkElement && !(header is TextBlock) && !(header is AccessText) && !(header is Image)
				? GetHeaderDataUsingPeers(hdrItmsCtrl, textOnly)
				: GetShownData(header, textOnly);
			return data.ToArray();
		}

		/// <summary>What the element header of a headered items control shows, read through peers.</summary>
		protected virtual ArrayList GetHeaderDataUsingPeers(HeaderedItemsControl hdrItmsCtrl, bool textOnly)
		{
			return GetDataUsingPeers((FrameworkElement)hdrItmsCtrl.Header, textOnly);
		}

		/// <summary>What an item container shows, as one string: its content or header, else its peers' data.</summary>
		protected virtual string GetItemData(FrameworkElement element, bool textOnly)
		{
			if (element is ContentControl)
			{
				return GetContentDataInStringFormat((ContentControl)element, textOnly);
			}
			if (element is HeaderedItemsControl)
			{
				return InStringFormat(GetHeaderData((HeaderedItemsControl)element, textOnly));
			}
			return InStringFormat(GetItemDataUsingPeers(element, textOnly));
		}

		/// <summary>What an item container shows, read through its peers.</summary>
		protected virtual ArrayList GetItemDataUsingPeers(FrameworkElement element, bool textOnly)
		{
			return GetDataUsingPeers(element, textOnly);
		}

		/// <summary>The subitem that names a content control's content: a Text, else an Image; null when it shows neither.</summary>
		protected Subitem GetSubitemInContentControl(ContentControl contentCtrl)
		{
			return GetShownSubitem(contentCtrl.HasContent ? contentCtrl.Content : null);
		}

		/// <summary>The subitem that names a headered content control's header: a Text, else an Image.</summary>
		protected Subitem GetSubitemInHeaderedContentControl(HeaderedContentControl hdrCtrl)
		{
			return GetShownSubitem(hdrCtrl.HasHeader ? hdrCtrl.Header : null);
		}

		private Subitem GetShownSubitem(object shown)
		{
			if (shown is string)
			{
				return new Text((string)shown);
			}
			if (shown is TextBlock)
			{
				return new Text(((TextBlock)shown).Text);
			}
			if (shown is Image)
			{
				return new MelleVan.Ft.Script.Image(GetTagForImage((Image)shown));
			}
			if (!(shown is FrameworkElement))
			{
				return null;
			}
			string tag = null;
			List<AutomationPeer> children = new FrameworkElementAutomationPeer((FrameworkElement)shown).GetChildren();
			if (children != null)
			{
				foreach (AutomationPeer child in children)
				{
					string name = child.GetName();
					if (child is TextBlockAutomationPeer && name != null && name.Trim().Length > 0)
					{
						return new Text(name);
					}
					if (tag == null && child is ImageAutomationPeer)
					{
						tag = GetTagForImage(((ImageAutomationPeer)child).Owner as Image);
					}
				}
			}
			return tag == null || tag.Length == 0 ? null : new MelleVan.Ft.Script.Image(tag);
		}
	}
}
