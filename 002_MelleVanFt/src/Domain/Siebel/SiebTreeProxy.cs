using System;
using MelleVan.Ft;
using MelleVan.Ft.Script;
using MelleVan.Ft.Sys;
using MelleVan.Ft.Util;
using MelleVan.Ft.Vp;
using MelleVan.Ft.Vp.Impl;
using MelleVan.Ft.Domain;

namespace MelleVan.Ft.Domain.Siebel {

	public class SiebTreeProxy : SiebelObjectProxy {

		protected const string TESTDATA_TREE = "tree";
		
		protected readonly string TESTDATA_TREE_DESCRIPTION = Message.Fmt("siebel.tree.datavp_treenodes");

		public SiebTreeProxy(SiebelTestDomainImplementation domain, IChannel channel, object theObject) :
			base(domain, channel, theObject) {
			this.Log("SiebTreeProxy created:" + this.GetObjectClassName());
		}
		#region naive patterns

        //if the properties start with "IS...." always make sure it is a "boolean" return type
        //"Enabled" returns the object's Enabled state
        //"Showing" returns its visible or needs to be scrolled into view
		public override string GetTestObjectClassName() {
			return  SIEBTREEOBJECT_CLASSNAME;
		}

		/// <summary>
		/// Gets the role name to use in script generation
		/// </summary>
		/// <returns></returns>
		public override string GetRole() {
			return "Tree";
		}

		//----------------------------- IPropertiesTestObject -------------------
        ///<summary>
        ///Is the Object Enabled for events.
        ///</summary>
		public override bool IsEnabled() {
			return true;
		}
		
		//----------------------------- IPropertiesTestObject -------------------
        ///<summary>
        ///Object visible on screen (or showing).
        ///</summary>
		public override bool IsShowing() {
			return true;
		}
		
		//returns drivable command for the Object
		public override MethodSpecification GetDataDrivableCommand() {
			string activeTreeItem = GetProperty("ActiveTreeItem") as string;
			
			if(activeTreeItem == null) {
				activeTreeItem = "";
			}
			GetProperties();
            return MethodSpecification.ProxyMethod(this, "Select", new object[]{MethodSpecification.DatapoolRef(activeTreeItem)});
		}
		
		#endregion

		#region private methods

		/// <summary>
		/// given an ItemNodeName, this function will find the correct position in the tree
		/// the position will be in the "1.2.3" format.
		/// </summary>
		/// <param name="ItemNodeName"></param>
		/// <returns> search (value -> position) </returns>
		private string ConvertTreeItemNodeNameToIndexNotation(string ItemNodeName) {
			// Only a separator after the first character makes this a name path; a name starting
			// with "->" falls through to the search by name from the root.
			if(ItemNodeName.IndexOf("->") > 0) {
				return ConvertFromStringPathToIndexPath(ItemNodeName);
			}
			// The search starts at the root "1" and walks depth first, so the first match in
			// pre-order wins when names repeat.
			return FindTreeItemNodeWithIndexNotationRecursively(ItemNodeName, "1");
		}

		/// <summary>
		/// recursive method to walk the nodes in a tree
		/// when given a valid ItemNodeName, and a TreeNodeIndex (INDEX in the assumed format "1.2.4")
		/// this routine walks the tree to see if it can find the ItemNode with the correct name
		/// if it does find it, it returns it's index posssition
		/// If it does not find it, it returns ""
		/// </summary>
		/// <param name="ItemNodeName"></param>
		/// <param name="TreeNodeIndex"></param>
		/// <returns>search (value -> position or empty string)</returns>
		private string FindTreeItemNodeWithIndexNotationRecursively(string ItemNodeName, string TreeNodeIndex) {
			// The root is compared before its children are counted, so a match on a node returns
			// before any child count is asked for.
			if(ItemNodeName.CompareTo(GetTreeItemName(TreeNodeIndex)) == 0) { 	
				return TreeNodeIndex;
			}

			// GetChildCount throws when the position does not exist, so the walk only descends
			// through positions the control reports as present.
			int ChildCount = GetChildCount(TreeNodeIndex);
			for(int i = 1; i <= ChildCount; i++) {
				string FurtherDownTheTreePosition = TreeNodeIndex + "." + i;
				string ItemNodeNameInThisSubTree = FindTreeItemNodeWithIndexNotationRecursively(ItemNodeName, FurtherDownTheTreePosition);
				// An empty result means "not in this subtree"; any other string is a full position
				// and ends the walk at once.
				if(ItemNodeNameInThisSubTree.CompareTo("") != 0) {
					return ItemNodeNameInThisSubTree; //found it!
				}
			}
			// Empty string, not null, is the not-found value that callers test for.
			return "";
		}
		#endregion

