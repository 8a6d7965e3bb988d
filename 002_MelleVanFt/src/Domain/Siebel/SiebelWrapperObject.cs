using System;
using System.Xml;
using System.Drawing;
using System.Collections;

using MelleVan.Ft.Util;

namespace MelleVan.Ft.Domain.Siebel
{
	#region SiebelWrapperObject class

	public class SiebelWrapperObject 
	{
		const string	UI_NAME			= "UIName";
		const string	REPO_NAME		= "RepositoryName";
		const string	CLASS_NAME		= "ClassName";
		
		string				m_Name;
		string				m_Role;
		string				m_UIName;
		bool				m_UINameInitialized;
		string				m_xmlODS;
		Rectangle			m_Rect;
		string				m_HtmlId;
		string				m_ActiveXClassName;

		static XmlDocument	m_xmlObjectDump;
		static string		m_objectDump;

		protected static FtDebug debug	= new FtDebug("SiebelDomain");

		SiebelWrapperObject (string Name, string Role, string ODS)
		{
			m_Name			= Name;
			m_Role			= Role;
			m_xmlODS		= ODS;
			m_Rect			= Rectangle.Empty;
			m_HtmlId		= null;
			m_ActiveXClassName = null;
		}

		SiebelWrapperObject (string ODS) : this(null, null, ODS)
		{
		}

		#region SiebelWrapperObject creation methods
		public override bool Equals(object obj)
		{
			bool ret = false;
			if (obj == null)
				ret = false;
			else if (obj is SiebelWrapperObject)
			{
				SiebelWrapperObject dest = (SiebelWrapperObject)obj;
				// Equality rests on the ODS text alone, so two wrappers with the same ODS are
				// equal whatever their rectangle or HtmlId. GetHashCode is not overridden to
				// match.
				ret = dest.ODS == ODS;
			}
			else
				ret = base.Equals (obj);

			return ret;
		}

		/// <summary>
		/// Constructs a SiebelWrapperObject from the ODS string passed in.
		/// </summary>
		/// <param name="ODS"></param>
		/// <returns></returns>
		static public SiebelWrapperObject Get (string ODS, string HtmlId, Rectangle rect)
		{
			XmlDocument doc = new XmlDocument();
			try
			{
				doc.LoadXml (ODS);
                // The deepest last descendant is the object the ODS describes; its RepositoryName
                // and ClassName become the wrapper's name and role.
                XmlElement node = GetLastChild (doc.DocumentElement);
				
				if (node == null)
					return null;
				SiebelWrapperObject testObj	= new SiebelWrapperObject(ODS);
				testObj.m_Name				= node.GetAttribute(REPO_NAME);
				testObj.m_Role				= node.GetAttribute(CLASS_NAME);
				testObj.m_xmlODS			= ODS;
				testObj.m_Rect				= rect;
				testObj.m_HtmlId			= HtmlId;

				return testObj;
			}
			finally
			{
				doc = null;
			}
		}

		/// <summary>
		/// Constructs a SiebelWrapperObject from the ODS string passed in.
		/// </summary>
		/// <param name="ODS"></param>
		/// <returns></returns>
		static public SiebelWrapperObject Get (string ODS, Rectangle rect)
		{
			return Get (ODS, null, rect);
		}

		/// <summary>
		/// Constructs a SiebelWrapperObject from the ODS string, carrying the ActiveX class name
		/// that the proxy map falls back to when the ODS gives no class name.
		/// </summary>
		static SiebelWrapperObject Get (string ODS, string HtmlId, string ActiveXClsName, Rectangle rect)
		{
			SiebelWrapperObject found = Get (ODS, HtmlId, rect);
			if (found != null)
				found.m_ActiveXClassName = ActiveXClsName;
			return found;
		}

		static public void SetObjectDump (string casODS)
		{
			// Clearing the parsed document forces ConstructODSFromDump to reparse the new dump
			// text on its next call.
			m_xmlObjectDump = null;
			ObjectDump = SiebelInfoProviderHelper.GetSiebelCASInfoProvider().GetScreenDefinition(casODS);
		}

