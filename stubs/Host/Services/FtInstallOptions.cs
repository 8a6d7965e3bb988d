// Stand-in for the host test tool: options of the host's installation. They are read from the same
// store as OptionManager's run options (set by the caller); an unset option gives the default.
using System;
using System.Globalization;
using MelleVan.Ft.Util;

namespace MelleVan.Ft.Services
{
	public static partial class FtInstallOptions
	{
		/// <summary>The registry key under which the host keeps its settings, relative to the hive its
		/// caller opens (RFTConfig opens it under HKEY_CURRENT_USER).</summary>
		public const string REGISTRY_KEY = @"SOFTWARE\MelleVan\Ft";

		public static string GetRftRegistryKey()
		{
			return REGISTRY_KEY;
		}

		/// <summary>The option's value as text, or null when it is not set.</summary>
		public static string GetOption(string name)
		{
			object value = OptionManager.Get(name);
			return value == null ? null : Convert.ToString(value, CultureInfo.InvariantCulture);
		}

		public static bool GetBooleanOption(string name, bool defaultValue)
		{
			object value = OptionManager.Get(name);
			return value == null ? defaultValue : Convert.ToBoolean(value, CultureInfo.InvariantCulture);
		}

		public static int GetIntOption(string name, int defaultValue)
		{
			object value = OptionManager.Get(name);
			return value == null ? defaultValue : Convert.ToInt32(value, CultureInfo.InvariantCulture);
		}
	}
}
