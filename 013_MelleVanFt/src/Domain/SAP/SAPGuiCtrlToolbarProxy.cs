/*
 * Wraps an SAP GUI toolbar control for the test runtime, building on the shell proxy it extends.
 * It adds one read-only property, the button count, to the base shell properties. It answers one
 * kind of test data, "list", by reading that count and then asking the control for each button's
 * text by zero-based position. Every other property name and test data type is passed to the base
 * proxy. The public toolbar methods pass their argument unchanged to a control call of the same
 * name and cast the reply to the declared return type.
 */
using MelleVan.Ft.Domain.RTHost;
using MelleVan.Ft.Domain.SAP.GuiInterfaces;
using MelleVan.Ft.Sys;
using System.Collections;

namespace MelleVan.Ft.Domain.SAP
{
    public class SAPGuiCtrlToolbarProxy : SAPGuiShellProxy
    {
        /// <summary>
        /// Serves as the key in the property table and as the name sent to the control when the
        /// count is read.
        /// </summary>
        protected const string PROPERTY_BUTTONCOUNT = "ButtonCount";

        protected const string TESTDATA_LIST = "list";
        protected readonly string TESTDATA_LIST_DESCRIPTION = MelleVan.Ft.Util.Message.Fmt("sap.control.datavp_list");

        public SAPGuiCtrlToolbarProxy(SAPTestDomainImplementation domain, IChannel channel, object theTestObject)
            : base(domain, channel, theTestObject)
        { }

        public override bool ShouldBeMapped() { return true; }

        public override string GetTestObjectClassName()
        {
            return "SAPGuiCtrlToolbarTestObject";
        }

        public override string GetRole()
        {
            return "ToolBar";
        }

        public override Hashtable GetProperties()
        {
            Hashtable Properties = base.GetProperties();

            // Hashtable.Add throws if the base table already holds a ButtonCount key, so the base
            // set must not contain it.
            Properties.Add(PROPERTY_BUTTONCOUNT, this.GetPropertyInternal(PROPERTY_BUTTONCOUNT));

            return Properties;
        }

        public override object GetProperty(string propertyName)
        {
            if (propertyName == PROPERTY_BUTTONCOUNT)
            {
                return this.ConvertProperty(this.Submit(PROPERTY_BUTTONCOUNT, "getproperty", null));
            }
            return base.GetProperty(propertyName);
        }

        public override void SetProperty(string propertyName, object propertyValue)
        {
            switch (propertyName)
            {
                case PROPERTY_BUTTONCOUNT:
                    // The count is read-only, so any attempt to set it throws with the object
                    // class and property name. Every other name goes to the base setter.
                    throw new PropertyAccessException(this.GetObjectClassName() + "." + propertyName);
            }

            base.SetProperty(propertyName, propertyValue);
        }

        public override Hashtable GetTestDataTypes()
        {
            Hashtable TestDataTypes = new HashtableEx();

            TestDataTypes.Add(TESTDATA_LIST, this.TESTDATA_LIST_DESCRIPTION);

            return TestDataTypes;
        }

        /// <summary>
        /// list: the text of each button, by position.
        /// </summary>
        public override MelleVan.Ft.Vp.ITestData GetTestData(string testDataType)
        {
            if (testDataType == TESTDATA_LIST)
            {
                object count = this.GetPropertyInternal(PROPERTY_BUTTONCOUNT);
                // A null count gives an empty list. Otherwise the value must be a boxed int, or
                // the cast throws. With a count of 3, positions 0, 1 and 2 are queried.
                object[] texts = new object[count == null ? 0 : (int)count];
                for (int i = 0; i < texts.Length; i++)
                {
                    texts[i] = this.Submit("GetButtonText", "method", new object[] { i });
                }
                // The texts keep button order, so element i is the text of the button at position
                // i.
                return new MelleVan.Ft.Vp.Impl.TestDataList(new MelleVan.Ft.Vp.Impl.TestDataElementList(texts));
            }
            return base.GetTestData(testDataType);
        }

        // The toolbar's own calls, passed on to the SAP toolbar control by name; buttons by id or
        // by position.
        public void PressButton(string id) { this.Invoke("PressButton", null, new object[] { id }); }
        public void PressContextButton(string id) { this.Invoke("PressContextButton", null, new object[] { id }); }
        public void SelectMenuItem(string id) { this.Invoke("SelectMenuItem", null, new object[] { id }); }
        public void SelectMenuItemByText(string text) { this.Invoke("SelectMenuItemByText", null, new object[] { text }); }
        public string GetMenuItemIdFromPosition(int pos) { return (string)this.Invoke("GetMenuItemIdFromPosition", null, new object[] { pos }); }
        public string GetButtonId(int pos) { return (string)this.Invoke("GetButtonId", null, new object[] { pos }); }
        public string GetButtonText(int pos) { return (string)this.Invoke("GetButtonText", null, new object[] { pos }); }
        public string GetButtonType(int pos) { return (string)this.Invoke("GetButtonType", null, new object[] { pos }); }
        public string GetButtonTooltip(int pos) { return (string)this.Invoke("GetButtonTooltip", null, new object[] { pos }); }
        public string GetButtonIcon(int pos) { return (string)this.Invoke("GetButtonIcon", null, new object[] { pos }); }
        /// <summary>
        /// These two unbox the reply, so a null result throws instead of reading as false.
        /// </summary>
        public bool GetButtonEnabled(int pos) { return (bool)this.Invoke("GetButtonEnabled", null, new object[] { pos }); }
        public bool GetButtonChecked(int pos) { return (bool)this.Invoke("GetButtonChecked", null, new object[] { pos }); }
    }
}
