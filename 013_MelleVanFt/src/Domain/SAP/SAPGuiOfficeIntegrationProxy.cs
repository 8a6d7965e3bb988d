namespace MelleVan.Ft.Domain.SAP
{
	/// <summary>
	/// Proxy of an Office integration shell (SubType "OfficeIntegration"): the control that holds
	/// an Office document on a screen and tells the back end what happens to it.
	/// </summary>
	public class SAPGuiOfficeIntegrationProxy : SAPGuiShellProxy
	{
		public SAPGuiOfficeIntegrationProxy(SAPTestDomainImplementation domain, IChannel channel, object theTestObject)
			: base(domain, channel, theTestObject)
		{
		}

		public override bool ShouldBeMapped()
		{
			return true;
		}

		public override string GetTestObjectClassName()
		{
			return "SAPGuiOfficeIntegrationTestObject";
		}

		public override string GetRole()
		{
			return "Document";
		}

		public string GetSubType()
		{
			return (string)GetProperty(PROPERTY_SUBTYPE);
		}

		// The control's own calls, passed on to the SAP shell by name.
		public void SetDocument(int index, string document) { Invoke("SetDocument", null, new object[] { index, document }); }
		public void AppendRow(string name, string row) { Invoke("AppendRow", null, new object[] { name, row }); }
		public void RemoveContent(string name) { Invoke("RemoveContent", null, new object[] { name }); }
		public void SaveDocument(int cookie, bool changed) { Invoke("SaveDocument", null, new object[] { cookie, changed }); }
		public void CloseDocument(int cookie, bool everChanged, bool changedAfterSave) { Invoke("CloseDocument", null, new object[] { cookie, everChanged, changedAfterSave }); }

		public void CustomEvent(int cookie, string eventName, int paramCount, object par1, object par2, object par3, object par4,
			object par5, object par6, object par7, object par8, object par9, object par10, object par11, object par12)
		{
			Invoke("CustomEvent", null, new object[] { cookie, eventName, paramCount, par1, par2, par3, par4, par5, par6, par7, par8, par9, par10, par11, par12 });
		}
	}
}
