// Stand-in for the host test tool: the mouse buttons and keys held during a mouse action.
namespace MelleVan.Ft.Script
{
	public class MouseModifiers
	{
		private readonly int modifiers;

		public MouseModifiers(int modifiers)
		{
			this.modifiers = modifiers;
		}
	}
}
