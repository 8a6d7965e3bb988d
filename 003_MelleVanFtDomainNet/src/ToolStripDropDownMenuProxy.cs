/*
 * Proxies a ToolStripDropDownMenu and only narrows the wrapped object's type. All behavior is
 * inherited from ToolStripDropDownProxy.
 */
namespace MelleVan.Ft.Domain.Net
{
	using System.Windows.Forms;
	using vp = MelleVan.Ft.Vp;
	using impl = MelleVan.Ft.Vp.Impl;
	using sys = MelleVan.Ft.Sys;
	using params_nsp = MelleVan.Ft.Sys.Params;
	using MelleVan.Ft.Domain;
	using MelleVan.Ft.Script;
	using MelleVan.Ft.Util;
	using ZenbeRoRuntimeProxies;
	using ZenbeRoStdlibProxies;
	using string_list = MelleVan.Ft.Script.List;
	
	
	[ThreadingModel(ThreadingModel.Main)]
	public class ToolStripDropDownMenuProxy:ToolStripDropDownProxy
	{
		ToolStripDropDownMenu myTestObject = null; 
		// Local constructors
		public ToolStripDropDownMenuProxy( NetTestDomainImplementation domain, IChannel channel, object theTestObject) : base( domain, channel, theTestObject) 
		{
			// The cast throws if the wrapped object is not a ToolStripDropDownMenu. This also
			// applies when ContextMenuStripProxy passes its object through.
			myTestObject = (ToolStripDropDownMenu) theTestObject;
		}

	}
}
