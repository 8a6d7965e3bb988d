// Stand-in for the host test tool: the root of the .NET domain's proxies. It knows its domain and
// channel, and keeps the recognition properties that a parent adds to it (e.g. ".classIndex") in
// tables that subclasses read.
using System.Collections;

namespace MelleVan.Ft.Domain.Net
{
	public partial class ComponentProxy : ObjectProxy
	{
		protected NetTestDomainImplementation domain;
		protected IChannel channel;

		/// <summary>The recognition properties added to this proxy (name to value).</summary>
		protected Hashtable addedRecProps = new Hashtable();

		/// <summary>The weights of the added recognition properties (name to int).</summary>
		protected Hashtable addedRecPropsWeight = new Hashtable();

		public ComponentProxy(NetTestDomainImplementation domain, IChannel channel, object theTestObject) : base(theTestObject)
		{
			this.domain = domain;
			this.channel = channel;
		}

		public override IChannel GetChannel()
		{
			return channel;
		}

		public override TestDomainImplementation GetTestDomain()
		{
			return domain;
		}

		public override void AddRecognitionProperty(string property, object val, int weight)
		{
			base.AddRecognitionProperty(property, val, weight);
			addedRecProps[property] = val;
			addedRecPropsWeight[property] = weight;
		}
	}
}
