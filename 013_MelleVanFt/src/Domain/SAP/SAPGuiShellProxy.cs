/*
 * Adds what all SAP GUI shell controls share to the container proxy: a class name built from the
 * shell's type and subtype, the read-only SubType, Handle and CurrentContextMenu properties, and
 * context menu selection. Each call casts the wrapped test object to GuiShell and reaches these
 * members through the ISapShell interface.
 */
using System;
using System.Collections;

using Interop.SAPScripting;

using MelleVan.Ft.Script;
using MelleVan.Ft.Sys;
using MelleVan.Ft.Vp;
using MelleVan.Ft.Vp.Impl;

namespace MelleVan.Ft.Domain.SAP
{
	using Object = System.Object;
	public class SAPGuiShellProxy : SAPGuiVContainerProxy
	{
		protected const string PROPERTY_SUBTYPE				= "SubType";
		protected const string PROPERTY_HANDLE				= "Handle";
		protected const string PROPERTY_CURRENTCONTEXTMENU	= "CurrentContextMenu";

		public SAPGuiShellProxy(SAPTestDomainImplementation domain, IChannel channel, Object theTestObject)
			: base(domain, channel, theTestObject)
		{
		}

		public override string GetObjectClassName()
		{
			// The class name is Type, extended with a dot and SubType when the subtype is
			// non-empty, so Type T with SubType S gives T.S; subclasses such as the calendar proxy
			// inherit this name.
			string className = ((ISapShell) (GuiShell) theTestObject).Type;
			
			string subType = ((ISapShell) (GuiShell) theTestObject).SubType;
			if ( subType != null && !subType.Equals(String.Empty) )
			{
				className = className + "." + subType;
			}
			
			return className;
		}

		public override Hashtable GetProperties()
		{
			Hashtable hashtable = base.GetProperties();
			hashtable.Add(PROPERTY_SUBTYPE   		, GetPropertyInternal(PROPERTY_SUBTYPE) );
			hashtable.Add(PROPERTY_HANDLE   		, GetPropertyInternal(PROPERTY_HANDLE)  );
			return hashtable;
		}

		public override Hashtable GetNonValueProperties()
		{
			Hashtable hashtable = base.GetNonValueProperties();
			// CurrentContextMenu is a non-value property, listed apart from SubType and Handle.
			hashtable.Add(PROPERTY_CURRENTCONTEXTMENU , GetPropertyInternal(PROPERTY_CURRENTCONTEXTMENU) );
			return hashtable;
		}

		public override Object GetProperty ( string propertyName )
		{
			Object result = null;
			switch ( propertyName )
			{
				case PROPERTY_SUBTYPE:
					result   	   		= ((ISapShell) (GuiShell) theTestObject).SubType;
					break;
				case PROPERTY_HANDLE:
					result   	   		= ((ISapShell) (GuiShell) theTestObject).Handle;
					break;
				case PROPERTY_CURRENTCONTEXTMENU:
					result    			= ((ISapShell) (GuiShell) theTestObject).CurrentContextMenu;
					break;
				default:
					result   			= base.GetProperty(propertyName);
					break;
			}
			// Every result passes through ConvertProperty before it is returned, including one
			// that comes from the base class.
			return ConvertProperty ( result );
		}

		public override void SetProperty(string propertyName, Object propertyValue)
		{
			switch ( propertyName )
			{
				case  PROPERTY_SUBTYPE  :
				case  PROPERTY_HANDLE  :
				case  PROPERTY_CURRENTCONTEXTMENU  :
					// All three shell properties are read-only; writing any of them throws
					// PropertyAccessException naming the class and the property.
					throw new PropertyAccessException(String.Format("{0}.{1}", GetObjectClassName(), propertyName));
			}

			base.SetProperty(propertyName, propertyValue);
		}
		
		/// <summary>
		/// The three selectors pick a context menu item by function code, by visible text or by a
		/// position description, each passed straight to the shell.
		/// </summary>
		public void SelectContextMenuItem ( String functionCode )
		{
			((ISapShell) (GuiShell) theTestObject).SelectContextMenuItem ( functionCode );
		}

		public void SelectContextMenuItemByText ( String text )
		{
			((ISapShell) (GuiShell) theTestObject).SelectContextMenuItemByText ( text );
		}

		public void SelectContextMenuItemByPosition ( String positionDescription )
		{
			((ISapShell) (GuiShell) theTestObject).SelectContextMenuItemByPosition ( positionDescription );
		}
	}
}
