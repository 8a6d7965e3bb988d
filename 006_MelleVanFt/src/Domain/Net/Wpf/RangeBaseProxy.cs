/*
 * Adds a properties test data type to range controls, reporting Maximum, Minimum, LargeChange,
 * SmallChange and Value. Every other type is passed on to the base proxy.
 */
using MelleVan.Ft.Domain;
using System.Collections;
using System.Windows.Controls.Primitives;
using MelleVan.Ft.Vp;
using MelleVan.Ft.Vp.Impl;
using System.Windows;

namespace MelleVan.Ft.Domain.Net.Wpf {
	[ThreadingModel(ThreadingModel.Privaro)]
	public class RangeBaseProxy : ControlWithSubobjectsProxy {
		private RangeBase myTestObject;

		public RangeBaseProxy(NetTestDomainImplementation domain, IChannel channel, object theTestObject)
			: base(domain, channel, theTestObject) {

			myTestObject = (RangeBase) theTestObject;
		}

		public override Hashtable GetTestDataTypes() {
			Hashtable table = base.GetTestDataTypes();
			// Hashtable.Add throws on a duplicate key, so the table returned by the base must not
			// already hold the properties key.
			table.Add(TESTDATA_PROPERTIES, TESTDATA_PROPERTIES_DESCRIPTION);
			return table;
		}

		public override ITestData GetTestData(string testDataType) {
			// This fresh object is kept only for the properties case; any other type replaces it
			// with the base result.
			ITestData testData = new TestData();
			MaskedPropertySet mask;
			switch (testDataType) {
				case TESTDATA_PROPERTIES:
					mask = new MaskedPropertySet();
					mask.AddProperty("Maximum", myTestObject.Maximum, false);
					mask.AddProperty("Minimum", myTestObject.Minimum, false);
					mask.AddProperty("LargeChange", myTestObject.LargeChange, false);
					mask.AddProperty("SmallChange", myTestObject.SmallChange, false);
					mask.AddProperty("Value", myTestObject.Value, false);
					testData.SetData(mask);
					break;
				default:
					testData = base.GetTestData(testDataType);
					break;
			}
			return testData;
		}
	}
}
