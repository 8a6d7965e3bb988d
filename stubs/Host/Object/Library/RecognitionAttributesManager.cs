// Stand-in for the host test tool: the recognition properties (and their weights) that the host's
// configuration gives each test-object class of a domain. The caller sets them; a class with none
// set gives null.
using System.Collections;

namespace MelleVan.Ft.Object.Library
{
	public static partial class RecognitionAttributesManager
	{
		private static readonly Hashtable attributes = new Hashtable();

		/// <summary>Sets the recognition properties of a class in a domain: property name to weight (as text).</summary>
		public static void SetRecognitionAttributes(string className, string domain, Hashtable weights)
		{
			lock (attributes)
				attributes[domain + "|" + className] = weights;
		}

		/// <summary>The recognition properties of a class in a domain (property name to weight, as text), or null.</summary>
		public static Hashtable GetRecognitionAttributes(string className, string domain)
		{
			Hashtable weights;
			lock (attributes)
				weights = attributes[domain + "|" + className] as Hashtable;
			return weights == null ? null : new Hashtable(weights);
		}
	}

	public partial class RecognitionAttributesManagerException : MelleVanException
	{
		public RecognitionAttributesManagerException(string message) : base(message)
		{
		}
	}
}
