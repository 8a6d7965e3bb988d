using Interop.SAPScripting;

using MelleVan.Ft.Script;

namespace MelleVan.Ft.Domain.SAP
{
	/// <summary>
	/// Proxy of a window's menu bar (mbar). It is mapped, so a click on one of its menus is
	/// recorded on the menu bar (see SAPGuiVComponentProxy.GetChildAtPoint).
	/// </summary>
	public class SAPGuiMenubarProxy : SAPGuiVContainerProxy
	{
		public SAPGuiMenubarProxy(SAPTestDomainImplementation domain, IChannel channel, object theTestObject)
			: base(domain, channel, theTestObject)
		{
		}

		public override bool ShouldBeMapped()
		{
			return true;
		}

		public override string GetTestObjectClassName()
		{
			return "SAPGuiMenubarTestObject";
		}

		public override string GetRole()
		{
			return "MenuBar";
		}

		/// <summary>
		/// Selects a menu entry by its path from the menu bar: a Text for a menu of the bar, or a
		/// List of Texts (e.g. "Edit->Select all") for an entry below it. Each text is the Name of
		/// a menu among the children of the one before.
		/// </summary>
		public void SelectMenuItem(Subitem menuHierarchy)
		{
			List path = menuHierarchy as List ?? new List(menuHierarchy);
			GuiComponent menu = (GuiComponent)theTestObject;
			for (int i = 0; i < path.GetSubitemCount(); i++)
			{
				Text text = path.GetSubitem(i) as Text;
				if (text == null)
					throw new UnsupportedSubitemException(menuHierarchy);
				GuiComponentCollection children = ((GuiVContainer)menu).Children;
				GuiComponent next = null;
				for (int c = 0; c < children.Length && next == null; c++)
				{
					GuiComponent child = (GuiComponent)children.ElementAt(c);
					if (child.Name == text.GetText())
						next = child;
				}
				if (next == null)
					throw new SubitemNotFoundException(menuHierarchy);
				menu = next;
			}
			((GuiMenu)menu).Select();
		}
	}
}