		#region public methods - User Level functions
		public int GetChildCount(string Position) {
			SiebelWrapperObject wrapped = theTestObject as SiebelWrapperObject;

			if(wrapped == null) { 
				this.Log("SiebTree::GetChildCount testObj is null. returning");
				return -1;
			}
			// An empty position is rejected before any round trip, so a miss throws rather than
			// returning -1.
			if (Position.CompareTo("") == 0 || !this.IsExists(Position) ) {
				throw new SiebelSubitemNotFoundException("SiebTree.GetChildCount(), Subitem \"" + Position + "\" is not found");
			}

			object ret = null;
			ret = Submit(wrapped.ODS, "GetChildCount",
						 new object[]{Position});
			// A null reply gives -1, which callers have to tell apart from a real count of zero.
			if(ret == null) {
				return -1;
			}			
			return (int) ret;
		}
		
		public int GetChildCount(Script.Subitem path) {
			Script.List Position= (Script.List) path;
			SiebelWrapperObject wrapped = theTestObject as SiebelWrapperObject;

			if(wrapped == null) { 
				this.Log("SiebTree::Select testObj is null. returning");
				return 0;
			}

			string PositionIndex = "";
			Script.Subitem Item = Position.GetSubitem(0);
			// The first subitem decides the form of the whole path: Text means node names, Index
			// means zero-based positions, and anything else ends in the not-found exception.
			if(Item is Script.Text) {
				PositionIndex = this.ConvertFromListPathToIndexPath((Script.List) path);
			} else if(Item is Script.Index) {
				PositionIndex = this.ConvertFromIndexPathToIndexStringPath((Script.List) path);
			} else {		
				PositionIndex = "";
			}

			if (PositionIndex.CompareTo("") == 0 || !this.IsExists(PositionIndex) ) {
				throw new SiebelSubitemNotFoundException("SiebTree.GetChildCount(), Subitem \"" + Position.GetPath() + "\" is not found");
			}
			object ret = null;
			ret = Submit(wrapped.ODS, "GetChildCount",
						 new object[]{PositionIndex});
			if(ret == null) {
				return -1;
			}
			return (int) ret;
		}

		public string GetTreeItemName(Script.Subitem path) { 

			Script.List Position= (Script.List) path;
			SiebelWrapperObject wrapped = theTestObject as SiebelWrapperObject;

			if(wrapped == null) { 
				this.Log("SiebTree::Select testObj is null. returning");
				return null;
			}

			string PositionIndex = "";
			Script.Subitem Item = Position.GetSubitem(0);
			if(Item is Script.Text) {
				PositionIndex = this.ConvertFromListPathToIndexPath((Script.List) path);
			} else if(Item is Script.Index) {
				PositionIndex = this.ConvertFromIndexPathToIndexStringPath((Script.List) path);
			} else {		
				PositionIndex = "";
			}
			if (PositionIndex.CompareTo("") == 0 || !this.IsExists(PositionIndex) ) {
				throw new SiebelSubitemNotFoundException("SiebTree.GetTreeItemName(), Subitem \"" + Position.GetPath() + "\" is not found");
			}

			object ret = null;
			ret = Submit(wrapped.ODS, "GetTreeItemName",
						 new object[]{PositionIndex});
			if(ret == null) {
				// A null reply becomes "" so that name comparisons in the searches never meet
				// null.
				return "";//return blank, not null
			}
			return (string) ret;
		}

