/*
 * Represents a test object that answers class-count and repository-name lookups through the
 * inherited InvokeProxyWithGuiDelay. It exposes its child views, thread bar and screen views by
 * querying children of a given class name each time a property is read.
 * SiebScreenTestObjectDictionary collects such objects from an array, keyed by their
 * "RepositoryName" property, for lookup and enumeration.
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

    public class SiebScreenTestObject : SiebTestObject
    {

        public const string CLASSNAME = "SiebScreen";

        public SiebScreenTestObject(SpyMappedTestObject mappedObject)
            : 
                base(mappedObject)
        {
        }

        public SiebScreenTestObject(SpyMappedTestObject mappedObject, TestObject anchor)
            : 
                base(mappedObject, anchor)
        {
        }

        public SiebScreenTestObject(SpyMappedTestObject mappedObject, TestObject anchor, long scriptCommandFlags)
            : 
                base(mappedObject, anchor, scriptCommandFlags)
        {
        }

        public SiebScreenTestObject(TestObjectReference ref_Renamed)
            : 
                base(ref_Renamed)
        {
        }

        public SiebScreenTestObject(TestObject obj)
            : 
                base(obj)
        {
        }

        public virtual int GetClassCount(string ClassName)
        {
            object[] objArray;
            object obj2;
            object[] objArray1 = new object[1];
            objArray1[0] = ClassName;
            objArray = objArray1;
            obj2 = this.InvokeProxyWithGuiDelay("GetClassCount", "(L.String;)", objArray);
            // Unboxing needs a boxed int reply. A null reply throws NullReferenceException, and
            // any other numeric type throws InvalidCastException.
            return ((int)(obj2));
        }

        public virtual string GetRepositoryNameByIndex(string ClassName, int Index)
        {
            object[] objArray;
            object obj2;
            object[] objArray1 = new object[2];
            objArray1[0] = ClassName;
            // ClassName goes first and Index second, in the order "(L.String;I;)" lists them.
            objArray1[1] = Index;
            objArray = objArray1;
            obj2 = this.InvokeProxyWithGuiDelay("GetRepositoryNameByIndex", "(L.String;I;)", objArray);
            return ((string)(obj2));
        }

        public virtual string GetRepositoryName(string ClassName, string UIName)
        {
            object[] objArray;
            object obj2;
            object[] objArray1 = new object[2];
            objArray1[0] = ClassName;
            objArray1[1] = UIName;
            objArray = objArray1;
            obj2 = this.InvokeProxyWithGuiDelay("GetRepositoryName", "(L.String;L.String;)", objArray);
            return ((string)(obj2));
        }

        public SiebViewTestObjectDictionary Views
        {
            get
            {
                // Children are fetched again on every read, so each access builds a fresh
                // dictionary from the children present at that moment.
                TestObject[] to = GetChildrenOfType(this, "SiebView");
                return SiebViewTestObjectDictionary.CreateDictionary(to);
            }
        }

        public SiebThreadbarTestObject Threadbar
        {
            get
            {
                TestObject[] to = GetChildrenOfType(this, "SiebThreadbar");
                // Returns the child only when exactly one SiebThreadbar child is found. None,
                // several or a null array all give null, and a child of another type makes the
                // cast throw.
                return (to != null && to.Length == 1) ? (SiebThreadbarTestObject)to[0] : null;
            }
        }

        public SiebScreenViewsTestObject ScreenViews
        {
            get
            {
                TestObject[] to = GetChildrenOfType(this, "SiebScreenViews");
                // Same single-child rule as Threadbar: one match is returned, while zero or more
                // than one gives null.
                return (to != null && to.Length == 1) ? (SiebScreenViewsTestObject)to[0] : null;
            }
        }
    }
    
    
    public class SiebScreenTestObjectDictionary : System.Collections.DictionaryBase
    {
        private const string REPOSITORY_NAME = "RepositoryName";

        internal SiebScreenTestObjectDictionary()
        {
        }

        internal static SiebScreenTestObjectDictionary CreateDictionary(TestObject[] objects)
        {
            SiebScreenTestObjectDictionary obj = new SiebScreenTestObjectDictionary();
            SiebScreenTestObject sibling;
            foreach (TestObject child in objects)
            {
                // The cast is outside the try, so a child that is not a SiebScreenTestObject
                // aborts the whole build with InvalidCastException.
                sibling = (SiebScreenTestObject) child;
                try
                {
                    // Failures while reading the key or adding the entry are swallowed. For
                    // repeated repository names the first child wins, and children with a null or
                    // non-string name are skipped.
                    obj.Add((string) sibling.GetProperty(REPOSITORY_NAME), sibling);
                }
                catch (Exception)
                {
                }
            }
            return obj;
        }


        public SiebScreenTestObject this[string key]
        {
            get
            {
                // Missing keys give null from the hashtable, and a null key throws
                // ArgumentNullException.
                return ((SiebScreenTestObject) (Dictionary[key]));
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
        /// foreach on this type yields the screen objects. Through a DictionaryBase or IEnumerable
        /// reference, the base enumerator yields DictionaryEntry pairs instead.
        /// </summary>
        public new System.Collections.IEnumerator GetEnumerator()
        {
            return ((System.Collections.IEnumerable)(Dictionary.Values)).GetEnumerator();
        }

        public void Add(string key, SiebScreenTestObject value)
        {
            Dictionary.Add(key, value);
        }

        public bool Contains(string key)
        {
            return Dictionary.Contains(key);
        }

        /// <summary>
        /// Removing a key that is not present leaves the contents unchanged.
        /// </summary>
        public new void Remove(string key)
        {
            Dictionary.Remove(key);
        }

	}
}
