// Stand-in for the host test tool: a recorded script step, or a part of one (a call of a proxy
// method, a datapool reference, a script method or constant, a sequence of steps, a comment ...).
// It holds its kind, target, name and arguments for real, so a caller can read back what a proxy
// recorded.
using System;
using System.Collections;
using System.Text;

namespace MelleVan.Ft.Sys
{
	public partial class MethodSpecification
	{
		// Kinds of specification (GetSpecificationType()).
		public const int PROXY_METHOD = 0;
		public const int SEQUENCE = 1;
		public const int DATAPOOL_REF = 2;
		public const int SCRIPT_METHOD = 3;
		public const int SCRIPT_CONSTANT = 4;
		public const int ARRAY_CONSTRUCTOR = 5;
		public const int COMMENT = 6;
		public const int IGNORE = 7;

		private readonly int type;
		private readonly object target;
		private readonly string name;
		private readonly object[] args;
		private readonly MelleVan.Ft.Script.ScriptCommandFlags flags;

		private MethodSpecification(int type, object target, string name, object[] args, bool dataDrivable, MelleVan.Ft.Script.ScriptCommandFlags flags)
		{
			this.type = type;
			this.target = target;
			this.name = name;
			this.args = args ?? new object[0];
			this.flags = flags;
		}

		// ----- proxy methods: a call of a method of the test object (on its proxy) ----------------

		public static MethodSpecification ProxyMethod(object proxy, string method)
		{
			return new MethodSpecification(PROXY_METHOD, proxy, method, null, false, null);
		}

		public static MethodSpecification ProxyMethod(object proxy, string method, params object[] args)
		{
			return new MethodSpecification(PROXY_METHOD, proxy, method, args, false, null);
		}

		public static MethodSpecification ProxyMethod(object proxy, string method, object[] args, bool dataDrivable)
		{
			return new MethodSpecification(PROXY_METHOD, proxy, method, args, dataDrivable, null);
		}

		public static MethodSpecification ProxyMethod(object proxy, string method, object[] args, MelleVan.Ft.Script.ScriptCommandFlags flags)
		{
			return new MethodSpecification(PROXY_METHOD, proxy, method, args, false, flags);
		}

		// ----- datapool references: a value that a datapool may replace --------------------------

		public static MethodSpecification DatapoolRef(object value)
		{
			return new MethodSpecification(DATAPOOL_REF, null, null, new object[] { value }, true, null);
		}

		/// <param name="choices">the values the datapool may hold (a list's items)</param>
		public static MethodSpecification DatapoolRef(object value, object[] choices)
		{
			return new MethodSpecification(DATAPOOL_REF, choices, null, new object[] { value }, true, null);
		}

		// ----- other parts of a script ----------------------------------------------------------

		public static MethodSpecification ScriptMethod(string method, params object[] args)
		{
			return new MethodSpecification(SCRIPT_METHOD, null, method, args, false, null);
		}

		public static MethodSpecification ScriptConstant(string constant)
		{
			return new MethodSpecification(SCRIPT_CONSTANT, null, constant, null, false, null);
		}

		public static MethodSpecification ArrayConstructor(string elementType, params object[] elements)
		{
			return new MethodSpecification(ARRAY_CONSTRUCTOR, null, elementType, elements, false, null);
		}

		/// <summary>Steps one after the other (each a MethodSpecification).</summary>
		public static MethodSpecification Sequence(ArrayList methods)
		{
			return new MethodSpecification(SEQUENCE, null, null, methods == null ? null : methods.ToArray(), false, null);
		}

		public static MethodSpecification Comment(string comment)
		{
			return new MethodSpecification(COMMENT, null, comment, null, false, null);
		}

		/// <summary>No step: the action is left out of the script (with the reason, if any).</summary>
		public static MethodSpecification Ignore(string reason)
		{
			return new MethodSpecification(IGNORE, null, reason, null, false, null);
		}

		// ----- reading back ---------------------------------------------------------------------

		public int GetSpecificationType() { return type; }

		/// <summary>The proxy of a proxy method (for a datapool reference: its choices).</summary>
		public object GetTarget() { return target; }

		/// <summary>The method's name (a script constant's, a comment's text, an array's element type).</summary>
		public string GetName() { return name; }

		public object[] GetArgs() { return args; }

		public MelleVan.Ft.Script.ScriptCommandFlags GetScriptCommandFlags() { return flags; }

		/// <summary>For a datapool reference: its value.</summary>
		public object GetValue() { return args.Length == 0 ? null : args[0]; }

		/// <summary>The step written as a script line would name it, e.g. <c>click(atText("File"))</c>.</summary>
		public override string ToString()
		{
			switch (type)
			{
				case SEQUENCE: return string.Join("; ", Array.ConvertAll(args, Format));
				case DATAPOOL_REF: return "dpRef(" + Format(GetValue()) + ")";
				case SCRIPT_CONSTANT: return name;
				case ARRAY_CONSTRUCTOR: return "new " + name + "[]{" + string.Join(", ", Array.ConvertAll(args, Format)) + "}";
				case COMMENT: return "// " + name;
				case IGNORE: return "ignore(" + name + ")";
				default: return name + "(" + string.Join(", ", Array.ConvertAll(args, Format)) + ")";
			}
		}

		private static string Format(object arg)
		{
			if (arg == null)
				return "null";
			if (arg is string)
				return "\"" + arg + "\"";
			object[] array = arg as object[];
			if (array != null)
				return "{" + string.Join(", ", Array.ConvertAll(array, Format)) + "}";
			return arg.ToString();
		}
	}
}
