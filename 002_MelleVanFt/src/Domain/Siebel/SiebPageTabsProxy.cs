/*
 * Exposes Siebel page tabs to the test framework, sending navigation and name lookups to the
 * wrapped object through Submit with the wrapper's ODS. Screens and views are told apart by an
 * Origin string, Screen or View, passed alongside each name. GetTestData serves six data types:
 * three are read from the provider's GetData array, and three from the ActiveScreen and ActiveView
 * properties. The navigation methods and GetUIName call IsExists first and throw
 * SiebelItemNotFoundException when it answers false.
 */
using System;
using System.Collections;

using MelleVan.Ft.Sys;
using MelleVan.Ft.Script;
using MelleVan.Ft.Util;
using MelleVan.Ft.Vp;
using MelleVan.Ft.Vp.Impl;

namespace MelleVan.Ft.Domain.Siebel
{
	public class SiebPageTabsProxy : SiebelObjectProxy
	{
		/// <summary>
		/// Keys of the data types; GetTestDataTypes pairs each with a localized description and
		/// GetTestData switches on them, so renaming one changes the type name callers must pass.
		/// </summary>
		protected const string				TESTDATA_LIST				= "list";
		protected const string				TESTDATA_PAGESCREENS		= "pagescreenslist";
		protected const string				TESTDATA_PAGEVIEWS			= "pageviewslist";
		protected const string				TESTDATA_SELECTEDITEM		= "selected pagetabs";
		protected const string				TESTDATA_SELECTEDVIEW		= "selected pageview";
		protected const string				TESTDATA_SELECTEDSCREEN		= "selected pagescreen";
		
		protected readonly string TESTDATA_LIST_DESCRIPTION	= MelleVan.Ft.Util.Message.Fmt("siebel.control.datavp_listelements");
		protected readonly string TESTDATA_PAGESCREENS_DESCRIPTION	= MelleVan.Ft.Util.Message.Fmt("siebel.pagetab.datavp_pagescreen");
		protected readonly string TESTDATA_PAGEVIEWS_DESCRIPTION	= MelleVan.Ft.Util.Message.Fmt("siebel.pagetab.datavp_pageviews");
		protected readonly string TESTDATA_SELECTEDITEM_DESCRIPTION	= MelleVan.Ft.Util.Message.Fmt("siebel.pagetab.datavp_selectedpagetabs");
		protected readonly string TESTDATA_SELECTEDVIEW_DESCRIPTION	= MelleVan.Ft.Util.Message.Fmt("siebel.pagetab.datavp_selectedpageview");
		protected readonly string TESTDATA_SELECTEDSCREEN_DESCRIPTION	= MelleVan.Ft.Util.Message.Fmt("siebel.pagetab.datavp_selectedpagescreen");

		public SiebPageTabsProxy(SiebelTestDomainImplementation domain, IChannel channel, object theObject) 
			: base(domain, channel, theObject)
		{
			Log("SiebPageTabsProxy created:"+GetObjectClassName());
		}

		public override string GetTestObjectClassName()
		{
			return SIEBPAGETABSOBJECT_CLASSNAME;
		}

		public override string GetRole()
		{
			return "PageTabList";
		}
		/// <summary>
		/// The tab control as a whole is always reported enabled and showing.
		/// </summary>
		public override bool IsEnabled()
		{
			return true;
		}
		public override bool IsShowing()
		{
			return true;
		}

		protected override string SuggestEventName(string eventName)
		{
			// Maps any case of "goto" to "Goto".
			if(eventName.ToLower().CompareTo("goto")==0)
			{
				return "Goto";
			}
			else return eventName;
		}

