/*
 * Exposes a ToolStripItem to the test domain as a mappable, recognizable sub-item, reporting text,
 * tooltip and menu-tree test data, weighted recognition properties and screen geometry. The item
 * text is cleaned of its first '&' and of everything from a tab onward before it is used in test
 * data, properties and tree nodes. Tree data starts at GetRootNodes, which runs GetNode on this
 * proxy and recurses through GetChildren; this class returns no children, so deeper levels come
 * only from overrides. Mapping climbs to the current parent strip, or the owner when there is
 * none, and from a drop-down on to the item that owns it.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Drawing;

using MelleVan.Ft.Domain;
using MelleVan.Ft.Object.Interfaces;
using MelleVan.Ft.Sys;
using MelleVan.Ft.Vp;
using MelleVan.Ft.Vp.Impl;
using MelleVan.Ft.Util.Debug;
using MelleVan.Ft.Script;

namespace MelleVan.Ft.Domain.Net
{
	using Object = System.Object;
	/// <summary>
	/// The NET domain proxy for .NET System.Windows.Forms.ToolStripItem.
	/// </summary>
	[ThreadingModelAttribute(ThreadingModel.Both)]
	public class ToolStripItemProxy : ComponentProxy, IGraphical
	{
		#region Constants

		/// <summary>
		/// Each test data type name is paired with a description key, and GetTestDataTypes puts
		/// these pairs into the table it returns.
		/// </summary>
		protected const string TESTDATA_TEXT = "text";
		protected const string TESTDATA_TEXT_DESCRIPTION = "net.whidbey.toolstripitem.datavp_text"; 
		
		protected const string TESTDATA_TOOLTIP_TEXT = "tooltipText";
		protected const string TESTDATA_TOOLTIP_TEXT_DESCRIPTION = "net.whidbey.toolstripitem.datavp_tooltip_text"; 

		protected const string TESTDATA_PROPERTIES = "itemProperties";
		protected const string TESTDATA_PROPERTIES_DESCRIPTION = "net.whidbey.toolstripitem.datavp_item_properties";

		protected const string TESTDATA_HIERARCHY = "itemHierarchy";
		protected const string TESTDATA_HIERARCHY_DESCRIPTION = "net.whidbey.toolstripitem.datavp_item_hierarchy";

		protected const string TESTDATA_HIERARCHY_WITH_PROPERTIES = "itemHierarchyProperties";
		protected const string TESTDATA_HIERARCHY_WITH_PROPERTIES_DESCRIPTION = "net.whidbey.toolstripitem.datavp_item_hierarchy_properties";

		/// <summary>
		/// Recognition property names that this proxy computes itself; GetProperty,
		/// GetRecognitionProperties and GetRecognitionPropertyWeight all key on them.
		/// </summary>
		protected const string TEXTPROPERTY = "Text";
		protected const string INDEXPROPERTY = "ToolStripItemIndex";

		#endregion

		/// <summary>
		/// Typed view of the object given to the base constructor; it is assigned only after the
		/// base constructor has run.
		/// </summary>
		protected ToolStripItem myTestObject;
		
		/// <summary>
		/// Text and tooltip are always listed, and the hierarchy type is added only for drop-down
		/// items; the two property-tree types are handled by GetTestData but are not listed here.
		/// </summary>
		public override Hashtable GetTestDataTypes()
		{
			Hashtable testdataTypesList = new MelleVan.Ft.Sys.HashtableEx();
			testdataTypesList.Add(TESTDATA_TEXT, TESTDATA_TEXT_DESCRIPTION);
			testdataTypesList.Add(TESTDATA_TOOLTIP_TEXT, TESTDATA_TOOLTIP_TEXT_DESCRIPTION);					
			if (myTestObject is ToolStripDropDownItem)
			{
				testdataTypesList.Add(TESTDATA_HIERARCHY, TESTDATA_HIERARCHY_DESCRIPTION);
			}
			return testdataTypesList;			
		}
		
		public override ITestData GetTestData(string testDataType)
		{
			ITestData tData = null;
			switch(testDataType)
			{
			case TESTDATA_TEXT:
				tData = new TestDataText(GetItemText());
				break;
			case TESTDATA_TOOLTIP_TEXT:
				// A null tooltip becomes empty text, so the data never wraps null.
				if (myTestObject.ToolTipText == null)
				{
					tData = new TestDataText("");
				}
				else
				{
					tData = new TestDataText(myTestObject.ToolTipText);
				}
				break;
			case TESTDATA_HIERARCHY_WITH_PROPERTIES:
				tData = new TestDataTree(GetRootNodes(true));
				break;
			case TESTDATA_HIERARCHY:
				tData = new TestDataTree(GetRootNodes(false));
				break;
			// Builds the same tree as the hierarchy-with-properties case.
			case TESTDATA_PROPERTIES:
				tData = new TestDataTree(GetRootNodes(true));
				break;
			// Data types not named here are passed to ComponentProxy.
			default:
				tData = base.GetTestData(testDataType);
				break;
			}
			return tData;
		}

		/// <summary>
		/// Defaults read by GetNode: an empty shortcut, false and '\0' leave the accelerator and
		/// mnemonic unset and mark the node as neither radio nor selected; item-specific proxies
		/// can override them.
		/// </summary>
		public virtual string GetShortcutKey()
		{
			return string.Empty;
		}

		public virtual bool IsRadioCheck()
		{
			return false;
		}

		public virtual bool IsSelected()
		{
			return false;
		}

        public virtual char GetMnemonic()
        {
            return '\0';
        }

        /// <summary>
        /// Builds one menu node for item, links it to parent, and recurses depth-first into the
        /// item's children so that the whole subtree hangs below the returned node.
        /// </summary>
        protected ITestDataTreeNode GetNode(ToolStripItemProxy item, ITestDataTreeNode parent, bool includeProperties)
		{		
            TestDataMenu menu = new TestDataMenu(item.GetItemText());
			// The char is widened to int, and '\0' (value 0) means there is no mnemonic.
			int mnemonic = item.GetMnemonic();
			if (mnemonic != 0)
			{
				menu.SetMnemonic(mnemonic.ToString());
			}
			string shortcutKeystring = item.GetShortcutKey();
            if (shortcutKeystring.Length > 0)
			{
				menu.SetAccelerator(shortcutKeystring);
			}
            menu.SetRadioMenuItem(item.IsRadioCheck());
            menu.SetSelected(item.IsSelected());
            // The properties come from the item's own GetProperties, which in this class are its
            // recognition properties.
            if (includeProperties) ((TestData) menu).SetProperty("properties", new MaskedPropertySet(item.GetProperties(), false), false);
            
            ITestDataTreeNode node = new TestDataTreeNode(menu);			
			// Only the root node, built with parent null, has no parent link.
			if (parent != null) node.SetParent(parent);
				node.SetMasked(false);
            ArrayList childrenArray = new ArrayList(20);

			// Every child must be a ToolStripItemProxy, because the cast below throws for any
			// other proxy type.
			ProxyTestObject[] children = item.GetChildren();	
			if (children != null)
			{
				for (int i = 0; i < children.Length; i++)
				{
					childrenArray.Add(GetNode((ToolStripItemProxy) children[i], node, includeProperties));
				}
			}
			
			// Children are attached only when at least one exists, so a leaf node never receives
			// an empty child array.
			int childrenCount = childrenArray.Count;
			if (childrenCount > 0)
			{
				ITestDataTreeNode[] childNodes = new TestDataTreeNode[childrenCount];
				for (int i = 0; i < childrenCount; i++)
					childNodes[i] = (ITestDataTreeNode) childrenArray[i];
				node.SetChildren(childNodes);
			}

			return node;
		}

		/// <summary>
		/// The tree always has exactly one root, which is this item.
		/// </summary>
		protected virtual ITestDataTreeNodes GetRootNodes(bool includeProperties)
		{
			ITestDataTreeNode[] nodes = new TestDataTreeNode[1];
			nodes[0] = GetNode(this, null, includeProperties);
			return new TestDataTreeNodes(nodes);
		}

        /// <summary>
        /// No children here, so GetNode makes this item a leaf unless a subclass overrides this
        /// method.
        /// </summary>
        public override ProxyTestObject[]   GetChildren()
        {
            return null;
        }

        /// <summary>
        /// Throws InvalidCastException if theTestObject is not a ToolStripItem.
        /// </summary>
        public ToolStripItemProxy(NetTestDomainImplementation domain, IChannel channel, Object theTestObject) : base (domain, channel, theTestObject)
        {
            myTestObject = (ToolStripItem) theTestObject;
        }

        public override string GetTestObjectClassName()
        {
            return "GuiSubitemTestObject";
        }
		
		public override string GetRole()
		{
			return "Button";
		}

		/// <summary>
		/// Items are always mapped.
		/// </summary>
		public override bool ShouldBeMapped() 
		{
			return true;
		}

		/// <summary>
		/// Example: "&amp;Open\tCtrl+O" first loses the '&amp;' to become "Open\tCtrl+O", and is
		/// then cut at the tab to become "Open". Null or empty text gives string.Empty.
		/// </summary>
		public string GetItemText()
		{		
            string strText = string.Empty;
			if (myTestObject != null && myTestObject.Text != null && myTestObject.Text.Length>0)
			{
                strText = myTestObject.Text;
                
                //remove mnemonic char
                int mnemonicIndex = GetMnemonicIndex(strText);
				// A value above 0 means an '&' was found one position earlier; only the first '&'
				// is removed, so "A&&B" becomes "A&B".
				if (mnemonicIndex > 0)
				{
					strText = strText.Remove(mnemonicIndex-1,1);
				}

                //get only the string before '\t', this happens for
                //shortcuts assigned to a menuItem
                int acceleratorIndex = GetAcceleratorIndex(strText);
                // This runs on the text with the '&' already removed; a tab at index 4 returns 5,
                // and Substring(0, 4) keeps the text before the tab.
                if (acceleratorIndex > 0)
                {
                    strText = strText.Substring(0, acceleratorIndex - 1);
                }
			}
            return strText;
		}

		/// <summary>
		/// Returns the position of the first '&amp;' plus one, 0 when there is none, or -1 for an
		/// empty string; the accelerator helper below works the same way for '\t'.
		/// </summary>
		private int  GetMnemonicIndex(string str)
		{
			int i = -1;
			if (!str.Equals(string.Empty))
			{
				i = str.IndexOf("&") + 1;
			}
			return i;
		}

        private int GetAcceleratorIndex(string str)
        {
            int i = -1;
            if (!str.Equals(string.Empty))
            {
                i = str.IndexOf("\t") + 1;
            }
            return i;
        }
		        
        public override object GetProperty(string propertyName)
        {
            object obj = null;
            // The "Text" property is the cleaned item text, not the raw Text of the control.
            if (propertyName.Equals(TEXTPROPERTY))
            {
                obj = GetItemText();
            }
            else if (propertyName.Equals(INDEXPROPERTY))
            {
                // The strip that currently holds the item, or its owner when it has none (a
                // drop-down never opened).
                obj = (myTestObject.GetCurrentParent() ?? myTestObject.Owner).Items.IndexOf(myTestObject);
            }
            else
            {
                obj = base.GetProperty(propertyName);
            }
            return obj;
        }

		/// <summary>
		/// Properties and recognition properties are the same set.
		/// </summary>
		public override Hashtable GetProperties()
		{
            return GetRecognitionProperties();
		}

        public override Hashtable GetRecognitionProperties()
        {
            Hashtable props = new HashtableEx(10);
            props[TEXTPROPERTY] = GetItemText();
            // The index of the item within the strip now holding it, or within its owner when it
            // has no current parent.
            props[INDEXPROPERTY] = (myTestObject.GetCurrentParent() ?? myTestObject.Owner).Items.IndexOf(myTestObject);

            //if control does not have addedRecognitionProperty then call the GetMappableParent like you do
            //for the rest of children
            if (!HasAddedRecognitionProperties() || !addedRecProps.Contains(".classIndex"))
            {
                // The result is not used; the call runs only while ".classIndex" is not among the
                // added properties, and it runs before those properties are copied below.
                ProxyTestObject parent = GetMappableParent();
                if (parent != null)
                {
                    parent.GetMappableChildren();
                }
            }
            //addRecognitionProperties
            if (HasAddedRecognitionProperties())
            {
                // Added properties are copied last, so they replace Text or the index when they
                // share a name.
                System.Collections.IEnumerator myEnumerator = addedRecProps.Keys.GetEnumerator();
                while (myEnumerator.MoveNext())
                {
                    props[myEnumerator.Current] = addedRecProps[myEnumerator.Current];
                }
            }

            return props;
        }


        /// <summary>
        /// The weight is taken from an added property weight if one exists, else Text is 60, the
        /// index is 30, and any other name goes to the base class.
        /// </summary>
        public override int GetRecognitionPropertyWeight(string propertyName)
        {
            //addedRecognitionProperties
            if (HasAddedRecognitionProperties())
            {
                if (addedRecPropsWeight.Contains(propertyName))
                {
                    return (int)addedRecPropsWeight[propertyName];
                }
            }
            switch(propertyName)
            {
            case TEXTPROPERTY:
                return 60;
            case INDEXPROPERTY:
                return 30;
            default:
                return base.GetRecognitionPropertyWeight(propertyName);
            }
        }

		public override ProxyTestObject GetMappableParent()
		{
            // Falls back to the owner when the item has no current parent (its drop-down was never opened).
            ToolStrip parent = myTestObject.GetCurrentParent() ?? myTestObject.Owner;
            Object obj = parent;
            //the ToolStrip object could be an independent object if the ToolStripDropDown is not open
            if (parent.IsDropDown)
            {
                // For a drop-down the mappable parent is the item that opens it, such as the menu
                // item, not the drop-down window.
                obj = ((ToolStripDropDown)parent).OwnerItem;
            }
			return domain.GetProxy(obj, channel);
		}

		public override ProxyTestObject[] GetMappableChildren()
		{
			return null;
		}

        /// <summary>
        /// Mouse events go to the proxy of the strip now showing the item.
        /// </summary>
        public override void ProcessMouseEvent(IMouseActionInfo action)
        {
            ProxyTestObject pto = domain.GetProxy(myTestObject.GetCurrentParent(), channel);
            pto.ProcessMouseEvent(action);
        }

        #region IGraphical region

        public void Click(MouseModifiers modifiers, Point pt)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public void Click(Point pt)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public void Click(MouseModifiers modifiers)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public void Click()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public void DoubleClick(MouseModifiers modifiers, Point pt)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public void DoubleClick(Point pt)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public void DoubleClick(MouseModifiers modifiers)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public void DoubleClick()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public void Drag(MouseModifiers modifiers, Point pt1, Point pt2)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public void Drag(Point pt1, Point pt2)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public void Drag(MouseModifiers modifiers)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public void Drag()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public void DragToScreenPoint(MouseModifiers modifiers, Point objectPt, Point screenPt)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public void DragToScreenPoint(Point objectPt, Point screenPt)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public void DragToScreenPoint(Point screenPt)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        /// <summary>
        /// Plain items report no child at a point; ToolStripControlHostProxy overrides this.
        /// </summary>
        public virtual object GetChildAtPoint(Point pt)
        {
            return null;
        }
       
        /// <summary>
        /// The clipped rectangle is the same as the full screen rectangle.
        /// </summary>
        public Rectangle GetClippedScreenRectangle()
        {
            Rectangle rect = GetScreenRectangle();
            return rect;
        }

        protected Rectangle GetClippedClientRectangle()
        {
            return GetScreenRectangle();
        }

        public Point GetScreenPoint(Point pt)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public Point GetScreenPoint()
        {
            throw new Exception("The method or operation is not implemented.");
        }
       

        /// <summary>
        /// The bounds of the accessibility object are in screen coordinates.
        /// </summary>
        public Rectangle GetScreenRectangle()
        {
            return myTestObject.AccessibilityObject.Bounds;
        }

        public bool HasFocus()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public void Hover(double secondDelay, Point pt)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public void Hover(Point pt)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public void Hover()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public void Hover(double secondDelay)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public bool IsEnabled()
        {
            return myTestObject.Enabled;
        }

        /// <summary>
        /// Items always report that they are opaque.
        /// </summary>
        public bool IsOpaque()
        {
            return true;
        }

        /// <summary>
        /// pt is compared with screen bounds, so it must be in screen coordinates; an item that is
        /// not visible never contains a point.
        /// </summary>
        public bool IsPointInObject(Point pt)
        {
            bool found = false;
            if (IsShowing())
            {
                found = myTestObject.AccessibilityObject.Bounds.Contains(pt);                    
            }
            return found;
        }

        /// <summary>
        /// Visible is true only while the item is actually displayed, so an item in a closed
        /// drop-down reports false.
        /// </summary>
        public bool IsShowing()
        {
            return myTestObject.Visible;
        }

        public void MouseMove(MouseModifiers modifiers, Point pt)
        {
            throw new Exception("The method or operation is not implemented.");
        }


        public void MouseMove(Point pt)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public void NClick(int clickCount, MouseModifiers modifiers, Point pt)
        {
            throw new Exception("The method or operation is not implemented.");
        }


        public void NClickDrag(int clickCount, MouseModifiers modifiers, Point pt1, Point pt2)
        {
            throw new Exception("The method or operation is not implemented.");
        }


        public void NClickDragToScreenPoint(int clickCount, MouseModifiers modifiers, Point objectPt, Point screenPt)
        {
            throw new Exception("The method or operation is not implemented.");
        }
       
        #endregion        
	}
}
