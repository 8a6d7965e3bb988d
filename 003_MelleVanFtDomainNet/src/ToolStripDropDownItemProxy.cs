/*
 * Proxies a ToolStripDropDownItem, meaning an item that can open a drop-down. Its children are
 * domain proxies for the items in that drop-down. The same list serves as its mappable children.
 */
namespace MelleVan.Ft.Domain.Net
{
	using System.Windows.Forms;
	using State = MelleVan.Ft.Script.State;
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
	
	// Public class methods
	/// <summary>
	/// Summary description for ToolStripDropDownItemProxy.
	/// </summary>
	[ThreadingModel(ThreadingModel.Main)]
	public class ToolStripDropDownItemProxy: ToolStripItemProxy
	{
		
		private ToolStripDropDownItem myTestObject = null; 

		// Local constructors
		public ToolStripDropDownItemProxy(NetTestDomainImplementation domain,IChannel channel , object theTestObject):base(domain , channel , theTestObject)
		{
			this.myTestObject = (ToolStripDropDownItem) theTestObject;
		}

		/// <summary>
		/// Mapping uses exactly the same list as GetChildren, including the null case.
		/// </summary>
		public override ProxyTestObject[] GetMappableChildren()
		{
			return GetChildren();
		}

		public override ProxyTestObject[] GetChildren()
		{
			ProxyTestObject[] retVal = null ;
			// When the item has no drop-down items, the result is null rather than an empty array.
			// Callers such as MenuStripProxy.GetNode check for null.
			if(myTestObject.HasDropDownItems)
			{
				ToolStripItemCollection dropDownItems = myTestObject.DropDownItems;
				retVal = new ProxyTestObject[dropDownItems.Count];
				for(int loop=0;loop<dropDownItems.Count;loop++)
				{
					// Child proxies keep the drop-down's own item order.
					retVal[loop] = domain.GetProxy(dropDownItems[loop] , channel);
				}
			}			
			return retVal;
		}
	}
}