		public string GetTreeItemName(string Position) { 
			SiebelWrapperObject wrapped = theTestObject as SiebelWrapperObject;

			if(wrapped == null) { 
				this.Log("SiebTree::GetTreeItemName testObj is null. returning");
				return null;
			}

			object ret = null;
			ret =	Submit(wrapped.ODS, "GetTreeItemName",
							new object[]{Position});
			if(ret == null) {
				return "";//return blank, not null
			}
			return (string) ret;
		}


		public void NextPage() { 
			SiebelWrapperObject wrapped = theTestObject as SiebelWrapperObject;

			if(wrapped == null) { 
				this.Log("SiebTree::NextPage testObj is null. returning");
				return ;
			}
			base.Submit(wrapped.ODS, "NextPage", null);			
		}

		public void PreviousPage() { 
			SiebelWrapperObject wrapped = theTestObject as SiebelWrapperObject;

			if(wrapped == null) { 
				this.Log("SiebTree::PreviousPage testObj is null. returning");
				return ;
			}
			base.Submit(wrapped.ODS, "PreviousPage", null);
		}

		public void Expand(Script.Subitem path) { 

			Script.List Position= (Script.List) path;
			SiebelWrapperObject wrapped = theTestObject as SiebelWrapperObject;

			if(wrapped == null) { 
				this.Log("SiebTree::Select testObj is null. returning");
				return ;
			}
			string PositionIndex = "";
			Script.Subitem Item = Position.GetSubitem(0);
			if(Item is Script.Text) {
				// The static flag tells ConvertFromStringPathToIndexPath that it may expand
				// collapsed nodes while it resolves names; it is cleared straight after so reads
				// such as IsExists never expand anything.
				isToExpand = true;
				PositionIndex = this.ConvertFromListPathToIndexPath((Script.List) path);
				isToExpand = false;
			} else if(Item is Script.Index) {
				PositionIndex = this.ConvertFromIndexPathToIndexStringPath((Script.List) path);
			} else {		
				PositionIndex = "";
			}

			if (PositionIndex.CompareTo("") == 0 || !this.IsExists(PositionIndex) ) {
				throw new SiebelSubitemNotFoundException("SiebTree.Expand(), Subitem \"" + Position.GetPath() + "\" is not found");
			}
			Submit(wrapped.ODS, "Expand", 
				new object[]{PositionIndex});
		}

		public void Collapse(Script.Subitem path) { 

			Script.List Position= (Script.List) path;
			SiebelWrapperObject wrapped = theTestObject as SiebelWrapperObject;

			if(wrapped == null) { 
				this.Log("SiebTree::Select testObj is null. returning");
				return ;
			}
			string PositionIndex = "";
			Script.Subitem Item = Position.GetSubitem(0);
			if(Item is Script.Text) {
				PositionIndex = this.ConvertFromListPathToIndexPath((Script.List) path);
			} else if(Item is Script.Index) {
				PositionIndex = this.ConvertFromIndexPathToIndexStringPath((Script.List) path);
			} else {		
				PositionIndex = "";
			}

			if (PositionIndex.CompareTo("") == 0 || !this.IsExists(PositionIndex) ) {
				throw new SiebelSubitemNotFoundException("SiebTree.Collapse(), Subitem \"" + Position.GetPath() + "\" is not found");
			}

			Submit(wrapped.ODS, "Collapse", 
				new object[]{PositionIndex});
		}
		
		public void Select(string ItemNodeName) { 
			SiebelWrapperObject wrapped = theTestObject as SiebelWrapperObject;

			if(wrapped == null) { 
				this.Log("SiebTree::Select testObj is null. returning");
				return ;
			}
			// Unlike the Subitem overload, this one checks only for an empty result and does not
			// ask IsExists first.
			string PositionIndex = ConvertTreeItemNodeNameToIndexNotation(ItemNodeName);

			if (PositionIndex.CompareTo("") == 0 ) {
				throw new SiebelSubitemNotFoundException("SiebTree.Select(), Subitem \"" + ItemNodeName + "\" is not found");
			}
			Submit(wrapped.ODS, "Select", 
				new object[]{PositionIndex});
		}
		
