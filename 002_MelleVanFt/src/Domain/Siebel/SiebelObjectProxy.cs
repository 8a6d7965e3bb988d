using System;
using System.Collections;
using System.Diagnostics;
using System.Drawing;
using System.Runtime.InteropServices;

using Domain = MelleVan.Ft.Domain;
using Script = MelleVan.Ft.Script;
using Siebel;
using Obj = MelleVan.Ft.Domain.Siebel;

using MelleVan.Ft.Util;
using MelleVan.Ft.Object.Interfaces;
using MelleVan.Ft.Script;
using MelleVan.Ft.Value;
using MelleVan.Ft;
using MelleVan.Ft.Sys;
using MelleVan.Ft.Object;
using MelleVan.Ft.Object.Library;
using MelleVan.Ft.Vp;
using MelleVan.Ft.Vp.Impl;
using System.Threading;
using MelleVan.Ft.Sys.Graphical;

using MelleVan.Ft.Domain.Siebel.Internal;

namespace MelleVan.Ft.Domain.Siebel {
	using Point = System.Drawing.Point;
	using Object = System.Object;
	/// <summary>
	/// Base class for all Siebel test objects.  
	/// This class implements IProxyTestObject and handles all communications related
	/// with siebel.
	/// </summary>
	/// 
	public class SiebelObjectProxy : ProxyTestObject, IDisposable, IGraphical {

		#region Private Members

		protected const string TESTDATA_TEXT = "text";
		protected const string TESTDATA_TABLE = "table";

		protected const string REPOSITORY_NAME = "RepositoryName";
		protected const string CLASS_NAME = "ClassName";

		public const string SIEBAPPLETOBJECT_CLASSNAME = "SiebAppletTestObject";
		public const string SIEBAPPLICATIONOBJECT_CLASSNAME = "SiebApplicationTestObject";
		public const string SIEBBUTTONOBJECT_CLASSNAME = "SiebButtonTestObject";
		public const string SIEBCALCULATOROBJECT_CLASSNAME = "SiebCalculatorTestObject";
		public const string SIEBCALENDAROBJECT_CLASSNAME = "SiebCalendarTestObject";
		public const string SIEBCHECKBOXOBJECT_CLASSNAME = "SiebCheckboxTestObject";
		public const string SIEBCOMMUNICATIONSTOOLBAROBJECT_CLASSNAME = "SiebCommunicationsToolbarTestObject";
		public const string SIEBCURRENCYOBJECT_CLASSNAME = "SiebCurrencyTestObject";
		public const string SIEBLISTOBJECT_CLASSNAME = "SiebListTestObject";
		public const string SIEBMENUOBJECT_CLASSNAME = "SiebMenuTestObject";
		public const string SIEBPAGETABSOBJECT_CLASSNAME = "SiebPageTabsTestObject";
		public const string SIEBPDQOBJECT_CLASSNAME = "SiebPDQTestObject";
		public const string SIEBPICKLISTOBJECT_CLASSNAME = "SiebPicklistTestObject";
		public const string SIEBRICHTEXTOBJECT_CLASSNAME = "SiebRichTextTestObject";
		public const string SIEBSCREENOBJECT_CLASSNAME = "SiebScreenTestObject";
		public const string SIEBSCREENVIEWSOBJECT_CLASSNAME = "SiebScreenViewsTestObject";
		public const string SIEBTASKASSISTANTOBJECT_CLASSNAME = "SiebTaskAssistantTestObject";
		public const string SIEBTEXTAREAOBJECT_CLASSNAME = "SiebTextAreaTestObject";
		public const string SIEBTEXTOBJECT_CLASSNAME = "SiebTextTestObject";
		public const string SIEBTHREADBAROBJECT_CLASSNAME = "SiebThreadbarTestObject";
		public const string SIEBTOOLBAROBJECT_CLASSNAME = "SiebToolbarTestObject";
		public const string SIEBTREEOBJECT_CLASSNAME = "SiebTreeTestObject";
		public const string SIEBVIEWAPPLETSOBJECT_CLASSNAME = "SiebViewAppletsTestObject";
		public const string SIEBVIEWOBJECT_CLASSNAME = "SiebViewTestObject";
		public const string SIEBTASKOBJECT_CLASSNAME = "SiebTaskTestObject";
		public const string SIEBTASKSTEPOBJECT_CLASSNAME = "SiebTaskStepTestObject";
		public const string SIEBTASKUIPANEOBJECT_CLASSNAME = "SiebTaskUIPaneTestObject";
		public const string SIEBTASKLINKOBJECT_CLASSNAME = "SiebTaskLinkTestObject";
		public const string SIEBINKDATAOBJECT_CLASSNAME = "SiebInkDataTestObject";
		public const string SIEBALPHATABSOBJECT_CLASSNAME = "SiebAlphaTabsTestObject";

		private const int CAS_METHOD_INVALID = -12;
		private const int CAS_ODS_EMPTY = -1008;
		private const int CAS_INVALID_ODS = -1009;
		private const int CAS_METHOD_EMPTY = -1010;
		private const int CAS_INVALID_METHOD = -1011;
		private const int CAS_INVALID_ARG_COUNT = -1012;
		private const int CAS_INVALID_ARG_TYPE = -1013;
		private const int CAS_INVALID_ARG_VALUE = 1014;
		private const int CAS_ODS_NOT_UNIQUE = -1015;
		private const int SIEBEL_APP_NOT_FOUND = -1018;
		private const int CAS_APPLICATION_BUSY = -1019;
		private const int CAS_EXECUTION_FAILURE = -1022;


		#endregion // Private Members

		#region Protected Helper Members

		/// <summary>
		/// An instance of the SiebelTestDomainImplementation since there is a static instance of the
		/// Siebel Domain being dealt with in the ProxyTestObject when the domain is not required
		/// </summary>
		protected SiebelTestDomainImplementation domain = null;

		/// <summary>
		/// This represents the channel used for communications between processes.
		/// </summary>
		protected IChannel channel;

		/// <summary>
		/// An hash table of the properties dynamically added by the user to the object
		/// </summary>
		protected Hashtable addedProperties = null;
		/// <summary>
		/// An hash table of the weights of the properties dynamically added by the user to the object
		/// </summary>
		protected Hashtable addedPropWeights = null;

		#endregion // Protected Helper Members

		#region Public

		/// <summary>
		/// Debug handler for this object.
		/// </summary>
		public static FtDebug debug = new FtDebug("SiebelObjectProxy");

		public string siebel77Version = "7.8.7";
		public string siebel77NewVersion = "7.8.9";

		#endregion // Public

		#region ctor and disposable methods implmentation

		/// <summary>
		/// SiebelObjectProxy constructor. 
		/// </summary>
		/// <param name="domain">The Siebel Domain implementation</param>
		/// <param name="channel">The ProxyTestObject's channel.</param>
		/// <param name="theObject">The object to be wrapped by this SiebelObjectProxy.</param>
		public SiebelObjectProxy(SiebelTestDomainImplementation domain, IChannel channel, Object theObject) : base(theObject) {
			this.domain = domain;
			this.channel = channel;
			addedProperties = new Hashtable();
			addedPropWeights = new Hashtable();
		}

		/// <summary>
		/// Disposes of the <see cref="SiebelObjectProxy"/> instance.
		/// </summary>
		public void Dispose() {
			// Dispose empties and drops the added-property tables. After this, GetProperty and
			// AddRecognitionProperty throw NullReferenceException.
			if (addedProperties != null) {
				addedProperties.Clear();
				addedProperties = null;
			}
			if (addedPropWeights != null) {
				addedPropWeights.Clear();
				addedPropWeights = null;
			}
			this.domain = null;
			this.channel = null;
		}

		#endregion // ctor and disposable methods implmentation



		#region ProxyTestObject Members

		/// <summary>
		/// When we need to skip an object depending on its property.
		/// Value 3 means: skip if invisible && disabled
		/// </summary>
		public override ScriptCommandFlags GetScriptCommandFlags() {
			// A control inside a list always gets flags 0. That way playback does not skip it when
			// it is invisible or disabled.
			long flags = 0;
			if (GetParent() is SiebListProxy) {
				// We don't want to search for parent in case of a List, Detect the case of a List here and reset the flags
				return new ScriptCommandFlags(flags);
			}
			try {
				// 1: disabled, 2: invisible
				flags = (IsEnabled() ? 0 : 1) | (IsShowing() ? 0 : 2);
			} catch (Exception e) {
				// If the state cannot be read, the flags stay 0 and nothing is skipped.
				debug.Warning("Error finding script command flags : {0}", e.Message);
			}
			return new ScriptCommandFlags(flags);
		}

