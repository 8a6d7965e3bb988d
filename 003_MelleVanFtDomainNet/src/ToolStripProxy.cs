#pragma warning disable 1634, 1691
namespace MelleVan.Ft.Domain.Net {
using System;
using MelleVan.Ft.Domain;
using MelleVan.Ft.Script;
using MelleVan.Ft.Value;
using MelleVan.Ft.Vp;
using MelleVan.Ft.Vp.Impl;
using MelleVan.Ft.Util;
using MelleVan.Ft;
using System.Windows.Forms;
using System.Drawing;
using System.Collections;
using Button = MelleVan.Ft.Script.Button;


/// <summary>
/// ToolStrip proxy
/// </summary>
[ThreadingModelAttribute(MelleVan.Ft.Domain.ThreadingModel.EMULATED)]
public class ToolStripProxy : ControlWithSubobjectsProxy {
	// >> Constants

	/// <summary>
	/// TestData Type : State
	/// </summary>
	protected const string TESTDATA_STATE = "State";

	/// <summary>
	/// Description for the TESTDATA_STATE type.
	/// </summary>
	protected const string TESTDATA_STATE_DESCRIPTION = "net.whidbey.toolstrip.datavp_state";


	private ToolStrip    myTestObject = null;
	protected FtDebug debug = new FtDebug("toolstripproxy");

	// >> Constructors

	/// <summary>
	/// Constructor
	/// </summary>
	/// <param name="domain">Domain instance managing communication</param>
	/// <param name="channel">Channel for communication with driver</param>
	/// <param name="theTestObject">The test object this 'inherits'</param>
	public ToolStripProxy(NetTestDomainImplementation domain, IChannel channel, Object theTestObject) : base(domain, channel, theTestObject) {
		// >> Constructor
		myTestObject = (ToolStrip)theTestObject;
	}

	// >> Method Overrides
	public override String GetDescriptiveName() {
		String rtn = null;
		rtn = myTestObject.Name;
	    if (rtn == null || rtn.Length == 0) {
			rtn = base.GetDescriptiveName();
	    }
	    return ProxyUtilities.GetIdentifier(rtn, 128);
	}

	/// <summary>
	/// Get the object at the given screen point.
	/// </summary>
	/// <param name="pt">screen point</param>
	/// <returns>child object at pt</returns>
	public override Object GetChildAtPoint(Point pt) {
		return base.GetChildAtPoint(pt);
	}

	/// <summary>
	/// Get the role of the object
	/// </summary>
	/// <returns></returns>
	public override String GetRole() {		
		return "ToolBar";
	}	
 
	/// <summary>
	/// Returns the on-screen rectangle coordinates of the test object
	/// managed by this object proxy or empty if there's no screen
	/// rectangle.
	/// </summary>
	public override Rectangle GetScreenRectangle() {
		Rectangle r = base.GetScreenRectangle(); 
		Rectangle r1 = myTestObject.AccessibilityObject.Bounds;
		Accessibility.IAccessible at = myTestObject.AccessibilityObject;
		int x,y,width,height;
		at.accLocation(out x, out y, out width, out height, 0);
		Rectangle r2 = new Rectangle(x,y,width,height);
		if (FtDebug.DEBUG) {
			debug.Debug(String.Format("<BaseRectValue={0}>,<BoundsRectValue={1}>,<accRectValue={2}>", r, r1 , r2));
		}
		// Only the base rectangle is returned; the accessibility bounds and accLocation values are
		// read just to be logged beside it for comparison.
		return r;
	}


	/// <summary>
	/// Get the arguments for drag and drop, in case of any of the items in the scroll arrow or
	/// or the subitems. Basically it augments the getDraggableScreenPoint information or 
	/// the subitemInfo, into the first argument of the drag and drop method call 
	/// to the proxy of this testobject.
	/// </summary>
	/// <param name="action">is the Mouse Drag Down Action by the user</param>
	/// <param name="firstPoint">is the point of the mouse down</param>
	/// <param name="nthPoint">is the last point of the mouse drag or the point of the mouse up</param>
	/// <returns>ArrayList containing Subitem info and specification to be used by drag/drop</returns>
	protected override ArrayList GetScrollBarAndSubitemDragArgs(IMouseActionInfo action, Point firstPoint, Point nthPoint) {
		ArrayList firstMethodArgs = GetScrollBarAndSubitemFirstDragArgs(firstPoint);
		// A drag is recorded through this path only when both the press point and the release
		// point resolve to arguments; otherwise null leaves recording to the caller's default.
		if (firstMethodArgs == null || firstMethodArgs.Count==0) return null ;

		ArrayList secondMethodArgs = GetScrollBarAndSubitemSecondDragArgs(nthPoint);
		if (secondMethodArgs == null || secondMethodArgs.Count==0 ) return null ;

		base.SetCurrentMethod(firstMethodArgs,secondMethodArgs);
		// For a non-drag method the release-point arguments are wrapped in a "getScreenPoint"
		// proxy call and appended as one argument, so playback resolves the end point at run time.
		if (!this.DragMethod && secondMethodArgs!=null) {
			object [] args = new Object[secondMethodArgs.Count];
			for (int i=0;i<secondMethodArgs.Count;i++) {
				args[i] = secondMethodArgs[i];
			}
			action.SetActionMethodSpecification(MelleVan.Ft.Sys.MethodSpecification.ProxyMethod(this,"getScreenPoint", args));
			firstMethodArgs.Add(action.GetActionMethodSpecification());
			return firstMethodArgs;
		}

		// For a drag method the release-point arguments are appended flat after the press-point
		// arguments.
		if (secondMethodArgs!=null && secondMethodArgs.Count > 0) {
			for (int i = 0, n = (secondMethodArgs != null ? secondMethodArgs.Count : 0); i < n; i++) {
				firstMethodArgs.Add(secondMethodArgs[i]);
			}
		}
		if (FtDebug.DEBUG) debug.Verbose("record as simple object based drag");
		return firstMethodArgs;
	}