		public void Select(Script.Subitem path) { 

			Script.List Position= (Script.List) path;
			SiebelWrapperObject wrapped = theTestObject as SiebelWrapperObject;

			if(wrapped == null) { 
				this.Log("SiebTree::Select testObj is null. returning");
				return ;
			}
			string PositionIndex = "";
			Script.Subitem Item = Position.GetSubitem(0);
			if(Item is Script.Text) {
				// Expansion is allowed while resolving, so a path can be selected even under
				// collapsed nodes; the flag is static and therefore shared by every tree proxy.
				isToExpand = true;
				PositionIndex = this.ConvertFromListPathToIndexPath((Script.List) path);
				isToExpand = false;
			} else if(Item is Script.Index) {
				PositionIndex = this.ConvertFromIndexPathToIndexStringPath((Script.List) path);
			} else {		
				PositionIndex = "";
			}

			if (PositionIndex.CompareTo("") == 0 || !this.IsExists(PositionIndex) ) {
				throw new SiebelSubitemNotFoundException("SiebTree.Select(), Subitem \"" + Position.GetPath() + "\" is not found");
			}
			Submit(wrapped.ODS, "Select", 
				new object[]{PositionIndex});
		}
		
		public bool IsExpanded(Script.Subitem path) { 

			Script.List Position= (Script.List) path;
			SiebelWrapperObject wrapped = theTestObject as SiebelWrapperObject;

			if(wrapped == null) { 
				this.Log("SiebTree::Select testObj is null. returning");
				return false;
			}
			string PositionIndex = "";
			Script.Subitem Item = Position.GetSubitem(0);
			if(Item is Script.Text) {
				PositionIndex = this.ConvertFromListPathToIndexPath((Script.List) path);
			} else if(Item is Script.Index) {
				PositionIndex = this.ConvertFromIndexPathToIndexStringPath((Script.List) path);
			} else {		
				PositionIndex = "";
			}

			if (PositionIndex.CompareTo("") == 0 || !this.IsExists(PositionIndex) ) {
				throw new SiebelSubitemNotFoundException("SiebTree.IsExpanded(), Subitem \"" + Position.GetPath() + "\" is not found");
			}
			object ret = null;
			ret = Submit(wrapped.ODS, "IsExpanded", 
				new object[]{PositionIndex});
			if(ret == null || !(ret is bool)) {
				return false;
			}
			return (bool) ret;
		}

		
		public bool IsSelected(Script.Subitem path) {

			Script.List Position= (Script.List) path;
			SiebelWrapperObject wrapped = theTestObject as SiebelWrapperObject;

			if(wrapped == null) { 
				this.Log("SiebTree::Select testObj is null. returning");
				return false;
			}
			string PositionIndex = "";
			Script.Subitem Item = Position.GetSubitem(0);
			if(Item is Script.Text) {
				PositionIndex = this.ConvertFromListPathToIndexPath((Script.List) path);
			} else if(Item is Script.Index) {
				PositionIndex = this.ConvertFromIndexPathToIndexStringPath((Script.List) path);
			} else {		
				PositionIndex = "";
			}

			if (PositionIndex.CompareTo("") == 0 || !this.IsExists(PositionIndex) ) {
				throw new SiebelSubitemNotFoundException("SiebTree.IsSelected(), Subitem \"" + Position.GetPath() + "\" is not found");
			}
			object ret = null;
			ret = Submit(wrapped.ODS, "IsSelected", 
				new object[]{PositionIndex});
			if(ret == null || !(ret is bool)) {
				return false;
			}
			return (bool) ret;
		}

		public bool IsExists(Script.Subitem path) { 

			Script.List Position= (Script.List) path;
			SiebelWrapperObject wrapped = theTestObject as SiebelWrapperObject;

			if(wrapped == null) { 
				this.Log("SiebTree::Select testObj is null. returning");
				return false;
			}
			string PositionIndex = "";
			Script.Subitem Item = Position.GetSubitem(0);
			if(Item is Script.Text) {
				PositionIndex = this.ConvertFromListPathToIndexPath((Script.List) path);
			} else if(Item is Script.Index) {
				PositionIndex = this.ConvertFromIndexPathToIndexStringPath((Script.List) path);
			} else {		
				PositionIndex = "";
			}
			// An unresolvable path counts as absent and gives false instead of the exception the
			// other overloads throw.
			if (PositionIndex.CompareTo("") == 0) {
				return false; //not found, not an error case
			}
			object ret = null;
			ret = Submit(wrapped.ODS, "IsExists", 
				new object[]{PositionIndex});
			if(ret == null || !(ret is bool)) {
				return false;
			}
			return (bool) ret;
		}

