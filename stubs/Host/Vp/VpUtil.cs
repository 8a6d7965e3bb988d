// Stand-in for the host test tool: verification data made from plain values.
using System.Collections;
using MelleVan.Ft.Vp.Impl;

namespace MelleVan.Ft.Vp
{
	public static partial class VpUtil
	{
		/// <summary>A text.</summary>
		public static ITestData GetTestData(string text)
		{
			return new TestDataText(text);
		}

		/// <summary>A list of the values, in order.</summary>
		public static ITestData GetTestData(ArrayList values)
		{
			return new TestDataList(new TestDataElementList(values == null ? null : values.ToArray()));
		}
	}
}
