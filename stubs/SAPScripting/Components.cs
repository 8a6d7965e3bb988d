// Stand-in for SAP GUI's scripting object model: the component tree. Every object has a parent, an
// Id path (/app/con[0]/ses[0]/wnd[0]/usr/txtA), a Type and a Name; containers resolve ids and names
// of their descendants; visual components carry text, state and screen geometry. A change made by a
// caller is reported to the owning session, which raises its Change event while it records.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Interop.SAPScripting
{
	/// <summary>Error numbers the model hands to a session's Error event before it throws.</summary>
	public static class GuiErrorIds
	{
		public const int NotChangeable = 1;
		public const int VKeyNotAllowed = 2;
		public const int Disabled = 3;
		public const int InvalidValue = 4;
		public const int NotFound = 5;
		public const int WindowState = 6;
	}

	/// <summary>Root of every object in the model.</summary>
	public abstract class GuiComponentClass : GuiComponent, ISapComponentTarget
	{
		// The model's own type numbering (TypeAsNumber, FindByNameEx): the position in this list.
		private static readonly string[] typeNumbers =
		{
			"GuiComponent", "GuiVComponent", "GuiVContainer", "GuiApplication", "GuiConnection", "GuiSession",
			"GuiMainWindow", "GuiModalWindow", "GuiUserArea", "GuiTitlebar", "GuiToolbar", "GuiStatusbar",
			"GuiMenubar", "GuiMenu", "GuiContextMenu", "GuiOkCodeField", "GuiLabel", "GuiTextField",
			"GuiCTextField", "GuiPasswordField", "GuiButton", "GuiCheckBox", "GuiRadioButton", "GuiComboBox",
			"GuiTabStrip", "GuiTab", "GuiTableControl", "GuiTableColumn", "GuiTableRow", "GuiSimpleContainer",
			"GuiBox", "GuiCustomControl", "GuiContainerShell", "GuiDialogShell", "GuiGOSShell", "GuiShell"
		};

		private readonly string type;
		internal GuiComponentClass owner;
		internal readonly List<GuiComponentClass> kids = new List<GuiComponentClass>();
		/// <summary>The number of an indexed id segment such as wnd[1]; -1 for a named segment.</summary>
		internal int index = -1;
		/// <summary>Set for the cells of a table control, whose segment is name[column,row].</summary>
		internal TableCellPlace cell;

		protected GuiComponentClass(string type, string name)
		{
			this.type = type;
			Name = name ?? "";
		}

		public string Name { get; set; }
		public string Type { get { return type; } }
		public int TypeAsNumber { get { return Array.IndexOf(typeNumbers, type); } }
		public virtual bool ContainerType { get { return false; } }
		public object Parent { get { return owner; } }

		public virtual string Id
		{
			get { return (owner == null ? "" : owner.Id) + "/" + Segment; }
		}

		/// <summary>Leading part of the id segment, e.g. "txt" for a text field named A gives "txtA".</summary>
		protected virtual string IdPrefix { get { return ""; } }

		/// <summary>True where the segment is prefix[n] and n is given on Add (windows, sessions, ...).</summary>
		protected virtual bool Indexed { get { return false; } }

		internal virtual string Segment
		{
			get
			{
				if (cell != null)
					return IdPrefix + Name + cell.Suffix;
				return index >= 0 ? IdPrefix + "[" + index + "]" : IdPrefix + Name;
			}
		}

		internal virtual IEnumerable<GuiComponentClass> ChildList()
		{
			return kids;
		}

		internal virtual GuiComponentClass ChildBySegment(string segment)
		{
			foreach (GuiComponentClass child in ChildList())
			{
				if (child.Segment == segment)
					return child;
			}
			return null;
		}

		internal T AddChild<T>(T child) where T : GuiComponentClass
		{
			if (child.owner != null)
				throw new InvalidOperationException(child.Id + " already has a parent.");
			if (child.Indexed && child.index < 0)
			{
				int free = 0;
				while (kids.Exists(k => k.IdPrefix == child.IdPrefix && k.index == free))
					free++;
				child.index = free;
			}
			child.owner = this;
			kids.Add(child);
			return child;
		}

		internal void RemoveChild(GuiComponentClass child)
		{
			if (kids.Remove(child))
				child.owner = null;
		}

		internal GuiComponentClass Root
		{
			get
			{
				GuiComponentClass c = this;
				while (c.owner != null)
					c = c.owner;
				return c;
			}
		}

		internal T Ancestor<T>() where T : GuiComponentClass
		{
			for (GuiComponentClass c = this; c != null; c = c.owner)
			{
				if (c is T)
					return (T)c;
			}
			return null;
		}

		internal GuiSessionClass OwnerSession { get { return Ancestor<GuiSessionClass>(); } }

		/// <summary>Descendants depth-first in child order, without this object.</summary>
		internal IEnumerable<GuiComponentClass> Descendants()
		{
			foreach (GuiComponentClass child in ChildList())
			{
				yield return child;
				foreach (GuiComponentClass d in child.Descendants())
					yield return d;
			}
		}

		/// <summary>Resolves an absolute id (/app/...) from the application, any other id from this object.</summary>
		internal GuiComponent Find(string id, bool raise)
		{
			GuiComponentClass current = this;
			string path = id ?? "";
			if (path == "/app" || path.StartsWith("/app/", StringComparison.Ordinal))
			{
				current = Root as GuiApplicationClass;
				path = path.Substring(4);
			}
			if (current != null)
			{
				foreach (string segment in path.Split('/'))
				{
					if (segment.Length == 0)
						continue;
					current = current.ChildBySegment(segment);
					if (current == null)
						break;
				}
			}
			if (current == null && raise)
				throw new COMException("The control could not be found by id: " + id);
			return current;
		}

		internal static object[] Command(string kind, string name, params object[] args)
		{
			object[] command = new object[2 + args.Length];
			command[0] = kind;
			command[1] = name;
			Array.Copy(args, 0, command, 2, args.Length);
			return command;
		}

		/// <summary>Reports one command ("SP" set property, "GP" get property, "M" method) to the session.</summary>
		internal void Changed(string kind, string name, params object[] args)
		{
			ChangedSteps(Command(kind, name, args));
		}

		/// <summary>Reports a chain of commands, e.g. getAbsoluteRow 3 + selected true.</summary>
		internal void ChangedSteps(params object[][] commands)
		{
			GuiSessionClass session = OwnerSession;
			if (session != null)
				session.OnChange(this, commands);
		}

		internal void RoundTrip()
		{
			GuiSessionClass session = OwnerSession;
			if (session != null)
				session.CountRoundTrip();
		}

		/// <summary>Raises the session's Error event and gives the exception for the caller to throw.</summary>
		internal Exception Refuse(int errorId, string message)
		{
			GuiSessionClass session = OwnerSession;
			if (session != null)
				session.OnError(errorId, message, Id, Type, "");
			return new COMException(message);
		}

		public override string ToString()
		{
			return Type + " " + Id;
		}
	}

	/// <summary>Containers without a screen presence: application, connection, session.</summary>
	public abstract class GuiContainerClass : GuiComponentClass, GuiContainer
	{
		protected GuiContainerClass(string type, string name) : base(type, name)
		{
		}

		public override bool ContainerType { get { return true; } }

		public GuiComponentCollection Children
		{
			get { return new GuiComponentCollectionClass(ChildList()); }
		}

		public GuiComponent FindById(string Id, bool Raise = true)
		{
			return Find(Id, Raise);
		}
	}

	/// <summary>A component on the screen: text, tooltip, state flags and geometry (Left/Top relative to the parent).</summary>
	public abstract class GuiVComponentClass : GuiComponentClass, GuiVComponent
	{
		private string text;

		protected GuiVComponentClass(string type, string name, string text) : base(type, name)
		{
			this.text = text ?? "";
			Tooltip = "";
			IconName = "";
			Changeable = true;
		}

		public string Text
		{
			get { return GetText(); }
			set { SetText(value ?? ""); }
		}

		protected virtual string GetText()
		{
			return text;
		}

		/// <summary>Plain components take a new text as it is; input fields check and report it.</summary>
		protected virtual void SetText(string value)
		{
			text = value;
		}

		/// <summary>Writes the text without checks or events (for the model itself).</summary>
		internal void StoreText(string value)
		{
			text = value ?? "";
		}

		public string Tooltip { get; set; }
		public bool Changeable { get; set; }
		public bool Modified { get; set; }
		public string IconName { get; set; }
		private int left, top, width, height;

		public virtual int Left
		{
			get { return cell != null ? cell.Left : left; }
			set { left = value; }
		}

		public virtual int Top
		{
			get { return cell != null ? cell.Top : top; }
			set { top = value; }
		}

		public virtual int Width
		{
			get { return cell != null ? cell.Width : width; }
			set { width = value; }
		}

		public virtual int Height
		{
			get { return cell != null ? cell.Height : height; }
			set { height = value; }
		}

		public virtual int ScreenLeft
		{
			get
			{
				GuiVComponentClass parent = owner as GuiVComponentClass;
				return parent == null ? Left : parent.ScreenLeft + Left;
			}
		}

		public virtual int ScreenTop
		{
			get
			{
				GuiVComponentClass parent = owner as GuiVComponentClass;
				return parent == null ? Top : parent.ScreenTop + Top;
			}
		}

		internal bool Contains(int x, int y)
		{
			return Width > 0 && Height > 0 && x >= ScreenLeft && y >= ScreenTop
				&& x < ScreenLeft + Width && y < ScreenTop + Height;
		}

		public void SetFocus()
		{
			GuiFrameWindowClass window = Ancestor<GuiFrameWindowClass>();
			if (window != null)
				window.focus = this;
			Changed("M", "setFocus");
		}

		public virtual void ShowContextMenu()
		{
			Changed("M", "showContextMenu");
		}

		/// <summary>This component and its descendants; a non-empty argument keeps those whose Type is
		/// the part before the first ':' (e.g. "GuiTextField" or "GuiShell:::...").</summary>
		public GuiCollection DumpState(string InnerObject)
		{
			string wanted = string.IsNullOrEmpty(InnerObject) ? null : InnerObject.Split(':')[0];
			GuiCollectionClass result = new GuiCollectionClass();
			if (wanted == null || Type == wanted)
				result.Add(this);
			foreach (GuiComponentClass d in Descendants())
			{
				if (wanted == null || d.Type == wanted)
					result.Add(d);
			}
			return result;
		}

		/// <summary>Would frame the component on the screen; there is no screen here.</summary>
		public bool Visualize(bool On, string InnerObject)
		{
			return true;
		}
	}

	/// <summary>A screen component that holds others.</summary>
	public abstract class GuiVContainerClass : GuiVComponentClass, GuiVContainer
	{
		protected GuiVContainerClass(string type, string name, string text) : base(type, name, text)
		{
		}

		public override bool ContainerType { get { return true; } }

		public GuiComponentCollection Children
		{
			get { return new GuiComponentCollectionClass(ChildList()); }
		}

		public GuiComponent FindById(string Id, bool Raise = true)
		{
			return Find(Id, Raise);
		}

		/// <summary>The first descendant with this Name and Type (any type when Type is empty), else null.</summary>
		public GuiComponent FindByName(string Name, string Type)
		{
			foreach (GuiComponentClass d in Descendants())
			{
				if (d.Name == Name && (string.IsNullOrEmpty(Type) || d.Type == Type))
					return d;
			}
			return null;
		}

		public GuiComponent FindByNameEx(string Name, int Type)
		{
			foreach (GuiComponentClass d in Descendants())
			{
				if (d.Name == Name && d.TypeAsNumber == Type)
					return d;
			}
			return null;
		}

		public GuiComponentCollection FindAllByName(string Name, string Type)
		{
			List<GuiComponentClass> found = new List<GuiComponentClass>();
			foreach (GuiComponentClass d in Descendants())
			{
				if (d.Name == Name && (string.IsNullOrEmpty(Type) || d.Type == Type))
					found.Add(d);
			}
			return new GuiComponentCollectionClass(found);
		}

		public GuiComponentCollection FindAllByNameEx(string Name, int Type)
		{
			List<GuiComponentClass> found = new List<GuiComponentClass>();
			foreach (GuiComponentClass d in Descendants())
			{
				if (d.Name == Name && d.TypeAsNumber == Type)
					found.Add(d);
			}
			return new GuiComponentCollectionClass(found);
		}

		/// <summary>Builds the model: puts a component into this container and returns it.</summary>
		public T Add<T>(T child) where T : GuiComponentClass
		{
			return AddChild(child);
		}
	}

	/// <summary>Helpers for building a model in code.</summary>
	public static class GuiModel
	{
		/// <summary>Places a component: left and top relative to its parent (to the screen for a window).</summary>
		public static T At<T>(this T component, int left, int top, int width, int height) where T : GuiVComponentClass
		{
			component.Left = left;
			component.Top = top;
			component.Width = width;
			component.Height = height;
			return component;
		}
	}
}