		public override System.Collections.Hashtable GetTestDataTypes()
		{
			System.Collections.Hashtable hashtable 
				= new HashtableEx();
			hashtable.Add(TESTDATA_SELECTEDVIEW,	TESTDATA_SELECTEDVIEW_DESCRIPTION	);
			hashtable.Add(TESTDATA_SELECTEDITEM,	TESTDATA_SELECTEDITEM_DESCRIPTION	);
			hashtable.Add(TESTDATA_SELECTEDSCREEN,	TESTDATA_SELECTEDSCREEN_DESCRIPTION	);
			hashtable.Add(TESTDATA_PAGEVIEWS,		TESTDATA_PAGEVIEWS_DESCRIPTION		);
			hashtable.Add(TESTDATA_PAGESCREENS,		TESTDATA_PAGESCREENS_DESCRIPTION	);
			hashtable.Add(TESTDATA_LIST,			TESTDATA_LIST_DESCRIPTION			);
			return hashtable;
		}

		/// <summary>
		/// The list, screen and view types read the GetData array, and a failed request, non-empty
		/// error text or null data leaves their result null. The selection types read properties
		/// instead, and any other type falls back to the base class.
		/// </summary>
		public override ITestData GetTestData(string testDataType)
		{
			Log("GetTestData - "+testDataType);

			SiebelWrapperObject testObject = theTestObject as SiebelWrapperObject;
			if ( testObject == null ) 
			{
				return null;
			}
			string ods = testObject.ODS;
			ITestData testData = null;

			string[,] getDataMethods = GetDataMethods();

			object	dataReturned	= null;
			string	error			= null;
			int		ret				= -1;
			ArrayList dataList		= new System.Collections.ArrayList();

			switch (testDataType) {
				case TESTDATA_LIST:

					ret	= SiebelInfoProviderHelper.GetSiebelCASInfoProvider().Submit(ods, "GetData", null, out dataReturned, out error);

					if	( (ret == (int)CASErrorCodes.CAS_SUCCESS)	&&
						((error == string.Empty)	||
						(error == null))	&&
						(dataReturned != null) )
					{
						object[,] multiCol	= dataReturned as object [,];
						// Every string cell is taken row by row, so a 3 by 2 array gives up to six
						// entries in the order [0,0], [0,1], [1,0] and so on.
						for(int row=0; row < multiCol.GetUpperBound(0)+1; row++)
						{
							for(int col=0; col < multiCol.GetUpperBound(1)+1; col++)
							{
								try
								{
									if(multiCol[row, col] is string)
										dataList.Add(multiCol[row, col] as string);
								}
								catch(Exception e)
								{
									Log("GetTestData - Exception : " + e.ToString());
								}
							}					
						}
						testData	= new TestDataList(new TestDataElementList(dataList.ToArray()));
					}
					break;

				case TESTDATA_PAGESCREENS:
					ret	= SiebelInfoProviderHelper.GetSiebelCASInfoProvider().Submit(ods, "GetData", null, out dataReturned, out error);

					if	( (ret == (int)CASErrorCodes.CAS_SUCCESS)	&&
						((error == string.Empty)	||
						(error == null))	&&
						(dataReturned != null) )
					{
						object[,] multiCol	= dataReturned as object [,];
						int itemsCount		= (int)GetProperty("ScreenCount");
						// Only ScreenCount rows of column 0 are read; an index past the array
						// throws inside the try, is logged and skipped, so a larger ScreenCount
						// just yields fewer entries.
						for(int row=0; row < itemsCount; row++)
						{
							/* screen strings are at the 0th column */
							try
							{
								if(multiCol[row, 0] is string)
									dataList.Add(multiCol[row, 0] as string);
							}
							catch(Exception e)
							{
								Log("GetTestData - Exception : " + e.ToString());
							}
						}
						testData	= new TestDataList(new TestDataElementList(dataList.ToArray()));
					}
					break;

				case TESTDATA_PAGEVIEWS:
					ret	= SiebelInfoProviderHelper.GetSiebelCASInfoProvider().Submit(ods, "GetData", null, out dataReturned, out error);

					if	( (ret == (int)CASErrorCodes.CAS_SUCCESS)	&&
						((error == string.Empty)	||
						(error == null))	&&
						(dataReturned != null) )
					{
						object[,] multiCol	= dataReturned as object [,];
						int itemsCount		= (int)GetProperty("ViewCount");
						// Same as screens, but ViewCount rows of column 1.
						for(int row=0; row < itemsCount; row++)
						{
							/* views are at the 1st column */
							try
							{
								if(multiCol[row, 1] is string)
									dataList.Add(multiCol[row, 1] as string);
							}
							catch(Exception e)
							{
								Log("GetTestData - Exception : " + e.ToString());
							}
						}
						testData	= new TestDataList(new TestDataElementList(dataList.ToArray()));
					}
					break;
				
				case TESTDATA_SELECTEDITEM:
					/* here both pagescreen and pageView selected will appear as the data */
					dataList.Add(GetProperty("ActiveScreen"));
					dataList.Add(GetProperty("ActiveView"));
					// The screen is listed first and the view second.
					testData	= new TestDataList(new TestDataElementList(dataList.ToArray()));
					break;

				case TESTDATA_SELECTEDSCREEN:
					dataList.Add(GetProperty("ActiveScreen"));
					testData	= new TestDataList(new TestDataElementList(dataList.ToArray()));
					break;

				case TESTDATA_SELECTEDVIEW:
					dataList.Add(GetProperty("ActiveView"));
					testData	= new TestDataList(new TestDataElementList(dataList.ToArray()));
					break;

				default:
					testData	= base.GetTestData(testDataType);
					break;
			}					
			return testData;
		}

