/*
 * Exposes the SAP calendar shell control to recording and playback as a mapped control with date
 * properties. GetProxyMethodInfo rewrites recorded set-property commands into
 * SetSelectionInterval, SetFocusDate or SetFirstVisibleDate calls that take Date objects. At
 * playback those setters turn the dates back into yyyyMMdd strings and write them through
 * SetProperty, which invokes the matching set_ member on the control. GetProperty reads the four
 * date properties by name, and GetTestData offers the focus date as text and the selection
 * interval as a start and end pair. dateToString and stringToDate are the two halves of the
 * yyyyMMdd conversion.
 */
using System;
using System.Collections;
using System.Globalization;
using System.Reflection;
using Interop.SAPScripting;

using MelleVan.Ft.Script;
using MelleVan.Ft.Sys;
using MelleVan.Ft.Util;

using MelleVan.Ft.Vp;
using MelleVan.Ft.Vp.Impl;

namespace MelleVan.Ft.Domain.SAP
{
	/// <summary>
	/// Proxy class for the calendar shell control.
	/// </summary>
	public class SAPGuiCalendarProxy : SAPGuiShellProxy
	{
		protected const string PROPERTY_FOCUSDATE			= "FocusDate";
		protected const string PROPERTY_FIRSTVISIBLEDATE	= "FirstVisibleDate";
		protected const string PROPERTY_SELECTIONINTERVAL 	= "SelectionInterval";
		protected const string PROPERTY_TODAY				= "Today";
		/// <summary>
		/// Test data type keys differ from the property names only by their lower-case first
		/// letter.
		/// </summary>
		protected const string TESTDATA_FOCUSDATE			= "focusDate";
		protected const string TESTDATA_SELECTIONINTERVAL 	= "selectionInterval";

		/// <summary>
		/// Descriptions for the two test data types, looked up as formatted messages when the proxy
		/// is created.
		/// </summary>
		protected readonly String TESTDATA_FOCUSDATE_DESCRIPTION =Message.Fmt("sap.calendar.datavp_focusdate");
		protected readonly String TESTDATA_SELECTIONINTERVAL_DESCRIPTION =Message.Fmt("sap.calendar.datavp_selectioninterval");
		


		public SAPGuiCalendarProxy(SAPTestDomainImplementation domain, IChannel channel, object theTestObject)
			: base(domain, channel, theTestObject)
		{
		}

		public override string GetTestObjectClassName()
		{
			return "SAPGuiCalendarTestObject";
		}

		/// <summary>
		/// Returning true makes a container's GetMappableChildren list the calendar itself instead
		/// of descending into its children.
		/// </summary>
		public override bool ShouldBeMapped()
		{
			return true;
		}

		public override string GetRole()
		{
			return "Calendar";
		}
		
		protected override SAPMethodInfo GetProxyMethodInfo(GuiComponent component, object[] commandArray)
		{
			// Only commands whose first element is SP are rewritten; element 1 is the property
			// name and element 2 its value as text.
			if (commandArray[0].Equals("SP"))
			{
				string methodname = commandArray[1] as string;
				// Upper-cases the first letter so a recorded name like selectionInterval matches
				// the constant SelectionInterval; the fixed en-US culture keeps this casing
				// independent of the machine's culture.
				methodname = methodname.Substring(0,1).ToUpper(new CultureInfo("en-US")) + methodname.Substring(1);
				if (methodname.Equals(PROPERTY_SELECTIONINTERVAL))
				{
					SAPMethodInfo method = new SAPMethodInfo();
					method.component = component;
					method.method = "Set" + methodname;
					//seperate values of foundation method
					string valuestrg = (string)commandArray[2];
					// The interval value is two yyyyMMdd dates joined by a comma, and values[1] is
					// read, so the text must contain a comma.
					string[] values = valuestrg.Split(new char[]{','});
					Date d1 = stringToDate(values[0]);
					Date d2 = stringToDate(values[1]);
					method.args = new object[2]{d1,d2};
					return method;
				}
				else if (methodname.Equals(PROPERTY_FOCUSDATE) || methodname.Equals(PROPERTY_FIRSTVISIBLEDATE))
				{
					SAPMethodInfo method = new SAPMethodInfo();
					method.component = component;
					method.method = "Set" + methodname;
					//seperate values of foundation method
					string valuestrg = (string)commandArray[2];
					method.args = new object[1]{stringToDate(valuestrg)};
					return method;
				}
 
			}
			// Any other command, or an SP command for another property, is handled by the shell
			// proxy.
			return base.GetProxyMethodInfo(component, commandArray);
		}

