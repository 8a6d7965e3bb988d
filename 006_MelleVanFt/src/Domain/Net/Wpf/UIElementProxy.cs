using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using MelleVan.Ft.Domain;
using MelleVan.Ft.Script;
using MelleVan.Ft.Util;
using MelleVan.Ft.Value;
using Screen = MelleVan.Ft.Sys.Graphical.Screen;

namespace MelleVan.Ft.Domain.Net.Wpf
{
	using Point = System.Windows.Point;

	/// <summary>
	/// Proxy of a WPF UIElement: its place on the screen, its state, the recorded mouse steps played
	/// back at points and subitems of it (FindSubitem: the base knows the parts of the scroll bars),
	/// and the helpers that the WPF proxies share (the visual tree, item containers, images,
	/// test-data names). Points and rectangles named "client" are relative to the element itself.
	/// </summary>
	[ThreadingModel(ThreadingModel.FTNET)]
	public class UIElementProxy : VisualProxy
	{
		public static new FtDebug debug = new FtDebug("UIElementProxy");

		public static readonly Rectangle NullRectangle = Rectangle.Empty;

		// Test-object classes of the script side.
		protected const string WPFSELECTGUISUBITEMTESTOBJECT_CLASSNAME = "WPFSelectGuiSubitemTestObject";
		protected const string WPFTEXTSELECTGUISUBITEMTESTOBJECT_CLASSNAME = "WPFTextSelectGuiSubitemTestObject";

		// Kinds of verification data, and their descriptions.
		protected const string TESTDATA_CONTENT = "content";
		protected const string TESTDATA_TEXT_CONTENT = "textcontent";
		protected const string TESTDATA_ALL_ITEMS = "allitems";
		protected const string TESTDATA_ALL_ITEMS_TEXT = "allitemstext";
		protected const string TESTDATA_ITEM_COUNT = "itemcount";
		protected const string TESTDATA_SELECTED_ITEM = "selecteditem";
		protected const string TESTDATA_SELECTED_ITEM_TEXT = "selecteditemtext";
		protected const string TESTDATA_SELECTED_INDEX = "selectedindex";
		protected const string TESTDATA_HEADER = "header";
		protected const string TESTDATA_HEADER_TEXT = "headertext";
		protected const string TESTDATA_IMAGE_FILENAME = "imagefilename";
		protected const string TESTDATA_MENU_HIERARCHY = "menuhierarchy";
		protected const string TESTDATA_TREE_HIERARCHY = "treehierarchy";
		protected const string TESTDATA_PROPERTIES = "properties";
		protected const string TESTDATA_STATE = "state";
		protected const string TESTDATA_TAB_PLACEMENT = "tabplacement";

		protected static readonly string TESTDATA_CONTENT_DESCRIPTION = Message.Fmt("wpf.datavp_content");
		protected static readonly string TESTDATA_TEXT_CONTENT_DESCRIPTION = Message.Fmt("wpf.datavp_textcontent");
		protected static readonly string TESTDATA_ALL_ITEMS_DESCRIPTION = Message.Fmt("wpf.datavp_allitems");
		protected static readonly string TESTDATA_ALL_ITEMS_TEXT_DESCRIPTION = Message.Fmt("wpf.datavp_allitemstext");
		protected static readonly string TESTDATA_ITEM_COUNT_DESCRIPTION = Message.Fmt("wpf.datavp_itemcount");
		protected static readonly string TESTDATA_SELECTED_ITEM_DESCRIPTION = Message.Fmt("wpf.datavp_selecteditem");
		protected static readonly string TESTDATA_SELECTED_ITEM_TEXT_DESCRIPTION = Message.Fmt("wpf.datavp_selecteditemtext");
		protected static readonly string TESTDATA_SELECTED_INDEX_DESCRIPTION = Message.Fmt("wpf.datavp_selectedindex");
		protected static readonly string TESTDATA_HEADER_DESCRIPTION = Message.Fmt("wpf.datavp_header");
		protected static readonly string TESTDATA_HEADER_TEXT_DESCRIPTION = Message.Fmt("wpf.datavp_headertext");
		protected static readonly string TESTDATA_IMAGE_FILENAME_DESCRIPTION = Message.Fmt("wpf.datavp_imagefilename");
		protected static readonly string TESTDATA_MENU_HIERARCHY_DESCRIPTION = Message.Fmt("wpf.datavp_menuhierarchy");
		protected static readonly string TESTDATA_TREE_HIERARCHY_DESCRIPTION = Message.Fmt("wpf.datavp_treehierarchy");
		protected static readonly string TESTDATA_PROPERTIES_DESCRIPTION = Message.Fmt("wpf.datavp_properties");
		protected static readonly string TESTDATA_STATE_DESCRIPTION = Message.Fmt("wpf.datavp_state");
		protected static readonly string TESTDATA_TAB_PLACEMENT_DESCRIPTION = Message.Fmt("wpf.datavp_tabplacement");
		protected static readonly string TESTDATA_TEXT_DESCRIPTION = Message.Fmt("wpf.datavp_text");
		protected static readonly string TESTDATA_SELECTED_DESCRIPTION = Message.Fmt("wpf.datavp_selected");
		protected static readonly string TESTDATA_SELECTED_RANGE_DESCRIPTION = Message.Fmt("wpf.datavp_selectedrange");