	/// <summary>
	/// return the client rectangle of the control
	/// </summary>
	/// <returns></returns>
	public override Rectangle GetClientRectangle() {
		if (FtDebug.DEBUG) {
			debug.Debug(String.Format("ClientRectangle for {0}={1}",myTestObject.Name, myTestObject.ClientRectangle));
		}
		return myTestObject.ClientRectangle;
	}

	/// <summary>
	/// Returns the set of mappable children for an object.  Only supports first level
	/// mapping.  This method could be overriden to support deeper levels of mapping.
	/// </summary>
	/// <returns></returns>
	public override ProxyTestObject[] GetMappableChildren() {
		// Stays null when there are no children or none is mappable, so callers must handle a null
		// array as well as a non-empty one.
		ProxyTestObject [] theValue = null;
		ProxyTestObject [] children = GetChildren();
		if (children != null) {
			ArrayList list = new ArrayList(children.Length);
			// Get the mappable subitem children
			for (int i=0;i<children.Length;i++) {
				if (children[i].ShouldBeMapped()) {
					list.Add(children[i]);
				} else {
					// A child that is not mapped itself still contributes its own mappable
					// descendants, which keeps items inside unmapped containers reachable.
					ProxyTestObject [] grandchildren = children[i].GetMappableChildren();
					for (int j=0;grandchildren!=null && j<grandchildren.Length; j++) {
						list.Add(grandchildren[j]);
					}							
				}
			}
	
			if (list.Count > 0) {
				theValue = new ProxyTestObject[list.Count];
				if (!ShouldBeMapped()) {
					// This should never be the case; because we have children, we should be
					// mappable
					for (int i=0;i<list.Count;i++) {
						theValue[i] = (ProxyTestObject)list[i];
					}
				} else {
					// If we are mappable, we need to calculate class indices
					if (FtDebug.DEBUG) debug.Debug("Calculating the class indices");
					// Each class name gets indices 0, 1, 2 in list order; for example two buttons
					// and a label become button 0, label 0, button 1. Reordering items changes
					// these indices.
					Hashtable classToCountHash = new Hashtable();
					for (int i=0;i<list.Count;i++) {
						theValue[i] = (ProxyTestObject)list[i];
						// We should NOT put descriptdobject ID's in the hash table.
						if (!(theValue[i] is DescribedObjectReference)) {
							String className = theValue[i].GetObjectClassName();
							if (classToCountHash.Contains(className)) {
								classToCountHash[className] = new RecognitionIndex(((RecognitionIndex)classToCountHash[className]).GetRecognitionIndex()+1);
							} else {
								classToCountHash[className] = new RecognitionIndex(0);
							}
							theValue[i].AddRecognitionProperty(".classIndex",classToCountHash[className],
								50);
						}
					}
				}
			}
		}
		return theValue;
	}

	/// <summary>
	/// Get the children for this object - the proxies of the tool strip items
	/// followed by the children returned by the base class
	/// </summary>
	/// <returns>children proxies</returns>
	public override ProxyTestObject[] GetChildren() {
		// Item proxies come first, in Items order, followed by the base children; mapping order
		// and class indices depend on this order.
		ToolStripItemCollection items = myTestObject.Items;
		ArrayList list = new ArrayList(items.Count);
		for (int i=0;i<items.Count;i++) {
			list.Add(domain.GetProxy(items[i], channel));
		}
		ProxyTestObject [] baseChildren = base.GetChildren();
		if (baseChildren != null && baseChildren.Length > 0) list.AddRange(baseChildren);
		ProxyTestObject [] children = new ProxyTestObject[list.Count];
		for (int i=0;i<list.Count;i++) {
			children[i] = (ProxyTestObject)list[i];
		}
		return children;
	}

	/// <summary>
	/// Returns the screen rectangle of the subitem clipped to the visible area of the control
	/// </summary>
	/// <param name="info">subitem info</param>
	/// <returns>clipped screen rectangle of the subitem</returns>
	public virtual Rectangle GetClippedSubitemRect(SubitemInfo info) {
		Rectangle rect = GetSubitemRect(info);
		ToolStripSubItemInfo tsInfo = (ToolStripSubItemInfo)info;
		Rectangle screenRect;
		if (FtDebug.DEBUG) {
			debug.Verbose("GetClippedSubitemRect: " + info + "  -  " + rect);
		}
		// Client subitems are clipped to the client area before moving to screen coordinates;
		// other subitems are offset by the screen rectangle origin instead.
		if (info.IsClientSubitem()) {
			if (FtDebug.DEBUG) debug.Verbose("GetClippedSubitemRect - clip ClientArea");
			rect.Intersect(GetClientRectangle());
			rect = RectangleToScreen(rect);
		} else {
			screenRect = GetScreenRectangle();
			rect.X += screenRect.X;
			rect.Y += screenRect.Y;
		}
		rect.Intersect(GetClippedScreenRectangle());
		// A zero width or height after clipping means the subitem is off screen, and NullRectangle
		// is returned so callers can test for it.
		if (rect.Height == 0 || rect.Width == 0) rect = NullRectangle;
		return rect;
	}

