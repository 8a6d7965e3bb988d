/*
 * Exposes a Siebel menu to the test framework. It answers property and state queries, and it
 * forwards Select, IsExists, IsEnabled and name lookups to the provider using the wrapper object's
 * ODS. Recorded calls pass through GetMethodSpecification, which parses the menu path string into
 * a script List with ConvertStringToList. The public methods later rebuild the request string with
 * ConvertListToString, so these two must stay inverse to each other. GetTestData asks the CAS info
 * provider for the menu's data and merges each string cell into a tree through AddNodesToTree and
 * AddNodeToTree.
 */
using System;
using System.Drawing;
using System.Collections;
using MelleVan.Ft.Sys;
using MelleVan.Ft.Script;
using MelleVan.Ft.Util;
using MelleVan.Ft.Vp;
using MelleVan.Ft.Vp.Impl;

namespace MelleVan.Ft.Domain.Siebel
{
	public class SiebMenuProxy : SiebelObjectProxy
	{
		protected const string				TESTDATA_MENU		= "menu";
		protected readonly string			TESTDATA_MENU_DESCRIPTION		= MelleVan.Ft.Util.Message.Fmt("siebel.menu.datavp_menuhierarcy");

		public SiebMenuProxy(SiebelTestDomainImplementation domain, IChannel channel, object theObject) 
			: base(domain, channel, theObject)
		{
			Log("SiebMenuProxy created:"+GetObjectClassName());
		}

		public override string GetTestObjectClassName()
		{
			return SIEBMENUOBJECT_CLASSNAME;
		}

		public override string GetRole()
		{
			return "Menu";
		}
		/// <summary>
		/// A menu as a whole is always reported enabled and showing; per-item state goes through
		/// IsEnabled(Subitem).
		/// </summary>
		public override bool IsEnabled()
		{
			return true;
		}
		public override bool IsShowing()
		{
			return true;
		}

		public override System.Collections.Hashtable GetTestDataTypes()
		{
			System.Collections.Hashtable hashtable 
				= new HashtableEx();
			hashtable.Add(TESTDATA_MENU,			TESTDATA_MENU_DESCRIPTION			);
			return hashtable;
		}

		/// <summary>
		/// testDataType is only logged; every call builds the menu hierarchy whatever type was
		/// asked for.
		/// </summary>
		public override ITestData GetTestData(string testDataType)
		{
			Log("GetTestData - "+testDataType);

			SiebelWrapperObject testObject = theTestObject as SiebelWrapperObject;
			if ( testObject == null ) 
			{
				return null;
			}
			string ods = testObject.ODS;

			ITestData testData = null;

			// Each row of GetDataMethods sends the same GetData request and builds a fresh tree,
			// and testData is overwritten on each pass, so the last pass decides the result; no
			// rows leaves it null.
			string[,]	getDataMethods	= GetDataMethods();
			
			for ( int i = 0; i <= getDataMethods.GetUpperBound(0); i++ ) 
			{
				object	dataReturned	= null;
				string	error			= null;
				int		ret				= -1;

				// Cells are read only when the return code is success and the error text is null
				// or empty.
				ret = SiebelInfoProviderHelper.GetSiebelCASInfoProvider().Submit(ods, "GetData", null, out dataReturned, out error);
				
				ArrayList listOfItems			= new ArrayList();
				TestDataTreeNode theTree		= new TestDataTreeNode(null);
				if	( (ret == (int)CASErrorCodes.CAS_SUCCESS)	&&
					((error == string.Empty)	||
					(error == null))	)
				{
					if ( dataReturned != null ) 
					{
						object[,] multiCol = dataReturned as object [,];

						object[] tempStringArray=new object[multiCol.GetUpperBound(1)+1];

						// The array is walked row by row from its lower bounds, so cell [0,0] is
						// merged into the tree before [0,1] and [1,0].
						for(int k=multiCol.GetLowerBound(0);k< multiCol.GetUpperBound(0)+1;k++)
						{
							for(int j=multiCol.GetLowerBound(1);j<multiCol.GetUpperBound(1)+1; j++)
							{
								// A cell that is not a string is skipped.
								string cell = multiCol[k,j] as string;
								if ( cell != null )
									AddNodesToTree(theTree, cell);
							}					
						}
					}				
				}
				// A root that gained no children yields empty text data instead of an empty tree.
				if( theTree.GetChildren() != null)
				{
					TestDataTree treeData			= new TestDataTree(new TestDataTreeNodes(theTree.GetChildren() as TestDataTreeNode[]));
					testData	= treeData;
				}
				else
				{
					testData						= new TestDataText("");
				}
			}
			return testData;
		}
	
