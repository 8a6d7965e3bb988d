// Stand-in for the host test tool: the names of the recorded script methods (lowerCamel, as a
// recorded step spells them).
namespace MelleVan.Ft.Util.Method
{
	public static partial class MethodName
	{
		public const string Click = "click";
	}
}