	/// <summary>
	/// Clicks the given subitem of the tool strip
	/// </summary>
	public override void Click(MouseModifiers modifiers, Subitem subitem, bool needComeback) {
		GetObjectReadyForAction();
		SubitemInfo info = FindSubitem(subitem);
		if (info == null) throw new SubitemNotFoundException(subitem);
		ToolStripSubItemInfo tsInfo = (ToolStripSubItemInfo)info;
		// A subitem already clicked while its menu path was opened in FindSubitem is not clicked a
		// second time.
		if (tsInfo.SubItemHandled) return;
		Rectangle rect;
		// An overflow button with no drop-down items gets an empty rectangle so the click becomes
		// a silent no-op instead of an error.
		if (subitem is Location && ((Location)subitem).GetLocation() == "OVERFLOWBUTTON" && !myTestObject.OverflowButton.HasDropDownItems) rect = Rectangle.Empty;
		else rect = GetClippedSubitemRect(info);
		if (FtDebug.DEBUG) {
			debug.Debug(String.Format("subitem {0} mytestobject.bounds {1} subitemrectb4 {2} aubitemrectafter {3} mytestobject  {4}", subitem, myTestObject.Bounds, info.GetSubitemRect(), rect, myTestObject));
		}
		// The no-op cases are the empty overflow button and separators; any other subitem with no
		// visible area throws.
		if (rect.Width != 0 && rect.Height != 0) {
			Point point = FindSubitemPoint(info, rect);
			BaseChannelScreen.NClick(1, modifiers, point, needComeback);
		} else if (!(subitem is Location && ((Location)subitem).GetLocation() == "OVERFLOWBUTTON" && !myTestObject.OverflowButton.HasDropDownItems)
			&& !(subitem is Separator)) {
			throw new UnableToPerformActionException("No point found for subobject");
		}
	}
 
    /// <summary>
    /// Get the rectangle of the subitem, relative to the tool strip
    /// </summary>
    /// <returns>rectangle of the subitem</returns>
	public override System.Drawing.Rectangle GetSubitemRect(SubitemInfo subitemInfo) {
    Rectangle rect = subitemInfo.GetSubitemRect();
    // A rectangle cached in the info takes priority; it is recomputed from the item only when the
    // cache is empty.
    if (rect!=System.Drawing.Rectangle.Empty) return rect;

		if (subitemInfo is ToolStripSubItemInfo) {
			ToolStripSubItemInfo tsInfo = (ToolStripSubItemInfo)subitemInfo;
			System.ComponentModel.Component component = tsInfo.GetNetControl();
			if (component != null) {
				if (component is ToolStripItem) {
				rect = GetItemRect((ToolStripItem)component, myTestObject);
				}				
			}
		} else {
			rect = base.GetSubitemRect(subitemInfo);
		}
		return rect;
	}

	/// <summary>
	/// Walks up through drop-down owners levelUpCount times; once a non-drop-down strip is reached,
	/// it stays there for the remaining iterations.
	/// </summary>
	protected System.Windows.Forms.ToolStrip getOwnerAtLevel(int levelUpCount) {
		ToolStrip parent = myTestObject;
		for (int i=0; i<levelUpCount;i++) {
			// OwnerItem must be set for every drop-down crossed, or this dereference throws.
			if (parent is ToolStripDropDown) {
			if (FtDebug.DEBUG) {
				debug.Debug(String.Format("OwnerAtLevel {0} is ToolStripDropDown, and it is={1}", i, GetObjectName(parent)));
			}
			// Go for the parent of the previous dropdown. What is the oWnerItem?
				parent = ((ToolStripDropDown)parent).OwnerItem.GetCurrentParent();
			} else {
			if (FtDebug.DEBUG) {
				debug.Debug(String.Format("OwnerAtLevel {0} is not ToolStripDropDown, but it is={1} of type ={2}", levelUpCount, GetObjectName(parent), parent.GetType().Name));
			}
			}
		}
		return parent;
	}

	protected virtual System.Windows.Forms.ToolStrip getChildAtLevel(int levelDownCount) {
	
		ToolStrip parent = myTestObject;		
		for (int i=0; i<levelDownCount;i++) {
			if (parent is ToolStripDropDown) {
			if (FtDebug.DEBUG) {
				debug.Debug(String.Format("ChildAtLevel {0} is ToolStripDropDown, and it is={1}", i, GetObjectName(parent)));
			}
			// Go for the parent of the previous dropdown. What is the oWnerItem?
				parent = ((ToolStripDropDown)parent).OwnerItem.GetCurrentParent();
			}
		}

		return parent;
	}

	protected virtual SubitemInfo FindSubitem_New(Subitem subitem) {
	// if it finds the menudropdownitems , this function will make sure to open it such that the child can be found
		System.Drawing.Rectangle rect = System.Drawing.Rectangle.Empty ;
		System.Windows.Forms.ToolStripItem item = null;
		ToolStripSubItemInfo subitemInfo = new ToolStripSubItemInfo();
		return null;
	}