		public override IChannel GetChannel() {
			return channel;
		}

		public override bool ShouldBeMapped() {
			return true;
		}

		public override bool Equals(Object obj) {
			bool bTestRes = false;
			if (null == obj) {
				bTestRes = false;
			} else if (obj is SiebelObjectProxy) {
				// Two proxies are equal when their wrapped objects are equal. This matches
				// GetHashCode, which hashes the wrapped object.
				bTestRes = theTestObject.Equals(((SiebelObjectProxy)obj).theTestObject);
			} else {
				bTestRes = base.Equals(obj);
			}
			return bTestRes;
		}

		public override int GetHashCode() {
			return theTestObject != null ? theTestObject.GetHashCode() : 0;
		}
        
		public override string GetObjectClassName() {
			SiebelWrapperObject obj = this.theTestObject as SiebelWrapperObject;
			if (null == obj) return null;
			Log("GetObjectClassName - Returning:" + obj.ClassName);
			return obj.ClassName;
		}

		public override ProxyTestObject[] GetChildren() {
			Log("GetChildren - ");
			return PvtGetOwnedObjects();
		}

		public override ProxyTestObject GetParent() {
			Log("GetParent -");
			return PvtGetOwner();
		}

		public override ProxyTestObject GetMappableParent() {
			Log("GetMappableParent -");
			return GetParent();
		}

		public override ProxyTestObject GetTopParent() {
			Log("GetTopParent -");
			ProxyTestObject topParent = this;
			// This follows GetParent until it returns null; an object with no parent is its own top.
			while (topParent.GetParent() != null) {
				topParent = topParent.GetParent();
			}
			return topParent;
		}

		public override String GetUniqueId() {
			SiebelWrapperObject obj = this.theTestObject as SiebelWrapperObject;
			// Objects without a wrapper all share the id "SiebelControl", so such ids are not
			// unique.
			return obj != null ? obj.ODS : "SiebelControl";
		}

		public override Object GetIndexer(String name, Object[] indexes) {
			throw new UnsupportedMethodException(GetObjectClassName(), "GetIndexer");
		}

		public override IndexerInfo[] GetIndexers() {
			throw new UnsupportedMethodException(GetObjectClassName(), "GetIndexers");
		}

		public override void SetIndexer(String name, Object[] indexes, Object val) {
			throw new UnsupportedMethodException(GetObjectClassName(), "SetIndexer");
		}

		public override void SetProperty(String propertyName, Object value) {
			Log("SetProperty -");
		}

		public override void ProcessMouseEvent(IMouseActionInfo action) {
			//ignore the mouse event.
			action.SetActionMethodSpecification(MethodSpecification.Ignore(""));
		}

		public override bool SuppressKeyAction() {
			return true;
		}

		public override bool HasAddedRecognitionProperties() {
			return addedProperties != null && addedProperties.Count > 0;
		}

		/// <summary>
		/// Returns the object's descriptive name. 
		/// </summary>
		public override String GetDescriptiveName() {
			Log("GetDescriptiveName -");
			SiebelWrapperObject tmpObject = this.theTestObject as SiebelWrapperObject;
			if (tmpObject != null) {
				String repName = null;
				// The UI name is used when configured. The code falls back to the repository name
				// only when the UI name is null; an empty UI name is kept.
				if (RFTConfig.UseUINameInScript)
					repName = tmpObject.UIName;
				if (repName == null)
					repName = tmpObject.RepositoryName;
				return repName;
			}
			return null;
		}

		/// <summary>
		/// Returns the object's role. 
		/// </summary>
		public override String GetRole() {
			Log("GetRole -");
			SiebelWrapperObject tmpObject = this.theTestObject as SiebelWrapperObject;
			String retVal = tmpObject != null ? tmpObject.ClassName : null;
			Log("GetRole returning " + retVal);
			return retVal;
		}

		/// <summary>
		/// Returns the list of all the mappable children in the Siebel hierarchy. 
		/// </summary>
		public override ProxyTestObject[] GetMappableChildren() {
			return GetChildren();
		}

		/// <summary>
		/// Returns the list of all the methods of Siebel objects captured by RFT. 
		/// </summary>
		public override MelleVan.Ft.Value.MethodInfo[] GetMethods() {
			return null;
		}

		/// <summary>
		/// Returns the method name and literal arguments specifying the target site of a mouse action for the 
		/// Siebel object proxy. 
		/// </summary>
		public override MethodSpecification GetMethodSpecForPoint(Point pt) {
			Log("GetMethodSpecForPoint -");
			return null;
		}

		public override Hashtable GetNonValueProperties() {
			Log("GetNonValueProperties -");
			return (new HashtableEx());
		}

		/// <summary>
		/// Returns the list of all the children that forms the Siebel hierarchy. 
		/// </summary>
		public ProxyTestObject[] PvtGetOwnedObjects() {
			Log("PvtGetOwnedObjects - " + GetRepositoryName());
			SiebelWrapperObject siebelObject = this.theTestObject as SiebelWrapperObject;
			if (siebelObject == null) {
				return null;
			}
			Object returnValue = null;
			String exc = null;

			int ret = SiebelInfoProviderHelper.GetSiebelCASInfoProvider().Submit(siebelObject.ODS, "GetChildren", null, out returnValue, out exc);
			Log(String.Format("Submit - ReturnValue:({0},{1}) Err:{2}", ret, returnValue, exc));

			// Errors are handled only when no value came back and error text is present. A partial
			// result with an error is still turned into children.
			if (returnValue == null && exc != null && exc.Length != 0) {
				HandleError(siebelObject.ODS, "GetChildren", null, ret, returnValue, exc, true);
			}
			if (returnValue != null) {
				Array newOdsList = returnValue as Array;

				if (newOdsList != null && newOdsList.Length > 0) {
					var children = new ProxyTestObject[newOdsList.Length];

					int i = 0;
					// Each element must be a string ODS, or the foreach cast throws
					// InvalidCastException.
					foreach (String childOds in newOdsList) {
						SiebelWrapperObject wrapperObject = SiebelWrapperObject.Get(childOds, Rectangle.Empty);
						children[i++] = domain.GetProxy(wrapperObject, channel);
					}
					return children;
				}
			}

			return new ProxyTestObject[0];

		}

		/// <summary>
		/// Returns an empty list; owned objects are not reported for Siebel test objects.
		/// </summary>
		public override ProxyTestObject[] GetOwnedObjects() {
			return new ProxyTestObject[0];
		}

		/// <summary>
		/// Not supported for Siebel test objects; returns null.
		/// </summary>
		public override ProxyTestObject GetOwner() {
			return null;
		}

		/// <summary>
		/// Returns the proxy of the Siebel test object that owns this Siebel test object.
		/// </summary>
		public ProxyTestObject PvtGetOwner() {
			Log("PvtGetOwner -");
			SiebelWrapperObject siebelObject = this.theTestObject as SiebelWrapperObject;
			SiebelWrapperObject parent = SiebelWrapperObject.GetParent(siebelObject);
			if (parent == null) {
				Log("Parent is NULL : returning");
				return null;
			}

			ProxyTestObject proxyTestObject = this.domain.GetProxy(parent, channel);
			Log("PvtGetOwner -" + parent.ODS);
			return proxyTestObject;
		}

		/// <summary>
		/// Returns a hashtable containing the names and values of all standard properties of an object. 
		/// The standard properties are platform-specific attributes of the object that are readily available.
		/// </summary>
		public override Hashtable GetProperties() {
			Log("GetProperties -:");
			SiebelWrapperObject obj = this.theTestObject as SiebelWrapperObject;
			// This throws NullReferenceException if the wrapped object is not a
			// SiebelWrapperObject.
			String odsString = obj.ODS;
			if (string.IsNullOrEmpty(odsString)) {
				return (new HashtableEx());
			}
			Object returnValue = null;
			String exc = null;
			int ret = SiebelInfoProviderHelper.GetSiebelCASInfoProvider().Submit(odsString, "GetProperties", GetPropertyNames(), out returnValue, out exc);
			if (ret != 0 || returnValue == null) {
				Log("GetProperties:Failed to get properties from siebel, err:" + exc);
				return (new HashtableEx());
			}
			try {
				HashtableEx hashTable = new HashtableEx();
				Object[,] properties = returnValue as Object[,];
				// The bound check needs at least two rows. A one-row result, with upper bound 0,
				// is treated as empty and returns an empty table. Each row is (name, value); rows
				// with a null or empty name are skipped.
				if (properties != null && properties.GetUpperBound(0) > 0) {
					for (int i = 0, len = properties.GetUpperBound(0); i <= len; i++) {
						if (properties[i, 0] != null && !properties[i, 0].Equals("")) {
							// Add throws on a duplicate name. The catch below then discards every
							// row gathered so far and returns an empty table.
							hashTable.Add(properties[i, 0].ToString(), properties[i, 1]);
						}
						Log("GetProperties:PropName:" + properties[i, 0] + " value:" + properties[i, 1]);
					}
					return hashTable;
				}
			} catch (Exception e) {
				Log("GetProperties:Exception message is:" + e.Message);
			}
			return (new HashtableEx());
		}

