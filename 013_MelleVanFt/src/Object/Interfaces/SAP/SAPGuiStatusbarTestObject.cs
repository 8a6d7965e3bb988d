using System;
using MelleVan.Ft.Object;
using MelleVan.Ft.Object.Map;

namespace MelleVan.Ft.Object.Interfaces.SAP
{
	//$BEGIN_GEN$
	/// <summary>
	/// Domain type for SAP GUI Statusbar.
	/// </summary>
	public class SAPGuiStatusbarTestObject : GuiTestObject
	{

		/// <summary>
		/// Constructs a <see cref="SAPGuiStatusbarTestObject"/> instance based on a mapped object.
		/// </summary>
		/// <param name="mappedObject">Defines the mapped implementation object</param>
		public SAPGuiStatusbarTestObject(SpyMappedTestObject mappedObject) : 
				base(mappedObject)
		{
		}

		/// <summary>
		/// Constructs a <see cref="SAPGuiStatusbarTestObject"/> instance based on a mapped object.
		/// </summary>
		/// <param name="mappedObject">Defines the mapped implementation object</param>
		/// <param name="anchor">Define the anchor to this mapped object</param>
		public SAPGuiStatusbarTestObject(SpyMappedTestObject mappedObject, TestObject anchor) : 
				base(mappedObject, anchor)
		{
		}

		/// <summary>
		/// Constructs a <see cref="SAPGuiStatusbarTestObject"/> instance based on a mapped object.
		/// </summary>
		/// <param name="mappedObject">Defines the mapped implementation object</param>
		/// <param name="anchor">Define the anchor to this mapped object</param>
		/// <param name="scriptCommandFlags">Define the internal flags of this mapped object</param>
		public SAPGuiStatusbarTestObject(SpyMappedTestObject mappedObject, TestObject anchor, long scriptCommandFlags) : 
				base(mappedObject, anchor, scriptCommandFlags)
		{
		}

		/// <summary>
		/// Constructs a <see cref="SAPGuiStatusbarTestObject"/> instance based on a test object.
		/// </summary>
		/// <param name="obj">Defines the mapped test object</param>
		public SAPGuiStatusbarTestObject(TestObject obj) : base(obj)
		{
		}

		/// <summary>
		/// Constructs a <see cref="SAPGuiStatusbarTestObject"/> instance based on a <see cref="TestObjectReference"/> instance.
		/// </summary>
		/// <param name="obj">Defines the test object reference</param>
		public SAPGuiStatusbarTestObject(TestObjectReference obj) : base(obj)
		{
		}

		/// <summary>
		/// Invoke
		/// 
		/// Invoking methods or properties.
		/// The method may be complex in the form of myMethod(1);
		/// It may also be simple and contain only the method name, myMethod.
		/// This method can also trigger events of the Java proxy.
		/// </summary>
		/// <param name="method">Method or event to be performed</param>
		public override object Invoke(string method)
		{	
			// As with every call on this type, the delay-wrapped proxy call is used. The method
			// text is one string argument parsed by the client-side Invoke.
			return InvokeProxyWithGuiDelay("Invoke", "(L.String;)", new object[1] { method });
		}
		/// <summary>
		/// Invoke
		/// 
		/// Invoking methods or properties.
		/// The method may be complex in the form of myMethod(1);
		/// It may also be simple and contain only the method name, myMethod.
		/// This method can also trigger events of the Java proxy.
		/// </summary>
		/// <param name="method">Method or event to be performed</param>
		/// <param name="methodSignature">Internal method signature</param>
		/// <param name="args">Optional arguments of the method</param>
		public override object Invoke(string method, string methodSignature, object[] args)
		{	
			// args is nested as the third element, as the "[L.Object;" descriptor requires, not
			// spread out into separate arguments.
			return InvokeProxyWithGuiDelay("Invoke", "(L.String;L.String;[L.Object;)", new object[3] { method, methodSignature, args });
		}

		/// <summary>
		/// GetMessageParameter
		/// 
		/// Allows to retrieve data from the message displayed,
		/// Cut some of the longer texts
		/// </summary>
		/// <param name="index">Index number</param>
		public virtual string GetMessageParameter(int index)
		{	
			// This is forwarded under the property accessor name get_MessageParameter, not the C#
			// method name. The proxy resolves calls by this string, so the get_ prefix must stay.
			return (string)InvokeProxyWithGuiDelay("get_MessageParameter", "(I)", new object[1] { index });
		}

		public virtual void SetFocus()
		{	
			InvokeProxyWithGuiDelay("SetFocus");
		}

		/// <summary>
		/// Dumps the internal state of the object - optionaly only an inner object.
		/// </summary>
		/// <param name="innerObject">Name of the inner object to dump alternatively</param>
		public TestObject[] DumpState(string innerObject)
		{	
			// A null result passes through; any other non-array type throws InvalidCastException.
			return (TestObject[])InvokeProxyWithGuiDelay("DumpState", "(L.String;)", new object[1] { innerObject });
		}

		/// <summary>
		/// Visualizes the object on/off - optionaly only an inner object.
		/// </summary>
		/// <param name="on">Switch visualizing on or off</param>
		/// <param name="innerObject">Name of the inner object to visualize optionaly</param>
		public bool Visualize(bool on, string innerObject)
		{	
			// Unboxing throws NullReferenceException on null and InvalidCastException on a
			// non-bool result.
			return (bool)InvokeProxyWithGuiDelay("Visualize", "(ZL.String;)", new object[2] { on, innerObject });
		}

	}
	//$END_GEN$
}