	protected override SubitemInfo FindSubitem(Subitem subitem) {
		// if it finds the menudropdownitems , this function will make sure to open it such that the child can be found
		if (FtDebug.DEBUG) {
			debug.Debug(String.Format("Entered {1}.GetSubItemRect with item={0}", subitem, GetObjectName()));
			PrintObjectItems(myTestObject);
		}
		System.Drawing.Rectangle rect = System.Drawing.Rectangle.Empty ;
		System.Windows.Forms.ToolStripItem item = null;
		ToolStripSubItemInfo subitemInfo = new ToolStripSubItemInfo();

		// A List holds the menu path from the top-level item down to the target, one element per
		// level.
		if (subitem is List) { 
			List subitems = (List)subitem;			
			// Start from the top-most parent - the count should give the tree-depth
			int subitemsCount = subitems.GetSubitemCount();
			if (subitemsCount>0) {
				 Subitem[] children = subitems.GetSubitems();
				ToolStripItem lastItem = null;			
				ToolStrip ownerStrip = myTestObject;				
				// Get the last ToolStripItem child through recursion				
				for (int i=0;i<subitemsCount;i++) {
					 Subitem currentSubitem = children[i];			
					// fist lets get the child ToolStripItem through recursion 			
					lastItem = FindToolStripItem(currentSubitem, ownerStrip);
					if( lastItem == null) {
						break;
					}
				
					if (FtDebug.DEBUG) {
						debug.Debug(String.Format("item={0} , visible ={1}", currentSubitem, lastItem.Visible));
					}
					System.Drawing.Rectangle currentRect = GetItemRect(lastItem, ownerStrip);
					if (FtDebug.DEBUG) {
						debug.Debug(String.Format("item={0} , visible ={1}", currentSubitem, lastItem.Visible));
					}
					if (i == 0) {
						// Only the top-level item can sit on this strip's overflow, so the
						// overflow check runs at the first level only.
						CheckOverFlow(lastItem,subitem);
					}
					// To have a visible set , we need to ensure that the parent is expanded
					if( i== subitemsCount-1) {
						// The last item is clicked through the proxy of the strip that currently
						// holds it, which may be a drop-down rather than this strip.
						ownerStrip = lastItem.GetCurrentParent();
						ToolStripProxy ownerProxy = (ToolStripProxy)domain.GetProxy(ownerStrip, channel);
						if (FtDebug.DEBUG) {
							debug.Debug(String.Format("Click called at {0} for subitem <{1}> ", GetObjectName(ownerStrip), currentSubitem));
						}
						ownerProxy.Click(currentSubitem);
						if (FtDebug.DEBUG) {
							debug.Debug(String.Format("Rect returned for<{0}> with itemRect={1} ", lastItem.Text, currentRect));
						}
						rect = currentRect;
						item = lastItem;
						// Marking the info handled stops Click from clicking the target a second
						// time.
						subitemInfo.SubItemHandled = true;
					}
					else {
						if (lastItem is ToolStripDropDownItem) {
						// Overflow is a special case because we dont know if it will get 
						// included in the next subitems list. This helps to work even if it is 
						// not a part of the subitemlist
							if( (lastItem is ToolStripOverflowButton) && !myTestObject.OverflowButton.HasDropDownItems ) {
								// Just ignore
							} else {
								// An intermediate drop-down that did not open makes the lookup
								// leave through a channel switch; the runnable clicks the item's
								// centre and then reports it as not found.
								if (!((ToolStripDropDownItem)lastItem).DropDown.Visible) {
									
									System.Drawing.Rectangle itemRect = lastItem.GetCurrentParent().RectangleToScreen(lastItem.Bounds);
									if (FtDebug.DEBUG) {
										debug.Debug(String.Format("throw subitem not found exception for subitem={0},toolstripItem={1} and screenRect ={2}", subitem, GetObjectName(lastItem), itemRect));
									}
									// Could not clear all messages properly. Bail out
									throw new ChannelSwitchException(new SubItemNotFoundRunnable(subitem, itemRect));								
								}
								// The overflow button is not followed into its drop-down; the next
								// level is looked up again in the current strip.
								if (lastItem is ToolStripDropDownItem && !(lastItem is ToolStripOverflowButton) ) 
									ownerStrip = ((ToolStripDropDownItem)lastItem).DropDown;
							}
						}						
					}				
				} // for				
			}
		} else if (subitem is Button) {
			
			Button btnSubitem = (Button)subitem;
			Subitem innerSubitem = btnSubitem.GetSubitem();
			if(innerSubitem is Index) {
				Index indexSubitem = (Index)btnSubitem.GetSubitem();
				item = FindToolStripItem(indexSubitem, myTestObject);
				item = FindToolStripItem(indexSubitem, myTestObject);
			} else {
				Text textSubitem = (Text)btnSubitem.GetSubitem();
				item = FindToolStripItem(textSubitem, myTestObject);
				item = FindToolStripItem(textSubitem, myTestObject);
			}
			CheckOverFlow(item, subitem);
			subitemInfo.SubItemHandled = item.IsOnOverflow;
			rect = GetItemRect(item, myTestObject);
		} else if (subitem is Text) {
			item = FindToolStripItem(subitem, myTestObject);
			CheckOverFlow(item, subitem);
			subitemInfo.SubItemHandled = item.IsOnOverflow;
			rect = GetItemRect(item, myTestObject);
		} else if (subitem is Separator) {
			item = FindToolStripItem(subitem, myTestObject);
			CheckOverFlow(item, subitem);
			subitemInfo.SubItemHandled = item.IsOnOverflow;
			rect = GetItemRect(item, myTestObject);
		} else if (subitem is Location && ((Location)subitem).GetLocation() == "OVERFLOWBUTTON") {
			item = myTestObject.OverflowButton;
			// The rectangle is client-relative to this strip and empty when the overflow holds no
			// items, which Click treats as a no-op.
			if (myTestObject.OverflowButton.HasDropDownItems) rect = myTestObject.RectangleToClient(item.AccessibilityObject.Bounds);
			else rect = System.Drawing.Rectangle.Empty;
		} else if (subitem is Location && ((Location)subitem).GetLocation() == "TOOLSTRIPGRIP") {
			item = myTestObject.OverflowButton;
			rect = myTestObject.GripRectangle;
		} else if (subitem is Index) {
			Index indexSubitem = (Index)subitem;
			int idx = indexSubitem.GetIndex();
			// An index of -1 stands for the overflow button.
			if (idx ==-1) {
				item = myTestObject.OverflowButton;
				rect = myTestObject.RectangleToClient(item.AccessibilityObject.Bounds);
			} else {
				// An index past the end throws InvalidSubitemException rather than yielding an
				// empty rectangle.
				if (myTestObject.Items.Count > idx) {
					item = myTestObject.Items[idx];
					rect = GetItemRect(item, myTestObject);
				} else 
					throw new InvalidSubitemException(subitem.ToString());
			}
		}
		else rect = base.GetSubitemRect(subitem);
		subitemInfo.SetNetControl(item);
		subitemInfo.SetSubitemRect(rect);
		return subitemInfo;
	}