		public override Hashtable GetProperties()
		{
			Hashtable hashtable = base.GetProperties();
			hashtable.Add(PROPERTY_FOCUSDATE, GetPropertyInternal(PROPERTY_FOCUSDATE));
			hashtable.Add(PROPERTY_FIRSTVISIBLEDATE, GetPropertyInternal(PROPERTY_FIRSTVISIBLEDATE));
			hashtable.Add(PROPERTY_SELECTIONINTERVAL, GetPropertyInternal(PROPERTY_SELECTIONINTERVAL));
			hashtable.Add(PROPERTY_TODAY, GetPropertyInternal(PROPERTY_TODAY));
			return hashtable;
		}

		public override object GetProperty(string propertyName)
		{
			switch (propertyName)
			{
				case PROPERTY_FOCUSDATE:
				case PROPERTY_FIRSTVISIBLEDATE:
				case PROPERTY_SELECTIONINTERVAL:
				case PROPERTY_TODAY:
					// These four properties are read through Submit with the getproperty verb
					// rather than a typed interop property, and the result passes through
					// ConvertProperty.
					return ConvertProperty(Submit(propertyName, "getproperty", null));
			}
			return base.GetProperty(propertyName);
		}

		/// <summary>
		/// FocusDate, FirstVisibleDate and SelectionInterval are written to the calendar by name
		/// (yyyyMMdd dates); Today can only be read.
		/// </summary>
		public override void SetProperty(string propertyName, object propertyValue)
		{
			switch (propertyName)
			{
				case PROPERTY_FOCUSDATE:
				case PROPERTY_FIRSTVISIBLEDATE:
				case PROPERTY_SELECTIONINTERVAL:
					Invoke("set_" + propertyName, null, new object[] { propertyValue.ToString() });
					return;
				case PROPERTY_TODAY:
					throw new PropertyAccessException(String.Format("{0}.{1}", GetObjectClassName(), propertyName));
			}
			base.SetProperty(propertyName, propertyValue);
		}

		public override Hashtable GetTestDataTypes()
		{
			// Starts from an empty table rather than the base types, so only these two test data
			// types are offered.
			Hashtable hashtable = new HashtableEx();
			hashtable.Add(TESTDATA_FOCUSDATE, TESTDATA_FOCUSDATE_DESCRIPTION);
			hashtable.Add(TESTDATA_SELECTIONINTERVAL, TESTDATA_SELECTIONINTERVAL_DESCRIPTION);
			return hashtable;
		}

		public override ITestData GetTestData(string testDataType)
		{
			ITestData theTestData = null;
			switch ( testDataType )
			{
				case TESTDATA_FOCUSDATE:
				{
					String text = (String) GetPropertyInternal(PROPERTY_FOCUSDATE);
					theTestData = new TestDataText ( text );
					break;
				}
				case TESTDATA_SELECTIONINTERVAL:
				{
					String text = (String) GetPropertyInternal(PROPERTY_SELECTIONINTERVAL);
					// A missing interval yields empty text instead of a start and end pair.
					if (text == null)
					{
						return new TestDataText ( "" );
					}
					// The interval is split at the comma into SelectionStart and SelectionEnd,
					// each kept as its raw string.
					String[] val =text.Split(new char[] {','});
					MaskedPropertySet mask = new MaskedPropertySet();
					mask.AddProperty("SelectionStart",(object)val[0],false);
					mask.AddProperty("SelectionEnd",(object)val[1],false);
					theTestData = new TestData();
					theTestData.SetData(mask);			
					break;
				}
				default:
				{
					theTestData = base.GetTestData ( testDataType );
					break;
				}
			}
			return theTestData;
		}

		public override MethodSpecification GetDataDrivableCommand()
		{
			// A calendar that is not changeable offers no data-drivable command.
			if (!IsChangeable())
			{
				return null;
			}

			String focusDate = (String)this.GetPropertyInternal(PROPERTY_FOCUSDATE);
			// The datapool reference is seeded with the current focus date, and playback of this
			// command goes to SetDate.
			return MethodSpecification.ProxyMethod(this, "SetDate", MethodSpecification.DatapoolRef(focusDate));
		}

