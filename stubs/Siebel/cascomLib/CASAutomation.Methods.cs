// Stand-in for the Siebel automation object (Interop.cascomLib): the method table behind Submit, the
// methods every object has (children, properties, class counts) and the properties an object answers.
// Written from the calls part 002's proxies make.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Security;
using System.Text;

namespace Interop.cascomLib
{
	internal delegate object Handler(Call c);

	/// <summary>
	/// One Submit: the object, the method and its arguments (null, one value or an array, given as an
	/// array). A handler that acts on the application calls <see cref="Act"/>; such calls are recorded.
	/// </summary>
	internal sealed class Call
	{
		public readonly CASAutomation Cas;
		public readonly CASObject O;
		public readonly string Method;
		public readonly object[] Args;
		public bool Recorded;

		public Call(CASAutomation cas, CASObject o, string method, object[] args)
		{
			Cas = cas;
			O = o;
			Method = method;
			Args = args;
		}

		public void Argc(int n)
		{
			if (Args.Length != n)
				throw new CASException(CASCodes.InvalidArgCount, Method + " takes " + n + " argument(s), not " + Args.Length);
		}

		public string Str(int i)
		{
			object a = Args[i];
			if (a is string)
				return (string)a;
			if (a != null && a.GetType().IsPrimitive)
				return Convert.ToString(a, CultureInfo.InvariantCulture);
			throw new CASException(CASCodes.InvalidArgType, Method + ": argument " + (i + 1) + " must be a string");
		}

		public int Int(int i)
		{
			object a = Args[i];
			int v;
			if (a is int)
				return (int)a;
			if (a is string && int.TryParse((string)a, NumberStyles.Integer, CultureInfo.InvariantCulture, out v))
				return v;
			if (a != null && a.GetType().IsPrimitive && !(a is bool))
			{
				try
				{
					return Convert.ToInt32(a, CultureInfo.InvariantCulture);
				}
				catch (OverflowException)
				{
				}
			}
			throw new CASException(CASCodes.InvalidArgType, Method + ": argument " + (i + 1) + " must be a whole number");
		}

		/// <summary>
		/// Marks this call as an action of the user: the object must be enabled, and it becomes the
		/// active control of its applet or list.
		/// </summary>
		public void Act()
		{
			if (!Cas.IsEnabled(O))
				throw Fails(O + " is disabled");
			Recorded = true;
			CASObject p = O.Parent;
			if (p != null && (p.ClassName == "SiebApplet" || p.ClassName == "SiebList"))
				p["ActiveControl"] = O.RepositoryName;
		}

		public CASException Bad(string message)
		{
			return new CASException(CASCodes.InvalidArgValue, Method + ": " + message);
		}

		public CASException Fails(string message)
		{
			return new CASException(CASCodes.ExecutionFailure, Method + ": " + message);
		}
	}

	public partial class CASAutomation
	{
		private const string AnyClass = "*";
		private static readonly Dictionary<string, Dictionary<string, Handler>> methods =
			new Dictionary<string, Dictionary<string, Handler>>();

		static CASAutomation()
		{
			DefineCommon();
			DefineControls();
		}

		/// <summary>
		/// Registers <paramref name="h"/> for each of the space-separated methods on each of the
		/// space-separated classes.
		/// </summary>
		private static void Def(string classes, string names, Handler h)
		{
			foreach (string cls in classes.Split(' '))
			{
				Dictionary<string, Handler> table;
				if (!methods.TryGetValue(cls, out table))
					methods[cls] = table = new Dictionary<string, Handler>();
				foreach (string name in names.Split(' '))
					table[name] = h;
			}
		}

		private static Handler FindHandler(string cls, string method)
		{
			Dictionary<string, Handler> table;
			Handler h;
			if (methods.TryGetValue(cls, out table) && table.TryGetValue(method, out h))
				return h;
			return methods[AnyClass].TryGetValue(method, out h) ? h : null;
		}

		private static void WriteDefinitions(StringBuilder sb)
		{
			IEnumerable<string> common = methods[AnyClass].Keys;
			foreach (string cls in methods.Keys.Where(k => k != AnyClass).OrderBy(k => k, StringComparer.Ordinal))
			{
				sb.Append("<Class Name=\"").Append(cls).Append("\">");
				foreach (string m in methods[cls].Keys.Union(common).OrderBy(k => k, StringComparer.Ordinal))
					sb.Append("<Method Name=\"").Append(m).Append("\"/>");
				sb.Append("</Class>");
			}
		}

