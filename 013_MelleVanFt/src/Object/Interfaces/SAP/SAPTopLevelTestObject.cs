/*
 * Drives a top-level window. Virtual keys go out as int codes through SendVKey and IsVKeyAllowed,
 * ResizeWorkingPane sets the pane size, and GetApplication, GetSession and GetConnection return
 * related objects cast to their SAPGui test-object types. The finders, scroll, focus and Visualize
 * calls mirror those on the other SAP wrappers. The key, resize, finder, scroll, focus, Visualize
 * and Invoke calls go through InvokeProxyWithGuiDelay, while the getters, CreateSession and
 * FindByLabel use InvokeProxy. No state is held beyond the constants, and the constructors only
 * forward to TopLevelTestObject.
 */
namespace MelleVan.Ft.Object.Interfaces.SAP
{
	using System;
	using MelleVan.Ft.Object;
	using MelleVan.Ft.Object.Map;
	using MelleVan.Ft.Script;
	using MelleVan.Ft.Vu;
	using MelleVan.Ft.Wswplugin;


	
	public class SAPTopLevelTestObject : TopLevelTestObject
	{
		/// <summary>
		/// Key codes for SendVKey and IsVKeyAllowed. The codes 0 through 48 run without gaps, then
		/// the numbering jumps to 70 through 86, so no constant covers 49 to 69. A raw int outside
		/// these values is not rejected by this class.
		/// </summary>
		public const System.Int32 VKEY_ENTER = 0;
		public const System.Int32 VKEY_F1 = 1;
		public const System.Int32 VKEY_F2 = 2;
		public const System.Int32 VKEY_F3 = 3;
		public const System.Int32 VKEY_F4 = 4;
		public const System.Int32 VKEY_F5 = 5;
		public const System.Int32 VKEY_F6 = 6;
		public const System.Int32 VKEY_F7 = 7;
		public const System.Int32 VKEY_F8 = 8;
		public const System.Int32 VKEY_F9 = 9;
		public const System.Int32 VKEY_F10 = 10;
		public const System.Int32 VKEY_CTRL_S = 11;
		public const System.Int32 VKEY_F12 = 12;
		public const System.Int32 VKEY_SHIFT_F1 = 13;
		public const System.Int32 VKEY_SHIFT_F2 = 14;
		public const System.Int32 VKEY_SHIFT_F3 = 15;
		public const System.Int32 VKEY_SHIFT_F4 = 16;
		public const System.Int32 VKEY_SHIFT_F5 = 17;
		public const System.Int32 VKEY_SHIFT_F6 = 18;
		public const System.Int32 VKEY_SHIFT_F7 = 19;
		public const System.Int32 VKEY_SHIFT_F8 = 20;
		public const System.Int32 VKEY_SHIFT_F9 = 21;
		public const System.Int32 VKEY_SHIFT_CTRL_0 = 22;
		public const System.Int32 VKEY_SHIFT_F11 = 23;
		public const System.Int32 VKEY_SHIFT_F12 = 24;
		public const System.Int32 VKEY_CTRL_F1 = 25;
		public const System.Int32 VKEY_CTRL_F2 = 26;
		public const System.Int32 VKEY_CTRL_F3 = 27;
		public const System.Int32 VKEY_CTRL_F4 = 28;
		public const System.Int32 VKEY_CTRL_F5 = 29;
		public const System.Int32 VKEY_CTRL_F6 = 30;
		public const System.Int32 VKEY_CTRL_F7 = 31;
		public const System.Int32 VKEY_CTRL_F8 = 32;
		public const System.Int32 VKEY_CTRL_F9 = 33;
		public const System.Int32 VKEY_CTRL_F10 = 34;
		public const System.Int32 VKEY_CTRL_F11 = 35;
		public const System.Int32 VKEY_CTRL_F12 = 36;
		public const System.Int32 VKEY_CTRL_SHIFT_F1 = 37;
		public const System.Int32 VKEY_CTRL_SHIFT_F2 = 38;
		public const System.Int32 VKEY_CTRL_SHIFT_F3 = 39;
		public const System.Int32 VKEY_CTRL_SHIFT_F4 = 40;
		public const System.Int32 VKEY_CTRL_SHIFT_F5 = 41;
		public const System.Int32 VKEY_CTRL_SHIFT_F6 = 42;
		public const System.Int32 VKEY_CTRL_SHIFT_F7 = 43;
		public const System.Int32 VKEY_CTRL_SHIFT_F8 = 44;
		public const System.Int32 VKEY_CTRL_SHIFT_F9 = 45;
		public const System.Int32 VKEY_CTRL_SHIFT_F10 = 46;
		public const System.Int32 VKEY_CTRL_SHIFT_F11 = 47;
		public const System.Int32 VKEY_CTRL_SHIFT_F12 = 48;
		/// <summary>
		/// The second block starts at 70. For example, SendVKey(VKEY_CTRL_E) sends the Int32 70
		/// under the signature (I).
		/// </summary>
		public const System.Int32 VKEY_CTRL_E = 70;
		public const System.Int32 VKEY_CTRL_F = 71;
		public const System.Int32 VKEY_CTRL_FSLASH = 72;
		public const System.Int32 VKEY_CTRL_BSLASH = 73;
		public const System.Int32 VKEY_CTRL_N = 74;
		public const System.Int32 VKEY_CTRL_O = 75;
		public const System.Int32 VKEY_CTRL_X = 76;
		public const System.Int32 VKEY_CTRL_C = 77;
		public const System.Int32 VKEY_CTRL_V = 78;
		public const System.Int32 VKEY_CTRL_Z = 79;
		public const System.Int32 VKEY_CTRL_PAGEUP = 80;
		public const System.Int32 VKEY_PAGEUP = 81;
		public const System.Int32 VKEY_PAGEDOWN = 82;
		public const System.Int32 VKEY_CTRL_PAGEDOWN = 83;
		public const System.Int32 VKEY_CTRL_G = 84;
		public const System.Int32 VKEY_CTRL_R = 85;
		public const System.Int32 VKEY_CTRL_P = 86;
		