	/* this function will take node data of type "txt1/txt2\\txt3-txt4\\txt5\\txt6-txt7" 
	   and  changes into tree    txt1 - txt2 - txt3 - txt4 - txt5 - txt6
									{/n}           -  txt7
	 */
		private void AddNodeToTree(TestDataTreeNode root, System.Array nodesString, int level)
		{
			// Walks from root along the first level names, reusing a child whose text matches and
			// otherwise appending one, so shared prefixes merge. Example: names File, Open at
			// level 2 under a root holding only File add Open beneath that File node.
			ITestDataTreeNode	node	= root;
			for(int i=0;i<level;i++)
			{
				bool	childExists		= false;
				for (int j=0; j<node.GetChildCount(); j++)
				{
					string	menuString	=	nodesString.GetValue(i) as string;
					try
					{
						string	temp	=	((node as TestDataTreeNode).GetChild(j).GetNode() as string);
						if(temp.CompareTo(menuString) == 0)
						{
							childExists	= true;
							node	= (node as TestDataTreeNode).GetChild(j);
							break;
						}
					}
					catch(Exception ex)
					{	
						string exception = ex.Message;
						continue;
					}
				}
				if(!childExists)
				{
					// Children live in a fixed array, so adding one copies the old array into one
					// a slot larger, sets it back on the node and gives the new child node as
					// parent.
					TestDataTreeNode[]	temp = new TestDataTreeNode [node.GetChildCount()+1];
					ITestDataTreeNode[]	nodeChildren	=	node.GetChildren();
					int	k = 0;
					for(k = 0;k < node.GetChildCount();k++)
					{
						temp[k]	= nodeChildren[k] as TestDataTreeNode;
					}
					temp[k]		= new TestDataTreeNode(node);
					temp[k].SetNode( (nodesString.GetValue(i) as string).Trim());
					node.SetChildren(temp);
					node	= temp[k];
				}
			}
		}

		/// <summary>
		/// This function takes node data of type
		/// "txt1/txt2\\txt3-txt4\\txt5\\txt6-txt7" and splits the words and calls
		/// AddNodeToTree function
		/// </summary>
		/// <param name="root">node data</param>
		/// <param name="nodeString">At Present the nodes are of the type
		/// "txt1/txt2\\txt3-txt4\\txt5\\txt6-txt7" </param>
		private void AddNodesToTree(TestDataTreeNode root, string nodeString)
		{
			string			clipString	= nodeString;
			// Splits on a single backslash, then each piece on hyphens, trimming and keeping each
			// name once in first-seen order. Example: File, a backslash, then File - Open gives
			// File, File, Open, which collapses to File, Open.
			string[]		menus		= clipString.Split('\\');
			ArrayList		arr			= new ArrayList();
			for(int i=0;i<menus.Length;i++)
			{
				string		tempString	= menus[i];
				string[]	subtrees	= tempString.Split('-');
				for(int j=0;j<subtrees.Length;j++)
				{
					if(!arr.Contains(subtrees[j].Trim()))
					{
						arr.Add(subtrees[j].Trim());
					}
				}
			}
			// Every call passes the whole name array with a growing level, so the path grows one
			// node at a time into a single chain root, File, Open.
			for(int i=0;i<arr.Count;i++)
			{
				AddNodeToTree(root,arr.ToArray(typeof(string)), i+1);
			}
		}

