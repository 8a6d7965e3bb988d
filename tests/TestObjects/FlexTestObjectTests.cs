/*
 * FlexProxy takes the place of a Flex control's proxy and logs each call through CallLog. Its
 * getText and setText share the Text field, and getAutomationChildAt returns a button test object
 * over the same proxy for index 0 and null otherwise. The tests build Flex test objects over it,
 * call script methods and compare the logged calls by name and argument form. They also time each
 * action against the Flex delay option, set it to 0 before checking calls, and reset it at the
 * end.
 */
using System.Diagnostics;
using MelleVan.Ft.Object.Interfaces.Flex;
using MelleVan.Ft.Script;
using MelleVan.Ft.Util;
using Xunit;

namespace Tests.TestObjects
{
	/// <summary>Stands where a Flex control's proxy would be.</summary>
	public class FlexProxy : CallLog
	{
		public string Text = "typed";

		public void click() { Log("click"); }
		public void click(Subitem item) { Log("click", item); }
		public void resizeColumns(Subitem index, Subitem position) { Log("resizeColumns", index, position); }
		public void open(string trigger) { Log("open", trigger); }
		public void close(string trigger) { Log("close", trigger); }
		public void expand(Subitem path) { Log("expand", path); }
		public string getText() { Log("getText"); return Text; }
		public void setText(string text) { Log("setText", text); Text = text; }
		public void changeFocus(bool shift, string key) { Log("changeFocus", shift, key); }
		public object getAutomationChildAt(int index) { Log("getAutomationChildAt", index); return index == 0 ? new FlexButtonTestObject(Mapped()) : null; }
	}

	public class FlexTestObjectTests
	{
		/// <summary>
		/// Read by each Flex action; OptionManager is shared, so every test sets it explicitly.
		/// </summary>
		private const string FLEX_DELAY = "rt.time.delay_before_flex_gui_action";

		[Fact]
		public void FlexActionsReachTheProxyWithTheirArguments()
		{
			OptionManager.Set(FLEX_DELAY, 0);
			var proxy = new FlexProxy();
			new FlexListTestObject(proxy.Mapped()).select("Apples");
			new FlexDataGridTestObject(proxy.Mapped()).columnStretch(2, 150);
			var combo = new FlexComboBoxTestObject(proxy.Mapped());
			combo.open(FlexTriggerEvents.ACCESSIBILITY_OPEN);
			combo.close(FlexTriggerEvents.MOUSE_CLICK);
			new FlexTreeTestObject(proxy.Mapped()).expand(new Text("Root"));
			var text = new FlexTextAreaTestObject(proxy.Mapped());
			string before = text.getText();
			text.setText("new");

			Assert.Equal("typed", before);
			Assert.Equal("new", text.getText());
			// Here select reaches the proxy as click with a Text subitem, columnStretch as
			// resizeColumns with Index and Position, and the trigger constants as their plain
			// values.
			Assert.Equal(new[] {
				"click(Text:Apples)", "resizeColumns(Index:2,Position:150)", "open(4)", "close(1)",
				"expand(Text:Root)", "getText()", "setText(new)", "getText()" }, proxy.Calls);
		}

		[Fact]
		public void EachFlexActionWaitsAtLeastTheLargerOfTheOptionAndAQuarterSecond()
		{
			var proxy = new FlexProxy();
			var list = new FlexListTestObject(proxy.Mapped());
			var tree = new FlexTreeTestObject(proxy.Mapped());

			// With 0.1 s the wait still passes 245 ms, so the quarter-second floor wins; with 0.45
			// s it passes 445 ms, so the option wins.
			OptionManager.Set(FLEX_DELAY, 0.1);
			var watch = Stopwatch.StartNew();
			list.click();
			Assert.True(watch.ElapsedMilliseconds >= 245, watch.ElapsedMilliseconds + " ms");

			OptionManager.Set(FLEX_DELAY, 0.45);
			watch.Restart();
			tree.expand(new Text("Root"));   // its arguments are passed loose, not in an array
			Assert.True(watch.ElapsedMilliseconds >= 445, watch.ElapsedMilliseconds + " ms");
			// Reset so later tests run without the delay.
			OptionManager.Set(FLEX_DELAY, 0);
		}

		[Fact]
		public void FocusAndChildCallsPassTheirArgumentsUnwrapped()
		{
			OptionManager.Set(FLEX_DELAY, 0);
			var proxy = new FlexProxy();
			var button = new FlexButtonTestObject(proxy.Mapped());
			// changeFocus(true) reaches the proxy with TAB added as the key.
			button.changeFocus(true);

			Assert.IsType<FlexButtonTestObject>(button.getAutomationChildAt(0));
			Assert.Null(button.getAutomationChildAt(1));
			Assert.Equal(new[] { "changeFocus(True,TAB)", "getAutomationChildAt(0)", "getAutomationChildAt(1)" }, proxy.Calls);
		}
	}
}
