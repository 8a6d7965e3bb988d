/*
 * Pairs a tab-navigation test object with a dictionary of such objects keyed by repository name.
 * SiebPageTabsTestObject forwards Goto, GotoScreen, GotoView and name lookups through the
 * inherited InvokeProxyWithGuiDelay. Every lookup sends an Origin string as its last argument.
 * SiebPageTabsTestObjectDictionary is built by CreateDictionary from a test-object array and keyed
 * by each child's "RepositoryName" property.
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
    
    
    public class SiebPageTabsTestObject : SiebTestObject
    {

        public const string CLASSNAME = "SiebPageTabs";

        public SiebPageTabsTestObject(SpyMappedTestObject mappedObject) : 
                base(mappedObject)
        {
        }

        public SiebPageTabsTestObject(SpyMappedTestObject mappedObject, TestObject anchor) : 
                base(mappedObject, anchor)
        {
        }

        public SiebPageTabsTestObject(SpyMappedTestObject mappedObject, TestObject anchor, long scriptCommandFlags) : 
                base(mappedObject, anchor, scriptCommandFlags)
        {
        }

        public SiebPageTabsTestObject(TestObjectReference ref_Renamed) : 
                base(ref_Renamed)
        {
        }

        public SiebPageTabsTestObject(TestObject obj) : 
                base(obj)
        {
        }

        /// <summary>
        /// Goto and GotoScreen take the same single string and differ only in the operation name
        /// they send.
        /// </summary>
        public virtual void Goto(string Screen)
        {
            object[] objArray1;
            object[] objArray = new object[1];
            objArray[0] = Screen;
            objArray1 = objArray;
            this.InvokeProxyWithGuiDelay("Goto", "(L.String;)", objArray1);
        }

        public virtual void GotoScreen(string Screen)
        {
            object[] objArray1;
            object[] objArray = new object[1];
            objArray[0] = Screen;
            objArray1 = objArray;
            this.InvokeProxyWithGuiDelay("GotoScreen", "(L.String;)", objArray1);
        }

        public virtual void GotoView(string View)
        {
            object[] objArray1;
            object[] objArray = new object[1];
            objArray[0] = View;
            objArray1 = objArray;
            this.InvokeProxyWithGuiDelay("GotoView", "(L.String;)", objArray1);
        }

        public virtual string GetRepositoryName(string UIName, string Origin)
        {
            object[] objArray;
            object obj2;
            object[] objArray1 = new object[2];
            objArray1[0] = UIName;
            objArray1[1] = Origin;
            objArray = objArray1;
            obj2 = this.InvokeProxyWithGuiDelay("GetRepositoryName", "(L.String;L.String;)", objArray);
            return ((string)(obj2));
        }

        public virtual string GetRepositoryNameByIndex(int Index, string Origin)
        {
            object[] objArray;
            object obj2;
            object[] objArray1 = new object[2];
            // Index goes first and Origin second, matching "(I;L.String;)". The other lookups here
            // send two strings instead.
            objArray1[0] = Index;
            objArray1[1] = Origin;
            objArray = objArray1;
            obj2 = this.InvokeProxyWithGuiDelay("GetRepositoryNameByIndex", "(I;L.String;)", objArray);
            return ((string)(obj2));
        }

        public virtual string GetUIName(string RepositoryName, string Origin)
        {
            object[] objArray;
            object obj2;
            object[] objArray1 = new object[2];
            objArray1[0] = RepositoryName;
            objArray1[1] = Origin;
            objArray = objArray1;
            obj2 = this.InvokeProxyWithGuiDelay("GetUIName", "(L.String;L.String;)", objArray);
            return ((string)(obj2));
        }

        public virtual bool IsExists(string RepositoryName, string Origin)
        {
            object[] objArray;
            object obj2;
            object[] objArray1 = new object[2];
            objArray1[0] = RepositoryName;
            objArray1[1] = Origin;
            objArray = objArray1;
            obj2 = this.InvokeProxyWithGuiDelay("IsExists", "(L.String;L.String;)", objArray);
            // The bool unboxing throws on a null or non-bool reply instead of returning false.
            return ((bool)(obj2));
        }
    }
    
    
    public class SiebPageTabsTestObjectDictionary : System.Collections.DictionaryBase
    {

        /// <summary>
        /// This property name is read from every child to form its key. Children whose property
        /// read fails are left out.
        /// </summary>
        private const string REPOSITORY_NAME = "RepositoryName";

        internal SiebPageTabsTestObjectDictionary()
        {
        }

        internal static SiebPageTabsTestObjectDictionary CreateDictionary(TestObject[] objects)
        {
            SiebPageTabsTestObjectDictionary obj = new SiebPageTabsTestObjectDictionary();
            SiebPageTabsTestObject sibling;
            // A null objects array throws NullReferenceException at the foreach, and nothing is
            // caught there.
            foreach (TestObject child in objects)
            {
                // This cast is outside the try. A child of another test-object type throws
                // InvalidCastException out of the method and discards the entries already added.
                sibling = (SiebPageTabsTestObject) child;
                try
                {
                    // When repository names repeat, the first child is kept: the hashtable rejects
                    // the later key and the exception is swallowed. A null or non-string property
                    // value is skipped the same way.
                    obj.Add((string) sibling.GetProperty(REPOSITORY_NAME), sibling);
                }
                catch (Exception)
                {
                }
            }
            return obj;
        }


        public SiebPageTabsTestObject this[string key]
        {
            get
            {
                // Absent keys return null from the backing hashtable, and a null key throws
                // ArgumentNullException.
                return ((SiebPageTabsTestObject) (Dictionary[key]));
            }
            set
            {
                // Writes through the indexer are refused. After construction, Add is the way to
                // insert, and a duplicate key there throws ArgumentException.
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
        /// Hiding the base method makes foreach on this type yield SiebPageTabsTestObject values.
        /// Enumerating through a DictionaryBase or IEnumerable reference gives DictionaryEntry
        /// pairs instead.
        /// </summary>
        public new System.Collections.IEnumerator GetEnumerator()
        {
            return ((System.Collections.IEnumerable)(Dictionary.Values)).GetEnumerator();
        }

        public void Add(string key, SiebPageTabsTestObject value)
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
