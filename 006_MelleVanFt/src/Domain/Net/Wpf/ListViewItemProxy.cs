/*
 * Builds recorded action arguments and test data for a WPF ListViewItem when its enclosing
 * ListView has a View set; in every other case it defers to the inherited ListBoxItem behaviour.
 * Both paths first find the enclosing selector, trying the logical parent and then walking the
 * visual tree. A click becomes a Cell: the row is the item's index in the list, and the column is
 * found by comparing the click's X offset from the list's left edge against running GridView
 * column edges. Content data is one table row, with one cell per automation child of the item.
 */
using System;
using System.Collections.Generic;
using System.Collections;

using System.Windows.Media;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows;
using System.Windows.Automation.Peers;
using Point = System.Drawing.Point;

using MelleVan.Ft;
using MelleVan.Ft.Domain;
using MelleVan.Ft.Domain.Net.Wpf;
using MelleVan.Ft.Script;
using MelleVan.Ft.Vp;
using MelleVan.Ft.Vp.Impl;
using MelleVan.Ft.Util;


namespace MelleVan.Ft.Domain.Net.Wpf
{
    using Image = System.Windows.Controls.Image;
    /// <summary>
    /// A ObjectProxy for ListViewItem
    /// </summary>
    public class ListViewItemProxy : ListBoxItemProxy
    {
        /// <summary>
        /// The wrapped item, cast once in the constructor; any other object type makes construction
        /// throw InvalidCastException.
        /// </summary>
        ListViewItem myTestObject;

	    public ListViewItemProxy(NetTestDomainImplementation domain, IChannel channel, object theTestObject)
            : base(domain, channel, theTestObject)
		{
            this.myTestObject = (ListViewItem)theTestObject;
        }

        /// <summary>
        /// The flag is set before the fallback checks, so it is already true when
        /// base.GetActionArgs runs on the non-View paths.
        /// </summary>
        protected override ArrayList GetActionArgs(Point pt)
		{           
            methodSpecBelongToOtherProxy = true;
			
			ArrayList actionArgs = new ArrayList();           
            
            Selector parent = GetListViewParent();
            ListView listView = null;
            if (parent is ListView)
            {
                listView = (ListView)parent;
                if (listView.View == null)
                {
                    // Not GridView/ColumnView, 
                    return base.GetActionArgs(pt);
                }
            }
            else
            {
                // Not a ListView, use base method
                return base.GetActionArgs(pt);
            }

            // A negative index means none of the lookups in getItemIndex found the item; throwing
            // here stops a Cell from being built with an invalid row.
            int itemIdx = getItemIndex (listView);
            if (itemIdx < 0)
            {
                debug.Error("Item Index is negative");
                throw new IndexOutOfRangeException();
            }

		    Row row = new Row (new Index (itemIdx));	// Click item row always first 
			ListViewAutomationPeer peer = new ListViewAutomationPeer (listView);
            // The list's bounding rectangle supplies the left edge that is subtracted from the
            // click, so clickX is measured in the same space as the summed column widths.
            Rect peerRect = peer.GetBoundingRectangle();

            // Empty when the view is not a GridView; the loop below then does not run, and idx
            // stays 0.
            double[] columnWidth = GetColumnWidth(listView);
            
            double clickX = (WpfConverter.GetWpfPoint(pt)).X - peerRect.TopLeft.X;   // Convert X to relative
            int idx = 0;
            // The array holds running right edges, so the first edge past clickX is the clicked
            // column. With widths 100 and 50 the edges are 100 and 150, and clickX 120 gives index
            // 1. A click right of every column gives the last column.
            for (idx = 0; idx < columnWidth.Length - 1; idx ++)
            {
                if (columnWidth[idx] > clickX)
                    break;
            }

            // An empty header falls back to a numeric column index.
            string columnName = GetColumnHeaderForIndex(listView, idx);
            Column column = null;
            // A header that yields text names the column. Otherwise the position is used, so a
            // click in the third untitled column becomes Index 2.
            if (!columnName.Equals(String.Empty))
            {
                column = new Column(columnName);  
            }
            else
            {
                column = new Column (new Index (idx));
            }

			Cell cell = new Cell (row, column);			
			actionArgs.Add (cell);
			return actionArgs;
        }

        /// <summary>
        /// Method specs are attributed to the proxy of the enclosing ListBox or ComboBox, and to
        /// nothing when the item has no such ancestor.
        /// </summary>
        protected override ProxyTestObject GetTestObjectForMethodSpec()
        {
            ProxyTestObject methodSpecTestObject = null;
			Selector parent = GetListViewParent ();
            if (parent != null)
            {
				methodSpecTestObject = domain.GetProxy (parent, channel);
			}
            return methodSpecTestObject;
        }

        public override ITestData GetTestData(string testDataType)
        {
            ListView listView = null;
            Selector parent = GetListViewParent ();
            if (parent is ListView)
            {
                listView = (ListView)parent;
                if (listView.View == null)
                {
                    // Not GridView/ColumnView, 
                    return base.GetTestData(testDataType);
                }
            }
            else
            {
                // Not a ListView, use base method
                return base.GetTestData(testDataType);
            }

			// Only the two content kinds are built per column here; any other kind, such as
			// properties, goes to the base implementation.
			switch (testDataType)
            {           

				case (TESTDATA_CONTENT):			
					return CreateRowForListViewItem (listView,  false);

				case (TESTDATA_TEXT_CONTENT):
					return CreateRowForListViewItem (listView, true);

                default:
					return base.GetTestData(testDataType);
			}
        }   
		
