// Stand-in for the host test tool: constants shared with the host's native PowerBuilder bridge.
namespace MelleVan.Ft.PowerBuilder
{
	public static partial class PBConstants
	{
		/// <summary>The formats in which the native bridge saves a DataWindow's data to a file.</summary>
		public enum PBNDWSaveAsType
		{
			PBN_Tab = 0,
			PBN_DataInterchangeFormat = 1
		}
	}
}
