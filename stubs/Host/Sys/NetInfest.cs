// Stand-in for the host test tool: what the host knows of the .NET application it is loaded into.
using System;
using System.Diagnostics;

namespace MelleVan.Ft.Sys
{
	public static partial class NetInfest
	{
		/// <summary>The process that hosts XAML browser applications (XBAP).</summary>
		public const string XBAP_HOST_PROCESS = "PresentationHost";

		/// <summary>True when this process is the host of a XAML browser application.</summary>
		public static bool IsXBAPApp()
		{
			using (Process process = Process.GetCurrentProcess())
				return string.Equals(process.ProcessName, XBAP_HOST_PROCESS, StringComparison.OrdinalIgnoreCase);
		}
	}
}
