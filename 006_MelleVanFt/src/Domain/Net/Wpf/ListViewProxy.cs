using System ;
using System.Collections ;
using System.Windows.Controls ;
using System.Windows.Controls.Primitives ;
using System.Windows.Media ;
using System.Windows.Automation.Peers ;
using System.Windows ;

using Testdata = MelleVan.Ft.Vp ;
using Sys = MelleVan.Ft.Sys ;
using Script = MelleVan.Ft.Script ;
using MelleVan.Ft.Domain ;

namespace MelleVan.Ft.Domain.Net.Wpf
{
	/// <summary>
	/// Class that implements the ListViewProxy for the WPF ListView
	/// </summary>
	public class ListViewProxy : ListBoxProxy
	{
		#region Constants

		/// <summary>
		/// <code>#contents</code> test data
		/// </summary>
		protected const string TESTDATA_TABLE_CONTENTS = "tablecontents";

		/// <summary>
		/// <code>#selectedcontents</code> test data
		/// </summary>
		protected const string TESTDATA_TABLE_CONTENTS_SELECTED = "tablecontents_selected";

		/// <summary>
		/// <code>#contents</code> (<code>TextData</code>) test data
		/// </summary>
		protected const string TESTDATA_TABLE_CONTENTS_TEXT = "tablecontents_text";

		/// <summary>
		/// <code>#selectedcontents</code> (<code>TextData</code>) test data
		/// </summary>
		protected const string TESTDATA_TABLE_CONTENTS_SELECTED_TEXT = "tablecontents_selectedtext";

		protected readonly string TESTDATA_TABLE_CONTENTS_DESCRIPTION = Util.Message.Fmt("wpf.listview.datavp_tablecontents");

		/// <summary>
		/// Human-readable description of the <code>TESTDATA_SELECTED_TABLE_CONTENTS</code> attribute.
		/// </summary>
		protected readonly string TESTDATA_TABLE_CONTENTS_SELECTED_DESCRIPTION = Util.Message.Fmt("wpf.listview.datavp_tablecontents_selected");

		/// <summary>
		/// Human-readable description of the <code>TESTDATA_TEXT_TABLE_CONTENTS</code> attribute.
		/// </summary>
		protected readonly string TESTDATA_TABLE_CONTENTS_TEXT_DESCRIPTION = Util.Message.Fmt("wpf.listview.datavp_tablecontents_text");

		/// <summary>
		/// Human-readable description of the <code>TESTDATA_SELECTED_TEXT_TABLE_CONTENTS</code> attribute.
		/// </summary>
		protected readonly string TESTDATA_TABLE_CONTENTS_SELECTED_TEXT_DESCRIPTION = Util.Message.Fmt("wpf.listview.datavp_tablecontents_selectedtext");

		#endregion

		/// <summary>
		/// The ListView object corresponding to this proxy.
		/// </summary>
		private ListView myTestObject;

		/// <summary>
		/// Constructs a new test object proxy for the given .NET test object.
		/// </summary>
		/// <param name="domain">the domain for this proxy</param>
		/// <param name="channel">the channel on which to route remote proy requests</param>
		/// <param name="theTestObject">the .NET WPF <code>ListView</code> object for which this proxy is being created</param>
		public ListViewProxy(NetTestDomainImplementation domain, IChannel channel, object theTestObject)
			: base(domain, channel, theTestObject)
		{
			// The constructor requires a WPF ListView. Any other object fails this cast.
			myTestObject = (ListView)theTestObject;
		}

		/// <summary>
		/// Method to get the class name of the corresponding test object
		/// </summary>
		/// <returns>classname of the wpf test object</returns>
		public override string GetTestObjectClassName()
		{
			return WPFSELECTGUISUBITEMTESTOBJECT_CLASSNAME;
		}

		/// <summary>
		/// Role refers to the class name of the corresponding test object
		/// </summary>
		/// <returns>"Grid"</returns>
		public override string GetRole()
		{
			// This returns a fixed role that marks the control as a grid of rows and columns.
			return "Grid";
		}

