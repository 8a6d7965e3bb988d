/*
 * Presents a UI Automation tab list to the test framework and selects a single tab during
 * playback. As verification data it reports the tab count, every tab's text, the selected tab's
 * text and the selected positions. Tabs come from UIAHelper.GetSelectionItemsFromContainer on
 * myTestObject, and every position is an index into that collection, so index-based and text-based
 * subitems resolve against the same order. A subitem is either a numeric index or a text with an
 * occurrence count. GetScreenRectangle handles tab items whose own bounding rectangle is invalid
 * by borrowing a child's rectangle.
 */
using System;
using System.Collections;
using System.Windows.Automation;
using System.Drawing;
using MelleVan.Ft.Script;
using MelleVan.Ft.Domain.UIA;
using MelleVan.Ft.Util;
using MelleVan.Ft.Vp;
using MelleVan.Ft.Vp.Impl;



namespace MelleVan.Ft.Domain.UIA
{
	using Object = System.Object;
	public class TabControlProxy : ControlWithSubobjectsProxy
	{
		protected const string TESTDATA_SELECTED_ITEM_TEXT = "selecteditemtext";
		/// <summary>
		/// These descriptions are readonly instance fields rather than constants, so Message.Fmt
		/// runs once per proxy instance.
		/// </summary>
		protected readonly String TESTDATA_SELECTED_ITEM_TEXT_DESCRIPTION = Message.Fmt("wpf.selector.datavp_selecteditemtext");
		
		protected const string TESTDATA_SELECTED_INDEX = "selectedindex";
		protected readonly String TESTDATA_SELECTED_INDEX_DESCRIPTION = Message.Fmt("wpf.selector.datavp_selectedindex");
		
		protected const string TESTDATA_ALL_ITEMS_TEXT = "allitemstext";
        protected readonly String TESTDATA_ALL_ITEMS_TEXT_DESCRIPTION = Message.Fmt("wpf.itemscontrol.datavp_allitemstext");
        
        public TabControlProxy(UIATestDomainImplementation domain, Object theTestObject): base (domain, theTestObject)
        {
        }
		
		public override string GetRole() 
		{			
			return "PageTabList";
		}
		
		/// <summary>
		/// Adds four types to the base set; Hashtable.Add throws ArgumentException if the base
		/// already holds one of these keys.
		/// </summary>
		public override Hashtable GetTestDataTypes() {
			Hashtable testTypes = base.GetTestDataTypes();
			testTypes.Add(TESTDATA_SELECTED_ITEM_TEXT,TESTDATA_SELECTED_ITEM_TEXT_DESCRIPTION);
			testTypes.Add(TESTDATA_SELECTED_INDEX,TESTDATA_SELECTED_INDEX_DESCRIPTION);
			testTypes.Add(TESTDATA_ALL_ITEMS_TEXT,TESTDATA_ALL_ITEMS_TEXT_DESCRIPTION);
			testTypes.Add(TESTDATA_ITEM_COUNT,TESTDATA_ITEM_COUNT_DESCRIPTION);
			return testTypes;		   
		}
	
		public override ITestData GetTestData(string testDataType) {
			ITestData td = null;
			debug.debug("TabControlProxy, getting testdata: " + testDataType);
			
			switch ( testDataType )
			{
				case TESTDATA_ITEM_COUNT:
					// The count is reported as text, for example "3" for three tabs.
					td = new TestDataText(GetItemsCount().ToString());
					break;
                case TESTDATA_ALL_ITEMS_TEXT:
                    string[] allItemsData = GetAllItemsData();
                    td = new TestDataList(new TestDataElementList(allItemsData));
                    break;
				case TESTDATA_SELECTED_ITEM_TEXT:
					string selected = GetSelectedItemText();
                    // The text is wrapped in a one-element list; with nothing selected, that
                    // element is an empty string.
                    td = new TestDataList(new TestDataElementList(new object[] { selected }));
					break;
				case TESTDATA_SELECTED_INDEX:
					object[] selectedIndices = GetSelectedIndices();
					td = new TestDataList(new TestDataElementList(selectedIndices));
					break;
				default:
					td = base.GetTestData(testDataType);
					break;
			}

			return td;	
		}		
		
		protected int GetItemsCount()
		{
			return UIAHelper.GetSelectionItemsFromContainer(myTestObject).Count;
		}
		
		protected object[] GetSelectedIndices()
		{
			debug.debug("TabControlProxy, get selected indices");
			
