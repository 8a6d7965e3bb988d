namespace MelleVan.Ft.Domain.SAP
{
	/// <summary>
	/// Proxy of a menu or menu entry (menu[n]) of a menu bar or context menu. It is not mapped (the
	/// menu bar is, see SAPGuiMenubarProxy); scripts reach it from a find on its window.
	/// </summary>
	public class SAPGuiMenuProxy : SAPGuiVContainerProxy
	{
		public SAPGuiMenuProxy(SAPTestDomainImplementation domain, IChannel channel, object theTestObject)
			: base(domain, channel, theTestObject)
		{
		}

		public override string GetTestObjectClassName()
		{
			return "SAPGuiMenuTestObject";
		}

		public override string GetRole()
		{
			return "MenuItem";
		}

		public void Select()
		{
			Invoke("Select");
		}
	}
}
