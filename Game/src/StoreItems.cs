/*
 * Sets up one store row for coins (id 1) or diamonds (any other id, with 2 used by the purchase
 * path) and buys it. InitializeStoreItem picks tiered icons and fills the text. PurchaseItem maps
 * the row to a product index, reports the type and amount to Endpoints, then starts the in-app
 * purchase.
 */
using UnityEngine;


public class StoreItems : MonoBehaviour {
	[SerializeField] UISprite itemIcon;
	[SerializeField] UISprite itemAmountIcon;
	[SerializeField] UISprite costAmountIcon;
	[SerializeField] UILabel itemText;
	[SerializeField] UILabel itemAmount;
	[SerializeField] UILabel costAmount;
	[SerializeField] UILabel Tier;

	[SerializeField] int itemId;
	[SerializeField] int itemIndex;

	public void InitializeStoreItem (int id, int indexId, ItemInfo itemInfo) {
		itemId = id;
		itemIndex = indexId;
		// The tier is one-based and capped at 7. For example, indexId 0 gives "coin1" and indexId
		// 9 gives "diamonds7".
		int tierIndex = indexId + 1;

		if (indexId > 6)
			tierIndex = 7;

		Vector3 xpos = itemIcon.gameObject.transform.localPosition;

		if (id == 1) {
			xpos.x = -7f;
		} else {
			xpos.x = -4f;
		}

		itemIcon.gameObject.transform.localPosition = xpos;

		itemIcon.spriteName = (id == 1 ? "coin" : "diamonds") + tierIndex;
		itemAmountIcon.spriteName = (id == 1 ? "icon_coins" : "icon_diamonds");
		costAmountIcon.gameObject.SetActive (id == 1);


		itemIcon.MakePixelPerfect ();
		itemAmountIcon.MakePixelPerfect ();

		string offText = Singleton<Game>.Instance.TranslateString ("store_more_free_label");
		itemText.text = itemInfo.addRate + " " + offText;

		itemAmount.text = itemInfo.amount.ToString ("n0") + string.Empty;
		costAmount.text = "$ " + itemInfo.cost.ToString ();

		// This overrides the earlier SetActive, so the cost icon ends up hidden for every id.
		costAmountIcon.gameObject.SetActive (false);
	}

	public void PurchaseItem () {
		int productIndex = itemIndex;
		// Diamond products follow the coin products, so diamond index 2 maps to product 9.
		if (itemId == 2)
			productIndex = 7 + itemIndex;

		int itemType = itemId;
		int itemamount = (itemId == 1) ? Singleton<Store>.Instance.coinItems[itemIndex].amount : Singleton<Store>.Instance.diamondItems[itemIndex].amount;

		Singleton<Endpoints>.Instance.SetInsecurePurchase (itemType, itemamount);
		Singleton<Menu>.Instance.ShowProcessingPopup (true);

		// The purchase sound plays only when the callback's bool is true. The popup is hidden
		// either way.
		IAP.Manager.PurchaseItem (productIndex, (i, boo, str) => {
			if (boo) { Singleton<Audio>.Instance.PlayTrack ("SFX/Purchase"); }
			Singleton<Menu>.Instance.ShowProcessingPopup (false);
		});

	}
}
