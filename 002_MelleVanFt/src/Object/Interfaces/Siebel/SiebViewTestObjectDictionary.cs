/*
 * Maps view test objects by their RepositoryName property for lookup by name. CreateDictionary
 * builds it from an array of children. The indexer setter refuses writes, but Add and Remove still
 * change the underlying DictionaryBase hashtable.
 */
namespace MelleVan.Ft.Object.Interfaces.Siebel
{
    using System;
    using System.Collections;
    using MelleVan.Ft.Object;

    public class SiebViewTestObjectDictionary : DictionaryBase
    {
        private const string REPOSITORY_NAME = "RepositoryName";

        internal SiebViewTestObjectDictionary()
        {
        }

        internal static SiebViewTestObjectDictionary CreateDictionary(TestObject[] objects)
        {
            SiebViewTestObjectDictionary dictionary = new SiebViewTestObjectDictionary();
            foreach (TestObject child in objects)
            {
                // The cast sits outside the try, so a child that is not a view object ends the
                // whole call with an exception.
                SiebViewTestObject casted = (SiebViewTestObject) child;
                try
                {
                    // A failed property read, or a name that is already present or null, throws;
                    // the object is then skipped, so when two views share a name the first one
                    // wins.
                    dictionary.Add((string) casted.GetProperty(REPOSITORY_NAME), casted);
                }
                catch (Exception)
                {
                }
            }
            return dictionary;
        }

        public SiebViewTestObject this[string key]
        {
            get
            {
                // A missing key yields null from the hashtable rather than an exception.
                return (SiebViewTestObject) base.Dictionary[key];
            }
            set
            {
                throw new NotSupportedException();
            }
        }

        public ICollection Keys
        {
            get
            {
                return base.Dictionary.Keys;
            }
        }

        public ICollection Values
        {
            get
            {
                return base.Dictionary.Values;
            }
        }

        /// <summary>
        /// Hides the base enumerator so a foreach yields view objects rather than DictionaryEntry
        /// pairs.
        /// </summary>
        public new IEnumerator GetEnumerator()
        {
            return base.Dictionary.Values.GetEnumerator();
        }

        public void Add(string key, SiebViewTestObject value)
        {
            base.Dictionary.Add(key, value);
        }

        public bool Contains(string key)
        {
            return base.Dictionary.Contains(key);
        }

        public void Remove(string key)
        {
            base.Dictionary.Remove(key);
        }
    }
}
