/*
 * Wraps an SAP HTML viewer shell as a mapped test object with the role Html. Its four members pass
 * viewer calls through Invoke with their arguments in the order given, and GetTestDataTypes
 * reports no data types.
 */
using System.Collections;
using MelleVan.Ft.Script;
using MelleVan.Ft.Sys;
using Interop.SAPScripting;

namespace MelleVan.Ft.Domain.SAP
{
	public class SAPGuiCtrlHTMLViewerProxy : SAPGuiShellProxy
	{
		#region Construction
		public SAPGuiCtrlHTMLViewerProxy(SAPTestDomainImplementation domain, IChannel channel, object theTestObject) : 
                    base(domain, channel, theTestObject)
		{
		}
		#endregion
		public override bool ShouldBeMapped()
		{
			return true;
		}
		public override string GetTestObjectClassName()
		{
			return "SAPGuiCtrlHTMLViewerTestObject";
		}
		public override string GetRole()
		{
			return "Html";
		}

		// The viewer's own calls, passed on to the SAP HTML viewer by name.
		public void SapEvent(string frameName, string postData, string url) { Invoke("SapEvent", null, new object[] { frameName, postData, url }); }
		public void ContextMenu() { Invoke("ContextMenu"); }
		public void SelectMenuItem(string id) { Invoke("SelectMenuItem", null, new object[] { id }); }
		public void SelectMenuItemByText(string text) { Invoke("SelectMenuItemByText", null, new object[] { text }); }

		/// <summary>
		/// Returns null here rather than an empty table.
		/// </summary>
		public override Hashtable GetTestDataTypes()
		{
			return null;
		}
	}
}
