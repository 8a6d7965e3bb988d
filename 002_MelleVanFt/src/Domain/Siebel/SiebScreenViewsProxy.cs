using System;
using System.Collections;

using MelleVan.Ft;
using MelleVan.Ft.Vp;
using MelleVan.Ft.Vp.Impl;
using MelleVan.Ft.Sys;
using MelleVan.Ft.Script;


namespace MelleVan.Ft.Domain.Siebel
{
	using Object = System.Object;
	/// <summary>
	/// This is a the wrapper for the Siebel views (tab list).
	/// </summary>
	public class SiebScreenViewsProxy : SiebelObjectProxy
	{
		#region data values
		/// <summary>
		/// The three count properties line up with the levels L2, L3 and L4 that
		/// GetRepositoryNameByIndex accepts.
		/// </summary>
		static object[] m_properties = new object[]
		{
			CLASS_NAME,
				REPOSITORY_NAME,
				"UIName", 
				"ActiveView",
				"L2Count",
				"L3Count",
				"L4Count"
		};

		protected const string TESTDATA_LIST = "list";
		protected readonly string TESTDATA_LIST_DESCRIPTION = MelleVan.Ft.Util.Message.Fmt("siebel.control.datavp_listelements");
	
		protected static string[,] m_defaultTextDataMethods =
			{{TESTDATA_TABLE, "GetData", TESTDATA_TABLE, TESTDATA_TABLE, "0"}};
		#endregion

		static SiebScreenViewsProxy()
		{
		}

		/// <summary>	Constructor
		/// </summary>
		/// <param name="theObject"></param>
		public SiebScreenViewsProxy(SiebelTestDomainImplementation domain, IChannel channel, Object theObject) : 
			base(domain, channel, theObject)
		{
			Log("SiebScreenViewsProxy created:" + this.GetObjectClassName());
		}

		/// <summary>	Returns the test object wrapper script class name.
		/// </summary>
		public override String GetTestObjectClassName() { return SIEBSCREENVIEWSOBJECT_CLASSNAME; }

		/// <summary>	Returns the role of this proxy.
		/// </summary>
		public override String GetRole() { return MelleVan.Ft.Sys.StandardRole.PageTabList; }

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

		protected override string SuggestEventName(string eventName)
		{
			// Any casing of "goto" is recorded as "Goto", so recorded scripts use one spelling.
			if (eventName.ToLower().CompareTo("goto") == 0)
			{
				return "Goto";
			}
			return eventName;
		}

		public override MelleVan.Ft.Sys.MethodSpecification GetDataDrivableCommand()
		{
			string pageTabName = GetProperty("ActiveView") as string;
			string pageTabLevel = "";
			// With no active view, a Goto at level L2 with an empty datapool reference is
			// recorded.
			if (pageTabName == null)
				return MethodSpecification.ProxyMethod(this, "Goto", new object[]{MethodSpecification.DatapoolRef(""),"L2"});

			SiebelWrapperObject testObj = theTestObject as SiebelWrapperObject;
			if (testObj == null) return null;
			string testMethod = testObj.ODS;

			object returnValue;
			string errStr;
			int status = SiebelInfoProviderHelper.GetSiebelCASInfoProvider().Submit(testMethod, "GetData", null, out returnValue, out errStr);

			object[] args = null;
			if (status == 0)
			{
				if ((errStr == string.Empty) || (errStr == null))
				{
					if (returnValue != null)
					{
						object[,] values = returnValue as object[,];
						int upperBound0 = values.GetUpperBound(0);

						ArrayList records;
						// Column j maps to level "L" + (j + 2): column 0 is L2, 1 is L3, 2 is L4.
						for (int j=0; j < values.GetUpperBound(1) +1; j++)
						{		
							records = new ArrayList();
							string pageTabLvl = "L" + System.Convert.ToString(j+2);
							for (int i=0; i < upperBound0+1; i++)
							{
								string selectedValue = values[i, j] as string;
								if (selectedValue != null)
								{
									// Each non-string cell is skipped, and for each string cell
									// the row index is looked up by index at that level. That call
									// throws when the row is outside that level's count.
									string selectRep = GetRepositoryNameByIndex(i,pageTabLvl);
									// The active view is matched by repository name, not by the
									// cell's text.
									if (pageTabName.CompareTo(selectRep) == 0)
									{
										pageTabLevel = pageTabLvl;
									}
									records.Add(selectRep);
								}
							}
							// The scan stops at the first level that holds the active view.
							// Records for that level hold every repository name found at it.
							if (pageTabLevel.CompareTo("") != 0)
							{
								args = new object[]{MethodSpecification.DatapoolRef(pageTabName, records.ToArray(typeof(string)) as string[]),pageTabLevel};
								break;
							}
						}
					}
				}
			}

			// If GetData fails or the active view is at no level, args stays null and Goto is
			// recorded without arguments.
			return MethodSpecification.ProxyMethod(this, "Goto", args);
		}

