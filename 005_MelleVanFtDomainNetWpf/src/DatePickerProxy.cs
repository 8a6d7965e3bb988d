using System;
using MelleVan.Ft;
using MelleVan.Ft.Sys;
using MelleVan.Ft.Util;
using MelleVan.Ft.Domain;
using MelleVan.Ft.Domain.Net.Wpf;
using MelleVan.Ft.Script;
using MelleVan.Ft.Value;
using MelleVan.Ft.Vp;
using MelleVan.Ft.Vp.Impl;
using System.Collections;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Automation.Peers;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Shapes;

namespace MelleVan.Ft.Domain.Net.Wpf
{
    using Object = System.Object;
    using Button = System.Windows.Controls.Button;
    using Size = System.Windows.Size;
    /// <summary>
    ///DatePickerProxy - This proxy represents a DatePicker of the target.
    /// </summary>
    [ThreadingModel(ThreadingModel.APARTMENT)]
    class DatePickerProxy : ControlWithSubobjectsProxy
    {
        DatePicker myTestObject;
        /// <summary>
        /// GetText writes and SetText parses this exact pattern. Changing it on one side breaks
        /// replay of values recorded with the other.
        /// </summary>
        private const string dpDateFormatString = "MM/dd/yyyy HH:mm:ss";

        /// <summary>
        /// Constructs a DatePickerProxy, called from NetTestDomainImplementation
        /// </summary>
        public DatePickerProxy(NetTestDomainImplementation domain, IChannel channel, Object theTestObject)
            : base(domain, channel, theTestObject)
        {
            myTestObject = (DatePicker)theTestObject;

        }

        /// <summary>
        /// Gets the object's role.
        /// </summary>
        /// <returns>This proxy's role description</returns>
        public override string GetRole()
        {
            return "Calendar";
        }

        /// <summary>
        /// Gets action args
        /// </summary>
        /// <param name="pt">Point around which we want to get action args.
        /// </param>
        /// <returns>List of MethodSpecification needed for replaying a particular action.
        /// </returns>
        protected override System.Collections.ArrayList GetActionArgs(System.Drawing.Point pt)
        {
             ArrayList actionArgs = new ArrayList();

            // The hit test result is discarded, so this always returns an empty list.
            Point ptScreen = ((Visual)theTestObject).PointFromScreen(new Point(pt.X, pt.Y));
            VisualTreeHelper.HitTest((Visual) theTestObject, ptScreen);
            
            return actionArgs;     
       
        }

        /// <summary>
        /// Gets the bounding rectangle of the dropdown button
        /// </summary>
        /// <returns>Rectangle object</returns>
        private System.Drawing.Rectangle GetDropDownButtonRectangle()
        {
            // Assumes the template contains a Button descendant; the cast and peer are built from
            // it.
            Visual buttonVisual = WpfUtil.GetDescendantByType ( myTestObject, typeof(Button));
            ButtonAutomationPeer buttonPeer = new ButtonAutomationPeer ((Button)( buttonVisual));
            return WpfConverter.GetNetRectangle(buttonPeer.GetBoundingRectangle());
        }

        /// <summary>
        /// Performs default click action on a datepicker.           
        /// </summary>
        /// <param name="modifiers">MouseModifiers defines what keys to press while action.
        /// For example it could be Alt - Ctrl = Shift, etc.
        /// Data type: MelleVan.Ft.Script.MouseModifiers </param>
        public override void Click(MelleVan.Ft.Script.MouseModifiers modifiers)
        {
            
            base.Click(modifiers, GetDatePickerCenterPoint());
        }

        /// <summary>
        /// Performs a click action on the visual using default modifer Left click. 
        /// </summary>
        /// <param name="pt">Point is where left click action should be performed
        /// Data type: MelleVan.Ft.Value.Point
        ///</param>
        public override void Click(DPoint pt)
        {
            base.Click(MouseModifiers.Left(), pt);
        }

