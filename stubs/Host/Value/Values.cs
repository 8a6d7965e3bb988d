// Stand-in for the host test tool: value types of the host (a method or indexer of a test object,
// a point with real coordinates) and the interface of property converters.
using System;

namespace MelleVan.Ft.Value
{
	/// <summary>A method that a test object offers: its name, parameter types and return type.</summary>
	public partial class MethodInfo
	{
		private readonly string name;
		private readonly string[] parameterTypes;
		private readonly string returnType;

		public MethodInfo(string name, string[] parameterTypes, string returnType)
		{
			this.name = name;
			this.parameterTypes = parameterTypes ?? new string[0];
			this.returnType = returnType;
		}

		public MethodInfo(System.Reflection.MethodInfo method)
			: this(method.Name, Array.ConvertAll(method.GetParameters(), p => p.ParameterType.FullName), method.ReturnType.FullName)
		{
		}

		public string GetName() { return name; }

		public override string ToString()
		{
			return returnType + " " + name + "(" + string.Join(", ", parameterTypes) + ")";
		}
	}

	/// <summary>An indexer (a named, indexed property) that a test object offers; no proxy here offers one.</summary>
	public partial class IndexerInfo
	{
	}

	/// <summary>A point with real coordinates (a WPF point, a fraction of a control ...).</summary>
	public partial class DPoint
	{
		private readonly double x;
		private readonly double y;

		public DPoint(double x, double y)
		{
			this.x = x;
			this.y = y;
		}

		public double X { get { return x; } }
		public double Y { get { return y; } }

		/// <summary>The point rounded to whole pixels.</summary>
		public System.Drawing.Point GetPoint()
		{
			return new System.Drawing.Point((int)Math.Round(x), (int)Math.Round(y));
		}

		public override bool Equals(object obj)
		{
			DPoint other = obj as DPoint;
			return other != null && other.x == x && other.y == y;
		}

		public override int GetHashCode()
		{
			return x.GetHashCode() ^ (31 * y.GetHashCode());
		}

		public override string ToString()
		{
			return "atDPoint(" + x + ", " + y + ")";
		}
	}
}

namespace MelleVan.Ft.Value.Property
{
	/// <summary>Turns a property value of one class (the source class) into a value the host compares.</summary>
	public partial interface IConvertPropertyClass
	{
		string GetSourceClassName();
		string GetTargetClassName();
		object Convert(object theObject);
	}
}