		/// <summary>
		/// The methods of every object.
		/// </summary>
		private static void DefineCommon()
		{
			// The full ODS of each child.
			Def(AnyClass, "GetChildren", c =>
			{
				c.Argc(0);
				return c.O.Children.Select(o => o.ODS).ToArray();
			});
			// With names: one (name, value) row per name, null for a name the object has no value
			// for; without: every property the object has.
			Def(AnyClass, "GetProperties", c =>
			{
				List<KeyValuePair<string, object>> list = new List<KeyValuePair<string, object>>();
				if (c.Args.Length == 0)
					list.AddRange(c.Cas.AllProperties(c.O));
				for (int i = 0; i < c.Args.Length; i++)
				{
					bool found;
					string name = c.Str(i);
					list.Add(new KeyValuePair<string, object>(name, c.Cas.GetPropertyValue(c.O, name, out found)));
				}
				object[,] table = new object[list.Count, 2];
				for (int i = 0; i < list.Count; i++)
				{
					table[i, 0] = list[i].Key;
					table[i, 1] = list[i].Value;
				}
				return table;
			});
			Def(AnyClass, "GetProperty", c =>
			{
				c.Argc(1);
				bool found;
				object value = c.Cas.GetPropertyValue(c.O, c.Str(0), out found);
				if (!found)
					throw c.Bad("class " + c.O.ClassName + " has no property " + c.Str(0));
				return value;
			});
			// The object's text, or null if it has none.
			Def(AnyClass, "GetTextData", c =>
			{
				c.Argc(0);
				bool found;
				object text = c.Cas.GetPropertyValue(c.O, "Text", out found);
				return text == null ? null : text.ToString();
			});
			// Children of a class: how many, the repository name of the n-th (from 0), the repository
			// name of the one with a UI name.
			Def(AnyClass, "GetClassCount", c =>
			{
				c.Argc(1);
				return ChildrenOf(c.O, c.Str(0)).Count;
			});
			Def(AnyClass, "GetRepositoryNameByIndex", c =>
			{
				c.Argc(2);
				List<CASObject> list = ChildrenOf(c.O, c.Str(0));
				return At(c, list, c.Int(1)).RepositoryName;
			});
			Def(AnyClass, "GetRepositoryName", c =>
			{
				c.Argc(2);
				CASObject child = ChildrenOf(c.O, c.Str(0)).FirstOrDefault(o => o.UIName == c.Str(1));
				if (child == null)
					throw c.Bad("no " + c.Str(0) + " with UI name \"" + c.Str(1) + "\"");
				return child.RepositoryName;
			});
		}

		private static List<CASObject> ChildrenOf(CASObject o, string cls)
		{
			return o.Children.Where(child => child.ClassName == cls).ToList();
		}

		private static T At<T>(Call c, IList<T> list, int index)
		{
			if (index < 0 || index >= list.Count)
				throw c.Bad("index " + index + " is out of the range [0.." + (list.Count - 1) + "]");
			return list[index];
		}

		/// <summary>
		/// A property of an object: its names, then what it derives from its state, then what was
		/// set on it, then the defaults (IsEnabled, IsVisible true; IsRequired, IsOpen false; Text ""
		/// on the controls that hold text; IsChecked false on a checkbox).
		/// </summary>
		internal object GetPropertyValue(CASObject o, string name, out bool found)
		{
			found = true;
			switch (name)
			{
				case "ClassName":
					return o.ClassName;
				case "RepositoryName":
					return o.RepositoryName;
				case "UIName":
					return o.UIName;
				case "HtmlId":
					return o.HtmlId;
			}
			object value;
			if (Derived(o).TryGetValue(name, out value) || o.Properties.TryGetValue(name, out value))
				return value;
			switch (name)
			{
				case "IsEnabled":
				case "IsVisible":
					return true;
				case "IsRequired":
				case "IsOpen":
					return false;
				case "IsChecked":
					if (o.ClassName == "SiebCheckbox")
						return false;
					break;
				case "Text":
					if (HoldsText(o))
						return "";
					break;
			}
			found = false;
			return null;
		}

		private IEnumerable<KeyValuePair<string, object>> AllProperties(CASObject o)
		{
			List<string> names = new List<string> { "ClassName", "RepositoryName", "UIName", "HtmlId", "IsEnabled", "IsVisible", "IsRequired" };
			if (HoldsText(o))
				names.Add("Text");
			names.AddRange(Derived(o).Keys);
			names.AddRange(o.Properties.Keys);
			foreach (string name in names.Distinct())
			{
				bool found;
				yield return new KeyValuePair<string, object>(name, GetPropertyValue(o, name, out found));
			}
		}

		internal bool IsEnabled(CASObject o)
		{
			bool found;
			object v = GetPropertyValue(o, "IsEnabled", out found);
			return v == null || Convert.ToBoolean(v, CultureInfo.InvariantCulture);
		}

		private static bool HoldsText(CASObject o)
		{
			switch (o.ClassName)
			{
				case "SiebText":
				case "SiebTextArea":
				case "SiebRichText":
				case "SiebCalculator":
				case "SiebCurrency":
				case "SiebCommunicationsToolbar":
				case "SiebPicklist":
					return true;
			}
			return false;
		}

		/// <summary>
		/// The entry whose repository name, else whose UI name, is <paramref name="name"/>; null if none.
		/// </summary>
		internal static CASItem FindItem(IEnumerable<CASItem> items, string name)
		{
			return items.FirstOrDefault(i => i.RepositoryName == name) ?? items.FirstOrDefault(i => i.UIName == name);
		}

		internal static CASItem Item(Call c, IEnumerable<CASItem> items, string name)
		{
			CASItem item = FindItem(items, name);
			if (item == null)
				throw c.Bad("\"" + name + "\" is not an entry of " + c.O);
			return item;
		}

		/// <summary>
		/// The entries' UI names as a table of one column.
		/// </summary>
		private static object[,] Column(IList<CASItem> items)
		{
			object[,] table = new object[items.Count, 1];
			for (int i = 0; i < items.Count; i++)
				table[i, 0] = items[i].UIName;
			return table;
		}
	}
}
