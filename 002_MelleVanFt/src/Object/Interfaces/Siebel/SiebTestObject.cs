/*
 * Base for the Siebel test objects, adding a generic Submit call and a family of finders over the
 * Siebel object hierarchy. Every finder builds a Property array that includes ".domain" = "Siebel"
 * and adds ClassName, RepositoryName or UIName filters as requested. It then wraps the array in a
 * child-level or subtree-level Anchor and runs parent.Find. The public instance finders pass this
 * as the parent to protected static versions, which subclasses also call with themselves to fill
 * their collection properties. Single-object finders require exactly one match, while array
 * finders return whatever Find returns.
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
	public class SiebTestObject : GuiTestObject, ISiebTestObject
	{
		public SiebTestObject( SpyMappedTestObject mappedObject ) : 
				base( mappedObject )
		{
		}

		public SiebTestObject( SpyMappedTestObject mappedObject, TestObject anchor ) : 
				base( mappedObject, anchor )
		{
		}

		public SiebTestObject( SpyMappedTestObject mappedObject, TestObject anchor, long scriptCommandFlags ) : 
				base( mappedObject, anchor, scriptCommandFlags )
		{
		}

		public SiebTestObject( TestObjectReference ref1 ) : 
				base( ref1 )
		{
		}
		
		public SiebTestObject( TestObject obj ) : base (obj)
		{
		}
		
		
		// Methods

		public object Submit( string method )
		{
			// Passing null to the params parameter binds to the array itself, so methodArguments
			// arrives as a null array, not as an array holding one null.
			return Submit( method, null );
		}

		public object Submit( string method, params object[] methodArguments )
		{
			if ( method == null )
			{
				// The method name is required, but the argument array may be null or empty.
				throw new ArgumentNullException( "method" );
			}

			// The signature describes the two values forwarded: the method name string and one
			// object array of that method's arguments. For example, Submit("X", 1, "a") sends "X"
			// together with the array {1, "a"}.
			String sig = "(L.String;[L.Object;)";
			return InvokeProxyWithGuiDelay( "Submit", sig, method, methodArguments );
		}

		public TestObject[] GetChildren()
		{
			// This resolves to the protected static overload with this as the parent; the two
			// share a name and differ only by parameter list.
			return GetChildren( this );
		}

		public TestObject GetChildOfName( string repositoryName )
		{
			return GetChildOfName( this, repositoryName );
		}

		public TestObject GetChildOfUIName( string UIName )
		{
			return GetChildOfUIName( this, UIName );
		}

		public TestObject GetChildOfNameAndType( string repositoryName, string typeName )
		{
			return GetChildOfNameAndType( this, repositoryName, typeName );
		}

		public TestObject GetChildOfUINameAndType( string UIName, string typeName )
		{
			return GetChildOfUINameAndType( this, UIName, typeName );
		}

		public TestObject[] GetChildrenOfType( string typeName )
		{
			return GetChildrenOfType( this, typeName );
		}

		public TestObject[] GetDescendantsOfName( string repositoryName )
		{
			return GetDescendantsOfName( this, repositoryName );
		}

		public TestObject[] GetDescendantsOfUIName( string UIName )
		{
			return GetDescendantsOfUIName( this, UIName );
		}

		public TestObject[] GetDescendantsOfType( string typeName )
		{
			return GetDescendantsOfType( this, typeName );
		}

		public TestObject[] GetDescendantsOfNameAndType( string repositoryName, string typeName )
		{
			return GetDescendantsOfNameAndType( this, repositoryName, typeName );
		}

		public TestObject[] GetDescendantsOfUINameAndType( string UIName, string typeName )
		{
			return GetDescendantsOfUINameAndType( this, UIName, typeName );
		}

		#region static finder methods

		protected static TestObject[] GetChildren(TestObject parent)
		{
			// Only the domain filter is set, so every immediate Siebel child is returned
			// regardless of class or names.
			Property[] p = new Property[]{
												 new Property(".domain", "Siebel") 
											 };
			Anchor subitem = AtChild(p);
			TestObject[] testObjects = parent.Find(subitem);

			return testObjects;
		}

		protected static TestObject GetChildOfName(TestObject parent, string repositoryName)
		{
			Property[] p = new Property[]{
												 new Property(".domain", "Siebel"), 
												 new Property("RepositoryName", repositoryName) 
											 };
			Anchor subitem = AtChild(p);
			TestObject[] testObjects = parent.Find(subitem);

			// to find a child we need exactly one match
			if ((testObjects != null) && (testObjects.Length == 1 ))
			{
				return testObjects[0];
			}
			else
			{
				// Null also results when Find returns null, so callers cannot tell no match from
				// an ambiguous one.
				return null;
			}
		}

		protected static TestObject GetChildOfUIName(TestObject parent, string UIName)
		{
			Property[] p = new Property[]{
												 new Property(".domain", "Siebel"), 
												 new Property("UIName", UIName) 
											 };
			Anchor subitem = AtChild(p);
			TestObject[] testObjects = parent.Find(subitem);

			// to find a child we need exactly one match
			if ((testObjects != null) && (testObjects.Length == 1 ))
			{
				return testObjects[0];
			}
			else
			{
				return null;
			}
		}

		protected static TestObject GetChildOfNameAndType(TestObject parent, string repositoryName, string typeName)
		{
			// The ClassName value matches the subclasses' CLASSNAME constants, for example
			// "SiebApplication" as passed by GetSiebelApplication.
			Property[] p = new Property[]{
												 new Property(".domain", "Siebel"), 
												 new Property("ClassName", typeName), 
												 new Property("RepositoryName", repositoryName) 
											 };
			Anchor subitem = AtChild(p);
			TestObject[] testObjects = parent.Find(subitem);

			// to find a child we need exactly one match
			if ( (testObjects != null) && (testObjects.Length == 1 ))
			{
				return testObjects[0];
			}
			else
			{
				return null;
			}
		}

		protected static TestObject GetChildOfUINameAndType(TestObject parent, string UIName, string typeName)
		{
			Property[] p = new Property[]{
												 new Property(".domain", "Siebel"), 
												 new Property("ClassName", typeName), 
												 new Property("UIName", UIName) 
											 };
			Anchor subitem = AtChild(p);
			TestObject[] testObjects = parent.Find(subitem);

			// to find a child we need exactly one match
			if ( (testObjects != null) && (testObjects.Length == 1 ))
			{
				return testObjects[0];
			}
			else
			{
				return null;
			}
		}

		/// <summary>
		/// Returns the testobjects among the parent's immediate children with the 
		/// specified typeName  the search does not include the parent itself.
		/// </summary>
		protected static TestObject[] GetChildrenOfType(TestObject parent, string typeName)
		{
			Property[] p = new Property[]{
												 new Property(".domain", "Siebel"), 
												 new Property("ClassName", typeName) 
											 };
			Anchor subitem = AtChild(p);
			TestObject[] testObjects = parent.Find(subitem);

			// The result may be null or empty. TabPage checks for null, while the dictionary
			// properties pass the array on as is.
			return testObjects;
		}

		/// <summary>
		/// Returns the testobjects in the parent's subtree with the 
		/// specified repositoryName.  The search does not include the parent itself.
		/// </summary>
		protected static TestObject[] GetDescendantsOfName(TestObject parent, string repositoryName)
		{
			Property[] p = new Property[]{
												 new Property(".domain", "Siebel"), 
												 new Property("RepositoryName", repositoryName) 
											 };
			// AtDescendant builds the anchor with false, which is what separates these subtree
			// searches from the child searches; the property filters are otherwise the same.
			Anchor subitem = AtDescendant(p);
			TestObject[] testObjects = parent.Find(subitem);

			return testObjects;
		}

		/// <summary>
		/// Returns the testobjects in the parent's subtree with the 
		/// specified UI name.  The search does not include the parent itself.
		/// </summary>
		protected static TestObject[] GetDescendantsOfUIName(TestObject parent, string UIName)
		{
			Property[] p = new Property[]{
												 new Property(".domain", "Siebel"), 
												 new Property("UIName", UIName) 
											 };
			Anchor subitem = AtDescendant(p);
			TestObject[] testObjects = parent.Find(subitem);

			return testObjects;
		}

		/// <summary>
		/// Returns the testobjects in the parent's subtree with the 
		/// specified typeName  the search does not include the parent itself.
		/// </summary>
		protected static TestObject[] GetDescendantsOfType(TestObject parent, string typeName)
		{
			Property[] p = new Property[]{
												 new Property(".domain", "Siebel"), 
												 new Property("ClassName", typeName) 
											 };
			Anchor subitem = AtDescendant(p);
			TestObject[] testObjects = parent.Find(subitem);

			return testObjects;
		}

		/// <summary>
		/// Combining ClassName and RepositoryName narrows the subtree search, and unlike the
		/// single-child finders, several matches are all returned rather than collapsing to null.
		/// </summary>
		protected static TestObject[] GetDescendantsOfNameAndType(TestObject parent, string repositoryName, string typeName)
		{
			Property[] p = new Property[]{
												 new Property(".domain", "Siebel"), 
												 new Property("ClassName", typeName), 
												 new Property("RepositoryName", repositoryName) 
											 };
			Anchor subitem = AtDescendant(p);
			TestObject[] testObjects = parent.Find(subitem);

			return testObjects;
		}

		protected static TestObject[] GetDescendantsOfUINameAndType(TestObject parent, string UIName, string typeName)
		{
			Property[] p = new Property[]{
												 new Property(".domain", "Siebel"), 
												 new Property("ClassName", typeName), 
												 new Property("UIName", UIName) 
											 };
			Anchor subitem = AtDescendant(p);
			TestObject[] testObjects = parent.Find(subitem);

			return testObjects;
		}

		// Helper utilities
		protected static Anchor AtChild(Property[] properties)
		{
			// AtChild passes true and AtDescendant passes false; this flag is the only difference
			// between the anchors the two kinds of finder build.
			return new Anchor(true, properties);
		}

		/// <summary>
		/// This single-property form adds no .domain filter, so the caller must supply one if the
		/// search should stay within Siebel objects.
		/// </summary>
		protected static Anchor AtChild(string propName, object propValue)
		{
			Property[] p = new Property[]{ new Property(propName, propValue) };
			return new Anchor(true, p);
		}

		protected static Anchor AtDescendant(Property[] properties)
		{
			return new Anchor(false, properties);
		}

		/// <summary>
		/// Like the single-property AtChild, this adds no domain filter of its own.
		/// </summary>
		protected static Anchor AtDescendant(string propName, object propValue)
		{
			Property[] p = new Property[]{ new Property(propName, propValue) };
			return new Anchor(false, p);
		}
		#endregion static finder methods
	}
}
