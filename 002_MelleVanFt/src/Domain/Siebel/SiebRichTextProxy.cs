using System;

using MelleVan.Ft;
using MelleVan.Ft.Vp;
using MelleVan.Ft.Vp.Impl;
using MelleVan.Ft.Sys;

namespace MelleVan.Ft.Domain.Siebel
{
	using Object = System.Object;
	/// <summary>
	/// This is a wrapper for rich text that is a visualization/picture of data
	/// </summary>
	public class SiebRichTextProxy : SiebelObjectProxy
	{
		
		/// <summary>
		/// This single data-method row maps the Text property to the visible-text verification
		/// point.
		/// </summary>
		protected static string[,] m_defaultTextDataMethods =
			{{"Text", "Text", TESTDATA_TEXT, "Visible Text", "0"}};

		static SiebRichTextProxy()
		{
		}

		/// <summary>	Constructor
		/// </summary>
		/// <param name="theObject"></param>
		public SiebRichTextProxy(SiebelTestDomainImplementation domain, IChannel channel, Object theObject) : 
			base(domain, channel, theObject)
		{
			Log("SiebRichTextProxy created:" + this.GetObjectClassName());
		}

		/// <summary>	Returns the test object wrapper script class name.
		/// </summary>
		public override String GetTestObjectClassName() { return SIEBRICHTEXTOBJECT_CLASSNAME; }

		/// <summary>	Returns the role of this proxy.
		/// </summary>
		public override String GetRole() { return MelleVan.Ft.Sys.StandardRole.Text; }

		/// <summary>Returns whether the object is enabled, i.e. Siebel's property 'IsEnabled' <br></br>
		/// </summary>
		/// <remarks>override</remarks>
		public override bool IsEnabled()
		{
			// The cast throws if IsEnabled is missing or not a bool.
			return (bool)GetProperty("IsEnabled");
		}
		/// <summary>
		/// Returns whether the object is showing
		/// </summary>
		/// <remarks>override</remarks>
		public override bool IsShowing()
		{
			return true;
		}

		public override MelleVan.Ft.Sys.MethodSpecification GetDataDrivableCommand()
		{
			string text = GetProperty("Text") as string;
			// A null Text is replaced by an empty string, so the datapool reference always has a
			// string value.
			if (text == null) text = "";
			return MethodSpecification.ProxyMethod(this, "SetText", new object[]{MethodSpecification.DatapoolRef(text)});
		}

		#region text methods
		/// <summary>
		/// Sets the specified text
		/// </summary>
		/// <param name="Text">
		/// The text to be set in the control
		/// </param>
		/// <exception cref="MelleVan.Ft.Domain.Siebel.SiebelItemNotFoundException">
		/// The specified text is not available. Most likely cause will be that the specified text
		/// is incorrect, or is not a editable control.
		/// </exception>
		public void SetText(String Text)
		{
			// Return if testobject is not present
			SiebelWrapperObject testObj = theTestObject as SiebelWrapperObject;
			if (testObj == null) 
			{
				Log("SiebRichText::SetText testObj is null. returning");
				return;
			}
			string testMethod = testObj.ODS;
			string[] args = {Text};
			// No validity check is made; the text goes directly to Siebel's SetText.
			Submit(testMethod, "SetText", args);
		}
		#endregion

		static object[] m_properties = new object[]
		{
			CLASS_NAME,
			REPOSITORY_NAME,
			"UIName", 
			"IsEnabled", 
			"IsRequired",
			"Text"
		};
		
		protected override object[] GetPropertyNames() { return m_properties; }
		protected override string[,] GetDataMethods() { return m_defaultTextDataMethods; }
	}
}