		/// <summary>
		/// Returns the value for the specified propertyName, if the property has a read method.
		/// </summary>
		public override Object GetProperty(String propertyName) {
			Log("GetProperty - " + propertyName);
			Object val = null;
			switch (propertyName) {
			case REPOSITORY_NAME:
				val = GetRepositoryName();
				break;
			case CLASS_NAME:
				val = GetObjectClassName();
				break;
			default:
				// Properties added by the user take precedence over values from the application.
				// Only RepositoryName and ClassName are answered before them.
				if (addedProperties.Contains(propertyName)) {
					val = addedProperties[propertyName];
				} else {
					String exc = null;
					SiebelWrapperObject obj = this.theTestObject as SiebelWrapperObject;
					int ret = SiebelInfoProviderHelper.GetSiebelCASInfoProvider().Submit(obj.ODS, "GetProperty", propertyName, out val, out exc);
					// An empty error text means success even if ret is non-zero; HandleError only
					// throws when ret is also non-zero.
					if (exc != null && exc != string.Empty) {
						ArrayList list = new ArrayList();
						list.Add(propertyName);
						HandleError(obj.ODS, "GetProperty", list.ToArray(typeof(Object)) as Object[], ret, val, exc);
					}
				}
				break;
			}
			Log("GetProperty, Property:" + propertyName + ", value:" + val);
			return val;
		}

		public override void AddRecognitionProperty(String property, Object val, int weight) {
			addedProperties[property] = val;
			addedPropWeights[property] = weight;
		}

		public override ProxyTestObject GetProxy() {
			return this;
		}

		public override Hashtable GetRecognitionProperties() {
			String domainName = domain.GetName();
			// If the class has no attributes, the base types of the wrapped object are tried from
			// nearest to farthest. Note that the first lookup uses the class name, while the
			// fallback uses .NET type full names.
			Hashtable attrs = RecognitionAttributesManager.GetRecognitionAttributes(GetObjectClassName(), domainName);
			if (attrs == null) {
				Type c = theTestObject.GetType();
				for (Type baseType = c.BaseType; baseType != null; baseType = baseType.BaseType) {
					attrs = RecognitionAttributesManager.GetRecognitionAttributes(baseType.FullName, domainName);
					if (attrs != null)
						break;
				}

				if (attrs == null) {
					throw new RecognitionAttributesManagerException(
						"Recognition Attributes of class " + GetObjectClassName() + " are not found");
				}
			}
			HashtableEx hashTable = new HashtableEx();
			IEnumerator keys = attrs.Keys.GetEnumerator();
			while (keys.MoveNext()) {
				String keyValue = (String)keys.Current;
				try {
					hashTable.Put(keyValue, GetProperty(keyValue));
				} catch (PropertyNotFoundException pe) {
					SiebelObjectProxy.debug.Debug(pe.ToString());
				}
			}
			return hashTable;
		}

		public override int GetRecognitionPropertyWeight(String propertyName) {
			if (propertyName == null || propertyName.Trim().Length == 0) {
				return 0;
			}
			String domainName = domain.GetName();
			Hashtable attrToWeight = RecognitionAttributesManager.GetRecognitionAttributes(GetObjectClassName(), domainName);

			if (attrToWeight == null) {
				Type c = theTestObject.GetType();
				for (Type baseType = c.BaseType; baseType != null; baseType = baseType.BaseType) {
					attrToWeight = RecognitionAttributesManager.GetRecognitionAttributes(baseType.FullName, domainName);
					if (attrToWeight != null)
						break;
				}

				if (attrToWeight == null) {
					throw new RecognitionAttributesManagerException("Unable to find the recognition properties of class"
					   + GetObjectClassName() + propertyName + " properties weight");
				}
			}

			// Weights are stored as strings. A missing or blank weight throws. A non-numeric
			// weight throws FormatException from Int32.Parse.
			String weight = (String)attrToWeight[propertyName];
			if (weight != null && weight.Trim().Length > 0) {
				return Int32.Parse(weight);
			} else {
				throw new RecognitionAttributesManagerException("Unable to find the recognition properties for class"
				   + GetObjectClassName() + propertyName + " properties weight");
			}
		}

		public override Object GetRegisteredId() {
			return base.GetRegisteredId();
		}

		/// <summary>
		/// Returns test data for the specified test data type. 
		/// </summary>
		public override ITestData GetTestData(String testDataType) {
			Log("GetTestData - " + testDataType);
			SiebelWrapperObject obj = this.theTestObject as SiebelWrapperObject;
			if (obj == null) {
				return null;
			}

			String ods = obj.ODS;
			ITestData retVal = null;
			String[,] dataMethods = GetDataMethods();
			// Each row of the data-method table is (type name, method, kind, description, header
			// flag). Every row whose type name matches is run, and the last match wins.
			for (int i = 0, len = dataMethods.GetUpperBound(0); i <= len; i++) {
				String dataMethodName = dataMethods[i, 0];
				if (dataMethodName.Equals(testDataType)) {
					String methodName = dataMethods[i, 1];
					String dataType = dataMethods[i, 2];

					bool checkHead = true;
					try {
						// A header flag that is missing or not numeric leaves checkHead true. A
						// flag of "0", as in the default table, makes it false.
						checkHead = int.Parse(dataMethods[i, 4]) == 1;
					} catch {
					}

					Object returnValue = null;
					String exc = null;
					int ret = -1;
					switch (dataType) {
					case TESTDATA_TEXT:
						ret = SiebelInfoProviderHelper.GetSiebelCASInfoProvider().Submit(ods, methodName, null, out returnValue, out exc);
						if (ret == 0 && (exc == string.Empty || exc == null)) {
							if (returnValue != null) {
								retVal = new TestDataText(returnValue.ToString());
								break;
							}
							// When the text method returns null, the table data is fetched and
							// flattened to text separated by spaces.
							ret = SiebelInfoProviderHelper.GetSiebelCASInfoProvider().Submit(ods, "GetData", null, out returnValue, out exc);

							String text = "";
							if (ret == 0) {
								if (exc == string.Empty || exc == null) {
									if (returnValue != null) {
										object[,] buffer = returnValue as object[,];
										for (int j = 0; j <= buffer.GetUpperBound(0); j++) {
											if (buffer.GetUpperBound(1) == 0) {
												text += buffer[j, 0] + " ";
											} else {
												for (int k = 0; k <= buffer.GetUpperBound(1); k++) {
													text += buffer[j, k] + " ";
												}
											}
										}
									}
								}
							}
							retVal = new TestDataText(text);
						}
						break;
					case TESTDATA_TABLE:
						ret = SiebelInfoProviderHelper.GetSiebelCASInfoProvider().Submit(ods, methodName, null, out returnValue, out exc);
						if (ret == 0 && (exc == string.Empty || exc == null)) {
							if (returnValue != null) {
								TestDataTable table = new TestDataTable("Table data", "Table data", "TESTDATA_TABLE");

								object[,] buffer = returnValue as object[,];

								// With the header flag set, the buffer is transposed: each column
								// of the source becomes one table row. Without it, the rows are
								// copied as they are. Null cells become empty strings.
								if (checkHead) {
									// The same row array is reused for every Add. Whether the
									// table copies it depends on TestDataTable.
									object[] row = new object[buffer.GetUpperBound(0) + 1];
									for (int sourceColumn = buffer.GetLowerBound(1); sourceColumn <= buffer.GetUpperBound(1); sourceColumn++) {
										for (int sourceRow = buffer.GetLowerBound(0); sourceRow <= buffer.GetUpperBound(0); sourceRow++) {
											var val = buffer[sourceRow, sourceColumn];
											if (val == null)
												val = string.Empty;
											row[sourceRow] = val;
										}
										table.Add(row);
									}
								} else {
									object[] row = new object[buffer.GetUpperBound(1) + 1];
									for (int sourceRow = buffer.GetLowerBound(0); sourceRow <= buffer.GetUpperBound(0); sourceRow++) {
										for (int sourceColumn = buffer.GetLowerBound(1); sourceColumn <= buffer.GetUpperBound(1); sourceColumn++) {
											var val = buffer[sourceRow, sourceColumn];
											if (val == null)
												val = string.Empty;
											row[sourceColumn] = val;
										}
										table.Add(row);
									}
								}

								retVal = table;
								break;
							}
						}
						// A failed call or a null table result yields empty text rather than null.
						retVal = new TestDataText("");
						break;
					}
				}
			}
			return retVal;
		}

