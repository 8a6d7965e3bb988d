// Stand-in for the host test tool: the .NET domain's proxy of a Windows Forms control. It gives the
// control's place on the screen and in the control tree, plays clicks, drags and hovers to the
// screen (Screen's input log), and turns a user's mouse actions into script steps: the press
// records click(args), the release doubleClick, nClick, drag ... (args from GetActionArgs, which
// subclasses override to name a subitem).
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using MelleVan.Ft.Script;
using MelleVan.Ft.Sys;
using MelleVan.Ft.Sys.Graphical;
using Point = System.Drawing.Point;
using Screen = MelleVan.Ft.Sys.Graphical.Screen;

namespace MelleVan.Ft.Domain.Net
{
	public partial class ControlProxy : ComponentProxy
	{
		/// <summary>The rectangle of something that is not on the screen.</summary>
		public static readonly Rectangle NullRectangle = Rectangle.Empty;

		/// <summary>The script method that the current mouse action records (null: none).</summary>
		protected string currentMethod;

		/// <summary>The arguments found for the point of the press.</summary>
		protected ArrayList clickArgs;

		/// <summary>The script command flags when the press was made.</summary>
		protected ScriptCommandFlags preDownState;

		public ControlProxy(NetTestDomainImplementation domain, IChannel channel, object theTestObject) : base(domain, channel, theTestObject)
		{
		}

		/// <summary>The control whose window the proxy's geometry is measured on.</summary>
		protected virtual Control GetControl()
		{
			return theTestObject as Control;
		}

		public override string GetTestObjectClassName()
		{
			return "GuiTestObject";
		}

		// ----- the control tree ---------------------------------------------------------------

		public override ProxyTestObject GetParent()
		{
			Control control = GetControl();
			return control == null ? null : domain.GetProxy(control.Parent, channel);
		}

		public override ProxyTestObject[] GetChildren()
		{
			Control control = GetControl();
			ArrayList children = new ArrayList();
			if (control != null)
				foreach (Control child in control.Controls)
				{
					ProxyTestObject proxy = domain.GetProxy(child, channel);
					if (proxy != null)
						children.Add(proxy);
				}
			return (ProxyTestObject[])children.ToArray(typeof(ProxyTestObject));
		}

		/// <summary>The proxy of the child control at the screen point <paramref name="pt"/>, or null.</summary>
		public virtual object GetChildAtPoint(Point pt)
		{
			Control control = GetControl();
			Control child = control == null ? null : control.GetChildAtPoint(control.PointToClient(pt));
			return child == null ? null : domain.GetProxy(child, channel);
		}

		// ----- geometry -----------------------------------------------------------------------

		/// <summary>The control's rectangle on the screen (window, borders included).</summary>
		public virtual Rectangle GetScreenRectangle()
		{
			Control control = GetControl();
			if (control == null)
				return NullRectangle;
			return control.Parent == null ? control.Bounds : control.Parent.RectangleToScreen(control.Bounds);
		}

		/// <summary>The control's client area, in client coordinates.</summary>
		public virtual Rectangle GetClientRectangle()
		{
			Control control = GetControl();
			return control == null ? NullRectangle : control.ClientRectangle;
		}

		/// <summary>The part of the screen rectangle that the control's ancestors do not cut off.</summary>
		public virtual Rectangle GetClippedScreenRectangle()
		{
			Rectangle rect = GetScreenRectangle();
			Control control = GetControl();
			for (Control parent = control == null ? null : control.Parent; parent != null; parent = parent.Parent)
				rect.Intersect(parent.RectangleToScreen(parent.ClientRectangle));
			return rect;
		}

		public Rectangle RectangleToScreen(Rectangle rect)
		{
			return GetControl().RectangleToScreen(rect);
		}

		public Point PointToScreen(Point pt)
		{
			return GetControl().PointToScreen(pt);
		}

		/// <summary>The centre of the client area, in client coordinates.</summary>
		public Point GetCenterPoint()
		{
			Rectangle client = GetClientRectangle();
			return new Point(client.X + client.Width / 2, client.Y + client.Height / 2);
		}

