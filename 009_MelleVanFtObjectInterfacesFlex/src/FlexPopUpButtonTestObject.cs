namespace MelleVan.Ft.Object.Interfaces.Flex
{
	using System;

	using global::MelleVan.Ft;
	using global::MelleVan.Ft.Object;
	using global::MelleVan.Ft.Object.Map;
	using global::MelleVan.Ft.Script;
	
	
	
	/// <summary>
	/// Represents a Test Object for <code>PopUpButton</code> controls.
	/// </summary>
	public class FlexPopUpButtonTestObject : FlexButtonTestObject
	{
		/// <summary>
		/// Constructs the FlexPopUpButtonTestObject.
		/// </summary>
		/// <param name="mappedObject">The MappedTestObject of the TestObject.</param>
		public FlexPopUpButtonTestObject(SpyMappedTestObject mappedObject) : base(mappedObject)
		{
		}
		
		/// <summary>
		/// Constructs the FlexPopUpButtonTestObject.
		/// </summary>
		/// <param name="mappedObject">The MappedTestObject of the TestObject.</param>
		/// <param name="anchor">The parent container of the test object.</param>
		public FlexPopUpButtonTestObject(SpyMappedTestObject mappedObject, TestObject anchor) : base(mappedObject, anchor)
		{
		}
		
		/// <summary>
		/// Constructs the FlexPopUpButtonTestObject.
		/// </summary>
		/// <param name="mappedObject">The MappedTestObject of the TestObject.</param>
		/// <param name="anchor">The parent container of the test object.</param>
		/// <param name="scriptCommandFlags">The flags instructing how commands against this object are to be executed.</param>
		public FlexPopUpButtonTestObject(SpyMappedTestObject mappedObject, TestObject anchor, long scriptCommandFlags) : base(mappedObject, anchor, scriptCommandFlags)
		{
		}
		
		/// <summary>
		/// Constructs a PopUpButton TestObject.
		/// </summary>
		/// <param name="ref_Renamed">The TestObjectReference for the test object.</param>
		public FlexPopUpButtonTestObject(TestObjectReference ref_Renamed) : base(ref_Renamed)
		{
		}
		
		/// <summary>
		/// Constructs the FlexPopUpButtonTestObject.
		/// </summary>
		/// <param name="obj">The other FlexPopUpButtonTestObject object.</param>
		public FlexPopUpButtonTestObject(TestObject obj) : base(obj)
		{
		}
		
		/// <summary>
		/// This method opens the nested Menu's lists using the default trigger event.
		/// For example: 
		/// <pre>
		///		flexPopUpButtonObj.open();
		///</pre>
		/// </summary>
		public virtual void  open()
		{
			// Sends the no-argument form of open, so the proxy chooses the trigger event.
			InvokeProxyWithGuiDelay("open");
		}
		
		/// <summary>
		/// This method opens the nested Menu's lists using the specified trigger event.
		/// </summary>
		/// <param name="triggerEvent">Name of the trigger event (e.g., left click). All trigger event variables are called properties of the 
		/// com.rational.test.ft.script.FlexTriggerEvents class.</param>
		public virtual void  open(string triggerEvent)
		{
			// Unlike the combo base open, this sends the trigger event name unchanged instead of
			// its key number, so the two classes send the proxy different values for the same
			// argument.
			InvokeProxyWithGuiDelay("open", "(Ljava.lang.String;)", new object[]{triggerEvent});
		}
		
		/// <summary>
		/// This method closes the nested Menu's lists using the default trigger event.
		/// </summary>
		public virtual void  close()
		{
			// Sends the no-argument form of close, so the proxy chooses the trigger event.
			InvokeProxyWithGuiDelay("close");
		}
		
		/// <summary>
		/// This method closes the nested Menu's lists using the specified trigger event.
		/// </summary>
		/// <param name="triggerEvent">Name of the trigger event (e.g., left click). All trigger event variables are called 
		/// properties of the com.rational.test.ft.script.FlexTriggerEvents class.</param>
		public virtual void  close(string triggerEvent)
		{
			// As with open here, the event name is sent as it is, not turned into a key number.
			InvokeProxyWithGuiDelay("close", "(Ljava.lang.String;)", new object[]{triggerEvent});
		}
	}
}