        protected virtual System.Drawing.Point GetDatePickerCenterPoint()
        {
            // Returned unchanged when the picker has no TextBox automation child.
            System.Drawing.Point centerPoint = new System.Drawing.Point(1, 1);

            DatePickerAutomationPeer autoPeer = new DatePickerAutomationPeer(this.myTestObject);

            List<AutomationPeer> children = autoPeer.GetChildren();
            

            if (children != null)
            {
                foreach (AutomationPeer peer in children)
                {
                    if (peer is TextBoxAutomationPeer)
                    {
                        Rect textboxRect = peer.GetBoundingRectangle();

                        Rect datePickerRect = autoPeer.GetBoundingRectangle();

                        // The button area is taken as the width left over to the right of the text
                        // box, at full picker height.
                        Size sizeForButtonRect = new Size(datePickerRect.Width - textboxRect.Width, datePickerRect.Height);

                        Rect buttonRect = new Rect (textboxRect.TopRight,sizeForButtonRect );

                        
                        // Relative to the picker. For a picker 120 wide and 22 high with a 96-wide
                        // text box, the button is 24 wide and its centre is (96+12, 11) = (108,
                        // 11).
                        Point centerPointInWPF = new Point((int)(textboxRect.Width + (buttonRect.Width / 2)), (int)((buttonRect.Height / 2)));

                        centerPoint = WpfConverter.GetNetPoint(centerPointInWPF);
                        break;
                    }

                }
            }

            return centerPoint;
        }



        public override System.Collections.Hashtable GetTestDataTypes()
        {
            Hashtable htDataTypes = new HashtableEx();
            htDataTypes.Add("selectedDate", TESTDATA_SELECTED_DESCRIPTION);
            return htDataTypes;
        }

        public override ITestData GetTestData(string testDataType)
        {
            ITestData testData = null;
            switch (testDataType)
            {
                case "selectedDate":
                    // The raw Text is used here, not the fixed format that GetText produces.
                    string text = ((DatePicker)theTestObject).Text;
                    testData = new TestDataText(text);
                    break;

                default:
                    testData = base.GetTestData(testDataType);
                    break;
            }
            return testData;
        }


        /// <summary>
        /// Gets the appropriate test object class name for the proxy.
        /// </summary>
        /// <returns></returns>
        public override string GetTestObjectClassName()
        {
            return "TextGuiSubitemTestObject";  // so Require will not appear in script.
        }


        /// <summary>
        /// Gets the current state of the calendar.
        /// </summary>
        /// <returns>string format of the calendar state.</returns>
        /// 
        public String GetText()
        {

            DatePicker dp = (DatePicker)theTestObject;
            try
            {
                // Casting a null SelectedDate throws; the catch then returns the raw Text.
                DateTime d = (DateTime)dp.SelectedDate;
                String ret = d.ToString(dpDateFormatString);
                return ret;
            }
            catch (Exception)
            {
                return dp.Text;
            }
        }

        /// <summary>
        /// Performs the setting of the calendar state.
        /// </summary>
        /// <param name="text">Data type: String.</param>
        public void SetText(string text)
        {
            try
            {
                // A null provider parses with the current culture. Any text that does not fit the
                // pattern is assigned to Text instead, so the picker does its own parsing.
                DateTime date = DateTime.ParseExact(text, dpDateFormatString, null);
                ((DatePicker)theTestObject).SelectedDate = date;
            }
            catch (Exception)
            {
                ((DatePicker)theTestObject).Text = text;
            }
        }

        /// <summary>
        /// Gets the method spec of the datapool command for the supplied named directive
        /// </summary>
        /// <returns>A MethodSpecification for inclusion in a Command object</returns>
        public override MethodSpecification GetDataDrivableCommand()
        {
            // The current value becomes the datapool default, and replay calls SetText with each
            // datapool value.
            return MethodSpecification.ProxyMethod(this, "SetText",
                new object[] { MethodSpecification.DatapoolRef(GetText()) });
        }
       
    }
}