		public virtual bool IsPointInObject(Point pt)
		{
			return GetClippedScreenRectangle().Contains(pt);
		}

		public virtual bool IsEnabled()
		{
			Control control = GetControl();
			return control != null && control.Enabled;
		}

		public virtual bool IsShowing()
		{
			Control control = GetControl();
			return control != null && control.Visible;
		}

		/// <summary>Bit 1: the control is disabled; bit 2: it is not showing.</summary>
		public override ScriptCommandFlags GetScriptCommandFlags()
		{
			return new ScriptCommandFlags((IsEnabled() ? 0 : 1) | (IsShowing() ? 0 : 2));
		}

		// ----- playback -----------------------------------------------------------------------

		/// <summary>Brings the control's top-level window to the front before an action.</summary>
		protected void GetObjectReadyForAction()
		{
			Control control = GetControl();
			Control top = control == null ? null : control.TopLevelControl ?? control;
			if (top != null)
				new TopLevelWindow(top.Handle.ToInt64()).Activate();
		}

		public virtual void Click(Subitem subitem)
		{
			Click(MouseModifiers.Left(), subitem);
		}

		/// <summary>A plain control has no subitems; controls with subitems override this.</summary>
		public virtual void Click(MouseModifiers modifiers, Subitem subitem)
		{
			throw new UnsupportedSubitemException(subitem);
		}

		/// <summary>Presses the buttons at the centre of the control and releases them there.</summary>
		public virtual void Drag(MouseModifiers modifiers)
		{
			GetObjectReadyForAction();
			Point center = PointToScreen(GetCenterPoint());
			BaseChannelScreen.Drag(modifiers, center, center);
		}

		public virtual void Hover(double secondDelay)
		{
			BaseChannelScreen.Hover(secondDelay, PointToScreen(GetCenterPoint()));
		}

		// ----- playback of recorded steps at client points (GetDefaultActionArgs) ---------------

		/// <summary>The screen point of a point in the client area, the control made ready first (plays back getScreenPoint).</summary>
		public Point GetScreenPoint(Point pt)
		{
			GetObjectReadyForAction();
			return PointToScreen(pt);
		}

		public void Click(Point pt) { Click(MouseModifiers.Left(), pt); }
		public void Click(MouseModifiers modifiers, Point pt) { BaseChannelScreen.Click(modifiers, GetScreenPoint(pt)); }
		public void DoubleClick(Point pt) { DoubleClick(MouseModifiers.Left(), pt); }
		public void DoubleClick(MouseModifiers modifiers, Point pt) { BaseChannelScreen.DoubleClick(modifiers, GetScreenPoint(pt)); }
		public void NClick(int clickCount, MouseModifiers modifiers, Point pt) { BaseChannelScreen.NClick(clickCount, modifiers, GetScreenPoint(pt)); }
		public void Drag(Point pt1, Point pt2) { Drag(MouseModifiers.Left(), pt1, pt2); }
		public void Drag(MouseModifiers modifiers, Point pt1, Point pt2) { BaseChannelScreen.Drag(modifiers, GetScreenPoint(pt1), GetScreenPoint(pt2)); }
		public void NClickDrag(int clickCount, MouseModifiers modifiers, Point pt1, Point pt2) { BaseChannelScreen.NClickDrag(clickCount, modifiers, GetScreenPoint(pt1), GetScreenPoint(pt2)); }

		// The drop point of dragToScreenPoint is on the screen: the point that the recorded drop step
		// (getScreenPoint on the proxy under it) gives.
		public void DragToScreenPoint(Point pt, Point screenPt) { DragToScreenPoint(MouseModifiers.Left(), pt, screenPt); }
		public void DragToScreenPoint(MouseModifiers modifiers, Point pt, Point screenPt) { BaseChannelScreen.DragToScreenPoint(modifiers, GetScreenPoint(pt), screenPt); }
		public void NClickDragToScreenPoint(int clickCount, MouseModifiers modifiers, Point pt, Point screenPt) { BaseChannelScreen.NClickDragToScreenPoint(clickCount, modifiers, GetScreenPoint(pt), screenPt); }

