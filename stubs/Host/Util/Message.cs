// Stand-in for the host test tool: the host's message texts. They are not here: Fmt gives back the
// message key, followed by its arguments in brackets when there are any.
using System;

namespace MelleVan.Ft.Util
{
	public partial class Message
	{
		public static string Fmt(string key)
		{
			return key;
		}

		public static string Fmt(string key, params object[] args)
		{
			if (args == null || args.Length == 0)
				return key;
			return key + "(" + string.Join(", ", Array.ConvertAll(args, a => Convert.ToString(a))) + ")";
		}
	}

	/// <summary>Stand-in for the host test tool: the host's log; only its levels are named by the parts.</summary>
	public partial class FtLog
	{
		public enum LogLevel { Debug, Info, Warning, Error }
	}
}
