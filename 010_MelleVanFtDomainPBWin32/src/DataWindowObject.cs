using System;
using MelleVan.Ft.Util;

namespace MelleVan.Ft.Domain.PBWin32
{
	/// <summary>
	/// One object of a DataWindow (a column, a text, a report ...), known by its name and read
	/// through Describe: its type and, for a column, its edit style. Made for a DataWindow's handle
	/// alone, it is the object under the mouse pointer.
	/// </summary>
	public class DataWindowObject
	{
		/// <summary>
		/// COLUMN and TEXT objects get proxies of their own, OTHER objects (report, compute, bitmap
		/// ...) the generic one; NONE means no object.
		/// </summary>
		public enum ControlType
		{
			COLUMN,
			TEXT,
			OTHER,
			NONE
		}

		/// <summary>
		/// Edit styles of a column, by the name Describe gives for "column.Edit.Style" ("dddw" and
		/// "ddlb" for the drop-down ones).
		/// </summary>
		public enum ColumnEditStyle
		{
			EDIT,
			EDITMASK,
			INKEDIT,
			DROPDOWNDATAWINDOW,
			DROPDOWNLISTBOX,
			CHECKBOX,
			RADIOBUTTONS,
			NONE
		}

		private static FtDebug debug = new FtDebug("DataWindowObject");

		private IntPtr hWnd = IntPtr.Zero;
		private string name = "";
		private string controlTypeName = "";
		private ControlType type = ControlType.NONE;
		private ColumnEditStyle editStyle = ColumnEditStyle.NONE;
		private string role = "";
		private int classIndex = 0;

		/// <summary>
		/// The object under the mouse pointer in the DataWindow: the first field of the native
		/// object-at-pointer reply names it.
		/// </summary>
		public DataWindowObject(IntPtr hWnd)
		{
			this.hWnd = hWnd;
			name = PBUtils.PBNDataWindowGetObjectAtPointer(hWnd).Split('\t')[0];
			if (name.Length > 0)
				RefreshAll(hWnd);
			if (FtDebug.DEBUG) debug.Debug("Object at pointer = " + name + " type = " + controlTypeName);
		}

		/// <summary>The DataWindow's window handle.</summary>
		public IntPtr Handle
		{
			get { return hWnd; }
		}

		public string Name
		{
			get { return name; }
			set { name = value; }
		}

		public ControlType Type
		{
			get { return type; }
			set { type = value; }
		}

		/// <summary>The type as Describe gives it ("column", "text", "report" ...).</summary>
		public string ControlTypeName
		{
			get { return controlTypeName; }
		}

		public ColumnEditStyle EditStyle
		{
			get { return editStyle; }
			set { editStyle = value; }
		}

		public string EditStyleName
		{
			get { return editStyle.ToString().ToLower(); }
		}

		/// <summary>The role that the object's proxy gives it.</summary>
		public string Role
		{
			get { return role; }
			set { role = value; }
		}

		/// <summary>The index among the DataWindow's objects of the same type and edit style.</summary>
		public int ClassIndex
		{
			get { return classIndex; }
			set { classIndex = value; }
		}

		/// <summary>An empty answer, or Describe's "!" or "?", is no object.</summary>
		public ControlType GetControlType(string typeName)
		{
			switch (typeName.Trim().ToLower())
			{
				case "column":
					return ControlType.COLUMN;
				case "text":
					return ControlType.TEXT;
				case "":
				case "!":
				case "?":
					return ControlType.NONE;
				default:
					return ControlType.OTHER;
			}
		}

		public ColumnEditStyle GetColumnEditStyle(string styleName)
		{
			switch (styleName.Trim().ToLower())
			{
				case "edit":
					return ColumnEditStyle.EDIT;
				case "editmask":
					return ColumnEditStyle.EDITMASK;
				case "inkedit":
					return ColumnEditStyle.INKEDIT;
				case "dddw":
					return ColumnEditStyle.DROPDOWNDATAWINDOW;
				case "ddlb":
					return ColumnEditStyle.DROPDOWNLISTBOX;
				case "checkbox":
					return ColumnEditStyle.CHECKBOX;
				case "radiobuttons":
					return ColumnEditStyle.RADIOBUTTONS;
				default:
					return ColumnEditStyle.NONE;
			}
		}

		/// <summary>
		/// Reads the object's type (and a column's edit style) afresh from the DataWindow by its
		/// name. The native bridge must have been started.
		/// </summary>
		public void RefreshAll(IntPtr hWnd)
		{
			this.hWnd = hWnd;
			controlTypeName = PBUtils.Describe(hWnd, name + ".Type");
			type = GetControlType(controlTypeName);
			if (type == ControlType.COLUMN)
				editStyle = GetColumnEditStyle(PBUtils.Describe(hWnd, name + ".Edit.Style"));
			else
				editStyle = ColumnEditStyle.NONE;
		}
	}
}