		/// <summary>
		/// Returns a hashtable containing test data types and their descriptions.
		/// </summary> 
		public override Hashtable GetTestDataTypes() {
			Log("GetTestDataTypes -");
			HashtableEx ht = new HashtableEx();
			String[,] dataMethods = GetDataMethods();
			for (int i = 0, len = dataMethods.GetUpperBound(0); i <= len; i++) {
				String dataMethodName = dataMethods[i, 0];
				String dataType = dataMethods[i, 2];
				String description = dataMethods[i, 3];
				switch (dataType) {
				case TESTDATA_TEXT:
				case TESTDATA_TABLE:
					ht.Add(dataMethodName, description);
					break;
				}
			}
			return ht;
		}

		public override TestDomainImplementation GetTestDomain() {
			return domain;
		}

		public override Hashtable GetStandardProperties() {
			return GetProperties();
		}

		public override String GetTestObjectClassName() {
			return "TestObject";
		}

		public override ProxyTestObject GetTopMappableParent() {
			return null;
		}

		public override ProxyTestObject GetVisualTopParent() {
			return null;
		}

		#endregion // ProxyTestObject Members

		/// <summary>
		/// Submits the method to Siebel for the ODS of this object.
		/// </summary>
		/// <param name="method">Name of the Method.</param>
		/// <param name="subItems">A list of Object[] arguments to be passed to Siebel.</param>
		/// <returns>The value returned by Siebel.</returns>
		public Object Submit(string method, params Object[] subItems) {
			Object returnValue = null;
			SiebelWrapperObject obj = this.theTestObject as SiebelWrapperObject;
			returnValue = Submit(obj.ODS, method, subItems);
			return returnValue;
		}

		public bool EnsureObjectIsVisible() {
			return true;
		}

		static Process GetParentProcess(int pid) {
			int ppid = 0;
			int pProcessId = pid;

			// This takes a snapshot of all processes and scans it for the entry whose process id
			// matches, to read its parent id. The snapshot handle is not closed on any path.
			IntPtr handleToSnapshot = CreateToolhelp32Snapshot(SiebelObjectProxy.TH32CS_SNAPPROCESS, 0);
			if (handleToSnapshot == IntPtr.Zero) return null;

			PROCESSENTRY32 procentry = new PROCESSENTRY32();
			// dwSize must hold the marshalled size of the struct before Process32First, or the
			// call fails.
			procentry.dwSize = (uint)Marshal.SizeOf(typeof(PROCESSENTRY32));

			if (false == Process32First(handleToSnapshot, ref procentry)) return null;

			do {
				if (pProcessId == procentry.th32ProcessID) {
					ppid = (int)procentry.th32ParentProcessID;
				}
			} while (ppid == 0 && Process32Next(handleToSnapshot, ref procentry));

			if (ppid > 0) {
				// Process.GetProcessById throws ArgumentException if the parent has already
				// exited.
				return Process.GetProcessById(ppid);
			}
			return null;
		}

		enum GetWindow_Cmd : uint {
			GW_HWNDFIRST = 0,
			GW_HWNDLAST = 1,
			GW_HWNDNEXT = 2,
			GW_HWNDPREV = 3,
			GW_OWNER = 4,
			GW_CHILD = 5,
			GW_ENABLEDPOPUP = 6
		}

		//
		//HWND GetWindow(HWND hWnd, int wCmd); 
		//
		[DllImport("user32.dll", SetLastError = true)]
		static extern IntPtr GetWindow(IntPtr hWnd, GetWindow_Cmd uCmd);

		bool IsIEFrameWindow(IntPtr hWndChild) {
			String str = MelleVan.Ft.Sys.Graphical.Win32Layer.GetClassName(hWndChild);

			return str.Equals("Internet Explorer_Server");
		}

		bool IsRebarWindow(IntPtr hWnd) {
			String str = MelleVan.Ft.Sys.Graphical.Win32Layer.GetClassName(hWnd);

			return str.Equals("ReBarWindow32");

		}

		/// <summary>
		/// This is a depth-first search for the first window of class "Internet Explorer_Server",
		/// starting with hWnd itself. It returns IntPtr.Zero if none is found.
		/// </summary>
		IntPtr FindFirstHTML(IntPtr hWnd) {

			IntPtr resHandle = IntPtr.Zero;

			if (IsIEFrameWindow(hWnd)) {
				return hWnd;
			}

			for (IntPtr hWndChild = GetWindow(hWnd, GetWindow_Cmd.GW_CHILD);
				  hWndChild != IntPtr.Zero && resHandle == IntPtr.Zero;
				  hWndChild = GetWindow(hWndChild, GetWindow_Cmd.GW_HWNDNEXT)) {

				if (IsIEFrameWindow(hWndChild)) {
					resHandle = hWndChild;
				} else if (!IsRebarWindow(hWndChild)) {
					// Skip all the toolbar window since they contain 
					// too many windows to be iterated.
					//   

					resHandle = FindFirstHTML(hWndChild);
				}

			}

			return resHandle;
		}

		public void ClearFocus() {

			// Get Handle from current process

			IntPtr handleToHTML = System.Diagnostics.Process.GetCurrentProcess().MainWindowHandle;

			if (handleToHTML == IntPtr.Zero) {
				//Siebel 7.8 Does not work on the current Process.
				int pid = System.Diagnostics.Process.GetCurrentProcess().Id;

				Process pprocess = GetParentProcess(pid);
				if (pprocess == null && FtDebug.DEBUG) {
					debug.Error("Trouble in fetching Parent Process ot iexplore.exe");
				}

				// Only a parent named iexplore, compared case-insensitively, is searched for the
				// browser pane. Any other host leaves the handle zero and focus is not changed.
				if (pprocess != null && pprocess.ProcessName.ToLower().Equals("iexplore")) {
					IntPtr handleToProcess = pprocess.MainWindowHandle;

					handleToHTML = FindFirstHTML(handleToProcess);

					if (FtDebug.DEBUG) {
						// ToInt32 throws OverflowException on 64-bit processes if the handle does
						// not fit in 32 bits. This only runs when debug is on.
						debug.debug(String.Format("Found the First HTMLDocument {0:X} ClassName = {1} WindowName = {2} ", handleToHTML.ToInt32(),
											 MelleVan.Ft.Sys.Graphical.Win32Layer.GetClassName(handleToHTML),
											 MelleVan.Ft.Sys.Graphical.Win32Layer.GetWindowText(handleToHTML)));
					}
				}
			}

			if (handleToHTML != IntPtr.Zero) {
				int processId;
				int threadId = Win32Layer.GetWindowThreadProcessId(handleToHTML, out processId);

				// SetFocus must run on the thread that owns the browser window, so the runnable is
				// sent through a channel bound to that window's thread.
				ThreadChannel channel = new ThreadChannel(handleToHTML, threadId);
				channel.Send(new ClearFocusRunnable());
			} else {
				if (FtDebug.DEBUG) {
					debug.Error("Trouble in fetching handle for html document");
				}
			}
		}

		public struct PROCESSENTRY32 {
			public uint dwSize;
			public uint cntUsage;
			public uint th32ProcessID;
			public IntPtr th32DefaultHeapID;
			public uint th32ModuleID;
			public uint cntThreads;
			public uint th32ParentProcessID;
			public int pcPriClassBase;
			public uint dwFlags;
			/// <summary>
			/// 260 is the Win32 MAX_PATH limit on szExeFile. The struct layout must match
			/// PROCESSENTRY32 for the snapshot calls to fill it correctly.
			/// </summary>
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
			public string szExeFile;
		}
		[DllImport("kernel32.dll", SetLastError = true)]
		static extern IntPtr CreateToolhelp32Snapshot(uint dwFlags, uint th32ProcessID);
		/// <summary>
		/// 2 is TH32CS_SNAPPROCESS, which includes every process in the snapshot.
		/// </summary>
		static uint TH32CS_SNAPPROCESS = 2;

