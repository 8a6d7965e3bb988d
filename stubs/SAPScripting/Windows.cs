// Stand-in for SAP GUI's scripting object model: frame windows (main and modal) and their fixed parts
// (menu bar, toolbars, title bar, user area with scroll bars, status bar, command field), and menus.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Interop.SAPScripting
{
	/// <summary>A top-level window wnd[n]. Left/Top are screen coordinates.</summary>
	public abstract class GuiFrameWindowClass : GuiVContainerClass, GuiFrameWindow
	{
		private static int nextHandle = 0x20010;
		internal GuiVComponentClass focus;

		protected GuiFrameWindowClass(string type, string title) : base(type, "wnd", title)
		{
			Handle = nextHandle;
			nextHandle += 0x10;
			AllowedVKeys = new HashSet<int>();
			for (int vkey = 0; vkey < 100; vkey++)
			{
				if (GuiSessionClass.IsKnownVKey(vkey))
					AllowedVKeys.Add(vkey);
			}
		}

		protected override string IdPrefix { get { return "wnd"; } }
		protected override bool Indexed { get { return true; } }

		public override int ScreenLeft { get { return Left; } }
		public override int ScreenTop { get { return Top; } }

		public int Handle { get; set; }
		public bool Iconic { get; private set; }
		public bool Maximized { get; private set; }
		public int WorkingPaneWidth { get; set; }
		public int WorkingPaneHeight { get; set; }
		public bool ElementVisualizationMode { get; set; }
		public GuiVComponent GuiFocus { get { return focus; } }
		public GuiVComponent SystemFocus { get { return focus; } }

		/// <summary>The virtual keys the current screen accepts (all described keys unless the model changes it).</summary>
		public HashSet<int> AllowedVKeys { get; private set; }

		public GuiUserAreaClass UserArea { get { return FindKid<GuiUserAreaClass>(); } }

		internal T FindKid<T>() where T : GuiComponentClass
		{
			foreach (GuiComponentClass child in kids)
			{
				if (child is T)
					return (T)child;
			}
			return null;
		}

		public void Maximize()
		{
			Iconic = false;
			Maximized = true;
			Changed("M", "maximize");
		}

		public void Iconify()
		{
			Iconic = true;
			Changed("M", "iconify");
		}

		public void Restore()
		{
			Iconic = false;
			Maximized = false;
			Changed("M", "restore");
		}

		/// <summary>A modal window leaves its session; closing the main window closes the session.</summary>
		public void Close()
		{
			Changed("M", "close");
			GuiSessionClass session = OwnerSession;
			if (session == null)
				return;
			if (this is GuiMainWindowClass)
				session.Close();
			else
				session.RemoveChild(this);
		}

		public void MoveWindow(int X, int Y, int Width, int Height)
		{
			Left = X;
			Top = Y;
			this.Width = Width;
			this.Height = Height;
		}

		public bool IsVKeyAllowed(int VKey)
		{
			return AllowedVKeys.Contains(VKey);
		}

		/// <summary>F12 closes a modal window; Enter runs the command field of a main window.</summary>
		public void SendVKey(int VKey)
		{
			if (!IsVKeyAllowed(VKey))
				throw Refuse(GuiErrorIds.VKeyNotAllowed, "The virtual key " + VKey + " is not allowed on " + Id + ".");
			RoundTrip();
			Changed("M", "sendVKey", VKey);
			GuiSessionClass session = OwnerSession;
			if (this is GuiModalWindowClass && VKey == 12 && session != null)
			{
				session.RemoveChild(this);
			}
			else if (this is GuiMainWindowClass && VKey == 0 && session != null)
			{
				GuiOkCodeFieldClass commandField = ((GuiMainWindowClass)this).OkCodeField;
				string command = commandField.Text;
				if (command.Length > 0)
				{
					commandField.StoreText("");
					session.SendCommand(command);
				}
			}
		}

		/// <summary>Sets the size of the working pane; a maximized or iconified window keeps its size
		/// (and throws when asked to).</summary>
		public void ResizeWorkingPane(int Width, int Height, bool ThrowOnFail)
		{
			if (Maximized || Iconic)
			{
				if (ThrowOnFail)
					throw Refuse(GuiErrorIds.WindowState, "The window " + Id + " cannot be resized now.");
				return;
			}
			WorkingPaneWidth = Width;
			WorkingPaneHeight = Height;
			Changed("M", "resizeWorkingPane", Width, Height, ThrowOnFail);
		}

		/// <summary>Writes a 24-bit bitmap of the window (white, with the outline of each component in
		/// black) and returns its full path.</summary>
		public string HardCopy(string Filename)
		{
			int width = Math.Max(1, this.Width), height = Math.Max(1, this.Height);
			int stride = (width * 3 + 3) & ~3;
			byte[] pixels = new byte[stride * height];
			for (int i = 0; i < pixels.Length; i++)
				pixels[i] = 0xFF;
			foreach (GuiComponentClass d in Descendants())
			{
				GuiVComponentClass c = d as GuiVComponentClass;
				if (c == null || c.Width <= 0 || c.Height <= 0)
					continue;
				int x0 = c.ScreenLeft - ScreenLeft, y0 = c.ScreenTop - ScreenTop;
				int x1 = x0 + c.Width - 1, y1 = y0 + c.Height - 1;
				for (int x = x0; x <= x1; x++)
				{
					Plot(pixels, stride, width, height, x, y0);
					Plot(pixels, stride, width, height, x, y1);
				}
				for (int y = y0; y <= y1; y++)
				{
					Plot(pixels, stride, width, height, x0, y);
					Plot(pixels, stride, width, height, x1, y);
				}
			}
			string path = Path.GetFullPath(Filename);
			using (BinaryWriter w = new BinaryWriter(File.Create(path)))
			{
				w.Write((byte)'B');
				w.Write((byte)'M');
				w.Write(54 + pixels.Length);
				w.Write(0);
				w.Write(54);
				w.Write(40);
				w.Write(width);
				w.Write(-height);
				w.Write((short)1);
				w.Write((short)24);
				w.Write(0);
				w.Write(pixels.Length);
				w.Write(2835);
				w.Write(2835);
				w.Write(0);
				w.Write(0);
				w.Write(pixels);
			}
			return path;
		}

		private static void Plot(byte[] pixels, int stride, int width, int height, int x, int y)
		{
			if (x < 0 || y < 0 || x >= width || y >= height)
				return;
			int at = y * stride + x * 3;
			pixels[at] = pixels[at + 1] = pixels[at + 2] = 0;
		}

		/// <summary>No one is here to answer a message box: it closes without a choice (0).</summary>
		public int ShowMessageBox(string Title, string Text, int MsgIcon, int MsgType)
		{
			return 0;
		}
	}

	/// <summary>wnd[0] of a session, with menu bar (mbar), system toolbar (tbar[0] with the command field
	/// okcd), title bar (titl), application toolbar (tbar[1]), user area (usr) and status bar (sbar).</summary>
	public class GuiMainWindowClass : GuiFrameWindowClass
	{
		public GuiMainWindowClass() : this("SAP")
		{
		}

		public GuiMainWindowClass(string title) : base("GuiMainWindow", title)
		{
			this.At(0, 0, 1024, 768);
			WorkingPaneWidth = 120;
			WorkingPaneHeight = 30;
			Menubar = AddChild(new GuiMenubarClass()).At(0, 0, 1024, 20);
			Toolbar = AddChild(new GuiToolbarClass()).At(0, 20, 1024, 24);
			OkCodeField = Toolbar.Add(new GuiOkCodeFieldClass()).At(4, 2, 200, 20);
			AddChild(new GuiTitlebarClass()).At(0, 44, 1024, 20);
			AddChild(new GuiToolbarClass()).At(0, 64, 1024, 24);
			AddChild(new GuiUserAreaClass()).At(0, 88, 1024, 658);
			Statusbar = AddChild(new GuiStatusbarClass()).At(0, 746, 1024, 22);
		}

		public GuiMenubarClass Menubar { get; private set; }
		public GuiToolbarClass Toolbar { get; private set; }
		public GuiOkCodeFieldClass OkCodeField { get; private set; }
		public GuiStatusbarClass Statusbar { get; private set; }
	}

	/// <summary>A popup wnd[n] (n > 0) with a user area (usr) and a toolbar (tbar[0]).</summary>
	public class GuiModalWindowClass : GuiFrameWindowClass
	{
		public GuiModalWindowClass(string title) : base("GuiModalWindow", title)
		{
			this.At(200, 150, 500, 300);
			WorkingPaneWidth = 60;
			WorkingPaneHeight = 12;
			AddChild(new GuiUserAreaClass()).At(0, 20, 500, 250);
			Toolbar = AddChild(new GuiToolbarClass()).At(0, 270, 500, 30);
		}

		public GuiToolbarClass Toolbar { get; private set; }
	}

	/// <summary>usr: the screen's fields, with its own scroll bars.</summary>
	public class GuiUserAreaClass : GuiVContainerClass, GuiUserArea
	{
		public GuiUserAreaClass() : base("GuiUserArea", "usr", "")
		{
			VerticalScrollbar = new GuiScrollbarClass(this, "verticalScrollbar");
			HorizontalScrollbar = new GuiScrollbarClass(this, "horizontalScrollbar");
		}

		public GuiScrollbarClass VerticalScrollbar { get; private set; }
		public GuiScrollbarClass HorizontalScrollbar { get; private set; }
		GuiScrollbar GuiUserArea.VerticalScrollbar { get { return VerticalScrollbar; } }
		GuiScrollbar GuiUserArea.HorizontalScrollbar { get { return HorizontalScrollbar; } }

		/// <summary>The field of this Type (any type when empty) that comes right after a label whose
		/// text is Text, among the children of the label's container; null when there is none.</summary>
		public GuiComponent FindByLabel(string Text, string Type)
		{
			foreach (GuiComponentClass d in Descendants())
			{
				GuiLabelClass label = d as GuiLabelClass;
				if (label == null || label.Text != Text)
					continue;
				int next = label.owner.kids.IndexOf(label) + 1;
				GuiComponentClass field = next < label.owner.kids.Count ? label.owner.kids[next] : null;
				if (field != null && (string.IsNullOrEmpty(Type) || field.Type == Type))
					return field;
			}
			return null;
		}

		private readonly List<string> contextMenuItems = new List<string>();

		/// <summary>The function code of the last context menu entry selected.</summary>
		public string SelectedFunctionCode { get; private set; }

		/// <summary>Builds the model: an entry (a function code) of the screen's context menu.</summary>
		public void AddContextMenuItem(string functionCode)
		{
			contextMenuItems.Add(functionCode);
		}

		public void SelectContextMenuItem(string FunctionCode)
		{
			ChooseContextMenuItem(contextMenuItems.IndexOf(FunctionCode), "selectContextMenuItem", FunctionCode);
		}

		/// <summary>The description is the entry's position in the menu, counting from 0.</summary>
		public void SelectContextMenuItemByPosition(string PositionDesc)
		{
			int position;
			ChooseContextMenuItem(int.TryParse(PositionDesc, out position) ? position : -1, "selectContextMenuItemByPosition", PositionDesc);
		}

		private void ChooseContextMenuItem(int position, string command, string argument)
		{
			if (position < 0 || position >= contextMenuItems.Count)
				throw Refuse(GuiErrorIds.NotFound, "The context menu of " + Id + " has no entry " + argument + ".");
			SelectedFunctionCode = contextMenuItems[position];
			RoundTrip();
			Changed("M", command, argument);
		}
	}

	/// <summary>A scroll bar of a user area or table control. Moving it is a round trip, reported on the
	/// owner as {GP, verticalScrollbar} + {SP, position, n}.</summary>
	public class GuiScrollbarClass : GuiScrollbar
	{
		private readonly GuiComponentClass owner;
		private readonly string name;
		private int position;

		public GuiScrollbarClass(GuiComponentClass owner, string name)
		{
			this.owner = owner;
			this.name = name;
		}

		public int Minimum { get; set; }
		public int Maximum { get; set; }
		public int PageSize { get; set; }

		public int Position
		{
			get { return position; }
			set
			{
				if (value < Minimum || value > Maximum)
					throw owner.Refuse(GuiErrorIds.InvalidValue, "Position " + value + " is outside " + Minimum + ".." + Maximum + ".");
				position = value;
				owner.RoundTrip();
				owner.ChangedSteps(GuiComponentClass.Command("GP", name), GuiComponentClass.Command("SP", "position", value));
			}
		}

		/// <summary>Builds the model: the range and the page size, position back to the minimum.</summary>
		public void SetRange(int minimum, int maximum, int pageSize)
		{
			Minimum = minimum;
			Maximum = maximum;
			PageSize = pageSize;
			position = minimum;
		}

		internal void StorePosition(int value)
		{
			position = value;
		}
	}

	/// <summary>tbar[n]: a row of buttons (btn[n] ids follow the function key numbers).</summary>
	public class GuiToolbarClass : GuiVContainerClass
	{
		public GuiToolbarClass() : base("GuiToolbar", "tbar", "")
		{
		}

		protected override string IdPrefix { get { return "tbar"; } }
		protected override bool Indexed { get { return true; } }
	}

	/// <summary>titl: shows the window's title.</summary>
	public class GuiTitlebarClass : GuiVContainerClass
	{
		public GuiTitlebarClass() : base("GuiTitlebar", "titl", "")
		{
			Changeable = false;
		}

		protected override string GetText()
		{
			GuiFrameWindowClass window = owner as GuiFrameWindowClass;
			return window == null ? "" : window.Text;
		}
	}

	/// <summary>sbar: the last message of the screen.</summary>
	public class GuiStatusbarClass : GuiVComponentClass, GuiStatusbar
	{
		private string[] parameters = new string[0];

		public GuiStatusbarClass() : base("GuiStatusbar", "sbar", "")
		{
			Changeable = false;
			MessageType = MessageId = MessageNumber = "";
		}

		/// <summary>"S" success, "E" error, "W" warning, "I" information, "A" abort; "" with no message.</summary>
		public string MessageType { get; set; }
		public string MessageId { get; set; }
		public string MessageNumber { get; set; }
		public bool MessageAsPopup { get; set; }

		[System.Runtime.CompilerServices.IndexerName("MessageParameter")]
		public string this[int index]
		{
			get { return index >= 0 && index < parameters.Length ? parameters[index] : ""; }
		}

		/// <summary>Shows a message; &amp;1, &amp;2, ... in the text are replaced by the parameters.</summary>
		public void SetMessage(string type, string text, params string[] messageParameters)
		{
			parameters = messageParameters ?? new string[0];
			for (int i = 0; i < parameters.Length; i++)
				text = text.Replace("&" + (i + 1), parameters[i]);
			MessageType = type ?? "";
			StoreText(text);
		}

		public void Clear()
		{
			parameters = new string[0];
			MessageType = MessageId = MessageNumber = "";
			StoreText("");
		}
	}

	/// <summary>mbar: holds the menus menu[0], menu[1], ...</summary>
	public class GuiMenubarClass : GuiVContainerClass
	{
		public GuiMenubarClass() : base("GuiMenubar", "mbar", "")
		{
		}
	}

	/// <summary>menu[n]: a menu or menu entry; Name and Text are its caption. Inside a context menu,
	/// selecting it selects its function code on the shell.</summary>
	public class GuiMenuClass : GuiVContainerClass, GuiMenu
	{
		public GuiMenuClass(string text) : this(text, "")
		{
		}

		public GuiMenuClass(string text, string functionCode) : base("GuiMenu", text, text)
		{
			FunctionCode = functionCode ?? "";
		}

		protected override string IdPrefix { get { return "menu"; } }
		protected override bool Indexed { get { return true; } }

		public string FunctionCode { get; set; }

		/// <summary>Screen flow of the model: called when the entry is selected from a menu bar.</summary>
		public event Action<GuiMenuClass> Selected;

		public void Select()
		{
			if (!Changeable)
				throw Refuse(GuiErrorIds.Disabled, "The menu entry " + Id + " is disabled.");
			GuiShellBase shell = ContextShell();
			if (shell != null)
			{
				shell.SelectContextMenuItem(FunctionCode);
				return;
			}
			RoundTrip();
			Changed("M", "select");
			Action<GuiMenuClass> handler = Selected;
			if (handler != null)
				handler(this);
		}

		private GuiShellBase ContextShell()
		{
			GuiContextMenuClass menu = Ancestor<GuiContextMenuClass>();
			return menu == null ? null : menu.Shell;
		}
	}

	/// <summary>The open context menu of a shell; its entries are GuiMenuClass objects.</summary>
	public class GuiContextMenuClass : GuiVContainerClass
	{
		internal GuiContextMenuClass(GuiShellBase shell) : base("GuiContextMenu", "mnu", "")
		{
			Shell = shell;
		}

		internal GuiShellBase Shell { get; private set; }

		internal override string Segment { get { return "mnu"; } }
		public override string Id { get { return Shell.Id + "/" + Segment; } }
	}

	/// <summary>okcd: the command field of the system toolbar.</summary>
	public class GuiOkCodeFieldClass : GuiInputFieldClass
	{
		public GuiOkCodeFieldClass() : base("GuiOkCodeField", "okcd", "")
		{
		}
	}
}