		/// <summary>
		/// Returns a list of data drivable test data types that this object supports.
		/// </summary>
		/// <returns>
		/// A list of data drivable test data types that this object supports.
		/// </returns>
		/// <remarks>override</remarks>
		public override Hashtable GetTestDataTypes()
		{
			Hashtable testData = new HashtableEx(); // to preserve the order
			// Only the list type is offered; there is no selected-item entry for views.
			testData.Add(TESTDATA_LIST, TESTDATA_LIST_DESCRIPTION);
			return testData;
		}

		/// <summary>
		/// Returns the data from the object.
		/// </summary>
		/// <param name="testDataType">
		/// The type of data to retrieve.
		/// </param>
		/// <returns>
		/// The data.
		/// </returns>
		/// <remarks>override</remarks>
		public override ITestData GetTestData(string testDataType)
		{
			Log("GetTestData - " + testDataType);
			SiebelWrapperObject testObj = theTestObject as SiebelWrapperObject;
			if (testObj == null) return null;
			string testMethod = testObj.ODS;
			ITestData testData = null;
			GetDataMethods();

			object	returnValue = null;
			string	errStr = null;

			int		status	= -1;
			
			switch (testDataType)
			{
				case TESTDATA_LIST:
					status = SiebelInfoProviderHelper.GetSiebelCASInfoProvider().Submit(testMethod, "GetData", null, out returnValue, out errStr);

					if (status == 0)
					{
						if ((errStr == string.Empty) || (errStr == null))
						{
							if (returnValue != null)
							{
								object[,] values = returnValue as object[,];
								ArrayList items = new ArrayList();
								int upperBound0 = values.GetUpperBound(0);
								int upperBound1 = values.GetUpperBound(1);

								for (int i=0; i < upperBound0+1; i++)
								{
									for (int j=0; j < upperBound1+1; j++)
									{
										// Strings from every level are flattened row by row into
										// one list, so the level of an element is lost.
										if (values[i,j] is string)
										{
											items.Add(values[i,j] as string);
										}
									}
								}
								testData = new TestDataList(new TestDataElementList(items.ToArray()));	
							}
						}
					}
					break;

				default:
					// The base result is discarded, so other data types return null.
					base.GetTestData(testDataType);
					break;
			}

			return testData;
		}


		#region screen views methods
		/// <summary>
		/// Goes to the specified view
		/// </summary>
		/// <param name="View">
		/// Repository name of the view
		/// </param>
		/// <param name="Level">
		/// The Level property to which the view belongs. Possible values are L2,L3,L4.
		/// </param>
		/// <exception cref="MelleVan.Ft.Domain.Siebel.SiebelItemNotFoundException">
		/// The specified View repository name is invalid.
		/// </exception>
		public void Goto(String View, String Level)
		{
			// Return if testobject is not present
			SiebelWrapperObject testObj = theTestObject as SiebelWrapperObject;
			if (testObj == null) 
			{
				Log("SiebScreenViews::Goto testObj is null. returning");
				return;
			}

			// An invalid view or level throws SiebelItemNotFoundException before Goto is
			// submitted.
			if (!this.IsExists(View, Level))
			{
				throw new SiebelItemNotFoundException(String.Format("SiebScreenView.Goto(\"{0}\", \"{1}\"), {1} view repository name \"{0}\" is not valid;", View, Level));
			}

			string testMethod = testObj.ODS;
			string[] args = {View, Level};
			Submit(testMethod, "Goto", args);
		}

		/// <summary>
		/// Returns the repository name for the specified view UIName as seen in the UI
		/// </summary>
		/// <param name="ViewUIName">
		/// The UIName of the view as seen in the UI
		/// </param>
		/// <param name="Level">
		/// The Level property to which the view belongs. Possible values are L2,L3,L4.
		/// </param>
		/// <returns>
		/// View repository name
		/// </returns>
		public String GetRepositoryName(String ViewUIName, String Level)
		{
			// Return if testobject is not present
			SiebelWrapperObject testObj = theTestObject as SiebelWrapperObject;
			if (testObj == null) 
			{
				Log("SiebScreenViews::GetRepositoryName testObj is null. returning");
				return null;
			}
			string testMethod = testObj.ODS;
			string[] args = {ViewUIName, Level};
			object returnValue = (string) Submit(testMethod, "GetRepositoryName", args);

			if (returnValue == null)
			{
				return null;
			}
			return (string)returnValue;
		}