		public void  ResizeWorkingPane(System.Int32 width, System.Int32 height, System.Boolean throwOnFail)
		{
			// (IIZ) lists width, then height as Int32, then the Boolean throwOnFail, in the same
			// order as the array. No bounds check on width or height happens here.
			InvokeProxyWithGuiDelay("ResizeWorkingPane", "(IIZ)", new System.Object[]{width, height, throwOnFail});
		}
		
		public System.Boolean IsVKeyAllowed(System.Int32 vKey)
		{
			// vKey is boxed as Int32 to match (I). The reply is unboxed to Boolean, so a null or
			// non-Boolean reply throws instead of returning false.
			return (System.Boolean) InvokeProxyWithGuiDelay("IsVKeyAllowed", "(I)", new System.Object[]{(System.Int32) vKey});
		}
		
		public void  SendVKey(System.Int32 vKey)
		{
			// Sends the code without first calling IsVKeyAllowed. Callers that need that check
			// must make it themselves before this call.
			InvokeProxyWithGuiDelay("SendVKey", "(I)", new System.Object[]{vKey});
		}
		
		public SAPGuiApplicationTestObject GetApplication()
		{
			// Direct cast through InvokeProxy: a reply of another type throws
			// InvalidCastException, while null comes back as null. GetSession and GetConnection
			// follow the same pattern.
			return (SAPGuiApplicationTestObject) InvokeProxy("GetApplication");
		}
		
		public SAPGuiSessionTestObject GetSession()
		{
			return (SAPGuiSessionTestObject) InvokeProxy("GetSession");
		}
		
		public void  CreateSession()
		{
			// Whatever the proxy returns is discarded.
			InvokeProxy("CreateSession");
		}
		
		public SAPGuiConnectionTestObject GetConnection()
		{
			return (SAPGuiConnectionTestObject) InvokeProxy("GetConnection");
		}
		
		public TestObject FindByName(System.String name, System.String type)
		{
			return InvokeProxyWithGuiDelay("FindByName", "(L.String;L.String;)", new System.Object[]{name, type}) as TestObject;
		}
		
