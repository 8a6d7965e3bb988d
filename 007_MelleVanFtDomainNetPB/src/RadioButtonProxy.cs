using System;
using System.Collections;
using System.Windows.Forms;
using MelleVan.Ft.Util;
using MelleVan.Ft.Repository;
using MelleVan.Ft.Object.Interfaces;
using MelleVan.Ft.Script;
using MelleVan.Ft.Sys;
using MelleVan.Ft.Vp;
using MelleVan.Ft.Vp.Impl;
using MelleVan.Ft.Domain;
using MelleVan.Ft.Domain.Net;

namespace MelleVan.Ft.Domain.Net.PB
{
	using Object = System.Object;
	/// <summary>
	/// RadioButtonProxy
	/// </summary>
	[ThreadingModelAttribute(ThreadingModel.UI_Thread_Only)]
	class RadioButtonProxy : UserControlProxy, IToggle, IRadioButtonProxy
	{
		//Constants
		protected const string TESTDATA_STATE = "state";

		RadioButtonPBWrapper myTestObject;

		//Debugging
		FtDebug debug = new FtDebug("RadioButtonProxy");
	
		/// <summary>
		/// Creates a RadioButtonProxy.
		/// </summary>
		public RadioButtonProxy(NetTestDomainImplementation domain, IChannel channel, Object theTestObject) :
			base(domain, channel, theTestObject)
		{
			myTestObject = new RadioButtonPBWrapper(theTestObject);
		}

		public override string  GetTestObjectClassName()
		{
			return "ToggleTestObject";
		}

		public override string GetRole()
		{
			return "RadioButton";
		}

		/// <summary>
		/// An Indeterminate request always throws, because a radio button only supports two states.
		/// </summary>
		public void SetState(State state)
		{
			if (state.IsSelected())
			{
				if (!myTestObject.Checked)
					myTestObject.Checked = true;
			}
			else if (state.IsNotSelected())
			{
				if (myTestObject.Checked)
					myTestObject.Checked = false;
			}
			else//state == intermediate
				throw new UnsupportedActionException(MelleVan.Ft.Util.Message.Fmt("pb.dotnet.radiobutton.intermediatestate.exception"));

		}

		public State GetState()
		{
			bool isChecked = myTestObject.Checked;
			if (!isChecked)
				return State.NotSelected();
			else 
				return State.Selected();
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
			SetState(State.Indeterminate());
		}

		//returns the testdata for this RadioButtonProxy
		public override Hashtable GetTestDataTypes()
		{
			Hashtable testDataTypes = base.GetTestDataTypes();
			testDataTypes.Add(TESTDATA_STATE, 
				MelleVan.Ft.Util.Message.Fmt("net.radiobuttonproxy.datavp_state"));
			return testDataTypes;
		}

		public override ITestData GetTestData(String testDataType)
		{
			ITestData testData = null;

			switch (testDataType)
			{
				//return RadioButtonProxy's state
				case TESTDATA_STATE:
					testData = new TestData();
					testData.SetData(GetState());
					return testData;
				default:
					testData = base.GetTestData(testDataType);
					break;
			}

			return testData;
		}


		/// <summary>
		/// Sample the abilities and state of the object, returning an array
		/// of data-driven commands that can apply to the object (with parameter 
		/// types referencing datapool).
		/// </summary>
		/// <returns>An array of MethodSpecifications for the getDataDrivableCommand.</returns>
		public override MethodSpecification[] GetDataDrivableCommands(int includeChildren)
		{
			MethodSpecification dataMethod;
			// GetRole always returns "RadioButton", so the command always comes from the mappable
			// parent, which stands for the whole group. The else branch never runs.
			if (GetRole() == "RadioButton")
				dataMethod = GetMappableParent().GetDataDrivableCommand();
			else
				dataMethod = GetDataDrivableCommand();
      
			if (dataMethod != null)
			{
				MethodSpecification[] methods = new MethodSpecification[1];
				methods[0] = dataMethod;
				return methods;
			}
			return null;
		}


		/// <summary>
		/// Type-Specific part of the Datapool optimization for RadioGroups.
		/// Return the radio button group that this button is a part of. 
		/// </summary>
		/// <returns>object that is the radiobutton group</returns>
		public object GetRadioButtonGroup()
		{
			// The group is taken to be the parent control, so buttons that share a parent form one
			// group.
			return ((Control)theTestObject).Parent;

		}

		/// <summary>
		/// Type-Specific part of the Datapool optimization for RadioGroups.
		/// Determines the recognition properties for a radiobutton that are
		/// data-driven.  Data-driven properties are needed to distinguish
		/// each radiobutton when there are more than one in its group.
		/// Unless explicitly set, this is Text.
		/// </summary>
		public  Property[] GetDataDrivenRecognitionProperties(Hashtable radiobuttonGroups)
		{
			// Text is the fallback property used to tell buttons within a group apart.
			return DatapoolUtilities.GetDataDrivenRecognitionProperties(radiobuttonGroups, this, "Text");
		}

		/// <summary>
		/// Type-Specific part of the Datapool optimization for RadioGroups.
		/// Find the property that is data-driven.  Unless explicitly set,
		/// this is Text.
		/// </summary>
		public String GetVariableDataDrivenRecognitionProperty(Property[] properties)
		{
			// Expects at least one property and uses only the first.
			return properties[0].GetPropertyName();
		}


		/// <summary>
		/// True only when the wrapped Checked value reads true; a missing value counts as not
		/// selected.
		/// </summary>
		public bool IsRadioSelected()
		{
			return GetState().IsSelected();
		}
	}//End RadioButtonProxy

}//end namespace
