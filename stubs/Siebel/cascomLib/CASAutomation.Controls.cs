// Stand-in for the Siebel automation object (Interop.cascomLib): the methods of each class of Siebel
// object (application, applet, list, text, picklist, calendar, tree, menu, tabs, tasks, ...) and the
// properties each derives from its state. Each method changes the object tree in memory and returns
// its result in the types part 002's proxies cast to (bool, int, string, object[,]). Written from
// the calls part 002's proxies make.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Interop.cascomLib
{
	public partial class CASAutomation
	{
		private const string TextClasses = "SiebText SiebTextArea SiebRichText SiebCalculator SiebCalendar SiebCurrency SiebCommunicationsToolbar SiebPicklist";
		private const string ListClasses = "SiebPicklist SiebPDQ SiebToolbar SiebViewApplets SiebThreadbar SiebCommunicationsToolbar";

		private static void DefineControls()
		{
			DefineApplication();
			DefineContainers();
			DefineList();
			DefineTextControls();
			DefineCalendar();
			DefineCalculator();
			DefineEntryControls();
			DefineTabs();
			DefineTree();
			DefineMenu();
			DefineTasks();
		}

		/// <summary>
		/// The properties an object derives from its state (counts, active entries, the text of a list
		/// column at the active row, a calendar's date parts).
		/// </summary>
		private Dictionary<string, object> Derived(CASObject o)
		{
			Dictionary<string, object> d = new Dictionary<string, object>();
			if (IsColumn(o))
			{
				string cell = CellOfActiveRow(o);
				d["Text"] = cell;
				if (o.ClassName == "SiebPicklist")
					d["ActiveItem"] = cell;
				if (o.ClassName == "SiebCheckbox")
					d["IsChecked"] = cell == "Y";
			}
			switch (o.ClassName)
			{
				case "SiebView":
				case "SiebTaskStep":
					d["AppletCount"] = ChildrenOf(o, "SiebApplet").Count;
					d["ActiveApplet"] = ActiveApplet(o);
					break;
				case "SiebList":
					ListState s = List(o);
					d["RowsCount"] = RowsInSet(o, s);
					d["ColumnsCount"] = o.Children.Count;
					d["ActiveRow"] = s.Active < 0 ? -1 : s.Active - s.Start;
					d["SelectedRows"] = string.Join("|", s.Selected.Where(r => r >= s.Start && r < s.Start + RowsInSet(o, s)).Select(r => (r - s.Start).ToString()));
					break;
				case "SiebCalendar":
					if (!IsColumn(o))
						d["Text"] = CalendarText(o);
					d["TimeZoneCount"] = o.Items.Count;
					Stored(d, o, "Day", "Month", "Year", "Time", "TimeZone");
					break;
				case "SiebPicklist":
				case "SiebPDQ":
				case "SiebToolbar":
				case "SiebViewApplets":
				case "SiebMenu":
					d["Count"] = o.Items.Count;
					string active;
					if (ActiveEntry.TryGetValue(o.ClassName, out active))
						Stored(d, o, active);
					break;
				case "SiebThreadbar":
					d["Count"] = o.Items.Count;
					d["ActiveThreadItem"] = o.Items.Count == 0 ? null : o.Items[o.Items.Count - 1].UIName;
					d["ThreadItems"] = ThreadItems(o);
					break;
				case "SiebPageTabs":
					d["Count"] = d["ScreenCount"] = o.Items.Count;
					CASItem screen = ActiveScreen(o);
					d["ActiveScreen"] = screen == null ? null : screen.RepositoryName;
					d["ViewCount"] = screen == null ? 0 : screen.Items.Count;
					CASItem view = ActiveView(o, screen);
					d["ActiveView"] = view == null ? null : view.RepositoryName;
					break;
				case "SiebScreenViews":
					d["Count"] = o.Items.Count;
					Stored(d, o, "ActiveView");
					foreach (string level in Levels)
						d[level + "Count"] = AtLevel(o, level).Count;
					break;
				case "SiebTree":
					CASItem selected = Nodes(o.Items).FirstOrDefault(n => n.Selected);
					d["ActiveTreeItem"] = selected == null ? null : selected.UIName;
					break;
				case "SiebTaskAssistant":
					d["TaskCount"] = o.Items.Count;
					CASItem task = o["ActiveTaskId"] == null ? null : FindItem(o.Items, (string)o["ActiveTaskId"]);
					d["StepCount"] = task == null ? 0 : task.Items.Count;
					d["ActiveTask"] = task == null ? null : task.UIName;
					d["ActiveTaskId"] = task == null ? null : task.RepositoryName;
					d["ActiveStepNum"] = task == null ? 0 : Convert.ToInt32(o["ActiveStepNum"]);
					break;
				case "SiebTaskUIPane":
					d["TaskCount"] = ChildrenOf(o, "SiebTaskLink").Count;
					CASObject link = ActiveTaskLink(o);
					d["StepCount"] = link == null ? 0 : link.Items.Count;
					d["ActiveTask"] = link == null ? null : link.RepositoryName;
					break;
			}
			return d;
		}

		/// <summary>
		/// Answers the named properties as set on the object (null while unset), unless already derived.
		/// </summary>
		private static void Stored(Dictionary<string, object> d, CASObject o, params string[] names)
		{
			foreach (string name in names)
			{
				if (!d.ContainsKey(name))
					d[name] = o[name];
			}
		}

		// ---- Application ------------------------------------------------------------------------

		private static void DefineApplication()
		{
			// A keyboard shortcut of the application, e.g. "Ctrl+S"; what it triggers is not modelled.
			Def("SiebApplication", "ProcessKeyboardAccelerator", c =>
			{
				c.Argc(1);
				if (c.Str(0).Trim().Length == 0)
					throw c.Bad("no keys");
				c.Act();
				return null;
			});
			// The tree is always settled.
			Def("SiebApplication", "Sync", c =>
			{
				c.Argc(0);
				return null;
			});
			Def("SiebApplication", "GetLastErrorCode", c => c.Cas.LastErrorCode);
			Def("SiebApplication", "GetLastErrorMessage", c => c.Cas.LastErrorMessage);
			Def("SiebApplication", "GetLastOpTime", c => c.Cas.LastOpTime);
			Def("SiebApplication", "GetLastOpId", c => c.Cas.LastOpId);
			Def("SiebApplication", "GetBusyTime", c => c.Cas.BusyTime());
			Def("SiebApplication", "GetSessionId", c => c.Cas.SessionId);
			// Returns the time-out now in force.
			Def("SiebApplication", "SetTimeOut", c =>
			{
				c.Argc(1);
				int seconds = c.Int(0);
				if (seconds < 0)
					throw c.Bad("the time-out can't be negative");
				return c.Cas.TimeOut = seconds;
			});
		}

		// ---- Views, applets ---------------------------------------------------------------------

		private static void DefineContainers()
		{
			Def("SiebView", "AppletCount", c =>
			{
				c.Argc(0);
				return ChildrenOf(c.O, "SiebApplet").Count;
			});
			Def("SiebView", "ActiveApplet", c =>
			{
				c.Argc(0);
				return ActiveApplet(c.O);
			});
			Def("SiebApplet", "GetActiveControlName", c =>
			{
				c.Argc(0);
				return c.O["ActiveControl"] as string ?? "";
			});
			Def("SiebApplet", "IsControlExists", c =>
			{
				c.Argc(1);
				return c.O.Children.Any(o => o.RepositoryName == c.Str(0));
			});
			Def("SiebApplet", "SetActiveControl", c =>
			{
				c.Argc(1);
				if (!c.O.Children.Any(o => o.RepositoryName == c.Str(0)))
					throw c.Bad("no control \"" + c.Str(0) + "\"");
				c.O["ActiveControl"] = c.Str(0);
				return null;
			});
			// A button or link: the click itself is the action (what it triggers is not modelled); a
			// task link starts its task in its task pane.
			Def("SiebButton SiebAlphaTabs SiebTaskLink", "Click", c =>
			{
				c.Argc(0);
				c.Act();
				if (c.O.ClassName == "SiebTaskLink" && c.O.Parent != null && c.O.Parent.ClassName == "SiebTaskUIPane")
					c.O.Parent["ActiveTask"] = c.O.RepositoryName;
				return null;
			});
		}

		/// <summary>
		/// The "ActiveApplet" property set on a view, else its first applet's repository name.
		/// </summary>
		private static string ActiveApplet(CASObject view)
		{
			string active = view["ActiveApplet"] as string;
			if (active != null)
				return active;
			CASObject first = view.Children.FirstOrDefault(o => o.ClassName == "SiebApplet");
			return first == null ? "" : first.RepositoryName;
		}

		// ---- List -------------------------------------------------------------------------------

		/// <summary>
		/// The rows shown (the row set: "RowSetSize" rows from Start, 10 unless set), the active row
		/// and the selected and expanded rows, as indexes into <see cref="CASObject.Rows"/>.
		/// </summary>
		private sealed class ListState
		{
			public int Start;
			public int Active = -1;
			public SortedSet<int> Selected = new SortedSet<int>();
			public HashSet<int> Expanded = new HashSet<int>();
		}

		private static ListState List(CASObject list)
		{
			object o;
			if (!list.State.TryGetValue("list", out o))
				list.State["list"] = o = new ListState();
			ListState s = (ListState)o;
			int rows = list.Rows.Count;
			s.Start = Math.Max(0, Math.Min(s.Start, rows - 1));
			s.Selected.RemoveWhere(r => r >= rows);
			if (s.Active >= rows)
				s.Active = rows - 1;
			if (s.Active < 0 && rows > 0)
				Activate(s, s.Start);
			return s;
		}

		private static void Activate(ListState s, int row)
		{
			s.Active = row;
			s.Selected.Clear();
			s.Selected.Add(row);
		}

		private static int SetSize(CASObject list)
		{
			object size = list["RowSetSize"];
			return size == null ? 10 : Math.Max(1, Convert.ToInt32(size, CultureInfo.InvariantCulture));
		}

		private static int RowsInSet(CASObject list, ListState s)
		{
			return Math.Max(0, Math.Min(SetSize(list), list.Rows.Count - s.Start));
		}

		/// <summary>
		/// The index into the rows of row <paramref name="arg"/> of the call, counted from 0 in the row
		/// set shown.
		/// </summary>
		private static int Row(Call c, ListState s, int arg)
		{
			int row = c.Int(arg);
			int count = RowsInSet(c.O, s);
			if (row < 0 || row >= count)
				throw c.Bad("row " + row + " is out of the range [0.." + (count - 1) + "]");
			return s.Start + row;
		}

		private static CASObject ListColumn(Call c, int arg)
		{
			CASObject column = c.O.Children.FirstOrDefault(o => o.RepositoryName == c.Str(arg));
			if (column == null)
				throw c.Bad("no column \"" + c.Str(arg) + "\"");
			return column;
		}

		private static bool IsColumn(CASObject o)
		{
			return o.Parent != null && o.Parent.ClassName == "SiebList";
		}

		private static string Cell(CASObject list, int row, int column)
		{
			string[] cells = list.Rows[row];
			return cells != null && column < cells.Length ? cells[column] ?? "" : "";
		}

		private static string CellOfActiveRow(CASObject column)
		{
			ListState s = List(column.Parent);
			return s.Active < 0 ? "" : Cell(column.Parent, s.Active, column.Parent.Children.IndexOf(column));
		}

		/// <summary>
		/// Sets the value of a control: for a list column the cell of the list's active row, else the
		/// property <paramref name="property"/>.
		/// </summary>
		private static void SetValue(Call c, string property, object value, string cell)
		{
			if (!IsColumn(c.O))
			{
				c.O[property] = value;
				return;
			}
			CASObject list = c.O.Parent;
			ListState s = List(list);
			if (s.Active < 0)
				throw c.Fails("the list has no active row");
			int column = list.Children.IndexOf(c.O);
			string[] cells = list.Rows[s.Active] ?? new string[0];
			if (cells.Length <= column)
				Array.Resize(ref cells, list.Children.Count);
			cells[column] = cell;
			list.Rows[s.Active] = cells;
		}

		private static void DefineList()
		{
			const string L = "SiebList";
			Def(L, "NextRowSet", c =>
			{
				c.Argc(0);
				c.Act();
				ListState s = List(c.O);
				if (s.Start + SetSize(c.O) >= c.O.Rows.Count)
					throw c.Fails("there is no next row set");
				s.Start += SetSize(c.O);
				Activate(s, s.Start);
				return null;
			});
			Def(L, "PreviousRowSet", c =>
			{
				c.Argc(0);
				c.Act();
				ListState s = List(c.O);
				if (s.Start == 0)
					throw c.Fails("there is no previous row set");
				s.Start = Math.Max(0, s.Start - SetSize(c.O));
				Activate(s, s.Start);
				return null;
			});
			Def(L, "FirstRowSet LastRowSet", c =>
			{
				c.Argc(0);
				c.Act();
				ListState s = List(c.O);
				if (c.O.Rows.Count == 0)
					return null;
				s.Start = c.Method == "FirstRowSet" ? 0 : (c.O.Rows.Count - 1) / SetSize(c.O) * SetSize(c.O);
				Activate(s, s.Start);
				return null;
			});
			Def(L, "NextRow", c =>
			{
				c.Argc(0);
				c.Act();
				ListState s = List(c.O);
				if (s.Active + 1 >= c.O.Rows.Count)
					throw c.Fails("there is no next row");
				Activate(s, s.Active + 1);
				if (s.Active >= s.Start + SetSize(c.O))
					s.Start += SetSize(c.O);
				return null;
			});
			Def(L, "PreviousRow", c =>
			{
				c.Argc(0);
				c.Act();
				ListState s = List(c.O);
				if (s.Active <= 0)
					throw c.Fails("there is no previous row");
				Activate(s, s.Active - 1);
				if (s.Active < s.Start)
					s.Start = Math.Max(0, s.Start - SetSize(c.O));
				return null;
			});
			// Expands or collapses the hierarchy under the active row.
			Def(L, "ClickHier", c =>
			{
				c.Argc(0);
				c.Act();
				ListState s = List(c.O);
				if (s.Active < 0)
					throw c.Fails("the list has no active row");
				if (!s.Expanded.Remove(s.Active))
					s.Expanded.Add(s.Active);
				return null;
			});
			Def(L, "ActivateRow", c =>
			{
				c.Argc(1);
				c.Act();
				ListState s = List(c.O);
				Activate(s, Row(c, s, 0));
				return null;
			});
			Def(L, "IsRowExpanded", c =>
			{
				c.Argc(1);
				ListState s = List(c.O);
				return s.Expanded.Contains(Row(c, s, 0));
			});
			// Activates the row; the column must be a drill-down column ("IsDrillDown" true). The view
			// the drill-down opens is not modelled.
			Def(L, "DrillDownColumn", c =>
			{
				c.Argc(2);
				c.Act();
				CASObject column = ListColumn(c, 0);
				ListState s = List(c.O);
				int row = Row(c, s, 1);
				if (!IsTrue(column["IsDrillDown"]))
					throw c.Fails("column \"" + column.RepositoryName + "\" has no drill-down");
				Activate(s, row);
				return null;
			});
			// Sorts all rows by the column (as numbers when every cell is one), back to the first
			// row set.
			Def(L, "AscendSort DescendSort", c =>
			{
				c.Argc(1);
				c.Act();
				CASObject column = ListColumn(c, 0);
				int index = c.O.Children.IndexOf(column);
				List<string[]> rows = c.O.Rows;
				decimal unused;
				bool numbers = rows.All(r => decimal.TryParse(Cell(rows, r, index), NumberStyles.Number, CultureInfo.InvariantCulture, out unused));
				Func<string[], string> key = r => Cell(rows, r, index);
				List<string[]> sorted = numbers
					? rows.OrderBy(r => decimal.Parse(key(r), NumberStyles.Number, CultureInfo.InvariantCulture)).ToList()
					: rows.OrderBy(key, StringComparer.OrdinalIgnoreCase).ToList();
				if (c.Method == "DescendSort")
					sorted.Reverse();
				rows.Clear();
				rows.AddRange(sorted);
				foreach (CASObject other in c.O.Children)
					other.State.Remove("sort");
				column.State["sort"] = c.Method == "AscendSort" ? "Ascending" : "Descending";
				ListState s = List(c.O);
				s.Start = 0;
				s.Expanded.Clear();
				Activate(s, rows.Count > 0 ? 0 : -1);
				if (rows.Count == 0)
					s.Selected.Clear();
				return null;
			});
			Def(L, "GetColumnSort", c =>
			{
				c.Argc(1);
				object sort;
				return ListColumn(c, 0).State.TryGetValue("sort", out sort) ? sort : "";
			});
			Def(L, "IsColumnExists", c =>
			{
				c.Argc(1);
				return c.O.Children.Any(o => o.RepositoryName == c.Str(0));
			});
			Def(L, "IsColumnDrillDown", c =>
			{
				c.Argc(1);
				return IsTrue(ListColumn(c, 0)["IsDrillDown"]);
			});
			Def(L, "GetColumnRepositoryName", c =>
			{
				c.Argc(1);
				CASObject column = c.O.Children.FirstOrDefault(o => o.UIName == c.Str(0));
				if (column == null)
					throw c.Bad("no column with UI name \"" + c.Str(0) + "\"");
				return column.RepositoryName;
			});
			Def(L, "GetColumnUIName", c =>
			{
				c.Argc(1);
				return ListColumn(c, 0).UIName;
			});
			// The class of the column's control, e.g. "SiebText".
			Def(L, "GetColumnType", c =>
			{
				c.Argc(1);
				return ListColumn(c, 0).ClassName;
			});
			Def(L, "GetColumnRepositoryNameByIndex", c =>
			{
				c.Argc(1);
				return At(c, c.O.Children, c.Int(0)).RepositoryName;
			});
			// "NONE" selects the row alone, "CTRL" adds or removes it, "SHIFT" selects from the active
			// row to it; the row becomes the active row.
			Def(L, "SelectRow", c =>
			{
				c.Argc(2);
				c.Act();
				ListState s = List(c.O);
				int row = Row(c, s, 0);
				switch (c.Str(1).ToUpperInvariant())
				{
					case "NONE":
						Activate(s, row);
						break;
					case "CTRL":
						if (!s.Selected.Remove(row))
							s.Selected.Add(row);
						s.Active = row;
						break;
					case "SHIFT":
						int from = Math.Max(0, Math.Min(s.Active, row));
						int to = Math.Max(s.Active, row);
						s.Selected.Clear();
						for (int r = from; r <= to; r++)
							s.Selected.Add(r);
						s.Active = row;
						break;
					default:
						throw c.Bad("select type \"" + c.Str(1) + "\" is not NONE, CTRL or SHIFT");
				}
				return null;
			});
			Def(L, "GetCellText", c =>
			{
				c.Argc(2);
				CASObject column = ListColumn(c, 0);
				ListState s = List(c.O);
				return Cell(c.O, Row(c, s, 1), c.O.Children.IndexOf(column));
			});
			// The sum of the column's cells that are numbers, over all rows; "" if none is.
			Def(L, "GetTotalsValue", c =>
			{
				c.Argc(1);
				int index = c.O.Children.IndexOf(ListColumn(c, 0));
				decimal sum = 0, value;
				bool any = false;
				for (int r = 0; r < c.O.Rows.Count; r++)
				{
					if (decimal.TryParse(Cell(c.O, r, index), NumberStyles.Number, CultureInfo.InvariantCulture, out value))
					{
						sum += value;
						any = true;
					}
				}
				return any ? sum.ToString(CultureInfo.InvariantCulture) : "";
			});
			Def(L, "GetActiveControlName", c =>
			{
				c.Argc(0);
				return c.O["ActiveControl"] as string ?? "";
			});
			Def(L, "SetActiveControl", c =>
			{
				c.Argc(1);
				c.O["ActiveControl"] = ListColumn(c, 0).RepositoryName;
				return null;
			});
			// Freezes the column, or thaws it ("IsFrozen").
			Def(L, "ToggleFrozenColumns", c =>
			{
				c.Argc(1);
				c.Act();
				CASObject column = ListColumn(c, 0);
				column["IsFrozen"] = !IsTrue(column["IsFrozen"]);
				return null;
			});
			Def(L, "DoubleClick", c =>
			{
				c.Argc(2);
				c.Act();
				ListState s = List(c.O);
				int row = Row(c, s, 0);
				CASObject column = ListColumn(c, 1);
				Activate(s, row);
				c.O["ActiveControl"] = column.RepositoryName;
				return null;
			});
			// Row 0: the columns' UI names; then the rows of the row set shown.
			Def(L, "GetData", c =>
			{
				c.Argc(0);
				ListState s = List(c.O);
				int rows = RowsInSet(c.O, s);
				object[,] table = new object[rows + 1, c.O.Children.Count];
				for (int col = 0; col < c.O.Children.Count; col++)
				{
					table[0, col] = c.O.Children[col].UIName;
					for (int r = 0; r < rows; r++)
						table[r + 1, col] = Cell(c.O, s.Start + r, col);
				}
				return table;
			});
		}

		private static string Cell(List<string[]> rows, string[] row, int column)
		{
			return row != null && column < row.Length ? row[column] ?? "" : "";
		}

		private static bool IsTrue(object value)
		{
			return value != null && Convert.ToBoolean(value, CultureInfo.InvariantCulture);
		}

		// ---- Text, check box, currency, communications toolbar ----------------------------------

		private static void DefineTextControls()
		{
			Def("SiebText SiebTextArea SiebRichText SiebCurrency SiebCommunicationsToolbar", "SetText", c =>
			{
				c.Argc(1);
				c.Act();
				string text = c.Str(0);
				SetValue(c, "Text", text, text);
				if (c.O.ClassName == "SiebCurrency")
					SplitAmount(c.O, text);
				return null;
			});
			Def(TextClasses, "Text", c =>
			{
				c.Argc(0);
				bool found;
				return (string)c.Cas.GetPropertyValue(c.O, "Text", out found) ?? "";
			});
			Def("SiebText SiebCurrency SiebCalculator", "OpenPopup", c =>
			{
				c.Argc(0);
				c.Act();
				c.O["IsOpen"] = true;
				return null;
			});
			Def("SiebCurrency", "ClosePopup", c =>
			{
				c.Argc(0);
				c.Act();
				if (!IsTrue(c.O["IsOpen"]))
					throw c.Fails("the popup is not open");
				c.O["IsOpen"] = false;
				return null;
			});
			// "Backspace" takes off the last character; other keys leave the text as it is.
			Def("SiebText SiebCurrency", "ProcessKey", c =>
			{
				c.Argc(1);
				c.Act();
				bool found;
				string text = (string)c.Cas.GetPropertyValue(c.O, "Text", out found) ?? "";
				if (KeyIs(c.Str(0), "Backspace") && text.Length > 0)
					SetValue(c, "Text", text.Substring(0, text.Length - 1), text.Substring(0, text.Length - 1));
				return null;
			});
			Def("SiebCheckbox", "SetOn SetOff", c =>
			{
				c.Argc(0);
				c.Act();
				SetCheck(c, c.Method == "SetOn");
				return null;
			});
			Def("SiebCheckbox", "SetIndeterminate", c =>
			{
				c.Argc(0);
				c.Act();
				SetCheck(c, false);
				c.O["IsIndeterminate"] = true;
				return null;
			});
			// "Space" turns the check box over; other keys leave it.
			Def("SiebCheckbox", "ProcessKey", c =>
			{
				c.Argc(1);
				c.Act();
				bool found;
				if (KeyIs(c.Str(0), "Space"))
					SetCheck(c, !IsTrue(c.Cas.GetPropertyValue(c.O, "IsChecked", out found)));
				return null;
			});
			Def("SiebCommunicationsToolbar", "Click", c =>
			{
				c.Argc(1);
				c.Act();
				CASItem button = Item(c, c.O.Items, c.Str(0));
				if (!button.Enabled)
					throw c.Fails("button \"" + c.Str(0) + "\" is disabled");
				return null;
			});
			// A button's tooltip is its UI name.
			Def("SiebCommunicationsToolbar", "GetButtonTooltip", c =>
			{
				c.Argc(1);
				return Item(c, c.O.Items, c.Str(0)).UIName;
			});
			Def("SiebCommunicationsToolbar", "GetButtonState", c =>
			{
				c.Argc(1);
				return Item(c, c.O.Items, c.Str(0)).Enabled ? "Enabled" : "Disabled";
			});
			// Shows the tooltip in the toolbar's "Message".
			Def("SiebCommunicationsToolbar", "ShowButtonTooltip", c =>
			{
				c.Argc(1);
				c.O["Message"] = Item(c, c.O.Items, c.Str(0)).UIName;
				return null;
			});
			Def("SiebCommunicationsToolbar", "SelectWorkItem", c =>
			{
				c.Argc(1);
				c.Act();
				if (c.Int(0) < 0)
					throw c.Bad("work item " + c.Int(0) + " is not valid");
				c.O["CurrentWorkItem"] = c.Int(0);
				return null;
			});
		}

		private static void SetCheck(Call c, bool on)
		{
			SetValue(c, "IsChecked", on, on ? "Y" : "N");
			c.O.Properties.Remove("IsIndeterminate");
		}

		/// <summary>
		/// A currency text such as "125.50 USD": the number goes to "Amount", the letters to
		/// "CurrencyCode".
		/// </summary>
		private static void SplitAmount(CASObject o, string text)
		{
			decimal amount;
			foreach (string part in text.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries))
			{
				if (decimal.TryParse(part, NumberStyles.Number, CultureInfo.InvariantCulture, out amount))
					o["Amount"] = part;
				else if (part.All(char.IsLetter))
					o["CurrencyCode"] = part;
			}
		}

		private static bool KeyIs(string key, string name)
		{
			return string.Equals(key.Trim(), name, StringComparison.OrdinalIgnoreCase);
		}

		// ---- Calendar ---------------------------------------------------------------------------

		private static readonly string[] DateFormats = { "M/d/yyyy", "MM/dd/yyyy" };
		private static readonly string[] TimeFormats = { "H:mm", "H:mm:ss", "h:mm tt", "h:mm:ss tt" };

		/// <summary>
		/// The calendar's date ("Day", "Month", "Year"); null while none is set.
		/// </summary>
		private static DateTime? CalendarDate(CASObject o)
		{
			if (o["Year"] == null || o["Month"] == null || o["Day"] == null)
				return null;
			return new DateTime(Convert.ToInt32(o["Year"]), Convert.ToInt32(o["Month"]), Convert.ToInt32(o["Day"]));
		}

		private static void SetDate(CASObject o, DateTime date)
		{
			o["Year"] = date.Year;
			o["Month"] = date.Month;
			o["Day"] = date.Day;
		}

		/// <summary>
		/// "MM/dd/yyyy", followed by the time if one is set; "" while no date is set.
		/// </summary>
		private static string CalendarText(CASObject o)
		{
			DateTime? date = CalendarDate(o);
			if (date == null)
				return "";
			string time = o["Time"] as string;
			string text = date.Value.ToString("MM/dd/yyyy", CultureInfo.InvariantCulture);
			return string.IsNullOrEmpty(time) ? text : text + " " + time;
		}

		private static void DefineCalendar()
		{
			const string C = "SiebCalendar";
			// "MM/dd/yyyy", optionally followed by a time ("HH:mm[:ss]" or "h:mm[:ss] AM").
			Def(C, "SetText", c =>
			{
				c.Argc(1);
				c.Act();
				string text = c.Str(0).Trim();
				int space = text.IndexOf(' ');
				string datePart = space < 0 ? text : text.Substring(0, space);
				DateTime date;
				if (!DateTime.TryParseExact(datePart, DateFormats, CultureInfo.InvariantCulture, DateTimeStyles.None, out date))
					throw c.Bad("\"" + text + "\" is not a date MM/dd/yyyy");
				string time = space < 0 ? null : Time(c, text.Substring(space + 1));
				if (IsColumn(c.O))
				{
					SetValue(c, "Text", null, date.ToString("MM/dd/yyyy", CultureInfo.InvariantCulture) + (time == null ? "" : " " + time));
					return null;
				}
				SetDate(c.O, date);
				c.O["Time"] = time;
				return null;
			});
			Def(C, "SetTime", c =>
			{
				c.Argc(1);
				c.Act();
				c.O["Time"] = Time(c, c.Str(0));
				return null;
			});
			Def(C, "SetDay SetMonth SetYear", c =>
			{
				c.Argc(1);
				c.Act();
				DateTime date = CalendarDate(c.O) ?? DateTime.Today;
				int n = c.Int(0);
				try
				{
					if (c.Method == "SetDay")
						date = new DateTime(date.Year, date.Month, n);
					else if (c.Method == "SetMonth")
						date = new DateTime(date.Year, n, Math.Min(date.Day, DateTime.DaysInMonth(date.Year, n)));
					else
						date = new DateTime(n, date.Month, Math.Min(date.Day, DateTime.DaysInMonth(n, date.Month)));
				}
				catch (ArgumentOutOfRangeException)
				{
					throw c.Bad(n + " is not a valid " + c.Method.Substring(3).ToLowerInvariant());
				}
				SetDate(c.O, date);
				return null;
			});
			Def(C, "NextMonth PrevMonth", c =>
			{
				c.Argc(0);
				c.Act();
				SetDate(c.O, (CalendarDate(c.O) ?? DateTime.Today).AddMonths(c.Method == "NextMonth" ? 1 : -1));
				return null;
			});
			// One of the calendar's time zones (its entries), or any name if it lists none.
			Def(C, "SelectTimeZone", c =>
			{
				c.Argc(1);
				c.Act();
				c.O["TimeZone"] = c.O.Items.Count == 0 ? c.Str(0) : Item(c, c.O.Items, c.Str(0)).UIName;
				return null;
			});
			// The popup keeps the date it opened with, for CancelPopup.
			Def(C, "OpenPopup", c =>
			{
				c.Argc(0);
				c.Act();
				c.O["IsOpen"] = true;
				c.O.State["opened"] = new[] { c.O["Year"], c.O["Month"], c.O["Day"], c.O["Time"] };
				return null;
			});
			Def(C, "ClosePopup CancelPopup", c =>
			{
				c.Argc(0);
				c.Act();
				if (!IsTrue(c.O["IsOpen"]))
					throw c.Fails("the popup is not open");
				c.O["IsOpen"] = false;
				object opened;
				if (c.Method == "CancelPopup" && c.O.State.TryGetValue("opened", out opened))
				{
					object[] values = (object[])opened;
					c.O["Year"] = values[0];
					c.O["Month"] = values[1];
					c.O["Day"] = values[2];
					c.O["Time"] = values[3];
				}
				c.O.State.Remove("opened");
				return null;
			});
			// Left/Right move a day, Up/Down a week, PageUp/PageDown a month.
			Def(C, "ProcessKey", c =>
			{
				c.Argc(1);
				c.Act();
				DateTime date = CalendarDate(c.O) ?? DateTime.Today;
				string key = c.Str(0);
				if (KeyIs(key, "Left")) date = date.AddDays(-1);
				else if (KeyIs(key, "Right")) date = date.AddDays(1);
				else if (KeyIs(key, "Up")) date = date.AddDays(-7);
				else if (KeyIs(key, "Down")) date = date.AddDays(7);
				else if (KeyIs(key, "PageUp")) date = date.AddMonths(-1);
				else if (KeyIs(key, "PageDown")) date = date.AddMonths(1);
				else return null;
				SetDate(c.O, date);
				return null;
			});
		}

		private static string Time(Call c, string text)
		{
			DateTime time;
			if (!DateTime.TryParseExact(text.Trim(), TimeFormats, CultureInfo.InvariantCulture, DateTimeStyles.None, out time))
				throw c.Bad("\"" + text + "\" is not a time");
			return text.Trim();
		}

		// ---- Calculator -------------------------------------------------------------------------

		/// <summary>
		/// A pocket calculator: the display is "Text"; keys are digits, ".", "+", "-", "*", "/", "="
		/// (or "Enter"), "C" (clear) and "CE" (clear the entry).
		/// </summary>
		private sealed class Calculator
		{
			public decimal Stored;
			public string Op;
			public bool NewEntry = true;
		}

		private static void DefineCalculator()
		{
			const string C = "SiebCalculator";
			Def(C, "ClickKey ProcessKey", c =>
			{
				c.Argc(1);
				c.Act();
				Key(c, c.Str(0));
				return null;
			});
			Def(C, "ClickKeys", c =>
			{
				c.Argc(1);
				c.Act();
				foreach (char k in c.Str(0).Where(ch => !char.IsWhiteSpace(ch)))
					Key(c, k.ToString());
				return null;
			});
			// Types the text and presses "=".
			Def(C, "SetText", c =>
			{
				c.Argc(1);
				c.Act();
				Key(c, "C");
				foreach (char k in c.Str(0).Where(ch => !char.IsWhiteSpace(ch)))
					Key(c, k.ToString());
				Key(c, "=");
				return null;
			});
		}

		private static void Key(Call c, string key)
		{
			object state;
			if (!c.O.State.TryGetValue("calc", out state))
				c.O.State["calc"] = state = new Calculator();
			Calculator calc = (Calculator)state;
			string display = c.O["Text"] as string ?? "";
			key = key.Trim();
			if (key.Length == 1 && (char.IsDigit(key[0]) || key == "."))
			{
				if (calc.NewEntry)
					display = "";
				if (key == "." && display.Contains("."))
					return;
				display = (display == "0" && key != "." ? "" : display) + key;
				calc.NewEntry = false;
			}
			else if (key == "C")
			{
				c.O.State["calc"] = new Calculator();
				display = "0";
			}
			else if (key == "CE")
			{
				display = "0";
				calc.NewEntry = true;
			}
			else if (key == "+" || key == "-" || key == "*" || key == "/" || key == "=" || KeyIs(key, "Enter"))
			{
				decimal entry = display.Length == 0 ? 0 : decimal.Parse(display, CultureInfo.InvariantCulture);
				if (calc.Op != null && !calc.NewEntry || calc.Op != null && (key == "=" || KeyIs(key, "Enter")))
				{
					if (calc.Op == "/" && entry == 0)
						throw c.Fails("division by zero");
					entry = calc.Op == "+" ? calc.Stored + entry : calc.Op == "-" ? calc.Stored - entry
						: calc.Op == "*" ? calc.Stored * entry : calc.Stored / entry;
				}
				display = entry.ToString(CultureInfo.InvariantCulture);
				if (display.Contains("."))
					display = display.TrimEnd('0').TrimEnd('.');
				calc.Stored = entry;
				calc.Op = key.Length == 1 && key != "=" ? key : null;
				calc.NewEntry = true;
			}
			else
				throw c.Bad("\"" + key + "\" is not a calculator key");
			c.O["Text"] = display;
		}

		// ---- Picklist, PDQ, toolbar, view applets, threadbar --------------------------------------

		/// <summary>
		/// The property that holds the selected entry.
		/// </summary>
		private static readonly Dictionary<string, string> ActiveEntry = new Dictionary<string, string>
		{
			{ "SiebPicklist", "ActiveItem" }, { "SiebPDQ", "ActivePDQ" }, { "SiebViewApplets", "ActiveApplet" }
		};

		private static void DefineEntryControls()
		{
			Def(ListClasses + " SiebMenu", "GetData", c =>
			{
				c.Argc(0);
				return c.O.ClassName == "SiebMenu" ? MenuData(c.O) : Column(c.O.Items);
			});
			Def("SiebPicklist SiebPDQ SiebViewApplets SiebThreadbar", "IsExists", c =>
			{
				c.Argc(1);
				return FindItem(c.O.Items, c.Str(0)) != null;
			});
			// The UI name of the entry at an index, under each class's own method name.
			foreach (string[] byIndex in new[] { new[] { "SiebPicklist", "GetItemByIndex" }, new[] { "SiebPDQ", "GetPDQByIndex" }, new[] { "SiebThreadbar", "GetThreadItemByIndex" } })
				Def(byIndex[0], byIndex[1], c =>
				{
					c.Argc(1);
					return At(c, c.O.Items, c.Int(0)).UIName;
				});
			// Picklist: "ActiveItem" and "Text"; PDQ: "ActivePDQ"; view applets: "ActiveApplet"
			// (repository name).
			Def("SiebPicklist SiebPDQ SiebViewApplets", "Select", c =>
			{
				c.Argc(1);
				c.Act();
				CASItem item = Item(c, c.O.Items, c.Str(0));
				if (!item.Enabled)
					throw c.Fails("\"" + c.Str(0) + "\" is disabled");
				if (c.O.ClassName == "SiebPicklist")
				{
					SetValue(c, "ActiveItem", item.UIName, item.UIName);
					if (!IsColumn(c.O))
						c.O["Text"] = item.UIName;
				}
				else
					c.O[ActiveEntry[c.O.ClassName]] = c.O.ClassName == "SiebPDQ" ? item.UIName : item.RepositoryName;
				return null;
			});
			// Typed text; it becomes the active item as it is, matching an entry or not.
			Def("SiebPicklist", "SetText", c =>
			{
				c.Argc(1);
				c.Act();
				CASItem item = FindItem(c.O.Items, c.Str(0));
				string value = item == null ? c.Str(0) : item.UIName;
				SetValue(c, "ActiveItem", value, value);
				if (!IsColumn(c.O))
					c.O["Text"] = c.Str(0);
				return null;
			});
			// Up/Down/Home/End move the active item.
			Def("SiebPicklist", "ProcessKey", c =>
			{
				c.Argc(1);
				c.Act();
				bool found;
				int at = c.O.Items.FindIndex(i => i.UIName == c.Cas.GetPropertyValue(c.O, "ActiveItem", out found) as string);
				string key = c.Str(0);
				int to = KeyIs(key, "Down") ? at + 1 : KeyIs(key, "Up") ? at - 1 : KeyIs(key, "Home") ? 0 : KeyIs(key, "End") ? c.O.Items.Count - 1 : at;
				if (to != at && to >= 0 && to < c.O.Items.Count)
				{
					SetValue(c, "ActiveItem", c.O.Items[to].UIName, c.O.Items[to].UIName);
					if (!IsColumn(c.O))
						c.O["Text"] = c.O.Items[to].UIName;
				}
				return null;
			});
			Def("SiebToolbar", "Click", c =>
			{
				c.Argc(1);
				c.Act();
				if (!Item(c, c.O.Items, c.Str(0)).Enabled)
					throw c.Fails("\"" + c.Str(0) + "\" is disabled");
				return null;
			});
			Def("SiebToolbar", "IsControlExists", c =>
			{
				c.Argc(1);
				return FindItem(c.O.Items, c.Str(0)) != null;
			});
			Def("SiebToolbar", "IsControlEnabled", c =>
			{
				c.Argc(1);
				return Item(c, c.O.Items, c.Str(0)).Enabled;
			});
			Def("SiebToolbar SiebViewApplets SiebMenu", "GetRepositoryNameByIndex", c =>
			{
				c.Argc(1);
				return At(c, c.O.Items, c.Int(0)).RepositoryName;
			});
			Def("SiebToolbar SiebViewApplets SiebMenu", "GetRepositoryName", c =>
			{
				c.Argc(1);
				CASItem item = Nodes(c.O.Items).FirstOrDefault(i => i.UIName == c.Str(0));
				if (item == null)
					throw c.Bad("no entry with UI name \"" + c.Str(0) + "\"");
				return item.RepositoryName;
			});
			Def("SiebToolbar SiebViewApplets SiebMenu", "GetUIName", c =>
			{
				c.Argc(1);
				CASItem item = Nodes(c.O.Items).FirstOrDefault(i => i.RepositoryName == c.Str(0));
				if (item == null)
					throw c.Bad("no entry with repository name \"" + c.Str(0) + "\"");
				return item.UIName;
			});
			// Goes back to a link of the thread: the links after it go away.
			Def("SiebThreadbar", "Goto", c =>
			{
				c.Argc(1);
				c.Act();
				CASItem item = Item(c, c.O.Items, c.Str(0));
				c.O.Items.RemoveRange(c.O.Items.IndexOf(item) + 1, c.O.Items.Count - c.O.Items.IndexOf(item) - 1);
				return null;
			});
			Def("SiebThreadbar", "ThreadItems", c =>
			{
				c.Argc(0);
				return ThreadItems(c.O);
			});
		}

		private static string ThreadItems(CASObject o)
		{
			return string.Join(" > ", o.Items.Select(i => i.UIName));
		}

		// ---- Page tabs, screen views ------------------------------------------------------------

		private static readonly string[] Levels = { "L2", "L3", "L4" };

		private static CASItem ActiveScreen(CASObject tabs)
		{
			string name = tabs["ActiveScreen"] as string;
			return (name == null ? null : FindItem(tabs.Items, name)) ?? tabs.Items.FirstOrDefault();
		}

		private static CASItem ActiveView(CASObject tabs, CASItem screen)
		{
			if (screen == null)
				return null;
			string name = tabs["ActiveView"] as string;
			return (name == null ? null : FindItem(screen.Items, name)) ?? screen.Items.FirstOrDefault();
		}

		/// <summary>
		/// The tabs an origin names: "Screen" the screens, "View" the views of the active screen, ""
		/// both.
		/// </summary>
		private static List<CASItem> Tabs(Call c, int arg)
		{
			string origin = c.Str(arg);
			CASItem screen = ActiveScreen(c.O);
			List<CASItem> views = screen == null ? new List<CASItem>() : screen.Items;
			switch (origin)
			{
				case "Screen":
					return c.O.Items;
				case "View":
					return views;
				case "":
					return c.O.Items.Concat(views).ToList();
			}
			throw c.Bad("origin \"" + origin + "\" is not Screen, View or \"\"");
		}

		private static List<CASItem> AtLevel(CASObject o, string level)
		{
			return o.Items.Where(i => (i.Level ?? "L2") == level).ToList();
		}

		private static List<CASItem> Level(Call c, int arg)
		{
			if (!Levels.Contains(c.Str(arg)))
				throw c.Bad("level \"" + c.Str(arg) + "\" is not L2, L3 or L4");
			return AtLevel(c.O, c.Str(arg));
		}

		private static void DefineTabs()
		{
			const string P = "SiebPageTabs";
			const string S = "SiebScreenViews";
			// Goto: a screen, else a view of the active screen. A new screen shows its first view.
			Def(P, "Goto GotoScreen GotoView", c =>
			{
				c.Argc(1);
				c.Act();
				CASItem screen = c.Method == "GotoView" ? null : FindItem(c.O.Items, c.Str(0));
				if (screen != null)
				{
					c.O["ActiveScreen"] = screen.RepositoryName;
					c.O.Properties.Remove("ActiveView");
					return null;
				}
				if (c.Method == "GotoScreen")
					throw c.Bad("no screen \"" + c.Str(0) + "\"");
				CASItem active = ActiveScreen(c.O);
				CASItem view = active == null ? null : FindItem(active.Items, c.Str(0));
				if (view == null)
					throw c.Bad("no screen or view \"" + c.Str(0) + "\"");
				c.O["ActiveView"] = view.RepositoryName;
				return null;
			});
			Def(P, "IsExists", c =>
			{
				c.Argc(2);
				return Tabs(c, 1).Any(i => i.RepositoryName == c.Str(0));
			});
			Def(P, "GetRepositoryName", c =>
			{
				c.Argc(2);
				CASItem tab = Tabs(c, 1).FirstOrDefault(i => i.UIName == c.Str(0));
				if (tab == null)
					throw c.Bad("no tab with UI name \"" + c.Str(0) + "\"");
				return tab.RepositoryName;
			});
			Def(P, "GetUIName", c =>
			{
				c.Argc(2);
				CASItem tab = Tabs(c, 1).FirstOrDefault(i => i.RepositoryName == c.Str(0));
				if (tab == null)
					throw c.Bad("no tab \"" + c.Str(0) + "\"");
				return tab.UIName;
			});
			Def(P, "GetRepositoryNameByIndex", c =>
			{
				c.Argc(2);
				return At(c, Tabs(c, 1), c.Int(0)).RepositoryName;
			});
			// Column 0 the screens, column 1 the views of the active screen (UI names).
			Def(P, "GetData", c =>
			{
				c.Argc(0);
				CASItem screen = ActiveScreen(c.O);
				List<CASItem> views = screen == null ? new List<CASItem>() : screen.Items;
				object[,] table = new object[Math.Max(c.O.Items.Count, views.Count), 2];
				for (int i = 0; i < c.O.Items.Count; i++)
					table[i, 0] = c.O.Items[i].UIName;
				for (int i = 0; i < views.Count; i++)
					table[i, 1] = views[i].UIName;
				return table;
			});
			// "ActiveView" is the repository name of the link gone to.
			Def(S, "Goto", c =>
			{
				c.Argc(2);
				c.Act();
				CASItem view = Level(c, 1).FirstOrDefault(i => i.RepositoryName == c.Str(0));
				if (view == null)
					throw c.Bad("no " + c.Str(1) + " view \"" + c.Str(0) + "\"");
				if (!view.Enabled)
					throw c.Fails("view \"" + c.Str(0) + "\" is disabled");
				c.O["ActiveView"] = view.RepositoryName;
				return null;
			});
			Def(S, "IsExists", c =>
			{
				c.Argc(2);
				return Level(c, 1).Any(i => i.RepositoryName == c.Str(0));
			});
			Def(S, "GetRepositoryName", c =>
			{
				c.Argc(2);
				CASItem view = Level(c, 1).FirstOrDefault(i => i.UIName == c.Str(0));
				if (view == null)
					throw c.Bad("no " + c.Str(1) + " view with UI name \"" + c.Str(0) + "\"");
				return view.RepositoryName;
			});
			Def(S, "GetUIName", c =>
			{
				c.Argc(2);
				CASItem view = Level(c, 1).FirstOrDefault(i => i.RepositoryName == c.Str(0));
				if (view == null)
					throw c.Bad("no " + c.Str(1) + " view \"" + c.Str(0) + "\"");
				return view.UIName;
			});
			Def(S, "GetRepositoryNameByIndex", c =>
			{
				c.Argc(2);
				return At(c, Level(c, 1), c.Int(0)).RepositoryName;
			});
			// Columns L2, L3, L4 (UI names).
			Def(S, "GetData", c =>
			{
				c.Argc(0);
				List<CASItem>[] levels = Levels.Select(l => AtLevel(c.O, l)).ToArray();
				object[,] table = new object[levels.Max(l => l.Count), levels.Length];
				for (int j = 0; j < levels.Length; j++)
				{
					for (int i = 0; i < levels[j].Count; i++)
						table[i, j] = levels[j][i].UIName;
				}
				return table;
			});
		}

		// ---- Tree -------------------------------------------------------------------------------

		/// <summary>
		/// All entries and their sub-entries, depth first.
		/// </summary>
		private static IEnumerable<CASItem> Nodes(IEnumerable<CASItem> items)
		{
			foreach (CASItem item in items)
			{
				yield return item;
				foreach (CASItem sub in Nodes(item.Items))
					yield return sub;
			}
		}

		/// <summary>
		/// The node at a position such as "1.2.3" (1-based indexes from the top level) that is shown,
		/// i.e. whose ancestors are expanded; null if there is none.
		/// </summary>
		private static CASItem Node(CASObject tree, string position)
		{
			List<CASItem> level = tree.Items;
			CASItem node = null;
			foreach (string part in position.Split('.'))
			{
				int i;
				if (node != null && !node.Expanded || !int.TryParse(part, NumberStyles.None, CultureInfo.InvariantCulture, out i)
					|| i < 1 || i > level.Count)
					return null;
				node = level[i - 1];
				level = node.Items;
			}
			return node;
		}

		private static void DefineTree()
		{
			const string T = "SiebTree";
			Def(T, "IsExists", c =>
			{
				c.Argc(1);
				return Node(c.O, c.Str(0)) != null;
			});
			Handler read = c =>
			{
				c.Argc(1);
				CASItem node = Node(c.O, c.Str(0));
				if (node == null)
					throw c.Bad("no node is shown at position \"" + c.Str(0) + "\"");
				switch (c.Method)
				{
					case "IsExpanded":
						return node.Expanded;
					case "IsSelected":
						return node.Selected;
					case "GetTreeItemName":
						return node.UIName;
					default:
						return node.Expanded ? node.Items.Count : 0;
				}
			};
			Def(T, "IsExpanded IsSelected GetTreeItemName GetChildCount", read);
			Def(T, "Expand Collapse Select", c =>
			{
				c.Argc(1);
				c.Act();
				CASItem node = Node(c.O, c.Str(0));
				if (node == null)
					throw c.Bad("no node is shown at position \"" + c.Str(0) + "\"");
				if (c.Method == "Select")
				{
					foreach (CASItem n in Nodes(c.O.Items))
						n.Selected = false;
					node.Selected = true;
				}
				else
					node.Expanded = c.Method == "Expand";
				return null;
			});
			// The tree shows all its nodes at once: there are no pages to turn.
			Def(T, "NextPage PreviousPage", c =>
			{
				c.Argc(0);
				c.Act();
				return null;
			});
		}

		// ---- Menu -------------------------------------------------------------------------------

		/// <summary>
		/// The menu item of a path. A path is written as part 002 writes it, "File\\File - Open"
		/// (levels separated by a backslash or two, each repeating the levels above joined with
		/// " - "), and may start with the menu's own name; the last level names the whole path.
		/// </summary>
		private static CASItem MenuItem(Call c, bool mustExist)
		{
			string[] levels = c.Str(0).Replace(@"\\", @"\").Split('\\');
			List<string> names = levels[levels.Length - 1].Split('-').Select(n => n.Trim()).ToList();
			if (names.Count > 1 && FindItem(c.O.Items, names[0]) == null && (names[0] == c.O.RepositoryName || names[0] == c.O.UIName))
				names.RemoveAt(0);
			List<CASItem> level = c.O.Items;
			CASItem item = null;
			foreach (string name in names)
			{
				item = FindItem(level, name);
				if (item == null)
				{
					if (mustExist)
						throw c.Bad("no menu item \"" + c.Str(0) + "\"");
					return null;
				}
				level = item.Items;
			}
			return item;
		}

		/// <summary>
		/// One row per leaf item: its path "File\File - Open" (UI names).
		/// </summary>
		private static object[,] MenuData(CASObject menu)
		{
			List<string> paths = new List<string>();
			MenuPaths(menu.Items, "", "", paths);
			object[,] table = new object[paths.Count, 1];
			for (int i = 0; i < paths.Count; i++)
				table[i, 0] = paths[i];
			return table;
		}

		private static void MenuPaths(List<CASItem> items, string path, string chain, List<string> paths)
		{
			foreach (CASItem item in items)
			{
				string itemChain = chain.Length == 0 ? item.UIName : chain + " - " + item.UIName;
				string itemPath = path.Length == 0 ? itemChain : path + @"\" + itemChain;
				if (item.Items.Count == 0)
					paths.Add(itemPath);
				else
					MenuPaths(item.Items, itemPath, itemChain, paths);
			}
		}

		private static void DefineMenu()
		{
			const string M = "SiebMenu";
			Def(M, "Select", c =>
			{
				c.Argc(1);
				c.Act();
				if (!MenuEnabled(c, MenuItem(c, true)))
					throw c.Fails("menu item \"" + c.Str(0) + "\" is disabled");
				return null;
			});
			Def(M, "IsExists", c =>
			{
				c.Argc(1);
				return MenuItem(c, false) != null;
			});
			Def(M, "IsEnabled", c =>
			{
				c.Argc(1);
				return MenuEnabled(c, MenuItem(c, true));
			});
		}

		/// <summary>
		/// True if the item and every item above it is enabled.
		/// </summary>
		private static bool MenuEnabled(Call c, CASItem item)
		{
			return PathTo(c.O.Items, item).All(i => i.Enabled);
		}

		private static List<CASItem> PathTo(List<CASItem> items, CASItem target)
		{
			foreach (CASItem item in items)
			{
				if (item == target)
					return new List<CASItem> { item };
				List<CASItem> below = PathTo(item.Items, target);
				if (below != null)
				{
					below.Insert(0, item);
					return below;
				}
			}
			return null;
		}

		// ---- Tasks ------------------------------------------------------------------------------

		/// <summary>
		/// The task link (child of class SiebTaskLink) whose task the pane has started; null if none.
		/// </summary>
		private static CASObject ActiveTaskLink(CASObject pane)
		{
			string task = pane["ActiveTask"] as string;
			return task == null ? null : ChildrenOf(pane, "SiebTaskLink").FirstOrDefault(o => o.RepositoryName == task);
		}

		private static void DefineTasks()
		{
			const string A = "SiebTaskAssistant";
			const string P = "SiebTaskUIPane";
			// The tasks are the assistant's entries, their steps the entries' entries. A task is
			// named or numbered from 1; "ActiveTaskId" is its repository name.
			Def(A, "Start", c =>
			{
				c.Argc(1);
				c.Act();
				int number;
				CASItem task = FindItem(c.O.Items, c.Str(0));
				if (task == null && int.TryParse(c.Str(0), out number) && number >= 1 && number <= c.O.Items.Count)
					task = c.O.Items[number - 1];
				if (task == null)
					throw c.Bad("no task \"" + c.Str(0) + "\"");
				c.O["ActiveTaskId"] = task.RepositoryName;
				c.O["ActiveStepNum"] = task.Items.Count == 0 ? 0 : 1;
				return null;
			});
			Def(A, "Step StepView Next Done", c =>
			{
				c.Argc(c.Method == "Step" || c.Method == "StepView" ? 1 : 0);
				c.Act();
				CASItem task = c.O["ActiveTaskId"] == null ? null : FindItem(c.O.Items, (string)c.O["ActiveTaskId"]);
				if (task == null)
					throw c.Fails("no task is started");
				int step = Convert.ToInt32(c.O["ActiveStepNum"]);
				if (c.Method == "Done")
				{
					if (step < task.Items.Count)
						throw c.Fails("the task is at step " + step + " of " + task.Items.Count);
					c.O.Properties.Remove("ActiveTaskId");
					c.O["ActiveStepNum"] = 0;
					return null;
				}
				int to = c.Method == "Next" ? step + 1 : c.Int(0);
				if (to < 1 || to > task.Items.Count)
				{
					if (c.Method == "Next")
						throw c.Fails("the task has no step after " + step);
					throw c.Bad("step " + to + " is out of the range [1.." + task.Items.Count + "]");
				}
				c.O["ActiveStepNum"] = to;
				return null;
			});
			Def(A, "Close", c =>
			{
				c.Argc(0);
				c.Act();
				c.O.Properties.Remove("ActiveTaskId");
				c.O["ActiveStepNum"] = 0;
				return null;
			});
			// The pane's tasks are its SiebTaskLink children, a task's steps the link's entries.
			Def(P, "Start", c =>
			{
				c.Argc(2);
				c.Act();
				CASObject link = ChildrenOf(c.O, "SiebTaskLink").FirstOrDefault(o => o.RepositoryName == c.Str(0) || o.UIName == c.Str(0));
				if (link == null)
					throw c.Bad("no task \"" + c.Str(0) + "\"");
				c.O["ActiveTask"] = link.RepositoryName;
				return null;
			});
			Def(P, "GotoInbox", c =>
			{
				c.Argc(0);
				c.Act();
				c.O.Properties.Remove("ActiveTask");
				return null;
			});
			Def(P, "Close", c =>
			{
				c.Argc(0);
				c.Act();
				c.O.Properties.Remove("ActiveTask");
				c.O["IsOpen"] = false;
				return null;
			});
			Def(P, "GetTaskByIndex", c =>
			{
				c.Argc(1);
				return At(c, ChildrenOf(c.O, "SiebTaskLink"), c.Int(0)).RepositoryName;
			});
			Def(P, "GetStepByIndex", c =>
			{
				c.Argc(1);
				CASObject link = ActiveTaskLink(c.O);
				if (link == null)
					throw c.Fails("no task is started");
				return At(c, link.Items, c.Int(0)).UIName;
			});
		}
	}
}