		/// <summary>
		/// Returns the repository name of the view at the specified index.
		/// </summary>
		/// <param name="Index">
		/// Index of the view.
		/// </param>
		/// <param name="Level">
		/// The Level property to which the view belongs. Possible values are L2,L3,L4.
		/// </param>
		/// <returns>
		/// View repository name at the specified location
		/// </returns>
		public String GetRepositoryNameByIndex(Int32 Index, String Level)
		{
			// Return if testobject is not present
			SiebelWrapperObject testObj = theTestObject as SiebelWrapperObject;
			if (testObj == null) 
			{
				Log("SiebScreenViews::GetRepositoryNameByIndex testObj is null. returning");
				return null;
			}

			Int32 count = 0;
			// A Level other than exactly "L2", "L3" or "L4" leaves count at 0, so every index
			// throws. The comparison is case sensitive.
			if (Level.CompareTo("L2") == 0)
			{
				count = System.Convert.ToInt32(GetProperty("L2Count"));
			}
			else if (Level.CompareTo("L3") == 0)
			{
				count = System.Convert.ToInt32(GetProperty("L3Count"));
			}
			else if (Level.CompareTo("L4") == 0)
			{
				count = System.Convert.ToInt32(GetProperty("L4Count"));
			}

			if (Index < 0  ||  Index >= count)
			{
				throw new SiebelItemNotFoundException(String.Format("SiebScreenView.GetRepositoryNameByIndex({0}, \"{1}\"), {1} index {0} is not valid; Valid range is [0..{2}];", Index, Level, (count-1)));
			}

			string testMethod = testObj.ODS;
			object[] args = {Index, Level};
			// A non-string result throws on the cast.
			object returnValue = (string) Submit(testMethod, "GetRepositoryNameByIndex", args);

			if (returnValue == null)
			{
				return null;
			}
			return (string)returnValue;
		}

		/// <summary>
		/// Returns the UIName for the specified view repository name as seen in the UI.
		/// </summary>
		/// <param name="ViewRepositoryName">
		/// The repository name of the view
		/// </param>
		/// <param name="Level">
		/// The Level property to which the view belongs. Possible values are L2,L3,L4.
		/// </param>
		/// <returns>
		/// View repository name
		/// </returns>
		public String GetUIName(String ViewRepositoryName, String Level)
		{
			// Return if testobject is not present
			SiebelWrapperObject testObj = theTestObject as SiebelWrapperObject;
			if (testObj == null) 
			{
				Log("SiebScreenViews::GetUIName testObj is null. returning");
				return null;
			}

			// GetUIName checks existence first, but GetRepositoryName above does not.
			if (!this.IsExists(ViewRepositoryName, Level))
			{
				throw new SiebelItemNotFoundException(String.Format("SiebScreenView.GetUIName(\"{0}\", \"{1}\"), {1} view repository name \"{0}\" is not valid;", ViewRepositoryName, Level));
			}

			string testMethod = testObj.ODS;
			string[] args = {ViewRepositoryName, Level};
			object returnValue = (string) Submit(testMethod, "GetUIName", args);

			if (returnValue == null)
			{
				return null;
			}
			return (string)returnValue;
		}

		/// <summary>
		/// Checks if the specified view repository is valid.
		/// </summary>
		/// <param name="ViewRepositoryName">
		/// The repository name of the view
		/// </param>
		/// <param name="Level">
		/// The Level property to which the view belongs. Possible values are L2,L3,L4.
		/// </param>
		/// <returns>
		/// True - If the the specified view is valid and is present in the specific level.
		///             False - If the specified view is not present in the specified level.
		/// </returns>
		public bool IsExists(String ViewRepositoryName, String Level)
		{
			// Return if testobject is not present
			SiebelWrapperObject testObj = theTestObject as SiebelWrapperObject;
			if (testObj == null) 
			{
				Log("SiebScreenViews::IsExists testObj is null. returning");
				return false;
			}
			string testMethod = testObj.ODS;
			string[] args = {ViewRepositoryName, Level};
			// A null result reads as false.
			object returnValue = Submit(testMethod, "IsExists", args);

			if (returnValue == null)
			{
				return false;
			}
			return (bool)returnValue;
		}
		#endregion

		protected override object[] GetPropertyNames()
		{
			return m_properties;
		}

		protected override MethodSpecification GetMethodSpecification(string method, object[] args, ScriptCommandFlags flags)
		{
			//to ignore Siebel's 'Click' method
			if (String.Compare(method, "Click", true) == 0)
			{
				return MethodSpecification.Ignore(null);
			}

			return base.GetMethodSpecification(method, args, flags);
		}

		protected override string[,] GetDataMethods() { return m_defaultTextDataMethods; }
	}
}