		// The recording of the mouse action in progress: the method, the arguments of the press,
		// and the command flags at the press.
		protected string currentMethod;
		protected ArrayList clickArgs;
		protected ScriptCommandFlags preDownState;

		public UIElementProxy(NetTestDomainImplementation domain, IChannel channel, object theTestObject)
			: base(domain, channel, theTestObject)
		{
		}

		// ----- the element on the screen ----------------------------------------------------------

		/// <summary>The element's rectangle on the screen; NullRectangle while it is not shown.</summary>
		public virtual Rectangle GetScreenRectangle()
		{
			UIElement element = (UIElement)theTestObject;
			if (!element.IsVisible || PresentationSource.FromVisual(element) == null)
			{
				return NullRectangle;
			}
			Point topLeft = element.PointToScreen(new Point(0, 0));
			Point bottomRight = element.PointToScreen(new Point(element.RenderSize.Width, element.RenderSize.Height));
			return WpfConverter.GetNetRectangle(new Rect(topLeft, bottomRight));
		}

		/// <summary>The part of the screen rectangle that the element's window shows.</summary>
		public virtual Rectangle GetClippedScreenRectangle()
		{
			Rectangle rect = GetScreenRectangle();
			PresentationSource source = PresentationSource.FromVisual((Visual)theTestObject);
			UIElement root = source == null ? null : source.RootVisual as UIElement;
			if (root != null && root != theTestObject)
			{
				Rectangle rootRect = WpfConverter.GetNetRectangle(new Rect(root.PointToScreen(new Point(0, 0)),
					root.PointToScreen(new Point(root.RenderSize.Width, root.RenderSize.Height))));
				rect.Intersect(rootRect);
			}
			return rect;
		}

		/// <summary>The element's own area, in client coordinates.</summary>
		protected virtual Rect GetClientRectangle()
		{
			System.Windows.Size size = ((UIElement)theTestObject).RenderSize;
			return new Rect(0, 0, size.Width, size.Height);
		}

		/// <summary>True when the screen point lies in the element's client area.</summary>
		public virtual bool IsPointInObject(System.Drawing.Point screenPt)
		{
			if (!IsShowing())
			{
				return false;
			}
			return GetClientRectangle().Contains(PointToClient(screenPt));
		}

		public virtual bool IsEnabled()
		{
			return ((UIElement)theTestObject).IsEnabled;
		}

		public virtual bool IsShowing()
		{
			return ((UIElement)theTestObject).IsVisible;
		}

		/// <summary>True when the element is not on the screen (hidden, collapsed or clipped away).</summary>
		protected virtual bool IsOffScreen(UIElement element)
		{
			if (!element.IsVisible)
			{
				return true;
			}
			return new UIElementAutomationPeer(element).IsOffscreen();
		}

		/// <summary>A screen point in the element's client coordinates.</summary>
		protected Point PointToClient(System.Drawing.Point screenPt)
		{
			return ((UIElement)theTestObject).PointFromScreen(WpfConverter.GetWpfPoint(screenPt));
		}

		/// <summary>The screen point of a point in client coordinates.</summary>
		public virtual System.Drawing.Point GetScreenPoint(DPoint clientPt)
		{
			return WpfConverter.GetNetPoint(((UIElement)theTestObject).PointToScreen(WpfConverter.GetWpfPoint(clientPt)));
		}

		/// <summary>The screen point of a point in client coordinates.</summary>
		public virtual System.Drawing.Point GetScreenPoint(System.Drawing.Point clientPt)
		{
			return WpfConverter.GetNetPoint(((UIElement)theTestObject).PointToScreen(WpfConverter.GetWpfPoint(clientPt)));
		}

