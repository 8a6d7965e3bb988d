/*
 * Wraps a UI Automation document element as a test proxy with the "Document" role that is included
 * in generated object maps and exposes its text through the ValuePattern. GetText reads the
 * current value, and that value backs both the text test data and the datapool argument. SetText
 * clicks the element and then writes through the same pattern. IsEditable controls data-driving,
 * so a read-only document, or one without the pattern, gets no data-drivable command. Pattern
 * failures are logged and turned into default results instead of being thrown.
 */
using System;

using System.Collections;
using System.Windows.Automation;
using MelleVan.Ft.Script;

using MelleVan.Ft.Sys;
using MelleVan.Ft.Util;
using MelleVan.Ft.Vp;
using MelleVan.Ft.Vp.Impl;
using RATIONAL = MelleVan.Ft.Script;
using RFT = MelleVan.Ft.Object.Interfaces;

namespace MelleVan.Ft.Domain.UIA
{
    using Object = System.Object;
    public class DocumentProxy : AutomationElementProxy, RFT.IText
    {
        /// <summary>
        /// The element is also kept as myTestObject through a cast to AutomationElement, so an
        /// argument of any other type fails here with an InvalidCastException.
        /// </summary>
        public DocumentProxy(UIATestDomainImplementation domain, Object theTestObject) :
            base(domain, theTestObject)
        {
            myTestObject = (AutomationElement)theTestObject;
        }

        public override string GetRole()
        {
            return "Document";
        }

        /// <summary>
        /// Gets the test object class name for this proxy.
        /// </summary>
        /// <returns>The test object class name.</returns>
        public override string GetTestObjectClassName()
        {
            return "TextGuiSubitemTestObject";
        }

        /**
         * This should be overriden by subclasses to return true
         * for those ProxyTestObjects that should be part of a generated object map
         * by default, eg., only return true for TreeProxy, ButtonProxy etc,,
         * and not for those worker ProxyTestObject like MenuPopupProxy,TreeItemProxy which are meant to
         * be used for handling test actions.
         */
        public override bool ShouldBeMapped()
        {
            return true;
        }

        /// <summary>
        /// Adds to the inherited table instead of replacing it, so the base data types stay
        /// available next to the text entry.
        /// </summary>
        public override Hashtable GetTestDataTypes()
        {
            Hashtable dataTypes = base.GetTestDataTypes();
            dataTypes.Add(TESTDATA_TEXT, TESTDATA_TEXT_DESCRIPTION);
            return dataTypes;
        }

        /// <summary>
        /// Only the text type is answered here, from GetText; any other key goes to the base proxy.
        /// </summary>
        public override ITestData GetTestData(string testDataType)
        {
            ITestData data = null;
            switch (testDataType)
            {
                case TESTDATA_TEXT:
                    data = new TestDataText(GetText());
                    break;
                default:
                    data = base.GetTestData(testDataType);
                    break;
            }

            return data;
        }

        /// <summary>
        /// Returns false when the element has no ValuePattern and also when reading IsReadOnly
        /// throws InvalidOperationException, so an unknown state counts as not editable.
        /// </summary>
        private bool IsEditable()
        {
            
            bool bIsEditable = false;
            ValuePattern valuePattern = AutomationHelper.GetControlPattern(myTestObject, ValuePattern.Pattern)
                as ValuePattern;

            if (valuePattern != null)
            {
                try
                {
                    bIsEditable = !valuePattern.Current.IsReadOnly;
                }
                catch (InvalidOperationException e)
                {
                    debug1.Error(e.Message);
                }
            }

            return bIsEditable;
        }

        protected override void AddDataDrivableCommands(ProxyTestObject proxy, ArrayList commands, int includeChildren)
        {

            base.AddDataDrivableCommands(proxy, (ArrayList)commands, includeChildren);
        }

        /// <summary>
        /// Builds a SetText call whose argument is a datapool reference seeded with the current
        /// text. It returns null for documents that are not editable, so no datapool command is
        /// generated for them.
        /// </summary>
        public override MethodSpecification GetDataDrivableCommand()
        {
            if (!IsEditable())
            {
                return null;
            }

            return MethodSpecification.ProxyMethod(this, "SetText", new Object[] { MethodSpecification.DatapoolRef(GetText()) });
        }

        /// <summary>
        /// Yields the empty string, not null, when there is no ValuePattern or when reading the
        /// value throws InvalidOperationException.
        /// </summary>
        public string GetText()
        {
            string value = string.Empty;
            ValuePattern valuePattern = AutomationHelper.GetControlPattern(myTestObject, ValuePattern.Pattern)
                as ValuePattern;

            if (valuePattern != null)
            {
                try
                {
                    value = valuePattern.Current.Value;
                }
                catch (InvalidOperationException e)
                {
                    debug1.Error(e.Message);
                }
            }

            return value;
            
        }

        /// <summary>
        /// The element is clicked before the value is written. A missing pattern or a failing
        /// SetValue is only logged, so the method returns without telling the caller that the text
        /// was not set.
        /// </summary>
        public void SetText(string text)
        {
            Click();
            ValuePattern valuePattern = AutomationHelper.GetControlPattern(myTestObject, ValuePattern.Pattern)
               as ValuePattern;


            if (valuePattern != null)
            {
                try
                {
                    valuePattern.SetValue(text);
                }
                catch (InvalidOperationException e)
                {
                    debug1.Error(e.Message);
                }
            }
            else
            {
                debug1.Error("ValuePattern null for Document Control");
            }

        }
    }
}
