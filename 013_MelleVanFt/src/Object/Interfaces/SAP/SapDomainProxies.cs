/*
 * Wraps three kinds of SAP GUI elements (a calendar, a combo box and a connection) as test
 * objects. Each method forwards its call to a proxy by passing the remote method name, a signature
 * string and a boxed argument array. In the signatures, `I`, `Z` and `J` sit where the C#
 * parameters are int, bool and long, and `L.String;` and `L.script.Date;` mark string and Date
 * arguments. Calendar and combo box calls go through InvokeProxyWithGuiDelay, while connection
 * calls use InvokeProxy. Results come back as object and are turned into typed values with casts,
 * `as`, or an empty-array fallback.
 */
using System;
using MelleVan.Ft;
using MelleVan.Ft.Object;
using MelleVan.Ft.Object.Interfaces;
using MelleVan.Ft.Object.Interfaces.SAP;

// MelleVan.Ft.Object.Interfaces.SAP.SAPGuiCalendarTestObject. 
namespace MelleVan.Ft.Object.Interfaces.SAP
{
	/// <summary>
	/// Calendar wrapper: most dates cross the proxy as strings, except the overloads that take
	/// `Script.Date`. CreateDate and GetToday return string dates of the kind the Get* queries and
	/// SetDate accept.
	/// </summary>
	public class SAPGuiCalendarTestObject : GuiTestObject
	{
		public SAPGuiCalendarTestObject (MelleVan.Ft.Object.Map.SpyMappedTestObject mappedObject) : base(mappedObject)
		{
		}
		public SAPGuiCalendarTestObject (MelleVan.Ft.Object.Map.SpyMappedTestObject mappedObject, TestObject anchor) : base(mappedObject, anchor)
		{
		}
		public SAPGuiCalendarTestObject (MelleVan.Ft.Object.Map.SpyMappedTestObject mappedObject, TestObject anchor, long scriptCommandFlags) : base(mappedObject, anchor, scriptCommandFlags)
		{
		}
		public SAPGuiCalendarTestObject (TestObject obj) : base(obj)
		{
		}
		public SAPGuiCalendarTestObject (TestObjectReference obj) : base(obj)
		{
		}
		/// <summary>
		/// The generic Invoke is itself sent to the proxy under the remote name "Invoke", so the
		/// target method name travels as a string argument instead of being resolved locally.
		/// </summary>
		public override System.Object Invoke(System.String method)
		{
			return InvokeProxyWithGuiDelay("Invoke", "(L.String;)", new object[]{method});
		}
		/// <summary>
		/// `args` is nested as the third element of the outer array, matching `[L.Object;` in the
		/// signature, so the proxy sees three arguments rather than the caller's arguments spread
		/// out.
		/// </summary>
		public override System.Object Invoke(System.String method, System.String methodSignature, System.Object[] args)
		{
			return InvokeProxyWithGuiDelay("Invoke", "(L.String;L.String;[L.Object;)", new object[]{method, methodSignature, args});
		}
		public void ContextMenu(int CtxMenuId, int CtxMenuCellRow, int CtxMenuCellCol, System.String DateBegin, System.String DateEnd)
		{
			// The argument order must match the signature: three ints (menu id, cell row, cell
			// column) and then the two date strings.
			InvokeProxyWithGuiDelay("ContextMenu", "(IIIL.String;L.String;)", new object[]{CtxMenuId, CtxMenuCellRow, CtxMenuCellCol, DateBegin, DateEnd});
		}
		public System.String CreateDate(int day, int month, int year)
		{
			// `as` gives null instead of throwing when the proxy result is not a string.
			return InvokeProxyWithGuiDelay("CreateDate", "(III)", new object[]{day, month, year}) as System.String;
		}
		public int GetDay(System.String date)
		{
			// The `(int)` unboxing cast throws if the proxy returns null or any type other than a
			// boxed int; for example, a boxed long fails here.
			return (int)InvokeProxyWithGuiDelay("GetDay", "(L.String;)", new object[]{date});
		}
		public int GetMonth(System.String date)
		{
			return (int)InvokeProxyWithGuiDelay("GetMonth", "(L.String;)", new object[]{date});
		}
		public System.String GetWeekday(System.String date)
		{
			return InvokeProxyWithGuiDelay("GetWeekday", "(L.String;)", new object[]{date}) as System.String;
		}
		public int GetWeekNumber(System.String date)
		{
			return (int)InvokeProxyWithGuiDelay("GetWeekNumber", "(L.String;)", new object[]{date});
		}
		public int GetYear(System.String date)
		{
			return (int)InvokeProxyWithGuiDelay("GetYear", "(L.String;)", new object[]{date});
		}
		/// <summary>
		/// The result is unboxed as int, not bool, so callers compare it with a number.
		/// </summary>
		public int IsWeekend(System.String date)
		{
			return (int)InvokeProxyWithGuiDelay("IsWeekend", "(L.String;)", new object[]{date});
		}
		public void SelectMonth(int month, int year)
		{
			InvokeProxyWithGuiDelay("SelectMonth", "(II)", new object[]{month, year});
		}
		public void SelectRange(System.String from, System.String to)
		{
			InvokeProxyWithGuiDelay("SelectRange", "(L.String;L.String;)", new object[]{from, to});
		}
		public void SelectWeek(int week, int year)
		{
			InvokeProxyWithGuiDelay("SelectWeek", "(II)", new object[]{week, year});
		}
		public void SetFirstVisibleDate(MelleVan.Ft.Script.Date date)
		{
			// This overload passes a Date object, so the signature names `L.script.Date;` rather
			// than `L.String;`.
			InvokeProxyWithGuiDelay("SetFirstVisibleDate", "(L.script.Date;)", new object[]{date});
		}
		public void SetFocusDate(MelleVan.Ft.Script.Date date)
		{
			InvokeProxyWithGuiDelay("SetFocusDate", "(L.script.Date;)", new object[]{date});
		}
		public void SetDate(System.String date)
		{
			InvokeProxyWithGuiDelay("SetDate", "(L.String;)", new object[]{date});
		}
		public void SetSelectionInterval(MelleVan.Ft.Script.Date start, MelleVan.Ft.Script.Date end)
		{
			InvokeProxyWithGuiDelay("SetSelectionInterval", "(L.script.Date;L.script.Date;)", new object[]{start, end});
		}
		/// <summary>
		/// This overload has the same remote name as the Date pair above; the proxy tells the two
		/// apart only by the signature string.
		/// </summary>
		public void SetSelectionInterval(System.String selectionInterval)
		{
			InvokeProxyWithGuiDelay("SetSelectionInterval", "(L.String;)", new object[]{selectionInterval});
		}
		public System.String GetToday()
		{
			// Uses the InvokeProxyWithGuiDelay form that takes a name only, with no signature or
			// argument array.
			return InvokeProxyWithGuiDelay("GetToday") as System.String;
		}
		public void SelectContextMenuItem(System.String functionCode)
		{
			InvokeProxyWithGuiDelay("SelectContextMenuItem", "(L.String;)", new object[]{functionCode});
		}
		public void SelectContextMenuItemByText(System.String text)
		{
			InvokeProxyWithGuiDelay("SelectContextMenuItemByText", "(L.String;)", new object[]{text});
		}
		public void SelectContextMenuByPosition(System.String positionDesc)
		{
			// The remote name here is "SelectContextMenuItemByPosition", which is not the C#
			// method name, so the proxy is reached through the string, not the member name.
			InvokeProxyWithGuiDelay("SelectContextMenuItemByPosition", "(L.String;)", new object[]{positionDesc});
		}
		public TestObject FindByName(System.String name, System.String type)
		{
			return InvokeProxyWithGuiDelay("FindByName", "(L.String;L.String;)", new object[]{name, type}) as TestObject;
		}
		public TestObject FindById(System.String id, bool raiseEx)
		{
			// `raiseEx` is sent as the `Z` argument. The `as` cast returns null whenever the proxy
			// result is not a TestObject.
			return InvokeProxyWithGuiDelay("FindById", "(L.String;Z)", new object[]{id, raiseEx}) as TestObject;
		}
		public TestObject FindByNameEx(System.String name, long type)
		{
			return InvokeProxyWithGuiDelay("FindByNameEx", "(L.String;J)", new object[]{name, type}) as TestObject;
		}
		public TestObject[] FindAllByName(System.String name, System.String type)
		{
			// The result starts as an empty array, so callers get zero elements rather than null
			// when the proxy returns null or a non-array value.
			TestObject[] result = new TestObject[0];
			object resultTmp = InvokeProxyWithGuiDelay("FindAllByName", "(L.String;L.String;)", new object[]{name, type});
			if(resultTmp is TestObject[])
				result = (TestObject[])resultTmp;
			return result;
		}
		public TestObject[] FindAllByNameEx(System.String name, long type)
		{
			TestObject[] result = new TestObject[0];
			object resultTmp = InvokeProxyWithGuiDelay("FindAllByNameEx", "(L.String;J)", new object[]{name, type});
			if(resultTmp is TestObject[])
				result = (TestObject[])resultTmp;
			return result;
		}
		public virtual void SetFocus()
		{
			InvokeProxyWithGuiDelay("SetFocus");
		}
		public TestObject[] DumpState(System.String innerObject)
		{
			// A direct reference cast: a null result passes through as null, while a result of
			// another type throws InvalidCastException.
			return (TestObject[])InvokeProxyWithGuiDelay("DumpState", "(L.String;)", new object[]{innerObject});
		}
		public bool Visualize(bool on, System.String innerObject)
		{
			// Unboxing to bool throws if the proxy returns null or a non-bool value.
			return (bool)InvokeProxyWithGuiDelay("Visualize", "(ZL.String;)", new object[]{on, innerObject});
		}
	}
}
// MelleVan.Ft.Object.Interfaces.SAP.SAPGuiComboBoxTestObject. 
namespace MelleVan.Ft.Object.Interfaces.SAP
{
	/// <summary>
	/// Combo box wrapper that exposes only key and value setting, focus, and the
	/// DumpState/Visualize pair also found on the calendar.
	/// </summary>
	public class SAPGuiComboBoxTestObject : GuiTestObject
	{
		public SAPGuiComboBoxTestObject (MelleVan.Ft.Object.Map.SpyMappedTestObject mappedObject) : base(mappedObject)
		{
		}
		public SAPGuiComboBoxTestObject (MelleVan.Ft.Object.Map.SpyMappedTestObject mappedObject, TestObject anchor) : base(mappedObject, anchor)
		{
		}
		public SAPGuiComboBoxTestObject (MelleVan.Ft.Object.Map.SpyMappedTestObject mappedObject, TestObject anchor, long scriptCommandFlags) : base(mappedObject, anchor, scriptCommandFlags)
		{
		}
		public SAPGuiComboBoxTestObject (TestObjectReference obj) : base(obj)
		{
		}
		public SAPGuiComboBoxTestObject (TestObject obj) : base(obj)
		{
		}
		public override System.Object Invoke(System.String method)
		{
			return InvokeProxyWithGuiDelay("Invoke", "(L.String;)", new object[]{method});
		}
		public override System.Object Invoke(System.String method, System.String methodSignature, System.Object[] args)
		{
			return InvokeProxyWithGuiDelay("Invoke", "(L.String;L.String;[L.Object;)", new object[]{method, methodSignature, args});
		}
		public virtual void SetKey(System.String key)
		{
			// SetKey and SetValue send the same one-string signature and differ only in the remote
			// method name.
			InvokeProxyWithGuiDelay("SetKey", "(L.String;)", new object[]{key});
		}
		public virtual void SetValue(System.String val)
		{
			InvokeProxyWithGuiDelay("SetValue", "(L.String;)", new object[]{val});
		}
		public virtual void SetFocus()
		{
			InvokeProxyWithGuiDelay("SetFocus");
		}
		public TestObject[] DumpState(System.String innerObject)
		{
			return (TestObject[])InvokeProxyWithGuiDelay("DumpState", "(L.String;)", new object[]{innerObject});
		}
		public bool Visualize(bool on, System.String innerObject)
		{
			return (bool)InvokeProxyWithGuiDelay("Visualize", "(ZL.String;)", new object[]{on, innerObject});
		}
	}
}
// MelleVan.Ft.Object.Interfaces.SAP.SAPGuiConnectionTestObject. 
namespace MelleVan.Ft.Object.Interfaces.SAP
{
	/// <summary>
	/// Derives from TestObject instead of GuiTestObject, and each call uses InvokeProxy, the plain
	/// proxy call rather than the GUI-delayed one.
	/// </summary>
	public class SAPGuiConnectionTestObject : TestObject
	{
		public SAPGuiConnectionTestObject (MelleVan.Ft.Object.Map.SpyMappedTestObject mappedObject) : base(mappedObject)
		{
		}
		public SAPGuiConnectionTestObject (MelleVan.Ft.Object.Map.SpyMappedTestObject mappedObject, TestObject anchor) : base(mappedObject, anchor)
		{
		}
		public SAPGuiConnectionTestObject (MelleVan.Ft.Object.Map.SpyMappedTestObject mappedObject, TestObject anchor, long scriptCommandFlags) : base(mappedObject, anchor, scriptCommandFlags)
		{
		}
		public SAPGuiConnectionTestObject (TestObject obj) : base(obj)
		{
		}
		public SAPGuiConnectionTestObject (TestObjectReference obj) : base(obj)
		{
		}
		public override System.Object Invoke(System.String method)
		{
			return InvokeProxy("Invoke", "(L.String;)", new object[]{method});
		}
		public override System.Object Invoke(System.String method, System.String methodSignature, System.Object[] args)
		{
			return InvokeProxy("Invoke", "(L.String;L.String;[L.Object;)", new object[]{method, methodSignature, args});
		}
		public TestObject FindById(System.String id)
		{
			// Sends the two-parameter `(L.String;Z)` signature with the flag fixed to false. The
			// direct cast returns null for a null result and throws for a non-TestObject.
			return (TestObject)InvokeProxy("FindById", "(L.String;Z)", new object[]{id, false});
		}
		public void CloseSession(System.String sessionId)
		{
			// Passes only the session id string; nothing is returned to the caller.
			InvokeProxy("CloseSession", "(L.String;)", new object[]{sessionId});
		}
	}
}
