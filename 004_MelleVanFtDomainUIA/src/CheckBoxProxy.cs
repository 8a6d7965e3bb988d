/*
 * Proxy for check boxes that builds on toggle-button state handling to replay and record clicks as
 * state changes. Replay goes through ClickToState, which readies the control and then clicks until
 * the target State is reached; DragToState is refused. Recording starts in ProcessMouseEvent,
 * which routes a mouse action by its event state. A single click ending on the control reaches
 * ProcessPostUpMouseEvent, which turns a plain click into clickToState with the state read after
 * the click. Inside a data grid cell, the enclosing grid's proxy is offered as the nested proxy.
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
using System.Drawing;
using DrawingPoint = System.Drawing.Point;

namespace MelleVan.Ft.Domain.UIA  {
	public class CheckBoxProxy:ToggleButtonProxy,IToggleGUI,INestedControl {

		public CheckBoxProxy(UIATestDomainImplementation domain,object theTestObject):base(domain, theTestObject) 
		{				
		}

		public override string GetRole()
		{
			return "CheckBox";
		}

		public override string GetTestObjectClassName() 
		{
			return "ToggleGUITestObject";
		}
        /// <summary>
        /// A null state throws before any UI work. GetObjectReadyForAction runs first so the toggle
        /// acts on a prepared control, and passing modifiers makes toggleState use mouse clicks
        /// rather than the toggle pattern.
        /// </summary>
        public void ClickToState(MouseModifiers modifiers, State state)
        {
            if (FtDebug.DEBUG)
            {
                debug.debug("click to state : " + state);
            }
            if (state == null)
            {
              
                throw new UnableToPerformActionException(Message.Fmt("net.control.invalid_state",state));
                
            }  
                GetObjectReadyForAction();
                toggleState(getToggleState(state), modifiers);
            
        }
		public void ClickToState(State state)
        {
			ClickToState(MouseModifiers.Left(),state);
		}
        public void DragToState(MouseModifiers modifiers, State state)
        {
			throw new UnsupportedMethodException(this.GetType().Name, "DragToState(MouseModifiers modifiers, State state)");
		}
        public void DragToState(State state)
        {
			DragToState(MouseModifiers.Left(),state);
		}

		/// <summary>
		/// Records the current state as a datapool reference, so a data-driven replay supplies the
		/// state to ClickToState.
		/// </summary>
		public override MethodSpecification GetDataDrivableCommand() 
		{
			State checked_custom = GetState();
			return MethodSpecification.ProxyMethod(this, "ClickToState", new object[] {
				                                                                               MethodSpecification.DatapoolRef(checked_custom)
			                                                                               });
		}
        protected ArrayList GetStateActionArgs(DrawingPoint point)
        {
            ArrayList args = new ArrayList();
            State customchecked = GetState();
            args.Add(customchecked);
            return args;
        }
        
        
        

		/// <summary>
		/// currentMethod is cleared first so ProcessPostUpMouseEvent can tell whether a drag or
		/// multi-click step has set it.
		/// </summary>
		public override void ProcessMouseEvent(IMouseActionInfo action) 
		{
			currentMethod = null;
			int numberEvents = action.GetEventCount();
			int lastEventIndex = numberEvents - 1;
			IMouseEventInfo firstEvent = action.GetEventInfo(0);
			IMouseEventInfo lastEvent = action.GetEventInfo(lastEventIndex);
            
			int modifiers = lastEvent.GetModifiers();
			
			// When the last event's modifier value is exactly 4, the routing below is skipped and
			// the whole action goes to the base class.
			if(modifiers == 4){
				base.ProcessMouseEvent(action);
				return;
			}
			var point1= new DrawingPoint(firstEvent.GetX(), firstEvent.GetY());
			var point2 = new DrawingPoint(lastEvent.GetX(), lastEvent.GetY());
            switch (action.GetEventState())
            {
                case MouseEventState.DOWN:
                    // A DOWN with more than one click falls out of the switch, and nothing is
                    // recorded.
                    if (action.GetClickCount() == 1)
                    {
                            ProcessPreDownMouseEvent(action);
                        return;
                        
                   }
                        break;
                    
                   
            
                case MouseEventState.UP:
                    // Single non-drag clicks are left to the CLICK event; this branch only handles
                    // multi-clicks and drags.
                    if (action.GetClickCount() != 1 || action.IsDrag())
                    {
                        ProcessPreUpMouseEvent(action);
                    }
                        return;
                case MouseEventState.CLICK:
                    // The click is recorded only when it ends inside the control; point2 is the
                    // position of the last event.
                    if (action.GetClickCount() == 1 && IsPointInObject(point2) )
                    {
                        ProcessPostUpMouseEvent(action);
                    }
                    return;
               
                case MouseEventState.HOVER:
                    ProcessHoverMouseEvent(action);
                    break;
            }

          
        }

        protected virtual void ProcessPostUpMouseEvent(IMouseActionInfo action)
        {
            ArrayList args = null;

            int numberEvents = action.GetEventCount();
            int lastEventIndex = numberEvents - 1;
            IMouseEventInfo firstEvent = action.GetEventInfo(0);
            IMouseEventInfo lastEvent = action.GetEventInfo(lastEventIndex);
            int modifiers = lastEvent.GetModifiers();

            var point1 = new DrawingPoint(firstEvent.GetX(), firstEvent.GetY());
            var point2 = new DrawingPoint(lastEvent.GetX(), lastEvent.GetY());
            int clickCount = action.GetClickCount();

            if (action.IsDrag() && clickCount == 1)
            {
                SetDrag(action, modifiers, point1, point2);
            }
            if (clickCount > 1)
            {
                SetMultiClickAction(action, clickCount, modifiers, action.IsDrag(),
                    point1, point2);
            }

            // When neither SetDrag nor SetMultiClickAction chose a method, or one chose plain
            // click, the action becomes clickToState with the state read now, after the click. For
            // example, a click that leaves the box checked records clickToState with the Selected
            // state.
            if (currentMethod == null
                               || this.currentMethod.Equals("click"))
            {
                args = GetStateActionArgs(point1);

                currentMethod = "clickToState";
            }
            
           
            // currentMethod is non-null here on every path, so the specification is always set,
            // with preDownState as its flags.
            if (currentMethod != null)
            {
             SetMethodSpecification(action, currentMethod, args, preDownState);
            }  
            
            
        }

        

        public ProxyTestObject UseNestedProxyForControl()
        {
            AutomationElement dataGridCell = null;
            AutomationElement datagrid = null;

            dataGridCell = UIAHelper.IsContainedInDataGridCell(myTestObject);
            if (dataGridCell != null)
            {
                datagrid = UIAHelper.IsContainedInDataGrid(dataGridCell);
                return GetMappableProxy(datagrid);
            }
            return null;
        }

    }
}
