using System;
using System.Collections;

using System.Drawing;

using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;

using MelleVan.Ft;
using MelleVan.Ft.Sys;
using MelleVan.Ft.Domain;
using MelleVan.Ft.Util;
using MelleVan.Ft.Script;
using MelleVan.Ft.Vp;
using MelleVan.Ft.Value;
using MelleVan.Ft.Value.Property;

namespace MelleVan.Ft.Domain.Net.Wpf
{
	using Object = System.Object;
	/// <summary>
	/// WPF (.NET) RadioButtonProxy TestObject proxy. 
	/// </summary>
	[ThreadingModel(ThreadingModel.STA)]
	public class RadioButtonProxy : ToggleButtonProxy, IRadioButtonProxy
	{
		/// <summary>
		/// Constructor for this class.
		/// </summary>
		public RadioButtonProxy(NetTestDomainImplementation domain, 
			IChannel channel,
			object theTestObject):
			base(domain, channel, theTestObject)
		{
		}
		
		/// <summary>
		/// Role string compared literally in GetDataDrivableCommands below; renaming it changes
		/// which object supplies the data-driven command.
		/// </summary>
		public override String GetRole()
		{
			return "RadioButton"; 
		}
		
		/// <summary>
		/// Get the list of arguments for DoAction
		/// </summary>
		/// <param name="point">
		/// The point where the action is taking place
		/// </param>
		/// <returns>
		/// The ArrayList of arguments
		/// </returns>
		protected override ArrayList GetActionArgs(System.Drawing.Point point)
		{
			// Always empty: a radio button click is recorded with no subitem or location, unlike
			// the inherited behaviour.
			ArrayList args = new ArrayList();
			return args;
		}
		
		/// <summary>
		/// this method returns the DataDrivenRecognitionProperties
		/// </summary>
		/// <param name="radiobuttonGroups">
		/// This is a hashtable containing the datadriven names of all the RadioButtonGroups 
		/// as the keys and the Property as values.
		/// </param>
		/// <returns>Property[]</returns>
		public Property[] GetDataDrivenRecognitionProperties(System.Collections.Hashtable radiobuttonGroups)
		{
			// Recognition uses the text property of this button, keyed by the group names held in
			// the hashtable.
			return DatapoolUtilities.GetDataDrivenRecognitionProperties(
			radiobuttonGroups, this, ProxyTestObject.TEXTPROPERTY);
		}

		/// <summary>
		/// this method returns the DependencyObject of the RadioButtonGroup
		/// </summary>
		/// <returns>Object</returns>
		public Object GetRadioButtonGroup()
		{
			DependencyObject groupObject = null;
		
			// Cast assumes the test object is a FrameworkElement; any other type throws
			// InvalidCastException here.
			FrameworkElement groupElement = (FrameworkElement)theTestObject;
			// Parent lookup order: templated parent first, then logical parent, then the proxy's
			// own parent search; the first non-null wins.
			if (groupElement.TemplatedParent != null)
			{
				groupObject = groupElement.TemplatedParent;
			}
			else if(groupElement.Parent != null)
			{
				groupObject = groupElement.Parent;
			}
			else
			{
				groupObject = GetParentControl(groupElement);
			}
			
			// When the group resolves to a TabControl and this element is not a TabItem, the
			// element is treated as tab content and the group moves down to its TabItem container.
			if (groupObject != null && groupObject is TabControl && !(groupElement is TabItem))
			{
				TabControl tabControl = (TabControl)groupObject;
				DependencyObject tabItem = 
					tabControl.ItemContainerGenerator.ContainerFromItem(groupElement);
				// ContainerFromItem may return null or a non-TabItem; the TabControl is then kept
				// as the group.
				if (tabItem is TabItem)
				{
					groupObject = tabItem;
				}
			}

			// Null when no parent is found by any of the three routes.
			return groupObject;
		}
		
		/// <summary>
		/// this method returns the name of the Datadriven Property
		/// </summary>
		/// <param name="properties">
		/// array of Properties generated with datadriven recognition
		/// </param>
		/// <returns>String</returns>
		public String GetVariableDataDrivenRecognitionProperty(Property[] properties)
		{
			// Only the first property is read; an empty array throws IndexOutOfRangeException and
			// null throws NullReferenceException.
			return properties[0].GetPropertyName();
		}
		
		public bool IsRadioSelected()
		{
			return GetState().IsSelected();
        }

        ///  <summary>
        ///  Returns possible commands supported by this test object of including
        ///  this test object and it parents in the returned data driven commands.
        ///  </summary>
        ///  <param name="includeChildren">
        ///  If value is 0 then the items returned will not contain commands for the
        ///  parent object
        ///  if value is 1 then the items returned will contain find commands for the
        ///  parent object.  If a command does not apply to the parent then the command
        ///  is not returned.
        ///  </param>
        /// <returns>
        /// A set of MethodSpecification objects to invoke against this test object.
        /// </returns>

        public override MethodSpecification[] GetDataDrivableCommands(int includeChildren)
        {
            // For the plain RadioButton role, the command comes from the mappable parent;
            // subclasses reporting another role use their own. A null mappable parent throws here.
            MethodSpecification dataDrivableCommand = GetRole() == "RadioButton" ?
                GetMappableParent().GetDataDrivableCommand() : GetDataDrivableCommand();
    
            if (dataDrivableCommand != null)
            {
                MethodSpecification[] setOfDataDrivableCommands = new MethodSpecification[1];
                setOfDataDrivableCommands[0] = dataDrivableCommand;
                return setOfDataDrivableCommands;
            }

            // Null, not an empty array, when no command applies; callers must check for null.
            return null;
        }
    }
}
