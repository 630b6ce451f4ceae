// Stand-in for the billing wrapper (namespace InAppPurchase) the game's IAP class drives. There is
// no store here: every purchase answers unpaid (false, with the reason). Only a test may set
// AnswerPaid; nothing in the game or the host does.
using System;

namespace InAppPurchase
{
	public class IapBase
	{
		/// <summary>For tests only: when true, purchases answer paid.</summary>
		public static bool AnswerPaid { get; set; }

		protected static void Log(string message)
		{
			Console.WriteLine("[Billing stand-in] " + message);
		}

		public virtual void InitializeIAP(string publicKey, string[] consumableIds)
		{
			Log("InitializeIAP " + string.Join(",", consumableIds ?? new string[0]));
		}

		public virtual void PurchaseItem(int id, string productId, Action<bool, object> callback)
		{
			Log("PurchaseItem " + id + " " + productId + (AnswerPaid ? " -> paid" : " -> unpaid"));
			if (callback == null)
				return;
			if (AnswerPaid)
				callback(true, "test-receipt-" + productId);
			else
				callback(false, "Billing is not available");
		}

		public virtual void ReviewReceipts()
		{
			Log("ReviewReceipts: none");
		}

		public virtual void ReviewStatReceipts()
		{
			Log("ReviewStatReceipts: none");
		}
	}
}
