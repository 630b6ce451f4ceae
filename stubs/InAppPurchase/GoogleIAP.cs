// Stand-in for InAppPurchase.GoogleIAP, the store-specific billing wrapper the game creates; it
// behaves as IapBase (answers unpaid).
namespace InAppPurchase
{
	public class GoogleIAP : IapBase
	{
	}
}
