/*
 * Holds extra results for subitem lookups. One class records the ToolStrip component that matched,
 * along with a flag for whether the subitem was handled as a drop-down. A second class is an empty
 * specialization of DataGridSubitemInfo.
 */
namespace MelleVan.Ft.Domain.Net
{
	using Component = System.ComponentModel.Component;
	using MelleVan.Ft.Domain;
	using MelleVan.Ft.Vp;

	
	public class TopLeftHeaderSubitemInfo:DataGridSubitemInfo
	{
		public TopLeftHeaderSubitemInfo() : base()
		{
		}
	}
	
	public class ToolStripSubItemInfo : SubitemInfo
	{
		private Component component = null;
		/// <summary>
		/// Backing field for SubItemHandled. It starts false.
		/// </summary>
		bool subitemType = false ; 
		public ToolStripSubItemInfo():base()
		{
		}
		public Component GetNetControl()
		{
			// Returns null until SetNetControl is called. FindSubitem_old also stores null when no
			// item matched.
			return component;
		}
		
		/// <summary>
		/// Weather the sub item found is one of 
		/// ToolStripDropDown | ToolStripDropDownMenu
		/// Yes(true) , No(false).
		/// </summary>
		public bool SubItemHandled
		{
			get
			{
				return subitemType ;
			}
			set
			{
				subitemType = value ;
			}
		}

		public void SetNetControl(Component component)
		{
			this.component = component;
		}
	}
}