			ArrayList al = new ArrayList();
			AutomationElementCollection children = UIAHelper.GetSelectionItemsFromContainer(myTestObject);
			IEnumerator childEnum = children.GetEnumerator();
			// The index starts at -1 and is incremented for every child, including children
			// without a SelectionItemPattern, so reported indices line up with container
			// positions; for example, children A, B (selected) and C give [1].
			int index = -1;
			while (childEnum.MoveNext()) 
			{
				index++;
				
				object selectionPattern = null;
				AutomationElement ae = (AutomationElement) childEnum.Current;
				if (ae.TryGetCurrentPattern(SelectionItemPattern.Pattern, out selectionPattern))
				{
					if (((SelectionItemPattern)selectionPattern).Current.IsSelected)
                    {
                        al.Add(index);
                    }
				}
			}
			
			// The result holds boxed ints and is an empty array when no tab reports IsSelected.
			return al.ToArray();
		}
		
		protected string GetSelectedItemText()
		{
			object selectionPattern = null;
			string selectionText = "";
			if (myTestObject.TryGetCurrentPattern(SelectionPattern.Pattern, out selectionPattern))
			{
				// Only the first element of the selection is used, so a multi-selection reports
				// just that element's text.
				AutomationElement[] selectedItems = ((SelectionPattern)selectionPattern).Current.GetSelection();
				if (selectedItems != null && selectedItems.Length > 0 && selectedItems[0] != null)
				{
					selectionText = UIAHelper.GetConcatenatedTextData(selectedItems[0]);
				}
			}
		
			return selectionText;
		}
		
		protected string[] GetAllItemsData()
		{
			AutomationElementCollection items = UIAHelper.GetSelectionItemsFromContainer(myTestObject);
			// The array keeps the collection's order, so entry i matches index i as used by
			// FindSubItemElement and GetSelectedIndices.
			string[] sa = new string[items.Count];
			for(int i=0;i<items.Count;i++)
			{
				string s = UIAHelper.GetConcatenatedTextData(items[i]);
				sa[i] = s;
			}
			return sa;
		}		
		
	    public virtual void SetState(MelleVan.Ft.Script.Action action)
	    {
	        // Selection without a target tab is not supported, so this overload always throws.
	        throw new MelleVan.Ft.UnsupportedActionException(action);
	    }
	    
	    public virtual void SetState(MelleVan.Ft.Script.Action action, Subitem item)
	    {
	    	// An unknown or out-of-range subitem throws SubitemNotFoundException here, before any
	    	// selection is tried; if UIAHelper.selectItem reports failure, that becomes
	    	// UnsupportedActionException.
	    	AutomationElement ae = FindSubItemElement(item);
	    	if ( !UIAHelper.selectItem(ae))
	    	{
				throw new MelleVan.Ft.UnsupportedActionException(action);	    		
	    	}
	    }
	    
	    public void SetState(MelleVan.Ft.Script.Action action, Subitem start, Subitem end)
	    {
	        // Range selection is not supported for tabs.
	        throw new MelleVan.Ft.UnsupportedActionException(action);
	    }
	    
	    protected override AutomationElement FindSubItemElement(Subitem subitem) 
		{
			if ( FtDebug.DEBUG)
				debug.debug("TabControlProxy, findSubItemElement : " + subitem);
			AutomationElementCollection children = UIAHelper.GetSelectionItemsFromContainer(myTestObject);
			if ( children != null && children.Count > 0)
			{
				// For any subitem that is neither Index nor Text, index stays -1 and match stays
				// null, so the loop below matches nothing and the method ends in
				// SubitemNotFoundException.
				int index = -1;
				String match = null;
				int matchIndex = -1;
				if( subitem is MelleVan.Ft.Script.Index ) 
				{
					
					index = ((MelleVan.Ft.Script.Index) subitem).GetIndex();
					if (FtDebug.DEBUG)
						debug.debug("TabControlProxy, findSubItemElement subitem is index: " + index);
					
					// Out-of-range indices fail here rather than running past the end of the loop;
					// with three tabs, only 0 to 2 are accepted.
					if( index < 0 || index >= children.Count ) 					
					{
						throw new MelleVan.Ft.SubitemNotFoundException(subitem);
					}
				}
				else if( subitem is MelleVan.Ft.Script.Text ) 
				{
					matchIndex = ((MelleVan.Ft.Script.Text) subitem).GetIndex();
					match = ((MelleVan.Ft.Script.Text) subitem).GetText();
					if (FtDebug.DEBUG)
						debug.debug("TabControlProxy, findSubItemElement subitem is text: " + matchIndex + " - " + match);
				}
				IEnumerator childEnum = children.GetEnumerator();
				for (int i = 0; i < children.Count && childEnum.MoveNext (); ++i)
				{
					AutomationElement candidate = childEnum.Current as AutomationElement;
					// For an Index subitem, match is null, so this returns the child at that
					// position; for earlier children, the else branch compares their text against
					// null and never matches.
					if( match == null && index == i) 
					{
						if (FtDebug.DEBUG)
							debug.debug("TabControlProxy, findSubItemElement return: " + candidate);
						return candidate;						
					} 
					else 
					{				
						String text = UIAHelper.GetConcatenatedTextData(candidate);
						if (text.Equals(match)) {
							// The text's index counts occurrences of that text; for example text
							// "B" with index 2 matches the third child that reads "B".
							if( matchIndex == 0) 
							{
								if (FtDebug.DEBUG)
									debug.debug("TabControlProxy, findSubItemElement return2 : " + candidate);
								return candidate;
							}
							matchIndex--;
						}
					}
				}
			}
			// Reached on an empty container, an unmatched text, an occurrence count higher than
			// the number of matches, or an unsupported subitem type.
			throw new MelleVan.Ft.SubitemNotFoundException(subitem);
		}
		
