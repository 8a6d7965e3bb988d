/*
 * Proxies a ToolStripMenuItem. Its recognition is built on the item's text and its index in the
 * containing strip, with weights 60 and 30. Added recognition properties and weights, held by the
 * base class, are merged in and win over these defaults. The proxy also supplies the shortcut,
 * check and selection values that MenuStripProxy.GetNode reads when building menu test data. Menu
 * items themselves are not mapped.
 */
namespace MelleVan.Ft.Domain.Net
{
	using System;
	using System.Collections;
	using System.Windows.Forms;
	using vp = MelleVan.Ft.Vp;
	using impl = MelleVan.Ft.Vp.Impl;
	using sys = MelleVan.Ft.Sys;
	using params_nsp = MelleVan.Ft.Sys.Params;
	using MelleVan.Ft.Domain;
	using MelleVan.Ft.Script;
	
	// Public class methods
	/// <summary>
	/// Summary description for ToolStripMenuItemProxy.
	/// </summary>
	[ThreadingModel(ThreadingModel.Main)]
	public class ToolStripMenuItemProxy: ToolStripDropDownItemProxy
	{
		private ToolStripMenuItem myTestObject = null; 

		// Local constructors
		public ToolStripMenuItemProxy(NetTestDomainImplementation domain,IChannel channel , object theTestObject):base(domain , channel , theTestObject)
		{
			this.myTestObject = (ToolStripMenuItem) theTestObject;
		}

		public override Hashtable GetRecognitionProperties()
		{
			Hashtable recProps = new sys.HashtableEx(10);
			// The index is the position within the strip that currently holds the item, or within
			// its owner if the item has no current parent.
			recProps[TEXTPROPERTY]	= GetItemText();
			recProps[INDEXPROPERTY] = (myTestObject.GetCurrentParent() ?? myTestObject.Owner).Items.IndexOf(myTestObject);
			// Runs when no ".classIndex" has been added yet. The result of GetMappableChildren is
			// discarded, so the call matters only for its side effects, and it runs before the
			// added properties are merged below.
			if(!HasAddedRecognitionProperties() || !addedRecProps.Contains(".classIndex"))
			{
				ProxyTestObject parent = GetMappableParent();
				if(parent != null)
					parent.GetMappableChildren();
			}
			if(HasAddedRecognitionProperties())
			{
				System.Collections.IEnumerator propKeys = addedRecProps.Keys.GetEnumerator();				
				while(propKeys.MoveNext())
				{
						// Added properties overwrite the text and index entries above when the
						// keys match.
						recProps[propKeys.Current] = addedRecProps[propKeys.Current];
				}
			}
			return recProps;
		}

		public override int GetRecognitionPropertyWeight(string propertyName)
		{
			if(HasAddedRecognitionProperties())
			{
				// A weight recorded with an added property takes precedence over the fixed weights
				// below.
				if(addedRecPropsWeight.Contains(propertyName))
					return (int)addedRecPropsWeight[propertyName];
			}
			switch(propertyName)
			{
				case TEXTPROPERTY:
					return 60;
				case INDEXPROPERTY:
					return 30;
				default:
					return base.GetRecognitionPropertyWeight(propertyName);
			}
		}

		public override object GetProperty(string propertyName)
		{
			object obj = null;
			if(propertyName.Equals(TEXTPROPERTY))
			{
				obj = GetItemText();
			}
			else if(propertyName.Equals(INDEXPROPERTY))
			{
				// Uses the same index rule as GetRecognitionProperties, so recognition and
				// property queries report the same value.
				obj = (myTestObject.GetCurrentParent() ?? myTestObject.Owner).Items.IndexOf(myTestObject);
			}
			else
			{
				obj =  base.GetProperty(propertyName);
			}
			return obj;
		}
			
		public override string GetRole()
		{
			return "MenuItem";
		}
		
		public override bool ShouldBeMapped()
		{
			// Menu items are reached through their drop-down or strip, which are mapped, rather
			// than being mapped themselves.
			return false;
		}

		public override string GetShortcutKey()
		{
			string shortcutKey = myTestObject.ShortcutKeyDisplayString;
			// A null display string becomes empty, so callers can test Length directly.
			return shortcutKey != null ? shortcutKey : string.Empty;
		}

		public override bool IsRadioCheck()
		{
			// Reports the item's Checked state.
			return myTestObject.Checked;
		}

		public override bool IsSelected()
		{
			return myTestObject.Selected;
		}
	
	}
}