		/// <summary>
		/// Method to obtain the <code>Cell</code>/<code>ColumnHeader</code> for the given point
		/// </summary>
		/// <param name="pt">the <code>Drawing.Point</code> object</param>
		/// <returns>the ArrayList containing the <code>Cell</code>/<code>ColumnHeader</code> for the given point. </returns>
		protected override ArrayList GetActionArgs (System.Drawing.Point pt)
		{
			ArrayList actionArgs = new ArrayList();
			DependencyObject clickedObject = null;

			// Get the point in WPF coordinate system
			System.Windows.Point currentPoint = 
				((UIElement)theTestObject).PointFromScreen(new Point((double)pt.X, (double)pt.Y));
	
			// Perform hit test on AUT with the above point
			HitTestResult hit = 
				VisualTreeHelper.HitTest((Visual)theTestObject, currentPoint);

			debug.Debug(theTestObject +"->GetActionArgs HitTest = "+ hit);

			if (hit != null)
			{
				// HitTest on VisualElement - may get a ListViewItem or GridViewColumnHeader
				clickedObject = hit.VisualHit;
				// The hit usually lands on an inner text or border element. Walking up the visual
				// parents finds the enclosing row or header. The loop ends with null when neither
				// is found, which leads to the base handling.
				for (; clickedObject != null; 
					clickedObject = VisualTreeHelper.GetParent(clickedObject))
				{
					if ((clickedObject is ListViewItem) || 
						(clickedObject is GridViewColumnHeader))
						break;
					debug.Debug(theTestObject + "->GetActionArgs Visual Parent = " + 
						clickedObject);
				}

				if (clickedObject is ListViewItem)
				{
					// Hit test object is ListViewItem - 
					//get the rectangle of the ListViewItem
					// Traverse through the columns collection to determine the 
					// clicked rectangle
					ListViewItem[] items = GetItemsOfListView();
					// The row index is taken from the container generator, so it stays the item
					// index even when earlier containers are not realized and are left out of
					// the array.
					for (int i=0; i<items.Length; ++i)
					{
						if (items[i].Equals(clickedObject))
						{
							Script.Row rowObject = new Script.Row(new Script.Index(
								myTestObject.ItemContainerGenerator.IndexFromContainer(items[i])));

							// Get the point of interest on the ListViewItem
							ListViewAutomationPeer listViewPeer = new ListViewAutomationPeer(myTestObject);
							Rect listViewRect = listViewPeer.GetBoundingRectangle();
							double[] columnWidthArray = GetColumnWidth();

							// The click is converted again here, and its offset from the
							// ListView's left edge is matched against the column edges.
							System.Windows.Point wpfPoint = WpfConverter.GetWpfPoint(pt);
							double mousePointerX = wpfPoint.X - 
								listViewRect.TopLeft.X;
							int counts = 0;
							// The loop stops at the first edge to the right of the click. With
							// widths 50, 80 and 30 the edges are [0, 50, 130, 160], so x = 60
							// stops at 2, and the decrement below turns that into column 1. A
							// click left of the first edge stops at 0 and stays column 0.
							for (counts = 0; counts < columnWidthArray.Length - 1; ++counts)
							{
								if(columnWidthArray[counts] > mousePointerX)
									break;
							}
							// The width array starts with 0, so the column index is one less
							if (counts > 0)
								counts--;

							// Only string headers give a name here. A column whose header is any
							// other object comes back empty and is recorded by its index instead.
							String header = GetColumnHeaderForIndex(counts);
							Script.Column columnObject = null;
							if (!header.Equals(string.Empty))
							{
								columnObject = new Script.Column(header);
							} 
							else 
							{
								columnObject = 
									new Script.Column(new Script.Index(counts));
							}
							
							// Return the Cell object
							Script.Cell cell = new Script.Cell(rowObject, columnObject);
							actionArgs.Add(cell);
							return actionArgs;
						}
					}
				}
			}

			// Check if the found visual element is GridViewColumnHeader
			if (clickedObject is GridViewColumnHeader)
			{
				Script.ColumnHeader header = null;
				string stringHeader = 
					GetTextContent((GridViewColumnHeader)clickedObject);

				if (stringHeader != null && 
					!stringHeader.Equals(string.Empty))  
				{
					header = new Script.ColumnHeader(
						new Script.Column (stringHeader));
				}
				else 
				{
					// An empty or null header text makes the column be identified by position.
					// That position is -1 when the column is not in the current GridView.
					int index = GetColumnIndexForColumn(
						((GridViewColumnHeader)clickedObject).Column);
					header = new Script.ColumnHeader(
						new Script.Column(new Script.Index(index)));
				}	
				actionArgs.Add(header);
			}

			// Just pass the parent co-ordinates
			if (actionArgs.Count == 0)
			{
				actionArgs = 
					base.GetActionArgs(pt);
			}
			return actionArgs;
		}

