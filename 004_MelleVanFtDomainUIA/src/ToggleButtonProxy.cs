/*
 * Reads and sets the on, off or indeterminate state of toggle controls through the UI Automation
 * TogglePattern. Values are translated both ways between the framework's State and ToggleState.
 * Every read or toggle first asks ResetToggleElement for a replacement element and falls back to
 * myTestObject. toggleState is the shared worker: Select, Deselect, Indeterminate and SetState
 * call it without modifiers so the pattern toggles directly, while subclasses pass modifiers so it
 * clicks instead. The state is also offered as test data.
 */
using System;
using System.Collections;
using System.Windows.Automation;

using MelleVan.Ft.Sys;
using MelleVan.Ft.Vp;
using MelleVan.Ft.Vp.Impl;
using Object = System.Object;
using MelleVan.Ft.Object.Interfaces;
using MelleVan.Ft.Script;
using MelleVan.Ft.Value;
using MelleVan.Ft.Util;



namespace MelleVan.Ft.Domain.UIA
{
	/// <summary>
	/// Proxy for ToggleButtonProxy class.
	/// </summary>
	public class ToggleButtonProxy : ButtonBaseProxy,IToggle{
		protected const string TESTDATA_STATE = "state";
		protected State initState;

		public ToggleButtonProxy(UIATestDomainImplementation domain, object theTestObject)
			: base(domain, theTestObject) {
			}

		public override string GetRole() {
			return "ToggleButton";
		}

		public override string GetTestObjectClassName() {
			return "ToggleGUITestObject";
		}


		/// <summary>
		/// The pattern is fetched fresh on each call, so the result reflects whichever element is
		/// chosen at that moment.
		/// </summary>
		public State GetState()
		{
			if (FtDebug.DEBUG) {
					debug.debug("get state.");
			}
			TogglePattern checkPattern = GetTogglePattern();
			ToggleState currentState = checkPattern.Current.ToggleState;
			if (FtDebug.DEBUG) {
					debug.debug("get state : " + currentState);
			}
			switch (currentState) {
			case ToggleState.On: return State.Selected();
			case ToggleState.Off: return State.NotSelected();
			case ToggleState.Indeterminate: return State.Indeterminate();
			default: throw new UnableToPerformActionException("Unable to get the state.");
			}
		}

		public void SetState(State state)
		{
				if (FtDebug.DEBUG) {
					debug.debug("set state : " + state.ToString());
				}
				toggleState(getToggleState(state), null);
		}

		/// <summary>
		/// Selected takes priority over indeterminate, and a state that is neither maps to Off.
		/// </summary>
		protected ToggleState getToggleState(State state) {
			if (state.IsSelected()) {
				return ToggleState.On;
			} else {
				if (state.IsIndeterminate()) {
					return ToggleState.Indeterminate;
				} else {
					return ToggleState.Off;
				}
			}
		}

		/// <summary>
		/// Makes at most two toggles, re-reading the pattern after each, and throws if the state
		/// still differs. Two steps let a control that cycles Off, On, Indeterminate go from Off to
		/// Indeterminate. If the first toggle already reaches the target, the second block is
		/// skipped.
		/// </summary>
		protected void toggleState(ToggleState newState, MouseModifiers modifiers) {
			TogglePattern checkPattern = GetTogglePattern();
			ToggleState current;
			current = checkPattern.Current.ToggleState;
			if (FtDebug.DEBUG) {
					debug.debug("toggle : " + current + " to " + newState + " click : " + (modifiers != null));
			}
			if (current != newState) {
				if (modifiers != null) {
					Click(modifiers);
				} else {
					checkPattern.Toggle();
				}

				// The pattern is fetched again because GetTogglePattern may resolve to a different
				// element after the toggle.
				checkPattern = GetTogglePattern();
				current = checkPattern.Current.ToggleState;
				if (FtDebug.DEBUG) {
					debug.debug("toggled1 : " + current + " to " + newState);
				}
			}
			if (current != newState) {
				if (modifiers != null) {
					Click(modifiers);
				} else {
					checkPattern.Toggle();
				}

				checkPattern = GetTogglePattern();
				current = checkPattern.Current.ToggleState;
				if (FtDebug.DEBUG) {
					debug.debug("toggled2 : " + current + " to " + newState);
				}
			}
			if (current != newState) {
				throw new System.Exception("Cannot toggle to " + newState);
			}
		}

		public void Deselect() {
			SetState(State.NotSelected());
		}

		public void Indeterminate() {
			SetState(State.Indeterminate());
		}

		public void Select() {
			SetState(State.Selected());
		}

		public  override  Hashtable GetTestDataTypes() {
			Hashtable types  = base.GetTestDataTypes();
			// Hashtable.Add throws if the base types already contain the state key.
			types.Add(TESTDATA_STATE, Message.Fmt("wpf.expander.datavp_state"));
			return types;
		}
		public override ITestData GetTestData(String testDataType) {
			ITestData data = null;
			switch (testDataType) {
			case TESTDATA_STATE:
				data = new TestData();
				data.SetData(GetState());
				return data;
			}
			data = base.GetTestData(testDataType);
			return data;
		}

		/// <summary>
		/// Throws UnableToPerformActionException when the chosen element has no toggle pattern, so
		/// callers never receive null.
		/// </summary>
		protected TogglePattern GetTogglePattern() {
			AutomationElement currentElement = ResetToggleElement();
			if (currentElement == null) {
				currentElement = myTestObject;
			}
			TogglePattern tp = AutomationHelper.GetControlPattern(currentElement,TogglePattern.Pattern)
				as TogglePattern;
			if (tp == null) {
				throw new UnableToPerformActionException("Unable to set the state. Cannot toggle.");
			}
			return tp;
		}

		/// <summary>
		/// Applies only to an element inside a DataItem whose parent is selected. It looks among
		/// the parent's direct children for one with the same control type and bounding rectangle
		/// and returns it; every other case returns null.
		/// </summary>
		protected AutomationElement ResetToggleElement() {
			if (FtDebug.DEBUG) {
					debug.debug("ToggleButtonProxy, ResetToggleElement.");
			}
			AutomationElement parent = null;
			AutomationElement container = null;
			SelectionItemPattern sp =null;
			AutomationElement checkBox= null;
			PropertyCondition[] conditions = null;
			if (null != UIAHelper.IsContainedInElement(myTestObject, ControlType.DataItem)) {
				parent = UIAHelper.GetParent(myTestObject);
				if (parent != null) {
					sp = AutomationHelper.GetControlPattern(parent,SelectionItemPattern.Pattern)as SelectionItemPattern;
					if (sp != null ) {
						if (sp.Current.IsSelected) {
						    conditions = new PropertyCondition[]{
								new PropertyCondition(AutomationElement.ControlTypeProperty, myTestObject.Current.ControlType),
								new PropertyCondition(AutomationElement.BoundingRectangleProperty, myTestObject.Current.BoundingRectangle)};
							checkBox = parent.FindFirst(TreeScope.Children,new AndCondition(conditions) );
							if (checkBox != null) {
								if (FtDebug.DEBUG) {
									debug.debug("ToggleButtonProxy, ResetToggleElement, new mytestobject : " + (checkBox == myTestObject));
								}
								return checkBox;
							}
						}
					}
				}
			}
			return null;
		}
	}
}
