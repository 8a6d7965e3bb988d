// Stand-in for the host test tool: waits that a script takes between actions.
using System.Threading;

namespace MelleVan.Ft.Script
{
	public partial class Transaction
	{
		public static void Sleep(int milliseconds)
		{
			Thread.Sleep(milliseconds);
		}
	}
}
