// Stand-in for the host test tool: the objects that the host knows by an id for the length of a
// run (proxies are registered under the application object they stand for).
using System;
using System.Collections;

namespace MelleVan.Ft.Sys
{
	/// <summary>An object that can be registered with the running test context.</summary>
	public partial class RegisteredObject
	{
		private object registeredId;

		/// <summary>Registers this object until the running test context is deleted.</summary>
		public void RegisterTransiently()
		{
			TestContext.GetRunningTestContext().GetRegisteredObjects().Register(this);
		}

		/// <summary>The id given at registration, or null when not registered.</summary>
		public virtual object GetRegisteredId()
		{
			return registeredId;
		}

		internal void SetRegisteredId(object id)
		{
			registeredId = id;
		}

		/// <summary>The key that FindObject finds this object by: the object itself, unless a subclass says otherwise.</summary>
		protected virtual object GetRegistrationKey()
		{
			return this;
		}

		internal object RegistrationKey
		{
			get { return GetRegistrationKey(); }
		}
	}

	/// <summary>The registered objects of a test context, by key and by id.</summary>
	public partial class RegisteredObjects
	{
		private readonly Hashtable byKey = new Hashtable();
		private readonly Hashtable byId = new Hashtable();
		private long nextId = 1;

		public void Register(RegisteredObject obj)
		{
			lock (this)
			{
				if (obj.GetRegisteredId() == null)
					obj.SetRegisteredId(nextId++);
				byId[obj.GetRegisteredId()] = obj;
				object key = obj.RegistrationKey;
				if (key != null)
					byKey[key] = obj;
			}
		}

		/// <summary>The registered object whose key is <paramref name="key"/> (for a proxy: the object it stands for), or null.</summary>
		public object FindObject(object key)
		{
			if (key == null)
				return null;
			lock (this)
				return byKey[key];
		}
	}
}
