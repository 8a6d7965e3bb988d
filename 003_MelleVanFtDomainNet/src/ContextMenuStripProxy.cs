/*
 * Wraps a ContextMenuStrip for the test domain. It reports the role "PopupMenu" and an empty
 * recognition-property table. Everything else comes from ToolStripDropDownMenuProxy.
 */
namespace MelleVan.Ft.Domain.Net
{
	using System.Collections;
	using System.Windows.Forms;
	using vp = MelleVan.Ft.Vp;
	using impl = MelleVan.Ft.Vp.Impl;
	using sys = MelleVan.Ft.Sys;
	using params_nsp = MelleVan.Ft.Sys.Params;
	using MelleVan.Ft.Domain;
	using MelleVan.Ft.Script;
	using string_list = MelleVan.Ft.Script.List;

	[ThreadingModel(ThreadingModel.Main)]
	public class ContextMenuStripProxy: ToolStripDropDownMenuProxy
	{
		ContextMenuStrip myTestObject = null; 
		
		// Local constructors
		public ContextMenuStripProxy( NetTestDomainImplementation domain, IChannel channel, object theTestObject) : base( domain, channel, theTestObject) 
		{
			// The cast throws InvalidCastException if the wrapped object is not a
			// ContextMenuStrip.
			myTestObject = (ContextMenuStrip) theTestObject;
		}

		public override string GetRole()
		{
			return "PopupMenu";
		}

		public override Hashtable GetRecognitionProperties()
		{
			// No entries are added, so callers receive an empty table with no recognition
			// properties.
			Hashtable recProps = new sys.HashtableEx(10);

			return recProps;
		}
		
	}
}
