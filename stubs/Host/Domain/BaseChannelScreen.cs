// Stand-in for the host test tool: the screen as seen from the host's base channel. Like Screen,
// it sends nothing: every action goes to the screen's input log (Screen.GetInputLog()).
using MelleVan.Ft.Script;
using MelleVan.Ft.Sys.Graphical;
using DrawingPoint = System.Drawing.Point;

namespace MelleVan.Ft.Domain
{
	/// <summary>The screen as seen from the host's base channel (the same input log as Screen).</summary>
	public static partial class BaseChannelScreen
	{
		private const string SOURCE = "BaseChannelScreen";

		public static void Click(MouseModifiers modifiers, DrawingPoint pt) { Screen.Record(SOURCE, "click", modifiers, 1, pt); }
		public static void DoubleClick(MouseModifiers modifiers, DrawingPoint pt) { Screen.Record(SOURCE, "doubleClick", modifiers, 2, pt); }
		public static void NClick(int clickCount, MouseModifiers modifiers, DrawingPoint pt) { Screen.Record(SOURCE, "nClick", modifiers, clickCount, pt); }

		public static void NClick(int clickCount, MouseModifiers modifiers, DrawingPoint pt, bool comeBack)
		{
			Screen.Record(new InputEvent(SOURCE, "nClick", new DrawingPoint[] { pt }, modifiers, clickCount, null, 0, null, comeBack));
		}

		public static void Drag(MouseModifiers modifiers, DrawingPoint from, DrawingPoint to) { Screen.Record(SOURCE, "drag", modifiers, 1, from, to); }

		/// <summary>A drag from one object onto another (the objects are not needed to send it).</summary>
		public static void Drag(MouseModifiers modifiers, DrawingPoint from, DrawingPoint to, object dragSource, object dropTarget)
		{
			Screen.Record(SOURCE, "drag", modifiers, 1, from, to);
		}

		public static void NClickDrag(int clickCount, MouseModifiers modifiers, DrawingPoint from, DrawingPoint to) { Screen.Record(SOURCE, "nClickDrag", modifiers, clickCount, from, to); }
		public static void DragToScreenPoint(MouseModifiers modifiers, DrawingPoint from, DrawingPoint to) { Screen.Record(SOURCE, "dragToScreenPoint", modifiers, 1, from, to); }
		public static void NClickDragToScreenPoint(int clickCount, MouseModifiers modifiers, DrawingPoint from, DrawingPoint to) { Screen.Record(SOURCE, "nClickDragToScreenPoint", modifiers, clickCount, from, to); }
		public static void MouseMove(MouseModifiers modifiers, DrawingPoint pt) { Screen.Record(SOURCE, "mouseMove", modifiers, 0, pt); }

		public static void Hover(double secondDelay, DrawingPoint pt)
		{
			Screen.Record(new InputEvent(SOURCE, "hover", new DrawingPoint[] { pt }, null, 0, null, 0, new double[] { secondDelay }, false));
		}
	}
}
