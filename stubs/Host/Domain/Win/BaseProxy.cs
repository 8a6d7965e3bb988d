// Stand-in for the host test tool: the Win domain's proxies of native windows: the base of all of
// them and the generic one. A proxy stands for one window (its IWinControl); the window's facts come
// from Win32Layer, and clicks go through the base channel to the screen's input log. Points handed
// to and from a proxy are relative to its screen rectangle.
using System;
using System.Collections;
using System.Drawing;
using MelleVan.Ft.Script;
using MelleVan.Ft.Sys;
using MelleVan.Ft.Sys.Graphical;
using Point = System.Drawing.Point;

namespace MelleVan.Ft.Domain.Win
{
	public partial class BaseProxy : ProxyTestObject
	{
		public const string PROPERTY_TEXT = ".text";
		public const string PROPERTY_VALUE = ".value";

		protected WinTestDomainImplementation domain;
		protected IChannel channel;
		/// <summary>The window this proxy stands for (the object ProxyTestObject holds).</summary>
		protected new IWinControl theTestObject;

		public BaseProxy(WinTestDomainImplementation domain, IChannel channel, IWinControl theTestObject) : base(theTestObject)
		{
			this.domain = domain;
			this.channel = channel;
			this.theTestObject = theTestObject;
		}

		public override IChannel GetChannel() { return channel; }
		public override TestDomainImplementation GetTestDomain() { return domain; }

		/// <summary>The window's class name.</summary>
		public override string GetObjectClassName()
		{
			return Win32Layer.GetClassName(theTestObject.HWND);
		}

		/// <summary>The control's name, else its class name.</summary>
		public override string GetDescriptiveName()
		{
			string name = theTestObject.Name;
			return string.IsNullOrEmpty(name) ? GetObjectClassName() : name;
		}

		/// <summary>A recognition property the proxy added, else the class, name or text of the window, else a set property.</summary>
		public override object GetProperty(string propertyName)
		{
			Hashtable recognition = GetRecognitionProperties();
			if (recognition.ContainsKey(propertyName))
				return recognition[propertyName];
			switch (propertyName)
			{
				case PropertyNames.PROPERTY_CLASS:
					return GetObjectClassName();
				case PropertyNames.PROPERTY_NAME:
					return theTestObject.Name;
				case PROPERTY_TEXT:
					return Win32Layer.GetWindowText(theTestObject.HWND);
			}
			return base.GetProperty(propertyName);
		}

		/// <summary>The proxies of the control's accessible children.</summary>
		public override ProxyTestObject[] GetChildren()
		{
			ArrayList children = new ArrayList();
			foreach (IWinControl child in theTestObject.AccessibleChildren ?? new IWinControl[0])
			{
				ProxyTestObject proxy = domain == null ? null : domain.GetProxy(child);
				if (proxy != null)
					children.Add(proxy);
			}
			return (ProxyTestObject[])children.ToArray(typeof(ProxyTestObject));
		}

		/// <summary>The child whose screen rectangle holds the screen point, or null (the point is on this control).</summary>
		public virtual object GetChildAtPoint(Point pt)
		{
			foreach (ProxyTestObject child in GetChildren())
			{
				BaseProxy winChild = child as BaseProxy;
				if (winChild != null && winChild.GetScreenRectangle().Contains(pt))
					return winChild;
			}
			return null;
		}

		/// <summary>The window's rectangle on the screen.</summary>
		public virtual Rectangle GetScreenRectangle()
		{
			Rect rect = new Rect();
			Win32Layer.GetWindowRect(theTestObject.HWND, ref rect);
			return Rectangle.FromLTRB(rect.left, rect.top, rect.right, rect.bottom);
		}

		/// <summary>The screen point of a point relative to the control.</summary>
		public virtual Point GetScreenPoint(Point pt)
		{
			Rectangle bounds = GetScreenRectangle();
			return new Point(bounds.X + pt.X, bounds.Y + pt.Y);
		}

		/// <summary>Frees what the proxy holds of the control (the host calls it when it drops the proxy).</summary>
		public virtual void Release()
		{
		}
	}

	/// <summary>
	/// The proxy of a window that has no proxy of its own: it records a click as a point relative to
	/// the window (GetActionArgs) and plays it back.
	/// </summary>
	public partial class GenericProxy : BaseProxy
	{
		private readonly ChannelScreen baseChannelScreen = new ChannelScreen();

		public GenericProxy(WinTestDomainImplementation domain, IChannel channel, IWinControl theTestObject) : base(domain, channel, theTestObject)
		{
		}

		/// <summary>The screen as seen from the host's base channel.</summary>
		protected ChannelScreen BaseChannelScreen
		{
			get { return baseChannelScreen; }
		}

		/// <summary>The arguments of a click recorded at a screen point: the point relative to the control.</summary>
		protected virtual ArrayList GetActionArgs(Point screenPoint)
		{
			Rectangle bounds = GetScreenRectangle();
			ArrayList args = new ArrayList();
			args.Add(new Point(screenPoint.X - bounds.X, screenPoint.Y - bounds.Y));
			return args;
		}

		/// <summary>
		/// Once a mouse action has come up (and is no drag), records it as "click", "doubleClick" or
		/// "nClick" (count and modifiers first) with the arguments GetActionArgs gives for the point
		/// where the button went down; a click or double-click is led by its modifiers unless they are
		/// none or the left button alone.
		/// </summary>
		public override void ProcessMouseEvent(IMouseActionInfo action)
		{
			IMouseEventInfo down = action.GetMouseDown();
			if (action.GetEventState() != IMouseActionInfo.POST_UP || action.IsDrag() || down == null)
				return;
			ArrayList args = GetActionArgs(new Point(down.GetX(), down.GetY()));
			string method = action.GetClickCount() == 2 ? "doubleClick" : "click";
			if (action.GetClickCount() > 2)
			{
				method = "nClick";
				args.InsertRange(0, new object[] { action.GetClickCount(), new MouseModifiers(down.GetModifiers()) });
			}
			else if (down.GetModifiers() != 0 && down.GetModifiers() != MouseModifiers.LEFT)
				args.Insert(0, new MouseModifiers(down.GetModifiers()));
			action.SetActionMethodSpecification(MethodSpecification.ProxyMethod(this, method, args.ToArray()));
		}

		public virtual void Click(Point pt) { Click(MouseModifiers.Left(), pt); }
		public virtual void Click(MouseModifiers modifiers, Point pt) { BaseChannelScreen.Click(modifiers, GetScreenPoint(pt)); }
		public virtual void DoubleClick(Point pt) { DoubleClick(MouseModifiers.Left(), pt); }
		public virtual void DoubleClick(MouseModifiers modifiers, Point pt) { BaseChannelScreen.DoubleClick(modifiers, GetScreenPoint(pt)); }
		public virtual void NClick(int clickCount, MouseModifiers modifiers, Point pt) { BaseChannelScreen.NClick(clickCount, modifiers, GetScreenPoint(pt)); }
	}

	/// <summary>The screen as a proxy sees it from the host's base channel (the host's BaseChannelScreen).</summary>
	public partial class ChannelScreen
	{
		public void Click(MouseModifiers modifiers, Point pt) { MelleVan.Ft.Domain.BaseChannelScreen.Click(modifiers, pt); }
		public void DoubleClick(MouseModifiers modifiers, Point pt) { MelleVan.Ft.Domain.BaseChannelScreen.DoubleClick(modifiers, pt); }
		public void NClick(int clickCount, MouseModifiers modifiers, Point pt) { MelleVan.Ft.Domain.BaseChannelScreen.NClick(clickCount, modifiers, pt); }
	}
}
