/*
 * Wraps a WPF Control as a test-domain proxy that decides which controls get mapped and turns a
 * clicked point into action arguments. When the point lies on a scroll bar, GetActionArgs asks
 * GetScrollbarSubitem to name the part that was hit. That method builds an NCScrollBar from the
 * control and the point, then tests the arrows, the track on either side of the thumb, and the
 * thumb itself. Points off the scroll bar go to the base proxy. The constructor casts the test
 * object once and keeps it in c for the scroll bar helpers.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

using MelleVan.Ft.Sys;
using MelleVan.Ft.Domain;
using MelleVan.Ft.Vfm;
using MelleVan.Ft.Vfm.ObjectMap;
using MelleVan.Ft.Script;
using ZenbeRo = MelleVan.Ft.Script.ZenbeRo;
using MelleVan.Sys;

namespace MelleVan.Ft.Domain.Net.Wpf
{
	[ThreadingModel(ThreadingModel.STA)]
	public class ControlProxy : FrameworkElementProxy
	{
		#region Section 1 - Begin Class Attributes
		
		/// <summary>
		/// Holds the same object as theTestObject, typed as Control; it is set only in the
		/// constructor.
		/// </summary>
		protected System.Windows.Controls.Control c = null;

		#endregion
		// End Section 1

		#region Section 2 - Begin Constructor, Destructor, Initialization
		
		public ControlProxy(NetTestDomainImplementation domain, IChannel channel
			, object theTestObject) 
			: base(domain, channel, theTestObject)
		{
			// A test object that is not a Control makes this cast throw, so this proxy can only
			// wrap controls.
			c = (System.Windows.Controls.Control)theTestObject;
		}
		
		#endregion
		// End Section 2

		#region Proxy methods
		
 		public override bool ShouldBeMapped()
		{
			bool retVal = true;
			if(theTestObject is System.Windows.Controls.ScrollViewer)
			{
				return false;
			}
			String name = theTestObject.GetType().ToString();
			// The match is on the exact full type name, so a class derived from one of these
			// DataGrid parts has a different name and is still mapped.
			if((name.Equals("System.Windows.Controls.DataGridCell")) 
			   || (name.Equals("System.Windows.Controls.Primitives.DataGridCellsPresenter")) 
			   || (name.Equals("System.Windows.Controls.DataGridRow")) 
			   || (name.Equals("System.Windows.Controls.Primitives.DataGridRowsPresenter")) 
			   || (name.Equals("System.Windows.Controls.Primitives.DataGridColumnHeader")) 
			   || (name.Equals("System.Windows.Controls.Primitives.DataGridColumnHeadersPresenter")) 
			   || (name.Equals("System.Windows.Controls.Primitives.DataGridRowHeader")) 
			   || (name.Equals("System.Windows.Controls.Primitives.DataGridRowsPresenter")))
			{
				return false;
			}
			return retVal;
		}

		protected override ArrayList GetActionArgs(System.Drawing.Point point)
		{
			ArrayList retVal = new ArrayList();
			Subitem item = null;
			// A hit on the scroll bar never reaches the base arguments, and the list comes back
			// empty if no subitem is found.
			if(IsPointWithinScrollBar(WpfConverter.GetWpfPoint(point)))
			{
			  item = GetScrollbarSubitem(WpfConverter.GetWpfPoint(point));
			  if(item != null)
			  {
     		      retVal.Add(item);
			  }
			  return retVal;
			}
			return base.GetActionArgs(point);
		}
	
		/// <summary>
		/// Subclasses can override these factories, but GetScrollbarSubitem builds its NCScrollBar
		/// directly, so an override does not change the hit test.
		/// </summary>
		protected virtual NCScrollBar GetNCScrollBar()
		{
			return new NCScrollBar(c);
		}

		protected virtual NCScrollBar GetNCScrollBar(System.Windows.Point pt)
		{
			 NCScrollBar retVal = new NCScrollBar(c, pt);
			 return retVal;
		}

		protected virtual NCScrollBar GetNCScrollBar(bool isVetical)
		{
			return new NCScrollBar(c, isVetical);
		}


		protected virtual Subitem GetScrollbarSubitem(System.Windows.Point pt)
		{
		   	Subitem retVal = null;
 			NCScrollBar ncScrollBar = new NCScrollBar(c,pt);
			// The arrows are tested before the track. For example, on a vertical bar whose thumb
			// spans Y 40 to 60, a point at Y 30 that is off both arrows gives SCROLL_UP.
			if(ncScrollBar.isVertical())
			{
			   Rect collisionRect = ncScrollBar.TopArrow;
			   if(collisionRect.Contains(pt))
			   {
			   	    retVal = new Location("SCROLL_UPBUTTON");
			   }
			   else
			   {					
					collisionRect = ncScrollBar.BottomArrow;
					if(collisionRect.Contains(pt))
					{
						retVal = new Location("SCROLL_DOWNBUTTON");
					}
					else if((pt.Y < (ncScrollBar.Thumb).Top))
					{
	    				 retVal = new Location("SCROLL_UP");
					}
					else if(pt.Y > (ncScrollBar.Thumb).Bottom)
					{
						 retVal = new Location("SCROLL_DOWN");
					}
					else
					{
						 collisionRect = ncScrollBar.Thumb;
						 if(collisionRect.Contains(pt))
						 {
						  	retVal = new Location("SCROLL_VERTICAL_ELEVATOR");
						 }
					}
				}
			}
			else
			{
			   Rect collisionRect = ncScrollBar.LeftArrow;
			   if(collisionRect.Contains(pt))
			   {
			   	    retVal = new Location("SCROLL_LEFTBUTTON");
			   }
			   else
			   {					
					collisionRect = ncScrollBar.RightArrow;
					if(collisionRect.Contains(pt))
					{
						retVal = new Location("SCROLL_RIGHTBUTTON");
					}
					else if((pt.X < (ncScrollBar.Thumb).Left))
					{
	    				 retVal = new Location("SCROLL_LEFT");
					}
					else if(pt.X > (ncScrollBar.Thumb).Right)
					{
						 retVal = new Location("SCROLL_RIGHT");
					}
					else
					{
						 if(ncScrollBar.Thumb.Contains(pt))
						 {
						  	retVal = new Location("SCROLL_HORIZONTAL_ELEVATOR");
						 }
					}
				}
			}
			// Null when the point falls within the thumb's span on the scroll axis but outside the
			// thumb's Rect.
			return retVal;
		}
		
        #endregion

	}
}
