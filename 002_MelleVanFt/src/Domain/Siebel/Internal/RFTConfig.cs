/*
 * Reads and writes per-user settings under one registry key below HKEY_CURRENT_USER, whose path is
 * fetched once when the class loads. Both getters fall back to the caller's default when the key,
 * the value or the read fails. The setter creates the key if needed. Failures are logged as
 * warnings and never thrown.
 */
using System;
using MelleVan.Ft.Util;
using Microsoft.Win32;
using MelleVan.Ft.Services;

namespace MelleVan.Ft.Domain.Siebel.Internal
{
	/// <summary>
	/// Helper class for Siebel domain configuration.
	/// </summary>
	public class RFTConfig
	{		
		public const string SIEBEL_CAS_SUBMIT_TIMEOUT = "rational.test.ft.siebel.cas_submit_timeout";
		public const string SIEBEL_DEBUG_USEODS = "rational.test.ft.siebel.useods";

		/// <summary>
		/// Computed once at type initialisation, so every call uses the same path.
		/// </summary>
		static private string RFT_REGISTRY_KEY = FtInstallOptions.GetRftRegistryKey();
		static private FtDebug debug = new FtDebug("SiebelDomain");

		/// <summary>
		/// Static Functions
		/// </summary>
		static public int GetIntValue(string keyName, int defaultValue)
		{
			int ret=defaultValue; //default value
			try
			{
				RegistryKey key = Registry.CurrentUser;
				RegistryKey key2 = key.OpenSubKey(RFT_REGISTRY_KEY);
				if (key2 != null)
				{
					object objValue = key2.GetValue(keyName);
					// A non-int value, such as a string, makes the cast throw, and the catch then
					// returns the default.
					if (objValue != null)
						ret = (int)objValue;
				}
			}
			catch (Exception exc)
			{
				debug.Warning("GetIntValue - Error trying to get value from registry. ",
					exc.Message);
				ret = defaultValue;
			}
			return ret;
		}

		static public string GetStringValue(string keyName, string defaultValue)
		{
			string ret=null;
			try
			{
				RegistryKey key = Registry.CurrentUser;
				RegistryKey key2 = key.OpenSubKey(RFT_REGISTRY_KEY);
				if (key2 != null)
				{
					// A value that is not a string becomes null here and so falls back to the
					// default below.
					object objValue = key2.GetValue(keyName) as string;
					ret = objValue as string;
				}
			}
			catch (Exception exc)
			{
				debug.Warning("GetStringValue - Error trying to get value from registry. ",
					exc.Message);
			}
			// An empty stored string counts as unset, so "" yields the default.
			if (ret == null || ret == string.Empty)
				ret = defaultValue;
			return ret;
		}

		static public void SetStringValue(string keyName, string val)
		{
			try
			{
				RegistryKey key = Registry.CurrentUser;
				// Opened writable because SetValue on a read-only handle fails.
				RegistryKey key2 = key.OpenSubKey(RFT_REGISTRY_KEY, true);
				if (key2 == null)
				{
					key2 = key.CreateSubKey(RFT_REGISTRY_KEY);
				}
				key2.SetValue(keyName, val);
			}
			catch (Exception exc)
			{
				// The write error is only logged, so callers cannot tell it failed.
				debug.Warning("Error trying to update registry. Key {0} Value {1} : {2}",
					keyName, val, exc.Message);
			}
		}
 
		/// 
		/// Properties
		/// 

		/// <summary>
		/// Flag to use UIName in the recorded Siebel script or CAS Object name.
		/// </summary>
		public static bool UseUINameInScript
		{
			get 
			{ 
				// Look up in the registry.
				// For now, only the current user's config is checked.
				int val = GetIntValue("UINameInScript", 0);
				// Only a stored 1 means true; 0, 2, a missing value or a read error all give
				// false.
				if (val == 1)
					return true;
				else
					return false;
		}
	}
	}
}
