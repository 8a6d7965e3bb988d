using System;
using MelleVan.Ft.Object;
using MelleVan.Ft.Object.Map;

namespace MelleVan.Ft.Object.Interfaces.SAP
{
	//$BEGIN_GEN$
	/// <summary>
	/// Domain type for SAP GUI Office Integration.
	/// 
	/// This is an Office Integration control for the SAP GUI Front End.
	/// It is an ActiveX control meant to be feed with an HTML-page.
	/// </summary>
	public class SAPGuiOfficeIntegrationTestObject : GuiTestObject
	{
		/// <summary>
		/// Gets the SAP type 'SAPGuiOfficeIntegration'.
		/// </summary>
		public const string CLASSNAME = "SAPGuiOfficeIntegration";

		/// <summary>
		/// Constructs a <see cref="SAPGuiOfficeIntegrationTestObject"/> instance based on a mapped object.
		/// </summary>
		/// <param name="mappedObject">Defines the mapped implementation object</param>
		public SAPGuiOfficeIntegrationTestObject(SpyMappedTestObject mappedObject) : 
				base(mappedObject)
		{
		}

		/// <summary>
		/// Constructs a <see cref="SAPGuiOfficeIntegrationTestObject"/> instance based on a mapped object.
		/// </summary>
		/// <param name="mappedObject">Defines the mapped implementation object</param>
		/// <param name="anchor">Define the anchor to this mapped object</param>
		public SAPGuiOfficeIntegrationTestObject(SpyMappedTestObject mappedObject, TestObject anchor) : 
				base(mappedObject, anchor)
		{
		}

		/// <summary>
		/// Constructs a <see cref="SAPGuiOfficeIntegrationTestObject"/> instance based on a mapped object.
		/// </summary>
		/// <param name="mappedObject">Defines the mapped implementation object</param>
		/// <param name="anchor">Define the anchor to this mapped object</param>
		/// <param name="scriptCommandFlags">Define the internal flags of this mapped object</param>
		public SAPGuiOfficeIntegrationTestObject(SpyMappedTestObject mappedObject, TestObject anchor, long scriptCommandFlags) : 
				base(mappedObject, anchor, scriptCommandFlags)
		{
		}

		/// <summary>
		/// Constructs a <see cref="SAPGuiOfficeIntegrationTestObject"/> instance based on a test object.
		/// </summary>
		/// <param name="obj">Defines the mapped test object</param>
		public SAPGuiOfficeIntegrationTestObject(TestObject obj) : base(obj)
		{
		}

		/// <summary>
		/// Constructs a <see cref="SAPGuiOfficeIntegrationTestObject"/> instance based on a <see cref="TestObjectReference"/> instance.
		/// </summary>
		/// <param name="obj">Defines the test object reference</param>
		public SAPGuiOfficeIntegrationTestObject(TestObjectReference obj) : base(obj)
		{
		}

		/// <summary>
		/// AppendRow
		/// 
		/// Provides a new row for VBA collection by adding it at the end
		/// It also returns the position of the new row
		/// </summary>
		/// <param name="Name">Collection name. The check is not case-sensitive</param>
		/// <param name="Row">Row information in form of HTML</param>
		public virtual void AppendRow(string Name, string Row)
		{	
			object[] args;
			string signature;

			args = new object[2];
			args[0] = Name;
			args[1] = Row;


			// The signature has one descriptor per args slot, in the same order: two strings here.
			// Adding, removing or reordering a parameter means changing both the array and this
			// string. Otherwise the forwarded call no longer matches the client method.
			signature = "(L.String;L.String;)";
		
			InvokeProxyWithGuiDelay("AppendRow", signature, args);
		}

		/// <summary>
		/// CloseDocument
		/// 
		/// Closes an open document.
		/// </summary>
		/// <param name="Cookie">Cookie from a previously opened document</param>
		/// <param name="EverChanged">True, if document has ever been changed</param>
		/// <param name="ChangedAfterSave">True if changed after document save</param>
		public virtual void CloseDocument(int Cookie, bool EverChanged, bool ChangedAfterSave)
		{	
			object[] args;
			string signature;

			args = new object[3];
			args[0] = Cookie;
			args[1] = EverChanged;
			args[2] = ChangedAfterSave;


			signature = "(IZZ)";
		
			InvokeProxyWithGuiDelay("CloseDocument", signature, args);
		}