		/// <summary>
		/// Finds the object by its html Id in the screen definition, refreshing the definition once if not found.
		/// </summary>
		/// <param name="htmlId"></param>
		/// <returns></returns>
        static public SiebelWrapperObject  GetFromId(string htmlId, string ActiveXClsName, Rectangle rect)
		{
            string ODS = ConstructODSFromDump(htmlId);
            debug.Debug("ODS from HTMLID:{0}", ODS);
            if (ODS != null)
            {        
                return Get (ODS, htmlId, ActiveXClsName, rect);
            }
            // The cached dump may be stale after the page changes, so it is dropped and fetched
            // again once before giving up.
            debug.Warning("Unable to find valid html element '{0}'. Retrying active screen definition.", htmlId);            
            SetObjectDump(null);
            ODS = ConstructODSFromDump(htmlId);
            debug.Debug("ODS from HTMLID:{0} try 2.", ODS);			                
            if (ODS == null)
                debug.Error("Unable to find valid html element '{0}' try 2.", htmlId);
            else                
                return Get(ODS, htmlId, ActiveXClsName, rect);

            return null;
		}

		#endregion

        # region Screen dump methods
         /// <summary>
        /// Always uses cached objectdump. Pass a null in casODS argument to get the cached value.
        /// This resides as an static method on SiebelWrapperObject to view the complete set of 
        /// screen definition as an unparented xml.
        /// </summary>
        /// <returns></returns>
        public static string ObjectDump
        {
            get
            {
                // The dump text is cached for all instances until SetObjectDump replaces it; a
                // null fetch result is fetched again on each read.
                if (m_objectDump != null)
                    return m_objectDump;
                m_objectDump = SiebelInfoProviderHelper.GetSiebelCASInfoProvider().GetScreenDefinition(null);
                return m_objectDump;
            }
            set
            {
                m_objectDump = value;
            }
        }

        
        /// <summary>
        /// Constructs ODS for the html element passed.
        /// This uses the object dump to construct ODS
        /// Object dump is an unparented ods xml string for the entire page being queried
        /// for its objectdump. For html elements the searchcriteria could be the HtmlId .
        /// when objects are put inside frame and embed tags, ODS for a PI otherwise.
        /// </summary>
        /// <param name="htmlID">Input html Id to search for</param>
        /// <returns></returns>
        public static string ConstructODSFromDump(string htmlID)
        {
            try
            {
                // The parsed dump is built lazily from ObjectDump and shared statically, so every
                // lookup sees the same snapshot.
                if (m_xmlObjectDump == null)
                {
                    m_xmlObjectDump = new XmlDocument();                    
                    m_xmlObjectDump.LoadXml(ObjectDump);
                }
                // The HtmlId is formatted straight into the XPath literal, so an id containing a
                // single quote makes the expression invalid; the catch below then turns that into
                // a null result.
                string xpath = "/SiebelObjTree//Obj[ ./Properties/Property[ @Name='HtmlId' and @Value='{0}' ] ]";
                string ConditionalPath = string.Format(xpath, htmlID);
                XmlNode node = m_xmlObjectDump.SelectSingleNode(ConditionalPath);
                if (node != null)
                    return CopyParent(node);
            }
            catch (Exception e)
            {
                debug.Warning("Exception when constructing ods from dump : {0}", e.Message);
            }
            return null;
        }

