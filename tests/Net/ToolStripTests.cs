/*
 * Checks that the .NET domain gives WinForms tool strips, menu strips, context menus, their items,
 * a masked text box and a few other controls the expected proxy class, test data, recognition
 * properties and recorded steps. Each test gets fresh strips from the fields, so a test that
 * changes them does not affect the others. The strips are shown on a form first. Several tests
 * open and close a drop-down before reading its items, because an item of a drop-down never shown
 * has no current parent.
 */
using System.Collections;
using System.Linq;
using System.Windows.Forms;
using MelleVan.Ft;
using MelleVan.Ft.Domain;
using MelleVan.Ft.Script;
using MelleVan.Ft.Domain.Net;
using MelleVan.Ft.Vp;
using MelleVan.Ft.Vp.Impl;
using Xunit;
using static Tests.Net.NetHost;
using Button = MelleVan.Ft.Script.Button;
using Point = System.Drawing.Point;
using Rectangle = System.Drawing.Rectangle;

namespace Tests.Net
{
	/// <summary>Tool strips, menu strips, context menus, their items, and the other 003 controls, on a shown form.</summary>
	[Collection("WinForms")]
	public class ToolStripTests
	{
		private readonly MenuStrip menu = new MenuStrip();
		private readonly ToolStripMenuItem file = new ToolStripMenuItem("&File");
		/// <summary>
		/// The expected data read this item's text as "Open" and its accelerator as "Ctrl+O", so
		/// the mnemonic ampersand and the part after the tab are left out of the text.
		/// </summary>
		private readonly ToolStripMenuItem open = new ToolStripMenuItem("&Open\tCtrl+O") { ShortcutKeyDisplayString = "Ctrl+O" };
		private readonly ToolStripMenuItem save = new ToolStripMenuItem("Save");
		private readonly ToolStripMenuItem edit = new ToolStripMenuItem("Edit");
		/// <summary>
		/// The check mark makes the menu tree show this item as "Copy*".
		/// </summary>
		private readonly ToolStripMenuItem copy = new ToolStripMenuItem("Copy") { Checked = true };
		private readonly ToolStrip tools = new ToolStrip();
		private readonly ToolStripButton add = new ToolStripButton("New") { ToolTipText = "Create" };
		/// <summary>
		/// Disabled so that its State row shows Enabled false.
		/// </summary>
		private readonly ToolStripButton delete = new ToolStripButton("Del") { Enabled = false };
		private readonly ToolStripTextBox find = new ToolStripTextBox();
		private readonly NetTestDomainImplementation domain = Domain();

		public ToolStripTests()
		{
			// The trailing separator becomes a child with empty text, which gives the space before
			// the closing bracket in "File(Open[Ctrl+O] Save )".
			file.DropDownItems.AddRange(new ToolStripItem[] { open, save, new ToolStripSeparator() });
			edit.DropDownItems.Add(copy);
			menu.Items.AddRange(new ToolStripItem[] { file, edit });
			// The order fixes the indices: delete has ToolStripItemIndex 2 because the separator
			// is counted, but class index 1 because it is the second ToolStripButton.
			tools.Items.AddRange(new ToolStripItem[] { add, new ToolStripSeparator(), delete, find });
		}

		private Form ShowStrips()
		{
			// The menu is passed last, so NetHost.Show docks it first.
			return Show(tools, menu);
		}

		/// <summary>Opens and closes each menu's drop-down, as a user does before acting on its items.</summary>
		private static void OpenAndClose(params ToolStripMenuItem[] menus)
		{
			foreach (ToolStripMenuItem item in menus)
			{
				// DoEvents lets the shown drop-down lay out its items before it is hidden again.
				item.ShowDropDown();
				Application.DoEvents();
				item.HideDropDown();
			}
		}

		private static Point Inside(ToolStrip strip, ToolStripItem item)
		{
			// Item bounds are relative to the strip, so they are mapped to screen coordinates, and
			// the point is moved 3 pixels right and down from the corner so that it falls inside
			// the item.
			Rectangle r = strip.RectangleToScreen(item.Bounds);
			return new Point(r.X + 3, r.Y + 3);
		}

		[Fact]
		public void RegistrationGivesEachControlItsProxy()
		{
			ContextMenuStrip context = new ContextMenuStrip();
			ToolStripDropDownButton drop = new ToolStripDropDownButton("More");
			object[] controls = { new DataGridView(), tools, menu, context, file.DropDown, file, add, find, drop, new MaskedTextBox(), new WebBrowser() };
			// Each control is mapped to the simple name of its proxy class, in the same order as
			// the expected list.
			string[] proxies = controls.Select(c => domain.GetProxy(c).GetType().Name).ToArray();

			Assert.Equal(new[] { "DataGridViewProxy", "ToolStripProxy", "MenuStripProxy", "ContextMenuStripProxy", "ToolStripDropDownMenuProxy",
				"ToolStripMenuItemProxy", "ToolStripItemProxy", "ToolStripControlHostProxy", "ToolStripDropDownItemProxy", "MaskedTextBoxProxy",
				"WebBrowserProxy" }, proxies);
		}