		public void Hover(Point pt) { BaseChannelScreen.Hover(0, GetScreenPoint(pt)); }

		// ----- recording ----------------------------------------------------------------------

		public override void ProcessMouseEvent(IMouseActionInfo action)
		{
			currentMethod = null;
			switch (action.GetEventState())
			{
				case IMouseActionInfo.PRE_DOWN:
					if (action.GetClickCount() == 1)
						ProcessPreDownMouseEvent(action);
					break;
				case IMouseActionInfo.PRE_UP:
					if (action.GetClickCount() != 1 || action.IsDrag())
						ProcessPreUpMouseEvent(action);
					break;
				case IMouseActionInfo.HOVER:
					ProcessHoverMouseEvent(action);
					break;
			}
		}

		/// <summary>The press: records click(args at the point), with the modifiers of the last event.</summary>
		protected virtual void ProcessPreDownMouseEvent(IMouseActionInfo action)
		{
			IMouseEventInfo firstEvent = action.GetEventInfo(0);
			IMouseEventInfo lastEvent = action.GetEventInfo(action.GetEventCount() - 1);
			Point firstPoint = new Point(firstEvent.GetX(), firstEvent.GetY());
			clickArgs = GetActionArgs(firstPoint);
			SetRecordCache(clickArgs, firstPoint);
			currentMethod = "click";
			preDownState = GetScriptCommandFlags();
			SetMethodSpecification(action, currentMethod, SetClickArgs(lastEvent.GetModifiers()), preDownState);
		}

		/// <summary>The release of a multi-click or drag: nClick/nClickDrag, doubleClick or drag.</summary>
		protected virtual void ProcessPreUpMouseEvent(IMouseActionInfo action)
		{
			IMouseEventInfo firstEvent = action.GetEventInfo(0);
			IMouseEventInfo lastEvent = action.GetEventInfo(action.GetEventCount() - 1);
			int modifiers = lastEvent.GetModifiers();
			Point firstPoint = new Point(firstEvent.GetX(), firstEvent.GetY());
			Point lastPoint = new Point(lastEvent.GetX(), lastEvent.GetY());
			int clicks = action.GetClickCount();
			ArrayList args = null;
			if (clicks > 2 || (action.IsDrag() && clicks > 1))
				args = SetMultiClickAction(action, clicks, modifiers, action.IsDrag(), firstPoint, lastPoint);
			else if (clicks == 2 && !action.IsDrag())
			{
				if (clickArgs == null)
					clickArgs = GetActionArgs(firstPoint);
				args = SetClickArgs(modifiers);
				currentMethod = "doubleClick";
			}
			else if (action.IsDrag())
				args = SetDrag(action, modifiers, firstPoint, lastPoint);
			if (currentMethod != null)
				SetMethodSpecification(action, currentMethod, args, preDownState);
		}

		protected virtual void ProcessHoverMouseEvent(IMouseActionInfo action)
		{
			IMouseEventInfo firstEvent = action.GetEventInfo(0);
			preDownState = GetScriptCommandFlags();
			SetMethodSpecification(action, "hover", GetActionArgs(new Point(firstEvent.GetX(), firstEvent.GetY())), preDownState);
		}

		/// <summary>The arguments that name the screen point <paramref name="point"/> on this control: here its client point.</summary>
		protected virtual ArrayList GetActionArgs(Point point)
		{
			return GetDefaultActionArgs(point);
		}

		/// <summary>The screen point <paramref name="point"/> in client coordinates, as the only argument.</summary>
		protected virtual ArrayList GetDefaultActionArgs(Point point)
		{
			ArrayList args = new ArrayList(1);
			args.Add(GetControl().PointToClient(point));
			return args;
		}

