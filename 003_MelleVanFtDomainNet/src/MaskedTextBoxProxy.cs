using System;
using System.Windows.Forms;
using MelleVan.Ft.Domain;
using MelleVan.Ft.Object.Interfaces;
using MelleVan.Ft.Object.Interfaces.Net;
using MelleVan.Ft.Vp;
using MelleVan.Ft.Vp.Impl;

namespace MelleVan.Ft.Domain.Net
{
	using Object = System.Object;
	/// <summary>
	/// The NET domain proxy for System.Windows.Forms.MaskedTextBox.
	/// </summary>
	[ThreadingModelAttribute(ThreadingModel.Both)]	
    public class MaskedTextBoxProxy : TextBoxBaseProxy
	{
        /// <summary>
        /// Hides the base field so the MaskedTextBox members can be reached without a cast.
        /// </summary>
        protected System.Windows.Forms.MaskedTextBox myTestObject;
    
        /// <summary>
		/// Constructs an instance of MaskedTextBoxProxy communicates in domain 
		/// with .NET MaskedTextBox class in agent app process through shared connection.
		/// </summary>
		/// <param name="domain">Proxy domain instance.</param>
        public MaskedTextBoxProxy(NetTestDomainImplementation domain, IChannel channel, Object theTestObject) : base (domain, channel, theTestObject)
        {
            myTestObject = (System.Windows.Forms.MaskedTextBox) theTestObject;
        }

        public override string GetRole()
        {
            return "Text";
        }
		

		/// <summary>
		/// Extract and return data from the given GUI element.  If the data type is not 
		/// supported null is returned.
		/// </summary>
		public override ITestData GetTestData(string testDataType)
		{
			ITestData tTestData = null;
            // Only "selectedText" and "text" are handled. Any other type returns null and is not
            // passed to the base class.
            switch (testDataType)
            {
                case "selectedText":
                    tTestData = new TestDataText(myTestObject.SelectedText);
                    break;
                case "text":
                    // Text reflects the control's TextMaskFormat, so whether literals and prompt
                    // characters appear depends on that setting.
                    tTestData = new TestDataText(myTestObject.Text);
                    break;              
            }
			return tTestData;
		}

  	}
}
