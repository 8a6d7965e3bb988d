// Stand-in for the Siebel automation object (Interop.cascomLib): one object of the application's
// object tree (application, screen, view, applet, control) and the entries of a control (picklist
// values, toolbar buttons, menu items, tree nodes, tabs, tasks). Built in code by tests and the
// example, then handed to CASAutomation.
using System.Collections.Generic;
using System.Security;
using System.Text;

namespace Interop.cascomLib
{
	/// <summary>
	/// An object of the Siebel object tree: its class (e.g. "SiebApplication", "SiebButton"), its
	/// repository name and UI name, the id of the HTML element that shows it, its properties and
	/// children. Entries of a list-like control go into <see cref="Items"/>; the rows of a SiebList go
	/// into <see cref="Rows"/>, one cell per column, the columns being the list's children.
	/// </summary>
	public class CASObject
	{
		private readonly List<CASObject> children = new List<CASObject>();
		private readonly Dictionary<string, object> properties = new Dictionary<string, object>();
		private string uiName;
		private string htmlId;

		/// <summary>
		/// State a control keeps for itself (row set, selection, popup snapshot, calculator).
		/// </summary>
		internal readonly Dictionary<string, object> State = new Dictionary<string, object>();

		public CASObject(string className, string repositoryName) : this(className, repositoryName, null)
		{
		}

		public CASObject(string className, string repositoryName, string uiName)
		{
			ClassName = className;
			RepositoryName = repositoryName ?? "";
			this.uiName = uiName;
			Items = new List<CASItem>();
			Rows = new List<string[]>();
		}

		public string ClassName { get; private set; }

		public string RepositoryName { get; private set; }

		/// <summary>
		/// The name shown to the user; the repository name unless set.
		/// </summary>
		public string UIName
		{
			get { return uiName ?? RepositoryName; }
			set { uiName = value; }
		}

		/// <summary>
		/// The id of the HTML element; unless set, "s_" followed by the 1-based positions from the
		/// root's child down to this object (e.g. "s_1_2"); null for an unset root.
		/// </summary>
		public string HtmlId
		{
			get
			{
				if (htmlId != null || Parent == null)
					return htmlId;
				string parentId = Parent.Parent == null && Parent.htmlId == null ? "s" : Parent.HtmlId;
				return parentId + "_" + (Parent.children.IndexOf(this) + 1);
			}
			set { htmlId = value; }
		}

		public CASObject Parent { get; private set; }

		public IList<CASObject> Children
		{
			get { return children.AsReadOnly(); }
		}

		/// <summary>
		/// The properties set on this object (IsEnabled, Text, IsChecked, ...); the automation object
		/// also answers properties it derives from the object's state.
		/// </summary>
		public IDictionary<string, object> Properties
		{
			get { return properties; }
		}

		public object this[string property]
		{
			get
			{
				object value;
				return properties.TryGetValue(property, out value) ? value : null;
			}
			set { properties[property] = value; }
		}

		public List<CASItem> Items { get; private set; }

		public List<string[]> Rows { get; private set; }

		/// <summary>
		/// Adds <paramref name="child"/> as the last child and returns it.
		/// </summary>
		public CASObject Add(CASObject child)
		{
			if (child.Parent != null)
				child.Parent.children.Remove(child);
			children.Add(child);
			child.Parent = this;
			return child;
		}

		/// <summary>
		/// Adds a new child and returns it.
		/// </summary>
		public CASObject Add(string className, string repositoryName, string uiName = null)
		{
			return Add(new CASObject(className, repositoryName, uiName));
		}

		public bool Remove(CASObject child)
		{
			if (!children.Remove(child))
				return false;
			child.Parent = null;
			return true;
		}

		/// <summary>
		/// Adds an entry and returns it.
		/// </summary>
		public CASItem AddItem(string repositoryName, string uiName = null)
		{
			CASItem item = new CASItem(repositoryName, uiName);
			Items.Add(item);
			return item;
		}

