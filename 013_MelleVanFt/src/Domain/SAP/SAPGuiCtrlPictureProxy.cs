/*
 * Wraps an SAP picture shell as a mapped test object with the role Image. It adds three read-only
 * properties, DisplayMode, Icon and Url. GetProperty reads them by name through Submit and
 * ConvertProperty, SetProperty refuses them, and every other name goes to the shell base class.
 * The click and menu members forward to the control through Invoke.
 */
using System;
using System.Collections;
using MelleVan.Ft.Script;
using MelleVan.Ft.Sys;
using Interop.SAPScripting;

namespace MelleVan.Ft.Domain.SAP
{
	public class SAPGuiCtrlPictureProxy : SAPGuiShellProxy
	{
		#region Attribute Fields
		protected const string PROPERTY_DISPLAYMODE = "DisplayMode";
		protected const string PROPERTY_ICON = "Icon";
		protected const string PROPERTY_URL = "Url";
		#endregion

		#region Construction
		public SAPGuiCtrlPictureProxy(SAPTestDomainImplementation domain, IChannel channel, object theTestObject) : 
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
			return "SAPGuiPictureTestObject";
		}

		public override string GetRole()
		{
			return "Image";
		}

		public override Hashtable GetProperties()
		{
			Hashtable props = (Hashtable) base.GetProperties();

			// Hashtable.Add throws on a key the base table already holds, so these names must stay
			// distinct from the base properties.
			props.Add(PROPERTY_DISPLAYMODE, GetPropertyInternal(PROPERTY_DISPLAYMODE));
			props.Add(PROPERTY_ICON, GetPropertyInternal(PROPERTY_ICON));
			props.Add(PROPERTY_URL, GetPropertyInternal(PROPERTY_URL));
			
			return props;
		}
		
		public override object GetProperty(string propertyName)
		{
			switch (propertyName)
			{
				case PROPERTY_DISPLAYMODE:
				case PROPERTY_ICON:
				case PROPERTY_URL:
					// Each read is one getproperty submit, and nothing is cached.
					return ConvertProperty(Submit(propertyName, "getproperty", null));
			}
			return base.GetProperty(propertyName);
		}

		// The picture's own calls, passed on to the SAP picture control by name; points are in
		// the control's or the picture's pixels.
		public void ClickControlArea(int x, int y) { Invoke("ClickControlArea", null, new object[] { x, y }); }
		public void ClickPictureArea(int x, int y) { Invoke("ClickPictureArea", null, new object[] { x, y }); }
		public void DoubleClickControlArea(int x, int y) { Invoke("DoubleClickControlArea", null, new object[] { x, y }); }
		public void DoubleClickPictureArea(int x, int y) { Invoke("DoubleClickPictureArea", null, new object[] { x, y }); }
		public void ContextMenu(int x, int y) { Invoke("ContextMenu", null, new object[] { x, y }); }
		public void SelectMenuItemByText(string text) { Invoke("SelectMenuItemByText", null, new object[] { text }); }

		public override void SetProperty(string propertyName, object propertyValue)
		{
			switch (propertyName)
			{
				case PROPERTY_DISPLAYMODE:
				case PROPERTY_ICON:
				case PROPERTY_URL:
					// Writing any of the three throws; the message is the object class name and
					// the property name joined by a dot.
					throw new PropertyAccessException(string.Format("{0}.{1}", this.GetObjectClassName(), propertyName));
							 
				default:
					// Other names, writable or not, are left to the base class.
					base.SetProperty(propertyName, propertyValue);
					break;
			}
		}
	}
}
