using System;
using System.Collections;
using MelleVan.Ft.Object;
using MelleVan.Ft.Object.Map;
using MelleVan.Ft.Script;

namespace MelleVan.Ft.Object.Interfaces.SAP
{
	//$BEGIN_GEN$
	/// <summary>
	/// Domain type for SAP GUI Session.
	/// </summary>
	public class SAPGuiSessionTestObject : TestObject
	{
		/// <summary>
		/// Constructs a <see cref="SAPGuiSessionTestObject"/> instance based on a mapped object.
		/// </summary>
		/// <param name="mappedObject">Defines the mapped implementation object</param>
		public SAPGuiSessionTestObject(SpyMappedTestObject mappedObject) : 
				base(mappedObject)
		{
		}

		/// <summary>
		/// Constructs a <see cref="SAPGuiSessionTestObject"/> instance based on a mapped object.
		/// </summary>
		/// <param name="mappedObject">Defines the mapped implementation object</param>
		/// <param name="anchor">Define the anchor to this mapped object</param>
		public SAPGuiSessionTestObject(SpyMappedTestObject mappedObject, TestObject anchor) : 
				base(mappedObject, anchor)
		{
		}

		/// <summary>
		/// Constructs a <see cref="SAPGuiSessionTestObject"/> instance based on a mapped object.
		/// </summary>
		/// <param name="mappedObject">Defines the mapped implementation object</param>
		/// <param name="anchor">Define the anchor to this mapped object</param>
		/// <param name="scriptCommandFlags">Define the internal flags of this mapped object</param>
		public SAPGuiSessionTestObject(SpyMappedTestObject mappedObject, TestObject anchor, long scriptCommandFlags) : 
				base(mappedObject, anchor, scriptCommandFlags)
		{
		}

		/// <summary>
		/// Constructs a <see cref="SAPGuiSessionTestObject"/> instance based on a test object.
		/// </summary>
		/// <param name="obj">Defines the mapped test object</param>
		public SAPGuiSessionTestObject(TestObject obj) : base(obj)
		{
		}

		/// <summary>
		/// Constructs a <see cref="SAPGuiSessionTestObject"/> instance based on a <see cref="TestObjectReference"/> instance.
		/// </summary>
		/// <param name="obj">Defines the test object reference</param>
		public SAPGuiSessionTestObject(TestObjectReference obj) : base(obj)
		{
		}

		/// <summary>
		/// This type derives from TestObject, not GuiTestObject, and every call in it goes through
		/// InvokeProxy rather than InvokeProxyWithGuiDelay.
		/// </summary>
		public override object Invoke(string method)
		{	
			return InvokeProxy("Invoke", "(L.String;)", new object[1] { method });
		}
		
		public override object Invoke(string method, string methodSignature, object[] args)
		{	
			return InvokeProxy("Invoke", "(L.String;L.String;[L.Object;)", new object[3] { method, methodSignature, args });
		}

		/// <summary>
		/// Find an object in GUI by a given locator string.
		/// </summary>
		public TestObject FindById(string id)
		{	
			// raiseEx is always sent as false. The direct cast returns null unchanged but throws
			// InvalidCastException for any other non-TestObject result.
			return (TestObject)InvokeProxy("FindById", "(L.String;Z)", new object[2] { id, false });
		}

		/// <summary>
		/// Send SAP user command to current open session.
		/// </summary>
		public void SendCommand(string command)
		{	
			InvokeProxy("SendCommand", "(L.String;)", new object[1] { command });
		}

		/// <summary>
		/// Create session.
		/// </summary>
		public void CreateSession()
		{	
			InvokeProxy("CreateSession");
		}

		/// <summary>
		/// Start a new SAP transaction.
		/// </summary>
		public void StartTransaction(string transaction)
		{	
			InvokeProxy("StartTransaction", "(L.String;)", new object[1] { transaction });
		}

		/// <summary>
		/// End current SAP transaction.
		/// </summary>
		public void EndTransaction()
		{	
			InvokeProxy("EndTransaction");
		}

		/// <summary>
		/// Get description of virtual key.
		/// </summary>
		public string GetVKeyDescription(int vKey)
		{	
			// The cast throws if the proxy returns something other than a string; null passes
			// through.
			return (string)InvokeProxy("GetVKeyDescription", "(I)", new object[1] { vKey });
		}

		/// <summary>
		/// Get current session info.
		/// </summary>
		public Hashtable GetSessionInfo()
		{	
			// The same cast rule applies to Hashtable: null passes, any other type throws.
			return (Hashtable)InvokeProxy("GetSessionInfo");
		}

		/// <summary>
		/// Finds an object based on a screen position.
		/// </summary>
		/// <param name="x">X coordinate value in pixels.</param>
		/// <param name="y">Y coordinate value in pixels.</param>
		public TestObject FindByPosition(int x, int y)
		{	
			// Same as FindById: null is returned as is, and a result of another type throws on the
			// cast.
			return (TestObject)InvokeProxy("FindByPosition", "(II)", new object[2] { x, y });
		}
	}
	//$END_GEN$
}
