// Stand-in for the host test tool: the debug trace of one component. It prints (to standard error)
// only when the environment variable MELLEVAN_FT_DEBUG is set to a non-empty value, else nothing.
using System;

namespace MelleVan.Ft.Util
{
	public partial class FtDebug
	{
		/// <summary>True when tracing is on (MELLEVAN_FT_DEBUG is set).</summary>
		public static bool DEBUG = !string.IsNullOrEmpty(Environment.GetEnvironmentVariable("MELLEVAN_FT_DEBUG"));

		private readonly string component;

		public FtDebug(string component)
		{
			this.component = component;
		}

		public void Debug(string message, params object[] args) { Write("debug", message, args); }
		public void debug(string message, params object[] args) { Write("debug", message, args); }
		public void Verbose(string message, params object[] args) { Write("verbose", message, args); }
		public void verbose(string message, params object[] args) { Write("verbose", message, args); }
		public void Trace(string message, params object[] args) { Write("trace", message, args); }
		public void Warning(string message, params object[] args) { Write("warning", message, args); }
		public void warning(string message, params object[] args) { Write("warning", message, args); }
		public void Error(string message, params object[] args) { Write("error", message, args); }
		public void error(string message, params object[] args) { Write("error", message, args); }
		public void fatal(string message, params object[] args) { Write("fatal", message, args); }

		public void StackTrace(string message, System.Exception e, DebugTrace.MessageLevel level)
		{
			Write(level.ToString().ToLowerInvariant(), message + ": " + e, null);
		}

		private void Write(string level, string message, object[] args)
		{
			if (!DEBUG)
				return;
			if (args != null && args.Length > 0)
			{
				try
				{
					message = string.Format(message, args);
				}
				catch (FormatException)
				{
					message = message + " " + string.Join(", ", Array.ConvertAll(args, a => Convert.ToString(a)));
				}
			}
			Console.Error.WriteLine("[" + component + "] " + level + ": " + message);
		}
	}

	/// <summary>Stand-in for the host test tool: the levels of a debug message.</summary>
	public partial class DebugTrace
	{
		public enum MessageLevel { Debug, Verbose, Warning, Error, Fatal }
	}
}
