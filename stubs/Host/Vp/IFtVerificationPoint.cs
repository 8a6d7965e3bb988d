// Stand-in for the host test tool: a verification point, which compares its baseline with what a
// test object shows now.
using MelleVan.Ft.Object;

namespace MelleVan.Ft.Vp
{
	public partial interface IFtVerificationPoint
	{
		bool PerformTest(TestObject actual);
	}
}
