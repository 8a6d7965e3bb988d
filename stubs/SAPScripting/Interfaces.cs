// Stand-in for SAP GUI's scripting object model: the interfaces part 013 uses, with the members it
// calls. The in-memory classes that implement them are in the other files of this folder.
using System.Collections;

namespace Interop.SAPScripting
{
	/// <summary>Raised by a session when a caller changes its state through the model while the session records.
	/// <paramref name="CommandArray"/> is an object[] of commands, each an object[] {kind, name, args...};
	/// kind "SP" sets a property, "GP" reads one, "M" calls a method.</summary>
	public delegate void GuiSessionChangeEventHandler(GuiSession Session, GuiComponent Component, object CommandArray);

	/// <summary>Raised by a session when it is closed.</summary>
	public delegate void GuiSessionDestroyEventHandler(GuiSession Session);

	/// <summary>Raised by a session when the model refuses a call (see <see cref="GuiErrorIds"/>).</summary>
	public delegate void GuiSessionErrorEventHandler(int ErrorId, string Desc1, string Desc2, string Desc3, string Desc4);

	/// <summary>Raised by the application when a session is created.</summary>
	public delegate void GuiApplicationCreateSessionEventHandler(GuiSession Session);

	public interface ISapComponentTarget
	{
		object Parent { get; }
	}

	public interface GuiComponent
	{
		string Id { get; }
		string Name { get; }
		string Type { get; }
		int TypeAsNumber { get; }
		bool ContainerType { get; }
		object Parent { get; }
	}

	public interface GuiContainer : GuiComponent
	{
		GuiComponentCollection Children { get; }
		GuiComponent FindById(string Id, bool Raise = true);
	}

	public interface GuiVComponent : GuiComponent
	{
		string Text { get; set; }
		string Tooltip { get; }
		bool Changeable { get; }
		bool Modified { get; }
		string IconName { get; }
		int Left { get; }
		int Top { get; }
		int Width { get; }
		int Height { get; }
		int ScreenLeft { get; }
		int ScreenTop { get; }
		void SetFocus();
		void ShowContextMenu();
		GuiCollection DumpState(string InnerObject);
		bool Visualize(bool On, string InnerObject);
	}

	public interface GuiVContainer : GuiVComponent, GuiContainer
	{
		GuiComponent FindByName(string Name, string Type);
		GuiComponent FindByNameEx(string Name, int Type);
		GuiComponentCollection FindAllByName(string Name, string Type);
		GuiComponentCollection FindAllByNameEx(string Name, int Type);
	}

	public interface _Dsapfewse
	{
		GuiComponentCollection Connections { get; }
		int MajorVersion { get; }
		int MinorVersion { get; }
		int Revision { get; }
		int Patchlevel { get; }
		bool NewVisualDesign { get; }
		object Utils { get; }
		bool HistoryEnabled { get; set; }
		GuiConnection OpenConnection(string Description, bool Sync = true, bool Raise = true);
		GuiConnection OpenConnectionByConnectionString(string ConnectString, bool Sync = true, bool Raise = true);
	}

	public interface GuiApplication : _Dsapfewse, GuiContainer
	{
		bool AddHistoryEntry(string Fieldname, string Value);
		bool DropHistory();
		event GuiApplicationCreateSessionEventHandler CreateSession;
	}

	public interface GuiConnection : GuiContainer
	{
		GuiComponentCollection Sessions { get; }
		bool DisabledByServer { get; }
		string Description { get; }
		string ConnectionString { get; }
		void CloseSession(string Id);
	}

	/// <summary>
	/// SAP GUI's session also has members such as LockSessionUI and events such as StartRequest and
	/// EndRequest; this interface declares none of them, so code that uses them does not compile
	/// against this stub.
	/// </summary>
	public interface GuiSession : GuiContainer
	{
		GuiFrameWindow ActiveWindow { get; }
		bool Busy { get; }
		int TestToolMode { get; set; }
		bool Record { get; set; }
		string RecordFile { get; set; }
		GuiSessionInfo Info { get; }
		void SendCommand(string Command);
		void CreateSession();
		void StartTransaction(string Transaction);
		void EndTransaction();
		string GetVKeyDescription(int VKey);
		GuiCollection FindByPosition(int X, int Y, bool Raise = true);
		event GuiSessionChangeEventHandler Change;
		event GuiSessionDestroyEventHandler Destroy;
		event GuiSessionErrorEventHandler Error;
	}

	public interface GuiSessionInfo
	{
		string ApplicationServer { get; }
		string Client { get; }
		int Codepage { get; }
		int Flushes { get; }
		string Group { get; }
		int GuiCodepage { get; }
		bool I18NMode { get; }
		int InterpretationTime { get; }
		bool IsLowSpeedConnection { get; }
		string Language { get; }
		string MessageServer { get; }
		string Program { get; }
		int ResponseTime { get; }
		int RoundTrips { get; }
		int ScreenNumber { get; }
		bool ScriptingModeReadOnly { get; }
		bool ScriptingModeRecordingDisabled { get; }
		int SessionNumber { get; }
		string SystemName { get; }
		int SystemNumber { get; }
		string SystemSessionId { get; }
		string Transaction { get; }
		string User { get; }
	}