		/// <summary>
		/// Looks for a WPF subitem matching the argument in CSS and attempts 
		/// to find it in the test object.<br />
		/// Parameter must be a <code>Cell</code>/<code>ColumnHeader</code>.<br />
		/// Subitem is looked for depending upon the permissable <code>Cell</code>/<code>ColumnHeader</code> representations.
		/// </summary>
		/// <param name="subitem">the <code>Cell</code>/<code>ColumnHeader</code> to find</param>
		/// <returns>the WPF object located at the subitem in this object, or <code>null</code></returns>
		protected override WpfSubitemInfo FindSubitem(
			Script.Subitem subitem)
		{
			WpfSubitemInfo subitemInfo = null;

			// If the subitem is a Cell
			if (subitem is Script.Cell)
			{
				// Cells exist only in GridView mode, so any other view cannot resolve a Cell.
				if (!HasGridView())
				{
					throw new SubitemNotFoundException(subitem.ToString());
				}
				Script.Column column = ((Script.Cell)subitem).GetColumn();
				int iListItem = 
					((Script.Cell)subitem).GetRow().GetIndex().GetIndex();

				// Get the item at the index as indicated by iListItem, and get 				//the automation peer corresponding to the item container.
				ListViewItem item = GetItemsOfListViewAtIndex(iListItem);
				ListViewAutomationPeer listViewPeer = 
					new ListViewAutomationPeer(myTestObject);
				ListBoxItemAutomationPeer itemPeer = 
					new ListBoxItemAutomationPeer(item, listViewPeer);

				// A column given by header name and a column given by index both end up as a
				// column position for the same rectangle computation.
				if (column.IsHeader())
				{
					// Get the GridViewColumnCollection of this object, and 
					// then search the index to get the appropriate 
					// GridViewColumn. 
					GridViewColumnCollection columns = 
						((GridView)myTestObject.View).Columns;
					System.Collections.Generic.IEnumerator<GridViewColumn> enum1 = 
						columns.GetEnumerator();
					
					string headerName = 
						((Script.Cell)subitem).GetColumn().GetHeader();
					
					int count = 0;
					// The first column whose header text equals the name wins. With duplicate
					// header texts, later columns cannot be reached by name.
					while (enum1.MoveNext())
					{
						GridViewColumn currentColumn = enum1.Current;
						string currentHeader = 
							GetTextContent(currentColumn.Header);
						if (string.Equals(currentHeader, headerName))
						{
							// Variables with respect to that GridViewColumn. 
							// Depending upon the count, we should be able to 
							// find the point of interest
							//selectedElementRect -> X, Width
							//testObjectRect -> Y, Height
							// Get the subitemRect by finding out the intersection
							// between these two rectangles
							WpfSubitemInfo info = FindSubitemInfoForListViewItem(
								listViewPeer, 
								itemPeer, count);
							return info;
						}
						count++;
					}
				}
				else if (column.IsIndex())
				{
					int iGridViewColumn = 
						((Script.Cell)subitem).GetColumn().GetIndex().GetIndex();

					// Get the Bounding Rectangles of the 
					// selectedListBoxItemPeer and listViewPeer
					// Based on the iGridViewColumn, we should be able to get the 
					// interested point
					// selectedElementRect -> X, Width
					// testObjectRect -> Y, Height
					// Returned info is the intersection between these rectangles
					WpfSubitemInfo info = 
						FindSubitemInfoForListViewItem(
							listViewPeer, itemPeer, iGridViewColumn);
					return info;
				}
			}
			else if (subitem is Script.ColumnHeader)
			{
				Script.Subitem sub = ((Script.ColumnHeader)subitem).GetHeader();
				ListViewAutomationPeer listViewPeer = 
					new ListViewAutomationPeer(myTestObject);
				// Row 0 only marks where the header band ends, so a header can only be located
				// while the first item's container is realized.
				ListViewItem item = GetItemsOfListViewAtIndex(0);

				ListBoxItemAutomationPeer itemPeer = 
					new ListBoxItemAutomationPeer(item, listViewPeer);

				if (((Script.Column)sub).IsHeader())
				{
					string columnName = ((Script.Column)sub).GetHeader();
					if (HasGridView())
					{
						GridViewColumnCollection columns = 
							((GridView)myTestObject.View).Columns;
						System.Collections.Generic.IEnumerator<GridViewColumn>
							enum1 = columns.GetEnumerator();
						int count = 0;
						while (enum1.MoveNext())
						{
							GridViewColumn currentColumn = 
								enum1.Current;
							string currentHeader = 
								GetTextContent(currentColumn.Header);
							if (string.Equals(currentHeader, columnName))
							{
								// Variables with respect to that 
								// GridViewColumn. Depending upon the 
								// count, we should be able to find the 
								// point of interest
								//selectedElementRect -> X, Width
								//testObjectRect -> Y, Height
								// Return the intersection between these 
								// rectangles
								WpfSubitemInfo info = 
									FindSubitemInfoForColumnHeader(
									listViewPeer, itemPeer, count);
								return info;
							}
							count++;
						}
					} 
					else 
					{
						throw new SubitemNotFoundException(subitem.ToString());
					}
				}
				else if (((Script.Column)sub).IsIndex())
				{
					int iGridViewColumn = 
						((Script.Column)sub).GetIndex().GetIndex();
					// Get the Bounding Rectangles of the 
					// selectedListBoxItemPeer and listViewPeer
					// Based on the iGridViewColumn, we should be able to get the 
					// interested point
					// selectedElementRect -> X, Width
					// testObjectRect -> Y, Height
					// Return the intersection between these rectangles
					WpfSubitemInfo info = FindSubitemInfoForColumnHeader(listViewPeer, itemPeer, iGridViewColumn);
					return info;
				}
			} 
			else
			{
				// Subitems other than Cell and ColumnHeader go to the ListBox handling of the base
				// proxy.
				subitemInfo = base.FindSubitem(subitem);
			}
			return subitemInfo;
		}

