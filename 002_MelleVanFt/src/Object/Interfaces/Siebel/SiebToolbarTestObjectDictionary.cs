/*
 * Holds toolbar test objects keyed by their RepositoryName property, and CreateDictionary fills
 * them from an array. The typed indexer reads entries, and its setter always throws, so changes go
 * through Add and Remove.
 */
using System;
using System.Collections;
namespace MelleVan.Ft.Object.Interfaces.Siebel
{
	public class SiebToolbarTestObjectDictionary: DictionaryBase
    {
		private const string REPOSITORY_NAME = "RepositoryName";
      	internal SiebToolbarTestObjectDictionary()
      	{}
	    internal static SiebToolbarTestObjectDictionary CreateDictionary(TestObject[] objects)
		{
			SiebToolbarTestObjectDictionary dictionary = new SiebToolbarTestObjectDictionary();
			foreach(TestObject obj in objects)
			{
				// An element that is not a toolbar object throws here, before the try is reached.
				SiebToolbarTestObject testObject = (SiebToolbarTestObject)obj;
				try
				{
					// Read errors, null or non-string names, and duplicate names are caught, and
					// that object is left out. For a duplicate, the first object added stays.
					dictionary.Add((string) testObject.GetProperty(REPOSITORY_NAME), testObject);
				}
				catch(Exception){}
			}
			return dictionary;
		}
		public SiebToolbarTestObject this[string key]
		{
			get
			{
				// A missing key yields null.
				return (SiebToolbarTestObject) Dictionary[key];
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
			// Enumerates values, so foreach over this type yields toolbar test objects.
			return Dictionary.Values.GetEnumerator();
		} 

		public void Add(string key, SiebToolbarTestObject value)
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