		#endregion	
	
		#region private methods

		//position eg. "1.1"
		private void Expand(string position) { 

			SiebelWrapperObject wrapped = theTestObject as SiebelWrapperObject;

			if(wrapped == null) {
				this.Log("SiebTree::Select testObj is null. returning");
				return ;
			}
			Submit(wrapped.ODS, "Expand", 
				new object[]{position});
		}

		//position eg. "1.1"
		private void Collapse(string position) { 

			SiebelWrapperObject wrapped = theTestObject as SiebelWrapperObject;

			if(wrapped == null) { 
				this.Log("SiebTree::Select testObj is null. returning");
				return ;
			}

			Submit(wrapped.ODS, "Collapse", 
				new object[]{position});
		}

		//position format will always be like "1.2.3.4"
		private bool IsExpanded(string position) { 

			SiebelWrapperObject wrapped = theTestObject as SiebelWrapperObject;

			if(wrapped == null) { 
				this.Log("SiebTree::Select testObj is null. returning");
				return false;
			}

			object ret = null;
			ret = Submit(wrapped.ODS, "IsExpanded", 
				new object[]{position});
			if(ret == null || !(ret is bool)) {
				return false;
			}
			return (bool) ret;
		}

		//position format will always be like "1.2.3.4"
		private bool IsExists(string position) { 

			SiebelWrapperObject wrapped = theTestObject as SiebelWrapperObject;

			if(wrapped == null) { 
				this.Log("SiebTree::Select testObj is null. returning");
				return false;
			}
			object ret = null;
			ret = Submit(wrapped.ODS, "IsExists", 
				new object[]{position});
			if(ret == null || !(ret is bool)) {
				return false;
			}
			return (bool) ret;
		}

		#endregion

		#region Overriden private methods

		/// <summary>
		/// Array of proerty names for this object
		/// </summary>
		/// <returns></returns>
		protected override object[] GetPropertyNames() {
			return m_properties;
		}

		protected override MethodSpecification GetMethodSpecification(string method, object[] args, ScriptCommandFlags flags) {
			// With no arguments, such as NextPage, the script call is recorded without a path.
			if(args != null && args.Length != 0) {

				// The first argument has to be a dotted one-based position such as "1.2.3"; it is
				// turned back into a list of node names for the script.
				string IndexStringPath = (string) args[0];
				Script.List ListIndexPath = this.ConvertFromIndexStringToListPath(IndexStringPath);
				Script.Subitem Item = ListIndexPath.GetSubitem(0);

				if(Item is Script.Index) {
					Script.Subitem[] path = ListIndexPath.GetSubitems();
					int len = path.GetLength(0);

					Script.Index[] itemsSub = new Script.Index[len];
					for(int counter = 0; counter < len; counter++) {
						itemsSub[counter] = (Script.Index)path[counter];
					}
					MethodSpecification anotherPath = null;
					// Up to four indexes go to AtList as separate arguments; longer paths are
					// wrapped in an array constructor.
					if(path == null || path.Length <= 4) {
						anotherPath = MethodSpecification.ScriptMethod("AtList", itemsSub);
					} else {
						anotherPath = MethodSpecification.ScriptMethod("AtList", MethodSpecification.ArrayConstructor("Subitem", itemsSub));
					}
					return MethodSpecification.ProxyMethod(this, method, new object[]{anotherPath});
				} else {
					return MethodSpecification.ProxyMethod(this, method, new object[]{ListIndexPath});
				} 													
			} else {
				return MethodSpecification.ProxyMethod(this, method, new object[] {});
			}
		}
		#endregion

