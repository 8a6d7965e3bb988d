/*
 * Exposes the UI Automation RangeValue pattern of the wrapped element as test data, and as typed
 * getters and a setter that subclasses build on. GetTestDataTypes offers the two range data kinds
 * only when the element supports the pattern at that moment. GetTestData then builds either a
 * masked property set of all five range values or a text snapshot of the current value, and passes
 * any other kind to the base class. Each getter and SetValue looks the pattern up again on every
 * call instead of caching it, so each reads live state and throws UnsupportedActionException when
 * the pattern is absent.
 */
using System;
using System.Collections;
using System.Windows.Automation;
using System.Windows;
using MelleVan.Ft;
using MelleVan.Ft.Domain.UIA;
using MelleVan.Ft.Object.Interfaces;
using MelleVan.Ft.Recognition;
using MelleVan.Ft.Script;
using MelleVan.Ft.Sys;
using MelleVan.Ft.Util;
using MelleVan.Ft.Value;
using MelleVan.Ft.Vp.Impl;
using MelleVan.Ft.Vp;
using MelleVan.Ft.Wpf;

namespace MelleVan.Ft.Domain.UIA
{
    using Object = System.Object;
    /// <summary>
    /// The RangeBaseProxy class is the base class for 
    /// proxies supporting the IRangeValue interface. 
    /// </summary>
    public class RangeBaseProxy : ControlWithSubobjectsProxy
    {
        /// <summary>
        /// Keys under which the range data kinds are registered and requested; GetTestData matches
        /// the requested type against them with ordinal string equality.
        /// </summary>
        protected const String TESTDATA_PROPERTIES = "RangeValues";
        protected const String TESTDATA_CURRENT = "Current Value";
        /// <summary>
        /// Localized descriptions paired with the keys in the table that GetTestDataTypes returns;
        /// they are resolved once, when the proxy is constructed.
        /// </summary>
        protected readonly String TESTDATA_PROPERTIES_DESCRIPTION = Message.Fmt("wpf.rangebase.datavp_properties");
        protected readonly String TESTDATA_CURRENT_DESCRIPTION = Message.Fmt("flex.numericstepper.datavp_text");
        
        public RangeBaseProxy(UIATestDomainImplementation domain, Object theTestObject) : base(domain, theTestObject) { }

        /// <summary>
        /// Gets the test data Types.
        /// </summary>
        /// <returns>Hashtable</returns>
        public override System.Collections.Hashtable GetTestDataTypes()
        {
            System.Collections.Hashtable h = base.GetTestDataTypes();
            object o;
            // The pattern object is discarded here; the lookup only decides whether the two range
            // kinds are offered, so a control without the pattern gets the base table unchanged.
            if (myTestObject.TryGetCurrentPattern(RangeValuePattern.Pattern, out o) == true)
            {
                // Hashtable.Add throws ArgumentException if the base table already holds either
                // key.
                h.Add(TESTDATA_PROPERTIES, TESTDATA_PROPERTIES_DESCRIPTION);
                h.Add(TESTDATA_CURRENT, TESTDATA_CURRENT_DESCRIPTION);
            }
            else if (FtDebug.DEBUG)
            {
                debug.debug(String.Concat("RangeValuePattern is not supported by control ", myTestObject.Current.ControlType.ProgrammaticName));
            }
            return h;
        }

        /// <summary>
        /// Gets the test data.
        /// </summary>
        /// <param name="testDataType">test data type</param>
        /// <returns>TestData</returns>
        public override ITestData GetTestData(String testDataType)
        {
            ITestData testData = new TestData();
            if (TESTDATA_PROPERTIES.Equals(testDataType))
            {
                // The set is filled by five separate pattern lookups in a fixed order; if any
                // getter throws, no test data is returned for this kind.
                MaskedPropertySet maskedProperties = new MaskedPropertySet();
                maskedProperties.AddProperty("Maximum", GetMaximum(), false);
                maskedProperties.AddProperty("Minimum", GetMinimum(), false);
                maskedProperties.AddProperty("LargeChange", GetLargeChange(), false);
                maskedProperties.AddProperty("SmallChange", GetSmallChange(), false);
                maskedProperties.AddProperty("Value", GetValue(), false);
                testData.SetData(maskedProperties);
                return testData;
            }
            else if (TESTDATA_CURRENT.Equals(testDataType))
            {
                // Concatenating the double with an empty string formats it with the current
                // culture, for example 2.5 becomes "2.5" where the decimal separator is a dot.
                testData = new TestDataText(((Double)GetValue())+"");
                return testData;
            }
            // Any data type other than the two range keys is handled by the base proxy.
            return base.GetTestData(testDataType);
        }

