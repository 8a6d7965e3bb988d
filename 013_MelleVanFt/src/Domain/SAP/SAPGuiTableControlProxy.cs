/*
 * Wraps an SAP GUI table control for the test framework. It exposes columns, rows, select modes
 * and scrollbar metrics as properties, turns recorded chains of SAP script commands into calls on
 * its own methods with typed subitem arguments, and builds test data from the rows and column
 * titles. The method names produced by GetProxySAPEventInfo (SelectRow, DeselectRow, SelectColumn,
 * DeselectColumn, SetColumnWidth, SetVerticalScrollBar, SetHorizontalScrollBar, ConfigureLayout)
 * are the virtual methods defined later, so renaming one means changing both places. The cached
 * columnTitles array is shared between GetColumnTitle and GetRowsData, and each member casts
 * theTestObject to GuiTableControl.
 */
using System;
using System.Collections;
using MelleVan.Ft.Script;
using LogLevel = MelleVan.Ft.Util.FtLog.LogLevel;
using MelleVan.Ft.Util.Protocol;
using Interop.SAPScripting;
using MelleVan.Ft;
using MelleVan.Ft.Domain;
using MelleVan.Ft.Util;
using MelleVan.Ft.Vp;
using MelleVan.Ft.Vp.Impl;
using MelleVan.Ft.Sys.Extension;
using MelleVan.Ft.Sys;
using MelleVan.Ft.Util.Logging;

namespace MelleVan.Ft.Domain.SAP
{
    public class SAPGuiTableControlProxy : SAPGuiVContainerProxy
    {

        #region Constants

        /// <summary>
        /// Descriptions for the three test data types, built by Message.Fmt when the proxy is
        /// constructed; GetTestDataTypes pairs them with the TESTDATA_ keys below.
        /// </summary>
        protected readonly string TESTDATA_LIST_DESCRIPTION = Message.Fmt("sap.control.datavp_list");
        protected readonly string TESTDATA_SELECTED_ROWS_DESCRIPTION = Message.Fmt("sap.table.datavp_selectedrows");
        protected readonly string TESTDATA_SELECTED_COLUMNS_DESCRIPTION = Message.Fmt("sap.table.datavp_selectedrows");

        protected const string PROPERTY_COLUMNS = "Columns";
        protected const string PROPERTY_ROWS = "Rows";
        protected const string PROPERTY_COLSELECTMODE = "ColSelectMode";
        protected const string PROPERTY_ROWSELECTMODE = "RowSelectMode";

        /// <summary>
        /// Scrollbar property names start with a dot, which keeps them apart from the plain names
        /// above; GetProperty, SetProperty and GetProperties all switch on these exact strings.
        /// </summary>
        protected const string PROPERTY_VERT_POS = ".VertScrollBarPosition";
        protected const string PROPERTY_HORZ_POS = ".HorzScrollBarPosition";
        protected const string PROPERTY_VERT_MAX = ".VertScrollBarMax";
        protected const string PROPERTY_VERT_MIN = ".VertScrollBarMin";
        protected const string PROPERTY_HORZ_MAX = ".HorzScrollBarMax";
        protected const string PROPERTY_HORZ_MIN = ".HorzScrollBarMin";
        protected const string PROPERTY_VERT_PAGESIZE = ".VertScrollBarPagesize";
        protected const string PROPERTY_HORZ_PAGESIZE = ".HorzScrollBarPagesize";

        #endregion Constants

        /// <summary>
        /// Column titles cached by GetColumnTitle on first use and reused afterwards; it is public,
        /// so other code can set or clear it, and it is rebuilt only when a requested index lies
        /// beyond its length.
        /// </summary>
        public string[] columnTitles = null;
			
        /// <summary>
        /// Keys accepted by GetTestData; each picks one branch of its switch.
        /// </summary>
        protected const string TESTDATA_LIST = "list";
        protected const string TESTDATA_SELECTED_ROWS = "selected_rows";
        protected const string TESTDATA_SELECTED_COLUMNS = "selected_columns";


        public SAPGuiTableControlProxy(SAPTestDomainImplementation domain, IChannel channel, object theTestObject) : base(domain, channel, theTestObject)
        {

        }

        #region TestObject

        public override System.String GetTestObjectClassName()
        {
            return "SAPGuiTableControlTestObject";
        }

