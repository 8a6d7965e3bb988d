/*
 * Wraps a scripted SAP GUI application object so test scripts can call its members. Each call is
 * forwarded by name, with a signature string and an argument array, through the proxy inherited
 * from TestObject. Results come back as object and are cast to the expected types.
 */
using System;
using ZenbeRo;
using MelleVan.Ft.Script;
using MelleVan.Ft.Object.Interfaces;
using MelleVan.Ft.Object.Interfaces.SAP;

namespace MelleVan.Ft.Object.Interfaces.SAP
{
    public class SAPGuiApplicationTestObject : TestObject
    {
        public SAPGuiApplicationTestObject(MelleVan.Ft.Object.Map.SpyMappedTestObject mappedObject) : base(mappedObject) { }
        public SAPGuiApplicationTestObject(MelleVan.Ft.Object.Map.SpyMappedTestObject mappedObject, TestObject anchor) : base(mappedObject, anchor) { }
        public SAPGuiApplicationTestObject(MelleVan.Ft.Object.Map.SpyMappedTestObject mappedObject, TestObject anchor, long scriptCommandFlags) : base(mappedObject, anchor, scriptCommandFlags) { }
        public SAPGuiApplicationTestObject(TestObject obj) : base(obj) { }
        public SAPGuiApplicationTestObject(MelleVan.Ft.Object.TestObjectReference obj) : base(obj) { }
        /// <summary>
        /// Both Invoke overloads forward to the remote Invoke, and each signature string lists one
        /// type code per packed argument.
        /// </summary>
        public override object Invoke(string method) { return this.InvokeProxy("Invoke", "(L.String;)", new object[] {method}); }
        public override object Invoke(string method, string methodSignature, object[] args) { return this.InvokeProxy("Invoke", "(L.String;L.String;[L.Object;)", new object[] {method, methodSignature, args}); }
        /// <summary>
        /// The Z in the signature matches the fixed false appended after id, and a non-TestObject
        /// result makes the hard cast throw.
        /// </summary>
        public TestObject FindById(string id) { return (TestObject)this.InvokeProxy("FindById", "(L.String;Z)", new object[] {id, false}); }
        /// <summary>
        /// Because of the as cast, a result of another type yields null instead of throwing, so
        /// callers must check it.
        /// </summary>
        public SAPGuiConnectionTestObject OpenConnection(string connectionDescription, bool inSync, bool raiseOnFail) { return this.InvokeProxy("OpenConnection", "(L.String;ZZ)", new object[] {connectionDescription, inSync, raiseOnFail}) as SAPGuiConnectionTestObject; }
        public SAPGuiConnectionTestObject OpenConnectionByConnectionString(string connectionString, bool inSync, bool raiseOnFail) { return this.InvokeProxy("OpenConnectionByConnectionString", "(L.String;ZZ)", new object[] {connectionString, inSync, raiseOnFail}) as SAPGuiConnectionTestObject; }
        /// <summary>
        /// These calls go straight to proxyListener, keyed by UniqueTag, and the bool unboxing
        /// throws if the reply is null or not a bool.
        /// </summary>
        public bool AddHistoryEntry(string fieldName, string val) { return (bool)proxyListener.InvokeProxy(UniqueTag, "AddHistoryEntry", "(L.String;L.String;)", new object[]{fieldName, val}); }
        public bool DropHistory() { return (bool)proxyListener.InvokeProxy(UniqueTag, "DropHistory"); }
    }
}