        /// <summary>
        /// Constructs an ods from this element, by walking its family using ClassName and RepositoryName
        /// attributes.
        /// </summary>
        /// <param name="nChildNode"></param>
        /// <returns></returns>
        static string CopyParent(XmlNode nChildNode)
        {
            XmlElement elem = (XmlElement)nChildNode;
            // The new elements are created in the dump document but never attached to it, so the
            // cached dump is not altered by building an ODS.
            XmlNode docElem = elem.OwnerDocument.CreateElement("Obj");
            ((XmlElement)docElem).SetAttribute(CLASS_NAME, elem.GetAttribute(CLASS_NAME));
            ((XmlElement)docElem).SetAttribute(REPO_NAME, elem.GetAttribute(REPO_NAME));
            // Walks upward only while the ancestor carries a ClassName attribute, so the root
            // SiebelObjTree element and any wrapper without one end the chain. Each step wraps the
            // chain built so far, giving an ODS ordered from outermost ancestor down to the
            // matched object.
            for (XmlElement parentdoc = (XmlElement)elem.ParentNode; parentdoc != null && parentdoc.HasAttribute(CLASS_NAME); parentdoc = (XmlElement)parentdoc.ParentNode)
            {
                XmlElement tmpdocElem = parentdoc.OwnerDocument.CreateElement("Obj");
                tmpdocElem.SetAttribute(CLASS_NAME, parentdoc.GetAttribute(CLASS_NAME));
                tmpdocElem.SetAttribute(REPO_NAME, parentdoc.GetAttribute(REPO_NAME));
                tmpdocElem.AppendChild(docElem);
                docElem = tmpdocElem;
            }
            return FixODSRepositoryName(docElem).OuterXml;
        }

        private static XmlNode FixODSRepositoryName(XmlNode childNode)
        {
            return SiebelInfoProviderHelper.FixApplicationName(childNode);
        }

        #endregion

		public static SiebelWrapperObject GetParent (SiebelWrapperObject testObj)
		{
			string ODS = testObj.ODS;
			if (ODS == null || ODS == String.Empty)
			{
				debug.Error ("Child ODS not initialized. Unable to determine parent.");
				throw new Exception ("Child ODS not initialized. Unable to determine parent.");
			}

			XmlDocument doc = new XmlDocument();
			try
			{
				doc.LoadXml(testObj.ODS);
				// GetParent finds the first element matching both names, so if those names repeat
				// at several depths the parent of the first match is used.
				XmlElement elem = GetParent(doc.DocumentElement, testObj.ClassName, testObj.RepositoryName);
				if (elem == null)
					return null;
				
				SiebelWrapperObject testobj = new SiebelWrapperObject (null);
				testobj.m_Name				= elem.GetAttribute(REPO_NAME);
				testobj.m_Role				= elem.GetAttribute(CLASS_NAME);
				// Rebuilds the ODS from the document root down to the parent only, leaving out the
				// child and any siblings.
				testobj.m_xmlODS			= FormatODS(elem);
				return testobj;
			}
			finally
			{
				doc = null;
			}
		}

		public static SiebelWrapperObject AppendChild (SiebelWrapperObject testObj, string ChildClassName, string ChildRepositoryName)
		{
			string ODS = testObj.ODS;
			if (ODS == null || ODS == String.Empty)
			{
				debug.Error ("Child ODS not initialized. Unable to determine parent.");
				throw new Exception ("Child ODS not initialized. Unable to determine parent.");
			}

			try
			{
				// The string overload parses a fresh document, so the child is added to a copy and
				// the source wrapper's ODS is left unchanged.
				XmlElement node = GetLastChild (testObj.ODS);
				if (node == null)
					return null;

				XmlNode newnode = node.OwnerDocument.CreateElement("Obj");
				node.AppendChild (newnode);

				//Class
				XmlAttribute attr = node.OwnerDocument.CreateAttribute(CLASS_NAME);
				attr.Value = ChildClassName;
				newnode.Attributes.Append(attr);

				//Repository
				attr = node.OwnerDocument.CreateAttribute(REPO_NAME);
				attr.Value = ChildRepositoryName;
				newnode.Attributes.Append(attr);
				
				SiebelWrapperObject testobj = new SiebelWrapperObject (null);
				testobj.m_Name				= ChildRepositoryName;
				testobj.m_Role				= ChildClassName;
				// The whole document, now one level deeper, becomes the child's ODS.
				testobj.m_xmlODS			= newnode.OwnerDocument.OuterXml;

				return testobj;
			}
			catch (Exception)
			{
			}

			return null;
		}