        public override System.String GetRole() 
        {
            return "Table";
        }

        public override System.Boolean ShouldBeMapped()
        {
            return true;
        }

        #region Props

        /// <summary>
        /// Each named value is read live from the GuiTableControl, and every result, including the
        /// one from the base, goes through ConvertProperty before it is returned.
        /// </summary>
        public override System.Object GetProperty(System.String propertyName)
        {
            object val = null;
            
            switch (propertyName)
            {
                
                case PROPERTY_COLUMNS:

                    // Each column is wrapped in a proxy from the domain's proxy map, so callers
                    // get ProxyTestObject instances in collection order rather than raw COM
                    // objects; an empty collection yields an empty array.
                    GuiCollection guiCollection = ((GuiTableControl)theTestObject).Columns;
                    ProxyTestObject[] para = new ProxyTestObject[((ISapGenericCollection)guiCollection).Length];

                    for (int i = 0; i < ((ISapGenericCollection)guiCollection).Length; i++)
                    {
                        para[i] = domain.GetProxyMap().GetProxy(domain, channel, ((ISapGenericCollection)guiCollection).ElementAt(i));
                    }

                    val = para;
                    break;
                case PROPERTY_ROWS:

                    GuiCollection guiCollection1 = ((GuiTableControl)theTestObject).Rows;
                    ProxyTestObject[] para1 = new ProxyTestObject[((ISapGenericCollection)guiCollection1).Length];
                    for (int i = 0; i < ((ISapGenericCollection)guiCollection1).Length; i++)
                    {
                        para1[i] = domain.GetProxyMap().GetProxy(domain, channel, ((ISapGenericCollection)guiCollection1).ElementAt(i));
                    }

                    val = para1;
                    break;
                case PROPERTY_COLSELECTMODE:

                    val = ((GuiTableControl)theTestObject).ColSelectMode;
                    break;
                
                case PROPERTY_ROWSELECTMODE:

                    val = ((GuiTableControl)theTestObject).RowSelectMode;
                    break;
                
                case PROPERTY_VERT_POS:

                    // Every scrollbar case starts at -1 and keeps it when the table has no such
                    // scrollbar, so a caller sees -1 for the position, maximum, minimum or page
                    // size of a missing bar instead of an exception.
                    val = -1;
                    GuiScrollbar vpScrollBar = ((GuiTableControl)theTestObject).VerticalScrollbar;
                    if (vpScrollBar == null)
                        break;
                    val = ((ISapScrollbarTarget)vpScrollBar).Position;
                    break;
                
                case PROPERTY_HORZ_POS:

                    val = -1;
                    GuiScrollbar hpscrollBar = ((GuiTableControl)theTestObject).HorizontalScrollbar;
                    if (hpscrollBar == null)
                        break;
                    val = ((ISapScrollbarTarget)hpscrollBar).Position;
                    break;
                
                case PROPERTY_VERT_MAX:

                    val = -1;
                    GuiScrollbar vpMaxScrollBar = ((GuiTableControl)theTestObject).VerticalScrollbar;
                    if (vpMaxScrollBar == null)
                        break;
                    val = ((ISapScrollbarTarget)vpMaxScrollBar).Maximum;
                    break;
                
                case PROPERTY_VERT_MIN:

                    val = -1;
                    GuiScrollbar vpMinScrollBar = ((GuiTableControl)theTestObject).VerticalScrollbar;
                    if (vpMinScrollBar == null)
                        break;
                    val = ((ISapScrollbarTarget)vpMinScrollBar).Minimum;
                    break;
                
                case PROPERTY_HORZ_MAX:

                    val = -1;
                    GuiScrollbar hpMaxscrollBar = ((GuiTableControl)theTestObject).HorizontalScrollbar;
                    if (hpMaxscrollBar == null)
                        break;
                    val = ((ISapScrollbarTarget)hpMaxscrollBar).Maximum;
                    break;
                
                case PROPERTY_HORZ_MIN:

                    val = -1;
                    GuiScrollbar hpMinscrollBar = ((GuiTableControl)theTestObject).HorizontalScrollbar;
                    if (hpMinscrollBar == null)
                        break;
                    val = ((ISapScrollbarTarget)hpMinscrollBar).Minimum;
                    break;
                
                case PROPERTY_VERT_PAGESIZE:

                    val = -1;
                    GuiScrollbar VpscrollBar = ((GuiTableControl)theTestObject).VerticalScrollbar;
                    if (VpscrollBar == null)
                        break;
                    val = ((ISapScrollbarTarget)VpscrollBar).PageSize;
                    break;
                
                case PROPERTY_HORZ_PAGESIZE:

                    val = -1;
                    GuiScrollbar scrollBar = ((GuiTableControl)theTestObject).HorizontalScrollbar;
                    if (scrollBar == null)
                        break;
                    val = ((ISapScrollbarTarget)scrollBar).PageSize;
                    break;
                    
                default:
                    val = base.GetProperty(propertyName);
                    break;
            }
            return ConvertProperty(val);
        }
        /// <summary>
        /// Adds the eight scrollbar values to the base set; Hashtable.Add throws ArgumentException
        /// if the base already holds any of these keys, so these names must stay distinct from the
        /// base property names.
        /// </summary>
        public override System.Collections.Hashtable GetProperties() 
        {
            System.Collections.Hashtable ht = base.GetProperties();
            ht.Add(   PROPERTY_VERT_POS , GetPropertyInternal(PROPERTY_VERT_POS));
            ht.Add(   PROPERTY_HORZ_POS , GetPropertyInternal(PROPERTY_HORZ_POS));
            ht.Add(   PROPERTY_VERT_MAX , GetPropertyInternal(PROPERTY_VERT_MAX));
            ht.Add(   PROPERTY_VERT_MIN , GetPropertyInternal(PROPERTY_VERT_MIN));
            ht.Add(   PROPERTY_HORZ_MAX , GetPropertyInternal(PROPERTY_HORZ_MAX));
            ht.Add(   PROPERTY_HORZ_MIN , GetPropertyInternal(PROPERTY_HORZ_MIN));
            ht.Add(   PROPERTY_VERT_PAGESIZE , GetPropertyInternal(PROPERTY_VERT_PAGESIZE));
            ht.Add(   PROPERTY_HORZ_PAGESIZE , GetPropertyInternal(PROPERTY_HORZ_PAGESIZE));
            return ht;
        }