		/// <summary>
		/// This function returns the children data of the node
		/// </summary>
		/// <param name="root">contains node data</param>
		private TestDataTreeNode populateNodeData(TestDataTreeNode root, string treeOds, string position, bool checkForExistance)
		{
			// Positions are dotted one-based paths: child i of position 1.3 is queried as 1.3.i.
			object[] NTParams	= new object[1];
			NTParams[0]			= position;

			// When asked, a null or false IsExists answer returns null before root is touched.
			if (checkForExistance == true)
			{
				string method		= "IsExists";
				object argsReturned= null;
				string error		= null;

				SiebelInfoProviderHelper.GetSiebelCASInfoProvider().Submit(treeOds, method, NTParams, out argsReturned, out error);

				if ( argsReturned == null || (bool)argsReturned == false )
				{
					return null;
				}
			}
			
			string m= "GetRepositoryNameByIndex";
			object argRetn;
			string e;
			SiebelInfoProviderHelper.GetSiebelCASInfoProvider().Submit(treeOds, m, NTParams, out argRetn, out e);
			if(root != null)
			{
				root.SetNode((string)argRetn);					
			}
			Log("populateNodeData Data - "+position+" - "+argRetn);

			/* start - data and children nodes if they exists in the node */		
			string m2 = "GetChildCount";
			object argRetn2;
			string e2;
			// A positive child count allocates that many nodes and fills each one recursively,
			// passing false so existence is checked only at the top call. Example: count 2 at 1.3
			// builds nodes for 1.3.1 and 1.3.2.
			SiebelInfoProviderHelper.GetSiebelCASInfoProvider().Submit(treeOds, m2, NTParams, out argRetn2, out e2);									
			if (argRetn2 != null)
			{
				if((int)argRetn2 > 0)
				{
					TestDataTreeNode[] children = new TestDataTreeNode[(int)argRetn2];
					for(int i=1;i<=(int)argRetn2;i++)
					{
						children[i-1]= new TestDataTreeNode(root);
						populateNodeData(children[i-1], treeOds, position+string.Format(".{0}",i), false);
					}
					root.SetChildren(children);
				}
			}
			return root;
		}

		/// <summary>
		/// Builds the tree from position 1, expanding its children 1.1, 1.2 and so on through
		/// populateNodeData; a null or non-positive count passes children on as null.
		/// </summary>
		private ITestData getTreeData(string treeOds)
		{
			Log("getTreeData called..");
			object Count;
			string error;
			string method2 = "GetRepositoryNameByIndex";
			object[] NTParams = new object[1];
			NTParams[0] = 1;
			SiebelInfoProviderHelper.GetSiebelCASInfoProvider().Submit(treeOds, method2, NTParams, out Count, out error);

			// with count children are again added
			method2 = "GetChildCount";
			SiebelInfoProviderHelper.GetSiebelCASInfoProvider().Submit(treeOds, method2, NTParams, out Count, out error);
			TestDataTreeNode[] children = null;
			if (Count != null)
			{
				if((int)Count > 0)
				{
					children = new TestDataTreeNode[(int)Count];
					for(int i=1;i<=(int)Count;i++)
					{
						children[i-1]= new TestDataTreeNode(null);
						populateNodeData(children[i-1], treeOds, "1"+string.Format(".{0}",i), false);
					}
				}
			}
			TestDataTreeNodes		m_nodes	= new TestDataTreeNodes(children);
			TestDataTree			tree	= new TestDataTree(m_nodes);			
			return tree;
		}

		/// <summary>
		/// MenuItem must be a List whose first element is Text, or displayValue stays empty and
		/// SiebelSubitemNotFoundException is thrown. The item is accepted if either the UI path or
		/// that path prefixed with the RepositoryName property and a two-backslash separator
		/// exists, but only the UI path is submitted.
		/// </summary>
		public void Select(Subitem MenuItem)
		{
			List MenuItemsList = (List)MenuItem;
			SiebelWrapperObject testObject = theTestObject as SiebelWrapperObject;

			if ( testObject == null ) {
				Log("SiebMenu::Select testObj is null. returning");
				return;
			}
			string		displayValue	= "";
			string		repValue		= "";
			Subitem		subitem			= MenuItemsList.GetSubitem(0);
			if (subitem is Text)
			{
				displayValue = ConvertListToString((List)MenuItem);
				repValue	= GetProperty(REPOSITORY_NAME) + @"\\" + displayValue;
			}
			if	(	(displayValue.CompareTo("") == 0)	|| 
					(
						(!IsExists(displayValue))	&&	
						(!IsExists(repValue) )
					)
				)
			{
				throw new SiebelSubitemNotFoundException(
					string.Format(
					"SiebMenu.Select(\"{0}\"), Menuitem \"{0}\" is not valid",
					MenuItemsList.GetPath()));
			}
			string ods = testObject.ODS;

			string method = "Select";
			object[] NTParams = new object[1];
			NTParams[0] = displayValue;		// takes both UI and DO names of the Menu.
			Submit(ods, method, NTParams);
            
			// The top parent is synced only when it is a SiebApplicationProxy; any exception from
			// that is swallowed, and focus is then cleared.
			try
			{
				SiebApplicationProxy appProxy = GetTopParent() as SiebApplicationProxy;
				if(appProxy != null)
					appProxy.Sync();
			}
			catch(Exception)
			{}

			ClearFocus();
		}