		/// <summary>
		/// Overriding our base method for supporting the Action on Drilled down items
		/// </summary>
		/// <returns>the DataDrivable command on the object</returns>
		public override MelleVan.Ft.Sys.MethodSpecification GetDataDrivableCommand()
		{
			// Any ListView with a View set, GridView or another kind, offers no data-drivable
			// command. Only the plain list form keeps the base behaviour.
			if(myTestObject.View != null)
				return null;

			return base.GetDataDrivableCommand();
		}

		/// <summary>
		/// The method chooses the correct role specific data types to return.
		/// <code>#TableContents</code> are added additionally.
		/// to the list of role specific data elements, which include:
		/// <br /><br />
		/// <table border="1">
		///   <tr bgcolor="#cccccc">
		///     <td><b>Data</b></td>
		///     <td><b>Description</b></td>
		///   </tr>
		///   <tr>
		///     <td><code><b>#TableContents</b></code></td>
		///     <td>A two dimensional table of all the objects in this <code>ListView</code>.</td>
		///   </tr>
		///   <tr>
		///     <td><code><b>#TableContents_text</b></code></td>
		///     <td>Same as <code>#TableContents</code> but text returned.</td>
		///   </tr>
		///   <tr>
		///     <td><code><b>#SelectedContents</b></code></td>
		///     <td>Same as <code>#TableContents</code> but only for selected items</td>
		///   </tr>
		///   <tr>
		///     <td><code><b>#SelectedContents_text</b></code></td>
		///     <td>Same as <code>#SelectedContents</code> but text returned.</td>
		///   </tr>
		/// </table>
		/// </summary>
		/// <returns>list of data types that are understood.</returns>
		public override System.Collections.Hashtable GetTestDataTypes()
		{
			Hashtable result = base.GetTestDataTypes();
			// Hashtable.Add throws on a duplicate key, so the base types must not already contain
			// these four keys. The table types are offered only in GridView mode, which matches
			// GetTestData.
			if (HasGridView()){
				result.Add(TESTDATA_TABLE_CONTENTS, TESTDATA_TABLE_CONTENTS_DESCRIPTION);
				result.Add(TESTDATA_TABLE_CONTENTS_SELECTED, TESTDATA_TABLE_CONTENTS_SELECTED_DESCRIPTION);
				result.Add(TESTDATA_TABLE_CONTENTS_TEXT, TESTDATA_TABLE_CONTENTS_TEXT_DESCRIPTION);
				result.Add(TESTDATA_TABLE_CONTENTS_SELECTED_TEXT, TESTDATA_TABLE_CONTENTS_SELECTED_TEXT_DESCRIPTION);
			}
			return result;
		}

		/// <summary>
		/// This function will return the requested type of <code>TestData</code> about the object. 
		/// </summary>
		/// <param name="testDataType">The type of <code>TestData</code> being requested.</param>
		/// <returns>The appropriate class of <code>TestData.ITestData</code>.</returns>
		public override Testdata.ITestData GetTestData(string testDataType)
		{
			// Without a GridView the table types are not handled here, and every request goes to
			// the base proxy.
			if(!HasGridView())
				return base.GetTestData(testDataType);
			
			Testdata.ITestData result = null;
			switch (testDataType)
			{
				case (TESTDATA_TABLE_CONTENTS) :
					result = CreateTestDataTable(false);
					break;
				case (TESTDATA_TABLE_CONTENTS_TEXT) :
					result = CreateTestDataTable(true);
					break;
				case (TESTDATA_TABLE_CONTENTS_SELECTED) :
					result = CreateSelectedTestDataTable(false);
					break;
				case (TESTDATA_TABLE_CONTENTS_SELECTED_TEXT) :
					result = CreateSelectedTestDataTable(true);
					break;
				default :
					result = base.GetTestData(testDataType);
					break;
			}
			return result;
		}

