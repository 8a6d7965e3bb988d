/*
 * Names the three UI Automation tree views a walker can traverse.
 */
namespace MelleVan.Ft.Domain.UIA
{
	public enum TreeWalkerType { Control, Content, Raw }
}