        /// <summary>
        /// Returns the pattern's IsReadOnly flag; like the getters below, it throws
        /// UnsupportedActionException instead of returning a default when the pattern is missing.
        /// </summary>
        public virtual Boolean IsReadOnly()
        {
            object o;
            if (myTestObject.TryGetCurrentPattern(RangeValuePattern.Pattern, out o))
            {
                return ((RangeValuePattern)o).Current.IsReadOnly; 
            }
            throw new UnsupportedActionException("Cannot get maximum range for : " + myTestObject.Current.ControlType.ProgrammaticName);
        }

        /// <summary>
        /// Both the "Current Value" text and the "Value" entry of the RangeValues set come from
        /// this getter.
        /// </summary>
        public virtual Double GetValue(){
            object o;
            if (myTestObject.TryGetCurrentPattern(RangeValuePattern.Pattern, out o))
            {
                return ((RangeValuePattern)o).Current.Value; 
            }
            throw new UnsupportedActionException("Cannot get Value for : " + myTestObject.Current.ControlType.ProgrammaticName);
        }

        /// <summary>
        /// The enabled check runs before the pattern lookup, so a disabled control yields
        /// UnableToPerformActionException even if it also lacks the pattern. No bounds check is
        /// made here; the slider's ClickTo and Drag compare against GetMinimum and GetMaximum
        /// before calling this.
        /// </summary>
        public virtual void SetValue(Double value)
        {
            if (!IsEnabled())
            {
                throw new UnableToPerformActionException(
                    Message.Fmt("win.combobox.disabled"));
            }

            object o;
            if (myTestObject.TryGetCurrentPattern(RangeValuePattern.Pattern, out o))
            {
                ((RangeValuePattern)o).SetValue(value);
                // Returning right after the set keeps control from reaching the unsupported-action
                // exception below.
                return;
            }
            throw new UnsupportedActionException("Cannot set Value for : " + myTestObject.Current.ControlType.ProgrammaticName);
        }

        /// <summary>
        /// SmallChange and LargeChange are read here only to fill the RangeValues property set.
        /// </summary>
        public virtual Double GetSmallChange()
        {
            object o;
            if (myTestObject.TryGetCurrentPattern(RangeValuePattern.Pattern, out o))
            {
                return ((RangeValuePattern)o).Current.SmallChange;
            }
            throw new UnsupportedActionException("Cannot get SmallChange for : " + myTestObject.Current.ControlType.ProgrammaticName);
        }

        public virtual Double GetLargeChange()
        {
            object o;
            if (myTestObject.TryGetCurrentPattern(RangeValuePattern.Pattern, out o))
            {
                return ((RangeValuePattern)o).Current.LargeChange;
            }
            throw new UnsupportedActionException("Cannot get LargeChange for : " + myTestObject.Current.ControlType.ProgrammaticName);
        }

        /// <summary>
        /// Maximum and Minimum also bound the positions that the slider's ClickTo and Drag accept.
        /// </summary>
        public virtual Double GetMaximum()
        {
            object o;
            if (myTestObject.TryGetCurrentPattern(RangeValuePattern.Pattern, out o))
            {
                return ((RangeValuePattern)o).Current.Maximum;
            }
            throw new UnsupportedActionException("Cannot get Maximum range for : " + myTestObject.Current.ControlType.ProgrammaticName);
        }

        public virtual Double GetMinimum()
        {

            object o;
            if (myTestObject.TryGetCurrentPattern(RangeValuePattern.Pattern, out o))
            {
                return ((RangeValuePattern)o).Current.Minimum;
            }
            throw new UnsupportedActionException("Cannot get Minimum range for : " + myTestObject.Current.ControlType.ProgrammaticName);
        }
    }
}
