/*
 * GenericProxy for PowerBuilder controls whose naming depends on the install option
 * usenewproxyonly, which defaults to false. When the option is set, the name property is the
 * PowerBuilder class name read from the window handle, and the descriptive name is that name's
 * string. When it is not set, both defer to the base proxy.
 */
using System;
using MelleVan.Ft.Domain;
using MelleVan.Ft.Domain.Win;
using MelleVan.Ft.Services;
using MelleVan.Ft.Util;

namespace MelleVan.Ft.Domain.PBWin32
{
	using Object = System.Object;
	public class PBGenericProxy : GenericProxy
	{
		public PBGenericProxy(WinTestDomainImplementation domain, IChannel channel, IWinControl theTestControl) : base(domain, channel, theTestControl)
		{
		}
		public override string GetDescriptiveName()
		{
			if(FtInstallOptions.GetBooleanOption("rational.test.ft.pb.datawindow.freeform.usenewproxyonly", false))
			{
				// The name comes from this class's own GetProperty override; a null name makes the
				// descriptive name null.
				Object nameObj = GetProperty(PropertyNames.PROPERTY_NAME);
				if(nameObj != null)
					return nameObj.ToString();
				else
					return null;
			}
			else
				return base.GetDescriptiveName();
		}
		public override object GetProperty(String propertyName)
		{
			// Both conditions must hold; a name request with the option off still goes to the
			// base.
			if( PropertyNames.PROPERTY_NAME.Equals(propertyName) && 
				FtInstallOptions.GetBooleanOption("rational.test.ft.pb.datawindow.freeform.usenewproxyonly", false))
				return PBUtils.PBNGetObjectClassName(((IWinControl)theTestObject).HWND);
			else
				return base.GetProperty(propertyName);
		}
	}
}