        /// <summary>
        /// Columns, rows and the select modes go into the non-value set rather than GetProperties;
        /// Columns and Rows are arrays of proxies built anew on each call.
        /// </summary>
        public override Hashtable GetNonValueProperties()
        {
            System.Collections.Hashtable ht = base.GetNonValueProperties();
            ht.Add(PROPERTY_COLUMNS, GetPropertyInternal(PROPERTY_COLUMNS));
            ht.Add(PROPERTY_ROWS, GetPropertyInternal(PROPERTY_ROWS));
            ht.Add(PROPERTY_COLSELECTMODE, GetPropertyInternal(PROPERTY_COLSELECTMODE));
            ht.Add(PROPERTY_ROWSELECTMODE, GetPropertyInternal(PROPERTY_ROWSELECTMODE));
            
            return ht;
        }

        /// <summary>
        /// Only the two scroll positions can be written; the other table properties listed below
        /// are read-only and throw PropertyAccessException, and unknown names go to the base.
        /// </summary>
        public override void SetProperty(System.String propertyName, System.Object val)
        {
            switch (propertyName)
            {
                
                // The value is parsed with int.Parse(val.ToString()), so "12" or a boxed 12 both
                // set position 12, a non-numeric value throws FormatException, and a missing
                // scrollbar makes the write do nothing.
                case PROPERTY_VERT_POS:

                    GuiScrollbar vpScrollBar = ((GuiTableControl)theTestObject).VerticalScrollbar;
                    if(vpScrollBar != null)
                       ((ISapScrollbarTarget)vpScrollBar).Position = int.Parse(val.ToString());
                    break;
                
                case PROPERTY_HORZ_POS:

                    GuiScrollbar horizontalScrollbar = ((GuiTableControl)theTestObject).HorizontalScrollbar;
                    if(horizontalScrollbar != null)
                       ((ISapScrollbarTarget)horizontalScrollbar).Position = int.Parse(val.ToString());
                    break;
                
                case PROPERTY_COLUMNS:
                case PROPERTY_ROWS:
                case PROPERTY_COLSELECTMODE:
                case PROPERTY_ROWSELECTMODE:
                case PROPERTY_VERT_MAX:
                case PROPERTY_VERT_MIN:
                case PROPERTY_HORZ_MAX:
                case PROPERTY_HORZ_MIN:
                case PROPERTY_VERT_PAGESIZE:
                case PROPERTY_HORZ_PAGESIZE:
                    throw new PropertyAccessException(GetObjectClassName() + "." + propertyName);
                
                default:
                    base.SetProperty(propertyName, val);
                    break;
            }
        }
        #endregion Props