		/// <summary>The proxy of the child under a screen point; a bare UIElement knows none.</summary>
		public virtual object GetChildAtPoint(DPoint screenPt)
		{
			return null;
		}

		// ----- playback ---------------------------------------------------------------------------

		/// <summary>Brings the element into view; true when it is shown then.</summary>
		protected virtual bool ScrollIntoView()
		{
			return IsShowing();
		}

		/// <summary>Brings a client point of the element into view and gives its screen point.</summary>
		protected virtual System.Drawing.Point ScrollIntoView(DPoint clientPt)
		{
			return GetScreenPoint(clientPt);
		}

		/// <summary>Readies the element for an action (brings it into view); true when it is ready.</summary>
		protected virtual bool GetObjectReadyForAction()
		{
			return ScrollIntoView();
		}

		public virtual void Click()
		{
			Click(MouseModifiers.Left());
		}

		/// <summary>A click at the centre of the element.</summary>
		public virtual void Click(MouseModifiers modifiers)
		{
			Click(modifiers, GetClientCenter());
		}

		/// <summary>A click at a client point.</summary>
		public virtual void Click(MouseModifiers modifiers, System.Drawing.Point clientPt)
		{
			Click(modifiers, new DPoint(clientPt.X, clientPt.Y));
		}

		public virtual void Click(DPoint clientPt)
		{
			Click(MouseModifiers.Left(), clientPt);
		}

		/// <summary>A click at a client point, brought into view first.</summary>
		public virtual void Click(MouseModifiers modifiers, DPoint clientPt)
		{
			Screen.Get().Click(modifiers, GetActionPoint(clientPt));
		}

		/// <summary>The centre of the element, in client coordinates.</summary>
		private DPoint GetClientCenter()
		{
			System.Windows.Size size = ((UIElement)theTestObject).RenderSize;
			return new DPoint(size.Width / 2, size.Height / 2);
		}

		/// <summary>The screen point that an action at a client point goes to: the element readied, the point brought into view.</summary>
		private System.Drawing.Point GetActionPoint(DPoint clientPt)
		{
			GetObjectReadyForAction();
			return ScrollIntoView(clientPt);
		}

		/// <summary>The screen point of the centre of the element (plays back getScreenPoint).</summary>
		public System.Drawing.Point GetScreenPoint()
		{
			return GetScreenPoint(GetClientCenter());
		}

		// ----- subitems: a script names one, FindSubitem finds it --------------------------------

		/// <summary>The subitem named in a script; the base knows the parts of the element's scroll bars.</summary>
		protected virtual WpfSubitemInfo FindSubitem(Subitem subitem)
		{
			Location location = subitem as Location;
			if (location == null || !location.IsScrollLocation())
			{
				throw new UnsupportedSubitemException(subitem);
			}
			bool vertical = location.IsScrollUp() || location.IsScrollDown() || location.IsScrollUpButton()
				|| location.IsScrollDownButton() || location.IsVerticalScrollElevator();
			NCScrollBar bar = new NCScrollBar((FrameworkElement)theTestObject, vertical);
			if (!bar.isVisible())
			{
				throw new SubitemNotFoundException(subitem);
			}
			return new WpfScrollSubitemInfo(bar, vertical, location.GetLocation());
		}

		/// <summary>The rectangle of a found subitem (in this element's coordinates, or on the screen for a non-client one).</summary>
		protected virtual Rect GetSubitemRect(WpfSubitemInfo info)
		{
			return info.GetSubitemRect();
		}

		/// <summary>The found subitem's screen rectangle, clipped to what is shown; NullRectangle when none of it is.</summary>
		public virtual Rectangle GetClippedSubitemRect(WpfSubitemInfo info)
		{
			Rect rect = GetSubitemRect(info);
			if (rect.IsEmpty || !IsShowing())
			{
				return NullRectangle;
			}
			if (info.IsClientSubitem())
			{
				UIElement element = (UIElement)theTestObject;
				rect = new Rect(element.PointToScreen(rect.TopLeft), element.PointToScreen(rect.BottomRight));
			}
			Rectangle screenRect = WpfConverter.GetNetRectangle(rect);
			screenRect.Intersect(GetClippedScreenRectangle());
			return screenRect.Width <= 0 || screenRect.Height <= 0 ? NullRectangle : screenRect;
		}