		/// <summary>
		/// CustomEvent
		/// 
		/// This event is fired if an SAP script called a macro of the respective document. All up to 12 parameters are supplied. Some of them may not be filled and contain, therefore, Nothing.
		/// </summary>
		/// <param name="Cookie">Cookie of an open document</param>
		/// <param name="EventName">Event name. It generally contains the macro name</param>
		/// <param name="ParamCount">Number of valid aprameters supplied. At least 1 is supplied</param>
		/// <param name="Par1">Par1.</param>
		/// <param name="Par2">Par2.</param>
		/// <param name="Par3">Par3.</param>
		/// <param name="Par4">Par4.</param>
		/// <param name="Par5">Par5.</param>
		/// <param name="Par6">Par6.</param>
		/// <param name="Par7">Par7.</param>
		/// <param name="Par8">Par8.</param>
		/// <param name="Par9">Par9.</param>
		/// <param name="Par10">Par10.</param>
		/// <param name="Par11">Par11.</param>
		/// <param name="Par12">Par12.</param>
		public virtual void CustomEvent(int Cookie, string EventName, int ParamCount, object Par1, object Par2, object Par3, object Par4, object Par5, object Par6, object Par7, object Par8, object Par9, object Par10, object Par11, object Par12)
		{	
			object[] args;
			string signature;

			// All twelve Par slots are always sent, whatever ParamCount says, so the array is
			// fixed at 3 + 12 = 15 entries. Unused slots go as the caller passed them, null
			// included.
			args = new object[15];
			args[0] = Cookie;
			args[1] = EventName;
			args[2] = ParamCount;
			args[3] = Par1;
			args[4] = Par2;
			args[5] = Par3;
			args[6] = Par4;
			args[7] = Par5;
			args[8] = Par6;
			args[9] = Par7;
			args[10] = Par8;
			args[11] = Par9;
			args[12] = Par10;
			args[13] = Par11;
			args[14] = Par12;


			// This reads as int Cookie, String EventName and int ParamCount, then twelve Object
			// slots. The number of L.Object; entries must stay at twelve to line up with args[3]
			// through args[14].
			signature = "(IL.String;IL.Object;L.Object;L.Object;L.Object;L.Object;L.Object;L.Object;L.Object;L.Object;L.Object;L.Object;L.Object;)";
		
			InvokeProxyWithGuiDelay("CustomEvent", signature, args);
		}

		/// <summary>
		/// RemoveContent
		/// 
		/// Removes a VBA collection by its name
		/// </summary>
		/// <param name="Name">Collection name. The search is not case-sensitive</param>
		public virtual void RemoveContent(string Name)
		{	
			object[] args;
			string signature;

			args = new object[1];
			args[0] = Name;


			signature = "(L.String;)";
		
			InvokeProxyWithGuiDelay("RemoveContent", signature, args);
		}

		/// <summary>
		/// SaveDocument
		/// 
		/// Notification that the document content was saved at the back end
		/// </summary>
		/// <param name="Cookie">Cookie from a previously opened document</param>
		/// <param name="Changed">True, if document changed</param>
		public virtual void SaveDocument(int Cookie, bool Changed)
		{	
			object[] args;
			string signature;

			args = new object[2];
			args[0] = Cookie;
			args[1] = Changed;


			signature = "(IZ)";
		
			InvokeProxyWithGuiDelay("SaveDocument", signature, args);
		}

		/// <summary>
		/// SetDocument
		/// 
		/// Sets an HTML page as complete document
		/// </summary>
		/// <param name="Index">Index of table to be opened. Currently only 0 supported</param>
		/// <param name="Document">HTML stream</param>
		public virtual void SetDocument(int Index, string Document)
		{	
			object[] args;
			string signature;

			args = new object[2];
			// Index is forwarded unchecked, so the range rule in the summary is not enforced on
			// this side.
			args[0] = Index;
			args[1] = Document;


			signature = "(IL.String;)";
		
			InvokeProxyWithGuiDelay("SetDocument", signature, args);
		}

		/// <summary>
		/// Gets the SubType
		/// 
		/// SubType of the object
		/// The subtype can be freely chosen
		/// </summary>
		public virtual string GetSubType()
		{	
			// With no arguments, the overload without a signature string is used.
			object ret = InvokeProxyWithGuiDelay("GetSubType");

			// `as` gives null when the proxy returns anything other than a string, instead of
			// throwing.
			return ret as string;
		}

	}
	//$END_GEN$
}
