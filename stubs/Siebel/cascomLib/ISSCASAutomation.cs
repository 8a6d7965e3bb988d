// Stand-in for the Siebel automation object (Interop.cascomLib): the interface that part 012 calls,
// the record event it raises and the result codes it returns. CASAutomation beside this file
// implements it over an object tree held in memory.
namespace Interop.cascomLib
{
	/// <summary>
	/// Raised for each action done on the application while recording is started:
	/// <paramref name="casODS"/> is the object acted on (full ODS), <paramref name="eventName"/> the
	/// method (e.g. "Click", "SetText", "Goto"), <paramref name="pArgs"/> null, one value (a string or
	/// a number) or an object[] of the values.
	/// </summary>
	public delegate void CASRecordEventHandler(string casODS, string eventName, ref object pArgs);

	/// <summary>
	/// The automation object of a running Siebel application. Every method returns 0
	/// (<see cref="CASCodes.Success"/>) on success; on failure it returns one of the other
	/// <see cref="CASCodes"/> and puts a message into its err out parameter.
	/// </summary>
	public interface ISSCASAutomation
	{
		/// <summary>
		/// Calls <paramref name="method"/> on the object that <paramref name="ods"/> names.
		/// <paramref name="args"/> is null, one value, or an array of values; <paramref name="ret"/> is
		/// the method's result.
		/// </summary>
		int Submit(string ods, string method, object args, out object ret, out string err);

		/// <summary>
		/// The ODS of the application object.
		/// </summary>
		int GetRootObject(out string ods, out string err);

		/// <summary>
		/// The full ODS of the object shown by the HTML element with id <paramref name="htmlId"/>.
		/// </summary>
		int GetObjectFromId(string htmlId, out string ods, out string err);

		/// <summary>
		/// Mode 1: the object tree (the whole application for a null <paramref name="ods"/>) as a
		/// <c>SiebelObjTree</c> document.
		/// </summary>
		int GetObjectContents(int mode, string ods, out string xml, out string err);

		/// <summary>
		/// The object definitions: a <c>SiebelObjectsConfig</c> document whose Version attribute is the
		/// application's version.
		/// </summary>
		int GetObjectDefinitions(string ver, out string xml, out string err);

		int SetSubmitTimeout(int sec, out string err);

		/// <summary>
		/// Returns the code of the last failed call and puts its message into <paramref name="err"/>.
		/// </summary>
		int GetLastError(out string err);

		/// <summary>
		/// From now on each action done on the application raises <see cref="Record"/>.
		/// </summary>
		int StartRecording(out string err);

		int StopRecording(out string err);

		event CASRecordEventHandler Record;
	}

	/// <summary>
	/// The result codes of the stand-in; the values are the ones part 002 maps to its exceptions.
	/// </summary>
	public static class CASCodes
	{
		public const int Success = 0;
		/// <summary>The ODS is null or empty.</summary>
		public const int OdsEmpty = -1008;
		/// <summary>The ODS is not an ODS, or names no object of the tree.</summary>
		public const int InvalidOds = -1009;
		/// <summary>The method name is null or empty.</summary>
		public const int MethodEmpty = -1010;
		/// <summary>The object's class has no method of that name.</summary>
		public const int InvalidMethod = -1011;
		/// <summary>Too many or too few arguments.</summary>
		public const int InvalidArgCount = -1012;
		/// <summary>An argument has a type that does not fit.</summary>
		public const int InvalidArgType = -1013;
		/// <summary>An argument names no item, index, property or key of the object (positive, as
		/// part 002 reads it).</summary>
		public const int InvalidArgValue = 1014;
		/// <summary>The ODS matches more than one object.</summary>
		public const int OdsNotUnique = -1015;
		/// <summary>No application is loaded.</summary>
		public const int ApplicationNotFound = -1018;
		/// <summary>The application is busy (<see cref="CASAutomation.Busy"/>).</summary>
		public const int ApplicationBusy = -1019;
		/// <summary>The object can't do it now: it is disabled, or the action has nothing to act on.</summary>
		public const int ExecutionFailure = -1022;
	}
}