		/// <summary>Brings the found subitem into view and gives its clipped screen rectangle.</summary>
		protected virtual Rectangle ScrollIntoView(WpfSubitemInfo info)
		{
			FrameworkElement element = (info.GetSubitemUIElement() ?? info.GetUIElement()) as FrameworkElement;
			if (element != null)
			{
				element.BringIntoView();
				element.UpdateLayout();
			}
			return GetClippedSubitemRect(info);
		}

		/// <summary>
		/// The screen point at the centre of the subitem's visible part, the element readied and the
		/// subitem brought into view first when none of it is shown (plays back getScreenPoint).
		/// </summary>
		public System.Drawing.Point GetScreenPoint(Subitem subitem)
		{
			GetObjectReadyForAction();
			WpfSubitemInfo info = FindSubitem(subitem);
			if (info == null || (info.GetUIElement() == null && info.GetSubitemRect().IsEmpty))
			{
				throw new SubitemNotFoundException(subitem);
			}
			Rectangle rect = GetClippedSubitemRect(info);
			if (rect.Width <= 0 || rect.Height <= 0)
			{
				rect = ScrollIntoView(info);
			}
			if (rect.Width <= 0 || rect.Height <= 0)
			{
				throw new UnableToPerformActionException(Message.Fmt("wpf.subitem.not_showing", subitem));
			}
			return new System.Drawing.Point(rect.X + rect.Width / 2, rect.Y + rect.Height / 2);
		}

		public virtual void Click(Subitem subitem)
		{
			Click(MouseModifiers.Left(), subitem);
		}

		/// <summary>Clicks the centre of the subitem's visible part, bringing it into view first when none of it is shown.</summary>
		public virtual void Click(MouseModifiers modifiers, Subitem subitem)
		{
			Screen.Get().Click(modifiers, GetScreenPoint(subitem));
		}

		// ----- playback of the other recorded steps: at the centre (no argument), at a client
		// point (DPoint) or on a subitem; a drop point on the screen is what the recorded drop
		// step (getScreenPoint on the element under it) gives ------------------------------------

		public void DoubleClick()
		{
			DoubleClick(MouseModifiers.Left());
		}

		public void DoubleClick(MouseModifiers modifiers)
		{
			DoubleClick(modifiers, GetClientCenter());
		}

		public void DoubleClick(DPoint clientPt)
		{
			DoubleClick(MouseModifiers.Left(), clientPt);
		}

		public void DoubleClick(MouseModifiers modifiers, DPoint clientPt)
		{
			BaseChannelScreen.DoubleClick(modifiers, GetActionPoint(clientPt));
		}

		public void DoubleClick(Subitem subitem)
		{
			DoubleClick(MouseModifiers.Left(), subitem);
		}

		public void DoubleClick(MouseModifiers modifiers, Subitem subitem)
		{
			BaseChannelScreen.DoubleClick(modifiers, GetScreenPoint(subitem));
		}

		public void NClick(int clickCount, MouseModifiers modifiers, DPoint clientPt)
		{
			BaseChannelScreen.NClick(clickCount, modifiers, GetActionPoint(clientPt));
		}

		public void NClick(int clickCount, MouseModifiers modifiers, Subitem subitem)
		{
			BaseChannelScreen.NClick(clickCount, modifiers, GetScreenPoint(subitem));
		}

		public void Drag(DPoint clientPt1, DPoint clientPt2)
		{
			Drag(MouseModifiers.Left(), clientPt1, clientPt2);
		}

		public void Drag(MouseModifiers modifiers, DPoint clientPt1, DPoint clientPt2)
		{
			BaseChannelScreen.Drag(modifiers, GetActionPoint(clientPt1), GetActionPoint(clientPt2));
		}

		public void Drag(Subitem subitem1, Subitem subitem2)
		{
			Drag(MouseModifiers.Left(), subitem1, subitem2);
		}

		public void Drag(MouseModifiers modifiers, Subitem subitem1, Subitem subitem2)
		{
			BaseChannelScreen.Drag(modifiers, GetScreenPoint(subitem1), GetScreenPoint(subitem2));
		}

		public void Drag(Subitem subitem1, DPoint clientPt2)
		{
			Drag(MouseModifiers.Left(), subitem1, clientPt2);
		}

		public void Drag(MouseModifiers modifiers, Subitem subitem1, DPoint clientPt2)
		{
			BaseChannelScreen.Drag(modifiers, GetScreenPoint(subitem1), GetActionPoint(clientPt2));
		}