	public void CheckOverFlow(ToolStripItem toolStripItem, Subitem subitem) {
		// A subitem that matched no item of the strip is reported as not found.
		if (toolStripItem == null) throw new SubitemNotFoundException(subitem);
		System.Windows.Forms.ToolStrip parent = myTestObject;
		// For an item on the overflow, the overflow drop-down is opened and the item is clicked
		// through the proxy of its current parent, which is the overflow drop-down.
		if(toolStripItem.IsOnOverflow) {
		// Overflow is a special case because we dont know if it will get 
		// included in the next subitems list. This helps to work even if it is 
		// not a part of the subitemlist
			if( (toolStripItem is ToolStripOverflowButton) && !myTestObject.OverflowButton.HasDropDownItems ) {
				// Just ignore
			} else {									
				System.Drawing.Rectangle itemRect = toolStripItem.GetCurrentParent().RectangleToScreen(toolStripItem.Bounds);
				if (FtDebug.DEBUG) {
					debug.Debug(String.Format("throw subitem not found exception for subitem={0},toolstripItem={1} and screenRect ={2}", subitem, GetObjectName(toolStripItem), itemRect));
				}
				// Click on the arrow of the parent ToolStripOverflow
				myTestObject.OverflowButton.ShowDropDown();
				parent  =toolStripItem.GetCurrentParent();
				ToolStripProxy parentProxy = (ToolStripProxy)domain.GetProxy(parent, channel);
				// Click on the arrow
				parentProxy.Click(subitem);				
			}
		}
	}

	protected SubitemInfo FindSubitem_old(Subitem subitem) {
	// if it finds the menudropdownitems , this function will make sure to open it such that the child can be found
		if (FtDebug.DEBUG) {
			debug.Debug(String.Format("Entered {1}.GetSubItemRect with item={0}", subitem, GetObjectName()));
			PrintObjectItems(myTestObject);
		}
		System.Drawing.Rectangle rect = System.Drawing.Rectangle.Empty ;
		System.Windows.Forms.ToolStripItem item = null;
		ToolStripSubItemInfo subitemInfo = new ToolStripSubItemInfo();

		if (subitem is List) { 
			List subitems = (List)subitem;			
			// Start from the top-most parent - the count should give the tree-depth
			int subitemsCount = subitems.GetSubitemCount();
			if (subitemsCount>0) {
				 Subitem[] children = subitems.GetSubitems();
				ToolStripItem lastItem = null;			
				ToolStrip parent = null;				
				// Get the last ToolStripItem child through recursion				
				for (int i=0;i<subitemsCount;i++) {
					 Subitem currentSubitem = children[i];			
					// fist lets get the child ToolStripItem through recursion 			
					parent = getOwnerAtLevel(subitemsCount-1-i);
					lastItem = FindToolStripItem(currentSubitem, parent);
					if( lastItem == null) {
						break;
					}
				
					if (FtDebug.DEBUG) {
						debug.Debug(String.Format("item={0} , visible ={1}", currentSubitem, lastItem.Visible));
					}
					System.Drawing.Rectangle currentRect = GetItemRect(lastItem, parent);
					if (FtDebug.DEBUG) {
						debug.Debug(String.Format("item={0} , visible ={1}", currentSubitem, lastItem.Visible));
					}
					// To have a visible set , we need to ensure that the parent is expanded
					if( i== subitemsCount-1) {
						if (FtDebug.DEBUG) {
							debug.Debug(String.Format("Rect returned for<{0}> with itemRect={1} ", lastItem.Text, currentRect));
						}
						rect = currentRect;
						item = lastItem;
					}
					else {
						if(!lastItem.Visible) {
							// The child may not be visible. Controlproxy Click expects the full
							// path from owner to subitem, yet here we have a situation where
							// the parent is NOT visible

							ToolStripProxy parentProxy = (ToolStripProxy)domain.GetProxy(parent, channel);
							if (FtDebug.DEBUG) {
								debug.Debug(String.Format("Click called at {0} for subitem <{1}> ", GetObjectName(parent), currentSubitem));
							}
							parentProxy.Click(currentSubitem);
						} else {
							if (lastItem is ToolStripDropDownItem) parent = ((ToolStripDropDownItem)lastItem).DropDown;
							else parent = lastItem.GetCurrentParent();
						}						
					}				
				} // for				
			}
		} else if (subitem is Button) {
			Button btnSubitem = (Button)subitem;
			Text textSubitem = (Text)btnSubitem.GetSubitem();
			string text = textSubitem.GetText();
			item = FindToolStripItem(textSubitem, myTestObject);
			rect = GetItemRect(item, myTestObject);			
		} else if (subitem is Text) {
			item = FindToolStripItem(subitem, myTestObject);
			rect = GetItemRect(item, myTestObject);
		} else if (subitem is Separator) {
		} else if (subitem is Index) {
			Index indexSubitem = (Index)subitem;
			if (myTestObject.Items.Count > indexSubitem.GetIndex()) {
				item = myTestObject.Items[indexSubitem.GetIndex()];
				rect = GetItemRect(item, myTestObject);				
			}
		}
		else rect = base.GetSubitemRect(subitem);
		subitemInfo.SetNetControl(item);
		subitemInfo.SetSubitemRect(rect);
		return subitemInfo;
	}

	protected string GetItemText(ToolStripItem item) {
		// The overflow button is always named "overflow", matching the text FindToolStripItem
		// checks for.
		if (item is ToolStripOverflowButton) return "overflow";
		string objText = item.Text;
		// Get text equal to item.Text
			
		return GetItemText(objText);
	}

	private string GetItemText(string obj) {
		string theValue = string.Empty;
		if (obj != null && obj.Length > 0) {
			theValue = obj;
			int index = GetMnemonicIndex(theValue);
			// Only the first '&' is removed; for example "&File" becomes "File". GetMnemonicIndex
			// returns a one-based position, so 0 means none.
			if (index > 0) {
				theValue = theValue.Remove(index - 1, 1);
			}

			index = GetAcceleratorIndex(theValue);
			// Text from the first tab on is cut off; for example "Open\tCtrl+O" becomes "Open".
			if (index > 0) {
				theValue = theValue.Substring(0, index - 1);
			}
		}
		return theValue;
	}

	private int GetMnemonicIndex(string str) {
		int result = -1;
		if (!str.Equals(String.Empty)) {
			result = str.IndexOf("&") + 1;
		}
		return result;
	}