		/// <summary>
		/// Produces a one-row table in which text blocks give their automation name, images give a
		/// tag from GetTagForImage, and other children give their class name. In text-only mode,
		/// non-text children give an empty string, so a row holding a TextBlock "Ann" and an image
		/// becomes ["Ann", ""].
		/// </summary>
		private ITestData CreateRowForListViewItem (ListView listView, bool textOnly)
		{
            TestDataTable table = new TestDataTable();
            object[] itemContent = null;
            // GridViewRow
            // Should be GridView column as child of ListBoxItem
            if (listView.View is GridView)
            {
                // ListBoxItemAutomationPeer needs a selector peer as its owner, so a
                // ListViewAutomationPeer is built for the list; the item peer's children are the
                // per-column content peers.
                ListBoxItemAutomationPeer itemPeer = new ListBoxItemAutomationPeer (myTestObject, new ListViewAutomationPeer(listView));
                List<AutomationPeer> itemChildren = itemPeer.GetChildren();
                itemContent = new object[itemChildren.Count];
                int idx = 0;
                foreach (AutomationPeer child in itemChildren)
                {
                    if (child is TextBlockAutomationPeer)
                        itemContent[idx] = child.GetName();
                    else if (textOnly)
                        itemContent[idx] = String.Empty;
                    else if (child is ImageAutomationPeer)
                    {
                        itemContent[idx] = GetTagForImage(((ImageAutomationPeer)child).Owner as Image);
                    }
                    else
                        itemContent[idx] = child.GetClassName();
                    idx++;
                }
            }
            table.Add(itemContent);           // Add new row
            // Every cell of the row takes part in comparisons.
            table.AddComparisonRegion(TestDataTableRegion.AllCells());
            table.SetCompareBothByLeftRegions(true);
			return table;			
		}		

		/// <summary>
		/// Tries three lookups in turn: the generator's container index, for data-bound lists; the
		/// item itself in Items, for items added directly; and finally the item's content. It
		/// returns -1, after logging, when all three fail.
		/// </summary>
		private int getItemIndex (ListView parent)
		{
            int idx = parent.ItemContainerGenerator.IndexFromContainer(myTestObject);
            if (idx == -1)
            {
                idx = parent.Items.IndexOf(myTestObject);
                if (idx == -1 && myTestObject.HasContent)
                {
                    // The item may be listed by its content
                    idx = parent.Items.IndexOf(myTestObject.Content);
                }
            }
            if (idx == -1)
            {
                debug.Error("Error situation:child = " + myTestObject + ", parent = " + parent);
            }
            return idx;
		}

        /// <summary>
        /// ListView derives from ListBox, so it is matched here, but a plain ListBox or ComboBox
        /// can also be returned; callers therefore test for ListView themselves.
        /// </summary>
        private Selector GetListViewParent()
        {            
            // Use Parent first
            if (myTestObject.Parent != null)
            {
                if (myTestObject.Parent is ListBox || myTestObject.Parent is ComboBox)
                {
                    return (Selector)myTestObject.Parent;
                }
            }

            // Ok, probably in a form of VisualTree. Go through Tree hierarchy
            DependencyObject candidate = VisualTreeHelper.GetParent(myTestObject);
            // Climbs until the first ListBox or ComboBox; reaching the root yields null.
            while (candidate != null && !(candidate is ListBox || candidate is ComboBox ))
            {
                candidate = VisualTreeHelper.GetParent(candidate);
            }
            if (candidate != null)
            {
                return (Selector)candidate;
            }
            else // The target is top level.
            {
                return null;
            }
        }

        /// <summary>
        /// Returns running right edges rather than individual widths. Columns 80, 40 and 60 wide
        /// give 80, 120 and 180, which the click lookup compares against directly.
        /// </summary>
        private Double[] GetColumnWidth(ListView listView)
        {
            double[] columnWidth = null;
            ArrayList columns = new ArrayList();

            ViewBase view = listView.View;

            // GridViewColum type
            if (view is GridView)
            {
                GridViewColumnCollection columnCollection = ((GridView)view).Columns;
                IEnumerator<GridViewColumn> columnEnumerator = columnCollection.GetEnumerator();
                double sum = 0;
                while (columnEnumerator.MoveNext())
                {
                    GridViewColumn column = columnEnumerator.Current;
                    // ActualWidth is the rendered width, so a column resized by the user is
                    // measured as it appears on screen.
                    sum += column.ActualWidth;
                    columns.Add(sum);
                }
            }

            columnWidth = new double [columns.Count];
            columns.CopyTo(columnWidth);
            return columnWidth;
        }

        /// <summary>
        /// Yields String.Empty when the view is not a GridView, the index is past the last column,
        /// the header is null, or the header is neither a string nor a FrameworkElement.
        /// </summary>
        private String GetColumnHeaderForIndex (ListView listView, int index)
        {
            string headerString = String.Empty;
            ViewBase view = listView.View;

            // GridViewColum type
            if (view is GridView)
            {
                GridViewColumnCollection columnCollection = ((GridView)view).Columns;
                GridViewColumn [] columns = new GridViewColumn [columnCollection.Count];
                columnCollection.CopyTo(columns, 0);
                if (index < columns.Length)
                {
                    object header = columns[index].Header;
                    if (header == null)
                    {
                        return headerString;
                    }
                    if (header is String)
                    {
                        headerString = header.ToString();
                    }
                    else if (header is FrameworkElement)
                    {
                        // An element header, such as a TextBlock or a panel, is reduced to its
                        // displayed text through GetTextContent.
                        headerString = GetTextContent((FrameworkElement)header);
                    }
                }
            }

            return headerString;                
        }        
    }
}
