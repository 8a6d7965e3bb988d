/*
 * Exposes a Siebel applet as a test object. Its methods pack their arguments into an object array
 * and forward them, with a parameter-type signature string, through InvokeProxyWithGuiDelay, then
 * cast the returned object to the declared type. Controls re-queries the applet's Siebel children
 * with the static finder from SiebTestObject each time it is read. SiebAppletTestObjectDictionary
 * keys applet test objects by their RepositoryName property, and outside this assembly it can only
 * be built through CreateDictionary.
 */
using System;

using MelleVan.Ft.Object.Map;
using MelleVan.Ft.Object.Interfaces;
using MelleVan.Ft.Object.Interfaces.Html;
using MelleVan.Ft.Object.Interfaces.Java;
using MelleVan.Ft.Object.Interfaces.NET;
using MelleVan.Ft.Object.Interfaces.Siebel;
using MelleVan.Ft.Object.Interfaces.VPSyntax;
using MelleVan.Ft.Object.Interfaces.Web;
using MelleVan.Ft.Object.Interfaces.WebServices;

using MelleVan.Ft.Script;

namespace MelleVan.Ft.Object.Interfaces.Siebel
{
	public class SiebAppletTestObject : SiebTestObject 
	{
		public const string CLASSNAME = "SiebApplet";
		
		public SiebAppletTestObject( SpyMappedTestObject mappedObject ) : 
				base( mappedObject )
		{
		}

		public SiebAppletTestObject( SpyMappedTestObject mappedObject, TestObject anchor ) : 
				base( mappedObject, anchor )
		{
		}

		public SiebAppletTestObject( SpyMappedTestObject mappedObject, TestObject anchor, long scriptCommandFlags ) : 
				base( mappedObject, anchor, scriptCommandFlags )
		{
		}

		public SiebAppletTestObject( TestObjectReference ref1 ) : 
				base( ref1 )
		{
		}
		
		public SiebAppletTestObject( TestObject obj ) : base (obj)
		{
		}
		
		// Methods
		virtual public string GetActiveControlName()
		{
			object result = InvokeProxyWithGuiDelay( "GetActiveControlName" );
			return (string) result;
		}
		virtual public string GetRepositoryNameByIndex(string ClassName, int Index)
		{
			object[] args = new object[]{ ClassName, Index };
			// The signature lists one entry per argument in order, a string then an int here, so
			// reordering the args array would break the match with it.
			object result = InvokeProxyWithGuiDelay( "GetRepositoryNameByIndex", "(L.String;I;)", args );
			return (string) result;
		}
		virtual public string GetRepositoryName(string ClassName, string UIName)
		{
			object[] args = new object[]{ ClassName, UIName };
			object result = InvokeProxyWithGuiDelay( "GetRepositoryName", "(L.String;L.String;)", args );
			return (string) result;
		}
		virtual public bool IsControlExists(string ControlName)
		{
			object[] args = new object[]{ ControlName };
			object result = InvokeProxyWithGuiDelay( "IsControlExists", "(L.String;)", args );
			// The unboxing cast throws if the proxy returns null or a non-bool value, so no
			// default result is ever produced.
			return (bool) result;
		}
		virtual public int GetClassCount(string ClassName)
		{
			object[] args = new object[]{ ClassName };
			object result = InvokeProxyWithGuiDelay( "GetClassCount", "(L.String;)", args );
			return (int) result;
		}
		virtual public void SetActiveControl(string ControlRepName)
		{
			object[] args = new object[]{ ControlRepName };
			InvokeProxyWithGuiDelay( "SetActiveControl", "(L.String;)", args );
		}

		public SiebTestObjectDictionary Controls
		{
			get
			{
				TestObject[] children = SiebTestObject.GetChildren( this );
				return SiebTestObjectDictionary.CreateDictionary( children );
			}
		}
	}
	
	public class SiebAppletTestObjectDictionary : System.Collections.DictionaryBase
	{
		const string REPOSITORY_NAME = "RepositoryName";

		// Allow creation only via StaticFactory method
		internal SiebAppletTestObjectDictionary()
		{
		}
		
		internal static SiebAppletTestObjectDictionary CreateDictionary( TestObject[] objects )
		{
			SiebAppletTestObjectDictionary dictionary = new SiebAppletTestObjectDictionary();
			SiebAppletTestObject childObject;
			foreach( TestObject testObject in objects )
			{
				// This cast sits outside the try block, so an element that is not a
				// SiebAppletTestObject throws out of the method instead of being skipped.
				childObject = (SiebAppletTestObject) testObject;

				// An exception may be thrown if the key (i.e. the child's testdata) cannot be obtained
				// for some reason. In that case (that is, we are unable to extract a key) simply skip this object.
				try
				{
					// DictionaryBase stores entries in a Hashtable, so a duplicate or null key
					// makes Add throw, and the child is skipped. For children named A, B, A the
					// result holds two entries, and the first A wins.
					dictionary.Add( (string) childObject.GetProperty( REPOSITORY_NAME ), childObject );
				}
				catch ( Exception )
				{
				}
			}
			return dictionary;
		}

		public SiebAppletTestObject this[string key]
		{
			get
			{
				// A Hashtable lookup returns null for a missing key rather than throwing, so
				// callers must check the result.
				return (SiebAppletTestObject) Dictionary[key];
			}
			set
			{
				// Assignment is refused, so entries can only come from CreateDictionary or Add.
				throw new System.NotSupportedException();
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

		public System.Collections.IEnumerator GetEnumerator()
		{
			// This enumerates values rather than DictionaryEntry pairs, so a foreach over the
			// dictionary yields applet test objects directly.
			return Values.GetEnumerator();
		}

		public void Add( string key, SiebAppletTestObject value )
		{
			Dictionary.Add( key, value );
		}
		
		public bool Contains( string key )
		{
			return Dictionary.Contains( key );
		}
		
		public void Remove( string key )
		{
			Dictionary.Remove( key );
		}
	}
}
