// Stand-in for the host test tool: the root of the script-side test objects.
// The real host sends a test object's calls to its proxy in the application's process; here a
// test object is bound to an object in this process and calls the named method on it by reflection.
using System;
using System.Reflection;
using MelleVan.Ft.Domain;
using MelleVan.Ft.Object.Map;
using MelleVan.Ft.Script;
using MelleVan.Ft.Util;
using MelleVan.Ft.Vp;

namespace MelleVan.Ft.Object
{
	public partial class TestObject
	{
		/// <summary>The host's GUI delay option, in seconds, waited before each GUI action.</summary>
		public const string DELAY_BEFORE_GUI_ACTION = "rt.time.delay_before_gui_action";

		private readonly System.Object boundObject;

		public TestObject(SpyMappedTestObject mappedObject) : this(mappedObject, null) { }
		public TestObject(SpyMappedTestObject mappedObject, TestObject anchor) : this(mappedObject, anchor, 0) { }
		public TestObject(SpyMappedTestObject mappedObject, TestObject anchor, long scriptCommandFlags)
		{
			boundObject = mappedObject.GetObject();
		}
		public TestObject(TestObjectReference reference)
		{
			boundObject = reference.GetObject();
		}
		public TestObject(TestObject obj)
		{
			boundObject = obj.boundObject;
		}

		public virtual System.Object InvokeProxy(string method)
		{
			return InvokeProxy(method, null, null);
		}

		/// <summary>
		/// Calls the public method <paramref name="method"/> of the bound object whose parameters
		/// take <paramref name="args"/>, and returns its result. The signature string names the
		/// proxy's overload for the real host; here the arguments choose it. A bound proxy is called
		/// on its channel; when it asks for a channel switch (ChannelSwitchException), the host's
		/// part is done: the runnable runs on the base channel and its result is returned. A proxy
		/// (or an array of proxies) that the method returns comes back as a test object bound to it,
		/// of the class the proxy names, as the host hands it to the script.
		/// </summary>
		public virtual System.Object InvokeProxy(string method, string methodSignature, params System.Object[] args)
		{
			if (args == null)
				args = new System.Object[0];
			foreach (MethodInfo candidate in boundObject.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance))
			{
				if (candidate.Name != method || !Accepts(candidate.GetParameters(), args))
					continue;
				ProxyTestObject proxy = boundObject as ProxyTestObject;
				IChannel channel = proxy == null ? null : proxy.GetChannel() ?? applicationChannel;
				try
				{
					if (channel == null)
						return ToScriptValue(Call(candidate, args));
					return ToScriptValue(channel.Send(new CallRunnable(this, candidate, args)));
				}
				catch (ChannelSwitchException e)
				{
					return ToScriptValue(e.RunOnBaseChannel());
				}
			}
			throw new MissingMethodException(boundObject.GetType().FullName, method + methodSignature);
		}

		private static System.Object ToScriptValue(System.Object value)
		{
			ProxyTestObject proxy = value as ProxyTestObject;
			if (proxy != null)
				return CreateTestObject(proxy);
			ProxyTestObject[] proxies = value as ProxyTestObject[];
			if (proxies == null)
				return value;
			TestObject[] testObjects = new TestObject[proxies.Length];
			for (int i = 0; i < proxies.Length; ++i)
				testObjects[i] = proxies[i] == null ? null : CreateTestObject(proxies[i]);
			return testObjects;
		}

		/// <summary>The channel of proxies that have none of their own (the application's side).</summary>
		private static readonly IChannel applicationChannel = new ThreadChannel(IntPtr.Zero, 0);

		private System.Object Call(MethodInfo method, System.Object[] args)
		{
			try
			{
				return method.Invoke(boundObject, args);
			}
			catch (TargetInvocationException e)
			{
				System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
				throw;
			}
		}

		private class CallRunnable : ChannelRunnable
		{
			private readonly TestObject testObject;
			private readonly MethodInfo method;
			private readonly System.Object[] args;

			public CallRunnable(TestObject testObject, MethodInfo method, System.Object[] args)
			{
				this.testObject = testObject;
				this.method = method;
				this.args = args;
			}

			public override System.Object Send()
			{
				return testObject.Call(method, args);
			}
		}

		public virtual System.Object InvokeProxyWithGuiDelay(string method)
		{
			return InvokeProxyWithGuiDelay(method, null, null);
		}

		public virtual System.Object InvokeProxyWithGuiDelay(string method, string methodSignature, params System.Object[] args)
		{
			double delay = OptionManager.GetDouble(DELAY_BEFORE_GUI_ACTION);
			if (delay > 0)
				Transaction.Sleep((int)(delay * 1000));
			return InvokeProxy(method, methodSignature, args);
		}

		/// <summary>The value of a property of the test object, as its proxy gives it (GetProperty).</summary>
		public virtual System.Object GetProperty(string propertyName)
		{
			return InvokeProxy("GetProperty", "(L.String;)", propertyName);
		}

		public virtual System.Object Invoke(string method)
		{
			return Invoke(method, null, null);
		}

		/// <summary>
		/// Calls a method of the application's object itself (for a bound proxy: the object it stands
		/// for, not the proxy), by name, with the given arguments.
		/// </summary>
		public virtual System.Object Invoke(string method, string methodSignature, System.Object[] args)
		{
			ProxyTestObject proxy = boundObject as ProxyTestObject;
			System.Object target = proxy == null ? boundObject : proxy.GetObject();
			try
			{
				return target.GetType().InvokeMember(method, BindingFlags.InvokeMethod | BindingFlags.Public | BindingFlags.Instance, null, target, args ?? new System.Object[0]);
			}
			catch (TargetInvocationException e)
			{
				System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
				throw;
			}
		}

		public virtual bool PerformTest(IFtVerificationPoint baseline)
		{
			return baseline.PerformTest(this);
		}

		private static bool Accepts(ParameterInfo[] parameters, System.Object[] args)
		{
			if (parameters.Length != args.Length)
				return false;
			for (int i = 0; i < args.Length; ++i)
			{
				Type type = parameters[i].ParameterType;
				if (args[i] == null ? type.IsValueType : !type.IsInstanceOfType(args[i]))
					return false;
			}
			return true;
		}
	}

	/// <summary>Stand-in for the host test tool: a reference to an object the test object is bound to.</summary>
	public partial class TestObjectReference
	{
		private readonly System.Object theObject;

		public TestObjectReference(System.Object theObject)
		{
			this.theObject = theObject;
		}

		public System.Object GetObject()
		{
			return theObject;
		}
	}
}

namespace MelleVan.Ft.Object.Map
{
	/// <summary>Stand-in for the host test tool: an object-map entry, bound to an object in this process.</summary>
	public partial class SpyMappedTestObject
	{
		private readonly System.Object theObject;

		public SpyMappedTestObject(System.Object theObject)
		{
			this.theObject = theObject;
		}

		public System.Object GetObject()
		{
			return theObject;
		}
	}
}
