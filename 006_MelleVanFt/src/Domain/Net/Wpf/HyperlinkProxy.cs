/*
 * Maps a WPF Hyperlink as a "Link" test object and records a mouse press on it as a plain "click"
 * call. ProcessMouseEvent acts only on the pre-down state and ignores down and up.
 * ProcessPreDownMouseEvent stores the click arguments and command flags in fields, builds the
 * final argument list from those fields plus the last event's modifiers, and writes a proxy method
 * specification back onto the action. GetActionArgs must run before SetClickArgs, because
 * SetDownPointArgs copies whatever clickArgs holds at that moment.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Windows;
using System.Windows.Controls;


using MelleVan.Ft;
using MelleVan.Ft.Domain;
using MelleVan.Ft.Domain.Net;
using MelleVan.Ft.Util;
using MelleVan.Ft.Script;
using MelleVan.Ft.Sys;
using MelleVan.Ft.Value;


namespace MelleVan.Ft.Domain.Net.Wpf
{
	using Object = System.Object;
	/// <summary>
	/// Summary description for HyperlinkProxy.
	/// </summary>
    /// 
    [ThreadingModel(ThreadingModel.RenderThread)]
    public class HyperlinkProxy : SpanProxy
    {
        // Mouse Event Handling: pre-actions
		protected ScriptCommandFlags preDownState;
        /// <summary>
        /// Filled during pre-down processing and copied by SetDownPointArgs; while it is still
        /// null, the copy is an empty list.
        /// </summary>
        protected ArrayList clickArgs;
       
        public HyperlinkProxy(NetTestDomainImplementation domain, IChannel channel, object theTestObject) : base(domain, channel, theTestObject) 
        {
        }	

		
		/// <summary>
		/// Reported role for hyperlinks, which are also always mapped.
		/// </summary>
		public override string GetRole() {
			return "Link";
		}

		public override bool ShouldBeMapped() {
			return true;
		}

         public virtual Object GetChildAtPoint( DPoint pt) {
			return null;
		}

        protected ArrayList GetActionArgs(System.Drawing.Point point)
        {
            // A HyperLink does not have any information inside it
            return new ArrayList();
        }

		public override void ProcessMouseEvent(IMouseActionInfo action) 
		{
			if (FtDebug.DEBUG)
				ObjectProxy.debug.Verbose("Process Mouse Event: event="+action.GetEventState());


			// Only pre-down builds the recorded action, so a click is captured before the press
			// itself is delivered.
			switch (action.GetEventState()) {
				case (int)IMouseActionDomainConstants.EVENTSTATE_PRE_DOWN:
					ProcessPreDownMouseEvent(action);
					break;
				case (int)IMouseActionDomainConstants.EVENTSTATE_DOWN:
					break;
				case (int)IMouseActionDomainConstants.EVENTSTATE_UP:
					break;
			}
		}
		public override ScriptCommandFlags GetScriptCommandFlags() 
		{
			return new ScriptCommandFlags(0);
		}

		
		/// <summary>
		/// Builds a fresh copy so that inserting modifiers later does not change clickArgs itself.
		/// </summary>
		protected virtual System.Collections.ArrayList SetDownPointArgs() 
		{
			System.Collections.ArrayList args = null;
			int len = 0;
			if (clickArgs != null) {
				len = clickArgs.Count;
			}
			args = new System.Collections.ArrayList(len);
			for (int i = 0; i < len; i++) 
				args.Add(clickArgs[i]);
			return args;
		}
		protected System.Collections.ArrayList SetClickArgs(int modifiers) 
        {
			System.Collections.ArrayList args = SetDownPointArgs();
			// Modifier values 0 and 1 add nothing; for example, modifiers 2 yields the list
			// [MouseModifiers(2)] in front of the (empty) click arguments.
			if (modifiers != 0 && modifiers != 1) 
				args.Insert(0,new MouseModifiers(modifiers));
			return args;
		}
        protected virtual void SetMethodSpecification(IMouseActionInfo action, string method,
				System.Collections.ArrayList args, ScriptCommandFlags flags) 
        {
			int len = 0;
			if (args != null) 
				len = args.Count;
			// Copies the list into an object array, which is the form
			// MethodSpecification.ProxyMethod takes.
			object[] argsArray = new object[len];
			for (int i = 0; i < len; i++) 
				argsArray[i] = args[i];
			action.SetActionMethodSpecification (MethodSpecification.ProxyMethod(this, method, argsArray, flags));
		}
        protected virtual void ProcessPreDownMouseEvent(IMouseActionInfo action)
		{
				IMouseEventInfo firstEvent = action.GetEventInfo(0);
				// The point comes from the first event, but modifiers come from the last, so keys
				// held down when the button is released are the ones recorded.
				int lastIndex = action.GetEventCount()-1;
				IMouseEventInfo lastEvent = action.GetEventInfo(lastIndex);
	
				// This next line uses 0 for the first event, because streams always have MOUSEMOVE as
				// their first event. If we ever supported non-recorded (hard-coded) streams,
				// we could be in trouble here.
                System.Drawing.Point pt = new System.Drawing.Point(firstEvent.GetX(), firstEvent.GetY());
                clickArgs = GetActionArgs(pt);
				// Always zero flags here, because GetScriptCommandFlags returns
				// ScriptCommandFlags(0).
				preDownState = GetScriptCommandFlags();
				SetMethodSpecification(action, "click", 
						SetClickArgs(lastEvent.GetModifiers()), preDownState);
		}
    }
}
