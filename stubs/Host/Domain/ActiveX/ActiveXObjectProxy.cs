// Stand-in for the host test tool: the ActiveX domain as far as the Siebel domain (part 002) uses
// it. An ActiveX control is hosted in a container (e.g. the proxy of the HTML OBJECT element that
// shows it) at a place on the screen; whoever hosts it tells the domain (Host), and the control's
// proxy answers its parent and its screen rectangle from that.
using System.Collections;
using System.Drawing;

namespace MelleVan.Ft.Domain.ActiveX
{
	/// <summary>The domain of ActiveX controls.</summary>
	public partial class ActiveXTestDomainImplementation : TestDomainImplementation
	{
		private readonly Hashtable containers = new Hashtable();
		private readonly Hashtable bounds = new Hashtable();

		public ActiveXTestDomainImplementation() : base("ActiveX")
		{
		}

		/// <summary>Says that <paramref name="control"/> is hosted in <paramref name="container"/> at <paramref name="screenBounds"/>.</summary>
		public void Host(object control, ProxyTestObject container, Rectangle screenBounds)
		{
			lock (containers)
			{
				containers[control] = container;
				bounds[control] = screenBounds;
			}
		}

		/// <summary>The proxy of the container that hosts <paramref name="control"/>, or null.</summary>
		public ProxyTestObject GetContainer(object control)
		{
			lock (containers)
				return control == null ? null : containers[control] as ProxyTestObject;
		}

		/// <summary>The screen rectangle of <paramref name="control"/>, empty when it is not hosted.</summary>
		public Rectangle GetBounds(object control)
		{
			lock (containers)
				return control == null || bounds[control] == null ? Rectangle.Empty : (Rectangle)bounds[control];
		}
	}

	/// <summary>The proxy of an ActiveX control.</summary>
	public partial class ActiveXObjectProxy : ProxyTestObject
	{
		protected ActiveXTestDomainImplementation domain;
		protected IChannel channel;

		public ActiveXObjectProxy(ActiveXTestDomainImplementation domain, IChannel channel, object theObject) : base(theObject)
		{
			this.domain = domain;
			this.channel = channel;
		}

		public override TestDomainImplementation GetTestDomain() { return domain; }
		public override IChannel GetChannel() { return channel; }

		/// <summary>The proxy of the container that hosts the control.</summary>
		public override ProxyTestObject GetParent()
		{
			return domain == null ? null : domain.GetContainer(theTestObject);
		}

		public virtual Rectangle GetScreenRectangle()
		{
			return domain == null ? Rectangle.Empty : domain.GetBounds(theTestObject);
		}

		/// <summary>The proxy of the child at a screen point; a plain control has none.</summary>
		public virtual object GetChildAtPoint(Point pt)
		{
			return null;
		}
	}
}