		public void Drag(DPoint clientPt1, Subitem subitem2)
		{
			Drag(MouseModifiers.Left(), clientPt1, subitem2);
		}

		public void Drag(MouseModifiers modifiers, DPoint clientPt1, Subitem subitem2)
		{
			BaseChannelScreen.Drag(modifiers, GetActionPoint(clientPt1), GetScreenPoint(subitem2));
		}

		public void NClickDrag(int clickCount, MouseModifiers modifiers, DPoint clientPt1, DPoint clientPt2)
		{
			BaseChannelScreen.NClickDrag(clickCount, modifiers, GetActionPoint(clientPt1), GetActionPoint(clientPt2));
		}

		public void NClickDrag(int clickCount, MouseModifiers modifiers, Subitem subitem1, Subitem subitem2)
		{
			BaseChannelScreen.NClickDrag(clickCount, modifiers, GetScreenPoint(subitem1), GetScreenPoint(subitem2));
		}

		public void NClickDrag(int clickCount, MouseModifiers modifiers, Subitem subitem1, DPoint clientPt2)
		{
			BaseChannelScreen.NClickDrag(clickCount, modifiers, GetScreenPoint(subitem1), GetActionPoint(clientPt2));
		}

		public void NClickDrag(int clickCount, MouseModifiers modifiers, DPoint clientPt1, Subitem subitem2)
		{
			BaseChannelScreen.NClickDrag(clickCount, modifiers, GetActionPoint(clientPt1), GetScreenPoint(subitem2));
		}

		public void DragToScreenPoint(System.Drawing.Point screenPt)
		{
			DragToScreenPoint(MouseModifiers.Left(), screenPt);
		}

		public void DragToScreenPoint(MouseModifiers modifiers, System.Drawing.Point screenPt)
		{
			DragToScreenPoint(modifiers, GetClientCenter(), screenPt);
		}

		public void DragToScreenPoint(DPoint clientPt, System.Drawing.Point screenPt)
		{
			DragToScreenPoint(MouseModifiers.Left(), clientPt, screenPt);
		}

		public void DragToScreenPoint(MouseModifiers modifiers, DPoint clientPt, System.Drawing.Point screenPt)
		{
			BaseChannelScreen.DragToScreenPoint(modifiers, GetActionPoint(clientPt), screenPt);
		}

		public void DragToScreenPoint(Subitem subitem, System.Drawing.Point screenPt)
		{
			DragToScreenPoint(MouseModifiers.Left(), subitem, screenPt);
		}

		public void DragToScreenPoint(MouseModifiers modifiers, Subitem subitem, System.Drawing.Point screenPt)
		{
			BaseChannelScreen.DragToScreenPoint(modifiers, GetScreenPoint(subitem), screenPt);
		}

		public void NClickDragToScreenPoint(int clickCount, MouseModifiers modifiers, System.Drawing.Point screenPt)
		{
			NClickDragToScreenPoint(clickCount, modifiers, GetClientCenter(), screenPt);
		}

		public void NClickDragToScreenPoint(int clickCount, MouseModifiers modifiers, DPoint clientPt, System.Drawing.Point screenPt)
		{
			BaseChannelScreen.NClickDragToScreenPoint(clickCount, modifiers, GetActionPoint(clientPt), screenPt);
		}

		/// <summary>The start as a whole-pixel client point (recorded when the press named no point).</summary>
		public void NClickDragToScreenPoint(int clickCount, MouseModifiers modifiers, System.Drawing.Point clientPt, System.Drawing.Point screenPt)
		{
			NClickDragToScreenPoint(clickCount, modifiers, new DPoint(clientPt.X, clientPt.Y), screenPt);
		}

		public void NClickDragToScreenPoint(int clickCount, MouseModifiers modifiers, Subitem subitem, System.Drawing.Point screenPt)
		{
			BaseChannelScreen.NClickDragToScreenPoint(clickCount, modifiers, GetScreenPoint(subitem), screenPt);
		}

		public void Hover()
		{
			Hover(GetClientCenter());
		}

		public void Hover(DPoint clientPt)
		{
			BaseChannelScreen.Hover(0, GetActionPoint(clientPt));
		}

		public void Hover(Subitem subitem)
		{
			BaseChannelScreen.Hover(0, GetScreenPoint(subitem));
		}

		// ----- the visual tree --------------------------------------------------------------------