		/// <summary>
		/// Retrieves version of siebel that is connected to.
		/// </summary>
		/// <returns></returns>
		public static string GetVersion ()
		{
			string siebelVersion, xmlDoc;
			// Only the returned XML is read; the version out parameter is ignored and the Version
			// attribute of the first SiebelObjectsConfig element is returned, or an empty string
			// when there is none.
			SiebelInfoProviderHelper.GetSiebelCASInfoProvider().GetObjectDefinitions ("7.7", out xmlDoc, out siebelVersion);

			XmlDocument doc= new XmlDocument();
			try
			{
				doc.LoadXml(xmlDoc);
				XmlNodeList nodes = doc.GetElementsByTagName("SiebelObjectsConfig");
                int count = nodes.Count;
				XmlElement configNode = nodes.Item (0) as XmlElement;
				if (configNode == null)
					return "";
				string version = configNode.GetAttribute("Version");
				return version;
			}
			finally
			{
				doc = null;
			}
		}

		#region Properties

		public string ClassName
		{
			get
			{
				FillAll ();
				return m_Role;
			}
		}
		
		public string RepositoryName
		{
			get
			{
				FillAll ();
				return m_Name;
			}
		}

		public string UIName
		{
			get
			{
				// A separate flag is used so that a null result from the provider is cached too
				// and the provider is asked only once.
				if (m_UINameInitialized == false)
				{
					FillAll ();
					object UIName = null;
					ISiebelCASInfoProvider casProvider = SiebelInfoProviderHelper.GetSiebelCASInfoProvider();
					string error;
					casProvider.Submit(ODS, "GetProperty", UI_NAME, out UIName, out error);

					if (UIName != null && UIName is string)
						m_UIName = (string)UIName;
					m_UINameInitialized = true;
				}
				return m_UIName;
			}
		}


		public string ODS
		{
			get
			{
				// A missing ODS is fetched lazily by HtmlId and stored even when the provider
				// returns null, in which case the next read asks again.
				if (m_xmlODS == null || m_xmlODS == String.Empty)
				{
					string ODS, err;
					int ret = SiebelInfoProviderHelper.GetSiebelCASInfoProvider().GetObjectFromId(m_HtmlId, out ODS, out err);
					debug.Debug("ODS, htmlid:{0} ods:{1} err:{2} ret:{3}", m_HtmlId, ODS, err, ret);
					m_xmlODS = ODS;
				}
				return m_xmlODS;
			}
			set
			{
				m_xmlODS = value;
			}
		}

		public string HtmlId
		{
			get
			{
				return m_HtmlId;
			}
			set
			{
				m_HtmlId = value;				
			}
		}
        public Rectangle Rect
		{
			get
			{
				return m_Rect;
			}
		}

        public string ActiveXClassName
        {
            get
            {
                return m_ActiveXClassName;
            }
        }

        #endregion

        #region Private implementation
        /// <summary>
		/// Helper method to return lastchild as an XmlElement
		/// </summary>
		/// <param name="ODS"></param>
		/// <returns></returns>
		private static XmlElement GetLastChild(string ODS)
		{
			XmlDocument doc= new XmlDocument();
			try
			{
				doc.LoadXml(ODS);
                if (doc.DocumentElement == null)
                    return null;
                // A root without children is returned itself, so a one-level ODS refers to its own
                // root.
                if (!doc.DocumentElement.HasChildNodes)
                    return doc.DocumentElement;
                return GetLastChild(doc.DocumentElement);			
			}
			finally
			{
				doc = null;
			}
		}

		/// <summary>
		/// This method traverses an Xml doc to return the last child. This element will be the
		/// deepest element to which all the init operations will be made.
		/// </summary>
		/// <param name="elem"></param>
		/// <returns></returns>
		public static XmlElement GetLastChild(XmlElement elem)
		{
			if (!elem.HasChildNodes)
				return elem;
			// Assumes the last child is an element; a trailing text or whitespace node would make
			// this null and the next line throw.
			XmlElement xchild = elem.LastChild as XmlElement;
			if (xchild.HasChildNodes)   
				return GetLastChild(xchild);
			else
				return xchild;
		}


