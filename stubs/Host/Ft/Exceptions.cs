// Stand-in for the host test tool: the host's exceptions that the domains throw and catch.
using MelleVan.Ft.Script;

namespace MelleVan.Ft
{
	/// <summary>The root of the host's exceptions.</summary>
	public partial class MelleVanException : System.Exception
	{
		public MelleVanException() { }
		public MelleVanException(string message) : base(message) { }
	}

	public partial class PropertyNotFoundException : MelleVanException
	{
		public PropertyNotFoundException() { }
		public PropertyNotFoundException(string message) : base(message) { }
	}

	public partial class PropertyAccessException : MelleVanException
	{
		public PropertyAccessException(string message) : base(message) { }
	}

	public partial class NoSuchRegistryKeyException : MelleVanException
	{
		public NoSuchRegistryKeyException(string message) : base(message) { }
	}

	/// <summary>A subitem named in a script that the control doesn't hold.</summary>
	public partial class SubitemNotFoundException : MelleVanException
	{
		private readonly Subitem subitem;

		public SubitemNotFoundException(string message) : base(message) { }
		public SubitemNotFoundException(Subitem subitem) : base(System.Convert.ToString(subitem))
		{
			this.subitem = subitem;
		}

		public Subitem GetSubitem()
		{
			return subitem;
		}
	}

	/// <summary>A kind of subitem that the control doesn't take.</summary>
	public partial class UnsupportedSubitemException : MelleVanException
	{
		private readonly Subitem subitem;

		public UnsupportedSubitemException(string message) : base(message) { }
		public UnsupportedSubitemException(Subitem subitem) : base(System.Convert.ToString(subitem))
		{
			this.subitem = subitem;
		}

		public Subitem GetSubitem()
		{
			return subitem;
		}
	}

	public partial class InvalidSubitemException : MelleVanException
	{
		public InvalidSubitemException(string message) : base(message) { }
	}

	public partial class UnableToPerformActionException : MelleVanException
	{
		public UnableToPerformActionException(string message) : base(message) { }
	}

	public partial class UnsupportedActionException : MelleVanException
	{
		public UnsupportedActionException(string message) : base(message) { }
		public UnsupportedActionException(Action action) : base(System.Convert.ToString(action)) { }
	}

	/// <summary>A method that a proxy of the named class doesn't support.</summary>
	public partial class UnsupportedMethodException : MelleVanException
	{
		public UnsupportedMethodException(string message) : base(message) { }
		public UnsupportedMethodException(string className, string method) : base(className + "." + method) { }
		public UnsupportedMethodException(string className, string method, string message) : base(className + "." + method + ": " + message) { }
	}

	/// <summary>How two strings are compared.</summary>
	public enum CompareStringsMode
	{
		Exact,
		IgnoreCase,
		Regex
	}

	/// <summary>Marks an exception after which the host retries the action.</summary>
	public interface IAutomaticRetry
	{
	}
}
