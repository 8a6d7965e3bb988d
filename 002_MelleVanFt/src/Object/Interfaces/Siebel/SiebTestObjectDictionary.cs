/*
 * Holds any Siebel test objects keyed by their RepositoryName property, and CreateDictionary fills
 * it from an array. Entries can be added, removed and read, but the indexer setter refuses writes.
 */
using System;
using System.Collections;
namespace MelleVan.Ft.Object.Interfaces.Siebel
{
	public class SiebTestObjectDictionary: DictionaryBase
    {
		private const string REPOSITORY_NAME = "RepositoryName";
		
      	internal SiebTestObjectDictionary()
      	{}
	    internal static SiebTestObjectDictionary CreateDictionary(TestObject[] objects)
		{
			SiebTestObjectDictionary dictionary = new SiebTestObjectDictionary();
			foreach(TestObject obj in objects)
			{
				// A wrong element type throws here, outside the try, and ends the build.
				SiebTestObject testObject = (SiebTestObject)obj;
				try
				{
					// Read failures, null or non-string names, and duplicates are caught, and that
					// object is skipped. With duplicate names, the first object added remains.
					dictionary.Add((string) testObject.GetProperty(REPOSITORY_NAME), testObject);
				}
				catch(Exception){}
			}
			return dictionary;
		}
		public SiebTestObject this[string key]
		{
			get
			{
				// An absent key returns null.
				return (SiebTestObject) Dictionary[key];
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
			// This enumerates values only, so foreach over this type yields test objects.
			return Dictionary.Values.GetEnumerator();
		} 

		public void Add(string key, SiebTestObject value)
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
