/*
 * Holds threadbar test objects keyed by their RepositoryName property, and CreateDictionary fills
 * it from an array. The indexer reads entries only, and Add and Remove change the contents.
 */
using System;
using System.Collections;
namespace MelleVan.Ft.Object.Interfaces.Siebel
{
	public class SiebThreadbarTestObjectDictionary: DictionaryBase
    {
		private const string REPOSITORY_NAME = "RepositoryName";
      	internal SiebThreadbarTestObjectDictionary()
      	{}
	    internal static SiebThreadbarTestObjectDictionary CreateDictionary(TestObject[] objects)
		{
			SiebThreadbarTestObjectDictionary dictionary = new SiebThreadbarTestObjectDictionary();
			foreach(TestObject obj in objects)
			{
				// Casting outside the try means an element of another type stops the whole build.
				SiebThreadbarTestObject testObject = (SiebThreadbarTestObject)obj;
				try
				{
					// A failing read, a null or non-string name, or a duplicate name is caught
					// here, and the object is skipped. For a duplicate, the first object added is
					// kept.
					dictionary.Add((string) testObject.GetProperty(REPOSITORY_NAME), testObject);
				}
				catch(Exception){}
			}
			return dictionary;
		}
		public SiebThreadbarTestObject this[string key]
		{
			get
			{
				// An unknown key returns null, not an exception.
				return (SiebThreadbarTestObject) Dictionary[key];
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
			// Hides the base enumerator, so foreach on this type gives the stored objects rather
			// than key/value entries.
			return Dictionary.Values.GetEnumerator();
		} 

		public void Add(string key, SiebThreadbarTestObject value)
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