	private int GetAcceleratorIndex(string str) {
		int result = - 1;
		if (!str.Equals(String.Empty)) {
			result = str.IndexOf("\t") + 1;
		}
		return result;
	}

	/// <summary>
	/// Return the rect for the given ToolStripItem.
	/// it returns the location of the item relative to the given ToolStrip.
	/// </summary>
	/// <param name="toolStripItem"></param>
	/// <param name="parent"></param>
	/// <returns></returns>
	protected Rectangle GetItemRect(ToolStripItem toolStripItem, ToolStrip parent) {
		// Uses the accessibility bounds, not item.Bounds, converted into the given strip's client
		// coordinates.
		Rectangle itemRectFinal = parent.RectangleToClient(toolStripItem.AccessibilityObject.Bounds);
		/* Some weird behaviour noticed from framework can be see from the debug statements
		 * It seems like item.Bounds is not set till the control becomes visible, but it
		 * does have the AccessibilityObject.Bounds set in the treeview since (it should
		 * have got it from GetItemRect method itself). Could be a Bug in .NET framework.
		 */		
		if (FtDebug.DEBUG) {
			debug.Debug(String.Format("GetItemRect({0})={1} wheras bounds ={2} and accbounds={3}", GetObjectName(toolStripItem), itemRectFinal, toolStripItem.Bounds, toolStripItem.AccessibilityObject.Bounds));
		}				
		return itemRectFinal;
	}
	
	/// <summary>
	/// This function returns the rectangle of the item with is of the given item type and the given 
	/// itemText, from inside the menu bar.
	/// It returns empty rect if there is no matching tool strip item found for the given
	/// parameters.
	/// </summary>
	/// <param name="itemType"></param>
	/// <param name="itemText"></param>
	/// <returns></returns>
	private Rectangle GetItemRect(Type itemType, string itemText) {
		Rectangle itemRect = Rectangle.Empty;
		for (int index = 0; index < myTestObject.Items.Count; index++) {
			ToolStripItem tsi = myTestObject.Items[index];
			if (tsi.GetType().Name.Equals(itemType.Name)) {
				if (GetItemText(tsi).Equals(itemText)) {
					itemRect = GetItemRect(tsi, myTestObject);
					break;
				}
			}
		}
		return itemRect;
	}
	
	/// <summary>
	/// This function returns the rectangle of the item with the given 
	/// itemText, from inside the menu bar.
	/// It returns empty rect if there is no matching tool strip item found for the given
	/// parameters.
	/// </summary>
	/// <param name="itemText"></param>
	/// <returns></returns>
	private Rectangle GetItemRect(string itemText) {
		Rectangle itemRect = Rectangle.Empty;
		for (int index = 0; index < myTestObject.Items.Count; index++) {
			ToolStripItem tsi = myTestObject.Items[index];
			if (GetItemText(tsi).Equals(itemText)) {
				itemRect = GetItemRect(tsi, myTestObject);
				break;
			}
		}
		return itemRect;
	}

	/// <summary>
	/// This function returns the ToolStripItem of the given item type and the given itemText, 
	/// from inside the menu bar.
	/// returns null if there is no matching tool strip item found for the given parameters.	
	/// </summary>
	/// <param name="itemType"></param>
	/// <param name="itemText"></param>
	/// <returns></returns>
	private ToolStripItem GetToolStripItem(Type itemType, string itemText) {
		ToolStripItem toolStripItem = null;
		for (int index = 0; index < myTestObject.Items.Count; index++) {
			if (myTestObject.Items[index].GetType().Name.Equals(itemType.Name)) {
				if (GetItemText(myTestObject.Items[index]).Equals(itemText)) {
					toolStripItem = myTestObject.Items[index];
					break;
				}
			}
		}
		return toolStripItem;	
	}

	protected ToolStripItem FindToolStripItem_New(Subitem subitem, ToolStrip parent) {
		ToolStripItem item = null;
		string parentName;		
		if (FtDebug.DEBUG) {
			parentName =(parent==null) ? GetObjectName() : GetObjectName(parent);
			debug.Debug(String.Format("Find ToolStrip Item for subitem={0} inside {1}, type ={2}", 
			subitem, parentName, parent.GetType().Name));
			PrintObjectItems(parent);
		}
		ToolStripItemCollection list=null;
		if (parent != null) {
			list = parent.Items;
			if (subitem is Text) {
				string text = ((Text)subitem).GetText();
				for (int index = 0; index < list.Count; index++) {
					if (text.Equals(GetItemText(list[index]))) {
						item = list[index];
						break;
					}
				}	// for			
			} else if (subitem is Button) {
				Button btnSubItem = (Button)subitem;
				string name = btnSubItem.GetName();
			} else if (subitem is Index) {
			} else throw new UnsupportedSubitemException("Not supported :" + subitem);
		}
		if (FtDebug.DEBUG) debug.Debug(String.Format("ToolStrpitem found ={0}", GetObjectName(item)));
		return item;
	}

