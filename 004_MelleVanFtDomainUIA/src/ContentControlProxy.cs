/*
 * Exposes the text of content controls through test data, the Text property and the descriptive
 * name. All three read UI Automation text from the element. Test data uses the concatenated text,
 * while the Text property and the descriptive name use only the first text part from
 * GetContentData, which subclasses may override. These controls always report that they should be
 * mapped.
 */
using System;
using System.Windows.Automation;
using System.Collections;
using MelleVan.Ft.Sys;
using MelleVan.Ft.Vp;
using System.Windows;
using MelleVan.Ft.Vp.Impl;
using MelleVan.Ft.Domain;
using System.Windows.Threading;
using MelleVan.Ft.Script;
using MelleVan.Ft.Object.Interfaces;

using Point = System.Drawing.Point;
using MelleVan.Ft.Util;

namespace MelleVan.Ft.Domain.UIA
{
    /// <summary>
    /// Inspired from  Silverlight and XALAN
    /// </summary>
    [ThreadingModel(ThreadingModel.STA)]
    public class ContentControlProxy : AutomationElementProxy  
    {
        protected const string TESTDATA_TEXT_CONTENT = "textcontent";
        /// <summary>
        /// Resolved through Message.Fmt once per instance, when the instance is constructed.
        /// </summary>
        protected readonly string TESTDATA_TEXT_CONTENT_DESCRIPTION = Message.Fmt("wpf.contentcontrol.datavp_textcontent");
        protected const string TEXTPROPERTY = "Text";

        public ContentControlProxy(UIATestDomainImplementation domain, object theTestObject)
            : base(domain, theTestObject)
        {
				if(FtDebug.DEBUG){					
					debug.debug("Content control proxy:" + this.myTestObject.Current.ControlType.ProgrammaticName);
				}            
		}

        public override bool ShouldBeMapped()
        {
		    return true;
        }

		/// <summary>
		/// Always returns an empty string and ignores the element; subclasses can override it.
		/// </summary>
		protected virtual string GetTextContent(object element) {
			string result = string.Empty;
			return result;
		}
		
        public override Hashtable GetTestDataTypes()
        {
			if(FtDebug.DEBUG){
					debug.debug("Content Control, GetTestDataTypes");
			}
            // Hashtable.Add throws if the base table already holds TESTDATA_TEXT, so the base must
            // not register that key.
            Hashtable types = base.GetTestDataTypes();
            types.Add(TESTDATA_TEXT, TESTDATA_TEXT_DESCRIPTION);
            return types;
        }
        
        public override ITestData GetTestData(String testDataType) {
			if(FtDebug.DEBUG){
					debug.debug("Content Control, GetTestData : " + testDataType);
			}
			ITestData data = null;
			switch (testDataType) {
			case TESTDATA_TEXT:
				// Concatenates all text under the element, unlike the Text property, which takes
				// only the first part.
				string result = UIAHelper.GetConcatenatedTextData(myTestObject );
				data = new TestDataText(result);
				break;
			default:
				data = base.GetTestData(testDataType);
				break;
			}
			if(FtDebug.DEBUG){
					debug.debug("Content Control, GetTestData2 : " + data);
			}

			return data;
        }
        
        /// <summary>
        /// textOnly only affects the debug output; the result is the element's text parts as
        /// UIAHelper returns them.
        /// </summary>
        protected virtual string[] GetContentData(bool textOnly) {
            if(FtDebug.DEBUG){
                    debug.debug("ContentControl, get content data:" + textOnly);
            }
            return UIAHelper.GetTextData(myTestObject);
        }

        /// <summary>
        /// Takes only the first text part. Returns an empty string when GetContentData has no entries.
        /// </summary>
        protected string GetContentDataInStringFormat(bool textOnly) {
            string[] contentData = GetContentData(textOnly);
            return (contentData != null && contentData.Length > 0) ? contentData[0] : string.Empty;
        }

        public override object GetProperty(String propertyName)
        {
            object result = null;
            switch (propertyName)
            {
            case TEXTPROPERTY:
                result = GetContentDataInStringFormat(true);
                break;
            default:
                result = base.GetProperty(propertyName);
                break;
            }
            return result;
        }

        

        /// <summary>
        /// Uses the first text part when it has non-whitespace content, passed to
        /// ProxyUtilities.GetIdentifier with 128 as its second argument. Blank or missing text
        /// falls back to the base name.
        /// </summary>
        public override String GetDescriptiveName()
        {
			if(FtDebug.DEBUG){
					debug.debug("Content control, getdescriptivename");
			}
			string tmpResult = null;
			string result = null;
			object[] textDataArr = GetContentData(true);
			if (textDataArr != null && textDataArr.Length > 0) {
				tmpResult = textDataArr[0].ToString();
			}
			if (tmpResult == null || tmpResult.Trim().Length == 0) {
				result = base.GetDescriptiveName();
			} else {
				result = ProxyUtilities.GetIdentifier(tmpResult, 128);
			}
			if(FtDebug.DEBUG){
					debug.debug("Content control, getdescriptivename2 : " + result);
			}
            return result;

        }
  
    }
}
