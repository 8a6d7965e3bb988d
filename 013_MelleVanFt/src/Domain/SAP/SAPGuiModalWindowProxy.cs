namespace MelleVan.Ft.Domain.SAP
{
	/// <summary>
	/// Proxy of a modal window (wnd[1], wnd[2], ...) of a session. Like the main window it is mapped
	/// and is the top-level object of the controls on it.
	/// </summary>
	public class SAPGuiModalWindowProxy : SAPGuiFrameWindowProxy
	{
		public SAPGuiModalWindowProxy(SAPTestDomainImplementation domain, IChannel channel, object theTestObject)
			: base(domain, channel, theTestObject)
		{
		}

		public override bool ShouldBeMapped()
		{
			return true;
		}

		public override string GetTestObjectClassName()
		{
			return "SAPTopLevelTestObject";
		}

		public override string GetRole()
		{
			return "Dialog";
		}
	}
}
