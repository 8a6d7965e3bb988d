/*
 * Exposes a UI Automation edit element to the test framework through its ValuePattern: the text is
 * read for verification data and written during playback. An editable field also offers a
 * data-driven SetText command seeded with its current text. Every pattern access goes through
 * myTestObject, set in the constructor. Automation failures are logged rather than thrown, so
 * reads fall back to an empty string and writes are skipped.
 */
using System;
using System.Collections;
using System.Windows.Automation;
using System.Windows.Automation.Provider;
using MelleVan.Ft.Domain.UIA;
using MelleVan.Ft.Object.Interfaces;
using MelleVan.Ft.Util;
using MelleVan.Ft.Vp;
using MelleVan.Ft.Vp.Impl;

namespace MelleVan.Ft.Domain.UIA
{
	using Object = System.Object;
	public class EditProxy : AutomationElementProxy, IText
	{
		public EditProxy(UIATestDomainImplementation domain, Object theTestObject): base (domain, theTestObject)
		{
			// The cast throws InvalidCastException if the object is not an AutomationElement, so
			// this proxy can only wrap automation elements.
			myTestObject = (AutomationElement) theTestObject;
		}
		
		public override string GetRole() 
		{			
			return "Text";
		}
		
		public override string GetTestObjectClassName() 
		{	
			return "TextGuiSubitemTestObject"; 
		}
		
		public override bool ShouldBeMapped() 
		{
			return true;
		}

		public override Hashtable GetTestDataTypes() {
            Hashtable testTypes = base.GetTestDataTypes();
         
            // Password boxes are left out of the offered types so their contents are not captured
            // as verification data; GetTestData itself still answers the text type if asked.
            if(!myTestObject.Current.ClassName.Equals("PasswordBox"))
            {
                testTypes.Add(TESTDATA_TEXT, TESTDATA_TEXT_DESCRIPTION);
            }
            return testTypes;
		}		

		public override ITestData GetTestData(string testDataType) {
			ITestData td = null;
			switch (testDataType)
			{
				case TESTDATA_TEXT:
					td = new TestDataText(GetText());
					break;
				default:
					td = base.GetTestData(testDataType);
					break;
			}
			return td;
		}
		
		private bool IsEditable()
		{
			bool isEditable = false;
		    ValuePattern pattern = AutomationHelper.GetControlPattern(myTestObject, ValuePattern.Pattern) as ValuePattern;
			if(pattern != null)
	   		{
	   			try 
	   			{
               		// If the element becomes unavailable between fetching the pattern and reading
               		// it, the InvalidOperationException is logged and the field counts as not
               		// editable.
               		isEditable = !pattern.Current.IsReadOnly;
	   			}
	   			catch ( System.InvalidOperationException ioe )				        
                {
	            	debug1.Error(ioe.Message);
                }
            }
            return isEditable;
		}
		
		protected override void AddDataDrivableCommands(ProxyTestObject proxy, ArrayList commands, int includeChildren)
		{
			base.AddDataDrivableCommands(proxy, (ArrayList) commands, includeChildren);
		}

		public override MelleVan.Ft.Sys.MethodSpecification GetDataDrivableCommand() 
		{
	        // Read-only fields and fields without a ValuePattern return null, so no data-driven
	        // command is offered for them.
	        if( !IsEditable()) 
		  	{
				return null;		
		  	}
	        else
	        {
		        // The datapool reference is built from the text shown now, so the generated
		        // SetText call starts from the field's present value.
		        return MelleVan.Ft.Sys.MethodSpecification.ProxyMethod(this, "SetText", new object[] { MelleVan.Ft.Sys.MethodSpecification.DatapoolRef(GetText()) });
	        }
		}

		public string GetText()
	   	{
	   		string text = string.Empty;

    		ValuePattern pattern = AutomationHelper.GetControlPattern(myTestObject, ValuePattern.Pattern) as ValuePattern;
			if(pattern != null)
     		{
	   			try 
	   			{
               		text = pattern.Current.Value;
	   			}
	   			catch ( System.InvalidOperationException ioe )				        
	            {
	            	debug1.Error(ioe.Message);
	            }	
            }            
            return text;
	   	}
			
		public void SetText(string text)
		{
			// The click happens before the pattern lookup, so even when no ValuePattern exists or
			// SetValue fails, the field has been clicked and only an error is logged.
			this.Click();
	   		ValuePattern pattern = AutomationHelper.GetControlPattern(myTestObject, ValuePattern.Pattern) as ValuePattern;
			if(pattern != null)
     		{
	   			try 
	   			{
               		pattern.SetValue(text);
	   			}
	   			catch ( System.InvalidOperationException ioe )		        
	            {
	            	debug1.Error(ioe.Message);
	            }	
            } 
            else
            {
            	debug1.Error("ValuePattern null for Edit Control");
            }
		}		
	}
}