		static object[] m_properties =
	                new object[] {"ClassName",
	                              "RepositoryName",
	                              "UIName",
	                              "ActiveTreeItem"};
		/// <summary>
		///  Get test data when recording testdata with the Test Data Dialog.
		/// </summary>
		public override ITestData GetTestData(string testDataType) {
			this.Log("GetTestData called:" + testDataType);
			//Type of Test Data
			// ATTENTION: Also update GetTestDataTypes() if you modify this code
			if(testDataType != TESTDATA_TREE) {
                return null;
            }

			SiebelWrapperObject wrapped = theTestObject as SiebelWrapperObject;

			if(wrapped == null) {
				return null;
			}

			string treeOds = wrapped.ODS;

			
			return getTreeData(treeOds);

		} //end of GetTestData

		/// <summary>
		/// Return all the supported TestData Types  - key/value pair 
		/// </summary>
		/// <returns>key/value pairs of supported Test Data Types</returns>
		public override System.Collections.Hashtable GetTestDataTypes() {
			this.Log("GetTestDataTypes called");
			HashtableEx list = new HashtableEx();
			list.Add(TESTDATA_TREE, TESTDATA_TREE_DESCRIPTION);
			return list;

		} // End of GetTestDataTypes

		/// <summary>
		/// given an INDEX String Path, this function returns the path made of the node names
		/// </summary>
		/// <param name="PositionNameString"></param>
		/// <returns>node names joined by "->"</returns>
		private string ConvertFromIndexPathToStringPath(string PositionNameString) {
			// Builds from the leaf up: "1.2.3" gives name(1)->name(1.2)->name(1.2.3), and the last
			// Substring removes the trailing "->".
			string namePath = "";
			string nodeName = GetTreeItemName(PositionNameString);
			while(PositionNameString.IndexOf(".") > 0) {
				namePath = nodeName + "->" + namePath;
				PositionNameString = PositionNameString.Substring(0, PositionNameString.LastIndexOf("."));
				nodeName = GetTreeItemName(PositionNameString);
			}
			namePath = nodeName + "->" + namePath;
			namePath = namePath.Substring(0, namePath.LastIndexOf("->"));
			return namePath;
		}

		private bool FindAnyDuplicateTreeNode(string Position) {
			string curr = GetTreeItemName(Position);
			// The position has to contain a "."; for the root "1", LastIndexOf gives -1 and
			// Substring throws.
			string prefixPos = Position.Substring(0,Position.LastIndexOf("."));

			int currIndex = System.Convert.ToInt32(Position.Substring(Position.LastIndexOf(".") + 1));
			// Only earlier siblings are checked, so true means a node with the same name comes
			// before this one under the same parent.
			for(int i = 1; i < currIndex; i++) {
				try {
					if(curr.CompareTo(GetTreeItemName(prefixPos+"."+i)) == 0) {
						return true;
					}
				} catch(Exception) { //sometimes, the index might not exist, so we catch the exception and move on.
				}
			}
			return false;
		}