		[Fact]
		public void StateGivesARowPerItemThatIsNoSeparator()
		{
			using (ShowStrips())
			{
				TestDataTable state = (TestDataTable)domain.GetProxy(tools).GetTestData("State");

				Assert.Equal(new object[] { "Text", "ToolTipText", "Enabled", "Pushed", "Visible" }, Enumerable.Range(0, 5).Select(state.GetColumnHeader).ToArray());
				// Three rows for four items: the New and Del buttons and the text box; the
				// separator gets no row.
				Assert.Equal(3, state.GetRowCount());
				Assert.Equal(new object[] { "New", "Create", true, false, true }, Enumerable.Range(0, 5).Select(c => state.GetCell(0, c)).ToArray());
				Assert.Equal(new object[] { "Del", "", false, false, true }, Enumerable.Range(0, 5).Select(c => state.GetCell(1, c)).ToArray());
				// Text is the only key column, so rows are matched by their text.
				Assert.Equal(new[] { 0 }, state.GetKeyColumns());
				Assert.Equal(3, state.GetComparisonRegions().Length);
			}
		}

		private static string Tree(ITestDataTreeNode node)
		{
			TestDataMenu item = (TestDataMenu)node.GetNode();
			// An example: Open gives "Open[Ctrl+O]"; a radio item gets a trailing "*".
			string text = item.GetText() + (item.GetAccelerator() != null ? "[" + item.GetAccelerator() + "]" : "") + (item.IsRadioMenuItem() ? "*" : "");
			// Children are written recursively, inside brackets and separated by spaces.
			return node.GetChildCount() == 0 ? text : text + "(" + string.Join(" ", node.GetChildren().Select(Tree)) + ")";
		}

		private static MaskedPropertySet Properties(ITestDataTreeNode node)
		{
			return (MaskedPropertySet)((TestDataMenu)node.GetNode()).GetProperty("properties");
		}

		[Fact]
		public void MenuDataGiveTheMenuTreeAndExtendedMenuTheItemsProperties()
		{
			using (ShowStrips())
			{
				OpenAndClose(file, edit);
				ProxyTestObject proxy = domain.GetProxy(menu);
				ITestDataTreeNode[] roots = ((TestDataTree)proxy.GetTestData("menu")).GetTreeNodes().GetRootNodes();
				ITestDataTreeNode[] extended = ((TestDataTree)proxy.GetTestData("extendedMenu")).GetTreeNodes().GetRootNodes();

				// Only "menu" is listed as a test data type, although "extendedMenu" can still be
				// fetched by name.
				Assert.Equal(new[] { "menu" }, proxy.GetTestDataTypes().Keys.Cast<string>());
				Assert.Equal("File(Open[Ctrl+O] Save ) Edit(Copy*)", string.Join(" ", roots.Select(Tree)));
				MaskedPropertySet saveProperties = Properties(extended[0].GetChild(1));
				// Save is second in File's drop-down and is the second ToolStripMenuItem there, so
				// both its index and its class index are 1.
				Assert.Equal(new object[] { "Save", 1, 1 }, new[] { saveProperties.GetProperty("Text"), saveProperties.GetProperty("ToolStripItemIndex"), ((RecognitionIndex)saveProperties.GetProperty(".classIndex")).GetRecognitionIndex() });
				Assert.Equal(0, Properties(extended[1].GetChild(0)).GetProperty("ToolStripItemIndex"));
			}
		}

		[Fact]
		public void MenuDataTakeATopLevelItemThatIsNoMenuItem()
		{
			// The text box is added before the form is shown, so it becomes a third root of the
			// menu tree next to File and Edit.
			menu.Items.Add(new ToolStripTextBox());
			using (ShowStrips())
			{
				Assert.Equal(3, ((TestDataTree)domain.GetProxy(menu).GetTestData("menu")).GetTreeNodes().GetRootNodes().Length);
			}
		}

		[Fact]
		public void AnItemOfADropDownNeverOpenedIsRecognisedByItsIndexInItsOwner()
		{
			using (ShowStrips())
			{
				// Edit's drop-down was never opened, so Copy has no current parent; its index 0 is
				// taken from its owner.
				Assert.Null(copy.GetCurrentParent());
				Hashtable properties = domain.GetProxy(copy).GetRecognitionProperties();
				Assert.Equal(new object[] { "Copy", 0 }, new[] { properties["Text"], properties["ToolStripItemIndex"] });
				Assert.Equal(0, domain.GetProxy(copy).GetProperty("ToolStripItemIndex"));
			}
		}

