// Stand-in for the host test tool: script values that name a part of a control (subitems).
using System;
using System.Collections;

namespace MelleVan.Ft.Script
{
	/// <summary>A part of a control, named in a script: a text, an index, a position, a path, ...</summary>
	public abstract partial class Subitem
	{
		/// <summary>True for the subitem that names a window's system menu.</summary>
		public virtual bool IsSystemMenu()
		{
			return false;
		}
	}

	public partial class Text : Subitem
	{
		private readonly string text;
		private readonly int index;

		public Text(string text) : this(text, 0)
		{
		}

		/// <summary>The <paramref name="index"/>-th item (from 0) that shows <paramref name="text"/>.</summary>
		public Text(string text, int index)
		{
			this.text = text;
			this.index = index;
		}

		public string GetText()
		{
			return text;
		}

		public int GetIndex()
		{
			return index;
		}

		public override string ToString()
		{
			return index == 0 ? "atText(\"" + text + "\")" : "atText(\"" + text + "\", " + index + ")";
		}
	}

	public partial class Index : Subitem
	{
		private readonly int index;

		public Index(int index)
		{
			this.index = index;
		}

		public int GetIndex()
		{
			return index;
		}

		public override string ToString()
		{
			return "atIndex(" + index + ")";
		}
	}

	public partial class Position : Subitem
	{
		private readonly int position;

		public Position(int position)
		{
			this.position = position;
		}

		public int GetPosition()
		{
			return position;
		}

		public override string ToString()
		{
			return "atPosition(" + position + ")";
		}
	}

	/// <summary>A position given as a fraction or a real number (a slider's value).</summary>
	public partial class DPosition : Subitem
	{
		private readonly double position;

		public DPosition(double position)
		{
			this.position = position;
		}

		public double GetPosition()
		{
			return position;
		}

		public override string ToString()
		{
			return "atDPosition(" + position + ")";
		}
	}

	/// <summary>A name (of a column, a header, a DataWindow object ...).</summary>
	public partial class Name : Subitem
	{
		private readonly string name;

		public Name(string name)
		{
			this.name = name;
		}

		public string GetName()
		{
			return name;
		}

		public string GetValue()
		{
			return name;
		}

		public override string ToString()
		{
			return "atName(\"" + name + "\")";
		}
	}

	/// <summary>An image, named by its tag.</summary>
	public partial class Image : Subitem
	{
		private readonly string tag;
		private readonly int index;

		public Image(string tag) : this(tag, 0)
		{
		}

		public Image(string tag, int index)
		{
			this.tag = tag;
			this.index = index;
		}

		public string GetTag()
		{
			return tag;
		}

		public int GetIndex()
		{
			return index;
		}

		public override string ToString()
		{
			return "atImage(\"" + tag + "\")";
		}
	}

	/// <summary>The n-th separator (from 1) of a tool bar or menu.</summary>
	public partial class Separator : Subitem
	{
		private readonly int separator;

		public Separator(int separator)
		{
			this.separator = separator;
		}

		public int GetSeparator()
		{
			return separator;
		}

		public override string ToString()
		{
			return "atSeparator(" + separator + ")";
		}
	}

	/// <summary>A path of subitems, outermost first (a menu path, a tree path, a drag's elements).</summary>
	public partial class List : Subitem
	{
		/// <summary>The separator of the texts in a path written as one string.</summary>
		public const string PATH_SEPARATOR = "->";

		private readonly ArrayList subitems = new ArrayList();

		public List(params Subitem[] subitems)
		{
			if (subitems != null)
				this.subitems.AddRange(subitems);
		}

		/// <summary>A path written as one string: texts separated by "->".</summary>
		public List(string path)
		{
			foreach (string text in path.Split(new string[] { PATH_SEPARATOR }, StringSplitOptions.None))
				subitems.Add(new Text(text));
		}

		public void Append(Subitem subitem)
		{
			subitems.Add(subitem);
		}

		public int GetSubitemCount()
		{
			return subitems.Count;
		}

		public Subitem GetSubitem(int index)
		{
			return (Subitem)subitems[index];
		}

		public Subitem[] GetSubitems()
		{
			return (Subitem[])subitems.ToArray(typeof(Subitem));
		}

		public Subitem GetFirstSubitem()
		{
			return subitems.Count == 0 ? null : (Subitem)subitems[0];
		}

		public Subitem GetLastSubitem()
		{
			return subitems.Count == 0 ? null : (Subitem)subitems[subitems.Count - 1];
		}

		/// <summary>The path as one string: the texts of the subitems, separated by "->".</summary>
		public string GetPath()
		{
			string[] parts = new string[subitems.Count];
			for (int i = 0; i < parts.Length; ++i)
			{
				Text text = subitems[i] as Text;
				parts[i] = text != null ? text.GetText() : Convert.ToString(subitems[i]);
			}
			return string.Join(PATH_SEPARATOR, parts);
		}

		public override string ToString()
		{
			string[] parts = new string[subitems.Count];
			for (int i = 0; i < parts.Length; ++i)
				parts[i] = Convert.ToString(subitems[i]);
			return "atList(" + string.Join(", ", parts) + ")";
		}
	}

	/// <summary>A button of a tool bar, named by a text or an index.</summary>
	public partial class Button : Subitem
	{
		private readonly Subitem subitem;

		public Button(Subitem subitem)
		{
			this.subitem = subitem;
		}

		public Subitem GetSubitem()
		{
			return subitem;
		}

		/// <summary>The button's text when it is named by one, else the subitem as written.</summary>
		public string GetName()
		{
			Text text = subitem as Text;
			return text != null ? text.GetText() : Convert.ToString(subitem);
		}

		public override string ToString()
		{
			return "atButton(" + subitem + ")";
		}
	}
}
