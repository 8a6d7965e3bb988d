/*
 * WidgetProxy takes the place of a widget's proxy, with one logging method for each name the Dojo,
 * generic and SAP portal test objects call. Overloads taking MouseModifiers log with a +mods
 * suffix, so the chosen overload shows in the log. scroll logs its two points as four numbers.
 * Each test drives one family of test objects over a fresh proxy and compares the whole call log
 * in order, which checks both the proxy method name and the subitem form.
 */
using System.Drawing;
using Com.MelleVan.Ft.Object.Interfaces.SapWebPortal;
using MelleVan.Ft.Object.Interfaces.Dojo;
using MelleVan.Ft.Object.Interfaces.GenericHtmlSubDomain;
using MelleVan.Ft.Script;
using Xunit;

namespace Tests.TestObjects
{
	/// <summary>Stands where a widget's proxy would be, taking the calls the Dojo, generic and SAP portal test objects send.</summary>
	public class WidgetProxy : CallLog
	{
		public void Click(Subitem path) { Log("Click", path); }
		public void Click(MouseModifiers modifiers, Subitem path) { Log("Click+mods", path); }
		public void Hover(Subitem path) { Log("Hover", path); }
		public void Expand(Subitem path) { Log("Expand", path); }
		public void Collapse(Subitem path) { Log("Collapse", path); }
		public void select(string label) { Log("select", label); }
		public void select(MouseModifiers modifiers, string label) { Log("select+mods", label); }
		public void close(string label) { Log("close", label); }
		public void close() { Log("close"); }
		public void next() { Log("next"); }
		public void prev() { Log("prev"); }
		public void Open() { Log("Open"); }
		public void Close() { Log("Close"); }
		public void Hide() { Log("Hide"); }
		public void increment() { Log("increment"); }
		public void decrement() { Log("decrement"); }
		public void setText(string text) { Log("setText", text); }
		public void selectColor(string color) { Log("selectColor", color); }
		public void SetSizerPosition(int position) { Log("SetSizerPosition", position); }
		/// <summary>
		/// The split container test calls this two-argument overload, logged as
		/// SetSizerPosition(1,40).
		/// </summary>
		public void SetSizerPosition(int index, int position) { Log("SetSizerPosition", index, position); }
		public void scroll(Point from, Point to) { Log("scroll", from.X, from.Y, to.X, to.Y); }
		public void expandAllNodes() { Log("expandAllNodes"); }
		public void collapseAllNodes() { Log("collapseAllNodes"); }
		public void nextMonth() { Log("nextMonth"); }
		public void prevMonth() { Log("prevMonth"); }
		public void click(Subitem item) { Log("click", item); }
		public void expand() { Log("expand"); }
		public void collapse() { Log("collapse"); }
		public void horizontalFirstItem() { Log("horizontalFirstItem"); }
		public void horizontalNextPage() { Log("horizontalNextPage"); }
		public void verticalPrevItem() { Log("verticalPrevItem"); }
		public void verticalLastItem() { Log("verticalLastItem"); }
		public void horizontalPageInputBox() { Log("horizontalPageInputBox"); }
	}