		/// <summary>
		/// As in FindSubItemElement, a Text index here counts occurrences of the same text: index
		/// 1 returns the second child whose text matches.
		/// </summary>
		private int GetIndexForSubitem(Subitem subitem) 
		{
			AutomationElementCollection children = UIAHelper.GetSelectionItemsFromContainer(myTestObject);
			if ( children != null && children.Count > 0)
			{
				if( subitem is MelleVan.Ft.Script.Index ) 
				{
					int index = ((MelleVan.Ft.Script.Index) subitem).GetIndex();
					if( index < 0 || index >= children.Count ) 
					{
						throw new MelleVan.Ft.SubitemNotFoundException(subitem);
					}
					return index;
				}
				else if( subitem is MelleVan.Ft.Script.Text ) 
				{
					int index = ((MelleVan.Ft.Script.Text) subitem).GetIndex();
					String match = ((MelleVan.Ft.Script.Text) subitem).GetText();
					IEnumerator childEnum = children.GetEnumerator();
					for (int i = 0; i < children.Count && childEnum.MoveNext (); ++i)
					{
						AutomationElement candidate = childEnum.Current as AutomationElement;
						String text = UIAHelper.GetConcatenatedTextData(candidate);
						if (text.Equals(match)) 
						{
							if( index == 0) 
							{
								return i;
							}
							index--;
						}
					}
				}
			}
			throw new MelleVan.Ft.UnsupportedSubitemException(subitem);
		}
    
    
	    protected override Rectangle GetScreenRectangle(AutomationElement element)
	    {
	    	Rectangle myRect = UIAHelper.GetNetRectangle(element.Current.BoundingRectangle);
	    	if (FtDebug.DEBUG)
	    		debug.debug("TabControlProxy, GetScreenRectangle, Tab, Rect : " + myRect + ", " + element.Current.ControlType.ProgrammaticName);
	    	// Only an invalid rectangle is corrected; a valid one is returned as converted above.
	    	if (UIAHelper.IsInvalidBoundingRectangle(element))
	    	{
				if (FtDebug.DEBUG)
					debug.error("TabControlProxy, GetScreenRectangle, Tab, (UIA ERROR)Wrong bounding rectangle for : " + element.Current.ControlType.ProgrammaticName + " : " + myRect.ToString());				

				if(ControlType.TabItem.Equals(element.Current.ControlType))
				{
					AutomationElement child = TreeWalker.RawViewWalker.GetFirstChild(element);
					// Walks the raw view, which includes elements that the control and content
					// views skip, to the first child with a non-empty bounding rectangle.
					while(child != null && child.Current.BoundingRectangle.IsEmpty)
					{
						child = TreeWalker.RawViewWalker.GetNextSibling(child);
					}
				
					// If no child has a usable rectangle, or the element is not a TabItem, the
					// invalid rectangle is returned unchanged.
					if(child != null)
					{
						myRect = base.GetScreenRectangle(child);
						if (FtDebug.DEBUG)
							debug.warning("TabControlProxy, GetScreenRectangle, Tab, (calc)new Rect : " + myRect + " from tabitem child " + child.Current.ControlType.ProgrammaticName);
					}
				}
				
	    	}
	    	return myRect;
	    }	  
	}
}