		/// <summary>
		/// Returns the ColumnHeaders for the list
		/// view
		/// </summary>
		/// <returns>string[] of Column Headers</returns>
		private String[] GetColumnHeaders()
		{
			String[] arrHeaders = null;

			if (HasGridView())
			{
				// If an exception occurs part way through, the array is still returned with the
				// remaining entries null. Outside GridView mode the result is null.
				try 
				{
					GridViewColumnCollection columns = 
						((GridView)myTestObject.View).Columns;
					arrHeaders = new String[columns.Count];

					System.Collections.Generic.IEnumerator<GridViewColumn> enum1 =
						columns.GetEnumerator();
					int i = 0;
					while (enum1.MoveNext())
					{
						GridViewColumn column = enum1.Current;
						string header = GetTextContent(column.Header);
						// A null header text is stored as an empty string, so each column still
						// gets a header slot.
						if(header!=null)
						{
							arrHeaders[i++] = header;
						}
						else
						{
							arrHeaders[i++] = String.Empty;
						}
					}			
				} 
				catch(Exception e) 
				{
					debug.Error("Unexpected exception" + 
						e.Message);
				}
			}
			return arrHeaders;
		}

		/// <summary>
		/// Creates the test data table for the entire list
		/// view using its column header's (if present).
		/// </summary>
		/// <param name="textOnly">if set true, the contents to be captured will be text only</param>
		/// <returns>Testdata.ITestData object</returns>
		private Testdata.ITestData CreateTestDataTable(bool textOnly)
		{
			Testdata.Impl.TestDataTable result = new Testdata.Impl.TestDataTable();
			int columnCount = 0;
			if (HasGridView())
			{
				//1. Get the column header of the list view
				String[] arrColumnHeaders = GetColumnHeaders();
				// The header array sets the table's column count. Each row below is cut or padded
				// to that count.
				if (arrColumnHeaders != null)
				{
					columnCount = arrColumnHeaders.Length;
					for (int i=0; i<arrColumnHeaders.Length; ++i)
					{
						result.SetColumnHeader(i, arrColumnHeaders[i]);
					}
				}

				// Get the children of the current element
				// And iterate through the children to get the
				// ListViewItem test object. 
				ArrayList itemContainers = GetItemContainers();
				for (int count = 0; count<itemContainers.Count; ++count)
				{
					if (itemContainers[count] is ListViewItem)
					{
						ListViewItem item = 
							(ListViewItem)itemContainers[count];
						// Each row's cells come from the item's own proxy, using the first row of
						// the table that proxy returns.
						ProxyTestObject testObject = 
							domain.GetProxy(item, channel);
						Testdata.ITestDataTable rowContent = null;
						if (textOnly)
						{
							rowContent = (Testdata.ITestDataTable)
								testObject.GetTestData(TESTDATA_TEXT_CONTENT);
						} 
						else
						{
							rowContent = (Testdata.ITestDataTable)
								testObject.GetTestData(TESTDATA_CONTENT);
						}
						// The count is read from the table on every row, so all rows share the
						// width that the headers set. With no headers this is 0 and the rows are
						// empty.
						columnCount = result.GetColumnCount() ;
						object [] contents = new object[columnCount];
						for (int i=0; i<columnCount; ++i)
						{
							contents[i] = rowContent.GetCell(0, i);
						}
						result.Add(contents);		
					}
				}
				// All cells are compared, and the comparison is aligned by the left regions of
				// both tables.
				result.AddComparisonRegion(Testdata.Impl.TestDataTableRegion.AllCells());
				result.SetCompareBothByLeftRegions(true) ;
			}
			return result;
		}

