// Stand-in for the host test tool: the mouse buttons and keys held during a mouse action, as a bit set.
using System.Collections.Generic;

namespace MelleVan.Ft.Script
{
	public partial class MouseModifiers
	{
		public const int LEFT = 1;
		public const int MIDDLE = 2;
		public const int RIGHT = 4;
		public const int SHIFT = 8;
		public const int CONTROL = 16;
		public const int ALT = 32;

		private readonly int modifiers;

		public MouseModifiers(int modifiers)
		{
			this.modifiers = modifiers;
		}

		/// <summary>The left button alone.</summary>
		public static MouseModifiers Left()
		{
			return new MouseModifiers(LEFT);
		}

		public int GetBitmap()
		{
			return modifiers;
		}

		public bool IsLeft()
		{
			return (modifiers & LEFT) != 0;
		}

		public override bool Equals(object obj)
		{
			MouseModifiers other = obj as MouseModifiers;
			return other != null && other.modifiers == modifiers;
		}

		public override int GetHashCode()
		{
			return modifiers;
		}

		public override string ToString()
		{
			List<string> names = new List<string>();
			if ((modifiers & LEFT) != 0) names.Add("Left");
			if ((modifiers & MIDDLE) != 0) names.Add("Middle");
			if ((modifiers & RIGHT) != 0) names.Add("Right");
			if ((modifiers & SHIFT) != 0) names.Add("Shift");
			if ((modifiers & CONTROL) != 0) names.Add("Control");
			if ((modifiers & ALT) != 0) names.Add("Alt");
			return string.Join("+", names);
		}
	}
}