		public TestObject FindById(System.String id, System.Boolean raiseEx)
		{
			// raiseEx is sent as Z after the id string. The as cast still maps any non-TestObject
			// reply to null.
			return InvokeProxyWithGuiDelay("FindById", "(L.String;Z)", new System.Object[]{id, raiseEx}) as TestObject;
		}
		
		public TestObject FindByNameEx(System.String name, System.Int64 type)
		{
			return InvokeProxyWithGuiDelay("FindByNameEx", "(L.String;J)", new System.Object[]{name, type}) as TestObject;
		}
		
		public TestObject[] FindAllByName(System.String name, System.String type)
		{
			// The empty default means a null or non-array reply returns zero elements, never null.
			TestObject[] result = new TestObject[0];
			System.Object response =  InvokeProxyWithGuiDelay("FindAllByName", "(L.String;L.String;)", new System.Object[]{name, type});
			if (response is TestObject[])
				result = (TestObject[]) response;
			return result;
		}
		
		public TestObject[] FindAllByNameEx(System.String name, System.Int64 type)
		{
			TestObject[] result = new TestObject[0];
			System.Object response =  InvokeProxyWithGuiDelay("FindAllByNameEx", "(L.String;J)", new System.Object[]{name, type});
			if (response is TestObject[])
				result = (TestObject[]) response;
			return result;
		}

        /// <summary>
        /// Same construction as the user-area FindByLabel: a two-element array in Text, Type order
        /// under (L.String;L.String;), sent through InvokeProxy. Any reply that is not a TestObject
        /// becomes null.
        /// </summary>
        public virtual TestObject FindByLabel(string Text, string Type)
        {
			object[] args;
			System.String methodSignature;
			args = new System.Object[2];
			args[0] = (System.Object) (Text);
			args[1] = (System.Object) (Type);
			methodSignature = "(L.String;L.String;)";
			return InvokeProxy("FindByLabel", methodSignature, args) as TestObject;
        }

        public virtual void SetVerticalScrollBar(Position pos)
        {
            // Position is passed unchanged. The vertical and horizontal setters differ only in the
            // proxy name.
            InvokeProxyWithGuiDelay("SetVerticalScrollBar", "(L.script.Position;)", new object[] { pos });
        }

        public virtual void SetHorizontalScrollBar(Position pos)
        {
            InvokeProxyWithGuiDelay("SetHorizontalScrollBar", "(L.script.Position;)", new object[] { pos });
        }

        public virtual void SetFocus()
        {
            InvokeProxyWithGuiDelay("SetFocus");
        }

        public System.Boolean Visualize(System.Boolean on, System.String innerObject)
        {
            // Unboxing the reply throws if it is null or not a Boolean.
            return (System.Boolean)InvokeProxyWithGuiDelay("Visualize", "(ZL.String;)", new System.Object[] { (System.Boolean)on, innerObject });
        }

		public SAPTopLevelTestObject(SpyMappedTestObject mappedObject):base(mappedObject)
		{
		}
		
		
		public SAPTopLevelTestObject(SpyMappedTestObject mappedObject, TestObject anchor):base(mappedObject, anchor)
		{
		}
		
		
		public SAPTopLevelTestObject(SpyMappedTestObject mappedObject, TestObject anchor, long scriptCommandFlags):base(mappedObject, anchor, scriptCommandFlags)
		{
		}
		

		public SAPTopLevelTestObject(TestObject obj):base(obj)
		{
		}
		

		public SAPTopLevelTestObject(TestObjectReference obj):base(obj)
		{
		}
		
		public override object Invoke(System.String method)
		{
			return InvokeProxyWithGuiDelay("Invoke", "(L.String;)", new System.Object[]{method});
		}
		
		public override object Invoke(System.String method, System.String methodSignature, System.Object[] args)
		{
			// The caller's args array travels nested as the third element, described by [L.Object;
			// in the outer signature.
			return InvokeProxyWithGuiDelay("Invoke", "(L.String;L.String;[L.Object;)", new System.Object[]{method, methodSignature, args});
		}
	}
}
