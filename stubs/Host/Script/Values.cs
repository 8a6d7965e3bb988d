// Stand-in for the host test tool: script values other than subitems (actions, states, dates,
// locations inside a control, command flags, properties).
using System;

namespace MelleVan.Ft.Script
{
	/// <summary>A place on a control with a name of its own: a scroll-bar part, an edge, a thumb ...</summary>
	public partial class Location : Subitem
	{
		public const string SCROLL_UP = "SCROLL_UP";
		public const string SCROLL_DOWN = "SCROLL_DOWN";
		public const string SCROLL_LEFT = "SCROLL_LEFT";
		public const string SCROLL_RIGHT = "SCROLL_RIGHT";
		public const string SCROLL_UPBUTTON = "SCROLL_UPBUTTON";
		public const string SCROLL_DOWNBUTTON = "SCROLL_DOWNBUTTON";
		public const string SCROLL_LEFTBUTTON = "SCROLL_LEFTBUTTON";
		public const string SCROLL_RIGHTBUTTON = "SCROLL_RIGHTBUTTON";
		public const string SCROLL_VERTICAL_ELEVATOR = "SCROLL_VERTICAL_ELEVATOR";
		public const string SCROLL_HORIZONTAL_ELEVATOR = "SCROLL_HORIZONTAL_ELEVATOR";
		public const string RIGHT_EDGE = "RIGHT_EDGE";
		public const string BOTTOM_EDGE = "BOTTOM_EDGE";
		public const string THUMB = "THUMB";
		public const string PLUS_MINUS = "PLUS_MINUS";
		public const string CHECKBOX = "CHECKBOX";

		private readonly string location;

		public Location(string location)
		{
			this.location = location;
		}

		public string GetLocation()
		{
			return location;
		}

		public static Location GetRightEdge() { return new Location(RIGHT_EDGE); }
		public static Location GetBottomEdge() { return new Location(BOTTOM_EDGE); }
		public static Location GetThumb() { return new Location(THUMB); }
		public static Location GetScrollDown() { return new Location(SCROLL_DOWN); }

		public bool IsScrollLocation() { return location != null && location.StartsWith("SCROLL_", StringComparison.Ordinal); }
		public bool IsScrollUp() { return location == SCROLL_UP; }
		public bool IsScrollDown() { return location == SCROLL_DOWN; }
		public bool IsScrollLeft() { return location == SCROLL_LEFT; }
		public bool IsScrollRight() { return location == SCROLL_RIGHT; }
		public bool IsScrollUpButton() { return location == SCROLL_UPBUTTON; }
		public bool IsScrollDownButton() { return location == SCROLL_DOWNBUTTON; }
		public bool IsScrollLeftButton() { return location == SCROLL_LEFTBUTTON; }
		public bool IsScrollRightButton() { return location == SCROLL_RIGHTBUTTON; }
		public bool IsVerticalScrollElevator() { return location == SCROLL_VERTICAL_ELEVATOR; }
		public bool IsHorizontalScrollElevator() { return location == SCROLL_HORIZONTAL_ELEVATOR; }
		public bool IsRightEdge() { return location == RIGHT_EDGE; }
		public bool IsBottomEdge() { return location == BOTTOM_EDGE; }
		public bool IsThumb() { return location == THUMB; }
		public bool IsPlusMinus() { return location == PLUS_MINUS; }
		public bool IsCheckbox() { return location == CHECKBOX; }

		public override bool Equals(object obj)
		{
			Location other = obj as Location;
			return other != null && other.location == location;
		}

		public override int GetHashCode()
		{
			return location == null ? 0 : location.GetHashCode();
		}

		public override string ToString()
		{
			return "atLocation(" + location + ")";
		}
	}

	/// <summary>An action on a control that has states: check, uncheck, expand, select ...</summary>
	public partial class Action
	{
		private readonly string action;

		private Action(string action)
		{
			this.action = action;
		}

		public static Action Check() { return new Action("CHECK"); }
		public static Action Uncheck() { return new Action("UNCHECK"); }
		public static Action Undetermined() { return new Action("UNDETERMINED"); }
		public static Action Expand() { return new Action("EXPAND"); }
		public static Action Collapse() { return new Action("COLLAPSE"); }
		public static Action Select() { return new Action("SELECT"); }
		public static Action Deselect() { return new Action("DESELECT"); }

		public bool IsCheck() { return action == "CHECK"; }
		public bool IsUncheck() { return action == "UNCHECK"; }
		public bool IsUndetermined() { return action == "UNDETERMINED"; }
		public bool IsExpand() { return action == "EXPAND"; }
		public bool IsCollapse() { return action == "COLLAPSE"; }

		/// <summary>The action as a script writes it.</summary>
		public string GetActionImage()
		{
			return action;
		}

		public override bool Equals(object obj)
		{
			Action other = obj as Action;
			return other != null && other.action == action;
		}

		public override int GetHashCode()
		{
			return action.GetHashCode();
		}

		public override string ToString()
		{
			return action;
		}
	}

	/// <summary>The state of a check box, a toggle button or a radio button.</summary>
	public partial class State
	{
		public const int NOT_SPECIFIED = -1;
		public const int NOT_SELECTED = 0;
		public const int SELECTED = 1;
		public const int INDETERMINATE = 2;

		private readonly int state;

		public State(int state)
		{
			this.state = state;
		}

		private static readonly State selected = new State(SELECTED);
		private static readonly State notSelected = new State(NOT_SELECTED);
		private static readonly State indeterminate = new State(INDETERMINATE);

		/// <summary>The one instance of each state, so states compare by reference too.</summary>
		public static State Selected() { return selected; }
		public static State NotSelected() { return notSelected; }
		public static State Indeterminate() { return indeterminate; }

		public int GetState() { return state; }
		public bool IsSelected() { return state == SELECTED; }
		public bool IsNotSelected() { return state == NOT_SELECTED; }
		public bool IsIndeterminate() { return state == INDETERMINATE; }

		public override bool Equals(object obj)
		{
			State other = obj as State;
			return other != null && other.state == state;
		}

		public override int GetHashCode()
		{
			return state;
		}

		public override string ToString()
		{
			switch (state)
			{
				case SELECTED: return "State.Selected";
				case NOT_SELECTED: return "State.NotSelected";
				case INDETERMINATE: return "State.Indeterminate";
				default: return "State.NotSpecified";
			}
		}
	}

	/// <summary>A calendar date.</summary>
	public partial class Date : Subitem
	{
		private readonly int month;
		private readonly int day;
		private readonly int year;

		public Date(int month, int day, int year)
		{
			this.month = month;
			this.day = day;
			this.year = year;
		}

		public int GetMonth() { return month; }
		public int GetDay() { return day; }
		public int GetYear() { return year; }

		public override string ToString()
		{
			return month + "/" + day + "/" + year;
		}
	}

	/// <summary>The flags of a recorded script command (a bit set).</summary>
	public partial class ScriptCommandFlags
	{
		private readonly long flags;

		public ScriptCommandFlags(long flags)
		{
			this.flags = flags;
		}

		public long GetFlags()
		{
			return flags;
		}

		public override string ToString()
		{
			return "ScriptCommandFlags(" + flags + ")";
		}
	}

	/// <summary>A property name and its value (a recognition property, a data-driven property).</summary>
	public partial class Property
	{
		private readonly string name;
		private readonly object value;

		public Property(string name, object value)
		{
			this.name = name;
			this.value = value;
		}

		public string GetPropertyName()
		{
			return name;
		}

		public object GetPropertyValue()
		{
			return value;
		}

		public override string ToString()
		{
			return name + "=" + value;
		}
	}
}
