// Stand-in for the PowerBuilder .NET runtime: the objects of a DataWindow (columns, header texts)
// and the answer of ObjectUnderMouse, with the member names part 007 reads by reflection
// (Name, Empty, X.Value, Y.Value; Band.Type, RowNumber, Gob).
using System;
using System.Globalization;

namespace Sybase.DataWindow
{
	/// <summary>
	/// An int attribute of a graphic object, read through its Value.
	/// </summary>
	public class Int32Property
	{
		public int Value { get; set; }

		public Int32Property(int value)
		{
			Value = value;
		}

		public override string ToString()
		{
			return Value.ToString(CultureInfo.InvariantCulture);
		}
	}

	/// <summary>
	/// A named object of a DataWindow, placed in DataWindow units inside its band
	/// (X from the left edge of the data, Y from the top of the band). A plain GraphicObject is
	/// "no object": Empty, with an empty name.
	/// </summary>
	public class GraphicObject
	{
		public string Name { get; private set; }
		public bool Empty { get { return Name.Length == 0; } }
		public BandType Band { get; private set; }
		public Int32Property X { get; private set; }
		public Int32Property Y { get; private set; }
		public Int32Property Width { get; private set; }
		public Int32Property Height { get; private set; }

		internal GraphicObject() : this("", BandType.None, 0, 0, 0, 0)
		{
		}

		internal GraphicObject(string name, BandType band, int x, int y, int width, int height)
		{
			Name = name;
			Band = band;
			X = new Int32Property(x);
			Y = new Int32Property(y);
			Width = new Int32Property(width);
			Height = new Int32Property(height);
		}

		internal bool Contains(int x, int y)
		{
			return !Empty && x >= X.Value && x < X.Value + Width.Value && y >= Y.Value && y < Y.Value + Height.Value;
		}

		/// <summary>
		/// The attribute's value as Describe gives it, or null when the object has no such attribute.
		/// </summary>
		internal virtual string Describe(string attribute)
		{
			switch (attribute)
			{
				case "name": return Name;
				case "band": return Band.ToString().ToLowerInvariant();
				case "x": return X.ToString();
				case "y": return Y.ToString();
				case "width": return Width.ToString();
				case "height": return Height.ToString();
				default: return null;
			}
		}

		/// <summary>
		/// Sets an attribute from Modify; returns false when the object has no such attribute or the
		/// value does not fit it.
		/// </summary>
		internal virtual bool Modify(string attribute, string value)
		{
			Int32Property target;
			switch (attribute)
			{
				case "x": target = X; break;
				case "y": target = Y; break;
				case "width": target = Width; break;
				case "height": target = Height; break;
				default: return false;
			}
			int number;
			if (!int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out number))
				return false;
			target.Value = number;
			return true;
		}
	}

	/// <summary>
	/// A column of the detail band: one per data column, numbered from 1.
	/// </summary>
	public class GraphicObjectColumn : GraphicObject
	{
		public int ColumnNumber { get; private set; }

		internal GraphicObjectColumn(string name, int number, int x, int y, int width, int height)
			: base(name, BandType.Detail, x, y, width, height)
		{
			ColumnNumber = number;
		}

		internal override string Describe(string attribute)
		{
			switch (attribute)
			{
				case "type": return "column";
				case "id": return ColumnNumber.ToString(CultureInfo.InvariantCulture);
				default: return base.Describe(attribute);
			}
		}
	}

	/// <summary>
	/// A column the user can type into.
	/// </summary>
	public class GraphicObjectEditableColumn : GraphicObjectColumn
	{
		internal GraphicObjectEditableColumn(string name, int number, int x, int y, int width, int height)
			: base(name, number, x, y, width, height)
		{
		}
	}

	/// <summary>
	/// A text object of the header band: a column's header, named "&lt;column&gt;_t".
	/// </summary>
	public class GraphicObjectText : GraphicObject
	{
		public string Text { get; set; }

		internal GraphicObjectText(string name, string text, int x, int y, int width, int height)
			: base(name, BandType.Header, x, y, width, height)
		{
			Text = text;
		}

		internal override string Describe(string attribute)
		{
			switch (attribute)
			{
				case "type": return "text";
				case "text": return Text;
				default: return base.Describe(attribute);
			}
		}

		internal override bool Modify(string attribute, string value)
		{
			if (attribute != "text")
				return base.Modify(attribute, value);
			Text = value;
			return true;
		}
	}

	/// <summary>
	/// A band of the DataWindow.
	/// </summary>
	public class DataWindowBand
	{
		public BandType Type { get; private set; }

		internal DataWindowBand(BandType type)
		{
			Type = type;
		}
	}

	/// <summary>
	/// What lies under a point of the DataWindow: its band, the row (from 1; 0 outside the rows)
	/// and the graphic object (Empty when the point is on none).
	/// </summary>
	public class ObjectAtPointer
	{
		public DataWindowBand Band { get; private set; }
		public int RowNumber { get; private set; }
		public GraphicObject Gob { get; private set; }

		internal ObjectAtPointer(BandType band, int rowNumber, GraphicObject gob)
		{
			Band = new DataWindowBand(band);
			RowNumber = rowNumber;
			Gob = gob;
		}
	}
}