        #endregion TestObject

        #region Proxy
		
        #region Event Mapping
		
        /// <summary>
        /// Turns one recorded command chain into a single SAPMethodInfo. commandArray holds arrays
        /// in which element 1 is a method or property name and elements from 2 on are its
        /// arguments. methodName ends as the name of the last such command unless a two- or
        /// three-command pattern rewrites it, and sapEventArgs collects the arguments the rewritten
        /// call will get.
        /// </summary>
        public override SAPMethodInfo[] GetProxySAPEventInfo(GuiComponent component, System.Object[] commandArray)
        {
            string methodName = null;
            ArrayList args = new ArrayList();
            try
            {
                ArrayList sapEventArgs = new ArrayList();
                for (int i = 0; i < commandArray.Length; i++)
                {

                    // Entries that are not arrays, or have fewer than two elements, add nothing to
                    // args or sapEventArgs and are skipped.
                    System.Array command = commandArray.GetValue(i) as System.Array;
                    if (command != null && command.Length >= 2)
                    {

                        // args keeps the names of the valid commands in order, so when none is
                        // skipped args[0] is the first command's name and args[2] the third's; the
                        // pattern checks below rely on these positions.
                        methodName = command.GetValue(1) as string;
                        args.Add(methodName);

                        // Two-command patterns: the first command names the target (an absolute
                        // row or a scrollbar) and the second supplies the value in its element 2.
                        if (i == 1)
                        {
                            //this would be a getAbsoluteRow("row", true)
                            string firstArg = args[0].ToString();
                            // Example: commands [_, "getAbsoluteRow", 4] then [_, "selected",
                            // true] first collect 4 into sapEventArgs, then replace it with new
                            // Row(4) and set methodName to SelectRow; with false the name becomes
                            // DeselectRow.
                            if (firstArg.CompareTo("getAbsoluteRow") == 0)
                            {
                                int index = int.Parse(sapEventArgs[0].ToString());
                                bool isSelected = bool.Parse(command.GetValue(2).ToString());
                                if (isSelected)
                                    methodName = "SelectRow";
                                else
                                    methodName = "DeselectRow";
                                // The raw index is swapped in place for a Row subitem, so
                                // SelectRow and DeselectRow receive the typed argument they check
                                // for.
                                sapEventArgs.RemoveAt(0);
                                sapEventArgs.Insert(0, new Row(index));
                                // continue skips the append step below, so the true/false flag
                                // never reaches the argument list.
                                continue;
                            }
                            else if (firstArg.CompareTo("verticalScrollbar") == 0)
                            {
                                // Example: [_, "verticalScrollbar"] then [_, "position", 7] yields
                                // SetVerticalScrollBar with a Position(7) appended after any
                                // arguments the first command carried.
                                methodName = "SetVerticalScrollBar";
                                int verticalScrollBar = int.Parse(command.GetValue(2).ToString());
                                sapEventArgs.Add(new Position(verticalScrollBar));
                                continue;
                            }
                            else if (firstArg.CompareTo("horizontalScrollbar") == 0)
                            {
                                methodName = "SetHorizontalScrollBar";
                                int horizontalScrollbar = int.Parse(command.GetValue(2).ToString());
                                sapEventArgs.Add(new Position(horizontalScrollbar));
                                continue;
                            }
                        }
                        else if (i == 2)
                        {
                            // Three-command pattern for a column: the first command is named
                            // columns, the first collected argument must parse as an integer
                            // column index, and the third command's name chooses between selected
                            // and width. Any exception here, such as a non-numeric index or an
                            // index past the last column, is logged, and an empty array is
                            // returned without falling back to the base mapping.
                            try {
                                //this would be a .columns(\"c1\").selected = true
                                string firstArg = args[0].ToString();
                                string secondArg = args[2].ToString();
                                if (firstArg.CompareTo("columns") == 0)
                                {
                                    int columnIndex = int.Parse(sapEventArgs[0].ToString());
                                    if (secondArg.CompareTo("selected") == 0)
                                    {
                                        bool isSelected = bool.Parse(command.GetValue(2).ToString());
                                        if (isSelected)
                                            methodName = "SelectColumn";
                                        else
                                            methodName = "DeselectColumn";


                                        // The index is replaced by a ColumnHeader holding the
                                        // column's title, since SelectColumn and DeselectColumn
                                        // find columns by title, not by position.
                                        sapEventArgs.RemoveAt(0);
                                        GuiTableColumn column = ((GuiTableControl)theTestObject).Columns.ElementAt(columnIndex) as GuiTableColumn;
                                        Text txt = new Text(column.Title);
                                        sapEventArgs.Insert(0, new ColumnHeader(txt));
                                        continue;
                                    }
                                    else if (secondArg.CompareTo("width") == 0)
                                    {
                                        // Unlike the selected case there is no continue, so the
                                        // width in element 2 of the third command is appended
                                        // after the header: for index 1 and width 20 the call
                                        // becomes SetColumnWidth(ColumnHeader(title of column 1),
                                        // 20).
                                        methodName = "SetColumnWidth";
                                        sapEventArgs.RemoveAt(0);
                                        GuiTableColumn column = ((GuiTableControl)theTestObject).Columns.ElementAt(columnIndex) as GuiTableColumn;
                                        Text txt = new Text(column.Title);
                                        sapEventArgs.Insert(0, new ColumnHeader(txt));

                                    }

                                }
                            }
                            catch (Exception e1)
                            {
                                Log("Exception in SAPGuiTableControlProxy " + e1.Message);
                                Log("StackTrace" + e1.StackTrace);
                                return new SAPMethodInfo[0];
                            }
                        }

                        // Arguments from element 2 onward are appended in order; this is how an
                        // index, position or width reaches the pattern checks of later commands.
                        if (command.Length >= 3)
                        {
                            for (int j = 2; j < command.Length; j++)
                                sapEventArgs.Add(command.GetValue(j));
                        }

                    }
                   
                }

                // A chain with no array of two or more elements leaves methodName null and falls
                // through to the base mapping.
                if (methodName != null)
                {
                    // A final command named press maps to the ConfigureLayout method.
                    if (methodName.CompareTo("press") == 0)
                    {
                        methodName = "ConfigureLayout";
                    }
                    SAPMethodInfo[] info = new SAPMethodInfo[1];
                    info[0].component = component;
                    info[0].args = sapEventArgs.ToArray();
                    info[0].method = methodName;
                    return info;
                }

            }
            catch(Exception e)
            {
                // Errors outside the column pattern are only logged; control then reaches the base
                // mapping below.
                Log(" Exception " + e.Message);
                Log("StackTrace" + e.StackTrace);
            }
            return base.GetProxySAPEventInfo(component, commandArray);
        }
  

