/*
 * Declares shared enums for units, axes, buffer sizes, scroll-action codes, data-window object
 * types, styles, bands and borders, plus the getter and setter delegate types for DataWindowItem
 * properties.
 */
using System.Drawing;
using System.Windows.Forms;
using MelleVan.Ft.Util;
using MelleVan.Ft.Log;
using MelleVan.Ft.Vp;
using MelleVan.Ft.Domain;
using MelleVan.Ft.Domain.Win;
using MelleVan.Ft.Recorder.NetRecorder;
using MelleVan.Ft.Domain.Jfc;
using MelleVan.Ft.Sys.UnmanagedLayer;
using MelleVan.Ft.Sys.Graphical;
using MelleVan.Ft.Sys.FTView;
using MelleVan.Ft.Sys.DotNetAgentLayer;
using MelleVan.Ft.Sys.Jfc;

namespace MelleVan.Ft.Domain.PBWin32
{
	/// <summary>
	/// Zero is PBUnits, so a default-initialized Units value means that unit.
	/// </summary>
	public enum Units
	{
		PBUnits = 0,
			Pixels = 1,
			MilliInch = 2,
			MIlliCentimeter = 3		
	}
	public enum PBUnitAxis
	{
		X = 0, Y = 1
	}
	/// <summary>
	/// Fixed buffer lengths, used per kind of text that is read back.
	/// </summary>
	public enum MaxBuffLen
	{
		ObjectClassName = 1024,
		HeaderbandDescribe = 1024,
		DetailBandDescribe = 5000
	}


	/// <summary>
	/// The codes run consecutively from 1400 to 1413. SCROLLACTION_FIRST shares 1400 with
	/// SCROLLACTION_LINEUP, so ToString may return either name.
	/// </summary>
	public enum ScrollAction
	{
		SCROLLACTION_FIRST 					= 1400,
		SCROLLACTION_LINEUP 				= 1400,
		SCROLLACTION_LINEDOWN 				= 1401,
		SCROLLACTION_LINELEFT 				= 1402,
		SCROLLACTION_LINERIGHT 				= 1403,
		SCROLLACTION_PAGEUP 				= 1404,
		SCROLLACTION_PAGEDOWN 				= 1405,
		SCROLLACTION_PAGELEFT 				= 1406,
		SCROLLACTION_PAGERIGHT 				= 1407,
		SCROLLACTION_HORIZSCROLLTO 			= 1408,
		SCROLLACTION_VERTSCROLLTO 			= 1409,
		SCROLLACTION_TOP 					= 1410,
		SCROLLACTION_LEFT 					= 1411,
		SCROLLACTION_BOTTOM 				= 1412,
		SCROLLACTION_RIGHT 					= 1413
	}
    
	/// <summary>
	/// Values start at 1, so default(dwObjectType) is an unnamed 0.
	/// </summary>
	public enum dwObjectType
	{
		DataWindow = 1, 
		Column = 2, 
		Bitmap = 3, 
		Graph = 4, 
		Line = 5, 
		Ellipse = 6, 
		Rectangle = 7, 
		RoundRectangle = 8, 
		Report = 9, 
		TableBlob = 10, 
		Text = 11, 
		Button = 12,
		ComputedColumn = 13
	}

	public enum DataWindowStyle
	{
		None            = 0,
		Tabular         = 1, 
		Grid            = 2, 
		FreeForm        = 3,
		Graph           = 4,
		Group           = 5,
		Label           = 6,
		Nup             = 7,
		Crosstab        = 8,
		Composite       = 9,
		TreeView        = 10,
		GridTreeView    = 11
	}

	/// <summary>
	/// No member has the value 5; casting 5 gives an unnamed BandType.
	/// </summary>
	public enum BandType
	{
		None = 0,
		Detail = 1,
		Header = 2,
		Footer = 3,
		Summary = 4,
		Trailer = 6,
		Background = 7,
		Foreground = 8,
		TreeLevel = 9
	}
	public enum DataWindowBorderStyle
	{
		None = 0,
		FixedSingle = 1,
		Fixed3D = 2,
		Sizable = 3
	}

	/// <summary>
	/// Setter and getter shapes paired per DataWindowItem property; the getter returns the value
	/// boxed as object.
	/// </summary>
	public delegate void DWItemSetPropertyDelegate(DataWindowItem obj, object propertyValue);
	public delegate object DWItemGetPropertyDelegate(DataWindowItem obj);
}
