// Stand-in for the host test tool: the named events that trigger a Flex action, and their key numbers.
using System;

namespace MelleVan.Ft.Script
{
	public partial class FlexTriggerEvents
	{
		public const string MOUSE_CLICK = "Mouse Click";
		public const string LEFT_DOUBLE_CLICK = "Left Double Click";
		public const string ACCESSIBILITY_CLICK = "Accessibility Click";
		public const string ACCESSIBILITY_OPEN = "Accessibility Open";
		public const string ACCESSIBILITY_CLOSE = "Accessibility Close";

		private static readonly string[] events = { MOUSE_CLICK, LEFT_DOUBLE_CLICK, ACCESSIBILITY_CLICK, ACCESSIBILITY_OPEN, ACCESSIBILITY_CLOSE };

		/// <summary>The key number of a trigger event: its place in the list, from 1; -1 for a name that is none.</summary>
		public static int getKeyNumber(string triggerEvent)
		{
			int index = Array.IndexOf(events, triggerEvent);
			return index < 0 ? -1 : index + 1;
		}
	}
}
