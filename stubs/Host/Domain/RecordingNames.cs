// Stand-in for the host test tool: the names of standard recognition properties, and the stages
// of a recorded mouse action as the proxies name them (the first three are IMouseActionInfo's).
using MelleVan.Ft.Script;

namespace MelleVan.Ft.Domain
{
	public static partial class PropertyNames
	{
		public const string PROPERTY_NAME = ".name";
		public const string PROPERTY_CLASS = ".class";
		public const string PROPERTY_CLASSINDEX = ".classIndex";
	}

	public static partial class AbstractProxyTestObject
	{
		public const int PREDOWN_EVENT = IMouseActionInfo.PRE_DOWN;
		public const int UP_EVENT = IMouseActionInfo.PRE_UP;
		public const int POSTUP_EVENT = IMouseActionInfo.POST_UP;
		/// <summary>After the button went down.</summary>
		public const int DOWN_EVENT = 16;
		public const int CLICK_EVENT = 32;

		// The keys held during a mouse event (IMouseEventInfo.GetModifiers()).
		public const int NO_KEY = 0;
		public const int SHIFT_KEY = MouseModifiers.SHIFT;
	}

	/// <summary>Stages for IMouseActionInfo.SetMouseEventFilter.</summary>
	public static partial class RecordedMidLevelEvents
	{
		public const int POSTDOWN_EVENT = AbstractProxyTestObject.DOWN_EVENT;
		public const int POSTDOWN_ALTERNATE_EVENT = 64;
	}
}
