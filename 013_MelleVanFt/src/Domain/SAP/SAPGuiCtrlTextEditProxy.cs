/*
 * Wraps an SAP text editor shell for testing. GetProxyMethodInfo turns a recorded command into a
 * method call and handles SetText itself, trimming one trailing carriage return. GetProperty and
 * SetProperty read and write four editor properties on the wrapped GuiTextedit.
 * GetDataDrivableCommand offers the current text as a datapool value when the editor is
 * changeable. The remaining members call the editor directly instead of going through Submit.
 */
using System;
using System.Collections;
using System.Globalization;
using MelleVan.Ft.Script;
using MelleVan.Ft.Sys;
using Interop.SAPScripting;

namespace MelleVan.Ft.Domain.SAP
{
	using Object = System.Object;
	public class SAPGuiCtrlTextEditProxy : SAPGuiShellProxy
	{
		#region Attribute Fields
		protected const string PROPERTY_FIRSTVISIBLELINE = "FirstVisibleLine";
		protected const string PROPERTY_NUMBERUPROTECTED = "NumberOfUnprotectedTextParts";
		protected const string PROPERTY_SELECTIONINDEXSTART = "SelectionIndexStart";
		protected const string PROPERTY_SELECTIONINDEXEND = "SelectionIndexEnd";
		#endregion

		#region Construction
		public SAPGuiCtrlTextEditProxy(SAPTestDomainImplementation domain, IChannel channel, object theTestObject) : 
                    base(domain, channel, theTestObject)
		{
		}
		#endregion
	
		/// <summary>
		/// commandArray holds the command type, the member name and, for SetText, the value. For
		/// {"SP", "text", "abc\r"} the name becomes "Text", then "SetText", and the argument is
		/// "abc".
		/// </summary>
		protected override SAPMethodInfo GetProxyMethodInfo(GuiComponent component, object [] commandArray)
		{
			string methodTemp = commandArray[1] as String;
			// The en-US culture keeps the upper-casing of the first letter independent of the
			// machine's culture.
			methodTemp = methodTemp.Substring(0,1).ToUpper(new CultureInfo("en-US"))+methodTemp.Substring(1);
		
			String commandType = commandArray[0] as String;
			if(commandType.CompareTo("SP") == 0)
			{
				methodTemp = "Set"+methodTemp;
			}

			if(methodTemp.Equals("SetText"))
			{
				SAPMethodInfo tmp;
				tmp.method = "SetText";
				string value=(string) commandArray[2];				
				// Only one trailing \r is removed, so "a\r\r" becomes "a\r".
				if(value.EndsWith("\r"))
				{
					value=value.Remove(value.Length-1,1);
				}
				tmp.args = new object[] {value};
				tmp.component = component;
				// The SetText call is marked data-drivable; every other command keeps whatever the
				// base class returns.
				tmp.isDataDrivable = true;

				return tmp;
			}			
			return base.GetProxyMethodInfo(component, commandArray);
		}

		public override bool ShouldBeMapped()
		{
			return true;
		}

		public override string GetTestObjectClassName()
		{
			return "SAPGuiCtrlTextEditTestObject";
		}

		public override string GetRole()
		{
			return PROPERTY_TEXT;
		}

		public override string GetDescriptiveName()
		{
			string name = (string) GetPropertyInternal(PROPERTY_NAME);
			if (name == null || name.Length == 0)
			{
				// name was not set => use object classname
				name = GetObjectClassName();
			}
			// Make the representation suitable for an identifier
			return ProxyUtilities.GetIdentifier(name, 128);
		}

		public override Hashtable  GetProperties()
		{
			Hashtable props = (Hashtable) base.GetProperties();

			props.Add(PROPERTY_FIRSTVISIBLELINE, GetPropertyInternal(PROPERTY_FIRSTVISIBLELINE));
			props.Add(PROPERTY_NUMBERUPROTECTED, GetPropertyInternal(PROPERTY_NUMBERUPROTECTED));
			props.Add(PROPERTY_SELECTIONINDEXSTART, GetPropertyInternal(PROPERTY_SELECTIONINDEXSTART));
			props.Add(PROPERTY_SELECTIONINDEXEND, GetPropertyInternal(PROPERTY_SELECTIONINDEXEND));

			return props;
		}
		
