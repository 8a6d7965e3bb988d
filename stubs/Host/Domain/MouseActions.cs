// Stand-in for the host test tool: what the recorder tells a proxy about a user's mouse action
// (its stage, its clicks, the mouse events so far), and where the proxy leaves the script step it
// makes of it. MouseActionInfo / MouseEventInfo are the host's side: whoever plays the recorder's
// part fills them and hands them to ProxyTestObject.ProcessMouseEvent.
using System.Collections.Generic;
using MelleVan.Ft.Sys;

namespace MelleVan.Ft.Domain
{
	/// <summary>One mouse event of an action: the screen point and the buttons and keys held.</summary>
	public partial interface IMouseEventInfo
	{
		int GetX();
		int GetY();
		int GetModifiers();
	}

	/// <summary>A mouse action as the recorder sees it at one of its stages.</summary>
	public abstract partial class IMouseActionInfo
	{
		// Stages of a mouse action (the value of GetEventState()).
		public const int PRE_DOWN = 1;
		public const int DOWN = 1;
		public const int PRE_UP = 2;
		public const int UP = 2;
		public const int POST_UP = 4;
		public const int HOVER = 8;

		public abstract int GetEventState();
		public abstract int GetClickCount();
		public abstract bool IsDrag();
		public abstract int GetEventCount();
		public abstract IMouseEventInfo GetEventInfo(int index);
		/// <summary>The event of the first button press.</summary>
		public abstract IMouseEventInfo GetMouseDown();
		/// <summary>The script step that the proxy made of the action (null: none yet).</summary>
		public abstract MethodSpecification GetActionMethodSpecification();
		public abstract void SetActionMethodSpecification(MethodSpecification method);
		/// <summary>For a drag onto another object: the step that names the drop point, made by that object's proxy.</summary>
		public abstract MethodSpecification GetDropPointMethodSpecification();
		/// <summary>Asks the recorder to report only the stages in <paramref name="filter"/> (a bit set).</summary>
		public abstract void SetMouseEventFilter(int filter);
	}

	/// <summary>The stages of a mouse action, as bits (the same values as IMouseActionInfo's).</summary>
	public static partial class MouseEventState
	{
		public const int MOUSE_DOWN = 1;
		public const int DOWN = 1;
		public const int MOUSE_UP = 2;
		public const int UP = 2;
		public const int POST_UP = 4;
		public const int CLICK = 4;
		public const int HOVER = 8;
		public const int DRAG = 16;
	}

	/// <summary>A mouse event held in memory.</summary>
	public partial class MouseEventInfo : IMouseEventInfo
	{
		private readonly int x;
		private readonly int y;
		private readonly int modifiers;

		public MouseEventInfo(int x, int y, int modifiers)
		{
			this.x = x;
			this.y = y;
			this.modifiers = modifiers;
		}

		public int GetX() { return x; }
		public int GetY() { return y; }
		public int GetModifiers() { return modifiers; }
	}

	/// <summary>A mouse action held in memory, at one stage; the proxy's step is kept for the caller to read.</summary>
	public partial class MouseActionInfo : IMouseActionInfo
	{
		private int eventState;
		private readonly int clickCount;
		private readonly bool drag;
		private readonly List<IMouseEventInfo> events = new List<IMouseEventInfo>();
		private MethodSpecification actionMethod;

		/// <param name="events">the mouse events so far, the first button press first</param>
		public MouseActionInfo(int eventState, int clickCount, bool drag, params IMouseEventInfo[] events)
		{
			this.eventState = eventState;
			this.clickCount = clickCount;
			this.drag = drag;
			if (events != null)
				this.events.AddRange(events);
		}

		/// <summary>Moves the action on to its next stage (the recorder calls the proxy again then).</summary>
		public void SetEventState(int eventState) { this.eventState = eventState; }

		public override int GetEventState() { return eventState; }
		public override int GetClickCount() { return clickCount; }
		public override bool IsDrag() { return drag; }
		public override int GetEventCount() { return events.Count; }
		public override IMouseEventInfo GetEventInfo(int index) { return events[index]; }
		public override IMouseEventInfo GetMouseDown() { return events.Count == 0 ? null : events[0]; }
		public override MethodSpecification GetActionMethodSpecification() { return actionMethod; }
		public override void SetActionMethodSpecification(MethodSpecification method) { actionMethod = method; }
		/// <summary>No recorder here gives a drop point's step: null.</summary>
		public override MethodSpecification GetDropPointMethodSpecification() { return null; }
		/// <summary>No recorder here sends the later stages on its own: the filter is not kept.</summary>
		public override void SetMouseEventFilter(int filter) { }
	}
}