        /// <summary>
        /// Reads a column number out of an id string: it takes the part before the last comma and
        /// returns what follows its last '['. Example: "tbl[0]/cell[3,5]" splits into
        /// "tbl[0]/cell[3" and "5]", and the "3" after the last '[' gives 3. A null id, an id
        /// without a comma, or a part that does not parse as an integer gives -1.
        /// </summary>
        public int GetColumnNumberFromIdProperty(string id)
        {
            int colIndex = -1;
            if (id == null)
            {
                return colIndex;
            }
            string[] idArray = id.Split(',');
            if (idArray.Length > 1)
            {
       
                //the first string should be of the form [0-9]+\]
                string firstIndex = idArray[idArray.Length - 2];
                string[] id1Array = firstIndex.Split('[');
                if (id1Array.Length > 0)
                {
                    string colIndexString = id1Array[id1Array.Length - 1];
                    try
                    {
                        colIndex = Int32.Parse(colIndexString);
                    }
                    catch (Exception)
                    {
                        //ignore
                    }
                }
            }
            return colIndex;
        }
        /// <summary>
        /// Returns the title at colIndex, or null for a negative index or one beyond the current
        /// column count. When the cache is missing or too short it is rebuilt from all columns:
        /// with a cache of 3 titles, index 4 rereads every column and, if the table now has 6
        /// columns, returns the fifth title. A cache that is long enough is used as is, even if the
        /// titles have changed since it was filled.
        /// </summary>
        public string GetColumnTitle(int colIndex)
        {
            if (colIndex < 0)
                return null;
            
            if(columnTitles != null && colIndex < columnTitles.Length)
              return columnTitles[colIndex];
            
            GuiCollection guiCollection = ((GuiTableControl)theTestObject).Columns;
            int count = ((ISapGenericCollection)guiCollection).Count;
            columnTitles = new string[count];
            for(int i = 0; i < count; i++)
            {
               columnTitles[i] = ((GuiTableColumn)(object)((ISapGenericCollection)guiCollection).ElementAt(i)).Title;
            }
            if(colIndex >= 0 && colIndex < count) 
                return columnTitles[colIndex];
            return null;
        }

