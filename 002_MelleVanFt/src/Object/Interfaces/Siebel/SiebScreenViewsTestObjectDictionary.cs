/*
 * Holds screen-views test objects keyed by each one's RepositoryName property, and
 * CreateDictionary fills it from an array. The typed indexer can read entries but not replace
 * them, and enumeration yields the stored objects.
 */
using System;
using System.Collections;
namespace MelleVan.Ft.Object.Interfaces.Siebel
{
	public class SiebScreenViewsTestObjectDictionary: DictionaryBase
    {
		private const string REPOSITORY_NAME = "RepositoryName";
      	internal SiebScreenViewsTestObjectDictionary()
      	{}
	    internal static SiebScreenViewsTestObjectDictionary CreateDictionary(TestObject[] objects)
		{
			SiebScreenViewsTestObjectDictionary dictionary = new SiebScreenViewsTestObjectDictionary();
			foreach(TestObject obj in objects)
			{
				// This cast sits outside the try, so an element of another type throws out of the
				// method.
				SiebScreenViewsTestObject testObject = (SiebScreenViewsTestObject)obj;
				try
				{
					// A failing property read, a non-string or null name, or a duplicate name
					// throws here and is caught, so that object is left out. For a duplicate, the
					// first object added stays.
					dictionary.Add((string) testObject.GetProperty(REPOSITORY_NAME), testObject);
				}
				catch(Exception){}
			}
			return dictionary;
		}
		public SiebScreenViewsTestObject this[string key]
		{
			get
			{
				// A missing key returns null, not an exception.
				return (SiebScreenViewsTestObject) Dictionary[key];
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
				return Dictionary.Keys;
			}
		}
		public ICollection Values
		{
			get
			{
				return Dictionary.Values;
			}
		}
		public IEnumerator GetEnumerator()
		{
			// This hides the base enumerator, so foreach over this type yields test objects, not
			// key/value entries.
			return Dictionary.Values.GetEnumerator();
		} 

		public void Add(string key, SiebScreenViewsTestObject value)
		{
			Dictionary.Add(key, value);
		}
		public bool Contains(string key)
		{
			return Dictionary.Contains(key);
		}
		public void Remove(string key)
		{
			Dictionary.Remove(key);
		}
	}}
