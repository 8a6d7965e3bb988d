namespace MelleVan.Ft.Object.Interfaces.Siebel
{
    using System;
    using MelleVan.Ft.Object;
    using MelleVan.Ft.Object.Interfaces.Web;

    /// <summary>
    /// Provides access to Siebel view test objects. A Siebel view holds Siebel applet objects.
    /// </summary>
    public class SiebViewTestObject : SiebTestObject
    {
        public const string CLASSNAME = "SiebView";

        public SiebViewTestObject(MelleVan.Ft.Object.Map.SpyMappedTestObject mappedObject) : base(mappedObject) { }

        public SiebViewTestObject(MelleVan.Ft.Object.Map.SpyMappedTestObject mappedObject, TestObject anchor) : base(mappedObject, anchor) { }

        public SiebViewTestObject(MelleVan.Ft.Object.Map.SpyMappedTestObject mappedObject, TestObject anchor, long scriptCommandFlags) : base(mappedObject, anchor, scriptCommandFlags) { }

        public SiebViewTestObject(MelleVan.Ft.Object.TestObjectReference @ref) : base(@ref) { }

        public SiebViewTestObject(TestObject obj) : base(obj) { }

        /// <summary>
        /// Get the number of design objects for a given class name.
        /// </summary>
        /// <param name="ClassName">Please refer to RepositoryObjectType field</param>
        public virtual int GetClassCount(string ClassName)
        {
            object[] @params = new object[] { ClassName };
            // The signature string must match the parameter list in order and type; the single
            // string argument is passed as "(L.String;)".
            object retVal = this.InvokeProxyWithGuiDelay("GetClassCount", "(L.String;)", @params);
            // The unboxing cast assumes the proxy returns a boxed int; any other return type
            // throws InvalidCastException here.
            return (int) retVal;
        }

        /// <summary>
        /// Get the repository name of design object in Siebel Application.
        /// </summary>
        /// <param name="ClassName">Please refer to RepositoryObjectType field</param>
        /// <param name="Index">1 based index within child object with same class name</param>
        public virtual string GetRepositoryNameByIndex(string ClassName, int Index)
        {
            // Index is passed unchanged, so callers must use the 1-based numbering the proxy
            // expects rather than a 0-based index.
            object[] @params = new object[] { ClassName, Index };
            // "I;" in the signature marks the second argument as an int, following the string
            // marker for ClassName.
            object retVal = this.InvokeProxyWithGuiDelay("GetRepositoryNameByIndex", "(L.String;I;)", @params);
            return (string) retVal;
        }

        /// <summary>
        /// Get the repository name of design object in Siebel Application
        /// for a given class name and UI name.
        /// </summary>
        /// <param name="ClassName">Please refer to RepositoryObjectType field</param>
        /// <param name="UIName">UI name of the design object</param>
        public virtual string GetRepositoryName(string ClassName, string UIName)
        {
            // Both arguments are strings, so the signature carries two "L.String;" entries in the
            // same order as this array.
            object[] @params = new object[] { ClassName, UIName };
            object retVal = this.InvokeProxyWithGuiDelay("GetRepositoryName", "(L.String;L.String;)", @params);
            return (string) retVal;
        }

        /// <summary>
        /// Returns the number of Applet test Objects
        /// </summary>
        public virtual int AppletCount()
        {
            object retVal = this.InvokeProxyWithGuiDelay("AppletCount");
            return (int) retVal;
        }

        /// <summary>
        /// Returns the active Applet
        /// </summary>
        public virtual string ActiveApplet()
        {
            object retVal = this.InvokeProxyWithGuiDelay("ActiveApplet");
            return (string) retVal;
        }

        /// <summary>
        /// Accesses all child siebelApplet test Objects 
        /// </summary>
        public SiebAppletTestObjectDictionary Applets
        {
            get
            {
                // Children are gathered fresh on every read, so each access reflects the view's
                // current applets and costs a child query.
                TestObject[] objects = SiebTestObject.GetChildrenOfType(this, "SiebApplet");
                // Applets whose repository name cannot be read as a key are left out of the
                // result.
                return SiebAppletTestObjectDictionary.CreateDictionary(objects);
            }
        }
    }
}
