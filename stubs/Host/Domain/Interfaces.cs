// Stand-in for the host test tool: the interfaces by which the host drives a proxy's GUI object
// (mouse actions on it, its geometry and state), and the kinds of proxies the host treats apart.
using System.Collections;
using System.Drawing;
using MelleVan.Ft.Script;

namespace MelleVan.Ft.Domain
{
	/// <summary>A proxy of an object on the screen: its geometry, its state, and mouse actions on it.</summary>
	public partial interface IGraphical
	{
		void Click();
		void Click(Point pt);
		void Click(MouseModifiers modifiers);
		void Click(MouseModifiers modifiers, Point pt);
		void DoubleClick();
		void DoubleClick(Point pt);
		void DoubleClick(MouseModifiers modifiers);
		void DoubleClick(MouseModifiers modifiers, Point pt);
		void NClick(int clickCount, MouseModifiers modifiers, Point pt);
		void Drag();
		void Drag(MouseModifiers modifiers);
		void Drag(Point pt1, Point pt2);
		void Drag(MouseModifiers modifiers, Point pt1, Point pt2);
		void NClickDrag(int clickCount, MouseModifiers modifiers, Point pt1, Point pt2);
		void DragToScreenPoint(Point screenPt);
		void DragToScreenPoint(Point objectPt, Point screenPt);
		void DragToScreenPoint(MouseModifiers modifiers, Point objectPt, Point screenPt);
		void NClickDragToScreenPoint(int clickCount, MouseModifiers modifiers, Point objectPt, Point screenPt);
		void Hover();
		void Hover(double secondDelay);
		void Hover(Point pt);
		void Hover(double secondDelay, Point pt);
		void MouseMove(Point pt);
		void MouseMove(MouseModifiers modifiers, Point pt);
		Point GetScreenPoint();
		Point GetScreenPoint(Point pt);
		Rectangle GetScreenRectangle();
		Rectangle GetClippedScreenRectangle();
		bool IsPointInObject(Point pt);
		object GetChildAtPoint(Point pt);
		bool IsEnabled();
		bool IsShowing();
		bool IsOpaque();
		bool HasFocus();
	}

	/// <summary>A proxy of a control with subitems (cells, items, headers ...).</summary>
	public partial interface ISubitem
	{
	}

	/// <summary>A proxy of a control with a state that a click changes.</summary>
	public partial interface IToggle
	{
	}

	/// <summary>A proxy of a GUI toggle (check box, toggle button).</summary>
	public partial interface IToggleGUI
	{
	}

	/// <summary>A proxy of a radio button: the host groups radio buttons for data-driven recording.</summary>
	public partial interface IRadioButtonProxy
	{
		/// <summary>The object that stands for the button's group.</summary>
		object GetRadioButtonGroup();
		bool IsRadioSelected();
		Property[] GetDataDrivenRecognitionProperties(Hashtable radiobuttonGroups);
		string GetVariableDataDrivenRecognitionProperty(Property[] properties);
	}

	/// <summary>A proxy of a plain object of the application.</summary>
	public partial class ObjectProxy : ProxyTestObject
	{
		public static MelleVan.Ft.Util.FtDebug debug = new MelleVan.Ft.Util.FtDebug("ObjectProxy");

		public ObjectProxy(object theTestObject) : base(theTestObject)
		{
		}
	}
}
