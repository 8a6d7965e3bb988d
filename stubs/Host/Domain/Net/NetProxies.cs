// Stand-in for the host test tool: the .NET domain's own proxies of plain Windows Forms classes
// (forms, user controls, text boxes, picture boxes, scroll bars, and the classic MainMenu/MenuItem
// menus), which the parts' proxies derive from or meet as children.
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using MelleVan.Ft.Domain.Win;
using MelleVan.Ft.Sys;
using MelleVan.Ft.Sys.Graphical;
using MelleVan.Ft.Vp;
using MelleVan.Ft.Vp.Impl;
using Point = System.Drawing.Point;

namespace MelleVan.Ft.Domain.Net
{
	public partial class FormProxy : ControlProxy
	{
		public FormProxy(NetTestDomainImplementation domain, IChannel channel, object theTestObject) : base(domain, channel, theTestObject)
		{
		}

		public override string GetRole()
		{
			return "Window";
		}

		public override string GetTestObjectClassName()
		{
			return "TopLevelTestObject";
		}

		/// <summary>True when the screen point lies on one of the form's own scroll bars.</summary>
		protected virtual bool IsPointWithinScrollBar(Point point)
		{
			Control form = GetControl();
			return new NCScrollBar(form, true).ScreenRect.Contains(point) || new NCScrollBar(form, false).ScreenRect.Contains(point);
		}

		/// <summary>What lies at the screen point in the form's non-client area (title bar, scroll bar ...), or null.</summary>
		protected virtual Win32Layer.NonClientObject GetNonClientObject(Point point)
		{
			return Win32Layer.GetNonClientObject(GetControl().Handle, point);
		}
	}

	public partial class UserControlProxy : ControlProxy
	{
		public UserControlProxy(NetTestDomainImplementation domain, IChannel channel, object theTestObject) : base(domain, channel, theTestObject)
		{
		}
	}

	public partial class PictureBoxProxy : ControlProxy
	{
		public PictureBoxProxy(NetTestDomainImplementation domain, IChannel channel, object theTestObject) : base(domain, channel, theTestObject)
		{
		}

		public override string GetRole()
		{
			return "Graphic";
		}
	}

	public partial class ScrollBarProxy : ControlProxy
	{
		public ScrollBarProxy(NetTestDomainImplementation domain, IChannel channel, object theTestObject) : base(domain, channel, theTestObject)
		{
		}

		public override string GetRole()
		{
			return "ScrollBar";
		}
	}

	/// <summary>A text box: its verification data are its text and its selected text.</summary>
	public partial class TextBoxBaseProxy : ControlProxy
	{
		protected const string TESTDATA_TEXT = "text";
		protected const string TESTDATA_SELECTED_TEXT = "selectedText";

		public TextBoxBaseProxy(NetTestDomainImplementation domain, IChannel channel, object theTestObject) : base(domain, channel, theTestObject)
		{
		}

		public override string GetRole()
		{
			return "Text";
		}

		public override Hashtable GetTestDataTypes()
		{
			Hashtable types = new HashtableEx();
			types.Add(TESTDATA_TEXT, "net.textbox.datavp_text");
			types.Add(TESTDATA_SELECTED_TEXT, "net.textbox.datavp_selected_text");
			return types;
		}

		public override ITestData GetTestData(string testDataType)
		{
			TextBoxBase textBox = (TextBoxBase)theTestObject;
			switch (testDataType)
			{
				case TESTDATA_TEXT:
					return new TestDataText(textBox.Text);
				case TESTDATA_SELECTED_TEXT:
					return new TestDataText(textBox.SelectedText);
				default:
					return base.GetTestData(testDataType);
			}
		}
	}

	/// <summary>An item of a classic menu (MenuItem).</summary>
	public partial class MenuItemProxy : ComponentProxy
	{
		public MenuItemProxy(NetTestDomainImplementation domain, IChannel channel, object theTestObject) : base(domain, channel, theTestObject)
		{
		}

		public override string GetRole()
		{
			return "MenuItem";
		}
	}

	/// <summary>
	/// A form's classic menu bar (MainMenu). Its geometry is the form's; its items are native menu
	/// items, which the host reaches through the menu bar's accessible object.
	/// </summary>
	public partial class MainMenuProxy : ControlWithSubobjectsProxy
	{
		public MainMenuProxy(NetTestDomainImplementation domain, IChannel channel, object theTestObject) : base(domain, channel, theTestObject)
		{
		}

		protected override Control GetControl()
		{
			return ((MainMenu)theTestObject).GetForm();
		}

		public override string GetRole()
		{
			return "MenuBar";
		}

		/// <summary>A menu item's text as shown: the first '&amp;' taken out, and nothing from a tab on.</summary>
		protected string GetItemText(string text)
		{
			if (string.IsNullOrEmpty(text))
				return string.Empty;
			int mnemonic = text.IndexOf('&');
			if (mnemonic >= 0)
				text = text.Remove(mnemonic, 1);
			int tab = text.IndexOf('\t');
			return tab >= 0 ? text.Substring(0, tab) : text;
		}

		/// <summary>The accessible object of the form's menu bar: a child per shown item; the popups of a native menu are windows only while open.</summary>
		protected IWinControl GetWinObjectOfMenuBar()
		{
			MainMenu menu = (MainMenu)theTestObject;
			return new MenuWinControl(menu.GetForm().Handle, "Application", ".Menubar", menu.MenuItems);
		}

		private class MenuWinControl : IWinControl
		{
			private readonly IntPtr hwnd;
			private readonly string name;
			private readonly string role;
			private readonly Menu.MenuItemCollection items;

			public MenuWinControl(IntPtr hwnd, string name, string role, Menu.MenuItemCollection items)
			{
				this.hwnd = hwnd;
				this.name = name;
				this.role = role;
				this.items = items;
			}

			public IntPtr HWND { get { return hwnd; } }
			public string Name { get { return name; } }
			public string AccessibleRole { get { return role; } }

			public IWinControl[] AccessibleChildren
			{
				get
				{
					ArrayList children = new ArrayList();
					if (items != null)
						foreach (MenuItem item in items)
							if (item.Visible)
								children.Add(new MenuWinControl(hwnd, item.Text, ".Menuitem", null));
					return (IWinControl[])children.ToArray(typeof(IWinControl));
				}
			}
		}
	}
}