		public void SetFocusDate(MelleVan.Ft.Script.Date focusDate)
		{
			string sDate = dateToString(focusDate);
			SetProperty(PROPERTY_FOCUSDATE, sDate);
		}

		//just to make it playbackable
		#region public void SetDate(String focusDate)
		public void SetDate(String focusDate)
		{
			// SetDate writes its value to the SelectionInterval property, so the control receives
			// it through set_SelectionInterval.
			SetProperty(PROPERTY_SELECTIONINTERVAL, focusDate);
		}
		#endregion

		public void SetFirstVisibleDate(MelleVan.Ft.Script.Date visibleDate)
		{
			string sDate = dateToString(visibleDate);
			SetProperty(PROPERTY_FIRSTVISIBLEDATE, sDate);
		}

		public void SetSelectionInterval(MelleVan.Ft.Script.Date start, MelleVan.Ft.Script.Date end)
		{
			// Builds the comma-joined form that GetProxyMethodInfo and GetTestData split apart
			// again.
			string sDate = dateToString(start) + "," + dateToString(end);
			SetProperty(PROPERTY_SELECTIONINTERVAL, sDate);
		}

		public void SetSelectionInterval(String selectionInterval)
		{
			SetProperty(PROPERTY_SELECTIONINTERVAL, selectionInterval);
		}


		// The calendar's own calls, passed on to the SAP calendar by name; dates are yyyyMMdd.
		public void ContextMenu(int ctxMenuId, int ctxMenuCellRow, int ctxMenuCellCol, String dateBegin, String dateEnd) { Invoke("ContextMenu", null, new object[] { ctxMenuId, ctxMenuCellRow, ctxMenuCellCol, dateBegin, dateEnd }); }
		public String CreateDate(int day, int month, int year) { return (String)Invoke("CreateDate", null, new object[] { day, month, year }); }
		public int GetDay(String date) { return (int)Invoke("GetDay", null, new object[] { date }); }
		public int GetMonth(String date) { return (int)Invoke("GetMonth", null, new object[] { date }); }
		public int GetYear(String date) { return (int)Invoke("GetYear", null, new object[] { date }); }
		public String GetWeekday(String date) { return (String)Invoke("GetWeekday", null, new object[] { date }); }
		public int GetWeekNumber(String date) { return (int)Invoke("GetWeekNumber", null, new object[] { date }); }
		public int IsWeekend(String date) { return (int)Invoke("IsWeekend", null, new object[] { date }); }
		/// <summary>
		/// Today is read through its property getter get_Today rather than through Submit.
		/// </summary>
		public String GetToday() { return (String)Invoke("get_Today"); }
		public void SelectMonth(int month, int year) { Invoke("SelectMonth", null, new object[] { month, year }); }
		public void SelectWeek(int week, int year) { Invoke("SelectWeek", null, new object[] { week, year }); }
		public void SelectRange(String from, String to) { Invoke("SelectRange", null, new object[] { from, to }); }

		private String dateToString(MelleVan.Ft.Script.Date theDate)
		{
			String stringValue = "";

			int tmpYear = theDate.GetYear();
			// A year of 0 becomes four zeros; any other year is appended with the digits Convert
			// produces, without padding.
			if (tmpYear == 0)
			{
				stringValue = stringValue + "0000";
			}
			else
			{
				stringValue = stringValue + tmpYear;
			}

			String month = Convert.ToString(theDate.GetMonth());
			// Month and day are padded to two digits, so month 3 and day 7 become 03 and 07.
			if (month.Length == 1)
			{
				month = "0" + month;
			}
			stringValue = stringValue + month;

			String day = Convert.ToString(theDate.GetDay());
			if (day.Length == 1)
			{
				day = "0" + day;
			}
			stringValue = stringValue + day;

			return stringValue;
		}

		private MelleVan.Ft.Script.Date stringToDate(String theDate)
		{
			// Reads fixed positions: four year digits, then two month digits, then two day digits.
			// A shorter string makes Substring throw, and non-digits make Int32.Parse throw.
			int year = Int32.Parse(theDate.Substring(0, 4));
			int month = Int32.Parse(theDate.Substring(4, 2));
			int day = Int32.Parse(theDate.Substring(6, 2));
			
			// The Date constructor takes month, day and year in that order.
			return new MelleVan.Ft.Script.Date(month, day, year);
		}
	}
}
