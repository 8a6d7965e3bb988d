// Stand-in for SAP GUI's scripting object model: shells (controls with Type "GuiShell" and a SubType)
// and their context menus, and the shells Toolbar, Picture, HTMLViewer, OfficeIntegration, Calendar and
// TextEdit. The tree and grid view shells are in Tree.cs and GridView.cs.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace Interop.SAPScripting
{
	/// <summary>Common part of all shells. A shell's context menu is opened by the control's own
	/// context-menu call and closed by selecting one of its entries.</summary>
	public abstract class GuiShellBase : GuiVContainerClass, GuiShell, ISapShell
	{
		private static int nextHandle = 0x30010;
		private readonly List<string[]> contextMenuItems = new List<string[]>();
		private GuiContextMenuClass currentMenu;

		protected GuiShellBase() : base("GuiShell", "shell", "")
		{
			Handle = nextHandle;
			nextHandle += 0x10;
			SelectedFunctionCode = "";
		}

		public abstract string SubType { get; }
		public int Handle { get; set; }

		/// <summary>The function code of the last context menu entry selected.</summary>
		public string SelectedFunctionCode { get; private set; }

		/// <summary>Builds the model: an entry of the shell's context menu.</summary>
		public void AddContextMenuItem(string functionCode, string text)
		{
			contextMenuItems.Add(new string[] { functionCode, text });
		}

		public GuiContextMenuClass CurrentContextMenu { get { return currentMenu; } }
		object ISapShell.CurrentContextMenu { get { return currentMenu; } }

		/// <summary>Opens a menu with the given {function code, text} entries (the shell's own context
		/// menu when null).</summary>
		internal void OpenMenu(IEnumerable<string[]> items)
		{
			currentMenu = new GuiContextMenuClass(this);
			foreach (string[] item in items ?? contextMenuItems)
				currentMenu.Add(new GuiMenuClass(item[1], item[0]));
		}

		public override void ShowContextMenu()
		{
			OpenMenu(null);
			Changed("M", "showContextMenu");
		}

		public void SelectContextMenuItem(string FunctionCode)
		{
			Choose(item => item.FunctionCode == FunctionCode, "selectContextMenuItem", FunctionCode);
		}

		public void SelectContextMenuItemByText(string Text)
		{
			Choose(item => item.Text == Text, "selectContextMenuItemByText", Text);
		}

		/// <summary>The description is the entry's position in the menu, counting from 0; nested
		/// positions are separated by '|' (e.g. "1|0").</summary>
		public void SelectContextMenuItemByPosition(string PositionDesc)
		{
			GuiMenuClass entry = null;
			GuiComponentClass level = currentMenu;
			foreach (string part in (PositionDesc ?? "").Split('|'))
			{
				int position;
				if (level == null || !int.TryParse(part.Trim(), out position) || position < 0 || position >= level.kids.Count)
				{
					entry = null;
					break;
				}
				entry = level.kids[position] as GuiMenuClass;
				level = entry;
			}
			Choose(item => item == entry, "selectContextMenuItemByPosition", PositionDesc);
		}

		/// <summary>Selects an entry of the open menu (a button's menu or the context menu) by its
		/// function code.</summary>
		public void SelectMenuItem(string Id)
		{
			Choose(item => item.FunctionCode == Id, "selectMenuItem", Id);
		}

		public void SelectMenuItemByText(string Text)
		{
			Choose(item => item.Text == Text, "selectMenuItemByText", Text);
		}

		/// <summary>Selects an entry of the open menu, closes the menu and reports the call.</summary>
		internal void Choose(Predicate<GuiMenuClass> match, string command, string argument)
		{
			if (currentMenu == null)
				throw Refuse(GuiErrorIds.NotFound, "No context menu is open on " + Id + ".");
			GuiMenuClass chosen = null;
			foreach (GuiComponentClass d in currentMenu.Descendants())
			{
				GuiMenuClass item = d as GuiMenuClass;
				if (item != null && match(item))
				{
					chosen = item;
					break;
				}
			}
			if (chosen == null)
				throw Refuse(GuiErrorIds.NotFound, "The menu of " + Id + " has no entry " + argument + ".");
			if (!chosen.Changeable)
				throw Refuse(GuiErrorIds.Disabled, "The menu entry " + argument + " is disabled.");
			currentMenu = null;
			SelectedFunctionCode = chosen.FunctionCode;
			RoundTrip();
			Changed("M", command, argument);
		}
	}

	/// <summary>A button of a toolbar shell (or of a grid view's toolbar).</summary>
	public class GuiToolbarButtonEntry
	{
		internal readonly List<string[]> menuItems = new List<string[]>();

		internal GuiToolbarButtonEntry(string id, string text, string type)
		{
			Id = id;
			Text = text ?? "";
			Type = type ?? "Button";
			Tooltip = Icon = "";
			Enabled = true;
		}

		public string Id { get; private set; }
		public string Text { get; set; }
		/// <summary>"Button", "ButtonAndMenu", "Menu", "CheckBox", "Group" or "Separator".</summary>
		public string Type { get; private set; }
		public string Tooltip { get; set; }
		public string Icon { get; set; }
		public bool Enabled { get; set; }
		public bool Checked { get; set; }

		/// <summary>Builds the model: an entry of the button's menu.</summary>
		public GuiToolbarButtonEntry AddMenuItem(string id, string text)
		{
			menuItems.Add(new string[] { id, text });
			return this;
		}
	}

	/// <summary>The buttons of a toolbar shell or grid view, and what pressing them does.</summary>
	internal class ShellToolbar
	{
		internal readonly List<GuiToolbarButtonEntry> buttons = new List<GuiToolbarButtonEntry>();

		internal GuiToolbarButtonEntry At(GuiShellBase shell, int position)
		{
			if (position < 0 || position >= buttons.Count)
				throw shell.Refuse(GuiErrorIds.NotFound, "The toolbar of " + shell.Id + " has no button " + position + ".");
			return buttons[position];
		}

		internal GuiToolbarButtonEntry Find(GuiShellBase shell, string id)
		{
			GuiToolbarButtonEntry button = buttons.Find(b => b.Id == id);
			if (button == null)
				throw shell.Refuse(GuiErrorIds.NotFound, "The toolbar of " + shell.Id + " has no button " + id + ".");
			if (!button.Enabled)
				throw shell.Refuse(GuiErrorIds.Disabled, "The button " + id + " of " + shell.Id + " is disabled.");
			return button;
		}

		/// <summary>A check box button changes its state; every press is a round trip.</summary>
		internal void Press(GuiShellBase shell, string id)
		{
			GuiToolbarButtonEntry button = Find(shell, id);
			if (button.Type == "CheckBox")
				button.Checked = !button.Checked;
			shell.RoundTrip();
		}

		internal void OpenMenu(GuiShellBase shell, string id)
		{
			shell.OpenMenu(Find(shell, id).menuItems);
		}
	}

	/// <summary>A toolbar control (SubType "Toolbar").</summary>
	public class GuiToolbarControlClass : GuiShellBase
	{
		private readonly ShellToolbar toolbar = new ShellToolbar();

		public override string SubType { get { return "Toolbar"; } }

		/// <summary>Builds the model: a button ("Button", "ButtonAndMenu", "Menu", "CheckBox", ...).</summary>
		public GuiToolbarButtonEntry AddButton(string id, string text, string type = "Button")
		{
			GuiToolbarButtonEntry button = new GuiToolbarButtonEntry(id, text, type);
			toolbar.buttons.Add(button);
			return button;
		}

		public int ButtonCount { get { return toolbar.buttons.Count; } }
		public string GetButtonId(int Pos) { return toolbar.At(this, Pos).Id; }
		public string GetButtonText(int Pos) { return toolbar.At(this, Pos).Text; }
		public string GetButtonType(int Pos) { return toolbar.At(this, Pos).Type; }
		public string GetButtonTooltip(int Pos) { return toolbar.At(this, Pos).Tooltip; }
		public string GetButtonIcon(int Pos) { return toolbar.At(this, Pos).Icon; }
		public bool GetButtonEnabled(int Pos) { return toolbar.At(this, Pos).Enabled; }
		public bool GetButtonChecked(int Pos) { return toolbar.At(this, Pos).Checked; }

		/// <summary>The function code of the entry at a position of the open menu.</summary>
		public string GetMenuItemIdFromPosition(int Pos)
		{
			if (CurrentContextMenu == null || Pos < 0 || Pos >= CurrentContextMenu.kids.Count)
				throw Refuse(GuiErrorIds.NotFound, "No open menu entry " + Pos + " on " + Id + ".");
			return ((GuiMenuClass)CurrentContextMenu.kids[Pos]).FunctionCode;
		}

		public void PressButton(string Id)
		{
			toolbar.Press(this, Id);
			Changed("M", "pressButton", Id);
		}

		public void PressContextButton(string Id)
		{
			toolbar.OpenMenu(this, Id);
			Changed("M", "pressContextButton", Id);
		}
	}

	/// <summary>A picture control (SubType "Picture"): each click is a round trip reported with its
	/// coordinates.</summary>
	public class GuiPictureClass : GuiShellBase
	{
		public GuiPictureClass()
		{
			DisplayMode = Icon = Url = "";
		}

		public override string SubType { get { return "Picture"; } }

		public string DisplayMode { get; set; }
		public string Icon { get; set; }
		public string Url { get; set; }

		public void Click() { Clicked("click"); }
		public void DoubleClick() { Clicked("doubleClick"); }
		public void ClickControlArea(int X, int Y) { Clicked("clickControlArea", X, Y); }
		public void ClickPictureArea(int X, int Y) { Clicked("clickPictureArea", X, Y); }
		public void DoubleClickControlArea(int X, int Y) { Clicked("doubleClickControlArea", X, Y); }
		public void DoubleClickPictureArea(int X, int Y) { Clicked("doubleClickPictureArea", X, Y); }

		public void ContextMenu(int X, int Y)
		{
			OpenMenu(null);
			Changed("M", "contextMenu", X, Y);
		}

		private void Clicked(string command, params object[] point)
		{
			RoundTrip();
			Changed("M", command, point);
		}
	}

	/// <summary>An HTML viewer (SubType "HTMLViewer"): an event from the page goes to the server.</summary>
	public class GuiHTMLViewerClass : GuiShellBase
	{
		public override string SubType { get { return "HTMLViewer"; } }

		/// <summary>Screen flow of the model: called with frame, post data and url of each event.</summary>
		public event Action<GuiHTMLViewerClass, string, string, string> SapEventRaised;

		public void SapEvent(string Frame, string PostData, string Url)
		{
			RoundTrip();
			Changed("M", "sapEvent", Frame, PostData, Url);
			Action<GuiHTMLViewerClass, string, string, string> handler = SapEventRaised;
			if (handler != null)
				handler(this, Frame, PostData, Url);
		}

		public void ContextMenu()
		{
			OpenMenu(null);
			Changed("M", "contextMenu");
		}
	}

	/// <summary>An Office integration control (SubType "OfficeIntegration"): a document (HTML) and the
	/// named collections of rows its macros read. What happens to the document is reported to the
	/// back end, each call as {M, name, args...}.</summary>
	public class GuiOfficeIntegrationClass : GuiShellBase
	{
		private readonly Dictionary<string, List<string>> contents = new Dictionary<string, List<string>>(StringComparer.OrdinalIgnoreCase);

		public override string SubType { get { return "OfficeIntegration"; } }

		/// <summary>The document shown ("" before one is set).</summary>
		public string Document { get; private set; }

		/// <summary>The rows of a collection (empty when there is none); names are not case-sensitive.</summary>
		public IList<string> GetContent(string name)
		{
			List<string> rows;
			return contents.TryGetValue(name, out rows) ? rows.AsReadOnly() : new List<string>().AsReadOnly();
		}

		/// <summary>Only table 0 is supported.</summary>
		public void SetDocument(int Index, string Document)
		{
			if (Index != 0)
				throw Refuse(GuiErrorIds.InvalidValue, "The control " + Id + " has no table " + Index + ".");
			this.Document = Document ?? "";
			Changed("M", "setDocument", Index, Document);
		}

		public void AppendRow(string Name, string Row)
		{
			List<string> rows;
			if (!contents.TryGetValue(Name, out rows))
				contents[Name] = rows = new List<string>();
			rows.Add(Row ?? "");
			Changed("M", "appendRow", Name, Row);
		}

		public void RemoveContent(string Name)
		{
			contents.Remove(Name);
			Changed("M", "removeContent", Name);
		}

		public void SaveDocument(int Cookie, bool Changed) { Notify("saveDocument", Cookie, Changed); }
		public void CloseDocument(int Cookie, bool EverChanged, bool ChangedAfterSave) { Notify("closeDocument", Cookie, EverChanged, ChangedAfterSave); }

		public void CustomEvent(int Cookie, string EventName, int ParamCount, object Par1, object Par2, object Par3, object Par4,
			object Par5, object Par6, object Par7, object Par8, object Par9, object Par10, object Par11, object Par12)
		{
			object[] parameters = { Par1, Par2, Par3, Par4, Par5, Par6, Par7, Par8, Par9, Par10, Par11, Par12 };
			object[] args = new object[2 + Math.Max(0, Math.Min(ParamCount, 12))];
			args[0] = Cookie;
			args[1] = EventName;
			Array.Copy(parameters, 0, args, 2, args.Length - 2);
			Notify("customEvent", args);
		}

		/// <summary>A notice to the back end: a round trip.</summary>
		private void Notify(string command, params object[] args)
		{
			RoundTrip();
			this.Changed("M", command, args);
		}
	}

	/// <summary>A calendar (SubType "Calendar"). Dates are "yyyyMMdd" strings; SelectionInterval is
	/// "from,to" (a single date selects that day).</summary>
	public class GuiCalendarClass : GuiShellBase
	{
		private const string Format = "yyyyMMdd";
		private DateTime focusDate = DateTime.Today;
		private DateTime firstVisibleDate = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1);
		private DateTime selectionStart = DateTime.Today;
		private DateTime selectionEnd = DateTime.Today;

		public override string SubType { get { return "Calendar"; } }

		public string Today { get { return DateTime.Today.ToString(Format, CultureInfo.InvariantCulture); } }

		public string FocusDate
		{
			get { return Show(focusDate); }
			set
			{
				focusDate = Parse(value);
				Changed("SP", "focusDate", Show(focusDate));
			}
		}

		public string FirstVisibleDate
		{
			get { return Show(firstVisibleDate); }
			set
			{
				firstVisibleDate = Parse(value);
				Changed("SP", "firstVisibleDate", Show(firstVisibleDate));
			}
		}

		public string SelectionInterval
		{
			get { return Show(selectionStart) + "," + Show(selectionEnd); }
			set
			{
				string[] parts = (value ?? "").Split(',');
				DateTime start = Parse(parts[0]);
				DateTime end = parts.Length > 1 ? Parse(parts[1]) : start;
				if (end < start)
					throw Refuse(GuiErrorIds.InvalidValue, "The interval " + value + " ends before it starts.");
				selectionStart = start;
				selectionEnd = end;
				focusDate = start;
				RoundTrip();
				Changed("SP", "selectionInterval", SelectionInterval);
			}
		}

		public void SelectRange(string From, string To)
		{
			SelectionInterval = From + "," + To;
		}

		public void SelectMonth(int Month, int Year)
		{
			DateTime first = new DateTime(Year, Month, 1);
			SelectionInterval = Show(first) + "," + Show(first.AddMonths(1).AddDays(-1));
		}

		/// <summary>Selects Monday to Sunday of an ISO 8601 week.</summary>
		public void SelectWeek(int Week, int Year)
		{
			DateTime jan4 = new DateTime(Year, 1, 4);
			DateTime monday = jan4.AddDays(-(((int)jan4.DayOfWeek + 6) % 7)).AddDays(7 * (Week - 1));
			SelectionInterval = Show(monday) + "," + Show(monday.AddDays(6));
		}

		public void ContextMenu(int CtxMenuId, int CtxMenuCellRow, int CtxMenuCellCol, string DateBegin, string DateEnd)
		{
			OpenMenu(null);
			Changed("M", "contextMenu", CtxMenuId, CtxMenuCellRow, CtxMenuCellCol, DateBegin, DateEnd);
		}

		public string CreateDate(int Day, int Month, int Year) { return Show(new DateTime(Year, Month, Day)); }
		public int GetDay(string Date) { return Parse(Date).Day; }
		public int GetMonth(string Date) { return Parse(Date).Month; }
		public int GetYear(string Date) { return Parse(Date).Year; }
		public string GetWeekday(string Date) { return Parse(Date).DayOfWeek.ToString(); }

		public int GetWeekNumber(string Date)
		{
			DateTime date = Parse(Date);
			DateTime thursday = date.AddDays(3 - (((int)date.DayOfWeek + 6) % 7));
			return (thursday.DayOfYear - 1) / 7 + 1;
		}

		/// <summary>-1 for Saturday and Sunday, else 0.</summary>
		public int IsWeekend(string Date)
		{
			DayOfWeek day = Parse(Date).DayOfWeek;
			return day == DayOfWeek.Saturday || day == DayOfWeek.Sunday ? -1 : 0;
		}

		private static string Show(DateTime date)
		{
			return date.ToString(Format, CultureInfo.InvariantCulture);
		}

		private DateTime Parse(string date)
		{
			DateTime parsed;
			if (!DateTime.TryParseExact((date ?? "").Trim(), Format, CultureInfo.InvariantCulture, DateTimeStyles.None, out parsed))
				throw Refuse(GuiErrorIds.InvalidValue, "\"" + date + "\" is no date of the form " + Format + ".");
			return parsed;
		}
	}

	/// <summary>A multi-line editor (SubType "TextEdit"). The text is a series of parts, each protected
	/// or not; setting Text replaces all of it with one unprotected part.</summary>
	public class GuiTexteditClass : GuiShellBase, GuiTextedit
	{
		private readonly List<KeyValuePair<bool, string>> parts = new List<KeyValuePair<bool, string>>();
		private int firstVisibleLine = 1;

		public override string SubType { get { return "TextEdit"; } }

		/// <summary>Builds the model: appends a part of the text.</summary>
		public GuiTexteditClass AddTextPart(string text, bool isProtected)
		{
			parts.Add(new KeyValuePair<bool, string>(isProtected, text ?? ""));
			return this;
		}

		protected override string GetText()
		{
			return string.Concat(parts.ConvertAll(p => p.Value).ToArray());
		}

		protected override void SetText(string value)
		{
			if (!Changeable)
				throw Refuse(GuiErrorIds.NotChangeable, "The editor " + Id + " is not changeable.");
			parts.Clear();
			parts.Add(new KeyValuePair<bool, string>(false, value));
			Modified = true;
			Changed("SP", "text", value);
		}

		/// <summary>Lines are separated by "\r\n", "\n" or "\r".</summary>
		public int LineCount
		{
			get { return Text.Replace("\r\n", "\n").Split('\n', '\r').Length; }
		}

		public int FirstVisibleLine
		{
			get { return firstVisibleLine; }
			set
			{
				if (value < 1 || value > LineCount)
					throw Refuse(GuiErrorIds.InvalidValue, "The editor " + Id + " has no line " + value + ".");
				firstVisibleLine = value;
				Changed("SP", "firstVisibleLine", value);
			}
		}

		public int SelectionIndexStart { get; private set; }
		public int SelectionIndexEnd { get; private set; }

		public void SetSelectionIndexes(int Start, int End)
		{
			int length = Text.Length;
			if (Start < 0 || End < Start || End > length)
				throw Refuse(GuiErrorIds.InvalidValue, "The selection " + Start + ".." + End + " is outside the text of " + Id + ".");
			SelectionIndexStart = Start;
			SelectionIndexEnd = End;
			Changed("M", "setSelectionIndexes", Start, End);
		}

		public int NumberOfUnprotectedTextParts
		{
			get { return parts.FindAll(p => !p.Key).Count; }
		}

		private int UnprotectedPartIndex(int part)
		{
			int seen = 0;
			for (int i = 0; i < parts.Count; i++)
			{
				if (!parts[i].Key && seen++ == part)
					return i;
			}
			return -1;
		}

		/// <summary>The unprotected parts count from 0.</summary>
		public string GetUnprotectedTextPart(int Part)
		{
			int i = UnprotectedPartIndex(Part);
			if (i < 0)
				throw Refuse(GuiErrorIds.NotFound, "The editor " + Id + " has no unprotected part " + Part + ".");
			return parts[i].Value;
		}

		public bool SetUnprotectedTextPart(int Part, string Text)
		{
			int i = UnprotectedPartIndex(Part);
			if (i < 0 || !Changeable)
				return false;
			parts[i] = new KeyValuePair<bool, string>(false, Text ?? "");
			Modified = true;
			Changed("M", "setUnprotectedTextPart", Part, Text);
			return true;
		}

		public void DoubleClick()
		{
			RoundTrip();
			Changed("M", "doubleClick");
		}

		public void PressF1()
		{
			RoundTrip();
			Changed("M", "pressF1");
		}

		public void PressF4()
		{
			RoundTrip();
			Changed("M", "pressF4");
		}

		/// <summary>Inserts the file's content at the start of the selection.</summary>
		public void SingleFileDropped(string Filename)
		{
			if (!Changeable)
				throw Refuse(GuiErrorIds.NotChangeable, "The editor " + Id + " is not changeable.");
			string content = File.ReadAllText(Filename);
			string text = Text;
			int at = Math.Min(SelectionIndexStart, text.Length);
			parts.Clear();
			parts.Add(new KeyValuePair<bool, string>(false, text.Substring(0, at) + content + text.Substring(at)));
			SelectionIndexStart = SelectionIndexEnd = at + content.Length;
			Modified = true;
			Changed("M", "singleFileDropped", Filename);
		}
	}
}
