namespace MelleVan.Ft.Domain.SAP
{
	/// <summary>
	/// Proxy of a session's main window (wnd[0]). Unlike the plain frame window it is mapped: it is
	/// the top-level object of the controls on its screen, whose ids are given relative to it.
	/// </summary>
	public class SAPGuiMainWindowProxy : SAPGuiFrameWindowProxy
	{
		public SAPGuiMainWindowProxy(SAPTestDomainImplementation domain, IChannel channel, object theTestObject)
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
			return "Frame";
		}

		/// <summary>
		/// Opens a new session on the connection of this window's session.
		/// </summary>
		public override void CreateSession()
		{
			GetSession().CreateSession();
		}
	}
}
