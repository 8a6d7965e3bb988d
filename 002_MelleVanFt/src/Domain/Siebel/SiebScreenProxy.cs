using System;

using MelleVan.Ft;
using MelleVan.Ft.Vp;
using MelleVan.Ft.Vp.Impl;
using MelleVan.Ft.Sys;
using MelleVan.Ft.Domain;
using MelleVan.Ft.Log;
using MelleVan.Ft.Script;

namespace MelleVan.Ft.Domain.Siebel
{
	using Object = System.Object;
	/// <summary>
	/// This is a proxy for the entire Siebel application window. This object supports getting
	///     and setting the properties and executing behavior of the entire Siebel application window.
	///     There is one instance of SiebelScreen per Siebel domain
	/// </summary>
	public class SiebScreenProxy : SiebelObjectProxy
	{
		/// <summary>
		/// These are the only properties exposed for the screen.
		/// </summary>
		static object[] m_properties = new object[]
		{
			"ClassName",
			"RepositoryName",
			"UIName"
		};
		
		public SiebScreenProxy(SiebelTestDomainImplementation domain, IChannel channel, Object theObject) : 
			base(domain, channel, theObject)
		{
			Log("SiebScreenProxy created:" + this.GetObjectClassName());
		}

		/// <summary>	Returns the test object proxy script class name.
		/// </summary>
		public override String GetTestObjectClassName() { return SIEBSCREENOBJECT_CLASSNAME; }

		/// <summary>Returns whether the object is enabled, i.e. Siebel's property 'IsEnabled' <br></br>
		/// </summary>
		/// <remarks>override</remarks>
		public override bool IsEnabled()
		{
			return true;
		}

		/// <summary>
		/// Returns whether the object is showing
		/// </summary>
		/// <remarks>override</remarks>
		public override bool IsShowing()
		{
			return true;
		}

		#region screen methods
		/// <summary>
		/// Returns the number of objects for a specified class name in the active application window.
		///     GetClassCount is not recursive.
		/// </summary>
		/// <param name="ClassName">
		/// The name of the class in the object repository
		/// </param>
		/// <returns>
		/// Number of objects with the specified class name in the active application window
		/// </returns>
		public Int32 GetClassCount(String ClassName)
		{
			// Return if testobject is not present
			SiebelWrapperObject testObj = theTestObject as SiebelWrapperObject;
			if (testObj == null) 
			{
				Log("SiebScreen::GetClassCount testObj is null. returning");
				// -1 marks a missing test object or a null result, and can't be told apart from a
				// real count.
				return -1;
			}
			string testMethod = testObj.ODS;
			string[] args = {ClassName};
			object returnValue = Submit(testMethod, "GetClassCount", args);

			if (returnValue == null)
			{
				return -1;
			}
			// The unboxing cast requires Siebel to return an int; another numeric type throws.
			return (int)returnValue;
		}

		/// <summary>
		/// Returns the repository name of the object at the specified index with the given
		///     repository class name
		/// </summary>
		/// <param name="ClassName">
		/// The name of the class in the object repository
		/// </param>
		/// <param name="Index">
		/// Index of the object.
		/// </param>
		/// <returns>
		/// Repository name of the object
		/// </returns>
		public String GetRepositoryNameByIndex(String ClassName, Int32 Index)
		{
			// Return if testobject is not present
			SiebelWrapperObject testObj = theTestObject as SiebelWrapperObject;
			if (testObj == null) 
			{
				Log("SiebScreen::GetRepositoryNameByIndex testObj is null. returning");
				return null;
			}
			string testMethod = testObj.ODS;
			object[] args = {ClassName, Index};
			// The string cast happens before the null check, so a non-string result throws.
			object returnValue = (string) Submit(testMethod, "GetRepositoryNameByIndex", args);

			if (returnValue == null)
			{
				return null;
			}
			return (string)returnValue;
		}

		/// <summary>
		/// Returns the repository name, given the class name and user interface (UI) item name.
		///     For example, if the A01 - Account List Applet is used in the active application
		///     window, then passing a ClassName value of "CSSFrameList" and a UIName of
		///     "Account" returns a value of "s_1_1", the repository name for the A01 - Account
		///     List Applet.
		/// </summary>
		/// <param name="ClassName">
		/// Class name of the object
		/// </param>
		/// <param name="UIName">
		/// The name of the object as seen in the UI
		/// </param>
		/// <returns>
		/// Repository name of the object having the specified class name and UIName
		/// </returns>
		public String GetRepositoryName(String ClassName, String UIName)
		{
			// Return if testobject is not present
			SiebelWrapperObject testObj = theTestObject as SiebelWrapperObject;
			if (testObj == null) 
			{
				Log("SiebScreen::GetRepositoryName testObj is null. returning");
				return null;
			}
			string testMethod = testObj.ODS;
			string[] args = {ClassName, UIName};
			// A non-string result throws on the cast, and a null result passes through as null.
			object returnValue = (string) Submit(testMethod, "GetRepositoryName", args);

			if (returnValue == null)
			{
				return null;
			}
			return (string)returnValue;
		}
		#endregion

		protected override object[] GetPropertyNames()
		{
			return m_properties;
		}
	}
}
