// Stand-in for the host test tool: the screen, to which the host sends mouse and keyboard input.
// No input reaches a real screen here: each action is kept (what, where, with which buttons and
// keys) in an input log that a caller reads back with Screen.GetInputLog().
using System;
using System.Collections.Generic;
using MelleVan.Ft.Script;
using DrawingPoint = System.Drawing.Point;

namespace MelleVan.Ft.Sys.Graphical
{
	/// <summary>One input action that the host sent to the screen.</summary>
	public partial class InputEvent
	{
		/// <summary>What sent it: "Screen", "BaseChannelScreen", "TopLevelWindow" or "LLMouseEvent".</summary>
		public string Source { get; private set; }
		/// <summary>The action: click, doubleClick, nClick, drag, nClickDrag, dragToScreenPoint, nClickDragToScreenPoint, mouseMove, hover, mouseDown, mouseUp, keyEmit, keyEmitUninterpreted, clickDisabled, activate, resize, maximize, minimize, restore.</summary>
		public string Action { get; private set; }
		/// <summary>The screen points, in order (for a drag: from, to).</summary>
		public DrawingPoint[] Points { get; private set; }
		/// <summary>The mouse buttons and keys held (MouseModifiers bits), or 0.</summary>
		public int Modifiers { get; private set; }
		public int ClickCount { get; private set; }
		/// <summary>The keys typed (keyEmit), or null.</summary>
		public string Keys { get; private set; }
		/// <summary>The window it went to (keyboard and window actions), or 0.</summary>
		public long Window { get; private set; }
		/// <summary>Other numbers of the action: a hover's delay in seconds, a resize's width and height ...</summary>
		public double[] Values { get; private set; }
		/// <summary>A flag of the action (e.g. an nClick's "come back"), or false.</summary>
		public bool Flag { get; private set; }

		public InputEvent(string source, string action, DrawingPoint[] points, MouseModifiers modifiers, int clickCount, string keys, long window, double[] values, bool flag)
		{
			Source = source;
			Action = action;
			Points = points ?? new DrawingPoint[0];
			Modifiers = modifiers == null ? 0 : modifiers.GetBitmap();
			ClickCount = clickCount;
			Keys = keys;
			Window = window;
			Values = values ?? new double[0];
			Flag = flag;
		}

		public override string ToString()
		{
			List<string> parts = new List<string>();
			if (Modifiers != 0)
				parts.Add(new MouseModifiers(Modifiers).ToString());
			if (ClickCount > 0)
				parts.Add("clicks=" + ClickCount);
			foreach (DrawingPoint point in Points)
				parts.Add("(" + point.X + "," + point.Y + ")");
			if (Keys != null)
				parts.Add("\"" + Keys + "\"");
			if (Window != 0)
				parts.Add("window=" + Window);
			foreach (double value in Values)
				parts.Add(value.ToString(System.Globalization.CultureInfo.InvariantCulture));
			if (Flag)
				parts.Add("flag");
			return Source + "." + Action + "(" + string.Join(", ", parts) + ")";
		}
	}

	/// <summary>The screen. Every action is kept in the input log, not sent.</summary>
	public partial class Screen
	{
		private static readonly Screen screen = new Screen();
		private static readonly List<InputEvent> log = new List<InputEvent>();

		public static Screen Get()
		{
			return screen;
		}

		/// <summary>The input sent so far, oldest first.</summary>
		public static InputEvent[] GetInputLog()
		{
			lock (log)
				return log.ToArray();
		}

		public static void ClearInputLog()
		{
			lock (log)
				log.Clear();
		}

		public static void Record(InputEvent inputEvent)
		{
			lock (log)
				log.Add(inputEvent);
		}

		public static void Record(string source, string action, MouseModifiers modifiers, int clickCount, params DrawingPoint[] points)
		{
			Record(new InputEvent(source, action, points, modifiers, clickCount, null, 0, null, false));
		}

		public void Click(DrawingPoint pt) { Click(MouseModifiers.Left(), pt); }
		public void Click(MouseModifiers modifiers, DrawingPoint pt) { Record("Screen", "click", modifiers, 1, pt); }
		public void DoubleClick(MouseModifiers modifiers, DrawingPoint pt) { Record("Screen", "doubleClick", modifiers, 2, pt); }
		public void NClick(int clickCount, MouseModifiers modifiers, DrawingPoint pt) { Record("Screen", "nClick", modifiers, clickCount, pt); }

		public void NClick(int clickCount, MouseModifiers modifiers, DrawingPoint pt, bool comeBack)
		{
			Record(new InputEvent("Screen", "nClick", new DrawingPoint[] { pt }, modifiers, clickCount, null, 0, null, comeBack));
		}

		public void Drag(MouseModifiers modifiers, DrawingPoint from, DrawingPoint to) { Record("Screen", "drag", modifiers, 1, from, to); }

		/// <summary>The window at a screen point: there are no native windows here, so 0.</summary>
		public long WindowFromPoint(Point pt)
		{
			return Win32Layer.WindowFromPoint(pt).ToInt64();
		}
	}

	/// <summary>A low-level input event that the host can send to the screen.</summary>
	public abstract partial class Event
	{
		/// <summary>Sends the event (here: into the screen's input log).</summary>
		public abstract void Emit();
	}

	/// <summary>A low-level mouse event: 1 button down, 2 button up; the buttons and keys as MouseModifiers bits.</summary>
	public partial class LLMouseEvent : Event
	{
		public const int DOWN = 1;
		public const int UP = 2;

		private readonly int type;
		private readonly int modifiers;
		private readonly DrawingPoint point;

		public LLMouseEvent(int type, int modifiers, DrawingPoint point)
		{
			this.type = type;
			this.modifiers = modifiers;
			this.point = point;
		}

		public override void Emit()
		{
			string action = type == DOWN ? "mouseDown" : type == UP ? "mouseUp" : "mouseMove";
			Screen.Record("LLMouseEvent", action, new MouseModifiers(modifiers), 0, point);
		}
	}

	/// <summary>A point of the host's system layer (screen coordinates).</summary>
	public partial struct Point
	{
		public int x;
		public int y;

		public Point(int x, int y)
		{
			this.x = x;
			this.y = y;
		}

		public override string ToString()
		{
			return "(" + x + "," + y + ")";
		}
	}

	/// <summary>A rectangle of the host's system layer, by its edges.</summary>
	public partial struct Rect
	{
		public int left;
		public int top;
		public int right;
		public int bottom;
	}
}
