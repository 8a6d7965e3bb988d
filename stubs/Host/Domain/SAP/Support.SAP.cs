// Stand-in for the host test tool: small values that the SAP domain (part 013) uses: a process name
// (as a property value) and the pair of an object-map entry and the object found for it.
using System;
using MelleVan.Ft.Domain;

namespace MelleVan.Ft.Sys
{
	/// <summary>The name of a process (e.g. "saplogon.exe"); two names are equal whatever their case.</summary>
	[Serializable]
	public partial class ProcessName
	{
		private readonly string name;

		public ProcessName(string name)
		{
			this.name = name;
		}

		public string GetName()
		{
			return name;
		}

		public override bool Equals(object obj)
		{
			ProcessName other = obj as ProcessName;
			return other != null && string.Equals(other.name, name, StringComparison.OrdinalIgnoreCase);
		}

		public override int GetHashCode()
		{
			return name == null ? 0 : name.ToLowerInvariant().GetHashCode();
		}

		public override string ToString()
		{
			return name;
		}
	}
}

namespace MelleVan.Ft.Object.Map
{
	public partial class SpyMappedPair
	{
		/// <summary>An object-map entry and the proxy of the object found for it (either may be unset).</summary>
		public partial class MappedPair
		{
			public ProxyTestObject Found { get; set; }
		}
	}
}