	/// <summary>
	/// This function returns the ToolStripMenuItem of the given level in the
	/// given  menu
	/// returns null if there is no matching tool strip item found for the given parameters.	
	/// </summary>
	/// <param name="subitem"></param>
	/// <param name="parent"></param>
	/// <returns></returns>
	protected ToolStripItem FindToolStripItem(Subitem subitem, ToolStrip parent) {
	
	// Depending on the subitem type, either do recursion or get the toolstripitem collection to find the
	// the resulting item. parent could be a DropDown base or the TooStrip itself. One exception is Overflow button
	// the toolStripItem for overlown may  or may not be in the collection ,we should also check if it is a ToolStripOverflow
	//button and call back

		ToolStripItem item = null;
		string parentName;
		
		if (FtDebug.DEBUG) {
			parentName =(parent==null) ? GetObjectName() : GetObjectName(parent);
			debug.Debug(String.Format("Find ToolStrip Item for subitem={0} inside {1}, type ={2}", 
			subitem, parentName, parent.GetType().Name));
			PrintObjectItems(parent);
		}

		ToolStripItemCollection list=null;
		
		if (parent != null) {
			list = parent.Items;
			
			if (subitem is Text) {
			
				string text = ((Text)subitem).GetText();
				// The text "overflow" selects the strip's overflow button even when it is not in
				// Items.
				if(text.Equals("overflow")) {
					item = parent.OverflowButton;
				} else {
				
				for (int index = 0; index < list.Count; index++) {
					if (text.Equals(GetItemText(list[index]))) {
						item = list[index];
						break;
					}
				}	// for
				}
			
			} else if (subitem is Separator) {
				// Separators are counted from 1; for example Separator(2) is the second separator
				// in Items. No match leaves the result null.
				int count = ((Separator)subitem).GetSeparator();
				int sepCount = 0;
				for (int index = 0; index < list.Count; index++) {
					ToolStripItem tsi = list[index];
					if (tsi.GetType().Name.Equals("ToolStripSeparator")) sepCount++;
					if (sepCount == count) {
						item = list[index];
						break;
					}
				}	
			
			} else if (subitem is Index) {			
				int idx = ((Index)subitem).GetIndex();
				// Index access is unchecked, so an index out of range throws from the collection.
				item = list[idx];
			} else throw new UnsupportedSubitemException("Not supported :" + subitem);
		}
		if (FtDebug.DEBUG) debug.Debug(String.Format("ToolStrpitem found ={0}", GetObjectName(item)));
		return item;
	}

	/// <summary>
	/// Returns Title of this ToolStripItem. If title is null, it will return empty string
	/// </summary>
	/// <returns>A title for this ToolStripItem. Empty string if title is Null. (Never returns null).</returns>
	protected string GetObjectName() {
		string objName = "object is null";
		if(myTestObject != null)
		{
			if(myTestObject.Name != null)
			{
				if(myTestObject.Name.Trim().Length > 0)	objName = myTestObject.Name;
				else	objName = "Name is empty";

			}
			else	objName = "Name is null";
		}
		return objName;
	}

	protected string GetObjectName(ToolStrip item) {
		string objName = "object is null";
		if(item != null)
		{
			if(item.Name != null)
			{
				if(item.Name.Trim().Length > 0)	objName = item.Name;
				else	objName = "Name is empty";
				
			}
			else	objName = "Name is null";
		}
		return objName;
	}

	protected string GetObjectName(ToolStripItem item) {
		string objName = "object is null";
		if(item != null)
		{
			if(item.Text != null)
			{
				if(item.Text.Trim().Length > 0)	objName = item.Text;
				else	objName = "Text is empty";
				
			}
			else	objName = "Text is null";
		}
		return objName;
	}

	protected void PrintObjectItems(ToolStrip parent) {
		if (parent != null) {
			if (parent.Items.Count == 0) debug.Debug("No items");
			
			for (int i=0;i < parent.Items.Count; i++)
				debug.Debug(String.Format("Type={0},Name={1},Text={2}", 
					parent.Items[i].GetType().Name, parent.Items[i].Name, GetObjectName(parent.Items[i])));
		}
	}

	public override Hashtable GetTestDataTypes() {
		Hashtable testDataTypes = new MelleVan.Ft.Sys.HashtableEx();
		testDataTypes.Add(TESTDATA_STATE, TESTDATA_STATE_DESCRIPTION);
		return testDataTypes;
	}
	
	public override ITestData GetTestData(String testDataType) {
		ITestData result = null;
		bool rowKeysSet = false, colKeysSet = false;
		// Column 0 (text) is the row key; row 1 is the column-key choice.
		int[] dataKeyCols = new int[] {0}, dataKeyRows = new int[] {1};
		switch(testDataType) {

			/*
			 * Smart Compare State.
			 */
			case TESTDATA_STATE: {
				TestDataTable td = new TestDataTable("ToolBarButton State", TESTDATA_STATE, TESTDATA_STATE);
				
				// Each header's name becomes the column title; the enum values give the column
				// positions 0 to 4.
				td.SetColumnHeader(0, header.Text.ToString());
				td.SetColumnHeader(1, header.ToolTipText.ToString());
				td.SetColumnHeader(2, header.Enabled.ToString());
				td.SetColumnHeader(3, header.Pushed.ToString());
				td.SetColumnHeader(4, header.Visible.ToString());
			
				int rowCount = -1;

				for (int i = 0, n = myTestObject.Items.Count; i < n; i++) {
					ToolStripItem tsi = myTestObject.Items[i];

					// Separators add no row, so row numbers do not match Items indices once any
					// separator is present.
					if (!tsi.GetType().Name.Equals("ToolStripSeparator")) {
						rowCount++;
						object[] row = new object[5];

						row[0] = GetItemText(tsi.Text);
						// Set for the first non-separator item, so any strip with such an item
						// uses column 0 as its key.
						rowKeysSet = true;
						if (tsi.ToolTipText != null && tsi.ToolTipText.Length != 0) {
							row[1] = tsi.ToolTipText;
						} else {
							row[1] = String.Empty;
						}
						if (!rowKeysSet  && myTestObject.ShowItemToolTips) colKeysSet = true;
						row[2] = tsi.Enabled;
						row[3] = tsi.Pressed;
						row[4] = tsi.Visible;
									
						
						td.Add(row);
					}			
				}

				if (rowKeysSet) td.SetKeyColumns(dataKeyCols);
				else if (colKeysSet) td.SetKeyColumns(dataKeyRows);

				// rowCount is the last row index, so this loop includes it; with three rows it
				// adds regions 0, 1 and 2.
				for (int i = 0; i <= rowCount; i++) {
					td.AddComparisonRegion(TestDataTableRegion.Row(new Row(i)));	
				}
		
				td.SetCompareBothByLeftRegions(true);
				
				result = td;
				break;
			}

			default: {
				result = base.GetTestData(testDataType);
				break;
			}
		}

		return result;
	}

