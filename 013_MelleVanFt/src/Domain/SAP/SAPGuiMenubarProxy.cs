namespace MelleVan.Ft.Domain.SAP
{
	/// <summary>
	/// Proxy of a window's menu bar (mbar). It is mapped, so a click on one of its menus is
	/// recorded on the menu bar (see SAPGuiVComponentProxy.GetChildAtPoint).
	/// </summary>
	public class SAPGuiMenubarProxy : SAPGuiVContainerProxy
	{
		public SAPGuiMenubarProxy(SAPTestDomainImplementation domain, IChannel channel, object theTestObject)
			: base(domain, channel, theTestObject)
		{
		}

		public override bool ShouldBeMapped()
		{
			return true;
		}

		public override string GetTestObjectClassName()
		{
			return "SAPGuiMenubarTestObject";
		}

		public override string GetRole()
		{
			return "MenuBar";
		}
	}
}