		/// <summary>
		/// Adds a row of a SiebList, one cell per column (child) in order, and returns this list.
		/// </summary>
		public CASObject AddRow(params string[] cells)
		{
			Rows.Add(cells);
			return this;
		}

		/// <summary>
		/// The object descriptor string: the path from the root to this object, e.g.
		/// <c>&lt;Obj ClassName="SiebApplication" RepositoryName="App"&gt;&lt;Obj ClassName="SiebScreen" RepositoryName="Accounts"/&gt;&lt;/Obj&gt;</c>.
		/// </summary>
		public string ODS
		{
			get
			{
				string ods = null;
				for (CASObject o = this; o != null; o = o.Parent)
				{
					string head = "<Obj ClassName=\"" + SecurityElement.Escape(o.ClassName) + "\" RepositoryName=\""
						+ SecurityElement.Escape(o.RepositoryName) + "\"";
					ods = ods == null ? head + "/>" : head + ">" + ods + "</Obj>";
				}
				return ods;
			}
		}

		/// <summary>
		/// Writes this object as the screen dump does: an Obj element with the children first and the
		/// HtmlId property last. With a <paramref name="target"/> below this object only the path down
		/// to it is written, and from the target on everything.
		/// </summary>
		internal void WriteDump(StringBuilder sb, CASObject target)
		{
			sb.Append("<Obj ClassName=\"").Append(SecurityElement.Escape(ClassName)).Append("\" RepositoryName=\"")
				.Append(SecurityElement.Escape(RepositoryName)).Append("\">");
			foreach (CASObject child in children)
			{
				if (target == null || target == this)
					child.WriteDump(sb, null);
				else if (child.Contains(target))
					child.WriteDump(sb, target);
			}
			if (HtmlId != null)
				sb.Append("<Properties><Property Name=\"HtmlId\" Value=\"").Append(SecurityElement.Escape(HtmlId)).Append("\"/></Properties>");
			sb.Append("</Obj>");
		}

		/// <summary>
		/// True if <paramref name="o"/> is this object or one of its descendants.
		/// </summary>
		public bool Contains(CASObject o)
		{
			for (; o != null; o = o.Parent)
			{
				if (o == this)
					return true;
			}
			return false;
		}

		public override string ToString()
		{
			return ClassName + " " + RepositoryName;
		}
	}

	/// <summary>
	/// An entry of a control: a picklist value, a PDQ, a toolbar or communications toolbar button, a
	/// menu item (with its sub-items), a tree node (with its child nodes), a screen tab of a SiebPageTabs
	/// (with its view tabs), a view link of a SiebScreenViews (with its <see cref="Level"/>), a thread
	/// link, an applet of a SiebViewApplets, a task of a SiebTaskAssistant (with its steps), a step of a
	/// SiebTaskLink, a time zone of a SiebCalendar.
	/// </summary>
	public class CASItem
	{
		private string uiName;

		public CASItem(string repositoryName, string uiName = null)
		{
			RepositoryName = repositoryName ?? "";
			this.uiName = uiName;
			Enabled = true;
			Items = new List<CASItem>();
		}

		public string RepositoryName { get; private set; }

		public string UIName
		{
			get { return uiName ?? RepositoryName; }
			set { uiName = value; }
		}

		public bool Enabled { get; set; }

		/// <summary>
		/// A tree node's expanded state.
		/// </summary>
		public bool Expanded { get; set; }

		/// <summary>
		/// A tree node's selected state.
		/// </summary>
		public bool Selected { get; set; }

		/// <summary>
		/// The level of a SiebScreenViews link: "L2" (the default), "L3" or "L4".
		/// </summary>
		public string Level { get; set; }

		public List<CASItem> Items { get; private set; }

		public CASItem AddItem(string repositoryName, string uiName = null)
		{
			CASItem item = new CASItem(repositoryName, uiName);
			Items.Add(item);
			return item;
		}

		public override string ToString()
		{
			return UIName;
		}
	}
}
