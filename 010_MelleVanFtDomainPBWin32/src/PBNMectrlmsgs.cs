namespace MelleVan.Ft.Domain.PBWin32
{
	/// <summary>
	/// The scroll steps that playback of a scroll location asks of the native scroll action: by a
	/// pixel (line) or a page sideways, by a row up or down. They take the ScrollAction codes that
	/// the same native call takes for paging.
	/// </summary>
	public enum PBNMectrlmsgs
	{
		PBM_NEXTPIXEL = (int)ScrollAction.SCROLLACTION_LINERIGHT,
		PBM_PREVPIXEL = (int)ScrollAction.SCROLLACTION_LINELEFT,
		PBM_NEXTPAGE = (int)ScrollAction.SCROLLACTION_PAGERIGHT,
		PBM_PREVPAGE = (int)ScrollAction.SCROLLACTION_PAGELEFT,
		PBM_NEXTROW = (int)ScrollAction.SCROLLACTION_LINEDOWN,
		PBM_PREVROW = (int)ScrollAction.SCROLLACTION_LINEUP
	}
}