		/// <summary>
		/// Returns the <code>TestData.ITestData</code> of the
		/// selected items.
		/// </summary>
		/// <param name="textOnly">if set true, the contents to be captured will be text only</param>
		/// <returns>the <code>TestData.ITestData</code> of the selected items</returns>
		private Testdata.ITestData CreateSelectedTestDataTable(bool textOnly)
		{
			Testdata.Impl.TestDataTable result = new Testdata.Impl.TestDataTable();
			int columnCount = 0;
			if (HasGridView())
			{
				//1. Get the column header of the list view
				String[] colHeaders = GetColumnHeaders();
				if (colHeaders != null)
				{
					columnCount = colHeaders.Length;
					for (int i=0; i<colHeaders.Length; ++i)
					{
						result.SetColumnHeader(i, colHeaders[i]);
					}
				}

				// Get the children of the current element
				// And iterate through the children to get the
				// ListViewItem test object. 
				ArrayList itemContainers = GetItemContainers();
				for (int i=0; i<itemContainers.Count; ++i)
				{
					if (itemContainers[i] is ListViewItem)
					{
						ListViewItem item = 
							(ListViewItem)itemContainers[i];
						// Only realized containers are inspected, so selected items whose
						// containers are not generated are not captured.
						if (item.IsSelected)
						{
							ProxyTestObject testObject = 
								domain.GetProxy(item, channel);
							Testdata.ITestDataTable rowContent = null;
							if (textOnly)
							{
								rowContent = (Testdata.ITestDataTable)
									testObject.GetTestData(TESTDATA_TEXT_CONTENT);
							} 
							else 
							{
								rowContent = (Testdata.ITestDataTable)
									testObject.GetTestData(TESTDATA_CONTENT);
							}
							columnCount = result.GetColumnCount();
							object [] contents = new object[columnCount];
							for (int j=0; j<columnCount; ++j)
							{
								contents[j] = rowContent.GetCell(0, j);
							}
							result.Add(contents);		
						}
					}
				}
				result.AddComparisonRegion(Testdata.Impl.TestDataTableRegion.AllCells());
				result.SetCompareBothByLeftRegions(true) ;
			}
			return result;
		}

		/// <summary>
		/// Get the visible items in the ListView
		/// </summary>
		/// <returns>array of ListViewItem objects</returns>
		private ListViewItem[] GetItemsOfListView()
		{
			ArrayList itemContainers = new ArrayList();
			if (myTestObject.Items != null && myTestObject.Items.Count > 0)
			{
				// Get the ItemsCollection from the ItemsControl. 
				// For each item in the ItemsCollection, 
				// while containers are being generated, the ListViewItem objects 
				// are obtained and then added to the itemContainers ArrayList.
				ItemCollection itemCollection = myTestObject.Items;
				for (int count = 0; count < itemCollection.Count; count++)
				{
					// ContainerFromIndex returns null for items whose containers have not been
					// generated, such as virtualized rows. Those items are skipped, so the result
					// can be shorter than Items.
					if (myTestObject.ItemContainerGenerator.Status == GeneratorStatus.ContainersGenerated)
					{
						DependencyObject obj = 
							myTestObject.ItemContainerGenerator.ContainerFromIndex(count);
						if (obj is ListViewItem)
						{
							itemContainers.Add(
								(obj as ListViewItem));
						}
					}
				}
			}
			ListViewItem[] arrListViewItems = 
				new ListViewItem[itemContainers.Count];
			itemContainers.CopyTo(arrListViewItems);
			return arrListViewItems;
		}

		/// <summary>
		/// Gets the ListViewItem from the ListViewItemCollection
		/// at the specific index
		/// </summary>
		/// <param name="index">index of the ListViewItem to return</param>
		/// <returns>the ListViewItem at the given location in ListViewItemCollection</returns>
		private ListViewItem GetItemsOfListViewAtIndex(int index)
		{
			ListViewItem item = null;
			if (myTestObject.HasItems && 
				myTestObject.ItemContainerGenerator.Status ==
				GeneratorStatus.ContainersGenerated && 
				myTestObject.Items.Count > index)
			{
					DependencyObject obj = 
						myTestObject.ItemContainerGenerator.ContainerFromIndex(index);
					if (obj != null && obj is ListViewItem)
					{
						item = (ListViewItem)obj;
					}
			}
			return item;
		}

		/// <summary>
		/// Returns an array of children test objects owned by this test object.
		/// <br />
		/// Also adds the column headers, which are of type<code>Visual</code>
		/// </summary>
		/// <returns> the children objects as an <code>ProxyTestObject[]</code></returns>
		public override ProxyTestObject [] GetChildren()
		{
			ProxyTestObject[] proxies = null;
			if (myTestObject.View != null && myTestObject.View is GridView)
			{
				ArrayList list = new ArrayList();
				GridViewColumnCollection columns = 
					((GridView)myTestObject.View).Columns ;
				System.Collections.Generic.IEnumerator<GridViewColumn> i = 
					columns.GetEnumerator();

				while (i.MoveNext())
				{
					GridViewColumn column = i.Current;
					object header = 
						column.Header;
					// Only headers that are Visual elements become child proxies. String headers
					// have no element of their own. Header children come before the item children
					// in the result.
					if (header is Visual)
					{
						list.Add(domain.GetProxy(
							header, channel));
					}
				}
				
				// Add the ListViewItem children
				ProxyTestObject[] children = base.GetChildren();
				if (children != null)
				{
					list.AddRange(children);
				}
				proxies = new ProxyTestObject[list.Count];
				list.CopyTo(proxies);
			} 
			else 
			{
				proxies = base.GetChildren();
			}

			return proxies;
		}
		