		/// <summary>
		/// Nothing is validated here: a first element that is not Text sends an empty string, and a
		/// null answer reads as false.
		/// </summary>
		public bool IsExists(Subitem MenuItem)
		{
			List MenuItemsList = (List)MenuItem;
			SiebelWrapperObject testObject = theTestObject as SiebelWrapperObject;

			if ( testObject == null ) {
				Log("SiebMenu::IsExists testObj is null. returning");
				return false;
			}
			string		displayValue	= "";
			Subitem		subitem			= MenuItemsList.GetSubitem(0);
			if (subitem is Text)
			{
				displayValue = ConvertListToString((List)MenuItem);
			}
			string ods = testObject.ODS;
			string method = "IsExists";
			object ret = null;
			object[] NTParams = new object[1];
			NTParams[0] = displayValue;
			ret = Submit(ods, method, NTParams);
			if ( ret == null ) return false;
			return (bool) ret;
		}
		private bool IsExists(string MenuItemString)
		{
			SiebelWrapperObject testObject = theTestObject as SiebelWrapperObject;

			if ( testObject == null ) {
				Log("SiebMenu::IsExists testObj is null. returning");
				return false;
			}

			string ods = testObject.ODS;
			string method = "IsExists";
			object ret = null;
			object[] NTParams = new object[1];
			NTParams[0] = MenuItemString;
			ret = Submit(ods, method, NTParams);
			if ( ret == null ) return false;
			return (bool) ret;
		}

		/// <summary>
		/// Validates exactly as Select does, then asks for the UI path's enabled state; a null
		/// answer means false.
		/// </summary>
		public bool IsEnabled(Subitem MenuItem)
		{
			List MenuItemsList = (List)MenuItem;
			SiebelWrapperObject testObject = theTestObject as SiebelWrapperObject;

			if ( testObject == null ) {
				Log("SiebMenu::IsEnabled testObj is null. returning");
				return false;
			}
			string		displayValue	= "";
			string		repValue		= "";
			Subitem		subitem			= MenuItemsList.GetSubitem(0);
			if (subitem is Text)
			{
				displayValue = ConvertListToString((List)MenuItem);
				repValue = GetProperty(REPOSITORY_NAME) + @"\\" + displayValue;
			}
			if	(	(displayValue.CompareTo("") == 0)	|| 
					(
						(!IsExists(displayValue))	&&	
						(!IsExists(repValue) )
					)
				)
			{
				throw new SiebelSubitemNotFoundException(
					string.Format(
					"SiebMenu.IsEnabled(\"{0}\"), Menuitem \"{0}\" is not valid",
					MenuItemsList.GetPath()));
			}
			string ods = testObject.ODS;
			string method = "IsEnabled";
			object ret = null;
			object[] NTParams = new object[1];
			NTParams[0] = displayValue;
			ret = Submit(ods, method, NTParams);
			if ( ret == null ) return false;
			return (bool) ret;
		}

		public string GetRepositoryName(string MenuItemUIName)
		{
			SiebelWrapperObject testObject = theTestObject as SiebelWrapperObject;

			if ( testObject == null ) {
				Log("SiebMenu::GetRepositoryName testObj is null. returning");
				return null;
			}
			string ods = testObject.ODS;
			string method = "GetRepositoryName";
			object ret = null;
			object[] NTParams = new object[1];
			NTParams[0] = MenuItemUIName;
			ret = Submit(ods, method, NTParams);
			if ( ret == null ) return null;
			return (string) ret;
		}

		public string GetUIName(string MenuItemRepName)
		{
			SiebelWrapperObject testObject = theTestObject as SiebelWrapperObject;

			if ( testObject == null ) {
				Log("SiebMenu::GetUIName testObj is null. returning");
				return null;
			}
			string ods = testObject.ODS;
			string method = "GetUIName";
			object ret = null;
			object[] NTParams = new object[1];
			NTParams[0] = MenuItemRepName;
			ret = Submit(ods, method, NTParams);
			if ( ret == null ) return null;
			return (string) ret;
		}

