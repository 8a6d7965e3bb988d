// Stand-in for SAP GUI's scripting object model: the screen elements of a user area (fields, label,
// button, check box, combo box, tab strip and tabs, custom control and the shell containers).
using System;
using System.Collections.Generic;

namespace Interop.SAPScripting
{
	/// <summary>Common part of the input fields: a new Text is checked (Changeable, MaxLength, Numerical),
	/// marks the field modified and is reported as {SP, text, value}.</summary>
	public abstract class GuiInputFieldClass : GuiVComponentClass, GuiTextField
	{
		private int caretPosition;

		protected GuiInputFieldClass(string type, string name, string text) : base(type, name, text)
		{
		}

		public int MaxLength { get; set; }
		public bool Numerical { get; set; }
		public bool Required { get; set; }
		public bool Highlighted { get; set; }

		protected override void SetText(string value)
		{
			if (!Changeable)
				throw Refuse(GuiErrorIds.NotChangeable, "The field " + Id + " is not changeable.");
			if (MaxLength > 0 && value.Length > MaxLength)
				throw Refuse(GuiErrorIds.InvalidValue, "The field " + Id + " takes at most " + MaxLength + " characters.");
			if (Numerical && value.Trim().Length > 0 && !IsNumber(value.Trim()))
				throw Refuse(GuiErrorIds.InvalidValue, "The field " + Id + " takes numbers only.");
			base.SetText(value);
			Modified = true;
			Changed("SP", "text", value);
		}

		private static bool IsNumber(string value)
		{
			foreach (char c in value)
			{
				if (!char.IsDigit(c) && c != '.' && c != ',' && c != '-')
					return false;
			}
			return true;
		}

		public int CaretPosition
		{
			get { return caretPosition; }
			set
			{
				caretPosition = Math.Max(0, Math.Min(value, Text.Length));
				Changed("SP", "caretPosition", caretPosition);
			}
		}
	}

	/// <summary>txt&lt;name&gt;: a text field.</summary>
	public class GuiTextFieldClass : GuiInputFieldClass
	{
		public GuiTextFieldClass(string name, string text = "") : base("GuiTextField", name, text)
		{
		}

		protected override string IdPrefix { get { return "txt"; } }
	}

	/// <summary>lbl&lt;name&gt;: a label (also the lines of a list screen).</summary>
	public class GuiLabelClass : GuiVComponentClass
	{
		private int caretPosition;

		public GuiLabelClass(string name, string text = "") : base("GuiLabel", name, text)
		{
			Changeable = false;
		}

		protected override string IdPrefix { get { return "lbl"; } }

		public int MaxLength { get; set; }
		public bool Numerical { get; set; }
		public bool Highlighted { get; set; }

		public int CaretPosition
		{
			get { return caretPosition; }
			set
			{
				caretPosition = Math.Max(0, Math.Min(value, Text.Length));
				Changed("SP", "caretPosition", caretPosition);
			}
		}
	}

	/// <summary>btn[n] on a toolbar (n is the function key number).</summary>
	public class GuiButtonClass : GuiVComponentClass
	{
		public GuiButtonClass(int number, string text) : base("GuiButton", "btn", text)
		{
			index = number;
		}

		protected override string IdPrefix { get { return "btn"; } }

		public void Press()
		{
			if (!Changeable)
				throw Refuse(GuiErrorIds.Disabled, "The button " + Id + " is disabled.");
			RoundTrip();
			Changed("M", "press");
		}
	}

	/// <summary>chk&lt;name&gt;: a check box; a new Selected is reported as {SP, selected, value}.</summary>
	public class GuiCheckBoxClass : GuiVComponentClass, GuiCheckBox
	{
		private bool selected;

		public GuiCheckBoxClass(string name, string text = "", bool selected = false) : base("GuiCheckBox", name, text)
		{
			this.selected = selected;
		}

		protected override string IdPrefix { get { return "chk"; } }

		internal void StoreSelected(bool value)
		{
			selected = value;
		}

		public bool Selected
		{
			get { return selected; }
			set
			{
				if (!Changeable)
					throw Refuse(GuiErrorIds.NotChangeable, "The check box " + Id + " is not changeable.");
				selected = value;
				Modified = true;
				Changed("SP", "selected", value);
			}
		}
	}

	/// <summary>An entry of a combo box.</summary>
	public class GuiComboBoxEntryClass
	{
		internal GuiComboBoxEntryClass(string key, string value)
		{
			Key = key;
			Value = value;
		}

		public string Key { get; private set; }
		public string Value { get; private set; }
	}

	/// <summary>cmb&lt;name&gt;: a drop-down list of key/value entries; Text is the value shown.</summary>
	public class GuiComboBoxClass : GuiVComponentClass, GuiComboBox
	{
		private readonly List<GuiComboBoxEntryClass> entries = new List<GuiComboBoxEntryClass>();
		private string key = "";