	protected virtual ProxyTestObject GetToolStripParent() {
		return this;
	}

	protected override void ProcessPreDownMouseEvent(IMouseActionInfo action) {
		IMouseEventInfo mouseDownEvent = action.GetEventInfo(0);
		int numEvents = action.GetEventCount();
		IMouseEventInfo mouseUpOrDragEvent = action.GetEventInfo(numEvents-1);
		Point p = new Point(mouseDownEvent.GetX(), mouseDownEvent.GetY());
		clickArgs = GetActionArgs(p);
		SetRecordCache(clickArgs, p);
		currentMethod = "click";
		preDownState = GetScriptCommandFlags();
		ToolStripProxy parent = ((ToolStripProxy)GetToolStripParent());
		// The click is recorded against GetToolStripParent's proxy, so a subclass can route it to
		// another strip.
		parent.SetMethodSpecification( action, currentMethod, SetClickArgs(mouseUpOrDragEvent.GetModifiers()), preDownState);
	}

	protected override ArrayList GetActionArgs( Point point ) {
		ArrayList args = new ArrayList();
		Subitem subitem = GetSubitemAtPoint( point ) ;
		Point thePoint = myTestObject.PointToClient(point);
		ToolStripItem toolStripItem = myTestObject.GetItemAt(thePoint);
		if ( subitem !=null ) {
			// For a split button the offset inside the button is also recorded, so playback can
			// hit the same part of the button, arrow or main part.
			if ( toolStripItem is ToolStripSplitButton ) {
				args.Add( subitem );
				Rectangle bounds = myTestObject.RectangleToClient(toolStripItem.AccessibilityObject.Bounds);
				args.Add(new Point(thePoint.X-bounds.Left, thePoint.Y-bounds.Top));						
			} else
				args.Add( subitem );
		} else
		args = base.GetActionArgs(point);
		return args;
	}

	public virtual Subitem GetSubitemAtPoint( Point point ) {
		Point thePoint = myTestObject.PointToClient(point);
		ToolStripItem toolStripItem = myTestObject.GetItemAt(thePoint);
		Subitem subitem = null;
		if (toolStripItem != null) subitem = GetSubItemForToolStripItem(toolStripItem);
		return subitem;
	}

	protected virtual Subitem GetSubItemForToolStripItem(ToolStripItem toolStripItem) {
		Subitem subitem = null;
		if (toolStripItem != null) {
			int idx = myTestObject.Items.IndexOf(toolStripItem);
			Subitem lastSubitem;
			Type itemType = toolStripItem.GetType();
			// Items with visible text are identified by their cleaned text and all others by their
			// index in Items.
			if (toolStripItem.Text != null && toolStripItem.Text.Trim().Length > 0)
				lastSubitem = new Text( GetItemText(toolStripItem));
			else lastSubitem = new Index(idx);

			String location;
			// Special cse for overflow and grip
			if(toolStripItem is ToolStripOverflowButton)
			{
				location = "OVERFLOWBUTTON";
				subitem = new Location(location);
				
			}
			else if (toolStripItem.GetType().Name.Equals("ToolStripGrip"))
			{
				location = "TOOLSTRIPGRIP";
				subitem = new Location(location);
				
			} else if (toolStripItem is ToolStripSplitButton) {
				subitem = lastSubitem;				
			} else if (toolStripItem is ToolStripDropDownItem) {
				subitem = lastSubitem;
			} else if (toolStripItem is ToolStripComboBox) {
				subitem = lastSubitem;
			} else if (toolStripItem is ToolStripLabel) {
				subitem = lastSubitem;
			} else if (toolStripItem is ToolStripSeparator) {
				// this may not be perfect, but not bad approx			
				int count = 1;
				for (int i=0; i < idx; i++) {
					ToolStripItem it = myTestObject.Items[i];
					if (it.GetType().Name.Equals("ToolStripSeparator")) count++;
				}
				subitem = new Separator(count);
			} else if (toolStripItem is ToolStripButton) {
				subitem = new Button(lastSubitem);
			} else if (toolStripItem is ToolStripTextBox ) {
				subitem = lastSubitem;
			} else if (toolStripItem is ToolStripProgressBar || toolStripItem is ToolStripControlHost) {
				// We dont support these since we cannot take
				// actions on them
				subitem = lastSubitem;
			}
		}
		return subitem;
	}

	protected internal class SubItemNotFoundRunnable : ChannelRunnable {
		private static MelleVan.Ft.Util.FtDebug debugChannel =  new MelleVan.Ft.Util.FtDebug("channel");
		private static MelleVan.Ft.Util.FtDebug debugProxy = new MelleVan.Ft.Util.FtDebug("proxy");

		private MelleVan.Ft.Script.Subitem subitem;
		private Rectangle itemRect;
	
		public SubItemNotFoundRunnable(MelleVan.Ft.Script.Subitem subitem, Rectangle itemRect) : base() {
			this.subitem = subitem;
			this.itemRect = itemRect;
		}
	
		public override object Send() {

			if (FtDebug.DEBUG) {
			debugChannel.Debug("TrackBar proxy running PostActionRequest: SetPositionRunnable");
			debugProxy.Debug("TrackBar proxy running PostActionRequest: SetPositionRunnable");
			}			
			// Clicks the centre of the item's screen rectangle, then always throws, so Send never
			// returns a value.
			MelleVan.Ft.Sys.Graphical.Screen.Get().Click(MelleVan.Ft.Script.MouseModifiers.Left(), new Point(itemRect.Left + itemRect.Width/2, itemRect.Top + itemRect.Height/2));
			throw new SubitemNotFoundException(subitem);			
		}
	}

	private enum header {
		Text = 0,
		ToolTipText = 1,
		Enabled = 2,
		Pushed = 3,
		Visible = 4,
	}
}
}
