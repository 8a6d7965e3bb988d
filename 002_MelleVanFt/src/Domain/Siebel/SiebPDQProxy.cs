using System;
using System.Collections;

using MelleVan.Ft;
using MelleVan.Ft.Vp;
using MelleVan.Ft.Vp.Impl;
using MelleVan.Ft.Sys;

namespace MelleVan.Ft.Domain.Siebel
{
	using Object = System.Object;
	/// <summary>
	/// This is a proxy for Siebel's PDQs.
	/// </summary>
	public class SiebPDQProxy : SiebelObjectProxy
	{
		
		protected const string TESTDATA_LIST = "list";
		protected readonly string TESTDATA_LIST_DESCRIPTION = MelleVan.Ft.Util.Message.Fmt("siebel.control.datavp_listelements");

		protected const string TESTDATA_SELECTEDITEM = "selected item";
		protected readonly string TESTDATA_SELECTEDITEM_DESCRIPTION = MelleVan.Ft.Util.Message.Fmt("siebel.pdq.datavp_selecteditem");
	
		/// <summary>
		/// Each row of this table describes one data method that GetDataMethods hands to the base
		/// proxy; the trailing "0" is passed on as given.
		/// </summary>
		protected static string[,] m_defaultTextDataMethods =
			{{TESTDATA_TABLE, "GetData", TESTDATA_TABLE, TESTDATA_TABLE, "0"}};

		static SiebPDQProxy()
		{
		}

		/// <summary>	Constructor
		/// </summary>
		/// <param name="theObject"></param>
		public SiebPDQProxy(SiebelTestDomainImplementation domain, IChannel channel, Object theObject) : 
			base(domain, channel, theObject)
		{
			Log("SiebPDQProxy created:" + this.GetObjectClassName());
		}

		/// <summary>	Returns the test object wrapper script class name.
		/// </summary>
		public override String GetTestObjectClassName() { return SIEBPDQOBJECT_CLASSNAME; }

		/// <summary>	Returns the role of this proxy.
		/// </summary>
		public override String GetRole() { return "ComboBox"; }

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