		/// <summary>
		/// Returns an array of integers containing the index values of the selected items.
		/// </summary>
		/// <returns>the list of selected indices as an <code>object[]</code></returns>
		protected override object[] GetSelectedIndices()
		{
			ArrayList itemContainers = new ArrayList();
			if (myTestObject.Items != null && myTestObject.Items.Count > 0)
			{
				// Get the ItemsCollection from the ItemsControl. 
				// For each item in the ItemsCollection, 
				// while containers are being generated, the indices of the 
				// selected ListViewItem objects are added to the ArrayList.
				ItemCollection itemCollection = myTestObject.Items;
				for (int count = 0; count < itemCollection.Count; count++)
				{
					if (myTestObject.ItemContainerGenerator.Status == GeneratorStatus.ContainersGenerated)
					{
						DependencyObject obj = 
							myTestObject.ItemContainerGenerator.ContainerFromIndex(count);
						if (obj is ListViewItem)
						{
							if (((ListViewItem)obj).IsSelected)
							{
								// The item index is stored boxed in an object[], in ascending
								// order.
								itemContainers.Add(count);
							}
						}
					}
				}
			}
			object[] arrListViewItems = new object[itemContainers.Count];
			itemContainers.CopyTo(arrListViewItems);
			return arrListViewItems;
		}

		/// <summary>
		/// Gets the width of the columns in the ListView. This
		/// method is used to calculate the X value of the rectangle.
		/// </summary>
		/// <returns>a double[] containing the width of the columns present
		/// in the ListView.</returns>
		private double [] GetColumnWidth()
		{
			double[] columnWidth = null;
			ArrayList items = new ArrayList();
			if (HasGridView())
			{
				GridViewColumnCollection columns = 
					((GridView)myTestObject.View).Columns;
				System.Collections.Generic.IEnumerator<GridViewColumn> enum1 =
					columns.GetEnumerator();
				double width = 0;
				while (enum1.MoveNext())
				{
					GridViewColumn column = enum1.Current;
					width = width+column.ActualWidth;
					items.Add(width);
				}
			}
			// The array holds one more entry than there are columns and starts with a leading 0.
			// Each entry is the running total of ActualWidth. For widths 50, 80 and 30 it is [0,
			// 50, 130, 160], so column k spans entries k to k+1. Callers index count+1, so count
			// must stay below the column count. With no GridView the result is just [0].
			columnWidth = new double[items.Count+1];
			columnWidth[0]=0;
			items.CopyTo(columnWidth, 1);
			return columnWidth;
		}

		/// <summary>
		/// Returns the Header for the column present
		/// at the given index in the ListView
		/// </summary>
		/// <param name="index">the index of the GridViewColumn in the ListView</param>
		/// <returns>the Header of the GridViewColumn</returns>
		private string GetColumnHeaderForIndex(int index)
		{
			string header = string.Empty;
			if (HasGridView())
			{
				GridViewColumnCollection columns = 
					((GridView)myTestObject.View).Columns;

				GridViewColumn[] columnsArr = new GridViewColumn[columns.Count];
				columns.CopyTo(columnsArr, 0);

				if(index < columnsArr.Length)
				{
					object clickedobject = columnsArr[index].Header;
					// Headers set as non-string content, such as a visual element, give an empty
					// string here. The caller then falls back to the column index.
					if ((clickedobject is string) && (clickedobject != null))
					{
						header = clickedobject.ToString();
					}
				}
			}
			return header;
		}

		/// <summary>
		/// Returns the Index of the GridViewColumn. If none
		/// found, returns -1
		/// </summary>
		/// <param name="column">the column to search</param>
		/// <returns>the Header of the GridViewColumn</returns>
		private int GetColumnIndexForColumn(GridViewColumn column)
		{
			if (HasGridView())
			{
				GridViewColumnCollection columns =
					((GridView)myTestObject.View).Columns;
				System.Collections.Generic.IEnumerator<GridViewColumn> enum1 = 
					columns.GetEnumerator();
				int count = 0;
				while (enum1.MoveNext())
				{
					GridViewColumn currentColumn = enum1.Current;
					if (currentColumn.Equals(column))
					{
						return count;
					}
					count++;
				}
			}
			// -1 is returned both outside GridView mode and when the column does not belong to the
			// current view.
			return -1;
		}