		/// <summary>
		/// given a positionNameString, this functions returns the Position (inside the tree) 
		/// </summary>
		/// <param name="PositionIndexString"></param>
		/// <returns>seach (Value -> INDEX String Path)</returns>
		private string ConvertFromStringPathToIndexPath(string PositionIndexString) { 
			//ActiveTreeItem property returns blank for the root node
			//and in SEA, the root node is "1" IN my eyes, 
			//so we are assuming that 1 is always the reporesentation of the root node
			string position = "1";

			// The first name in the path has to equal the root's name, or the result is "".
			string node = GetFirstNodeName(PositionIndexString);
			string ROOTNodeName = GetTreeItemName(position);

			if(PositionIndexString.IndexOf("->") > 0) {
				//ROOT Node never appears as a node in the ODS[PositionIndexString] string
				//we end up with a hanging '->' at the end so we excise it
				 PositionIndexString = PositionIndexString.Substring(PositionIndexString.IndexOf("->") + 2);
			} else if(node.CompareTo(ROOTNodeName) == 0) {
				return position;
			}

			//wow, this stinks that a root node could be anything!!
			if(node.CompareTo(ROOTNodeName) != 0) {
				return "";
			}
			ROOTNodeName = "";
			string PossibleColliding_NodeName_Root = ""; 
			while(PositionIndexString.CompareTo("") != 0) {
				node = GetFirstNodeName(PositionIndexString);

				int childCount = 0;
				// Collapsed nodes give a count of 0 unless expansion is allowed, in which case the
				// node is expanded first.
				if(IsExpanded(position)) {
					childCount = GetChildCount(position);
				} else if(isToExpand) {
                    // Records only the first node this call expanded, so that on failure one
                    // collapse at the top undoes the whole chain.
                    if(PossibleColliding_NodeName_Root.Equals("")) {
                        PossibleColliding_NodeName_Root = position;
                    }
                    Expand(position);
                    childCount = GetChildCount(position);
				}

				// Probes one past the child count to allow for an extra entry such as the "..."
				// item; a missing index throws, and that is ignored.
				for(int i = 1; i <= childCount+1; i++) {
					string temp = position+"."+i;
					try {
						ROOTNodeName = GetTreeItemName(temp);
					} catch(Exception) {
					}
					
					if(node.CompareTo(ROOTNodeName) == 0) {
						position =temp;
						break;
					}
					ROOTNodeName = "";
				}
			
				// A name that cannot be found at this level fails the whole path and undoes any
				// expansion made along the way.
				if(ROOTNodeName.CompareTo("") == 0 ) {
                    if(isToExpand && !PossibleColliding_NodeName_Root.Equals("")) {
                        Collapse(PossibleColliding_NodeName_Root);
                    }

					return "";
				}
				// This is the last segment once no "->" remains; the path is then fully resolved.
				if(PositionIndexString.IndexOf("->") <= 0) {
					break;
				}
				node = GetFirstNodeName(PositionIndexString);
				PositionIndexString = PositionIndexString.Substring(PositionIndexString.IndexOf("->") + 2);
			}

			return position;			 
		}

		private string GetFirstNodeName(string PositionNameString) { 
			if(PositionNameString.IndexOf("->") > 0) {
				return PositionNameString.Substring(0, PositionNameString.IndexOf("->",0));
			}
			return PositionNameString;
		}
		
		/// <summary>
		/// given any list, it converts the path to the valid indexs as required by the SEA frameword to perform tasks
		/// </summary>
		/// <param name="path"></param>
		/// <returns> one way to lookup (key -> value) </returns>
		private string ConvertFromListPathToIndexPath(Script.List path) { 
			// The result of this ToString call is thrown away.
			path.ToString();
			string searchPositionIndex = ConvertFromStringPathToIndexPath(path.GetPath());
			return searchPositionIndex;
		}
		
		/// <summary>
		/// this convets the path from an INDEX List Path to an INDEX String Path
		/// </summary>
		/// <param name="path">List</param>
		/// <returns>String</returns>
		private string ConvertFromIndexPathToIndexStringPath(Script.List path) { 
			string ConvertedPath = "";
			Script.Subitem[] items = path.GetSubitems();
			int pathLength = path.GetSubitemCount();
			//so this can be a little different b/c we are adding to the sub-indexes
			for(int i = 0; i < pathLength; i++) {
				// Script indexes are zero-based and tree positions one-based: [0,1,2] becomes
				// "1.2.3".
				int currIndex = ((Script.Index) items[i]).GetIndex() + 1;
				ConvertedPath = ConvertedPath + "."  + currIndex;
			}
			// Removes the leading "." that the loop adds.
			return ConvertedPath.Remove(0,1);
		}

		/// <summary>
		/// assumes the user has given the index string in the correct format from the
		/// Valid beginning, all the way to the end. For now, we will let SMF crash if the given
		/// position is invalid, however, we can always change this later.
		/// </summary>
		/// <param name="PositionNameString"></param>
		/// <returns> one way to lookup (key -> value) </returns>
		private Script.List ConvertFromIndexStringToListIndex(string PositionNameString) { 
			Script.List ConvertedPath = new Script.List();

			char[] delimeters = new char[]{'.'};
			string[] tokens = PositionNameString.Split(delimeters);

			int tokenLen = tokens.Length;
			
			for(int i = 0; i < tokenLen; i++) { 
				// Each token is shifted from one-based to zero-based; a token that is not a number
				// makes Convert throw.
				ConvertedPath.Append(new Script.Index(System.Convert.ToInt32(tokens[i])-1));
			}
			return ConvertedPath;
		}
		