		public GuiComboBoxClass(string name) : base("GuiComboBox", name, "")
		{
		}

		protected override string IdPrefix { get { return "cmb"; } }

		public bool Required { get; set; }

		/// <summary>Builds the model: adds an entry; the first entry added with select true is shown.</summary>
		public GuiComboBoxClass AddEntry(string entryKey, string entryValue, bool select = false)
		{
			entries.Add(new GuiComboBoxEntryClass(entryKey, entryValue));
			if (select)
				key = entryKey;
			return this;
		}

		public GuiComponentCollection Entries
		{
			get { return new GuiComponentCollectionClass(entries); }
		}

		public string Key
		{
			get { return key; }
			set
			{
				Choose(Entry(e => e.Key == value, "key " + value));
				Changed("SP", "key", key);
			}
		}

		public string Value
		{
			get
			{
				GuiComboBoxEntryClass entry = entries.Find(e => e.Key == key);
				return entry == null ? "" : entry.Value;
			}
			set
			{
				Choose(Entry(e => e.Value == value, "value " + value));
				Changed("SP", "value", value);
			}
		}

		protected override string GetText()
		{
			return Value;
		}

		protected override void SetText(string value)
		{
			Value = value;
		}

		private GuiComboBoxEntryClass Entry(Predicate<GuiComboBoxEntryClass> match, string what)
		{
			if (!Changeable)
				throw Refuse(GuiErrorIds.NotChangeable, "The combo box " + Id + " is not changeable.");
			GuiComboBoxEntryClass entry = entries.Find(match);
			if (entry == null)
				throw Refuse(GuiErrorIds.InvalidValue, "The combo box " + Id + " has no entry with " + what + ".");
			return entry;
		}

		private void Choose(GuiComboBoxEntryClass entry)
		{
			key = entry.Key;
			Modified = true;
		}
	}

	/// <summary>tabs&lt;name&gt;: a tab strip; its tabs are its children, the first one selected.</summary>
	public class GuiTabStripClass : GuiVContainerClass, GuiTabStrip
	{
		internal GuiTabClass selected;
		internal GuiTabClass left;

		public GuiTabStripClass(string name) : base("GuiTabStrip", name, "")
		{
		}

		protected override string IdPrefix { get { return "tabs"; } }

		private GuiTabClass FirstTab { get { return kids.Find(k => k is GuiTabClass) as GuiTabClass; } }
		public GuiTabClass SelectedTab { get { return selected ?? FirstTab; } }
		public GuiTabClass LeftTab { get { return left ?? FirstTab; } }
		GuiTab GuiTabStrip.SelectedTab { get { return SelectedTab; } }
		GuiTab GuiTabStrip.LeftTab { get { return LeftTab; } }
	}

	/// <summary>tabp&lt;name&gt;: a tab of a tab strip; its children are the tab's page.</summary>
	public class GuiTabClass : GuiVContainerClass, GuiTab
	{
		public GuiTabClass(string name, string text = "") : base("GuiTab", name, text)
		{
		}

		protected override string IdPrefix { get { return "tabp"; } }

		private GuiTabStripClass Strip { get { return owner as GuiTabStripClass; } }

		public void Select()
		{
			GuiTabStripClass strip = Strip;
			if (strip == null)
				throw Refuse(GuiErrorIds.NotFound, "The tab " + Id + " is not on a tab strip.");
			RoundTrip();
			strip.selected = this;
			Changed("M", "select");
		}

		public void ScrollToLeft()
		{
			GuiTabStripClass strip = Strip;
			if (strip == null)
				throw Refuse(GuiErrorIds.NotFound, "The tab " + Id + " is not on a tab strip.");
			strip.left = this;
			Changed("M", "scrollToLeft");
		}
	}

	/// <summary>cntl&lt;name&gt;: the place of a control on a screen; holds a container shell (shellcont).</summary>
	public class GuiCustomControlClass : GuiVContainerClass
	{
		public GuiCustomControlClass(string name) : base("GuiCustomControl", name, "")
		{
		}

		protected override string IdPrefix { get { return "cntl"; } }
	}

	/// <summary>shellcont: holds the shell of a control.</summary>
	public class GuiContainerShellClass : GuiVContainerClass
	{
		public GuiContainerShellClass() : base("GuiContainerShell", "shellcont", "")
		{
		}

		protected override string IdPrefix { get { return index >= 0 ? "shellcont" : ""; } }
	}

	/// <summary>shellcont[n] directly under a window: a separate window holding shells; Title is its caption.</summary>
	public class GuiDialogShellClass : GuiVContainerClass
	{
		public GuiDialogShellClass(string title) : base("GuiDialogShell", "shellcont", title)
		{
		}

		protected override string IdPrefix { get { return "shellcont"; } }
		protected override bool Indexed { get { return true; } }

		public string Title { get { return Text; } }

		public void Close()
		{
			Changed("M", "close");
			if (owner != null)
				owner.RemoveChild(this);
		}
	}
}
