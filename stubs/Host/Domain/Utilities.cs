// Stand-in for the host test tool: small helpers that proxies share (names for the object map,
// data-driven recognition, the click-to-state operation).
using System;
using System.Collections;
using Point = System.Drawing.Point;
using System.Text;
using MelleVan.Ft.Script;
using Screen = MelleVan.Ft.Sys.Graphical.Screen;

namespace MelleVan.Ft.Domain
{
	public static partial class ProxyUtilities
	{
		/// <summary>The most items a recorded datapool reference lists.</summary>
		public const int MAX_DATAPOOL_ITEM_COUNT = 100;

		/// <summary>
		/// A name for the object map made from <paramref name="text"/>: runs of white space become one
		/// blank, the ends are trimmed, and at most <paramref name="maxLength"/> characters are kept.
		/// </summary>
		public static string GetIdentifier(string text, int maxLength)
		{
			if (text == null)
				return null;
			StringBuilder identifier = new StringBuilder(text.Length);
			bool blank = false;
			foreach (char c in text.Trim())
			{
				if (char.IsWhiteSpace(c))
				{
					blank = true;
					continue;
				}
				if (blank)
					identifier.Append(' ');
				blank = false;
				identifier.Append(c);
			}
			return identifier.Length > maxLength ? identifier.ToString(0, maxLength) : identifier.ToString();
		}

		public static int GetMaxDatapoolItemCount()
		{
			return MAX_DATAPOOL_ITEM_COUNT;
		}
	}

	public static partial class DatapoolUtilities
	{
		/// <summary>
		/// The recognition properties of a radio button for a data-driven step, with
		/// <paramref name="variableProperty"/> (the one whose value the datapool gives) first. The
		/// button is added to its group's list in <paramref name="radiobuttonGroups"/> (group to ArrayList).
		/// </summary>
		public static Property[] GetDataDrivenRecognitionProperties(Hashtable radiobuttonGroups, ProxyTestObject proxy, string variableProperty)
		{
			IRadioButtonProxy radio = proxy as IRadioButtonProxy;
			object group = radio == null ? null : radio.GetRadioButtonGroup();
			if (group != null && radiobuttonGroups != null)
			{
				ArrayList members = radiobuttonGroups[group] as ArrayList;
				if (members == null)
					radiobuttonGroups[group] = members = new ArrayList();
				if (!members.Contains(proxy))
					members.Add(proxy);
			}
			ArrayList properties = new ArrayList();
			properties.Add(new Property(variableProperty, proxy.GetProperty(variableProperty)));
			Hashtable recognition = proxy.GetRecognitionProperties();
			if (recognition != null)
				foreach (DictionaryEntry entry in recognition)
					if (!variableProperty.Equals(entry.Key))
						properties.Add(new Property(Convert.ToString(entry.Key), entry.Value));
			return (Property[])properties.ToArray(typeof(Property));
		}
	}

	/// <summary>
	/// The host's click-to-state operation: a proxy gives the clicks that bring its control to a
	/// state, and the host sends them to the screen.
	/// </summary>
	public static partial class SetClickToStateOperator
	{
		private static int lastClickCount;
		private static Point lastPoint;

		/// <summary>Sends <paramref name="clickCount"/> clicks at the screen point <paramref name="screenPoint"/> (none for 0).</summary>
		public static void SetArgs(int clickCount, Point screenPoint, MouseModifiers modifiers, bool flag)
		{
			lastClickCount = clickCount;
			lastPoint = screenPoint;
			if (clickCount > 0)
				Screen.Get().NClick(clickCount, modifiers, screenPoint);
		}

		public static int GetClickCount() { return lastClickCount; }
		public static Point GetPoint() { return lastPoint; }
	}
}