		private Script.List ConvertFromIndexStringToListPath(string Position) { 
			Script.List ret = new Script.List();

			char[] delimeters = new char[]{'.'};
			string[] tokens = Position.Split(delimeters);

			int tokenLen = tokens.Length;
			
			string freshPos = tokens[0];
			string freshData = GetTreeItemName(freshPos);
			ret.Append(new Script.Text(freshData));
			// This flag is never set, so the method always returns the list of names.
			bool didIEncounterTheUncommonBranchPoint = false;
			for(int i = 1; i < tokenLen; i++) {
				freshPos = freshPos + "." + tokens[i];
				freshData = GetTreeItemName(freshPos);
				ret.Append(new Script.Text(freshData));
			}
			if(didIEncounterTheUncommonBranchPoint) {
				return ConvertFromIndexStringToListIndex(Position);
			} else {
				return ret;
			}
		}
		#region private methods
		/// <summary>
		/// Static, so it is shared by every instance and thread while a name path is being
		/// resolved.
		/// </summary>
		static bool isToExpand = false;
		#endregion		

		#region Test Data implementation
		private ITestData getTreeData(string treeOds) {
			this.Log("getTreeData called..");
			int curr = 1;
			TestDataTreeNode root = new TestDataTreeNode(null);
			TestDataTreeNodes nodes = new TestDataTreeNodes(root);
			// Always starts at the root position "1", checking that it exists.
			populateNodeData(root, treeOds, (curr++).ToString(), true);
			
			TestDataTree dataTable = new TestDataTree(nodes);			
			return dataTable;

		}
		private TestDataTreeNode populateNodeData(TestDataTreeNode root, string treeOds, string position, bool checkForExistance) {
			
			object [] args = new object[1];
			args[0] = position;
			object value;
			string errorString;
			string methodName;
			
			if(checkForExistance) {
				methodName = "IsExists";

				SiebelInfoProviderHelper.GetSiebelCASInfoProvider().Submit(treeOds, methodName, args, out value, out errorString);
				// If the root does not exist, null is returned and the test data holds an empty
				// root node.
				if(value == null || !(bool)value) {
					return null;
				}
			}
			methodName = "GetTreeItemName";
			
			SiebelInfoProviderHelper.GetSiebelCASInfoProvider().Submit(treeOds, methodName, args, out value, out errorString);
			if(root != null) {
				root.SetNode((string)value);
			}
			Log("populateNodeData Data - " + position + " - " + value);
			
			methodName = "GetChildCount";
			
			SiebelInfoProviderHelper.GetSiebelCASInfoProvider().Submit(treeOds, methodName, args, out value, out errorString);
			// Children are only read when the count is greater than zero; a null reply leaves the
			// node a leaf.
			if(value != null && (int)value > 0) {
				//artificial adjustment to accomadate the "..." popup
				object firstNode = null;
				SiebelInfoProviderHelper.GetSiebelCASInfoProvider().Submit(treeOds, "GetTreeItemName", position+".1", out firstNode, out errorString);
				int adjustment = 0;
				// If the first child is named "...", one extra slot is added: count 3 with "..."
				// gives children 1..4.
				if(firstNode != null && (firstNode as string).CompareTo("...") == 0) {
					adjustment = 1;												
				}
				TestDataTreeNode[] children = new TestDataTreeNode[(int)value+adjustment];
				for(int j = 1; j <= (int)value+adjustment; j++) {
					children[j-1] = new TestDataTreeNode(root);
					// Children are not checked for existence, because the count already covers
					// them.
					populateNodeData(children[j-1], treeOds, position+string.Format(".{0}",j), false);
				}
				root.SetChildren(children);
			}
			return root;
				
		}

		#endregion

	}
}
