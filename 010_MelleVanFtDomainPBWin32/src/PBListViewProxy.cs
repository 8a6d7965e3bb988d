/*
 * ListViewProxy for PowerBuilder list views; the only change is that the descriptive name is the
 * PowerBuilder class name read from the control's window handle.
 */
using MelleVan.Ft.Domain;
using MelleVan.Ft.Domain.Win;
using MelleVan.Ft.Util;

namespace MelleVan.Ft.Domain.PBWin32
{
	class PBListViewProxy : ListViewProxy
	{  		
		public PBListViewProxy(WinTestDomainImplementation domain, IChannel channel, IWinControl theTestControl) : base(domain, channel, theTestControl)
		{
		}
        public override string GetDescriptiveName()
		{
			return PBUtils.PBNGetObjectClassName(((IWinControl)theTestObject).HWND);
		}
	}	
}
