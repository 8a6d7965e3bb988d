// Stand-in for the host test tool: the HTML domain's proxy of an OBJECT element shown in the
// browser, as far as the Siebel domain (part 002) uses it: the object it stands for is the
// element's IUnknown pointer (a boxed IntPtr), which the ActiveX control inside it reads back.
namespace MelleVan.Ft.Domain
{
	/// <summary>The proxy of an HTML OBJECT element; GetObject() is the element's IUnknown (IntPtr).</summary>
	public partial class IEHtmlObjectElementProxy : ProxyTestObject
	{
		public IEHtmlObjectElementProxy(System.IntPtr elementUnknown) : base(elementUnknown)
		{
		}
	}
}