		/// <summary>
		/// The name is checked with an empty Origin rather than Screen or View. A missing wrapper
		/// also makes IsExists false, so that case throws here before the null check below.
		/// </summary>
		public void Goto(string Screen)
		{
			if(!IsExists(Screen,""))
			{
				throw new SiebelItemNotFoundException(
					string.Format(
					"SiebPageTab.Goto(\"{0}\"), Screen \"{0}\" is not valid",
					Screen));
			}
			SiebelWrapperObject testObject = theTestObject as SiebelWrapperObject;

			if ( testObject == null ) {
				Log("SiebPageTabs::Goto testObj is null. returning");
				return;
			}

			string ods = testObject.ODS;

			string method = "Goto";
			object[] NTParams = new object[1];
			NTParams[0] = Screen;
			Submit(ods, method, NTParams);
		}

		/// <summary>
		/// Validated and submitted as a screen; GotoView below does the same for views.
		/// </summary>
		public void GotoScreen(string Screen)
		{
			if(!IsExists(Screen,"Screen"))
			{
				throw new SiebelItemNotFoundException(
					string.Format(
					"SiebPageTab.GotoScreen(\"{0}\"), Screen \"{0}\" is not valid",
					Screen));
			}

			SiebelWrapperObject testObject = theTestObject as SiebelWrapperObject;

			if ( testObject == null ) {
				Log("SiebPageTabs::GotoScreen testObj is null. returning");
				return;
			}

			string ods = testObject.ODS;

			string method = "GotoScreen";
			object[] NTParams = new object[1];
			NTParams[0] = Screen;
			Submit(ods, method, NTParams);
		}

		public void GotoView(string View)
		{
			if(!IsExists(View,"View"))
			{
				throw new SiebelItemNotFoundException(
					string.Format(
					"SiebPageTab.GotoView(\"{0}\"), View \"{0}\" is not valid",
					View));
			}

			SiebelWrapperObject testObject = theTestObject as SiebelWrapperObject;

			if ( testObject == null ) {
				Log("SiebPageTabs::GotoView testObj is null. returning");
				return;
			}

			string ods = testObject.ODS;

			string method = "GotoView";
			object[] NTParams = new object[1];
			NTParams[0] = View;
			Submit(ods, method, NTParams);
		}

		/// <summary>
		/// No existence check here; a null provider answer is returned as null.
		/// </summary>
		public string GetRepositoryName(string UIName, string Origin)
		{
			SiebelWrapperObject testObject = theTestObject as SiebelWrapperObject;

			if ( testObject == null ) {
				Log("SiebPageTabs::GetRepositoryName testObj is null. returning");
				return null;
			}
			string ods = testObject.ODS;
			string method = "GetRepositoryName";
			object ret = null;
			object[] NTParams = new object[2];
			NTParams[0] = UIName;
			NTParams[1] = Origin;
			ret = Submit(ods, method, NTParams);
			if ( ret == null ) return null;
			return (string) ret;
		}

