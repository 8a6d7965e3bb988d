// Stand-in for SAP GUI's scripting object model: application, connections, sessions and session
// information. Sessions raise Change (while Record is on), Destroy and Error; the application raises
// CreateSession. Nothing here talks to a server: transactions are the screens a test defines.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Interop.SAPScripting
{
	/// <summary>The scripting engine's root object (/app).</summary>
	public class GuiApplicationClass : GuiContainerClass, GuiApplication
	{
		private readonly Dictionary<string, List<string>> history = new Dictionary<string, List<string>>();

		public GuiApplicationClass() : base("GuiApplication", "app")
		{
			MajorVersion = 770;
			HistoryEnabled = true;
		}

		public event GuiApplicationCreateSessionEventHandler CreateSession;

		public GuiComponentCollection Connections { get { return Children; } }
		public int MajorVersion { get; set; }
		public int MinorVersion { get; set; }
		public int Revision { get; set; }
		public int Patchlevel { get; set; }
		public bool NewVisualDesign { get; set; }
		public object Utils { get; set; }
		public bool HistoryEnabled { get; set; }

		/// <summary>Builds the model: a connection without sessions.</summary>
		public GuiConnectionClass AddConnection(string description, string connectionString)
		{
			return AddChild(new GuiConnectionClass(description, connectionString));
		}

		/// <summary>There is no logon pad and no server here: no connection opens (null, or an error when Raise is set).</summary>
		public GuiConnection OpenConnection(string Description, bool Sync = true, bool Raise = true)
		{
			if (Raise)
				throw new COMException("No logon entry named " + Description + ".");
			return null;
		}

		public GuiConnection OpenConnectionByConnectionString(string ConnectString, bool Sync = true, bool Raise = true)
		{
			if (Raise)
				throw new COMException("No system answers at " + ConnectString + ".");
			return null;
		}

		/// <summary>Stores a value in the input history of a field; false while the history is off.</summary>
		public bool AddHistoryEntry(string Fieldname, string Value)
		{
			if (!HistoryEnabled)
				return false;
			List<string> values;
			if (!history.TryGetValue(Fieldname, out values))
				history[Fieldname] = values = new List<string>();
			if (!values.Contains(Value))
				values.Add(Value);
			return true;
		}

		public bool DropHistory()
		{
			history.Clear();
			return true;
		}

		/// <summary>The stored history values of a field.</summary>
		public IList<string> GetHistory(string fieldname)
		{
			List<string> values;
			return history.TryGetValue(fieldname, out values) ? values.AsReadOnly() : new List<string>().AsReadOnly();
		}

		internal void OnCreateSession(GuiSessionClass session)
		{
			GuiApplicationCreateSessionEventHandler handler = CreateSession;
			if (handler != null)
				handler(session);
		}
	}

	public class GuiConnectionClass : GuiContainerClass, GuiConnection
	{
		public GuiConnectionClass(string description, string connectionString) : base("GuiConnection", "con")
		{
			Description = description ?? "";
			ConnectionString = connectionString ?? "";
		}

		protected override string IdPrefix { get { return "con"; } }
		protected override bool Indexed { get { return true; } }

		public GuiComponentCollection Sessions { get { return Children; } }
		public bool DisabledByServer { get; set; }
		public string Description { get; private set; }
		public string ConnectionString { get; private set; }

		/// <summary>Opens a new session (raises the application's CreateSession). It takes system, client,
		/// user and language from the connection's first session.</summary>
		public GuiSessionClass AddSession()
		{
			GuiSessionClass first = kids.Count > 0 ? (GuiSessionClass)kids[0] : null;
			GuiSessionClass session = AddChild(new GuiSessionClass());
			if (first != null)
				session.Info.CopyLogon(first.Info);
			else
				session.Info.SystemName = Description;
			GuiApplicationClass application = owner as GuiApplicationClass;
			if (application != null)
				application.OnCreateSession(session);
			return session;
		}

		public void CloseSession(string Id)
		{
			GuiSessionClass session = Find(Id, false) as GuiSessionClass;
			if (session == null || session.owner != this)
				throw new COMException("No session " + Id + " on " + this.Id + ".");
			session.Close();
		}
	}

	public class GuiSessionClass : GuiContainerClass, GuiSession
	{
		// Descriptions of the virtual keys, by key number (0 Enter, 1-12 F1-F12, 13-24 Shift+F1..F12, ...).
		private static readonly Dictionary<int, string> vkeyDescriptions = BuildVKeyDescriptions();

		private readonly GuiSessionInfoClass info;
		private readonly Dictionary<string, Action<GuiSessionClass>> transactions =
			new Dictionary<string, Action<GuiSessionClass>>(StringComparer.OrdinalIgnoreCase);

		public GuiSessionClass() : base("GuiSession", "ses")
		{
			info = new GuiSessionInfoClass(this);
			MainWindow = AddChild(new GuiMainWindowClass());
			RecordFile = "";
		}

		protected override string IdPrefix { get { return "ses"; } }
		protected override bool Indexed { get { return true; } }

		public event GuiSessionChangeEventHandler Change;
		public event GuiSessionDestroyEventHandler Destroy;
		public event GuiSessionErrorEventHandler Error;

		public GuiMainWindowClass MainWindow { get; private set; }
		public GuiConnectionClass Connection { get { return owner as GuiConnectionClass; } }
		public GuiSessionInfoClass Info { get { return info; } }
		GuiSessionInfo GuiSession.Info { get { return info; } }

		/// <summary>The topmost window: the last modal window opened, else the main window.</summary>
		public GuiFrameWindow ActiveWindow
		{
			get
			{
				for (int i = kids.Count - 1; i >= 0; i--)
				{
					if (kids[i] is GuiFrameWindowClass)
						return (GuiFrameWindow)kids[i];
				}
				return null;
			}
		}

		public bool Busy { get; set; }
		public int TestToolMode { get; set; }
		private bool record;

		/// <summary>While true, changes made through the model raise Change. Switching it on makes the
		/// active window report its working pane size first ({M, resizeWorkingPane, width, height,
		/// false}), as a session does when it starts to record.</summary>
		public bool Record
		{
			get { return record; }
			set
			{
				bool starts = value && !record;
				record = value;
				GuiFrameWindowClass window = ActiveWindow as GuiFrameWindowClass;
				if (starts && window != null)
					window.Changed("M", "resizeWorkingPane", window.WorkingPaneWidth, window.WorkingPaneHeight, false);
			}
		}
		public string RecordFile { get; set; }

		internal void OnChange(GuiComponentClass component, object[][] commands)
		{
			GuiSessionChangeEventHandler handler = Change;
			if (!Record || handler == null)
				return;
			object[] commandArray = new object[commands.Length];
			Array.Copy(commands, commandArray, commands.Length);
			handler(this, component, commandArray);
		}

		internal void OnError(int errorId, string desc1, string desc2, string desc3, string desc4)
		{
			GuiSessionErrorEventHandler handler = Error;
			if (handler != null)
				handler(errorId, desc1, desc2, desc3, desc4);
		}

		internal void CountRoundTrip()
		{
			info.RoundTrips++;
			info.Flushes++;
		}

		/// <summary>Builds the model: a transaction code and the code that puts its first screen into the
		/// main window's user area. StartTransaction knows only the codes defined here.</summary>
		public void DefineTransaction(string code, Action<GuiSessionClass> buildScreen)
		{
			transactions[code] = buildScreen;
		}

		/// <summary>Opens a modal window (wnd[n]) on top of the others.</summary>
		public GuiModalWindowClass AddModalWindow(string title)
		{
			return AddChild(new GuiModalWindowClass(title));
		}

		/// <summary>"/n" ends the transaction, "/nCODE" and "CODE" start one, "/oCODE" opens a new session
		/// (with CODE started there), "/i" closes this session; anything else is refused on the status bar.</summary>
		public void SendCommand(string Command)
		{
			string command = (Command ?? "").Trim();
			string lower = command.ToLowerInvariant();
			if (lower.StartsWith("/n"))
			{
				if (command.Length == 2)
					EndTransaction();
				else
					StartTransaction(command.Substring(2));
			}
			else if (lower.StartsWith("/o"))
			{
				GuiSessionClass session = NewSession();
				if (command.Length > 2)
					session.StartTransaction(command.Substring(2));
			}
			else if (lower == "/i")
			{
				Close();
			}
			else if (command.Length > 0 && !command.StartsWith("/"))
			{
				StartTransaction(command);
			}
			else
			{
				CountRoundTrip();
				MainWindow.Statusbar.SetMessage("E", "Function code " + command + " is not supported");
			}
		}

		public void CreateSession()
		{
			NewSession();
		}

		private GuiSessionClass NewSession()
		{
			GuiConnectionClass connection = Connection;
			if (connection == null)
				throw new COMException("The session " + Id + " has no connection.");
			return connection.AddSession();
		}

		public void StartTransaction(string Transaction)
		{
			CountRoundTrip();
			string code = (Transaction ?? "").Trim().ToUpperInvariant();
			Action<GuiSessionClass> buildScreen;
			if (!transactions.TryGetValue(code, out buildScreen))
			{
				MainWindow.Statusbar.SetMessage("E", "Transaction " + code + " does not exist");
				return;
			}
			LeaveScreen();
			info.Transaction = code;
			if (buildScreen != null)
				buildScreen(this);
		}

		public void EndTransaction()
		{
			CountRoundTrip();
			LeaveScreen();
			info.Transaction = "";
		}

		private void LeaveScreen()
		{
			foreach (GuiComponentClass child in kids.ToArray())
			{
				if (child is GuiModalWindowClass)
					RemoveChild(child);
			}
			GuiUserAreaClass userArea = MainWindow.UserArea;
			foreach (GuiComponentClass child in userArea.kids.ToArray())
				userArea.RemoveChild(child);
			MainWindow.Statusbar.Clear();
		}

		public string GetVKeyDescription(int VKey)
		{
			string description;
			return vkeyDescriptions.TryGetValue(VKey, out description) ? description : "";
		}

		internal static bool IsKnownVKey(int vkey)
		{
			return vkeyDescriptions.ContainsKey(vkey);
		}

		private static Dictionary<int, string> BuildVKeyDescriptions()
		{
			Dictionary<int, string> keys = new Dictionary<int, string>();
			keys[0] = "Enter";
			string[] prefixes = { "", "Shift+", "Ctrl+", "Ctrl+Shift+" };
			for (int p = 0; p < prefixes.Length; p++)
			{
				for (int f = 1; f <= 12; f++)
					keys[p * 12 + f] = prefixes[p] + "F" + f;
			}
			keys[11] = "Ctrl+S";
			keys[22] = "Shift+Ctrl+0";
			string[] ctrlKeys = { "Ctrl+E", "Ctrl+F", "Ctrl+/", "Ctrl+\\", "Ctrl+N", "Ctrl+O", "Ctrl+X", "Ctrl+C",
				"Ctrl+V", "Ctrl+Z", "Ctrl+PageUp", "PageUp", "PageDown", "Ctrl+PageDown", "Ctrl+G", "Ctrl+R", "Ctrl+P" };
			for (int i = 0; i < ctrlKeys.Length; i++)
				keys[70 + i] = ctrlKeys[i];
			keys[94] = "Shift+F10";
			return keys;
		}

		/// <summary>Ids of the components under a screen point, innermost first, in the topmost window
		/// that contains the point.</summary>
		public GuiCollection FindByPosition(int X, int Y, bool Raise = true)
		{
			GuiCollectionClass ids = new GuiCollectionClass();
			for (int i = kids.Count - 1; i >= 0 && ids.Count == 0; i--)
			{
				GuiFrameWindowClass window = kids[i] as GuiFrameWindowClass;
				if (window == null || window.Iconic || !window.Contains(X, Y))
					continue;
				List<string> chain = new List<string>();
				GuiComponentClass hit = window;
				while (hit != null)
				{
					chain.Add(hit.Id);
					GuiComponentClass inner = null;
					List<GuiComponentClass> children = new List<GuiComponentClass>(hit.ChildList());
					for (int c = children.Count - 1; c >= 0 && inner == null; c--)
					{
						GuiVComponentClass visual = children[c] as GuiVComponentClass;
						if (visual != null && visual.Contains(X, Y))
							inner = visual;
					}
					hit = inner;
				}
				chain.Reverse();
				foreach (string id in chain)
					ids.Add(id);
			}
			if (ids.Count == 0 && Raise)
				throw new COMException("No component at " + X + "," + Y + ".");
			return ids;
		}

		/// <summary>Closes the session: it leaves its connection and raises Destroy.</summary>
		internal void Close()
		{
			if (owner != null)
				owner.RemoveChild(this);
			GuiSessionDestroyEventHandler handler = Destroy;
			if (handler != null)
				handler(this);
		}
	}

	/// <summary>Logon and runtime data of a session; the setters build the model.</summary>
	public class GuiSessionInfoClass : GuiSessionInfo
	{
		private readonly GuiSessionClass session;

		internal GuiSessionInfoClass(GuiSessionClass session)
		{
			this.session = session;
			ApplicationServer = Client = Group = Language = MessageServer = Program = "";
			SystemName = SystemSessionId = Transaction = User = "";
		}

		public string ApplicationServer { get; set; }
		public string Client { get; set; }
		public int Codepage { get; set; }
		public int Flushes { get; set; }
		public string Group { get; set; }
		public int GuiCodepage { get; set; }
		public bool I18NMode { get; set; }
		public int InterpretationTime { get; set; }
		public bool IsLowSpeedConnection { get; set; }
		public string Language { get; set; }
		public string MessageServer { get; set; }
		public string Program { get; set; }
		public int ResponseTime { get; set; }
		public int RoundTrips { get; set; }
		public int ScreenNumber { get; set; }
		public bool ScriptingModeReadOnly { get; set; }
		public bool ScriptingModeRecordingDisabled { get; set; }
		/// <summary>1 for ses[0], 2 for ses[1], ...</summary>
		public int SessionNumber { get { return session.index + 1; } }
		public string SystemName { get; set; }
		public int SystemNumber { get; set; }
		public string SystemSessionId { get; set; }
		public string Transaction { get; set; }
		public string User { get; set; }

		internal void CopyLogon(GuiSessionInfoClass other)
		{
			ApplicationServer = other.ApplicationServer;
			Client = other.Client;
			Codepage = other.Codepage;
			Group = other.Group;
			GuiCodepage = other.GuiCodepage;
			I18NMode = other.I18NMode;
			Language = other.Language;
			MessageServer = other.MessageServer;
			SystemName = other.SystemName;
			SystemNumber = other.SystemNumber;
			User = other.User;
		}
	}
}