		/// <summary>
		/// Traverses recursively to return the first xmlelement whose ClassName matches the input.
		/// </summary>
		/// <param name="Parent">XmlNode from which searching should start</param>
		/// <param name="ClassName">ClassName to search for</param>
		/// <returns></returns>
		public static XmlElement GetNode(XmlElement Parent, string ClassName, string RepositoryName)
		{
			if (Parent.GetAttribute(CLASS_NAME) == ClassName && Parent.GetAttribute(REPO_NAME) == RepositoryName)
				return Parent;

			XmlElement obj = null;

			// Direct children are checked first for both names before recursing, so a match near
			// the top wins over a deeper one.
			string xpath = String.Format ("Obj[@{0}='{1}']", CLASS_NAME, ClassName);
			XmlNodeList list = Parent.SelectNodes (xpath);
			if (list != null)
			{
				foreach (XmlElement elem in list)
					if (String.Compare (elem.GetAttribute(REPO_NAME), RepositoryName) == 0)
					{
						obj = elem;
						break;
					}

				if (obj != null)
					return obj;
			}

			// Depth-first search in document order; this cast throws if a non-element child
			// appears.
			foreach (XmlElement elem in Parent.ChildNodes)
			{
				obj = GetNode (elem, ClassName, RepositoryName);
				if (obj != null)
					return obj;
			}
			return null;		 
		}

		private static XmlElement GetParent (XmlElement Parent, string ClassName, string RepositoryName)
		{
			XmlElement elem = GetNode (Parent, ClassName, RepositoryName);
			if (elem == null)
				return null;

			return (elem.ParentNode as XmlElement);
		}

		/// <summary>
		/// This methods find the node with given Class and Repository names, and returns 
		/// an unparented ODS.
		/// </summary>
		/// <param name="ODS"></param>
		/// <param name="ClassName"></param>
		/// <param name="RepositoryName"></param>
		/// <returns></returns>
		private static string FormatODS(string ODS, string ClassName, string RepositoryName)
		{
			XmlDocument doc = new XmlDocument();
			try
			{
				doc.LoadXml(ODS);
				XmlNode node = GetNode (doc.DocumentElement, ClassName, RepositoryName);
				if (node == null)
					return null;
				return FormatODS (node);
			}
			finally
			{
				doc = null;
			}
		}

		/// <summary>
		/// From any xml node, return an ODS to the above node.
		/// This walks untill it reaches the top, and creates new
		/// xml and returns the xml as string.
		/// </summary>
		/// <param name="node"></param>
		/// <returns></returns>
		private static string FormatODS (XmlNode node)
		{
			XmlElement elem = node as XmlElement;
			Stack walkup = new Stack(5);
			// Collects the node and all its element ancestors, then pops them so the new document
			// is built from the root downward.
			do 
			{
				walkup.Push (elem);
				XmlElement parent = elem.ParentNode as XmlElement;
				elem = parent;
			} while (elem != null);//goes through till we reach the top

			XmlDocument doc = new XmlDocument();
			XmlNode newnode = doc;
			XmlElement val	= null;
			for (int i=0, count=walkup.Count;i<count;i++)
			{
				val = walkup.Pop() as XmlElement;
				// A shallow import keeps only the element and its attributes, so each level of the
				// result holds exactly one child.
				XmlNode nodenew = doc.ImportNode(val, false);
				newnode = newnode.AppendChild(nodenew);
			}

			return doc.OuterXml;
		}


		#endregion

		#region Helper Methods
		/// <summary>
		/// Retrieves classname and repositoryname from the ODS of the object.
		/// </summary>
		private void FillAll()
		{
			// Returns early only when both names are already known; an ODS without a last element
			// leaves them null, so the ODS is parsed again on each later access.
			if (m_Name != null && m_Role != null)
				return;
			string ODS = this.ODS;
			if (ODS != null)
			{
				XmlDocument doc= new XmlDocument();
				try
				{
					doc.LoadXml(ODS);
					XmlElement node = GetLastChild(doc.DocumentElement) ;
					if (node != null)
					{
						m_Name		 = node.GetAttribute(REPO_NAME);
						m_Role		 = node.GetAttribute(CLASS_NAME);
					}
					else
						debug.Warning ("Weird xml sent as ODS : {0}", m_xmlODS);
				}
				finally
				{
					doc = null;
				}
			}
		}

		#endregion
    }

	#endregion
}
