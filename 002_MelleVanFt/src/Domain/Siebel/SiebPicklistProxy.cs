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
	/// This is a proxy for Siebel's list of values (LOVs)
	/// </summary>
	public class SiebPicklistProxy : SiebelObjectProxy
	{
		protected const string TESTDATA_LIST = "list";
		protected readonly string TESTDATA_LIST_DESCRIPTION = MelleVan.Ft.Util.Message.Fmt("siebel.control.datavp_listelements");

		protected const string TESTDATA_SELECTEDITEM = "selected item";
		protected readonly string TESTDATA_SELECTEDITEM_DESCRIPTION = MelleVan.Ft.Util.Message.Fmt("siebel.picklist.datavp_selectedlistitem");

       /// <summary>	Constructor
        /// </summary>
		/// <param name="theObject"></param>
		public SiebPicklistProxy(SiebelTestDomainImplementation domain, IChannel channel, Object theObject) : 
			base(domain, channel, theObject)
		{
			Log("SiebPicklistProxy created:" + GetObjectClassName());
		}

		/// <summary>	Returns the test object wrapper script class name.
		/// </summary>
		public override String GetTestObjectClassName() { return SIEBPICKLISTOBJECT_CLASSNAME; }

		/// <summary>	Returns the role of this proxy.
		/// </summary>
		public override String GetRole() { return "ComboBox"; }

		/// <summary>
		/// Returns whether the object is enabled, i.e. Siebel's property 'IsEnabled'
		/// </summary>
		/// <remarks>override</remarks>
		public override bool IsEnabled()
		{
			// This throws if IsEnabled comes back null or not a bool.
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
			// With no active item, Select is recorded with an empty datapool reference.
			string activeItem = GetProperty("ActiveItem") as string;
			if (activeItem == null)
				return MethodSpecification.ProxyMethod(this, "Select", new object[]{MethodSpecification.DatapoolRef("")});

			SiebelWrapperObject testObj = theTestObject as SiebelWrapperObject;
			if (testObj == null) return null;
			string testMethod = testObj.ODS;
			// The records array is sized by Count. Rows beyond it would overflow, and rows with a
			// non-string column 0 stay null.
			int count = System.Convert.ToInt32(GetProperty("Count"));
			string[] records = new string[count];

			object returnValue;
			string errStr;
			// On a failure status, an error string or a null result, records stays all null but
			// the command is still returned.
			int status = SiebelInfoProviderHelper.GetSiebelCASInfoProvider().Submit(testMethod, "GetData", null, out returnValue, out errStr);

			if (status == 0)
			{
				if ((errStr == string.Empty) || (errStr == null))
				{
					if (returnValue != null)
					{
						object[,] values = returnValue as object[,];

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
			return MethodSpecification.ProxyMethod(this, "Select", new object[]{MethodSpecification.DatapoolRef(activeItem, records)});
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
			GetDataMethods();
			
			object	returnValue = null;
			string	errStr = null;
			int		status	= -1;
			ArrayList items = new ArrayList();

			switch (testDataType)
			{
				// Only column 0 is collected here, unlike the PDQ list, which takes every column.
				case TESTDATA_LIST:
					// This call is not wrapped in try/catch, so exceptions from the provider
					// propagate. A failure status returns null.
					status = SiebelInfoProviderHelper.GetSiebelCASInfoProvider().Submit(testMethod, "GetData", null, out returnValue, out errStr);

					if (status == 0)
					{
						if ((errStr == string.Empty) || (errStr == null))
						{
							if (returnValue != null)
							{
								object[,] values = returnValue as object[,];

								for (int i=0; i < values.GetUpperBound(0) +1; i++)
								{
									string selectedValue = values[i, 0] as string;
									if (selectedValue != null)
									{
										items.Add(selectedValue);
									}
								}

								testData = new TestDataList(new TestDataElementList(items.ToArray()));
							}
						}
					}
					break;
				
				case TESTDATA_SELECTEDITEM:
					// This is a single element, null when nothing is selected.
					items.Add(GetProperty("ActiveItem"));

					testData = new TestDataList(new TestDataElementList(items.ToArray()));
					break;

				default:
					// The base result is ignored, so unknown data types return null.
					base.GetTestData(testDataType);
					break;
			}

			return testData;
		}

		#region picklist methods
		/// <summary>
		/// Selects a specified item from Pick List/LOV
		/// </summary>
		/// <param name="LOVItem">
		/// The item to select
		/// </param>
		/// <exception cref="MelleVan.Ft.Domain.Siebel.SiebelSubitemNotFoundException">
		/// The specified item is not available. Most likely cause will be that the specified item
		///     is incorrect.
		/// </exception>
		public void Select(String LOVItem)
		{
			// Return if testobject is not present
			SiebelWrapperObject testObj = theTestObject as SiebelWrapperObject;
			if (testObj == null) 
			{
				Log("SiebPicklist::Select testObj is null. returning");
				return;
			}

			// The validity check runs before either submit path, so invalid items throw whatever
			// the registry setting is.
			if (!this.IsExists(LOVItem))
			{
				throw new SiebelSubitemNotFoundException(String.Format(
					"SiebPickList.Select(\"{0}\"), Listitem \"{0}\" is not valid", LOVItem));
			}

			//If registry key is set - call SubmitAsync

			string registrySubmitAsync = @"HKEY_LOCAL_MACHINE\SOFTWARE\Rational Software\MelleVan\8\Custom\EnableSiebelSubmitAsync";
			string registryEnebleAsyncSubmit = null;

			try
			{
				// A missing key is treated the same as a value other than "1" and falls back to
				// the synchronous Submit.
				registryEnebleAsyncSubmit = MelleVan.Ft.Sys.OperatingSystem.GetRegistryValue(registrySubmitAsync);
			}
			catch (NoSuchRegistryKeyException)
			{
				registryEnebleAsyncSubmit = null;
			}

			// Only the exact string "1" turns on SubmitAsync. Values such as "true" or "01" keep
			// the synchronous path.
			if (registryEnebleAsyncSubmit != null && registryEnebleAsyncSubmit.CompareTo("1") == 0)
			{
				debug.Verbose("SiebPickList::Select  registryEnebleAsyncSubmit = TRUE");
				string testMethod = testObj.ODS;
				string[] args = {LOVItem};

				SubmitAsync(testMethod, "Select", args);
			}
			else
			{
				string testMethod = testObj.ODS;
				string[] args = {LOVItem};

				Submit(testMethod, "Select", args);
			}
		}


		/// <summary>
		/// Sets the specified text in the DropDownEdit control.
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
				Log("SiebPicklist::SetText testObj is null. returning");
				return;
			}

			string testMethod = testObj.ODS;
			string[] args = {Text};
			// Unlike Select, SetText does no IsExists check, so the text goes straight to Siebel.
			Submit(testMethod, "SetText", args);

			return;
		}

		/// <summary>
		/// Returns the item in the DropDownEdit control at the specified index.
		/// </summary>
		/// <param name="Index">
		/// Index of the item.
		/// </param>
		/// <returns>
		/// List item name string in the DropDownEdit control at the specified index.
		/// </returns>
		/// <exception cref="MelleVan.Ft.Domain.Siebel.SiebelItemNotFoundException">
		/// Index of the Dropdown item is out of range.
		/// </exception>
		public String GetItemByIndex(Int32 Index)
		{
			// Return if testobject is not present
			SiebelWrapperObject testObj = theTestObject as SiebelWrapperObject;
			if (testObj == null) 
			{
				Log("SiebPicklist::GetItemByIndex testObj is null. returning");
				return null;
			}

			Int32 count = System.Convert.ToInt32(GetProperty("Count"));

			// Indexes are checked against the live Count before submitting. With Count 0, every
			// index throws.
			if (Index < 0  ||  Index >= count)
			{
				throw new SiebelSubitemNotFoundException(String.Format(
					"SiebPickList.GetItemByIndex({0}), Index {0} is not valid; Valid range is [0..{1}];",
					Index, (count-1)));
			}

			string testMethod = testObj.ODS;
			object[] args = {Index};
			// Casting to string first means a non-string result throws InvalidCastException.
			object returnValue = (string) Submit(testMethod, "GetItemByIndex", args);

			if (returnValue == null)
			{
				return null;
			}
			return (string)returnValue;
		}

		/// <summary>
		/// Checks if the specified list delims item is valid.
		/// </summary>
		/// <param name="LOVItem">
		/// Name of the drop down edit item.
		/// </param>
		/// <returns>
		/// True - If the the specified drop down edit item is valid, and is present in the specified
		///     dropdown edit object.
		///             False - If the the specified drop down edit item is invalid, or doesn't have the
		///     specified drop down edit item.
		/// </returns>
		public bool IsExists(String LOVItem)
		{
			// Return if testobject is not present
			SiebelWrapperObject testObj = theTestObject as SiebelWrapperObject;
			if (testObj == null) 
			{
				Log("SiebPicklist::IsExists testObj is null. returning");
				return false;
			}

			string testMethod = testObj.ODS;
			string[] args = {LOVItem};
			object returnValue = Submit(testMethod, "IsExists", args);

			// A null result means false.
			if (returnValue == null)
			{
				return false;
			}
			return (bool)returnValue;
		}

		/// <summary>
		///  Processes the navigation keys within the dropdown list using keyboard.
		/// </summary>
		/// <param name="keyName">Name of the key</param>
		public void ProcessKey(String KeyName)
		{
			// Applicable only for Siebel 7.8+ onwards
			if ((compareVersion(SiebelWrapperObject.GetVersion(), siebel77Version) <= 0))
			{
				throw new SiebelInvalidMethodException(String.Format(
					"ProcessKey() API is supported only from Siebel 7.8 onwards for SiebPickList"));
			}

			// Return if testobject is not present
			SiebelWrapperObject testObj = theTestObject as SiebelWrapperObject;
			if (testObj == null) 
			{
				Log("SiebPicklist::ProcessKey testObj is null. returning");
				return;
			}

			string testMethod = testObj.ODS;
			string[] args = {KeyName};
			Submit(testMethod, "ProcessKey", args);
		}
		#endregion

		/// <summary>
		/// These names are the properties the proxy exposes; IsEnabled, ActiveItem and Count are
		/// read by the members above.
		/// </summary>
		static object[] m_properties = new object[]
		{
			"ClassName",
				"RepositoryName",
				"UIName",
				"IsEnabled", 
				"IsRequired", 
				"IsOpen",
				"ActiveItem",
				"Count"
		};
		
		protected override object[] GetPropertyNames()
		{
			return m_properties;
		}
	}
}
