// Stand-in for the host test tool: interfaces that mark what a proxy's control can do, as the
// script side sees it (text, selection, a top-level window, a frame ...).
namespace MelleVan.Ft.Object.Interfaces
{
	/// <summary>A proxy of a top-level window.</summary>
	public partial interface ITopWindow
	{
		/// <summary>Brings the window to the front.</summary>
		void Activate();
	}

	/// <summary>A proxy of a window frame (title bar, borders).</summary>
	public partial interface IFrame
	{
	}

	/// <summary>A proxy of a control that holds text.</summary>
	public partial interface IText
	{
	}

	/// <summary>A proxy of a control that selects among items.</summary>
	public partial interface ISelect
	{
	}

	/// <summary>A proxy of a control that takes a click at a position (a slider ...).</summary>
	public partial interface IClickTo
	{
	}

	/// <summary>A proxy of a GUI control with subitems.</summary>
	public partial interface IGraphicalSubitem
	{
	}
}
