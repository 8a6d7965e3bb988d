/*
 * Pairs a test object whose operations take Subitem values with a keyed collection of such
 * objects. SiebMenuTestObject forwards selection, existence and enabled checks on a Subitem, plus
 * name lookups by string or index, through the inherited InvokeProxyWithGuiDelay.
 * SiebMenuTestObjectDictionary is filled by CreateDictionary from an array of test objects, keyed
 * by each object's "RepositoryName" property. It then serves lookups by that key and enumeration
 * over the stored objects.
 */
namespace MelleVan.Ft.Object.Interfaces.Siebel
{
    using System;
    using MelleVan.Ft;
    using MelleVan.Ft.Object;
    using MelleVan.Ft.Object.Interfaces;
    using MelleVan.Ft.Object.Map;
    using MelleVan.Ft.Object.Verification;
    using MelleVan.Ft.Recorder;
    using MelleVan.Ft.Script;
    using MelleVan.Ft.VP;
    
    
    public class SiebMenuTestObject : SiebTestObject
    {

        public const string CLASSNAME = "SiebMenu";

        public SiebMenuTestObject(SpyMappedTestObject mappedObject) : 
                base(mappedObject)
        {
        }

        public SiebMenuTestObject(SpyMappedTestObject mappedObject, TestObject anchor) : 
                base(mappedObject, anchor)
        {
        }

        public SiebMenuTestObject(SpyMappedTestObject mappedObject, TestObject anchor, long scriptCommandFlags) : 
                base(mappedObject, anchor, scriptCommandFlags)
        {
        }

        public SiebMenuTestObject(TestObjectReference ref_Renamed) : 
                base(ref_Renamed)
        {
        }

        public SiebMenuTestObject(TestObject obj) : 
                base(obj)
        {
        }

        public virtual void Select(Subitem MenuItem)
        {
            object[] objArray1;
            object[] objArray = new object[1];
            // The Subitem is put into the array as an object reference and described as
            // "(L.script.Subitem;)" rather than as a string.
            objArray[0] = MenuItem;
            objArray1 = objArray;
            this.InvokeProxyWithGuiDelay("Select", "(L.script.Subitem;)", objArray1);
        }

        public virtual bool IsExists(Subitem MenuItem)
        {
            object[] objArray;
            object obj2;
            object[] objArray1 = new object[1];
            objArray1[0] = MenuItem;
            objArray = objArray1;
            obj2 = this.InvokeProxyWithGuiDelay("IsExists", "(L.script.Subitem;)", objArray);
            // A null or non-bool reply makes this unboxing throw rather than yield false.
            return ((bool)(obj2));
        }

        public virtual bool IsEnabled(Subitem MenuItem)
        {
            object[] objArray;
            object obj2;
            object[] objArray1 = new object[1];
            objArray1[0] = MenuItem;
            objArray = objArray1;
            obj2 = this.InvokeProxyWithGuiDelay("IsEnabled", "(L.script.Subitem;)", objArray);
            return ((bool)(obj2));
        }

        public virtual string GetRepositoryName(string MenuItemUIName)
        {
            object[] objArray;
            object obj2;
            object[] objArray1 = new object[1];
            objArray1[0] = MenuItemUIName;
            objArray = objArray1;
            obj2 = this.InvokeProxyWithGuiDelay("GetRepositoryName", "(L.String;)", objArray);
            return ((string)(obj2));
        }

        public virtual string GetUIName(string MenuItemRepName)
        {
            object[] objArray;
            object obj2;
            object[] objArray1 = new object[1];
            objArray1[0] = MenuItemRepName;
            objArray = objArray1;
            obj2 = this.InvokeProxyWithGuiDelay("GetUIName", "(L.String;)", objArray);
            return ((string)(obj2));
        }

        public virtual string GetRepositoryNameByIndex(int MenuIndex)
        {
            object[] objArray;
            object obj2;
            object[] objArray1 = new object[1];
            objArray1[0] = MenuIndex;
            objArray = objArray1;
            obj2 = this.InvokeProxyWithGuiDelay("GetRepositoryNameByIndex", "(I;)", objArray);
            return ((string)(obj2));
        }
    }
    
    /// <summary>
    /// A keyed collection backed by the DictionaryBase hashtable, so Keys and Values come back in
    /// no defined order. The indexer cannot write, but Add and Remove still change the contents.
    /// </summary>
    public class SiebMenuTestObjectDictionary : System.Collections.DictionaryBase
    {
        private const string REPOSITORY_NAME = "RepositoryName";

        internal SiebMenuTestObjectDictionary()
        {
        }

        internal static SiebMenuTestObjectDictionary CreateDictionary(TestObject[] objects)
        {
            SiebMenuTestObjectDictionary obj = new SiebMenuTestObjectDictionary();
            SiebMenuTestObject sibling;
            // A null objects array makes the foreach throw NullReferenceException before any entry
            // is added.
            foreach (TestObject child in objects)
            {
                // The cast sits outside the try. A child that is not a SiebMenuTestObject throws
                // InvalidCastException out of CreateDictionary, and the partly filled dictionary
                // is lost.
                sibling = (SiebMenuTestObject) child;
                try
                {
                    // Any failure here is swallowed and the child is skipped. That covers a
                    // repeated repository name (the hashtable rejects the duplicate key, so the
                    // first child stays), a null name, and a property value that is not a string.
                    obj.Add((string) sibling.GetProperty(REPOSITORY_NAME), sibling);
                }
                catch (Exception)
                {
                }
            }
            return obj;
        }


        public SiebMenuTestObject this[string key]
        {
            get
            {
                // A missing key yields null rather than throwing, because the backing hashtable
                // returns null for absent keys. A null key throws ArgumentNullException.
                return ((SiebMenuTestObject) (Dictionary[key]));
            }
            set
            {
                throw new NotSupportedException();
            }
        }

        public System.Collections.ICollection Keys
        {
            get
            {
                return Dictionary.Keys;
            }
        }

        public System.Collections.ICollection Values
        {
            get
            {
                return Dictionary.Values;
            }
        }

        /// <summary>
        /// Hides the base enumerator so that foreach over this type yields the menu objects
        /// themselves. Through a DictionaryBase or IEnumerable reference, the base enumerator runs
        /// instead and yields DictionaryEntry pairs.
        /// </summary>
        public new System.Collections.IEnumerator GetEnumerator()
        {
            return ((System.Collections.IEnumerable)(Dictionary.Values)).GetEnumerator();
        }

        public void Add(string key, SiebMenuTestObject value)
        {
            Dictionary.Add(key, value);
        }

        public bool Contains(string key)
        {
            return Dictionary.Contains(key);
        }

        public new void Remove(string key)
        {
            Dictionary.Remove(key);
        }

	}
}
