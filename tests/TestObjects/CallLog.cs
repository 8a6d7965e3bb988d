/*
 * Test proxies derive from this to record what reaches them. Log appends each call as name(args),
 * writing Text, Index and Position subitems by prefix and value and null as null. Mapped wraps the
 * log so a test object sends its calls here.
 */
using System.Collections.Generic;
using System.Linq;
using MelleVan.Ft.Object.Map;
using MelleVan.Ft.Script;

namespace Tests.TestObjects
{
	/// <summary>What a test object's proxy receives: each call as "name(arg,...)".</summary>
	public class CallLog
	{
		public readonly List<string> Calls = new List<string>();

		public SpyMappedTestObject Mapped()
		{
			return new SpyMappedTestObject(this);
		}

		protected void Log(string name, params object[] args)
		{
			Calls.Add(name + "(" + string.Join(",", args.Select(Describe)) + ")");
		}

		private static string Describe(object arg)
		{
			if (arg is Text t) return "Text:" + t.GetText();
			if (arg is Index i) return "Index:" + i.GetIndex();
			if (arg is Position p) return "Position:" + p.GetPosition();
			return arg == null ? "null" : arg.ToString();
		}
	}
}
