/*
 * Wraps an SAP GUI scripting visual component as a test-object proxy. It serves the component's
 * properties, recognition properties and text test data, and it drives mouse actions on screen.
 * Parent lookups are cached in mappedParentCtrl and feed the relative-id calculation, the
 * top-window lookup used for command flags and clicks, and the prior-label search. A label text,
 * once found, is kept in a field, but while it is still null every read searches again. Mouse
 * actions take points relative to the component, move them to screen coordinates with
 * GetScreenRectangle, check clicks against the rectangle clipped by ancestors, and hand them to
 * BaseChannelScreen.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Drawing;

using Interop.SAPScripting;

using MelleVan.Ft;
using MelleVan.Ft.Domain;
using MelleVan.Ft.Object.Interfaces;
using MelleVan.Ft.Object.Library;
using MelleVan.Ft.Script;
using MelleVan.Ft.Sys;
using MelleVan.Ft.Sys.Graphical;
using MelleVan.Ft.Util;
using MelleVan.Ft.Vp;
using MelleVan.Ft.Vp.Impl;

namespace MelleVan.Ft.Domain.SAP
{	
	using Point = System.Drawing.Point;
	/// <summary>
	/// Base proxy for visible SAP GUI components; the visibility, enabled, opaque and focus answers
	/// here are constants, and GetScriptCommandFlags, IsPointInObject and GetChildAtPoint all
	/// depend on them.
	/// </summary>
	public class SAPGuiVComponentProxy : SAPGuiComponentProxy, IGraphical
	{
		protected const string PROPERTY_TEXT           = "Text";
		protected const string PROPERTY_TOOLTIP        = "Tooltip";
		protected const string PROPERTY_CHANGEABLE     = "Changeable";
		protected const string PROPERTY_MODIFIED       = "Modified";
		protected const string PROPERTY_ICONNAME       = "IconName";
		/// <summary>
		/// The leading dot keeps this key apart from the plain SAP property names above; its value
		/// comes from neighbouring controls rather than the COM object, and GetProperties does not
		/// include it.
		/// </summary>
		protected const string PROPERTY_PRIORLABEL     =".priorLabel"; 

		/// <summary>
		/// Per-instance cache for the prior label text; null means nothing has been found yet, so
		/// GetPriorLabelProperty runs the sibling search again on each read.
		/// </summary>
		protected String PROPERTY_PRIORLABEL_VALUE     = null;

		/// <summary>
		/// GetPriorLabelControl returns priorCtrl first and falls back to mappedPriorCtrl.
		/// </summary>
		public ProxyTestObject priorCtrl;
		public ProxyTestObject mappedPriorCtrl;
		public ProxyTestObject mappedNextCtrl;
		public ProxyTestObject nextCtrl;

		protected const string TESTDATA_TEXT           = "text";
		/// <summary>
		/// Resolved from the message catalog once, when the proxy is constructed.
		/// </summary>
		protected readonly string TESTDATA_TEXT_DESCRIPTION = Message.Fmt("sap.guivcomponent.testdata.text");

		/// <summary>
		/// Width and height of -1 mark a rectangle clipped away entirely in
		/// GetClippedScreenRectangle; a failed GetScreenRectangle yields 0,0,0,0 instead, which
		/// does not equal this value.
		/// </summary>
		public readonly System.Drawing.Rectangle NullRectangle = new Rectangle( 0, 0, -1, -1 );

		public SAPGuiVComponentProxy(SAPTestDomainImplementation domain, IChannel channel, object theTestObject)
			: base(domain, channel, theTestObject)
		{
		}

		public override string GetTestObjectClassName()
		{
			return "GuiTestObject";
		}

		public override ScriptCommandFlags GetScriptCommandFlags()
		{
			// Bits used: 8 busy, 1 disabled, 2 not showing. Disabled and not-showing are only
			// tested when the session is idle, so an idle session with a disabled, hidden control
			// gives 3, and a busy one gives 8 alone.
			long flags = 0;
			// The session can only be reached through a frame window or dialog shell at the top;
			// any other top parent leaves flags at 0 and only logs an error.
			SAPGuiVComponentProxy topParent = GetTopMappableParent() as SAPGuiVComponentProxy;
			if(topParent != null) 
			{
				SAPGuiSessionProxy session=null;
				if( topParent is SAPGuiFrameWindowProxy) 
				{
					session = ((SAPGuiFrameWindowProxy)topParent).GetSession();
				}
				else {
					if ( topParent is SAPGuiDialogShellProxy)
					{
						session = ((SAPGuiDialogShellProxy) topParent).GetSession();
					}
					else
					{
						debug.Error("GetScriptCommandFlags: topParent is not a GuiFrame or GuiDialogShell?!?!");
					}
				}

				if (session != null)
				{
					if((bool)session.GetProperty("Busy")) 
					{
 						flags |= 8L;// busy
					}
					else 
					{
						if(!IsEnabled()) 
						{
							flags |= 1L;	// disabled
						}

						if(!IsShowing()) 
						{
							flags |= 2L;	// notshowing
						}
					}
				}
				else
				{
					debug.Error("GetScriptCommandFlags: can't get the GuiSession!");
				}
			}
			else 
			{
				debug.Error("GetScriptCommandFlags: getTopParent is null or not a guiVComponent!");
			}

			return new ScriptCommandFlags(flags);
		}
	
		public override bool ShouldBeMapped()
		{
			return true;
		}

		/// <summary>
		/// Name priority is Text, then Tooltip, then Name, then the object class name, and the
		/// result goes through ProxyUtilities.GetIdentifier with a 128 limit.
		/// </summary>
		public override string GetDescriptiveName()
		{		
			String name = null;
			String text = (String)GetPropertyInternal(PROPERTY_TEXT);
			String tooltip = (String)GetPropertyInternal(PROPERTY_TOOLTIP);

			if(text != null && text.Length > 0)
			{
				name = text;
			}
			else if(tooltip != null && tooltip.Length > 0) 
			{
				// Cuts the tooltip at the first "(", so "Save (Ctrl+S)" becomes "Save"; because
				// the test is > 0, a tooltip that starts with "(" is kept whole.
				if(tooltip.IndexOf("(") > 0) 
				{
					tooltip = tooltip.Substring(0, tooltip.IndexOf("("));
				}
				tooltip = tooltip.Trim();
				name = tooltip;
			}
			else
			{
				String id = (String)GetPropertyInternal(PROPERTY_NAME);
				if(id != null && id.Length > 0)
				{
					name = id;
				}
			}

			if(name == null) 
			{
				name = GetObjectClassName();
			}

			return ProxyUtilities.GetIdentifier(name, 128);
		}

		public override object GetProperty(string propertyName)
		{
			object val = null;

			switch(propertyName) 
			{
				// Id is answered with the relative id computed by GetId, not the full SAP id.
				case PROPERTY_ID:
					val = GetId();
					break;
				case PROPERTY_TEXT:
					val = ((GuiVComponent)theTestObject).Text;
					break;
				case PROPERTY_TOOLTIP:
					val = ((GuiVComponent)theTestObject).Tooltip;
					break;
				case PROPERTY_CHANGEABLE:
					val = ((GuiVComponent)theTestObject).Changeable;
					break;
				case PROPERTY_MODIFIED:
					val = ((GuiVComponent)theTestObject).Modified;
					break;
				case PROPERTY_ICONNAME:
					val = ((GuiVComponent)theTestObject).IconName;
					break;
				// This case returns without ConvertProperty; throwing PropertyNotFoundException
				// when no label exists lets GetRecognitionProperties skip the key.
				case PROPERTY_PRIORLABEL:
					String labelValue = GetPriorLabelProperty();
					if( labelValue == null )
					{
						throw new PropertyNotFoundException(); //no lable could be found. looks like a textOnly TxtControl for editable
					}
					else
					{
						return labelValue;
					}
				default:
					val = base.GetProperty(propertyName);
					break;
			}
			return ConvertProperty(val);
		}

		public override Hashtable GetProperties()
		{
			// Hashtable.Add throws on a duplicate key, so this relies on the base table not
			// already holding any of these five names.
			Hashtable properties = base.GetProperties();
			properties.Add(PROPERTY_TEXT, GetPropertyInternal(PROPERTY_TEXT));
			properties.Add(PROPERTY_TOOLTIP, GetPropertyInternal(PROPERTY_TOOLTIP));
			properties.Add(PROPERTY_CHANGEABLE, GetPropertyInternal(PROPERTY_CHANGEABLE));
			properties.Add(PROPERTY_MODIFIED, GetPropertyInternal(PROPERTY_MODIFIED));
			properties.Add(PROPERTY_ICONNAME, GetPropertyInternal(PROPERTY_ICONNAME));

			return properties;
		}

		public override Hashtable GetRecognitionProperties()
		{
			// Looks up recognition attributes by class name, then walks the .NET base types of the
			// wrapped COM object by full name; the first match wins, and none at all throws.
			string testDomain = ((TestDomain) domain).GetName();
			Hashtable recProperties = RecognitionAttributesManager.GetRecognitionAttributes(GetObjectClassName(),testDomain);
			if (recProperties == null)
			{
				System.Type type = theTestObject.GetType();
				for (System.Type t = type.BaseType; t != null; t = t.BaseType)
				{
					recProperties = RecognitionAttributesManager.GetRecognitionAttributes(t.FullName,testDomain);
					if (recProperties != null)
					{
						break;
					}	
				}
				if (recProperties == null)
				{
					throw new RecognitionAttributesManagerException("Recognition Attributes of class "+GetObjectClassName()+" are not found");
				}
			}
			HashtableEx properties = new HashtableEx();
			// Each key is read through GetProperty, so Id and the prior label use computed values;
			// keys whose lookup throws PropertyNotFoundException are logged and left out.
			IEnumerator iter = recProperties.Keys.GetEnumerator();
			while(iter.MoveNext())
			{
				string rp = (string)iter.Current;
				try
				{
					properties.Put(rp, GetProperty(rp));
				}
				catch(PropertyNotFoundException e)
				{
					debug.Debug(e.ToString());
				}
				
			}
			return properties;
		}

		public override int GetRecognitionPropertyWeight(string propertyName)
		{
			// A null or blank name weighs 0 without any lookup.
			if( (propertyName == null) || propertyName.Trim().Length == 0)
			{
				return 0;
			}
			string testDomain = ((TestDomain) domain).GetName();
			Hashtable recProperties = RecognitionAttributesManager.GetRecognitionAttributes(GetObjectClassName(),testDomain);
			if (recProperties == null)
			{
				System.Type type = theTestObject.GetType();
				for (System.Type t = type.BaseType; t != null; t = t.BaseType)
				{
					recProperties = RecognitionAttributesManager.GetRecognitionAttributes(t.FullName,testDomain);
					if (recProperties != null)
					{
						break;
					}	
				}
				if (recProperties == null)
				{
					throw new RecognitionAttributesManagerException("Unable to find the recognition properties of class"+ GetObjectClassName() + propertyName + " properties weight");
				}
			}
			// The weight is stored as a string; a missing or blank entry throws, and a non-numeric
			// one makes Int32.Parse throw FormatException.
			string weight = (string)recProperties[propertyName];
			if((weight != null) && (weight.Trim().Length>0))
			{
				return Int32.Parse(weight);
			}
			throw new RecognitionAttributesManagerException("Unable to find the recognition properties for class"+ GetObjectClassName() + propertyName + " properties weight");
		}

		public override void SetProperty(string propertyName, object val) 
		{
			switch(propertyName)
			{
				// Text is written here without checking Changeable, unlike SetText; a null val
				// fails on ToString.
				case PROPERTY_TEXT:
					((GuiVComponent)theTestObject).Text = val.ToString();
					break;
				case PROPERTY_TOOLTIP:
				case PROPERTY_CHANGEABLE:
				case PROPERTY_MODIFIED:
				case PROPERTY_ICONNAME:
					// These four are read-only here and raise an error naming Class.Property.
					throw new PropertyAccessException(string.Format("{0}.{1}", GetObjectClassName(), propertyName));
				default:
					base.SetProperty(propertyName, val);
					break;
			}
		}

		/// <summary>
		/// Skips parents that should not be mapped by recursing up through their own
		/// GetMappableParent. Only a non-null result is cached, so a parentless proxy repeats the
		/// lookup each call.
		/// </summary>
		public override ProxyTestObject GetMappableParent()
		{
			if(mappedParentCtrl != null)
			{
				return mappedParentCtrl;
			}

			ProxyTestObject ret = GetParent();
			if(ret != null && !ret.ShouldBeMapped())
			{
				ret = ret.GetMappableParent();
			}
			mappedParentCtrl = ret;
			return ret;
		}

		/// <summary>
		/// Recurses up the mappable parents; at the top, ShouldBeMapped is always true for this
		/// class, so the outermost mappable proxy returns itself.
		/// </summary>
		public override ProxyTestObject GetTopMappableParent()
		{
			ProxyTestObject top = null;
			ProxyTestObject p = GetMappableParent();
			if(p != null) 
			{
				top = p.GetTopMappableParent();
			} 
			else if(ShouldBeMapped()) 
			{
				top = this;
			}
			return top;
		}

		public override Hashtable GetTestDataTypes()
		{
			Hashtable h = base.GetTestDataTypes();
			h.Add(TESTDATA_TEXT, TESTDATA_TEXT_DESCRIPTION);
			return h;
		}

		public override ITestData GetTestData(string testDataType)
		{
			ITestData testData = null;

			switch(testDataType) 
			{
				// Only "text" is supported; other types yield null, and a null Text property fails
				// on ToString.
				case TESTDATA_TEXT:
					testData = new TestDataText(GetPropertyInternal(PROPERTY_TEXT).ToString());
					break;
			}

			return testData;
		}

		/// <summary>
		/// Swallows any exception from the search and returns whatever is cached, possibly null.
		/// </summary>
		public string GetPriorLabelProperty()
		{
			try
			{
				if( PROPERTY_PRIORLABEL_VALUE == null)
				{
					SetPriorLabelProperty();
				}
			}
			catch(Exception e)
			{
				debug.Debug("Exception came in GetPriorLabelProperty : "+e.ToString());
			}	
			return PROPERTY_PRIORLABEL_VALUE;
		}

		/// <summary>
		/// Finds this proxy among its mappable parent's mappable children by unique id. If the
		/// child just before it is a label, that label's text is used, so children [Label "Name",
		/// TextField] give the field "Name". Otherwise a table-control or grid-view parent supplies
		/// the title of this control's column. Any other case ends the loop with no value. A null
		/// parent throws, and the exception is only logged.
		/// </summary>
		public void SetPriorLabelProperty()
		{
			try
			{ 
				ProxyTestObject parent = GetMappableParent();
				ProxyTestObject[] siblings  = parent.GetMappableChildren();
				for( int i = 0; i < siblings.Length; i ++)				
				{
					if ( GetUniqueId().Equals( siblings[i].GetUniqueId()))
					{
						if( (i > 0) && ( siblings[i - 1] is SAPGuiLabelProxy) )
						{
							PROPERTY_PRIORLABEL_VALUE = (string) siblings[i - 1].GetProperty(PROPERTY_TEXT);
							break;
						}
						else
						{
							if( parent is SAPGuiTableControlProxy)
							{
								String tableCtrlId = GetId();
								int index = ((SAPGuiTableControlProxy) parent).GetColumnNumberFromIdProperty( tableCtrlId);
								PROPERTY_PRIORLABEL_VALUE = ((SAPGuiTableControlProxy) parent).GetColumnTitle( index);
								break;
							}
							else
							{
								if( parent is SAPGuiCtrlGridViewProxy)
								{
									String gridCtrlId = GetId();
									int index = ((SAPGuiCtrlGridViewProxy) parent).GetColumnNumberFromIdProperty( gridCtrlId);
									PROPERTY_PRIORLABEL_VALUE = ((SAPGuiCtrlGridViewProxy) parent).GetColumnTitle( index);
									break;
								}
								break;
							}
						}
					}
				}
			}
			catch(Exception e)
			{
				debug.Debug("Exception got in SetProperty() : "+e.ToString());
			}		
		}

		/// <summary>
		/// Returns the cached prior control or null; it logs at error level on every path,
		/// including cache hits.
		/// </summary>
		private ProxyTestObject GetPriorLabelControl()
		{
			if( priorCtrl != null )
			{
				debug.Error("GetPriorLabelControl(): Making use of the cached control");
				return priorCtrl;
			}
			if( mappedPriorCtrl != null )
			{
				debug.Error("GetPriorLabelControl(): Making use of the cached control");
				return mappedPriorCtrl;
			}
			debug.Error("GetPriorLabelControl(): prior control is NULL ");
			ProxyTestObject returnCtrl=null;
			return returnCtrl;
		}

		/**
		 * Get the Id property of this object
		 *
		 * @return The Id of this object 
		 */
		private string GetId()
		{
			// Shortens the full SAP id. With no mappable parent it keeps everything from the last
			// "/", so "/app/con[0]/ses[0]/wnd[0]/usr/txtA" gives "/txtA". Under a main or modal
			// window it keeps what follows the first "]" after "wnd[", giving "/usr/txtA".
			// Otherwise it keeps what follows the first occurrence of the parent's own Id.
			string longid = ((GuiVComponent)theTestObject).Id;
			string id = null;
			ProxyTestObject parentctrl = GetMappableParent();

			if( parentctrl == null)
			{
				int lastindex = longid.LastIndexOf("/");
				lastindex = ( lastindex == -1 ) ? 0 : lastindex;
				id = longid.Substring( lastindex );
			}
			else 
			{
				if( (parentctrl is SAPGuiMainWindowProxy) ||
					(parentctrl is SAPGuiModalWindowProxy) )
				{
					// If "wnd[" is absent, IndexOf gives -1 and Substring throws.
					int index = longid.IndexOf("wnd[");
					String tmpid = longid.Substring( index );
					index = tmpid.IndexOf("]");
					id = tmpid.Substring( index + 1 );
				}
				else
				{
					String parentid = (String) parentctrl.GetProperty(PROPERTY_ID);
					int index = longid.IndexOf(parentid);
					id = longid.Substring( index + parentid.Length );
				}
			}
			return id;
		}

		public bool EnsureObjectIsVisible()
		{
			// Only reports visibility; nothing is scrolled or brought into view.
			if( IsShowing() )
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Constant defaults used by flags, hit testing and clicking; subclasses are expected to
		/// override them.
		/// </summary>
		public virtual bool IsShowing()
		{
			return true;
		}

		public virtual bool IsEnabled()
		{
			return true;
		}

		public virtual bool IsOpaque()
		{
			return true;
		}

		public virtual bool HasFocus()
		{
			return false;
		}

		public virtual bool IsPointInObject(Point pt)
		{
			bool contained = false;
			if(IsShowing()) 
			{
				// pt is in screen coordinates and is tested against the unclipped screen
				// rectangle.
				Rectangle bounds = GetScreenRectangle();
				contained = bounds.Contains(pt);
			}
			return contained;
		}

		/// <summary>
		/// pt is a screen point. Menus are tried first through the native window under the point,
		/// because FindByPosition cannot find menu items. If that finds nothing, the session's
		/// FindByPosition is used, and an unmappable hit is replaced by its mappable parent.
		/// </summary>
		public virtual object GetChildAtPoint(Point pt)
		{
			ProxyTestObject child = null;
			SAPGuiSessionProxy session = null;
			ProxyTestObject topParent = GetTopMappableParent();

			if(topParent is SAPGuiFrameWindowProxy)
			{
				session =  ((SAPGuiFrameWindowProxy)(topParent)).GetSession();
			}

			else if(topParent is SAPGuiDialogShellProxy)
			{
				session = ((SAPGuiDialogShellProxy)topParent).GetSession();
			}

			else
			{
				debug.Error("Problem getting topParent in GetChildAtPoint");
			}

			if(session != null)
			{
				/* 
				 * Hacky Menu Item Find using WinAPI:
				 * GuiSession.FindByPosition can't find items on a menu (dropdown item or menu bar). We should be able
				 * to use FindByPosition to directly add the ability to script anything. Currently needed for:
				 * 	-Select on a context menu item (sidebar context menus in analyzer)
				 * 	-'mapExploratoryCriteria' on a menu item
				 */

				try
				{
					// The window under the point is only used when it has a handle and is a menu;
					// the item text is then read through MenuBarLayer.
					Window window = new Window( pt );
					if( window != null && window.GetHandle() > 0 && window.IsMenu() )
					{
						IntPtr hwnd = new IntPtr(window.GetHandle());
						IntPtr menu = MenuBarLayer.GetMenu(hwnd);
						int item = MenuBarLayer.MenuItemFromPoint(hwnd, menu, pt);					
						String menuText = MenuBarLayer.GetMenuItemText( menu, (uint) item, true ) as String;

						if( menuText != null )
						{
							// For example "&Save\tCtrl+S" becomes "Save": the ampersand is removed
							// and the accelerator after the tab is cut off.
							menuText = menuText.TrimEnd();						// cut off any "\t" suffix
							menuText = menuText.Replace( "&", String.Empty );	// cut out '&' that mark NavKeys
							int tabIndex = menuText.IndexOf( '\t' );			// cut text to the right of "\t" (accelerator key)
							if(tabIndex > 0)
							{
								menuText = menuText.Substring(0, tabIndex);
							}

							// The cast throws if the top parent is not a container; the catch
							// below only logs it, and the position search then runs.
							child = ((SAPGuiVContainerProxy)topParent).FindByName( menuText, "GuiMenu");
							// Climbs to the enclosing menu bar; if there is none, child ends up
							// null and the position search takes over.
							while(child != null && !(child is SAPGuiMenubarProxy))
							{
								//For dropdown items, parent seems to be GuiMenu. We need to find the top-most menu (the MBR)
								child = child.GetParent();
							}
						}
					}
				}
				catch(Exception ex) 
				{
					debug.Error("Error determining if child@point is a menu: " + ex.ToString() );
				}

				// we don't have a menu, so just do a findbyposition
				if(child == null)
				{
					ProxyTestObject childctrl = session.FindByPosition(pt.X, pt.Y);
					if(childctrl != null) 
					{
						if(childctrl.ShouldBeMapped()) 
						{
							child = childctrl;
						} 
						else 
						{
							debug.Verbose("SAP::GetChildAtPoint - child \"" + childctrl.GetProperty(PROPERTY_ID) + "\" is not mappable.");
							child = childctrl.GetMappableParent();
						}
					}
				}
			}
			else
			{
				debug.Error("GetChildAtPoint: unable to get session?!?");
			}

			// if the child is the same as the parent, don't bother
			if(child != null && child.GetProperty(PROPERTY_ID).Equals(GetProperty(PROPERTY_ID)))
			{
				child = null;
			}
			return child;
		}

		public virtual System.Drawing.Rectangle GetClientRectangle()
		{
			System.Drawing.Rectangle bounds = new System.Drawing.Rectangle(0,0,0,0);
			try 
			{
				// A non-GuiVComponent makes comp null; the resulting exception is caught, and
				// 0,0,0,0 is returned.
				GuiVComponent comp = theTestObject as GuiVComponent;
				// The origin is always 0,0, so this is the component's size in its own
				// coordinates.
				bounds = new System.Drawing.Rectangle(0, 0, comp.Width, comp.Height);
			} 
			catch(Exception e) 
			{
				debug.Error("Error: " + e.Message + " getting screen rect for: " + GetObjectClassName());
			}
			return bounds;
		}

		public virtual System.Drawing.Rectangle GetScreenRectangle()
		{
			System.Drawing.Rectangle bounds = new System.Drawing.Rectangle(0,0,0,0);
			try 
			{
				GuiVComponent comp = theTestObject as GuiVComponent;
				// Live screen position from SAP scripting; on failure the empty 0,0,0,0 rectangle
				// is returned and logged.
				bounds = new System.Drawing.Rectangle(comp.ScreenLeft, comp.ScreenTop, comp.Width, comp.Height);
			} 
			catch(Exception e) 
			{
				debug.Error("Error: " + e.Message + " getting screen rect for: " + GetObjectClassName());
			}
			return bounds;
		}

		/// <summary>
		/// Intersects this component's screen rectangle with each clipped ancestor in turn,
		/// stepping past a tab to its parent. For example (100,100,50,20) inside a parent at
		/// (0,0,120,110) clips to (100,100,20,10). No overlap gives Rectangle.Empty, which NClick
		/// rejects.
		/// </summary>
		public virtual Rectangle GetClippedScreenRectangle()
		{
			Rectangle bounds = GetScreenRectangle();
			if(bounds != NullRectangle) 
			{
				ProxyTestObject parent = GetParent();
				if(parent is SAPGuiTabProxy) 
				{
					parent = parent.GetParent();
				}
				if(parent != null && parent is IGraphical)
				{
					Rectangle parentBounds = ((SAPGuiVComponentProxy)parent).GetClippedScreenRectangle();
					if(FtDebug.DEBUG) debug.Debug("GetClippedScreenRectangle: {0}: {1}", parent.GetDescriptiveName(), parentBounds);
					if(parentBounds != NullRectangle) 
					{
						bounds = Rectangle.Intersect(bounds, parentBounds);
					} 
					else 
					{
						bounds = NullRectangle;
					}
				}
			}
			if(FtDebug.DEBUG) debug.Debug("GetClippedScreenRectangle clippedRect: " + bounds);
			return bounds;
		}

		public virtual Point GetScreenPoint(Point pt)
		{
			// Treats pt as relative to the component's top-left; Point is a struct, so the
			// caller's value is not changed.
			Rectangle bounds = GetScreenRectangle();
			pt.Offset(bounds.Left, bounds.Top);
			return pt;
		}

		public virtual System.Drawing.Point GetScreenPoint()
		{
			// The centre in component coordinates, e.g. (40,10) for an 80x20 control; callers pass
			// it through GetScreenPoint(Point) before it reaches the screen.
			System.Drawing.Rectangle bounds = GetClientRectangle();
			return new System.Drawing.Point(bounds.Left + bounds.Width/2, bounds.Top + bounds.Height/2);
		}

		public virtual void Click()
		{
			Click(MouseModifiers.Left());
		}

		public virtual void Click(MouseModifiers modifiers) 
		{
			Click(modifiers, GetScreenPoint());
		}

		public virtual void Click(Point pt)
		{
			Click( MouseModifiers.Left(), pt);
		}

		public virtual void Click(MouseModifiers modifiers, Point pt) 
		{
			NClick(1, modifiers, pt);
		}

		public virtual void DoubleClick()
		{
			DoubleClick(MouseModifiers.Left());
		}

		public virtual void DoubleClick(MouseModifiers modifiers) 
		{
			DoubleClick(modifiers, GetScreenPoint());
		}

		public virtual void DoubleClick(Point pt)
		{
			DoubleClick(MouseModifiers.Left(), pt);
		}

		public virtual void DoubleClick(MouseModifiers modifiers, Point pt) 
		{
			NClick(2, modifiers, pt);
		}

		public virtual void NClick(int clickCount, MouseModifiers modifiers, Point pt)
		{
			Point point = Point.Empty; 
			// The click goes through only if the translated point lies inside the visible clipped
			// rectangle; otherwise UnableToPerformActionException is thrown.
			Rectangle visibleRect = GetClippedScreenRectangle();
			point = GetScreenPoint(pt);
			debug.Verbose("NClick -object point to screen: " + point);
			if(!visibleRect.IsEmpty && visibleRect.Contains(point))
			{
				// Activates the top frame or dialog before sending input, so the click lands on
				// the right window.
				ProxyTestObject topParent = GetTopMappableParent();
				if(topParent is SAPGuiFrameWindowProxy) 
				{
					((SAPGuiFrameWindowProxy)topParent).Activate();
				} 
				else if(topParent is SAPGuiDialogShellProxy) 
				{
					((SAPGuiDialogShellProxy)topParent).Activate();
				}
				BaseChannelScreen.NClick(clickCount, modifiers, point);
			} 
			else 
			{
				throw new UnableToPerformActionException("No point found for object");
			}
		}

		public virtual void Drag()
		{
			Drag(MouseModifiers.Left());
		}

		public virtual void Drag(MouseModifiers modifiers)
		{
			Rectangle bounds = GetClientRectangle();
			// The default drag runs from the centre to the bottom-right pixel, both in component
			// coordinates; e.g. 80x20 goes from (40,10) to (79,19).
			Point pt2 = new Point(bounds.Width - 1, bounds.Height - 1);
			Drag(modifiers, GetScreenPoint(), pt2);
		}

		public virtual void Drag(Point pt1, Point pt2)
		{
			Drag(MouseModifiers.Left(), pt1, pt2);
		}

		public virtual void Drag(MouseModifiers modifiers, Point pt1, Point pt2)
		{
			// Both drag points are component-relative and are translated to the screen here.
			BaseChannelScreen.Drag(modifiers, GetScreenPoint(pt1), GetScreenPoint(pt2));
		}

		public virtual void NClickDrag(int clickCount, MouseModifiers modifiers, Point pt1, Point pt2)
		{
			BaseChannelScreen.NClickDrag(clickCount, modifiers, GetScreenPoint(pt1), GetScreenPoint(pt2));
		}

		public virtual void DragToScreenPoint(Point screenPt)
		{
			DragToScreenPoint(GetScreenPoint(), screenPt);
		}

		public virtual void DragToScreenPoint(Point objectPt, Point screenPt)
		{
			DragToScreenPoint(MouseModifiers.Left(), objectPt, screenPt);
		}

		public virtual void DragToScreenPoint(MouseModifiers modifiers, Point objectPt, Point screenPt)
		{
			// Only the start point is translated; screenPt is already absolute.
			BaseChannelScreen.DragToScreenPoint(modifiers, GetScreenPoint(objectPt), screenPt);
		}

		public virtual void NClickDragToScreenPoint(int clickCount, MouseModifiers modifiers, Point objectPt, Point screenPt)
		{
			BaseChannelScreen.NClickDragToScreenPoint(clickCount, modifiers, GetScreenPoint(objectPt), screenPt);
		}

		public virtual void MouseMove(Point pt)
		{
			MouseMove(MouseModifiers.Left(), pt);
		}

		public virtual void MouseMove(MouseModifiers modifiers, Point pt)
		{
			BaseChannelScreen.MouseMove(modifiers, GetScreenPoint(pt));
		}

		public virtual void Hover(double secondDelay)
		{
			Hover(secondDelay, GetScreenPoint());
		}

		public virtual void Hover()
		{
			Hover(this.GetScreenPoint());
		}

		public virtual void Hover(Point pt)
		{
			// The point-only overload hovers with no delay.
			BaseChannelScreen.Hover(0, GetScreenPoint(pt));
		}

		public virtual void Hover(double secondDelay, Point pt)
		{
			BaseChannelScreen.Hover(secondDelay, GetScreenPoint(pt));
		}

		/// <summary>
		/// set the control focus to this guiVComponent
		/// </summary>
		public void SetFocus()
		{
			((GuiVComponent)theTestObject).SetFocus();
		}

		/// <summary>
		/// show the context menu of this guiVComponent
		/// </summary>
		public void ShowContextMenu()
		{
			((GuiVComponent)theTestObject).ShowContextMenu();
		}



		/// <summary>
		/// Returns an array of proxies for the inner object requests or the
		/// object's inner objects. You pass in an inner objects string and all
		/// proxies are run in that context. This is a GuiCollection function exposed
		/// on a GuiVComponent.  Refer to that page for examples.
		/// </summary>
		/// <param name="innerObject">A string defining the query; for example: "GuiGridView:::List()"</param>
		/// <returns>array of proxies for the inner object contexted by the innerObject string</returns>
		/// <seealso cref="Interop.SAPScripting.GuiCollection" />
		/// <seealso cref="Interop.SAPScripting.GuiVComponent" />
		public ProxyTestObject[] DumpState(string innerObject)
		{
			ProxyTestObject [] ret = new ProxyTestObject[0];
			
			// Each element of the returned collection is wrapped by domain.GetProxy on this
			// proxy's channel, in collection order.
			GuiCollection gColl = ((GuiVComponent)theTestObject).DumpState(innerObject);
			ret = new ProxyTestObject[gColl.Length];

			for(int i=0; i<gColl.Length; i++)
			{	
				ret[i] = domain.GetProxy(gColl.ElementAt(i), this.GetChannel());
			}

			return ret;
		}

		/// <summary>
		/// Visualize the build of the inner objects of the control by drawing a border around the inner objects.
		/// </summary>
		/// <param name="on">Boolean defining whether to turn visiualize of inner objects on or off (GUI_ON, GUI_OFF)</param>
		/// <param name="innerObject">An inner objects string (e.g. "GuiGridView:::List()")</param>
		/// <returns>Boolean indicating whether the last visualize was off or on</returns>
		public bool Visualize(bool on, string innerObject)
		{
            return ( ((GuiVComponent)theTestObject).Visualize(on, innerObject) );
		}

		public virtual void SetText(string text)
		{
			// Unlike SetProperty, this checks Changeable before writing and reports a read-only
			// field with a catalog message.
			if(((GuiVComponent)theTestObject).Changeable) 
			{
				((GuiVComponent)theTestObject).Text = text;
			} 
			else 
			{
				throw new UnableToPerformActionException(Message.Fmt("sap.guivcomponent.text.notchangeable"));
			}
		}

		public virtual string GetText()
		{
			return ((GuiVComponent)theTestObject).Text;
		}

		public virtual bool IsChangeable()
		{
			return ((GuiVComponent)theTestObject).Changeable;
		}
	}//end SAPGuiVComponentProxy
}