		public override MelleVan.Ft.Sys.MethodSpecification GetDataDrivableCommand()
		{
			// With no active PDQ the recorded command still calls Select, but with an empty
			// datapool reference and no candidate list.
			string activePdq = GetProperty("ActivePDQ") as string;
			if (activePdq == null)
				return MethodSpecification.ProxyMethod(this, "Select", new object[]{MethodSpecification.DatapoolRef("")});

			SiebelWrapperObject testObj = theTestObject as SiebelWrapperObject;
			if (testObj == null) return null;
			string testMethod = testObj.ODS;
			// The records array is sized from the Count property, and GetData is expected to
			// return no more rows than that.
			int count = System.Convert.ToInt32(GetProperty("Count"));
			string[] records = new string[count];

			object returnValue;
			string errStr;
			// If the call fails, returns an error string or returns no table, records stays all
			// null and the command is still built with the active PDQ.
			int status = SiebelInfoProviderHelper.GetSiebelCASInfoProvider().Submit(testMethod, "GetData", null, out returnValue, out errStr);

			if (status == 0)
			{
				if ((errStr == string.Empty) || (errStr == null))
				{
					if (returnValue != null)
					{
						object[,] values = returnValue as object[,];

						// Only column 0 of each row is read. A non-string cell leaves that slot
						// null, so records keeps its full Count length.
						for (int i=0; i < values.GetUpperBound(0) +1; i++)
						{
							string selectedValue = values[i, 0] as string;
							if (selectedValue != null)
							{
								records[i] = selectedValue;
							}
						}
					}
				}
			}
			return MethodSpecification.ProxyMethod(this, "Select", new object[]{MethodSpecification.DatapoolRef(activePdq, records)});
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
			// The entries are added in this order, selected item first, so the tool lists the
			// types in that order.
			Hashtable testData = new HashtableEx(); // to preserve the order
			testData.Add(TESTDATA_SELECTEDITEM, TESTDATA_SELECTEDITEM_DESCRIPTION);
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
			// The return value is discarded here.
			GetDataMethods();

			object	returnValue = null;
			string	errStr = null;
			int		status	= -1;
			ArrayList items = new ArrayList();

			switch (testDataType)
			{
				// Every string cell is collected row by row, across all columns. Non-string cells
				// are skipped, so the list can be shorter than rows times columns.
				case TESTDATA_LIST:
					try
					{
						status = SiebelInfoProviderHelper.GetSiebelCASInfoProvider().Submit(testMethod, "GetData", null, out returnValue, out errStr);
					}
					catch (Exception e)
					{
						Log("GetTestData - Exception:" + e.ToString());
						// A failing GetData call yields an empty list rather than null. A nonzero
						// status or an error string still falls through and returns null.
						return new TestDataList(new TestDataElementList(new ArrayList().ToArray()));
					}
					if (status == 0)
					{
						if ((errStr == string.Empty) || (errStr == null))
						{
							if (returnValue != null)
							{
								object[,] values = returnValue as object[,];

								int upperBound0 = values.GetUpperBound(0);
								int upperBound1 = values.GetUpperBound(1);

								for (int i=0; i < upperBound0+1; i++)
								{
									for (int j=0; j < upperBound1+1; j++)
									{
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
				
				case TESTDATA_SELECTEDITEM:
					// This holds a single element, which is null when no PDQ is active.
					items.Add(GetProperty("ActivePDQ"));

					testData = new TestDataList(new TestDataElementList(items.ToArray()));
					break;

				default:
					// The base result is discarded, so any other data type returns null.
					base.GetTestData(testDataType);
					break;
			}

			return testData;
		}

		#region PDQ public methods
		/// <summary>
		/// Goes to the specified PDQ.
		///     If the button does not have any repository name, then UIName of the PDQ item can
		///     also be specifed.
		/// </summary>
		/// <param name="ItemName">
		/// The item name to go to.
		///     Name of the PDQ form item, which can be either of the following:
		///     " The script name - if exists OR
		///     " The Repository name - if exists OR
		///     " The UIName
		/// </param>
		/// <exception cref="MelleVan.Ft.Domain.Siebel.SiebelSubitemNotFoundException">
		/// The specified the PDQ is not available. Most likely cause will be that the specified
		/// name is incorrect.
		/// </exception>
		public void Select(String ItemName)
		{
			// Return if testobject is not present
			SiebelWrapperObject testObj = theTestObject as SiebelWrapperObject;
			if (testObj == null) 
			{
				Log("SiebPDQ::Select testObj is null. returning");
				return;
			}

			// The name is checked first, so an unknown name throws SiebelSubitemNotFoundException
			// instead of reaching Siebel's Select.
			if (!this.IsExists(ItemName))
			{
				throw new SiebelSubitemNotFoundException(String.Format(
					"SiebPDQ.Select(\"{0}\"), PDQ item \"{0}\" is not valid", ItemName));
			}

			string testMethod = testObj.ODS;
			string[] args = {ItemName};
			Submit(testMethod, "Select", args);
		}
		/// <summary>
		/// Retrieves the PDQ name at the specified location
		/// </summary>
		/// <param name="Index">
		/// The zero-based index of the control to retrieve. Index is the inverse of what
		///     Siebel is using internally (which is a 1-based index)
		/// </param>
		/// <returns>
		/// A string containing the values of the PDQ at the specified location
		/// </returns>
		/// <exception cref="MelleVan.Ft.Domain.Siebel.SiebelSubitemNotFoundException">
		/// Index of the specified pdq is out of range.
		/// </exception>
		public String GetPDQByIndex(Int32 Index)
		{
			// Return if testobject is not present
			SiebelWrapperObject testObj = theTestObject as SiebelWrapperObject;
			if (testObj == null) 
			{
				Log("SiebPDQ::GetPDQByIndex testObj is null. returning");
				return null;
			}

			int count = System.Convert.ToInt32(GetProperty("Count"));

			// The range check uses the live Count. With Count 0 every index is rejected and the
			// message shows the range as [0..-1].
			if (Index < 0  ||  Index >= count)
			{
				throw new SiebelSubitemNotFoundException(String.Format(
					"SiebPDQ.GetPDQByIndex({0}), Index {0} is not valid; Valid range is [0..{1}];",
					Index, (count-1)));
			}

			string testMethod = testObj.ODS;
			object[] args = {Index};
			// The result is cast to string at once, so a non-string result throws
			// InvalidCastException before the null check.
			object returnValue = (string) Submit(testMethod, "GetPDQByIndex", args);

			if (returnValue == null)
			{
				return null;
			}
			return (string)returnValue;
		}
		/// <summary>
		/// Checks if the specified PDQ name is valid.
		/// </summary>
		/// <param name="ItemName">
		/// Name of the PDQ form item, which can be either of the following:
		///             " The script name - if exists OR
		///             " The Repository name - if exists OR
		///             " The UIName
		/// </param>
		/// <returns>
		/// True - If the the specified PDQ is valid, and is present in the specified control.
		///             False - If the the specified PDQ is invalid, control or doesn't have the PDQ objects.
		/// </returns>
		public bool IsExists(String ItemName)
		{
			// Return if testobject is not present
			SiebelWrapperObject testObj = theTestObject as SiebelWrapperObject;
			if (testObj == null) 
			{
				Log("SiebPDQ::IsExists testObj is null. returning");
				return false;
			}

			string testMethod = testObj.ODS;
			string[] args = {ItemName};
			object returnValue = Submit(testMethod, "IsExists", args);

			// A null result from Siebel reads as "does not exist" rather than as an error.
			if (returnValue == null)
			{
				return false;
			}
			return (bool)returnValue;
		}
		#endregion

		/// <summary>
		/// These are the property names the proxy exposes; GetProperty("Count") and
		/// GetProperty("ActivePDQ") above rely on the last two.
		/// </summary>
		static object[] m_properties = new object[]
		{
			CLASS_NAME,
			REPOSITORY_NAME,
			"UIName",
			"Count",
			"ActivePDQ"
		};
		
		protected override object[] GetPropertyNames()
		{
			return m_properties;
		}
		protected override string[,] GetDataMethods() { return m_defaultTextDataMethods; }
	}
}
