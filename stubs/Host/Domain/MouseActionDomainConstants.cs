// Stand-in for the host test tool: the stages of a mouse action under the names of the host's
// mouse-action domain interface. The stages the recorder reports have the values of
// IMouseActionInfo (pre-down 1, pre-up 2, post-up 4, hover 8); the button-down stage after the
// pre-down one has a value of its own, and the stand-in's recorder does not report it.
namespace MelleVan.Ft.Domain
{
	public enum IMouseActionDomainConstants
	{
		EVENTSTATE_PRE_DOWN = IMouseActionInfo.PRE_DOWN,
		EVENTSTATE_PRE_UP = IMouseActionInfo.PRE_UP,
		EVENTSTATE_UP = IMouseActionInfo.POST_UP,
		EVENTSTATE_HOVER = IMouseActionInfo.HOVER,
		EVENTSTATE_DOWN = 16
	}
}