        public override Hashtable GetTestDataTypes()
        {
            Hashtable ht = new HashtableEx();
            ht.Add(TESTDATA_LIST, TESTDATA_LIST_DESCRIPTION);
            ht.Add(TESTDATA_SELECTED_ROWS, TESTDATA_SELECTED_ROWS_DESCRIPTION);
            ht.Add(TESTDATA_SELECTED_COLUMNS, TESTDATA_SELECTED_COLUMNS_DESCRIPTION);
            return ht;
        }

        /// <summary>
        /// list: every row's cell texts under the column titles; selected_rows: the same for the
        /// selected rows; selected_columns: the titles of the selected columns.
        /// </summary>
        public override ITestData GetTestData(string testDataType)
        {
            switch (testDataType)
            {
                case TESTDATA_LIST:
                    return GetRowsData(false);
                case TESTDATA_SELECTED_ROWS:
                    return GetRowsData(true);
                case TESTDATA_SELECTED_COLUMNS:
                    // Titles are gathered in column order from every column whose Selected flag is
                    // set; when no column is selected the list is empty.
                    ArrayList titles = new ArrayList();
                    GuiCollection columns = ((GuiTableControl)theTestObject).Columns;
                    for (int i = 0; i < ((ISapGenericCollection)columns).Length; i++)
                    {
                        GuiTableColumn column = (GuiTableColumn)((ISapGenericCollection)columns).ElementAt(i);
                        if (column.Selected)
                            titles.Add(column.Title);
                    }
                    return new TestDataList(new TestDataElementList(titles.ToArray()));
            }
            return base.GetTestData(testDataType);
        }

        /// <summary>
        /// The texts of the cells of all rows (or of the selected ones), a row's cells read by
        /// position from the absolute row, with the column titles as headers.
        /// </summary>
        private TestDataTable GetRowsData(bool selectedOnly)
        {
            // Headers come from GetColumnTitle, which fills the columnTitles cache as a side
            // effect on the first call.
            TestDataTable table = new TestDataTable();
            GuiTableControl tableControl = (GuiTableControl)theTestObject;
            int columnCount = ((ISapGenericCollection)tableControl.Columns).Length;
            for (int c = 0; c < columnCount; c++)
            {
                table.SetColumnHeader(c, GetColumnTitle(c));
            }
            // The row count is fetched through Submit on the RowCount property and cast to int, so
            // it must come back as a boxed int; rows are then read by absolute index from 0 to
            // count - 1.
            int rowCount = (int)Submit("RowCount", "getproperty", null);
            for (int r = 0; r < rowCount; r++)
            {
                GuiTableRow row = tableControl.GetAbsoluteRow(r);
                // With selectedOnly, rows whose Selected flag is false are skipped, so the table
                // can hold fewer rows than rowCount.
                if (selectedOnly && !row.Selected)
                    continue;
                object[] cells = new object[columnCount];
                for (int c = 0; c < columnCount; c++)
                {
                    // The row's ElementAt is called through late-bound reflection with the column
                    // position c, and each result must be a GuiVComponent whose Text fills the
                    // cell.
                    object cell = row.GetType().InvokeMember("ElementAt", System.Reflection.BindingFlags.InvokeMethod, null, row, new object[] { c });
                    cells[c] = ((GuiVComponent)cell).Text;
                }
                table.Add(cells);
            }
            return table;
        }

        #endregion Event Mapping

        #region Substitem logic

