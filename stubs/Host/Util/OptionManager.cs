// Stand-in for the host test tool: the options that a user sets for a run (the host reads them
// from its settings); an unset option reads as 0.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace MelleVan.Ft.Util
{
	public partial class OptionManager
	{
		private static readonly Dictionary<string, object> options = new Dictionary<string, object>();

		public static void Set(string name, object value)
		{
			lock (options)
				options[name] = value;
		}

		/// <summary>The option's value, or null when it is not set.</summary>
		public static object Get(string name)
		{
			object value;
			lock (options)
				return options.TryGetValue(name, out value) ? value : null;
		}

		public static void Remove(string name)
		{
			lock (options)
				options.Remove(name);
		}

		public static double GetDouble(string name)
		{
			object value;
			lock (options)
				if (!options.TryGetValue(name, out value))
					return 0;
			return Convert.ToDouble(value, CultureInfo.InvariantCulture);
		}
	}
}