		[DllImport("kernel32.dll")]
		static extern bool Process32First(IntPtr hSnapshot, ref PROCESSENTRY32 lppe);

		[DllImport("kernel32.dll")]
		static extern bool Process32Next(IntPtr hSnapshot, ref PROCESSENTRY32 lppe);

		[DllImport("kernel32.dll")]
		static extern void OutputDebugString(String lpOutputString);

		protected class ClearFocusRunnable : ChannelRunnable {
			public ClearFocusRunnable() {
			}

			public override Object Send() {

				Window wwindow = new Window();
				wwindow.SetFocus();
				return null;
			}
		}

		public class Work {
			public object[] subItems;
			public String ods = null;
			public String method = null;

			public Work(String ods, String method, params Object[] subItems) {
				if (FtDebug.DEBUG) {
					debug.verbose("WorkerThread");
				}
				this.ods = ods;
				this.method = method;
				this.subItems = subItems;
			}

			public void submitExecThreadProc() {
				Object[] argsold = subItems;
				int ret = 0;
				if (FtDebug.DEBUG) {
					debug.Verbose("SubmitAsync From Worker Thread - {0} {1} {2}  ", ods, method, subItems != null ? subItems.Length : 0);
				}

				Object returnValue = null;
				String exc = null;
				ret = SiebelInfoProviderHelper.GetSiebelCASInfoProvider().Submit(ods,method,argsold,out returnValue,out exc);

				if (FtDebug.DEBUG) {
					debug.Verbose("SubmitAsync From Worker Thread End here.. retcode = {0} ", ret);
				}

			}
		}

		protected Object SubmitAsync(string ods, string method, params Object[] subItems) {

			if (FtDebug.DEBUG) {
				debug.Verbose("Submit Async - {0} {1} {2}", ods, method, subItems != null ? subItems.Length : 0);
			}

			Object returnValue = null;
			String siebelVersion = SiebelWrapperObject.GetVersion();
			if (FtDebug.DEBUG) {
				debug.Verbose("Submit - CurrentSiebel Version = " + siebelVersion);
			}
			// Before the command is sent, a child of a list is made the list's active control.
			// compareVersion must return greater than zero against "7.8.7", so 7.8.7 itself is
			// excluded. The ordinal check on the next line also skips the exact string "7.8.9".
			// For example, "7.8.8" activates the control and "7.8.9" does not.
			if ((this.GetParent() is SiebListProxy) && (this.compareVersion(SiebelWrapperObject.GetVersion(), siebel77Version) > 0)) {
				if (siebel77NewVersion.CompareTo(siebelVersion) != 0) {
					if (FtDebug.DEBUG) {
						debug.Verbose("Submit - Activate the child control if its parent is a SiebList and sibel version > 7.7");
					}
					SiebListProxy listProxy = this.GetParent() as SiebListProxy;
					listProxy.SetActiveControl((String)this.GetProperty(REPOSITORY_NAME));
				} else {
					if (FtDebug.DEBUG) {
						debug.Verbose("Submit - Still with Siebel 7.7  : Stay away from 'SetActiveControl' method");
					}
				}
			}

			if (FtDebug.DEBUG) {
				debug.Debug("Create new thread to performaction");
			}

			Work work = new Work(ods, method, subItems);

			// The command runs on a worker thread so that this thread never waits for it to
			// return. The worker's return value and error text are discarded, so HandleError is
			// never reached for asynchronous commands and the method always returns null.
			Thread myNewThread = new Thread(work.submitExecThreadProc);

			myNewThread.Start();

			// The two-second sleep happens only if the worker is still alive at this instant. A
			// worker that has already finished skips the wait and goes straight to restoring
			// focus.
			if (myNewThread.IsAlive) {
				if (FtDebug.DEBUG) {
					debug.Debug("New Thread is running.. just wait here for two seconds");
				}
				System.Threading.Thread.Sleep(2000);
			}

			// Focus is restored after every asynchronous command, whether or not the worker has
			// finished.
			ClearFocus();

			if (FtDebug.DEBUG)
				debug.Verbose("SubmitAsync End");

			return returnValue;
		}




		/// <summary>
		/// Submits the commands to Siebel and performs error handling based  
		/// on the error value.
		/// </summary>
		/// <param name="method">Name of the Method.</param>
		/// <param name="subItems">A list of Object[] arguments to be passed to Siebel.</param>
		/// <returns></returns>
		protected Object Submit(string ods, string method, params Object[] subItems) {

			if (FtDebug.DEBUG) {
				debug.Verbose("Submit - {0} {1} {2}", ods, method, subItems != null ? subItems.Length : 0);
			}

			object[] args = subItems;
			String err = null;
			int ret = 0;
			Object returnValue = null;
			String siebelVersion = SiebelWrapperObject.GetVersion();
			if (FtDebug.DEBUG) {
				debug.Verbose("Submit - CurrentSiebel Version = " + siebelVersion);
			}
			// This repeats the list-activation rule from SubmitAsync. The parent is fetched again
			// here, so one call may ask the automation interface for the parent several times.
			if ((this.GetParent() is SiebListProxy) && (this.compareVersion(SiebelWrapperObject.GetVersion(), siebel77Version) > 0)) {
				if (siebel77NewVersion.CompareTo(siebelVersion) != 0) {
					if (FtDebug.DEBUG) {
						debug.Verbose("Submit - Activate the child control if its parent is a SiebList and sibel version > 7.7");
					}
					SiebListProxy listProxy = this.GetParent() as SiebListProxy;
					listProxy.SetActiveControl((String)this.GetProperty(REPOSITORY_NAME));
				} else {
					if (FtDebug.DEBUG) {
						debug.Verbose("Submit - Still with Siebel 7.7  : Stay away from 'SetActiveControl' method");
					}
				}
			}

			// Error handling runs only when the error text is non-empty. A non-zero code with an
			// empty or null text returns returnValue unchanged. HandleError also returns silently
			// when the code is zero, even if text is present.
			ret = SiebelInfoProviderHelper.GetSiebelCASInfoProvider().Submit(ods, method, args, out returnValue, out err);
			if (err != null && err.Length != 0) {
				HandleError(ods, method, args, ret, returnValue, err);
			}
			return returnValue;
		}

		/// <summary>
		/// Compare two versions of the form 'x.y.z...'
		/// </summary>
		/// <param name="source">The source version.</param>
		/// <param name="target">The target version.</param>
		/// <returns>
		/// 1 if the <paramref name="source"/> is greater
		/// -1 if the <paramref name="target"/> is greater
		/// 0 if the versions are equal
		/// </returns>
		protected int compareVersion(string source, string target) {
			// Split into components
			String[] sourceComponents = source.Split('.');
			String[] targetComponents = target.Split('.');
			int sourceLen = sourceComponents.GetLength(0);
			int targetLen = targetComponents.GetLength(0);
			// The shared length, the smaller of the two counts.
			int commonLen = sourceLen < targetLen ? sourceLen : targetLen;
			// Look at common components
			for (int i = 0; i < commonLen; i++) {
				Int32 x = Convert.ToInt32(sourceComponents[i]);
				Int32 y = Convert.ToInt32(targetComponents[i]);
				if (x > y) {
					return 1;
				}

				if (x < y) {
					return -1;
				}
			}

			// Compare remaining components
			if (sourceLen > targetLen) {
				return 1;
			}

			if (sourceLen < targetLen) {
				return -1;
			}

			return 0;
		}

		/// <summary>
		/// By passing the name of the calling method.
		/// </summary>
		internal void ThrowUnsupportedMethodException() {
			StackTrace stackTrace = new StackTrace();
			// Frame 1 is the caller, so the message names the public method that refused, with its
			// parameter types. For example, Click(MouseModifiers, Point) gives
			// "Click(MouseModifiers, Point)". If this helper is inlined or wrapped, the wrong
			// frame is reported.
			StackFrame frame = stackTrace.GetFrame(1);
			System.Reflection.MethodBase method = frame.GetMethod();
			System.Reflection.ParameterInfo[] args = method.GetParameters();
			string s = "";
			for (int i = 0, count = args.Length; i < count; i++) {
				s = s + args[i].ParameterType.Name + ", ";
			}
			if (s.Length > 2) {
				s = s.Substring(0, (s.Length - 2));
			}
			throw new UnsupportedMethodException(GetObjectClassName(), method.Name + "(" + s + ")", "This method is not supported for Siebel Test Objects");
		}