        /// <summary>
        /// Select the specified subitem. 
        /// </summary>
        /// <param name="subitem">the subitem to select</param>
        public virtual void SelectRow(Subitem subitem)
        {
            // Only a Row subitem is accepted, and its index picks the row through GetAbsoluteRow;
            // any other subitem throws UnsupportedSubitemException.
            if (subitem is Row)
            {
                Row row = (Row)subitem;
                Index index = row.GetIndex();
                int i = index.GetIndex();

                ((GuiTableControl)theTestObject).GetAbsoluteRow(i).Selected = true;
            }
            else
                throw new UnsupportedSubitemException(subitem);
           
        }

        /// <summary>
        /// Deselect the specified subitem. 
        /// </summary>
        /// <param name="subitem">the subitem to select</param>
        public virtual void DeselectRow(Subitem subitem)
        {
            // Mirror of SelectRow that clears the row's Selected flag.
            if (subitem is Row)
            {
                Row row = (Row)subitem;
                Index index = row.GetIndex();
                int i = index.GetIndex();

                ((GuiTableControl)theTestObject).GetAbsoluteRow(i).Selected = false;
            }
            else
                throw new UnsupportedSubitemException(subitem);
        }

        

        /// <summary>
        /// Select the specified subitem. 
        /// </summary>
        /// <param name="subitem">the subitem to select</param>
        public virtual void SelectColumn(Subitem subitem)
        {
            // The column is found by comparing its title with the header text. Every column with
            // that title is selected, not only the first, and the comparison is culture-sensitive
            // because it uses string.CompareTo.
            if (subitem is ColumnHeader)
            {
                string columnTitle = null;

                ColumnHeader columnHeader = (ColumnHeader)subitem;
                // Only a Text header supplies a title; for any other header kind columnTitle stays
                // null and the CompareTo call below throws NullReferenceException.
                Subitem obj = columnHeader.GetHeader();
                if (obj is Text)
                {
                    Text text = (Text)obj;
                    columnTitle = text.GetText();
                }

                GuiCollection guiCollection = ((GuiTableControl)theTestObject).Columns;
                for (int i = 0; i < ((ISapGenericCollection)guiCollection).Length; i++)
                {
                    GuiTableColumn tc = (((ISapGenericCollection)guiCollection))
                    .ElementAt(i) as GuiTableColumn;
                    if (columnTitle.CompareTo(tc.Title) == 0)
                    {
                        tc.Selected = true;
                    }
                }

            }
            else
                throw new UnsupportedSubitemException(subitem);
        }

        /// <summary>
        /// Deselect the specified subitem. 
        /// </summary>
        /// <param name="subitem">the subitem to deselect</param>
        public virtual void DeselectColumn(Subitem subitem)
        {
            // Same title lookup as SelectColumn, clearing Selected on each matching column.
            if (subitem is ColumnHeader)
            {
                string columnTitle = null;

                ColumnHeader columnHeader = (ColumnHeader)subitem;
                Subitem obj = columnHeader.GetHeader();
                if (obj is Text)
                {
                    Text text = (Text)obj;
                    columnTitle = text.GetText();
                }

                GuiCollection guiCollection = ((GuiTableControl)theTestObject).Columns;
                for (int i = 0; i < ((ISapGenericCollection)guiCollection).Length; i++)
                {
                    GuiTableColumn tc = (((ISapGenericCollection)guiCollection))
                    .ElementAt(i) as GuiTableColumn;
                    if (columnTitle.CompareTo(tc.Title) == 0)
                    {
                        tc.Selected = false;
                    }
                }

            }
            else
                throw new UnsupportedSubitemException(subitem);
        }

        /// <summary>
        /// Set the Column Width with the specified Column title
        /// </summary>		
        /// <param name="subitem">the subitem to select</param>
        /// <param name="width">the width to set. </param>
        public virtual void SetColumnWidth(Subitem subitem, int width)
        {
            // Same title lookup as SelectColumn; width is written to every column whose title
            // matches, and no match leaves all widths unchanged.
            if (subitem is ColumnHeader)
            {
                string columnTitle = null;

                ColumnHeader columnHeader = (ColumnHeader)subitem;
                Subitem obj = columnHeader.GetHeader();
                if (obj is Text)
                {
                    Text text = (Text)obj;
                    columnTitle = text.GetText();
                }

                GuiCollection guiCollection = ((GuiTableControl)theTestObject).Columns;
                for (int i = 0; i < ((ISapGenericCollection)guiCollection).Length; i++)
                {
                    GuiTableColumn tc = (((ISapGenericCollection)guiCollection))
                    .ElementAt(i) as GuiTableColumn;
                    if (columnTitle.CompareTo(tc.Title) == 0)
                    {
                        tc.Width = width;
                    }
                }


            }
            else
                throw new UnsupportedSubitemException(subitem);
        }