		public override Object GetProperty(string propertyName)
		{
			object obj = null;
			switch (propertyName)
			{
				case PROPERTY_FIRSTVISIBLELINE:
					obj = ((GuiTextedit)this.theTestObject).FirstVisibleLine;
					break;
 				case PROPERTY_NUMBERUPROTECTED:
 					obj = ((GuiTextedit)this.theTestObject).NumberOfUnprotectedTextParts;
 					break;
 				case PROPERTY_SELECTIONINDEXSTART:
 					obj = ((GuiTextedit)this.theTestObject).SelectionIndexStart;
 					break;
 				case PROPERTY_SELECTIONINDEXEND:
 					obj = ((GuiTextedit)this.theTestObject).SelectionIndexEnd;
 					break;
				default:
					obj = base.GetProperty(propertyName);
					break;
			}
			// ConvertProperty is applied to every result, including results from the base class.
			return ConvertProperty(obj);
		}

		public override void SetProperty(string propertyName, object propertyValue)
		{
			switch (propertyName)
			{
				// FirstVisibleLine is the only editor property that can be written here. Its value
				// is parsed from its ToString form, so a null value or non-integer text throws.
				case PROPERTY_FIRSTVISIBLELINE:
					((GuiTextedit)this.theTestObject).FirstVisibleLine = int.Parse(propertyValue.ToString());
					break; 					 
				case PROPERTY_NUMBERUPROTECTED:
				case PROPERTY_SELECTIONINDEXSTART:
				case PROPERTY_SELECTIONINDEXEND:
			 		// The other three properties are read-only and throw, with the object class
			 		// name and property name as the message.
			 		throw new PropertyAccessException(string.Format("{0}.{1}", this.GetObjectClassName(), propertyName));
					 
				default:
					base.SetProperty(propertyName, propertyValue);
					break;
			}
		}		

		public override MethodSpecification GetDataDrivableCommand()
		{
			// An editor that cannot be changed offers no data-drivable command.
			if (!this.IsChangeable())
				return null;
			
			GuiTextedit textEditor = this.theTestObject as GuiTextedit;

			// The command calls SetProperty on the Text property, with the editor's current text
			// as the value of the datapool reference.
			return MethodSpecification.ProxyMethod(
				this, "SetProperty", 
				PROPERTY_TEXT, MethodSpecification.DatapoolRef(textEditor.Text));
		}

		public virtual void SetSelectionIndexes(int start, int end)
		{
			((GuiTextedit)this.theTestObject).SetSelectionIndexes(start, end);
		}
 
		/// <summary>
		/// The line number arrives as text and goes through Convert.ToInt32, which gives 0 for
		/// null.
		/// </summary>
		public virtual void SetFirstVisibleLine(string lineNumber)
		{
			((GuiTextedit)this.theTestObject).FirstVisibleLine = Convert.ToInt32(lineNumber);
		}
 
		public virtual int GetFirstVisibleLine()
		{
			return (((GuiTextedit)this.theTestObject).FirstVisibleLine);
		}
 
		public virtual string GetUnprotectedTextPart(int part)
		{
			return (((GuiTextedit)this.theTestObject).GetUnprotectedTextPart(part));
		}
 
		/// <summary>
		/// Returns the editor's own bool answer for the write.
		/// </summary>
		public virtual bool SetUnprotectedTextPart(int part, string text)
		{
			return (((GuiTextedit)this.theTestObject).SetUnprotectedTextPart(part, text));
		}
 
		public override void DoubleClick()
		{
			((GuiTextedit)this.theTestObject).DoubleClick();
		}
 
		public virtual void SingleFileDropped(string filename)
		{
			((GuiTextedit)this.theTestObject).SingleFileDropped(filename);
		}
		
		public virtual void PressF4()
		{
			((GuiTextedit)this.theTestObject).PressF4();
		}
 
		public virtual void PressF1()
		{
			((GuiTextedit)this.theTestObject).PressF1();
		}

	}
}