		/// <summary>
		/// Handles the Error occured while execution of the method with CAS
		/// </summary>
		/// <param name="ods">The object descriptor string</param>
		/// <param name="method">The CAS method which was executed</param>
		/// <param name="args">The arguments to the CAS method</param>
		/// <param name="errValue">The actual error value</param>
		/// <param name="methodReturnValue">The values returned by the method</param>
		/// <param name="errorDescription">The error Description of the error</param>		
		/// <exception cref="SiebelInvalidODSException">Thrown if the ODS was incorrect</exception>
		/// <exception cref="SiebelInvalidMethodException">Thrown if the method was invalid</exception>
		/// <exception cref="SiebelInvalidArgumentsException">Thrown if the arguments to the method are incorrect</exception>
		/// <exception cref="SiebelMethodExecutionFailureException">Thrown if the method execution failed</exception>
		internal static void HandleError(String ods, String method, Object[] args, int errValue, Object methodReturnValue, String errorDescription) {
			// Callers that use this overload pass throwOnApplicationBusy as false.
			HandleError(ods, method, args, errValue, methodReturnValue, errorDescription, false);
		}

		/// <summary>
		/// Handles the Error occured while execution of the method with CAS
		/// </summary>
		/// <param name="ods">The object descriptor string</param>
		/// <param name="method">The CAS method which was executed</param>
		/// <param name="args">The arguments to the CAS method</param>
		/// <param name="errValue">The actual error value</param>
		/// <param name="methodReturnValue">The values returned by the method</param>
		/// <param name="errorDescription">The error Description of the error</param>		
		/// <param name="throwOnApplicationBusy">Not used; a busy application raises no exception.</param>		
		/// <exception cref="SiebelInvalidODSException">Thrown if the ODS was incorrect</exception>
		/// <exception cref="SiebelInvalidMethodException">Thrown if the method was invalid</exception>
		/// <exception cref="SiebelInvalidArgumentsException">Thrown if the arguments to the method are incorrect</exception>
		/// <exception cref="SiebelMethodExecutionFailureException">Thrown if the method execution failed</exception>
		internal static void HandleError(String ods, String method, Object[] args, int errValue, Object methodReturnValue, String errorDescription, bool throwOnApplicationBusy) {
			if (errValue != 0) {
				String argString = "";
				if (args != null) {
					for (int i = 0, count = args.Length; i < count; i++) {
						// A null element in args makes ToString throw NullReferenceException
						// before any error exception is raised.
						argString += "\"" + args[i].ToString() + "\", ";
					}
					if (argString.Length > 2) {
						// This strips the trailing ", " left after the last argument. With no
						// arguments the string stays empty.
						argString = argString.Substring(0, (argString.Length - 2));
					}
				}

				// Placeholder {0} is never used, so the ODS does not appear in the message. The
				// message looks like "\nSetText("a", "b"); Error:(-1013) - text".
				String errString = string.Format("\n{1}({2}); Error:({3}) - {4}", ods, method, argString, errValue, errorDescription);

				debug.Error(errString);

				// Each automation-interface code maps to one exception type. An unrecognised code
				// also raises SiebelMethodExecutionFailureException. CAS_INVALID_ARG_VALUE is
				// positive (1014) while every other code here is negative, so a code of -1014
				// falls through to the default case.
				switch (errValue) {
				case CAS_ODS_NOT_UNIQUE: //This method is not supported for the required ods. Ods could be ambiguous.
				case CAS_INVALID_ODS: // Invalid ODS. The object could have disappeared.
				case CAS_ODS_EMPTY: //The ods is empty. This is a internal call for the Domain team. 
									// If this occurs, you should check with the domain team to see which ones they are using.
					throw new SiebelInvalidODSException(errString);
				case CAS_METHOD_INVALID:
				case CAS_INVALID_METHOD: //The method is not supported for this object.
				case CAS_METHOD_EMPTY: //The method specified is empty.
					throw new SiebelInvalidMethodException(errString);
				case CAS_INVALID_ARG_TYPE: //Invalid argument type(Verify types of the argument supplied)
				case CAS_INVALID_ARG_COUNT: //The number of arguments supplied are not correct
				case CAS_INVALID_ARG_VALUE: //The value of the Argument supplied is invalid
					throw new SiebelInvalidArgumentsException(errString);
				case CAS_EXECUTION_FAILURE: //Failed to execute the method.
					throw new SiebelMethodExecutionFailureException(errString);
				// A busy application returns without an exception whatever throwOnApplicationBusy
				// says. The caller then gets whatever value came back with the error.
				case CAS_APPLICATION_BUSY: //Application is busy
					return;
				case SIEBEL_APP_NOT_FOUND: //The ods required could have disappeared.
				default:
					throw new SiebelMethodExecutionFailureException(errString);
				}
			}
		}

		// ==========================================================================================
		#region Protected Helper Methods

		public string GetRepositoryName() {
			Log("GetRepositoryName -");
			SiebelWrapperObject obj = this.theTestObject as SiebelWrapperObject;
			return (obj != null) ? obj.RepositoryName : null;
		}

		public string GetClassName() {
			Log("GetClassName -");
			SiebelWrapperObject obj = this.theTestObject as SiebelWrapperObject;
			return (obj != null) ? obj.ClassName : null;
		}

		public String GetHTMLId() {
			Log("GetHTMLId -");
			SiebelWrapperObject obj = this.theTestObject as SiebelWrapperObject;
			String retVal = null;
			String dump = SiebelWrapperObject.ObjectDump;
			System.Xml.XmlDocument xmlDocument = new System.Xml.XmlDocument();
			// A null resolver stops the dump's XML from fetching external entities or DTDs.
			xmlDocument.XmlResolver = null;
			xmlDocument.LoadXml(dump);

			TestContext c = TestContext.GetRunningTestContext();

			String domainName = "Html";

			TestDomainImplementation tdi = c.FindDomainImplementation(domainName);
			try {

				System.Xml.XmlElement node = SiebelWrapperObject.GetNode(xmlDocument.DocumentElement,
					GetClassName(), GetRepositoryName());

				node = SiebelWrapperObject.GetLastChild(node);
				string outerXml = node.OuterXml;
				// The HTML id is cut from the first "s_" up to the last quote in the node's XML.
				// If "s_" is missing, IndexOf returns -1 and Substring throws, so the method
				// returns null.
				int nIndex = outerXml.IndexOf("s_");
				retVal = outerXml.Substring(nIndex, outerXml.LastIndexOf('"') - nIndex);
				return retVal;
			} catch (Exception) {
				return retVal;
			}
		}

		/// <summary>
		/// A info hook that is used to derive the name of the Siebel event that could have occurred
		/// after an action was performed on a Siebel Control. The Siebel event is passed as part of 
		/// a Post-Up-Event. This method though currently strictly/solely used to obtain text object modified
		/// events could be extended to be used for other types of Siebel Controls.
		///
		/// This method fetches an object description and a list of arguments all of which are required to 
		/// construct a Siebel event.
		///
		/// </summary>
		/// <returns> A MethodSpecification specifying a set of actions that could have taken place
		/// as a result of a user action on a Siebel Object. </returns>