        /// <summary>
        /// Set the vertical scroll bar
        /// </summary>
        /// <param name="subitem">the subitem to select</param>
        public virtual void SetVerticalScrollBar(Subitem subitem)
        {
            // Only a Position subitem is accepted. Its value is written straight to the vertical
            // scrollbar, which the table must have here, unlike SetProperty, which ignores a
            // missing bar.
            if (subitem is Position)
            {
                Position position = (Position)subitem;
                int pos = position.GetPosition();

                ((ISapScrollbarTarget)((GuiTableControl)theTestObject).VerticalScrollbar).Position = pos;
            }
            else
                throw new UnsupportedSubitemException(subitem);
        }

        /// <summary>
        /// Set the horizontal scroll bar
        /// </summary>
        /// <param name="subitem">the subitem to select</param>
        public virtual void SetHorizontalScrollBar(Subitem subitem)
        {
            // Horizontal counterpart of SetVerticalScrollBar with the same Position requirement.
            if (subitem is Position)
            {
                Position position = (Position)subitem;
                int pos = position.GetPosition();

                ((ISapScrollbarTarget)((GuiTableControl)theTestObject).HorizontalScrollbar).Position = pos;
            }
            else
                throw new UnsupportedSubitemException(subitem);
        }

        /// <summary>
        /// Used to reorder a column layout. The new layout is specified by a permutation string. 
        /// It contains comma-separated tokens, where the number refers to the old index 
        /// and the position refers to the new position.
        /// Example: "2,3,1" exchanges the first and second of three columns. 
        /// If a permutation string is specified 
        /// that doesn't reflect an existing column permutation, an exception is thrown.
        /// </summary>
        /// <param name="permutation">the permutation string</param>
        public virtual  void ReorderTable(string permutation)
        {     
            ((GuiTableControl)theTestObject).ReorderTable(permutation);

        }

        /// <summary>
        /// Used to change the appearance of a table, as determined by translation.
        /// If in debug test mode, a change contained in the vstest.sap will be required.
        /// </summary>		
        public virtual void ConfigureLayout()
        {
            ((GuiTableControl)theTestObject).ConfigureLayout();
        }

        /// <summary>
        /// Returns the row with the specified index determined by a GuiVContainer. 
        /// This is helpful in the case of large tables.
        /// </summary>
        /// <param name="index">row index to return</param>
        /// <returns>a ProxyTestObject</returns>
        public virtual ProxyTestObject GetAbsoluteRow(int index)
        {
            // The row is wrapped through the domain's proxy map, so the caller gets a proxy for
            // the row at that absolute index.
            GuiTableRow row = ((GuiTableControl)theTestObject).GetAbsoluteRow(index);
            return domain.GetProxyMap().GetProxy(domain, channel, row);
        }

        /// <summary>
        /// This function can be used to select all columns. If in debug test mode 
        /// a change contained in the vstest.sap will be required.
        /// </summary>	
        public virtual void SelectAllColumns()
        {
            ((GuiTableControl)theTestObject).SelectAllColumns();
        }

        /// <summary>
        /// This function can be used to deselect all columns. If in debug test mode 
        /// a change contained in the vstest.sap will be required.
        /// </summary>	
        public virtual void DeselectAllColumns()
        {
            // Deselecting all columns is forwarded only when SAPUtils.SAPGuiVersion() returns 640
            // or more; lower values throw UnsupportedMethodException naming that version.
            if(SAPUtils.SAPGuiVersion() >= 640)
               ((GuiTableControl)theTestObject).DeselectAllColumns();
            else throw new UnsupportedMethodException("DeselectAllColumns()", "SAPGuiVersion : " + SAPUtils.SAPGuiVersion());
        }


        #endregion Substitem logic


        #endregion Proxy
    }
   
}