	public class WidgetTestObjectTests
	{
		[Fact]
		public void DojoActionsReachTheProxyByName()
		{
			// Script names differ from proxy names: lower-case expand and collapse reach Expand
			// and Collapse, Select reaches select, SetText reaches setText and SelectColor reaches
			// selectColor.
			var proxy = new WidgetProxy();
			var tree = new DojoTreeTestObject(proxy.Mapped());
			tree.Click(new Text("Root->Leaf"));
			tree.expand(new Text("Root"));
			tree.collapse(new Text("Root"));
			var menu = new DojoMenuTestObject(proxy.Mapped());
			// Left-button modifiers pick the +mods overload of Click, and the path text passes
			// unchanged.
			menu.Click(MouseModifiers.Left(), new Text("File->Open"));
			// Hover takes an Index subitem here, logged as Index:2.
			menu.Hover(new Index(2));
			new DojoAccordionTestObject(proxy.Mapped()).Select("Pane 2");
			var tabs = new DojoTabContainerTestObject(proxy.Mapped());
			tabs.Select("Tab A");
			tabs.close("Tab A");
			tabs.next();
			tabs.prev();
			new DojoFloatingPaneTestObject(proxy.Mapped()).Select("Item");
			var titlePane = new DojoTitlePaneTestObject(proxy.Mapped());
			titlePane.Open();
			titlePane.Close();
			var spinner = new DojoSpinnerTestObject(proxy.Mapped());
			spinner.increment();
			spinner.decrement();
			new DojoComboboxTestObject(proxy.Mapped()).SetText("blue");
			new DojoColorPaletteTestObject(proxy.Mapped()).SelectColor("red");
			new DojoSplitContainerTestObject(proxy.Mapped()).SetSizerPosition(1, 40);
			new DojoGridTestObject(proxy.Mapped()).scroll(new Point(1, 2), new Point(3, 4));
			// The calendar and the time menu both reach Hide, hence two Hide() entries; the
			// dialog's close with no argument picks the close() overload.
			new DojoCalendarTestObject(proxy.Mapped()).Hide();
			new DojoTimeMenuTestObject(proxy.Mapped()).Hide();
			new DojoDialogTestObject(proxy.Mapped()).close();

			Assert.Equal(new[] {
				"Click(Text:Root->Leaf)", "Expand(Text:Root)", "Collapse(Text:Root)",
				"Click+mods(Text:File->Open)", "Hover(Index:2)", "select(Pane 2)",
				"select(Tab A)", "close(Tab A)", "next()", "prev()", "select(Item)",
				"Open()", "Close()", "increment()", "decrement()", "setText(blue)", "selectColor(red)",
				"SetSizerPosition(1,40)", "scroll(1,2,3,4)", "Hide()", "Hide()", "close()" }, proxy.Calls);
		}

		[Fact]
		public void GenericWidgetActionsReachTheProxyByName()
		{
			var proxy = new WidgetProxy();
			var tree = new GenericTreeTestObject(proxy.Mapped());
			tree.Click(new Text("A->B"));
			tree.expand(new Text("A"));
			tree.collapse(new Text("A"));
			// These pass through under their own names, with no arguments.
			tree.expandAllNodes();
			tree.collapseAllNodes();
			var menu = new GenericDropdownMenuTestObject(proxy.Mapped());
			menu.Click(new Text("Edit->Copy"));
			menu.Hover(new Text("Edit"));
			// The calendar and the tab strip move by one month or one tab, without arguments.
			var calendar = new GenericCalenderTestObject(proxy.Mapped());
			calendar.nextMonth();
			calendar.prevMonth();
			var tabs = new GenericTabStripTestObject(proxy.Mapped());
			tabs.next();
			tabs.prev();

			Assert.Equal(new[] {
				"Click(Text:A->B)", "Expand(Text:A)", "Collapse(Text:A)", "expandAllNodes()", "collapseAllNodes()",
				"Click(Text:Edit->Copy)", "Hover(Text:Edit)", "nextMonth()", "prevMonth()", "next()", "prev()" }, proxy.Calls);
		}

		[Fact]
		public void SapPortalNavigationReachesTheProxyByMethodName()
		{
			var proxy = new WidgetProxy();
			// Grid and paginator navigation calls reach proxy methods of the same name, each
			// without arguments.
			var grid = new SapGridTestObject(proxy.Mapped());
			grid.horizontalFirstItem();
			grid.verticalPrevItem();
			var paginator = new SapPaginatorTestObject(proxy.Mapped());
			paginator.horizontalNextPage();
			paginator.verticalLastItem();
			paginator.horizontalPageInputBox();
			var list = new SapNavigationListTestObject(proxy.Mapped());
			// The navigation list's click keeps its Text subitem, while expand and collapse here
			// take no path, unlike the tree ones.
			list.click(new Text("Home"));
			list.expand();
			list.collapse();

			Assert.Equal(new[] {
				"horizontalFirstItem()", "verticalPrevItem()", "horizontalNextPage()", "verticalLastItem()",
				"horizontalPageInputBox()", "click(Text:Home)", "expand()", "collapse()" }, proxy.Calls);
		}
	}
}