		/// <summary>The nearest visual ancestor that is a Visual, or null at the root.</summary>
		protected Visual GetVisualParent(DependencyObject child)
		{
			DependencyObject parent = child == null ? null : VisualTreeHelper.GetParent(child);
			while (parent != null && !(parent is Visual))
			{
				parent = VisualTreeHelper.GetParent(parent);
			}
			return (Visual)parent;
		}

		/// <summary>The visual children that are Visuals, in order.</summary>
		protected List<Visual> GetVisualChildren(Visual parent)
		{
			List<Visual> children = new List<Visual>();
			if (parent != null)
			{
				int count = VisualTreeHelper.GetChildrenCount(parent);
				for (int i = 0; i < count; i++)
				{
					Visual child = VisualTreeHelper.GetChild(parent, i) as Visual;
					if (child != null)
					{
						children.Add(child);
					}
				}
			}
			return children;
		}

		/// <summary>The nearest visual ancestor of type T, or null.</summary>
		protected T FindVisualParent<T>(DependencyObject child) where T : DependencyObject
		{
			DependencyObject parent = child == null ? null : VisualTreeHelper.GetParent(child);
			while (parent != null && !(parent is T))
			{
				parent = VisualTreeHelper.GetParent(parent);
			}
			return parent as T;
		}

		/// <summary>The first visual descendant of type T, depth first, or null.</summary>
		protected T FindVisualChild<T>(DependencyObject parent) where T : DependencyObject
		{
			if (parent == null)
			{
				return null;
			}
			int count = VisualTreeHelper.GetChildrenCount(parent);
			for (int i = 0; i < count; i++)
			{
				DependencyObject child = VisualTreeHelper.GetChild(parent, i);
				T found = child as T ?? FindVisualChild<T>(child);
				if (found != null)
				{
					return found;
				}
			}
			return null;
		}

		/// <summary>Every visual descendant of type T, depth first (not those inside a found one).</summary>
		protected List<T> FindVisualChildren<T>(DependencyObject parent) where T : DependencyObject
		{
			List<T> found = new List<T>();
			if (parent != null)
			{
				int count = VisualTreeHelper.GetChildrenCount(parent);
				for (int i = 0; i < count; i++)
				{
					DependencyObject child = VisualTreeHelper.GetChild(parent, i);
					if (child is T)
					{
						found.Add((T)child);
					}
					else
					{
						found.AddRange(FindVisualChildren<T>(child));
					}
				}
			}
			return found;
		}

		/// <summary>The rectangle of a child element in the coordinates of an ancestor.</summary>
		protected Rect GetChildRectWRTParent(UIElement child, UIElement parent)
		{
			GeneralTransform transform = child.TransformToVisual(parent);
			return transform.TransformBounds(new Rect(child.RenderSize));
		}

		/// <summary>
		/// The tag that names an image in a script: the file name of its source (the part after the
		/// last '/' or '\'), or an empty string when it has no source.
		/// </summary>
		protected string GetTagForImage(System.Windows.Controls.Image image)
		{
			if (image == null || image.Source == null)
			{
				return string.Empty;
			}
			string source = image.Source.ToString();
			int slash = source.LastIndexOfAny(new char[] { '/', '\\' });
			return source.Substring(slash + 1);
		}

		// ----- item containers --------------------------------------------------------------------

		/// <summary>The containers of the items that have one, in item order.</summary>
		protected ArrayList GetItemContainers(ItemsControl itemsControl)
		{
			ArrayList containers = new ArrayList();
			if (itemsControl != null && itemsControl.HasItems)
			{
				for (int i = 0; i < itemsControl.Items.Count; i++)
				{
					DependencyObject container = itemsControl.ItemContainerGenerator.ContainerFromIndex(i);
					if (container != null)
					{
						containers.Add(container);
					}
				}
			}
			return containers;
		}

		/// <summary>The container of the item at an index, generated when it has none; null when there is no such item.</summary>
		protected Visual GetItemContainerAtIndex(ItemsControl itemsControl, int index)
		{
			if (itemsControl == null || index < 0 || index >= itemsControl.Items.Count)
			{
				return null;
			}
			DependencyObject container = itemsControl.ItemContainerGenerator.ContainerFromIndex(index);
			if (container == null)
			{
				container = GenerateContainerForItemIndex(itemsControl, index);
			}
			return container as Visual;
		}

		/// <summary>A container for the item at an index that has none; the base knows only the realized ones.</summary>
		protected virtual DependencyObject GenerateContainerForItemIndex(ItemsControl itemsControl, int index)
		{
			return itemsControl.ItemContainerGenerator.ContainerFromIndex(index);
		}
	}
}