		/// <summary>
		/// Finds the <code>WpfSubitemInfo</code> of the <code>Cell</code> using the
		/// AutomationPeers passed in to it. The difference of the 
		/// bounding rectangles <code>selectedElementRect</code> and <code>testObjectRect</code>
		/// are used to get the value of the <code>WpfSubitemInfo</code>
		/// </summary>
		/// <param name="listViewPeer">the automation peers corresponding to the parent <code>ListView</code></param>
		/// <param name="itemPeer">the automation peers corresponding to the <code>ListViewItem</code></param>
		/// <param name="count">the index of teh GridViewColumn</param>
		/// <returns>the WpfSubitemInfo of the cell</returns>
		private WpfSubitemInfo FindSubitemInfoForListViewItem(
			ListViewAutomationPeer listViewPeer, 
			ListBoxItemAutomationPeer itemPeer, int count)
		{
			Rect selectedElementRect = itemPeer.GetBoundingRectangle();
			Rect testObjectRect = listViewPeer.GetBoundingRectangle();

			// Subitem is located in the ListViewItem.To access that, fetch
			// the corresponding ListViewItem and convert it into into an
			// ItemAutomationPeer. From the bounding rectangle of these two rects
			// acquire the width of the ListViewItem and the height of the ListView

			double [] arrColumnWidth = GetColumnWidth();

			// selectedElementRect -> X, Width are used
			// testObjectRect -> Y, Height are used
			// Refer SPR 9332 for more information
			Rect rect2 = 
				new Rect(
					testObjectRect.X + arrColumnWidth[count], 
					testObjectRect.Y, 
					arrColumnWidth[count+1]-arrColumnWidth[count],
					testObjectRect.Height);
			Rect rect = 
				Rect.Intersect(selectedElementRect, rect2);
			// The cell's top-left corner is moved from screen coordinates into the ListView's own
			// coordinates, because the subitem rect is kept relative to the test object.
			System.Windows.Point newpoint = 
				((FrameworkElement)theTestObject).PointFromScreen(
					rect.TopLeft);

			WpfSubitemInfo subItemInfo = new WpfSubitemInfo();
			subItemInfo.SetSubitemRect(
				new Rect(newpoint.X, newpoint.Y, 
				rect.Width, rect.Height));

			return subItemInfo;
		}

		/// <summary>
		/// Finds the <code>WpfSubitemInfo</code> of the <code>ColumnHeader</code> using the
		/// AutomationPeers passed in to it. The difference of the 
		/// bounding rectangles <code>selectedElementRect</code> and <code>testObjectRect</code>
		/// is used to get the value of the <code>WpfSubitemInfo</code>
		/// </summary>
		/// <param name="listViewPeer">the automation peers corresponding to the parent <code>ListView</code></param>
		/// <param name="itemPeer">the automation peers corresponding to the <code>ListViewItem</code></param>
		/// <param name="count">the index of the GridViewColumn</param>
		/// <returns>the WpfSubitemInfo of the ColumnHeader</returns>
		private WpfSubitemInfo FindSubitemInfoForColumnHeader(
			ListViewAutomationPeer listViewPeer, 
			ListBoxItemAutomationPeer itemPeer, int count)
		{
			Rect selectedElementRect = itemPeer.GetBoundingRectangle();
			Rect testObjectRect = listViewPeer.GetBoundingRectangle();
			double [] arrColumnWidth = GetColumnWidth();

			// The header band is taken as the space from the ListView's top down to the top of the
			// reference row. If the row starts at the ListView's top, the height is 0.
			double height = selectedElementRect.Y-testObjectRect.Y;
			Rect rect = new Rect(testObjectRect.X + arrColumnWidth[count], 
				testObjectRect.Y,
				arrColumnWidth[count+1]-arrColumnWidth[count],
				height);

			System.Windows.Point newpoint = 
				((FrameworkElement)theTestObject).PointFromScreen(
					rect.TopLeft);

			WpfSubitemInfo subItemInfo = new WpfSubitemInfo();
			subItemInfo.SetSubitemRect(
				new Rect(newpoint.X, newpoint.Y, 
				rect.Width, rect.Height));

			return subItemInfo;
		}

		/// <summary>
		/// Checks whether the test object is a WPF ListView
		/// and the View property is GridView
		/// </summary>
		/// <returns>true, if the test objects View property is
		/// GridView, false otherwise.
		/// </returns>
		private bool HasGridView()
		{
			// This is true only when the View is a GridView. A null View or any other view type
			// counts as having no grid.
			return (myTestObject.View != null && 
				myTestObject.View is GridView);
		}
	}
}