	public interface GuiFrameWindow : GuiVContainer
	{
		int Handle { get; }
		bool Iconic { get; }
		int WorkingPaneWidth { get; }
		int WorkingPaneHeight { get; }
		GuiVComponent SystemFocus { get; }
		GuiVComponent GuiFocus { get; }
		bool ElementVisualizationMode { get; set; }
		void Maximize();
		void Iconify();
		void Restore();
		void Close();
		void MoveWindow(int X, int Y, int Width, int Height);
		bool IsVKeyAllowed(int VKey);
		void SendVKey(int VKey);
		void ResizeWorkingPane(int Width, int Height, bool ThrowOnFail);
		string HardCopy(string Filename);
		int ShowMessageBox(string Title, string Text, int MsgIcon, int MsgType);
	}

	public interface ISapShell
	{
		string Type { get; }
		string SubType { get; }
		int Handle { get; }
		object CurrentContextMenu { get; }
		void SelectContextMenuItem(string FunctionCode);
		void SelectContextMenuItemByText(string Text);
		void SelectContextMenuItemByPosition(string PositionDesc);
	}

	public interface GuiShell : GuiVContainer
	{
		string SubType { get; }
	}

	public interface ISapGenericCollection
	{
		int Length { get; }
		int Count { get; }
		object ElementAt(int Index);
	}

	public interface GuiCollection : ISapGenericCollection, IEnumerable
	{
		object Item(object Index);
		void Add(object Item);
	}

	public interface ISapCollectionTarget
	{
		int Count { get; }
	}

	public interface GuiComponentCollection : ISapGenericCollection, IEnumerable
	{
		object Item(object Index);
	}

	public interface ISapScrollbarTarget
	{
		int Position { get; set; }
		int Maximum { get; }
		int Minimum { get; }
		int PageSize { get; }
	}

	public interface GuiScrollbar : ISapScrollbarTarget
	{
	}

	public interface GuiTab : GuiVContainer
	{
		void Select();
		void ScrollToLeft();
	}

	public interface GuiTableControl : GuiVContainer
	{
		GuiCollection Columns { get; }
		GuiCollection Rows { get; }
		int ColSelectMode { get; }
		int RowSelectMode { get; }
		GuiScrollbar VerticalScrollbar { get; }
		GuiScrollbar HorizontalScrollbar { get; }
		GuiTableRow GetAbsoluteRow(int Row);
		void ReorderTable(string Permutation);
		void ConfigureLayout();
		void SelectAllColumns();
		void DeselectAllColumns();
	}

	public interface GuiTableColumn
	{
		string Title { get; }
		bool Fixed { get; }
		bool Selected { get; set; }
		int Width { get; set; }
	}

	public interface GuiTableRow
	{
		bool Selected { get; set; }
	}

	public interface GuiTextedit : GuiShell
	{
		int FirstVisibleLine { get; set; }
		int NumberOfUnprotectedTextParts { get; }
		int SelectionIndexStart { get; }
		int SelectionIndexEnd { get; }
		void SetSelectionIndexes(int Start, int End);
		string GetUnprotectedTextPart(int Part);
		bool SetUnprotectedTextPart(int Part, string Text);
		void DoubleClick();
		void SingleFileDropped(string Filename);
		void PressF1();
		void PressF4();
	}

	// The simple controls the SAP proxies of part 013 read or drive by name.

	public interface GuiTextField : GuiVComponent
	{
		int CaretPosition { get; set; }
		int MaxLength { get; }
		bool Numerical { get; }
		bool Required { get; }
		bool Highlighted { get; }
	}

	public interface GuiCheckBox : GuiVComponent
	{
		bool Selected { get; set; }
	}

	public interface GuiComboBox : GuiVComponent
	{
		GuiComponentCollection Entries { get; }
		string Key { get; set; }
		string Value { get; set; }
		bool Required { get; }
	}

	public interface GuiTabStrip : GuiVContainer
	{
		GuiTab SelectedTab { get; }
		GuiTab LeftTab { get; }
	}

	public interface GuiMenu : GuiVContainer
	{
		void Select();
	}

	public interface GuiUserArea : GuiVContainer
	{
		GuiScrollbar VerticalScrollbar { get; }
		GuiScrollbar HorizontalScrollbar { get; }
	}

	public interface GuiStatusbar : GuiVComponent
	{
		string MessageType { get; }
		string MessageId { get; }
		string MessageNumber { get; }
		bool MessageAsPopup { get; }
	}
}
