// Stand-in for the PowerBuilder .NET runtime: the enums whose values part 007 reads or passes.
// The numbers are those of 007's own copies (PBEnums.cs), so a value boxed here unboxes there.
namespace Sybase.DataWindow
{
	/// <summary>
	/// Axis of a unit/pixel conversion.
	/// </summary>
	public enum Axis
	{
		X = 0,
		Y = 1,
	}

	/// <summary>
	/// Band of the object under the pointer.
	/// </summary>
	public enum BandType
	{
		None = 0,
		Detail = 1,
		Header = 2,
		Background = 7,
	}

	/// <summary>
	/// Presentation style of a DataWindow. The stand-in lays every style out as a table.
	/// </summary>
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

	/// <summary>
	/// File format of SaveAs. The stand-in writes Text (tab-separated) only.
	/// </summary>
	public enum FileSaveAsType
	{
		Text = 2,
	}
}