		/// <summary>Keeps the arguments that the press at <paramref name="pt"/> found, for the release to reuse.</summary>
		protected virtual void SetRecordCache(ArrayList args, Point pt)
		{
			clickArgs = args;
		}

		/// <summary>A copy of the press's arguments.</summary>
		protected virtual ArrayList SetDownPointArgs()
		{
			return clickArgs == null ? new ArrayList() : new ArrayList(clickArgs);
		}

		/// <summary>The press's arguments, led by the modifiers unless they are none or the left button alone.</summary>
		protected ArrayList SetClickArgs(int modifiers)
		{
			ArrayList args = SetDownPointArgs();
			if (modifiers != 0 && modifiers != 1)
				args.Insert(0, new MouseModifiers(modifiers));
			return args;
		}

		/// <summary>
		/// A drag: drag(press args, release args) when both points lie on the control, else
		/// dragToScreenPoint(press args, the drop point's step); null when there is no drop step.
		/// </summary>
		protected virtual ArrayList SetDrag(IMouseActionInfo action, int modifiers, Point firstPoint, Point nthPoint)
		{
			ArrayList args = null;
			if (!IsPointInObject(firstPoint))
				return null;
			if (IsPointInObject(nthPoint))
			{
				currentMethod = "drag";
				args = SetDownPointArgs();
				if (args.Count == 0)
					args = GetDefaultActionArgs(firstPoint);
				ArrayList upArgs = GetActionArgs(nthPoint);
				args.AddRange(upArgs == null || upArgs.Count == 0 ? GetDefaultActionArgs(nthPoint) : upArgs);
			}
			else
			{
				MethodSpecification dropPoint = action.GetDropPointMethodSpecification();
				if (dropPoint == null)
					return null;
				currentMethod = "dragToScreenPoint";
				args = SetDownPointArgs();
				args.Add(dropPoint);
			}
			if (modifiers != 0 && modifiers != 1)
				args.Insert(0, new MouseModifiers(modifiers));
			return args;
		}

		/// <summary>Three or more clicks, or a drag after two: nClick, nClickDrag or nClickDragToScreenPoint(clicks, [modifiers], args).</summary>
		protected ArrayList SetMultiClickAction(IMouseActionInfo action, int clicks, int modifiers, bool isDrag, Point firstPoint, Point lastPoint)
		{
			if (!IsPointInObject(firstPoint))
				return null;
			ArrayList args;
			if (!isDrag)
			{
				currentMethod = "nClick";
				args = GetActionArgs(firstPoint);
			}
			else if (IsPointInObject(lastPoint))
			{
				currentMethod = "nClickDrag";
				args = SetDownPointArgs();
				if (args.Count == 0)
					args = GetDefaultActionArgs(firstPoint);
				args.AddRange(GetActionArgs(lastPoint));
			}
			else
			{
				currentMethod = "nClickDragToScreenPoint";
				args = SetDownPointArgs();
				args.Add(action.GetDropPointMethodSpecification());
			}
			if (modifiers != 0)
				args.Insert(0, new MouseModifiers(modifiers));
			args.Insert(0, clicks);
			return args;
		}

		/// <summary>Leaves the step <paramref name="method"/>(<paramref name="args"/>) on this proxy in the action.</summary>
		protected virtual void SetMethodSpecification(IMouseActionInfo action, string method, ArrayList args, ScriptCommandFlags flags)
		{
			object[] actionArgs = args == null ? new object[0] : args.ToArray();
			action.SetActionMethodSpecification(MethodSpecification.ProxyMethod(this, method, actionArgs, flags));
		}

		/// <summary>The step that names the screen point <paramref name="pt"/> on this control (a drop point).</summary>
		public override MethodSpecification GetMethodSpecForPoint(Point pt)
		{
			ArrayList args = GetActionArgs(pt);
			return MethodSpecification.ProxyMethod(this, "getScreenPoint", args == null ? new object[0] : args.ToArray(), GetScriptCommandFlags());
		}
	}
}
