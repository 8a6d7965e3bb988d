/*
 * Drives SAP GUI check boxes by exposing their Selected property and a two-valued state for data
 * verification, data-driven playback and scripted clicks. Every state-changing entry point leads
 * to SetSelected(State), ClickToState or DragToState, and each of these rejects indeterminate and
 * unspecified states before acting.
 */
using System;
using System.Collections;
using System.Reflection;
using Interop.SAPScripting;

using MelleVan.Ft.Sys;
using MelleVan.Ft.Script;
using MelleVan.Ft.Util;
using MelleVan.Ft.Vp;
using MelleVan.Ft.Vp.Impl;

namespace MelleVan.Ft.Domain.SAP
{
	using Object = System.Object;
	public partial class SAPGuiCheckBoxProxy : SAPGuiVComponentProxy
	{
		protected const string PROPERTY_SELECTED = "Selected";
		protected const string TESTDATA_STATE	 = "state";

		protected readonly string TESTDATA_STATE_DESCRIPTION = Message.Fmt("sap.checkbox.datavp_state");

		public SAPGuiCheckBoxProxy(SAPTestDomainImplementation domain, IChannel channel, Object theTestObject)
			: base(domain, channel, theTestObject)
		{
		}

		public override string GetTestObjectClassName()
		{
			return "SAPGuiToggleTestObject";
		}

		public override string GetRole()
		{
			return "CheckBox";
		}


		public override Hashtable GetProperties()
		{
			Hashtable properties = base.GetProperties();
			// Selected is added on top of the base component's properties.
			properties.Add(PROPERTY_SELECTED, GetPropertyInternal(PROPERTY_SELECTED));
			return properties;
		}

		public override Hashtable GetTestDataTypes()
		{
			Hashtable hashtable = base.GetTestDataTypes();
			hashtable.Add ( TESTDATA_STATE, TESTDATA_STATE_DESCRIPTION );
			return hashtable;
		}

		public override ITestData GetTestData(string testDataType)
		{
			switch ( testDataType )
			{
				case TESTDATA_STATE:
				{
					TestData testData = new TestData ();
					// The state test data holds the State object returned by GetState.
					testData.SetData ( GetState () );
					return testData;
				}
			}
			return base.GetTestData ( testDataType );
		}

		public override MethodSpecification GetDataDrivableCommand()
		{
			if (!IsChangeable())
			{
				return null;
			}

			State select = GetState();
			// Seeds the datapool reference with the current state; playback then calls SetSelected
			// with the datapool value.
			return MethodSpecification.ProxyMethod(this, "SetSelected", MethodSpecification.DatapoolRef(select));
		}

		public virtual void SetSelected(State state)
		{
			if ( state.IsIndeterminate() || state.GetState() == State.NOT_SPECIFIED )
			{
				throw new UnsupportedActionException(Message.Fmt("sap.checkbox.state.invalid",state));
			}

			// An accepted state maps to the boolean overload: selected gives true, and any other
			// accepted state gives false.
			if (state.IsSelected())
			{
				SetSelected(true);
			}
			else
			{
				SetSelected(false);
			}
		}

		public virtual void SetState(State state)
		{
			SetSelected(state);
		}

		public virtual void ClickToState(MouseModifiers modifiers, State state)
		{
			if ( state.IsIndeterminate() || state.GetState() == State.NOT_SPECIFIED )
			{
				throw new UnsupportedActionException(Message.Fmt("sap.checkbox.state.invalid",state));
			}

			// A click toggles the box, so one click reaches a target state that differs from the
			// current one. When the box already has the target state, a second click returns it
			// there.
			bool requireSecondClick = GetState().Equals(state);
			Click(modifiers);
			if (requireSecondClick)
			{
				Click(modifiers);
			}
		}

		public virtual void ClickToState(State state)
		{
			// Defaults to a plain left click.
			ClickToState(MelleVan.Ft.Script.MouseModifiers.Left(), state);
		}
		
		public virtual void DragToState(MouseModifiers modifiers, State state)
		{
			if ( state.IsIndeterminate() || state.GetState() == State.NOT_SPECIFIED )
			{
				throw new UnsupportedActionException(Message.Fmt("sap.checkbox.state.invalid",state));
			}

			bool requireSecondClick = GetState().Equals(state);
			Drag(modifiers);
			if (requireSecondClick)
			{
				Drag(modifiers);
			}
		}

		public virtual void DragToState(State state)
		{
			// Defaults to a plain left-button drag.
			DragToState(MelleVan.Ft.Script.MouseModifiers.Left(), state);
		}

		public void Select()
		{
			SetState(State.Selected());
		}

		public void Deselect()
		{
			SetState(State.NotSelected());
		}

		public void Indeterminate()
		{
			// SetSelected rejects an indeterminate state, so this call ends in
			// UnsupportedActionException.
			SetState(State.Indeterminate());
		}
	}
}
