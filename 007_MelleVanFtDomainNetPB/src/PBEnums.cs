/*
 * Declares integer-backed enumerations for axes, data window bands, data window styles and save-as
 * file formats; every member has an explicit numeric value.
 */
namespace MelleVan.Ft.Domain.Net.PB
{
	public enum Axis
	{
		X = 0,
		Y = 1,
	}

	public enum BandType
	{
		None = 0,
		Detail = 1,
		Header = 2,
		Footer = 3,
		Summary = 4,
		/// <summary>
		/// Band values skip 5, so members cannot be treated as a contiguous range.
		/// </summary>
		Trailer = 6,
		Background = 7,
		Foreground = 8,
		TreeLevel = 9,
	}

	public enum DataWindowStyle
	{
		None = 0,
		Tabular = 1,
		Grid = 2,
		FreeForm = 3,
		Graph = 4,
		Group = 5,
		Label = 6,
		Nup = 7,
		Crosstab = 8,
		Composite = 9,
		TreeView = 10,
		GridTreeView = 11,
	}

	public enum FileSaveAsType
	{
		Text = 2,
		Csv = 3,
		SqlInsert = 10,
		Clipboard = 11,
		PSReport = 12,
		HtmlTable = 14,
		Xml = 17,
		Pdf = 19,
		Excel = 20,
		EnhancedMetaFile = 21,
		Rtf = 22,
		Html = 23,
		Doc = 24,
	}
}
