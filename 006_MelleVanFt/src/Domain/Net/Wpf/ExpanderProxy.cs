/*
 * Records and replays expanding and collapsing a WPF Expander, reporting the role "ToggleButton".
 * Single-click pre-down events snapshot the expanded state in preDownItemState. The matching
 * post-up event compares that snapshot with the current state and, only if it changed, records
 * setState with an Expand or Collapse action. SetState replays this by toggling IsExpanded, and
 * the state is also exposed as test data text.
 */
using System;
using System.Collections;

using System.Windows;
using System.Windows.Controls;

using MelleVan.Ft.Domain;
using MelleVan.Ft.Domain.Net;
using MelleVan.Ft.Script;
using MelleVan.Ft.Sys;
using MelleVan.Ft.Util;
using MelleVan.Ft.Value;
using MelleVan.Ft.Vp;
using MelleVan.Ft.Vp.Impl;

using ACCESS=System.Windows.Automation;


namespace MelleVan.Ft.Domain.Net.Wpf
{
    using Object = System.Object;
    [ThreadingModelAttribute(ThreadingModel.SingleThreaded)]
    public class ExpanderProxy : HeaderedContentControlProxy
    {
        /// <summary>
        /// EXPAND and COLLAPSE mirror Expander.IsExpanded. NONE is only the value before the first
        /// pre-down snapshot.
        /// </summary>
        enum ItemState
        {
            EXPAND,
            COLLAPSE,
            NONE
        };

        /// <summary>
        /// Event-state codes compared against IMouseActionInfo.GetEventState().
        /// </summary>
        const int PRE_DOWN = 1;
        const int POST_UP = 4;

        ItemState preDownItemState = ItemState.NONE;


        public ExpanderProxy(NetTestDomainImplementation domain, IChannel channel, Object theTestObject)
                            : base(domain, channel, theTestObject)
        {
        }

        public override string GetRole()
        {
            return "ToggleButton";
        }

        /// <summary>
        /// Pre-down and post-up events with a click count other than one are neither handled here
        /// nor passed to the base class. Every other event state goes to the base.
        /// </summary>
        public override void ProcessMouseEvent(IMouseActionInfo action)
        {
            if (action.GetEventState() == PRE_DOWN) {
                if (action.GetClickCount() == 1) {
                    ProcessPreDownMouseEvent(action);
                }
            }
            else if (action.GetEventState() == POST_UP) {
                if (action.GetClickCount() == 1) {
                    ProcessPostUpMouseEvent(action);
                }
            }
            else {
                base.ProcessMouseEvent(action);
            }
        }

        /// <summary>
        /// Override to save information if necessary at predown
        /// </summary>
        /// <param name="action">information about the event such as point,
        /// and modifiers</param>
        protected override void ProcessPreDownMouseEvent(IMouseActionInfo action)
        {
            // The snapshot is taken before the base handler runs, so the post-up comparison sees
            // the state the click started from.
            preDownItemState = this.IsExpanded() ? ItemState.EXPAND : ItemState.COLLAPSE;
            base.ProcessPreDownMouseEvent(action);
        }

        /// <summary>
        /// Override to record postup gestures
        /// </summary>
        /// <param name="action">information about the event such as point,
        /// and modifiers</param>
        protected virtual void ProcessPostUpMouseEvent(IMouseActionInfo action)
        {
            // check the item state, and if it's different send method with Action as a parameter
            preDownState = GetScriptCommandFlags();
            ItemState state = this.IsExpanded() ? ItemState.EXPAND : ItemState.COLLAPSE;
            // An unchanged state records nothing, so a click that doesn't toggle the expander
            // leaves no script line.
            if (state != preDownItemState)
            {
                currentMethod = "setState";
                ArrayList argList = new ArrayList();
                // The recorded action names the state reached, not the one left, so ending
                // collapsed records Collapse().
                Script.Action argValue = (ItemState.COLLAPSE == state) ? Script.Action.Collapse() : Script.Action.Expand();
                argList.Add(argValue);
                preDownState = GetScriptCommandFlags();
                SetMethodSpecification(action, currentMethod, argList, preDownState);
            }
        }
    
        public bool IsExpanded()
        {
            // Throws InvalidCastException if the wrapped object is not an Expander.
            Expander myTestObject = (Expander)this.theTestObject;
            return myTestObject.IsExpanded;
        }

        public void SetState(Script.Action action)
        {
            // state can be 'expand' or 'collapse'
            bool isExpanded = this.IsExpanded();
            // Acts only when the requested state differs from the current one, so replaying Expand
            // on an open expander does nothing. Any action for which IsExpand() is false counts as
            // collapse.
            if ((action.IsExpand() && !isExpanded) || (!action.IsExpand() && isExpanded))
            {
                Expander myTestObject = (Expander)this.theTestObject;
                myTestObject.IsExpanded = !isExpanded;  // toggle current state
            }
        }

        public override Hashtable GetTestDataTypes()
        {
            Hashtable dataTypes = base.GetTestDataTypes();
            // Hashtable.Add throws ArgumentException if the base table already holds
            // TESTDATA_STATE.
            dataTypes.Add(TESTDATA_STATE, TESTDATA_STATE_DESCRIPTION);
            return dataTypes;
        }

        public override ITestData GetTestData(string testDataType)
        {
            ITestData testData = null;

            switch (testDataType)
            {
                case TESTDATA_STATE:
                    string state = null;
                    // The text comes from message keys, so the recorded value depends on the
                    // message resources in use.
                    state = IsExpanded() ? Message.Fmt("wpf.expander.state_expanded") :
                                            Message.Fmt("wpf.expander.state_collapsed");
                    
                    testData = new TestDataText(state);
                    break;
                default:
                    testData = base.GetTestData(testDataType);
                    break;
            }

            return testData;
        }
    }
}