		public MethodSpecification GetProxyEvents() {

			MethodSpecification retVal = null;
			ArrayList listOfMethods = new ArrayList();
			// This drains the queue of recorded automation-interface actions until none is left.
			// It also stops early on the first action with no name, no method specification, or an
			// exception. Actions read before the stop are kept and returned as one sequence.
			// Actions not yet read stay queued.
			while (true) {
				string casODS = null;
				string casActionName = null;
				object argObj = null;
				ArrayList methodArgsList = new ArrayList();

				SiebelInfoProviderHelper.GetSiebelCASInfoProvider().GetLastCASInfo(out casODS, out casActionName, out argObj);
				
				if (casODS == null) {
					break;
				}

				SiebelWrapperObject obj = this.theTestObject as SiebelWrapperObject;
				// A page-tab click changes the object dump, so the dump is refreshed from the
				// reported ODS first. Later lookups such as GetHTMLId read that dump.
				if (obj.ClassName == "SiebPageTabs") {
					// Make sure we are not messing the dump file from page tab clicks
					SiebelWrapperObject.SetObjectDump(casODS);
				}

				try {
					SiebelObjectProxy activityChecker = this;
					// The action may belong to another object than this one. In that case that
					// object's proxy chooses the event name and builds the specification.
					if (casODS != obj.ODS) {
						SiebelWrapperObject wObj = SiebelWrapperObject.Get(casODS, Rectangle.Empty);
						activityChecker = this.domain.GetProxy(wObj) as SiebelObjectProxy;
					}


					if (casActionName != null) {
						casActionName = activityChecker.SuggestEventName(casActionName);



						FillActionArgs(methodArgsList, casActionName, argObj);
					} else {
						break;
					}

					// Keyboard accelerators are recorded with their first argument only. For
					// example, the list ("Ctrl+S", x, y) becomes ("Ctrl+S").
					if (casActionName == "ProcessKeyboardAccelerator" && methodArgsList.Count > 1) {
						// We Take only the first arg.
						Object firstArg = methodArgsList[0];

						methodArgsList.Clear();
						methodArgsList.Add(firstArg);
					}
					MethodSpecification methodSpec =
						activityChecker.GetMethodSpecification(casActionName, methodArgsList.ToArray(typeof(object)) as Object[], activityChecker.GetScriptCommandFlags());

					if (methodSpec == null) {
						break;
					}

					listOfMethods.Add(methodSpec);

				} catch (Exception e) {
					Log("ProcessPostUpEvent::Exception:" + e.Message);
					break;
				}
			}

			// With no recorded actions the result is null, not an empty sequence.
			if (listOfMethods.Count > 0) {
				retVal = MethodSpecification.Sequence(listOfMethods);
			}
			return retVal;
		}

		/// <summary>
		/// Current supports bifurcated arguments - a Single argument is represented as
		/// a System.String. If an input of type System.Array is received, the contents 
		/// of this array are treated as multiple arguments.
		/// </summary>
		/// <param name="list"></param>
		/// <param name="eventName"></param>
		/// <param name="args"></param>
		protected virtual void FillActionArgs(ArrayList list, string eventName, object args) {
			if (null != args) {
				Log("FillActionArgs - " + args.ToString());
				if (args is System.String) {
					list.Add(args.ToString());
				} else if (args is System.Array) {
					// Only object[] arrays are taken. A typed array such as string[] or int[]
					// fails the cast and adds nothing.
					object[] argsArray = args as object[];
					if (argsArray != null) {
						list.AddRange(argsArray);
					}
				} else if (args.GetType().IsPrimitive) {
					list.Add(args);
				}
			} else {
				Log("FillActionArgs - null");
			}
		}

		/// <summary>
		/// Logs debug information for this object.
		/// </summary>
		/// <param name="msg">Message to be logged</param>		
		protected void Log(String msg) {
			if (FtDebug.DEBUG) {
				debug.Verbose(GetType().FullName + ":" + msg);
			}
		}

		protected void Log(String format, String msg) {
			Log(String.Format(format, (Object)msg));
		}

		protected void Log(String format, String msg1, String msg2) {
			Log(String.Format(format, (Object)msg1, (Object)msg2));
		}

		/// <summary>
		/// Returns whether the browser document is complete.
		/// </summary>
		protected bool GetBrowserState() {
			return SiebelInfoProviderHelper.GetSiebelCASInfoProvider().IsDocumentComplete();
		}

		protected virtual object[] GetPropertyNames() {
			return null;
		}
		protected string GetActiveControlName() {
			String actControlName = null;
			try {
				ProxyTestObject parent = this;
				while (((parent = parent.GetParent()) != null) && !(parent is SiebAppletProxy)) ;
				if (parent != null) {
					SiebAppletProxy appletObjProxy = parent as SiebAppletProxy;
					actControlName = appletObjProxy.GetActiveControlName();
				}
			} catch (Exception) {
			}
			return actControlName;
		}
		#endregion

		#region Public Proxy Object Helper Methods

		/// <summary>
		/// Returns whether and object is invisible when a script is played back.
		/// </summary>
		/// <returns> A boolean value indicating visibility of an object </returns>
		public virtual bool IsShowing() {
			return false;
		}

		#endregion Public Proxy Object Helper Methods


		#region Methods Removed from Base Class
		/// <summary>
		/// Returns the Child at a specific point in terms of the screen rectangle.
		/// </summary>
		/// <param name="pt">The absolute location of the point where you wish to retrieve a child.</param>
		/// <returns>A ProxyTestObject instance.</returns>
		public Object GetChildAtPoint(Point pt) {
			return null;
		}

		/// <summary>
		/// Verifies if a point is within the bounds of the calling object
		/// </summary>
		/// <param name="pt">The location of the Point</param>
		/// <returns>True if the Point is present in the bounds of the calling Object</returns>
		public bool IsPointInObject(Point pt) {
			SiebelWrapperObject obj = this.theTestObject as SiebelWrapperObject;
			return obj.Rect.Contains(pt);
		}
		#endregion Methods Removed from Base Class




		#region unimplemented support methods

		/// <summary>
		/// Injects a mouse click with a given number of specified clicks and at the specified
		/// point and drags the mouse along a straight line to the point specified on the screen. 
		/// </summary>
		/// <param name="clickCount">Number of clicks to be generated by this click</param>
		/// <param name="modifiers">Modifiers for the click</param>
		/// <param name="objectPt">Location of the point to be clicked</param>
		/// <param name="screenPt">Location of the point onto which the mouse is to be dragged</param>
		public void NClickDragToScreenPoint(int clickCount, MouseModifiers modifiers, Point objectPt, Point screenPt) {
			ThrowUnsupportedMethodException();
		}

		/// <summary>
		/// Injects a mouse move to the specified point with the specified set of modifiers 
		/// down. 
		/// </summary>
		/// <param name="modifiers">Modifiers for the mouse</param>
		/// <param name="pt">Location of the point where the mouse is to be placed</param>
		public void MouseMove(MouseModifiers modifiers, Point pt) {
			ThrowUnsupportedMethodException();
		}

		/// <summary>
		/// Injects a mouse move to the specified point.
		/// </summary>
		/// <param name="pt">Point to move to.</param>
		void IGraphical.MouseMove(Point pt) {
			ThrowUnsupportedMethodException();
		}

		/// <summary>
		/// Injects a mouse click with a given number of specified clicks and at the specified
		/// point and drags the mouse along a straight line to the second point specified. 
		/// </summary>
		/// <param name="clickCount">Number of clicks to be generated by this click</param>
		/// <param name="modifiers">Modifiers for the click</param>
		/// <param name="pt1">Location of the point to be clicked</param>
		/// <param name="pt2">Location of the point where the mouse is to be destined</param>
		public void NClickDrag(int clickCount, MouseModifiers modifiers, Point pt1, Point pt2) {
			ThrowUnsupportedMethodException();
		}

		/// <summary>
		/// Injects a mouse click of a given number of specified clicks at the specified point. 
		/// </summary>
		/// <param name="clickCount">Number of clicks to be generated by this click</param>
		/// <param name="modifiers">Modifiers for the click</param>
		/// <param name="pt">Location of the point to be clicked</param>
		public void NClick(int clickCount, MouseModifiers modifiers, Point pt) {
			ThrowUnsupportedMethodException();
		}

		/// <summary>
		/// Injects a mouse click and drags the mouse along a straight line from the first
		/// to destined point. 
		/// </summary>
		/// <param name="modifiers">Modifiers for the click</param>
		/// <param name="pt1">Location of the point to be clicked</param>
		/// <param name="pt2">Location of the point where the mouse is to be destined</param>
		public void Drag(MouseModifiers modifiers, Point pt1, Point pt2) {
			ThrowUnsupportedMethodException();
		}
		/// <summary>
		/// Injects a mouse click and drags the mouse along a straight line from the point 
		/// specified on the screen and to the point specified at the destination
		/// </summary>
		/// <param name="pt1">Location of the point to be clicked</param>
		/// <param name="pt2">Location of the point where the mouse is to be destined</param>
		void IGraphical.Drag(Point pt1, Point pt2) {
			ThrowUnsupportedMethodException();
		}

