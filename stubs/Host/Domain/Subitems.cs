// Stand-in for the host test tool: what a proxy found for a subitem named in a script (its
// rectangle, whether it lies in the client area ...), and the recognition index of a child.
using System;
using System.Drawing;

namespace MelleVan.Ft.Domain
{
	/// <summary>A subitem found on a control: its rectangle and whether that lies in the client area.</summary>
	public partial class SubitemInfo
	{
		private Rectangle subitemRect = Rectangle.Empty;
		private bool clientSubitem = true;

		public SubitemInfo()
		{
		}

		public Rectangle GetSubitemRect()
		{
			return subitemRect;
		}

		public void SetSubitemRect(Rectangle rect)
		{
			subitemRect = rect;
		}

		public bool IsClientSubitem()
		{
			return clientSubitem;
		}

		public void SetClientSubitem(bool clientSubitem)
		{
			this.clientSubitem = clientSubitem;
		}

		public override string ToString()
		{
			return GetType().Name + subitemRect;
		}
	}

	/// <summary>A menu item found in a native menu: also the menu's window.</summary>
	public partial class MenuSubitemInfo : SubitemInfo
	{
		public MenuSubitemInfo()
		{
		}

		/// <summary>Nothing here reads the menu's window back: it is not kept.</summary>
		public void SetWinHandle(IntPtr winHandle)
		{
		}
	}

	/// <summary>The index of a child among its parent's children of the same class (a recognition property).</summary>
	public partial class RecognitionIndex
	{
		private readonly int index;

		public RecognitionIndex(int index)
		{
			this.index = index;
		}

		public int GetRecognitionIndex()
		{
			return index;
		}

		public override bool Equals(object obj)
		{
			RecognitionIndex other = obj as RecognitionIndex;
			return other != null && other.index == index;
		}

		public override int GetHashCode()
		{
			return index;
		}

		public override string ToString()
		{
			return index.ToString();
		}
	}
}