		/// <summary>
		/// Indexes are zero-based and checked against the Count property before the provider is
		/// asked. Example: Count 3 accepts 0 to 2, and 3 throws with range [0..2]; Count 0 rejects
		/// every index.
		/// </summary>
		public string GetRepositoryNameByIndex(int MenuIndex)
		{
			SiebelWrapperObject testObject = theTestObject as SiebelWrapperObject;

			if ( testObject == null ) {
				Log("SiebMenu::GetRepositoryNameByIndex testObj is null. returning");
				return null;
			}
			
			// count
			int count	= System.Convert.ToInt32((GetProperty("Count")));
			if(( MenuIndex < 0 ) || ( MenuIndex >= count ) ) 
			{
				throw new SiebelSubitemNotFoundException(
							string.Format("SiebMenu.GetRepositoryNameByIndex({0}), MenuIndex {0} is not valid; Valid range is [0..{1}];", MenuIndex, count-1 ) );
			}

			string ods = testObject.ODS;
			string method = "GetRepositoryNameByIndex";
			object ret = null;
			object[] NTParams = new object[1];
			NTParams[0] = MenuIndex;
			ret = Submit(ods, method, NTParams);
			if ( ret == null ) return null;
			return (string) ret;
		}

		private static object[] m_properties = new object[]{
															   "ClassName",
															   "RepositoryName",
															   "UIName",
															   "Count"
													};

		protected override int PreProcessAction(ref string casODS, ref string eventName, ref object pargs, 
			ref Point point)
		{
			return 0;
		}
		/// <summary>
		/// Click with arguments maps to Ignore. Any other call with arguments has its first
		/// argument cast to string and parsed, so the proxy method receives a List rather than the
		/// text. A call without arguments gets an empty array.
		/// </summary>
		protected override MethodSpecification GetMethodSpecification(string method, object[] args, ScriptCommandFlags flags)
		{
			if(args != null && args.Length>0)
			{
				if(string.Compare(method, "Click", true)==0)
				{
					return MelleVan.Ft.Sys.MethodSpecification.Ignore(null);
				}
				else
				{
					string theMenuItemString	= (string) args[0];
					List	theParsedList		= ConvertStringToList(theMenuItemString);
					return
						MelleVan.Ft.Sys.MethodSpecification.ProxyMethod(this, 
																			 method, 
																			 new object[] { theParsedList });
				}
			}
			else
			{
				return
					MelleVan.Ft.Sys.MethodSpecification.ProxyMethod(this, 
																		 method, 
																		 new object[]{ });
			}
		}


		protected override object[] GetPropertyNames()
		{
			return m_properties;
		}
		
		/// <summary>
		/// Only the text after the last two-backslash separator is kept, because that segment
		/// already holds the whole path joined by hyphens. Example: File, separator, File - Open
		/// keeps File - Open and yields Text items File and Open.
		/// </summary>
		private MelleVan.Ft.Script.List ConvertStringToList(string menuVar)
		{	
			string clipString = menuVar.Clone() as string;
	
			MelleVan.Ft.Script.List MenuItemsList = new MelleVan.Ft.Script.List();
			
			if(clipString != null)
			{
				if(clipString.LastIndexOf(@"\\") > -1)
				{
					clipString = clipString.Substring(clipString.LastIndexOf(@"\\") + 2);
				}

				string[] subitems	= clipString.Split('-');

				for(int i=0;i<subitems.Length;i++)
					MenuItemsList.Append(new Text(subitems[i].Trim()));
			}
			return MenuItemsList;
		}

		/// <summary>
		/// Needs at least one element, all Text. Each step appends a two-backslash separator, the
		/// previous segment, a spaced hyphen and the next item. Example: File, Open, Recent gives
		/// segments File, File - Open, File - Open - Recent.
		/// </summary>
		private string ConvertListToString(List MenuItemsList)
		{
			// count
			int		count				= MenuItemsList.GetSubitemCount();

			string	menuItemString		= ((Text)MenuItemsList.GetSubitem(0)).GetText();
			string	clipString			= menuItemString.Clone() as string;

			for(int j=1;j<count;j++)
			{
				menuItemString	=	menuItemString + @"\\" + clipString + " - " + ((Text)MenuItemsList.GetSubitem(j)).GetText();
				clipString		=	menuItemString.Substring(menuItemString.LastIndexOf(@"\\")+2);
			}
			return menuItemString;
		}

	}
}
