/*
 * Adds selection data to the items-control proxy: the selected item, its text and its index. Every
 * method here reads only SelectedIndex. So at most one item is reported, even when the control
 * allows several selections, and a SelectedIndex of -1 means no selection.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Collections;
using System.Windows.Media;

using MelleVan.Ft.Domain;
using MelleVan.Ft.Sys;
using MelleVan.Ft.Script;
using MelleVan.Ft.Util;
using MelleVan.Ft.Value;
using MelleVan.Ft.Value.Configure;
using MelleVan.Ft.Value.Configure.Impl;
using MelleVan.Ft.Value.TestData;
using MelleVan.Ft.Value.TestData.Impl;
using MelleVan.Ft.Value.Translate;
using MelleVan.Ft.Vp;
using MelleVan.Ft.Vp.Impl;
using MelleVan.Rpttest.ss.dlldom;
using MelleVan.Ft.Wscript;
using MelleVan.Ft.Value.Translate.DomainSpecific;
using MelleVan.Ft.Log;
using MelleVan.Ft.Services;
using MelleVan.Ft.Domain.Net.Wpf;
using MelleVan.Ft.Associator.Wpf;

namespace MelleVan.Ft.Domain.Net.Wpf {
	/// <summary>
	/// Provides proxy support for Selector and subclasses.
	/// </summary>
	/// <date>12/21/2006</date>
	/// <category>VP</category>
	/// <category>Verification Points</category>
	/// <category>Associator</category>
	/// <category>Recognition</category>
	[ThreadingModel(ThreadingModel.MAIN_THREAD)]
	public class SelectorProxy : ItemsControlProxy {
		private Selector mySelectorObject;

		public SelectorProxy(NetTestDomainImplementation domain, IChannel channel, object theTestObject)
			: base(domain, channel, theTestObject) {
			mySelectorObject = (Selector)theTestObject;
		}

		/// <summary>
		/// Returns null with no selection. Otherwise it returns the container at the selected
		/// index.
		/// </summary>
		protected virtual DependencyObject GetSelectedItemContainer() {
			DependencyObject container = null;
			if (mySelectorObject.SelectedIndex > -1) {
				container = GetItemContainerAtIndex(mySelectorObject.SelectedIndex);
			}
			return container;
		}

		public override Hashtable GetTestDataTypes() {
			Hashtable willReturn = base.GetTestDataTypes();
			willReturn.Add(TESTDATA_SELECTED_ITEM, TESTDATA_SELECTED_ITEM_DESCRIPTION);
			willReturn.Add(TESTDATA_SELECTED_ITEM_TEXT, TESTDATA_SELECTED_ITEM_TEXT_DESCRIPTION);
			willReturn.Add(TESTDATA_SELECTED_INDEX, TESTDATA_SELECTED_INDEX_DESCRIPTION);
			return willReturn;
		}

		/// <summary>
		/// Selected item and selected text differ only in the textOnly flag. The index list comes
		/// from GetSelectedIndices.
		/// </summary>
		public override ITestData GetTestData(string testDataType) {
			ITestData testData = null;
			UIElementProxy.debug.Debug("getting testdata: " + testDataType);
			switch (testDataType) {
				case TESTDATA_SELECTED_ITEM:
					string[] selectedItems = GetSelectedItemsData(false);
					testData = new TestDataList(new TestDataElementList(selectedItems));
					break;
				case TESTDATA_SELECTED_ITEM_TEXT:
					string[] selectedTextItems = GetSelectedItemsData(true);
					testData = new TestDataList(new TestDataElementList(selectedTextItems));
					break;
				case TESTDATA_SELECTED_INDEX:
					object[] selectedIndices = GetSelectedIndices();
					testData = new TestDataList(new TestDataElementList(selectedIndices));
					break;
				default:
					testData = base.GetTestData(testDataType);
					break;
			}
			return testData;
		}

		/// <summary>
		/// Returns null with no selection, and otherwise a one-element array. For example, with
		/// SelectedIndex 2 it holds the data of the container at index 2. If that container is not
		/// a FrameworkElement, for instance because none was generated, the entry is an empty
		/// string.
		/// </summary>
		protected virtual string[] GetSelectedItemsData(bool textOnly) {
			string[] items = null;
			if (mySelectorObject.SelectedIndex > -1) {
				items = new string[1];
				string itemData = string.Empty;
				Visual container = GetItemContainerAtIndex(mySelectorObject.SelectedIndex);
				if (container is FrameworkElement) {
					itemData = GetItemData((FrameworkElement) container, textOnly);
				}
				items[0] = itemData;
			}
			return items;
		}

		/// <summary>
		/// Boxes the single selected index into an object array, for example {2}, because the
		/// test-data list is built from objects.
		/// </summary>
		protected virtual object[] GetSelectedIndices() {
			object[] items = null;
			if (mySelectorObject.SelectedIndex > -1) {
				items = new object[1];
				items[0] = mySelectorObject.SelectedIndex;
			}
			return items;
		}
	}
}
