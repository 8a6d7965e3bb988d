/*
 * Gives SAP GUI buttons their recording and playback behavior on top of the generic component
 * proxy. During recording, ProcessMouseEvent picks a mouse event filter and, for the SPOP-OPTION1
 * button, binds the recorded action to Press. GetProxySAPEventInfo then turns a single recorded
 * SAP command into the method infos to record: it drops some commands and hands
 * Configuration-button presses inside a table control to that table's proxy. Press is the only
 * playback action, and every toggle-style state method throws UnsupportedMethodException.
 */
using System;
using Interop.SAPScripting;

using MelleVan.Ft;
using MelleVan.Ft.Sys;
using MelleVan.Ft.Script;
using MelleVan.Ft.Vp;
using MelleVan.Ft.Vp.Impl;

namespace MelleVan.Ft.Domain.SAP
{
	using Object = System.Object;
	public class SAPGuiButtonProxy : SAPGuiVComponentProxy
	{
		public SAPGuiButtonProxy(SAPTestDomainImplementation domain, IChannel channel, Object theTestObject)
			: base(domain, channel, theTestObject)
		{
		}

		public override string GetTestObjectClassName()
		{
			return "SAPGuiToggleTestObject";
		}

		public override string GetRole()
		{
			return "Button";
		}

		public override void ProcessMouseEvent(IMouseActionInfo action)
		{
			// Only the first event of the action is inspected, and its modifiers decide the
			// SPOP-OPTION1 case below.
			IMouseEventInfo info = action.GetEventInfo(0);

			// The special path needs both the SPOP-OPTION1 name and a modifiers value of exactly
			// 1; any other button or modifier gets filter 6 instead.
			if (GetPropertyInternal(PROPERTY_NAME).Equals("SPOP-OPTION1") && info.GetModifiers() == 1)
			{
				action.SetMouseEventFilter(4);

				// The Press method specification is attached only when the event state is 2, so
				// other states of the same action get filter 4 but no method.
				if ( action.GetEventState() == 2 )
				{
					action.SetActionMethodSpecification( MethodSpecification.ProxyMethod( this, "Press" ) );
				}
			}
			else
			{
				action.SetMouseEventFilter(6);
			}
		}

		public override SAPMethodInfo[] GetProxySAPEventInfo(GuiComponent component, object[] commandArray)
		{
			// if only a single command is executed, then it is from ProcessMouseEvent()
			if ( commandArray.Length == 1 ) {
				// process special button where the do not have a real proxy
				if (GetPropertyInternal(PROPERTY_NAME).Equals("SPOP-OPTION1"))
				{
					// Each command is itself an array whose element 1 holds the method name, which
					// is compared in lower case.
					object[] innerArray = commandArray[0] as object[];
					String method = innerArray[1] as String;
					if (method.ToLower().Equals("press")) {
						// An empty array records nothing for this command, so a press on this
						// button is not recorded through the base path.
						return new SAPMethodInfo[0];
					}
				}

				// Process Configuration Button on Xtra View, provide improved playback
				String tooltip = (String)GetPropertyInternal(PROPERTY_TOOLTIP);
				// Applies only when the tooltip is exactly Configuration and the component's
				// parent is a table control; a null tooltip skips this case.
				if (tooltip != null && tooltip.CompareTo("Configuration") == 0
									 && ((ISapComponentTarget)(GuiComponent) theTestObject).Parent is GuiTableControl )
				{
					object[] innerArray = commandArray[0] as object[];
					String method = innerArray[1] as String;
	
					// Do not perform SetFocus (record as click on caption)
					if (method.ToLower().Equals("setfocus"))
					{
						return new SAPMethodInfo[0];
					}

					if (method.ToLower().Equals("press"))
					{
						GuiTableControl tableControl = ((ISapComponentTarget)(GuiComponent)theTestObject).Parent as GuiTableControl;

						if (tableControl != null )
						{
							// The table control's proxy comes from the domain's proxy map and
							// records the same command array in its own terms.
							SAPGuiTableControlProxy proxy = (SAPGuiTableControlProxy) domain.GetProxyMap().GetProxy(domain, channel, tableControl);

							return proxy.GetProxySAPEventInfo(tableControl, commandArray);
						}
					}
				}
			}
			// Reached for arrays holding more than one command and for every single command that
			// none of the cases above returned for.
			return base.GetProxySAPEventInfo(component, commandArray);
		}

		/// <summary>
		/// Presses the button, as Press steps are recorded.
		/// </summary>
		public virtual void Press()
		{
			Invoke("Press");
		}

		public virtual void SetSelected(bool select)
		{
			// Like every state method below, this throws UnsupportedMethodException naming the
			// object class and the method.
			throw new MelleVan.Ft.UnsupportedMethodException(GetObjectClassName(), "SetSelected");
		}

		public virtual void SetSelected(State select)
		{
			throw new MelleVan.Ft.UnsupportedMethodException(GetObjectClassName(), "SetSelected");
		}
		
		public virtual void ClickToState(MouseModifiers modifiers, State state)
		{
			throw new MelleVan.Ft.UnsupportedMethodException(GetObjectClassName(), "ClickToState");
		}

		public virtual void ClickToState(State state)
		{
			throw new MelleVan.Ft.UnsupportedMethodException(GetObjectClassName(), "ClickToState");
		}

		public virtual void DragToState(MouseModifiers modifiers, State state)
		{
			throw new MelleVan.Ft.UnsupportedMethodException(GetObjectClassName(), "DragToState");
		}

		public virtual void DragToState(State state)
		{
			throw new MelleVan.Ft.UnsupportedMethodException(GetObjectClassName(), "DragToState");
		}

		public virtual void Deselect()
		{
			throw new MelleVan.Ft.UnsupportedMethodException(GetObjectClassName(), "Deselect");
		}

		public virtual State GetState()
		{
			throw new MelleVan.Ft.UnsupportedMethodException(GetObjectClassName(), "GetState");
		}

		public virtual void Indeterminate()
		{
			throw new MelleVan.Ft.UnsupportedMethodException(GetObjectClassName(), "Indeterminate");
		}

		public virtual void SetState(State state)
		{
			throw new MelleVan.Ft.UnsupportedMethodException(GetObjectClassName(), "SetState");
		}
	}
}
