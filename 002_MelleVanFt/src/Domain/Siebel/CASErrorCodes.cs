namespace MelleVan.Ft.Domain.Siebel
{
	/// <summary>
	/// Result codes of the Siebel automation interface that the proxies compare a Submit result
	/// with; the error codes themselves are mapped in SiebelObjectProxy.HandleError.
	/// </summary>
	public enum CASErrorCodes
	{
		CAS_SUCCESS = 0
	}
}
