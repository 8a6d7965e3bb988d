// Stand-in for SAP GUI's scripting object model: the two collection kinds (a general collection of
// values, and a read-only snapshot of components or entries).
using System;
using System.Collections;
using System.Collections.Generic;

namespace Interop.SAPScripting
{
	/// <summary>A list of values (strings, keys, components) handed out or taken in by the model.</summary>
	public class GuiCollectionClass : GuiCollection
	{
		private readonly List<object> items = new List<object>();

		public GuiCollectionClass()
		{
		}

		public GuiCollectionClass(IEnumerable values)
		{
			foreach (object value in values)
				items.Add(value);
		}

		public string Type { get { return "GuiCollection"; } }
		public int Length { get { return items.Count; } }
		public int Count { get { return items.Count; } }

		public object ElementAt(int Index)
		{
			if (Index < 0 || Index >= items.Count)
				throw new ArgumentOutOfRangeException("Index", Index, "The collection has " + items.Count + " elements.");
			return items[Index];
		}

		public object Item(object Index)
		{
			return ElementAt(Convert.ToInt32(Index));
		}

		public void Add(object Item)
		{
			items.Add(Item);
		}

		public IEnumerator GetEnumerator()
		{
			return items.GetEnumerator();
		}
	}

	/// <summary>A snapshot of components (or combo box entries) taken when it is asked for.</summary>
	public class GuiComponentCollectionClass : GuiComponentCollection, ISapCollectionTarget
	{
		private readonly List<object> items;

		public GuiComponentCollectionClass(IEnumerable values)
		{
			items = new List<object>();
			foreach (object value in values)
				items.Add(value);
		}

		public string Type { get { return "GuiComponentCollection"; } }
		public int Length { get { return items.Count; } }
		public int Count { get { return items.Count; } }

		public object ElementAt(int Index)
		{
			if (Index < 0 || Index >= items.Count)
				throw new ArgumentOutOfRangeException("Index", Index, "The collection has " + items.Count + " elements.");
			return items[Index];
		}

		/// <summary>An integer is a position; a string is the Name of a component in the collection.</summary>
		public object Item(object Index)
		{
			string name = Index as string;
			if (name == null)
				return ElementAt(Convert.ToInt32(Index));
			foreach (object item in items)
			{
				GuiComponent component = item as GuiComponent;
				if (component != null && component.Name == name)
					return component;
			}
			throw new ArgumentException("No element named " + name + ".", "Index");
		}

		public IEnumerator GetEnumerator()
		{
			return items.GetEnumerator();
		}
	}
}