		[Fact]
		public void ItemsAreRecognisedByTextIndexAndClassIndex()
		{
			using (ShowStrips())
			{
				OpenAndClose(file);
				domain.GetProxy(menu).GetMappableChildren();
				ProxyTestObject openItem = domain.GetProxy(open);
				ProxyTestObject deleteButton = domain.GetProxy(delete);
				Hashtable openProperties = openItem.GetRecognitionProperties();
				Hashtable deleteProperties = deleteButton.GetRecognitionProperties();

				Assert.Equal(new object[] { "Open", 0, 0 }, new[] { openProperties["Text"], openProperties["ToolStripItemIndex"], ((RecognitionIndex)openProperties[".classIndex"]).GetRecognitionIndex() });
				Assert.Equal(new object[] { "Del", 2, 1 }, new[] { deleteProperties["Text"], deleteProperties["ToolStripItemIndex"], ((RecognitionIndex)deleteProperties[".classIndex"]).GetRecognitionIndex() });
				// Text counts most, then class index, then item index.
				Assert.Equal(new[] { 60, 30, 50 }, new[] { "Text", "ToolStripItemIndex", ".classIndex" }.Select(deleteButton.GetRecognitionPropertyWeight));
				Assert.Same(domain.GetProxy(file), openItem.GetMappableParent());
				Assert.Equal(new[] { "MenuItem", "Button", "MenuBar", "ToolBar", "PopupMenu" },
					new object[] { open, delete, menu, tools, new ContextMenuStrip() }.Select(c => domain.GetProxy(c).GetRole()));
				// An empty context menu that was never shown gives no recognition properties.
				Assert.Empty(domain.GetProxy(new ContextMenuStrip()).GetRecognitionProperties());
			}
		}

		[Fact]
		public void ClicksOnItemsAreRecordedAgainstTheOutermostStrip()
		{
			using (ShowStrips())
			{
				Assert.Equal("ToolStripProxy.click(atButton(atText(\"New\")))", Click(domain.GetProxy(tools), Inside(tools, add)));
				// The separator has no text, so it is recorded by its item index.
				Assert.Equal("ToolStripProxy.click(atSeparator(1))", Click(domain.GetProxy(tools), Inside(tools, tools.Items[1])));
				Assert.Equal("MenuStripProxy.click(atText(\"Edit\"))", Click(domain.GetProxy(menu), Inside(menu, edit)));
				file.ShowDropDown();
				Application.DoEvents();
				// A click on the open drop-down, or on the item itself, is recorded on the menu
				// strip as the path of texts from the top item down.
				Assert.Equal("MenuStripProxy.click(atList(atText(\"File\"), atText(\"Save\")))", Click(domain.GetProxy(file.DropDown), Inside(file.DropDown, save)));
				Assert.Equal("MenuStripProxy.click(atList(atText(\"File\"), atText(\"Save\")))", Click(domain.GetProxy(save), Inside(file.DropDown, save)));
				file.HideDropDown();
			}
		}

		[Fact]
		public void ClickingAnItemThatIsNotThereReportsSubitemNotFound()
		{
			using (ShowStrips())
			{
				ToolStripProxy proxy = (ToolStripProxy)domain.GetProxy(tools);
				Assert.Throws<SubitemNotFoundException>(() => proxy.Click(MouseModifiers.Left(), new Text("Nope")));
				Assert.Throws<SubitemNotFoundException>(() => proxy.Click(MouseModifiers.Left(), new Button(new Text("Nope"))));
				// Index 5 is past the four items of the tool strip.
				Assert.Throws<SubitemNotFoundException>(() => proxy.Click(MouseModifiers.Left(), new Separator(5)));
			}
		}

		[Fact]
		public void AControlHostHandsMouseEventsToItsControl()
		{
			using (ShowStrips())
			{
				// The click is recorded on the hosted text box, at 3,3 in its own coordinates,
				// because Inside moves 3 pixels from the item's corner.
				Assert.Equal("TextBoxBaseProxy.click({X=3,Y=3})", Click(domain.GetProxy(find), Inside(tools, find)));
			}
		}

		[Fact]
		public void MaskedTextBoxGivesItsTextAndSelectedText()
		{
			// With the mask "000-0000", the seven digits are shown as "555-1234"; selecting 0 to 3
			// gives "555".
			MaskedTextBox phone = new MaskedTextBox("000-0000") { Text = "5551234" };
			using (Show(phone))
			{
				phone.Select(0, 3);
				ProxyTestObject proxy = domain.GetProxy(phone);

				Assert.Equal(new[] { "selectedText", "text" }, proxy.GetTestDataTypes().Keys.Cast<string>().OrderBy(k => k));
				Assert.Equal("555-1234", ((TestDataText)proxy.GetTestData("text")).GetText());
				Assert.Equal("555", ((TestDataText)proxy.GetTestData("selectedText")).GetText());
				// An unknown test data type gives null, not an exception.
				Assert.Null(proxy.GetTestData("other"));
			}
		}
	}
}
