/*
 * An EditProxy for PowerBuilder edit-mask controls. Its descriptive name is the PowerBuilder class
 * name read from the window handle. Data-driving produces a single SetText call with the current
 * text as a datapool reference, and children are never included.
 */
using System.Windows.Forms;
using System.Collections;
using MelleVan.Ft;
using MelleVan.Ft.Util;
using MelleVan.Ft.Vp;
using MelleVan.Ft.Sys;
using MelleVan.Ft.Vp.Impl;
using MelleVan.Ft.Domain;
using MelleVan.Ft.Domain.Win;

namespace MelleVan.Ft.Domain.PBWin32
{
	public class EditMaskProxy:EditProxy
	{
        public EditMaskProxy(WinTestDomainImplementation domain, IChannel channel, IWinControl theTestControl) : base(domain, channel, theTestControl)
        {}

		public override string GetDescriptiveName() 
		{
			return PBUtils.PBNGetObjectClassName(((IWinControl)theTestObject).HWND);
		}

        public override MethodSpecification GetDataDrivableCommand()
        {
            // A control that is not editable offers no data-driven command.
            if (!IsEditable())
                return null;

			string text = GetText();

			// A null text becomes "" so that the datapool reference always gets a string.
			if (text == null)
				text = "";

			return MethodSpecification.ProxyMethod(this, "SetText", MethodSpecification.DatapoolRef(text));
		}
		
		protected override void AddDataDrivableCommands(ProxyTestObject proxy, ArrayList commands, int includeChildren) 
		{
			// Children are left out by passing 0, whatever the caller's includeChildren value is.
			base.AddDataDrivableCommands(proxy, commands, 0);
		}
	}
}
