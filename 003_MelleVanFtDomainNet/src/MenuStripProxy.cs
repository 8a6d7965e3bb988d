/*
 * Exposes a MenuStrip as a menu bar and turns its item hierarchy into a test-data tree.
 * GetTestData picks a tree kind by key and calls GetRootNodes, which asks the domain for one
 * ToolStripItemProxy per top-level item. GetNode then recurses through each proxy's GetChildren,
 * copying text, mnemonic, accelerator, check and selection state into TestDataMenu nodes linked to
 * their parents. GetTestDataTypes advertises only the "menu" key, but GetTestData also accepts
 * "extendedMenu". The "extendedMenu" tree adds each item's property set to every node.
 */
namespace MelleVan.Ft.Domain.Net
{
	using System.Windows.Forms;
	using System.Collections;
	using System.Reflection;
	using State = MelleVan.Ft.Script.State;
	using vp = MelleVan.Ft.Vp;
	using impl = MelleVan.Ft.Vp.Impl;
	using sys = MelleVan.Ft.Sys;
	using Sys.Graphical;
	using params_nsp = MelleVan.Ft.Sys.Params;
	using MelleVan.Ft.Domain;
	using MelleVan.Ft.Script;
	using MelleVan.Ft.Util;
	using ZenbeRoRuntimeProxies;
	using ZenbeRoStdlibProxies;
	using string_list = MelleVan.Ft.Script.List;
	
	[ThreadingModel(ThreadingModel.Main)]
	public class MenuStripProxy : ToolStripProxy
	{
		/// <summary>
		/// Key for the plain menu tree, without item properties.
		/// </summary>
		protected const string TESTDATA_MENU = "menu";
		protected const string TESTDATA_MENU_DESCRIPTION = "net.whidbey.menustrip.datavp_menu";
		
		/// <summary>
		/// Key for the tree whose nodes also carry each item's property set.
		/// </summary>
		protected const string TESTDATA_PROPERTIES = "extendedMenu";
		protected const string TESTDATA_PROPERTIES_DESCRIPTION = "net.whidbey.menustrip.datavp_extendedMenu";
		
		private MenuStrip myTestObject = null; 
		
		// Local constructors
		public MenuStripProxy(NetTestDomainImplementation domain,IChannel channel , object theTestObject):base(domain , channel , theTestObject)
		{
			this.myTestObject = (MenuStrip) theTestObject;
		}

		public override string GetRole()
		{
			return "MenuBar";
		}

		public override Hashtable GetTestDataTypes()
		{
			Hashtable td = new sys.HashtableEx();
			td.Add(TESTDATA_MENU, TESTDATA_MENU_DESCRIPTION);
			return td;
		}


		/// <summary>
		/// Builds one root node for each top-level item. The cast assumes every item's proxy is a
		/// ToolStripItemProxy and throws otherwise.
		/// </summary>
		protected virtual vp.ITestDataTreeNodes GetRootNodes( bool includeProperties)
		{
			// The array has one slot per top-level item, so a strip with no items yields an empty
			// tree.
			vp.ITestDataTreeNode[] rootTds = new impl.TestDataTreeNode[myTestObject.Items.Count];

			for (int i = 0; i < myTestObject.Items.Count; i++)
			{
				ToolStripItemProxy toolStripItemProxy = (ToolStripItemProxy)domain.GetProxy(myTestObject.Items[i], channel );
				rootTds[i] = GetNode(toolStripItemProxy, null, includeProperties);
			}
			
			return new impl.TestDataTreeNodes(rootTds);
		}

		/// <summary>
		/// Builds the node for one item and then recurses into its children, passing the new node
		/// as their parent. Every node is left unmasked.
		/// </summary>
		protected vp.ITestDataTreeNode GetNode(ToolStripItemProxy item,vp.ITestDataTreeNode parent,bool includeProperties)
		{
			impl.TestDataMenu  testDataMenu = new impl.TestDataMenu(item.GetItemText() );
			int mnemonic = item.GetMnemonic();
			// A mnemonic of 0 means there is none, so nothing is set on the node.
			if ( mnemonic != 0)
			{
				testDataMenu.SetMnemonic(mnemonic.ToString());
			}
			string accelerator = item.GetShortcutKey();
			// Items without a shortcut report an empty string, and that case is skipped.
			// ToolStripMenuItemProxy.GetShortcutKey turns null into empty, so Length can be read
			// directly.
			if (accelerator.Length > 0)
			{
				testDataMenu.SetAccelerator(accelerator);
			}
			
			testDataMenu.SetRadioMenuItem( item.IsRadioCheck());
			testDataMenu.SetSelected(item.IsSelected());

			if (includeProperties)
				testDataMenu.SetProperty("properties" , new impl.MaskedPropertySet( item.GetProperties() , false), false);
			vp.ITestDataTreeNode tdTreeNode = new impl.TestDataTreeNode(testDataMenu);
			// Only root nodes are built with a null parent.
			if ( parent != null ) //parent is null for root menu
				tdTreeNode.SetParent(parent);
			tdTreeNode.SetMasked(false);
			ArrayList children = new ArrayList(20);
			ProxyTestObject[] childrenOfItem = item.GetChildren();
			// GetChildren returns null, not an empty array, when an item has no drop-down items,
			// so this check is needed. Each child cast throws if the child's proxy is not a
			// ToolStripItemProxy.
			if ( childrenOfItem != null)
			{			
				for (int i = 0; i< (childrenOfItem.Length) ; i++)
				{
					children.Add(GetNode((ToolStripItemProxy)childrenOfItem[i] ,tdTreeNode ,includeProperties)) ;
				}
			}
			int noOfChildren = children.Count ;
			// SetChildren is called only when there is at least one child, so leaf nodes never get
			// a children array.
			if (noOfChildren > 0)
			{
				vp.ITestDataTreeNode[] tdNodeChildren = new impl.TestDataTreeNode[noOfChildren];
				for (int i = 0;i < noOfChildren  ;i++ )
					tdNodeChildren[i] = (vp.ITestDataTreeNode) children[i];

				tdTreeNode.SetChildren(tdNodeChildren);
			}
			
			return tdTreeNode;
			
		}

		public override vp.ITestData GetTestData(string testDataType)
		{
			vp.ITestData td = null;
			switch (testDataType)
			{
				case TESTDATA_MENU:
					td = new impl.TestDataTree(GetRootNodes(false));
					break;
				case TESTDATA_PROPERTIES:
					td = new impl.TestDataTree(GetRootNodes(true));
					break;
				default:
					// Any other key goes to ToolStripProxy.
					td = base.GetTestData(testDataType);
					break;
			}
			return td;
		}
		
	}
}
