/*
 * Exposes a UI Automation radio button as a toggle whose state is read from its
 * SelectionItemPattern. Selecting is the only state change it supports: Deselect and Indeterminate
 * throw, and SetState acts only for the selected state. For data-driven scripts it passes the
 * request up to its mappable parent. The IRadioButtonProxy members supply the group, which is the
 * UI parent, along with the Name-based recognition properties and the current selection.
 */
using System;
using System.Collections;
using System.Linq;
using System.Windows.Automation;
using MelleVan.Ft.Script;
using MelleVan.Ft.Domain;
using MelleVan.Ft.Sys;
using MelleVan.Ft.Util;
using MelleVan.Ft.Vp.Impl;
using MelleVan.Ft.Vp;
using System.Drawing;
using MelleVan.Ft.Object.Interfaces;
using MelleVan.Ft.Vp.Impl.Load;

namespace MelleVan.Ft.Domain.UIA
{
    using Object = System.Object;
    public class RadioButtonProxy : AutomationElementProxy, IToggle, IRadioButtonProxy
    {
        /// <summary>
        /// Test data key added in GetTestDataTypes and answered in GetTestData; every other key
        /// goes to the base class.
        /// </summary>
        protected const String TESTDATA_STATE = "state";

        public RadioButtonProxy(UIATestDomainImplementation domain, Object theTestObject)
            : base(domain, theTestObject)
        {
        }

        public override String GetRole()
        {
            return "RadioButton";
        }

        public override string GetTestObjectClassName()
        {
            return "ToggleGUITestObject";
        }

        public override bool ShouldBeMapped()
        {
            return true;
        }

        /// <summary>
        /// Returns an empty argument list for any point, so actions on the button carry no
        /// coordinates.
        /// </summary>
        protected override ArrayList GetActionArgs(Point point)
        {
            ArrayList result = new ArrayList();
            return result;
        }

        public override Hashtable GetTestDataTypes()
        {
            Hashtable types = base.GetTestDataTypes();
            types.Add(TESTDATA_STATE, Message.Fmt("net.radiobuttonproxy.datavp_state"));
            return types;
        }

        public override ITestData GetTestData(String testDataType)
        {
            ITestData result = null;
            String st = testDataType;
            String s1 = st;

            // Only the exact key "state" is answered here, by wrapping the result of GetState;
            // null and any other key fall through to the base class.
            if (st != null && s1 == TESTDATA_STATE)
            {
                result = new TestData();
                result.SetData(GetState());
                return result;
            }

            result = base.GetTestData(testDataType);

            return result;
        }

        #region Implementation of IToggle

        public Script.State GetState()
        {
            // Defaults to not selected when the element has no SelectionItemPattern, so such an
            // element never reports selected.
            Script.State state = Script.State.NotSelected();
            SelectionItemPattern selectionItemPattern = AutomationHelper.GetControlPattern(myTestObject, SelectionItemPattern.Pattern) as SelectionItemPattern;

            if (selectionItemPattern != null)
            {
                state = selectionItemPattern.Current.IsSelected ? Script.State.Selected() : Script.State.NotSelected();
            }

            return state;
        }

        public void Deselect()
        {
            throw new UnsupportedActionException(Script.Action.Deselect());
        }

        public void Indeterminate()
        {
            throw new UnsupportedActionException(Script.Action.Undetermined());
        }

        /// <summary>
        /// Does nothing when the pattern is missing or the button is already selected, so a second
        /// call has no effect.
        /// </summary>
        public void Select()
        {
            SelectionItemPattern selectionItemPattern = AutomationHelper.GetControlPattern(myTestObject, SelectionItemPattern.Pattern) as SelectionItemPattern;

            if (selectionItemPattern != null)
            {
                if (!selectionItemPattern.Current.IsSelected)
                {
                    selectionItemPattern.Select();
                }
            }
        }

        /// <summary>
        /// Any state other than Selected() is ignored without error, which matches Deselect being
        /// unsupported.
        /// </summary>
        public void SetState(Script.State state)
        {
            if (state == Script.State.Selected())
            {
                Select();
            }
        }
        #endregion

        #region Implementation of IDDProxy
        Property[] IRadioButtonProxy.GetDataDrivenRecognitionProperties(Hashtable radiobuttonGroups)
        {
            if (FtDebug.DEBUG)
                debug.debug("RadioButtonProxy, get data driven recognition properties : " + radiobuttonGroups);

            // Recognition properties come from DatapoolUtilities, keyed on the automation Name
            // property identifier.
            Property[] props = DatapoolUtilities.GetDataDrivenRecognitionProperties(radiobuttonGroups, this, "AutomationElementIdentifiers.NameProperty");

            if (FtDebug.DEBUG)
                debug.debug("RadioButtonProxy, get data driven recognition properties props: " + props);
            return props;
        }

        Object IRadioButtonProxy.GetRadioButtonGroup()
        {
            // The group is the element's UI Automation parent; the debug line casts it to
            // AutomationElement.
            Object parent = UIAHelper.GetParent(this.myTestObject);
            if (FtDebug.DEBUG)
                debug.debug("RadioButtonProxy, get radio button group : " + ((AutomationElement)parent).Current.ControlType.ProgrammaticName);
            return parent;
        }

        String IRadioButtonProxy.GetVariableDataDrivenRecognitionProperty(Property[] properties)
        {
            // Takes the first property's name, so the array must hold at least one entry.
            String propertyName = properties[0].GetPropertyName();
            if (FtDebug.DEBUG)
                debug.debug("RadioButtonProxy, get variable data driven recog. prop. : " + propertyName);
            return propertyName;
        }

        bool IRadioButtonProxy.IsRadioSelected()
        {
            bool selected = this.GetState().IsSelected();
            if (FtDebug.DEBUG)
                debug.debug("RadioButtonProxy, is radio selected : " + selected);
            return selected;
        }

        #endregion

        /// <summary>
        /// GetRole here always returns "RadioButton", so the command is taken from the mappable
        /// parent; the other branch applies only if a subclass changes GetRole. With no mappable
        /// parent the result is null and the method returns null rather than an empty array. A
        /// command that is found is wrapped in a one-element array, and includeChildren is only
        /// logged.
        /// </summary>
        public override MethodSpecification[] GetDataDrivableCommands(int includeChildren)
        {
            if (FtDebug.DEBUG)
                debug.debug("RadioButtonProxy, get data drivable commands : " + includeChildren + " " + (GetRole() == "RadioButton"));
            MethodSpecification result = null;

            if ("RadioButton" == GetRole())
            {
                ProxyTestObject radioProxyParent = GetMappableParent();
                if (radioProxyParent != null)
                {
                    if (FtDebug.DEBUG)
                        debug.debug("RadioButtonProxy, get data drivable commands radio : " + radioProxyParent.GetProperties());
                    result = radioProxyParent.GetDataDrivableCommand();
                }
            }
            else
            {
                if (FtDebug.DEBUG)
                    debug.debug("RadioButtonProxy, get data drivable commands not radio");
                result = GetDataDrivableCommand();
            }

            if (FtDebug.DEBUG)
                debug.debug("RadioButtonProxy, get data drivable commands ms : " + result);

            if (result != null)
            {
                MethodSpecification[] array = new MethodSpecification[1];
                array[0] = result;
                return array;
            }

            return null;
        }
    }
}
