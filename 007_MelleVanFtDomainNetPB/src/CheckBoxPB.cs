using System;
using System.Collections;
using System.Windows.Forms;
using System.Drawing;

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
	/// CheckBoxProxy is a proxy-object used for PowerClass recordings
	/// in the .NET domain.
	/// All actions are recorded on this object, and method requests are 
	/// sent via the channel to the TestObject.
	/// </summary>
	[ThreadingModelAttribute(ThreadingModel.UI_Thread_Only)]
	public class CheckBoxPB : UserControlProxy, IToggleGUI
	{
		//These are used in clickMethod determination
		private const int SINGLE_CLICK = 1;
		private const int DOUBLE_CLICK = 2;

		//Constants
		protected const string TESTDATA_STATE = "state";
		
		CheckBoxPBWrapper myTestObject;
		//initState is use to captured the initial state
		//of this checkbox when the 1st mouse event was
		//received but could not be decoded.
		//After the receiptt of another checkbox event,	
		//we could possibly then decided that a dragToState
		//was an appropriateMethod
		protected State initState = null;

		/// <summary>
		/// Creates a CheckBoxProxy for .NET PowerClasses.
		/// </summary>
		public CheckBoxPB(NetTestDomainImplementation domain, IChannel channel, Object theTestObject) :
			base(domain, channel, theTestObject)
		{
			myTestObject = new CheckBoxPBWrapper(theTestObject);
		}

		/// <summary>
		/// The point argument is ignored; the only argument recorded is the state at the time of
		/// the call.
		/// </summary>
		protected ArrayList GetStateActionArgs(Point point)
		{
			ArrayList args = new ArrayList();
			State state = this.GetState();
			args.Add(state);
			return args;
		}

		public override string GetRole()
		{
			return "CheckBox";
		}

		public override string  GetTestObjectClassName()
		{
			return "ToggleGUITestObject";
		}
		
		/// <summary>
		/// Method: void clickToState(State)
		/// Clicks the checkbox if its current state is different from state.
		/// If the state requested is Selected, the checkbox is checked.
		/// If the state requested is NotSelected, the checkbox is cleared.
		/// If the state requested is Indeterminate, an exception is thrown.
		/// </summary>
		public void ClickToState(State state)
		{
			ClickToState(MouseModifiers.Left(), state);
		}

		/// <summary>
		/// Method: void clickToState(MouseModifiers, State)
		/// Clicks the checkbox if its current state is different from state.
		/// If the state requested is Selected, the checkbox is checked.
		/// If the state requested is NotSelected, the checkbox is cleared.
		/// If the state requested is Indeterminate, an exception is thrown.
		/// </summary>
		public void ClickToState(MouseModifiers modifiers, State state)
		{
			// A null state is rejected, and so is Indeterminate unless the wrapped control reports
			// ThreeState; on a three-state box Indeterminate is accepted.
			if (state == null || (!myTestObject.ThreeState && state.IsIndeterminate()))
				throw new UnableToPerformActionException(MelleVan.Ft.Util.Message.Fmt("net.control.invalid_state", state));

			// The control is readied before the current state is read, so the click count is based
			// on the state at the moment of the action.
			GetObjectReadyForAction();

			// When the checkbox already shows the requested state, two clicks are sent so it
			// cycles away and back, leaving the recorded click visible on replay without changing
			// the final state.
			bool needsTwo = this.GetState().Equals(state);

			//Click or Double-Click on the object
			int clickCount = needsTwo ? DOUBLE_CLICK : SINGLE_CLICK;
			// The click goes to the screen-space centre of the control; the count is 2 when the
			// state already matches and 1 otherwise.
			SetClickToStateOperator.SetArgs(clickCount, PointToScreen(this.GetCenterPoint()), modifiers, false);
		}

		public void DragToState(MouseModifiers modifiers, State state)
		{
			// Unlike ClickToState, Indeterminate is refused here even for a three-state checkbox.
			if (state == null || state.IsIndeterminate())
				throw new UnableToPerformActionException(MelleVan.Ft.Util.Message.Fmt("net.control.invalid_state", state));

			bool needsTwo = this.GetState().Equals(state);
			
			// The drag runs on the channel side: the exception hands over a runnable that performs
			// one drag, or drag, hover and drag when the state already matches.
			throw new ChannelSwitchException(new DragToStateRunnable(needsTwo, modifiers, this));
		}

		public void DragToState(State state)
		{
			DragToState(MouseModifiers.Left(), state);
		}

		public void Deselect()
		{
			SetState(State.NotSelected());
		}

		public State GetState()
		{
			// With ThreeState on, any CheckState other than Checked or Unchecked maps to
			// Indeterminate. With it off, only the Checked flag is read.
			if (myTestObject.ThreeState)
			{
				switch (myTestObject.CheckState)
				{
					case CheckState.Checked:
						return State.Selected();
					case CheckState.Unchecked:
						return State.NotSelected();
					default:
						return State.Indeterminate();
				}
			}
			else
			{
				if (myTestObject.Checked)
					return State.Selected();
				else
					return State.NotSelected();
			}
		}

		public void Indeterminate()
		{
			SetState(State.Indeterminate());
		}

		public void Select()
		{
			SetState(State.Selected());
		}

		public void SetState(State state)
		{
			if (myTestObject.ThreeState)
			{
				if (state.IsSelected())
					myTestObject.CheckState = CheckState.Checked;
				else if (state.IsNotSelected())
					myTestObject.CheckState = CheckState.Unchecked;
				else
					myTestObject.CheckState = CheckState.Indeterminate;
			}
			else
			{
				// In two-state mode, an Indeterminate request and a request matching the current
				// state both leave the control unchanged.
				if (state.IsSelected() && !myTestObject.Checked)
					myTestObject.Checked = true;
				//else is IndeterminateState's error OR we had the same state
				else if (state.IsNotSelected() && myTestObject.Checked)
					myTestObject.Checked = false;
			}
		}
		#region Command Decoding Methods

		protected void ProcessPostUpMouseEvent(IMouseActionInfo action)
		{
			ArrayList args = null;
			// Index of the last event in the action; the first event is taken as the mouse-down
			// and the last as the mouse-up.
			int eventCount = action.GetEventCount() - 1;
			IMouseEventInfo mouseDownEvent = action.GetEventInfo(0);
			IMouseEventInfo mouseUpEvent = action.GetEventInfo(eventCount);
			int modifiers = mouseUpEvent.GetModifiers();

			Point downPoint = new Point(mouseDownEvent.GetX(),
				mouseDownEvent.GetY());
			Point upPoint = new Point(mouseUpEvent.GetX(),
				mouseUpEvent.GetY());

			State endState = GetState();
			int clickCount = action.GetClickCount();
			//check for a drag.
			if (action.IsDrag())
			{
				args = SetDrag(action, modifiers, downPoint, upPoint);

				//Now test whether dragToState is REALLY needed
				if (!GetState().Equals(initState))
				{
					args = GetStateActionArgs(downPoint);
					currentMethod = "dragToState";
				}
			}
			//check for click
			if (currentMethod == null || currentMethod.Equals("click"))
			{
				args = GetStateActionArgs(downPoint);
				currentMethod = "clickToState";
			}

			if (currentMethod != null)
				//Set State parameter
				SetMethodSpecification(action, currentMethod, args, 
					preDownState);

		}

		protected override void ProcessPreUpMouseEvent(IMouseActionInfo action)
		{
			ObjectProxy.debug.Verbose(
				this.GetType().FullName+".ProcessPreUpMouseEvent()");
			ArrayList args = null;
			int eventCount = action.GetEventCount() - 1;
			IMouseEventInfo mouseDownEvent = action.GetEventInfo(0);
			IMouseEventInfo mouseUpEvent = action.GetEventInfo(eventCount);
			int modifiers = mouseUpEvent.GetModifiers();

			Point downPoint = new Point(mouseDownEvent.GetX(),
				mouseDownEvent.GetY());
			Point upPoint = new Point(mouseUpEvent.GetX(),
				mouseUpEvent.GetY());

			State endState = GetState();

			int clickCount = action.GetClickCount();
			//Check for a nClick or nClickDrag
			if (clickCount > 2 ||
				(action.IsDrag() && clickCount > 1))
			{
				ObjectProxy.debug.Verbose("Recording NClick or NClickDrag");
			}

			//check for double-click
			else if (clickCount == DOUBLE_CLICK && !action.IsDrag())
			{
				if (clickArgs == null)
					clickArgs = GetActionArgs(downPoint);
				//argtypes for doubleclick is just the modifier
				args = SetClickArgs(modifiers);
				currentMethod = "doubleClick";
			}

			//check for a drag.
			else if (action.IsDrag())
			{
				args = SetDrag(action, modifiers, downPoint, upPoint);

			}

			if (currentMethod != null)
				//Set State parameter
			SetMethodSpecification(action, currentMethod, args, 
				preDownState);
		}

		protected override void ProcessPreDownMouseEvent(IMouseActionInfo action)
		{
			IMouseEventInfo mouseDownEvent = action.GetEventInfo(0);
			int eventCount = action.GetEventCount() - 1;
			IMouseEventInfo mouseUpEvent = action.GetEventInfo(eventCount);

			Point downPoint = new Point(mouseDownEvent.GetX(),
				mouseDownEvent.GetY());

			clickArgs = GetActionArgs(downPoint);

			ArrayList args = SetClickArgs(mouseUpEvent.GetModifiers());

			// Each mouse-down fills initState, the baseline that the drag test compares against.
			initState = GetState();
			preDownState = GetScriptCommandFlags();
			currentMethod = "click";
			SetMethodSpecification(action, currentMethod, args, 
				preDownState);
		}
		#endregion
		/// <summary>
		/// Decodes recorded events into test script methods.
		/// </summary>
		public override void ProcessMouseEvent(IMouseActionInfo action)
		{
			// The method is cleared for every event, so each phase below decides its own recording
			// from scratch.
			currentMethod = null;
			int eventCount = action.GetEventCount() - 1;
			IMouseEventInfo mouseDownEvent = action.GetEventInfo(0);
			IMouseEventInfo mouseUpEvent = action.GetEventInfo(eventCount);

			Point downPoint = new Point(mouseDownEvent.GetX(),
				mouseDownEvent.GetY());

			Point upPoint = new Point(mouseUpEvent.GetX(),
				mouseUpEvent.GetY());

			///Process each display element depending on the event type
			switch (action.GetEventState())
			{
				case MouseEventState.MOUSE_DOWN:
					// A single press is recorded as "click" at once. POST_UP then upgrades it to
					// clickToState, but only when the release falls inside the control.
					if (action.GetClickCount() == SINGLE_CLICK)
						ProcessPreDownMouseEvent(action);
					break;

				case MouseEventState.MOUSE_UP:
					// Single clicks without a drag are left to POST_UP; only multi-clicks and
					// drags are decoded on the up event.
					if (action.GetClickCount() != SINGLE_CLICK || action.IsDrag())
						ProcessPreUpMouseEvent(action);
					break;

				case MouseEventState.POST_UP:
					if (action.GetClickCount() == SINGLE_CLICK && IsPointInObject(upPoint))
						ProcessPostUpMouseEvent(action);
					break;

				case MouseEventState.HOVER:
					ProcessHoverMouseEvent(action);
					break;
				case (MouseEventState.MOUSE_UP|MouseEventState.MOUSE_DOWN):
					//Nothing to do for these events
					break;
			}
		}//end ProcessMouseEvent()

		public override Hashtable GetTestDataTypes()
		{
			Hashtable testDataTypes = base.GetTestDataTypes();
			testDataTypes.Add(TESTDATA_STATE,
				MelleVan.Ft.Util.Message.Fmt("net.checkboxproxy.datavp_state"));
			return testDataTypes;
		}

		public override ITestData GetTestData(String testDataType)
		{
			ITestData testData = null;

			switch (testDataType)
			{
					//return checkboxproxy's state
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
		/// Data-driven replay always uses ClickToState with the current state as a datapool
		/// reference.
		/// </summary>
		public override MethodSpecification GetDataDrivableCommand()
		{
			State state = GetState();
			return MethodSpecification.ProxyMethod(this, 
				"ClickToState", 
				new object[] { MethodSpecification.DatapoolRef(state) });
		}
		private class DragToStateRunnable : ChannelRunnable
		{
			private bool needTwo;
			private MouseModifiers modifiers;
			private ProxyTestObject Proxy;

			/// <summary>
			/// Static, so these debug channels are shared by all runnables.
			/// </summary>
			static FtDebug debugChannel = new FtDebug("channel");
			static FtDebug debugProxy = new FtDebug("proxy");

			public DragToStateRunnable(bool needTwo, MouseModifiers modifiers, ProxyTestObject Proxy)
			{
				this.needTwo = needTwo;
				this.modifiers = modifiers;
				this.Proxy = Proxy;
			}

			public override Object Send()
			{ 
				if(FtDebug.DEBUG)
				{
					debugChannel.Debug("CheckBoxProxy running DragToStateRunnable");
					debugProxy.Debug("CheckBoxProxy running DragToStateRunnable");
				}
				Proxy.GetChannel().Send(new DragRunnable(modifiers, Proxy));
				if (needTwo)	//delay between Hover and Drag causes timeout issues on IE6 Win98
				{
					Proxy.GetChannel().Send(new HoverRunnable(Proxy));
					Proxy.GetChannel().Send(new DragRunnable(modifiers, Proxy));
				} 
				return null; 
			}

			private class DragRunnable : ChannelRunnable
			{
				MouseModifiers modifiers;
				ProxyTestObject Proxy;

				public DragRunnable(MouseModifiers modifiers, ProxyTestObject Proxy)
				{
					this.modifiers = modifiers;
					this.Proxy = Proxy;
				}

				public override Object Send()
				{ 
					((ControlProxy)Proxy).Drag(modifiers);
					return null; 
				}
			}

			private class HoverRunnable : ChannelRunnable
			{
				ProxyTestObject Proxy;

				public HoverRunnable(ProxyTestObject Proxy)
				{
					this.Proxy = Proxy;
				}

				public override Object Send()
				{ 
					((ControlProxy)Proxy).Hover(0.05);
					return null; 
				}
			}
		}

	} //end class
}//end namespace