		/// <summary>
		/// Injects a mouse click and drags the mouse along a straight line from point(s) 
		/// specified through IGraphical.setActionInfo(). 
		/// </summary>
		/// <param name="modifiers">Modifiers for the click</param>
		void IGraphical.Drag(MouseModifiers modifiers) {
			ThrowUnsupportedMethodException();
		}

		/// <summary>
		/// Injects a default mouse click and drags the mouse along a straight line from point(s) 
		/// specified through IGraphical.setActionInfo(). 
		/// </summary>
		void IGraphical.Drag() {
			ThrowUnsupportedMethodException();
		}

		/// <summary>
		/// Injects a mouse hover at specified point with specified duration
		/// </summary>
		/// <param name="secondDelay">Duration of the hover</param>
		/// <param name="pt">Location of the point where the mouse is to be hovered at</param>
		public void Hover(Double secondDelay, Point pt) {
			ThrowUnsupportedMethodException();
		}

		/// <summary>
		/// Injects a default mouse hover at a point specified through setActionInfo. A 
		/// default mouse hover is of ~2.5 seconds duration. 
		/// </summary>
		/// <param name="pt">Point to be passed in as action info</param>
		void IGraphical.Hover(Point pt) {
			ThrowUnsupportedMethodException();
		}

		/// <summary>
		/// Injects a default mouse hover at point(s) specified through setActionInfo. A 
		/// default mouse hover is of ~2.5 seconds duration. 
		/// </summary>
		void IGraphical.Hover() {
			ThrowUnsupportedMethodException();
		}

		/// <summary>
		/// Injects a mouse hover at specified point with specified duration
		/// </summary>
		/// <param name="secondDelay">Duration of the hover</param>
		void IGraphical.Hover(double secondDelay) {
			ThrowUnsupportedMethodException();
		}

		/// <summary>
		/// Injects a mouse click at the specified point while optionally having specified 
		/// modifiors down. 
		/// </summary>
		/// <param name="modifiers">Modifiers for the click</param>
		/// <param name="pt">Location of the point to be clicked</param>
		public void Click(MouseModifiers modifiers, Point pt) {
			ThrowUnsupportedMethodException();
		}

		/// <summary>
		/// Injects a default click at the specified point. 
		/// </summary>
		/// <param name="pt">Location of the point to be clicked</param>
		public void Click(Point pt) {
			ThrowUnsupportedMethodException();
		}

		/// <summary>
		/// Injects a mouse click using the ActionInfo at the specified point while  specified modifiter(s) are down. 
		/// </summary>
		/// <param name="modifiers">Modifiers for the click</param>
		public void Click(MouseModifiers modifiers) {
			ThrowUnsupportedMethodException();
		}

		/// <summary>
		/// Injects a mouse click using the current point/mouseMovement set in ActionInfo. 
		/// </summary>
		public void Click() {
			ThrowUnsupportedMethodException();
		}

		public virtual bool IsEnabled() {
			return false;
		}

		public virtual bool IsOpaque() {
			return false;
		}

		/// <summary>
		/// Injects a mouse clicks and drags the mouse along a straight line from the first
		/// to destined point given a number of initial clicks, the time to wait in between clicks 
		/// and the initial modifiers to use.
		/// </summary>
		/// <param name="modifiers">Modifiers for the click</param>
		/// <param name="objectPt">Location of the point to be clicked, specified in terms of the object coordinates</param>
		/// <param name="screenPt">Location of the point where the mouse is to be destined, specified in terms of the the all monitor screen coordinates</param>
		public void DragToScreenPoint(MouseModifiers modifiers, Point objectPt, Point screenPt) {
			ThrowUnsupportedMethodException();
		}

		/// <summary>
		/// Injects a mouse clicks and drags the mouse along a straight line from the point 
		/// specified on the object point and to the point destination specified on the screen 
		/// given a number of initial clicks, the time to wait in between clicks 
		/// </summary>
		/// <param name="objectPt">Location of the point to be clicked, specified in terms of the object coordinates</param>
		/// <param name="screenPt">Location of the point where the mouse is to be destined, specified in terms of the the all monitor screen coordinates</param>
		void IGraphical.DragToScreenPoint(Point objectPt, Point screenPt) {
			ThrowUnsupportedMethodException();			
		}

		/// <summary>
		/// Injects a mouse clicks and drags the mouse along a straight line from the point(s) specified through ActionInfo 
		/// to the point destination specified on the screen given a number of initial clicks, the time to wait in between clicks 
		/// </summary>
		/// <param name="screenPt">Location of the point where the mouse is to be destined, specified in terms of the the all monitor screen coordinates</param>
		void IGraphical.DragToScreenPoint(Point screenPt) {
			ThrowUnsupportedMethodException();
		}

		public Point GetScreenPoint(Point pt) {
			Rectangle rect = GetScreenRectangle();
			// Point is a struct, so Offset changes only the copy that is returned.
			pt.Offset(rect.Left, rect.Top);
			return pt;
		}

		Point IGraphical.GetScreenPoint() {
			Rectangle rect = GetScreenRectangle();
			// The default point is the rectangle's centre, using integer division. For example,
			// (10,20,101,51) gives (60,45).
			return new Point(rect.Left + (rect.Width / 2), rect.Top + (rect.Height / 2));
		}

		public Rectangle GetClippedScreenRectangle() {
			return GetScreenRectangle();
		}

		/// <summary>
		/// Returns the rectangle defining the bounds of the proxy test object. Rectangle is in 
		/// the screen coordinates of the object. This rectangle is also referred to as bounding rectangle.
		/// The rectangle is on in the most recent state of the object.
		/// </summary>
		/// <returns>The platform/browser component bounding rectangle</returns>
		public Rectangle GetScreenRectangle() {
			SiebelWrapperObject obj = this.theTestObject as SiebelWrapperObject;
			return obj.Rect;
		}
		
		/// <summary>
		///Injects a mouse double click at the default point (usually the center) of this proxy test object. 
		///clickCount is 1 for a single click event but is odd.  For example, a clickCount of 3 is really a double click,
		///then a single click.
		/// </summary>
		public void DoubleClick(MouseModifiers modifiers, Point pt) {
			ThrowUnsupportedMethodException();
		}
		public void DoubleClick(Point pt) {
			ThrowUnsupportedMethodException();
		}
		public void DoubleClick(MouseModifiers modifiers) {
			ThrowUnsupportedMethodException();
		}
		public void DoubleClick() {
			ThrowUnsupportedMethodException();
		}
		public virtual bool HasFocus() {
			return false;
		}

		protected virtual string SuggestEventName(string eventName) {
			return eventName;
		}
		/// <summary>
		/// The base version does no preprocessing and returns -1.
		/// </summary>
		protected virtual int PreProcessAction(ref String casODS, ref String eventName, ref Object pargs, ref System.Drawing.Point point) {
			return -1;
		}
		protected virtual MethodSpecification GetMethodSpecification(String method, Object[] args, ScriptCommandFlags flags) {
			return MethodSpecification.ProxyMethod(this, method, args, flags);
		}

		protected virtual string[,] GetDataMethods() {
			return m_defaultDataMethods;
		}
		/// <summary>
		/// These are the default data methods: "text" calls GetTextData and "table" calls GetData.
		/// Both have the header flag "0", so tables are copied row by row.
		/// </summary>
		protected static string[,] m_defaultDataMethods = new String[2, 5] {
			{TESTDATA_TEXT, "GetTextData", TESTDATA_TEXT, TESTDATA_TEXT, "0" },
			{TESTDATA_TABLE, "GetData", TESTDATA_TABLE, TESTDATA_TABLE, "0" }
		};

		protected bool IsClickMethodSpecAlreadyInList(ArrayList methodList, Point newPt) {
			try {
				foreach (MethodSpecification m in methodList) {
					// 1: sequence specification
					if (m.GetSpecificationType() == 1) {
						Object[] args = m.GetArgs();
						if (args != null && args.Length > 0) {
							// An argument that is not a MethodSpecification makes the foreach cast
							// throw. The catch then returns false.
							foreach (MethodSpecification m1 in args) {
								Object[] args1 = m1.GetArgs();
								if (args1 != null && args1.Length > 0 && (args1[0] is Point)) {
									Point argPt = (Point)args1[0];
									// This returns after the first nested specification whose
									// first argument is a Point. Later entries are never checked.
									return argPt.Equals(newPt);
								}
							}
						}
					}
				}
			} catch (Exception e) {
				debug.Warning("RequiresDefaultClickMethodSpec:Exception:{0}", e.Message);
			}
			return false;
		}
		#endregion
	}
}