		/// <summary>
		/// Index is zero-based and checked against ScreenCount or ViewCount, picked by comparing
		/// Origin with Screen or View; any other Origin leaves count at 0, so every index throws.
		/// Example: ScreenCount 4 with Origin Screen accepts 0 to 3 and reports range [0..3].
		/// </summary>
		public string GetRepositoryNameByIndex(int Index, string Origin)
		{
			// count
			int		count	= 0;
			if(Origin.CompareTo("Screen") == 0)
			{
				count	= System.Convert.ToInt32((GetProperty("ScreenCount")));
			}
			else if(Origin.CompareTo("View") == 0)
			{
				count	= System.Convert.ToInt32((GetProperty("ViewCount")));
			}	
			if(( Index < 0 ) || ( Index >= count ) ) 
			{
				throw new SiebelItemNotFoundException(
							string.Format("SiebPageTab.GetRepositoryNameByIndex({0}, \"{1}\"), {1} index {0} is not valid; Valid range is [0..{2}];", Index, Origin, count-1 ) );
			}

			SiebelWrapperObject testObject = theTestObject as SiebelWrapperObject;

			if ( testObject == null ) {
				Log("SiebPageTabs::GetRepositoryNameByIndex testObj is null. returning");
				return null;
			}

			string ods = testObject.ODS;
			string method = "GetRepositoryNameByIndex";
			object ret = null;
			object[] NTParams = new object[2];
			NTParams[0] = Index;
			NTParams[1] = Origin;
			ret = Submit(ods, method, NTParams);
			if ( ret == null ) return null;
			return (string) ret;
		}

		/// <summary>
		/// The repository name is validated under the same Origin before the lookup is sent.
		/// </summary>
		public string GetUIName(string RepositoryName, string Origin)
		{
			if(!IsExists(RepositoryName, Origin))
			{
				throw new SiebelItemNotFoundException(
							string.Format("SiebPageTab.GetUIName(\"{0}\", \"{1}\"), {1} repository name \"{0}\" is not valid;", RepositoryName, Origin ) );
			}

			SiebelWrapperObject testObject = theTestObject as SiebelWrapperObject;

			if ( testObject == null ) {
				Log("SiebPageTabs::GetUIName testObj is null. returning");
				return null;
			}
			string ods = testObject.ODS;
			string method = "GetUIName";
			object ret = null;
			object[] NTParams = new object[2];
			NTParams[0] = RepositoryName;
			NTParams[1] = Origin;

			ret = Submit(ods, method, NTParams);
			if ( ret == null ) return null;
			return (string) ret;
		}

		/// <summary>
		/// Both arguments are submitted unchanged, and a null answer reads as false.
		/// </summary>
		public bool IsExists(string RepositoryName, string Origin)
		{
			SiebelWrapperObject testObject = theTestObject as SiebelWrapperObject;

			if ( testObject == null ) {
				Log("SiebPageTabs::IsExists testObj is null. returning");
				return false;
			}

			string ods = testObject.ODS;
			string method = "IsExists";
			object ret = null;
			object[] NTParams = new object[2];
			NTParams[0] = RepositoryName;
			NTParams[1] = Origin;
			ret = Submit(ods, method, NTParams);

			if ( ret == null ) return false;
			return (bool) ret;
		}

		/// <summary>
		/// Property names reported by GetPropertyNames; the count and active entries are also read
		/// by GetTestData and GetRepositoryNameByIndex.
		/// </summary>
		private static object[] m_properties = new object[]{
															   "ClassName",
															   "RepositoryName",
															   "UIName",
															   "Count",
															   "ScreenCount",
															   "ViewCount",
															   "ActiveScreen",
															   "ActiveView",
			};

		protected override object[] GetPropertyNames()
		{
			return m_properties;
		}
	}

}
