/*
 * Runs one store row for a booster that can be bought on impulse. InitializePurchaseItem binds the
 * row to a CompulsivePurchase record and fills the name, price, count and icon labels. For the
 * acceleration and braking codes, the price comes from the upgrade stat table, keyed by the
 * equipped bike's current level. PurchaseBoost checks that the player can afford it, shows the
 * processing popup and starts delayPurchase, which calls the purchase endpoint. On success the row
 * re-initializes from the updated record. OnEnable and OnDisable subscribe and unsubscribe the
 * Store and Game events that lock the row or refresh its text.
 */
using UnityEngine;
using System.Collections;
using TimeStamper;

public class CompulsivePurchaseItems : MonoBehaviour
{
	#region Variables
	/// <summary>
	/// These serialized values are overwritten on every InitializePurchaseItem call. purchName is
	/// also the key that DisableButton and delayPurchase compare against.
	/// </summary>
	[SerializeField]
	int id;
	[SerializeField]
	string purchName;
	[SerializeField]
	string currencyVal;
	[SerializeField]
	int amountVal;

	[SerializeField]
	protected  UILabel name;
	[SerializeField]
	protected  UILabel amount;
	[SerializeField]
	protected  UILabel additonalAttributeName;
	[SerializeField]
	protected  UILabel count;
	[SerializeField]
	protected  UISprite currency;
	[SerializeField]
	protected  GameObject countObj;
	[SerializeField]
	protected  UISprite boostersprite;
	[SerializeField]
	protected GameObject BuyButton;
	[SerializeField]
	protected GameObject DisableObj;
	/// <summary>
	/// Set only in the acceleration and braking branches, and read only by the
	/// PurchasePerfBoostAcceleration call.
	/// </summary>
	int bikeId;
	int economyId;
	CompulsivePurchase storedCompPurch;
	/// <summary>
	/// The button components are looked up lazily and cached by EnableButton.
	/// </summary>
	BoxCollider2D mainButtonCollider;
	UIButton mainButton;
	BoxCollider2D actualButtonCollider;
	UIButton actualButton;
	#endregion

	#region Event Functions
	void OnEnable()
	{
		Store.compulsiveItemsRelations += DisableButton;
		Game.localizationUpdated += UpdateDesc;
	}

	void OnDisable()
	{
		Store.compulsiveItemsRelations -= DisableButton;
		Game.localizationUpdated -= UpdateDesc;
	}

	/// <summary>
	/// Locks the row only when the broadcast name equals this row's code. The row stays locked
	/// until the next InitializePurchaseItem, which re-enables it first.
	/// </summary>
	public void DisableButton(string name)
	{
		if(name == purchName)
		{
			EnableButton(false);
		}
	}
	#endregion

	#region API
	/// <summary>
	/// Reads through the Bikes singleton on every access, so it always reflects the bike equipped
	/// right now.
	/// </summary>
	[SerializeField]
	private BikeTemplate equippedBike { get { return Bikes.Instance.equippedBike; }}

	/// <summary>
	/// Public entry point; compCon is not used and the call goes straight to the private overload.
	/// </summary>
	public void InitializePurchaseItem(CompulsivePurchase buyItems, string spriteName, CompulsivePurchaseController compCon)
	{
		InitializePurchaseItem(buyItems, spriteName);
	}
	#endregion

	#region Event Methods

	void InitializePurchaseItem(CompulsivePurchase buyItems, string spriteName)
	{
		// Re-enabling first means every refresh starts unlocked, even if DisableButton locked the
		// row earlier.
		EnableButton();
		storedCompPurch = buyItems;
		id = storedCompPurch.id;
		purchName = storedCompPurch.code;
		// pointer is the owned count shown in the badge.
		int pointer;
		if(purchName == "AccelerationPercentIncrease" && equippedBike != null)
		{
			// The stat code key is the purchase name, then the current level, "To", then the next
			// level. For example, Acceleration 2 gives "AccelerationPercentIncrease2To3".
			StatCode statCode = Store.Instance.upgradeStat.Find(o => o.statName == purchName).statCodes.Find(o => o.code == purchName + equippedBike.Acceleration + "To" + (equippedBike.Acceleration+1));
			currencyVal = statCode.currency;
			amountVal = statCode.amount;
			// For bike upgrades the badge counts purchases stored on the bike, not the record's
			// count.
			pointer = equippedBike.BetterAccelCount;
			economyId = 34;
			bikeId = equippedBike.UserBikeId;
		}
		else if(purchName == "BrakingPercentIncrease" && equippedBike != null)
		{
			StatCode statCode = Store.Instance.upgradeStat.Find(o => o.statName == purchName).statCodes.Find(o => o.code == purchName + equippedBike.Braking + "To" + (equippedBike.Braking+1));
			currencyVal = statCode.currency;
			amountVal = statCode.amount;
			pointer = equippedBike.BetterBrakingCount;
			economyId = 33;
			bikeId = equippedBike.UserBikeId;
		}
		else
		{
			currencyVal = storedCompPurch.currency;
			amountVal = storedCompPurch.amount;
			pointer = storedCompPurch.count;
		}
		// Shows the magnitude with group separators, so an amount of -1500 displays as "1,500"
		// under an English culture.
		amount.text = Mathf.Abs(amountVal).ToString("n0");
		count.text = pointer.ToString();

		// The badge is hidden at zero or below; UpdateDesc may turn it back on for a mystery box.
		countObj.SetActive(false);
		if(pointer > 0)
		{
			countObj.SetActive(true);
		}

		// Runs after the count is written, so a mystery box's forced "1" overrides it.
		UpdateDesc();

		boostersprite.spriteName = spriteName;
		boostersprite.MakePixelPerfect();
		StartCoroutine(delayPixelPerfect());
	}

	void UpdateDesc()
	{
		// Also runs on the localizationUpdated event, so it needs storedCompPurch to have been set
		// by InitializePurchaseItem.
		name.text = Game.Instance.TranslateString(storedCompPurch.GetNameString());
		additonalAttributeName.text = Game.Instance.TranslateString(storedCompPurch.GetDescString());
		// When the record is a box and Store confirms it, the badge shows "1" and the description
		// is replaced with the box's own text.
		if(storedCompPurch.isMysteryBox != CompulsivePurchase.BoxId.None && Store.Instance.CheckMysteryBox(storedCompPurch.isMysteryBox))
		{
			count.text = "1";
			countObj.SetActive(true);
			additonalAttributeName.text = Game.Instance.GetTranslatedText(Store.Instance.GetMysteryBoxDesc(storedCompPurch.isMysteryBox));
		}
	}
	IEnumerator delayPixelPerfect()
	{
		// The sprite name is built from the currency, e.g. "Coins" becomes "icon_coins";
		// pixel-perfect sizing follows 0.1 s later.
		currency.spriteName = "icon_" + currencyVal.ToLower();
		yield return new WaitForSeconds(0.1f);
		currency.MakePixelPerfect();
	}

	public void PurchaseBoost()
	{
		// When canBuy fails nothing happens and no popup opens; otherwise both callbacks in
		// delayPurchase close the popup.
		if(Game.Instance.canBuy(currencyVal, amountVal))
		{
			Menu.Instance.ShowProcessingPopup(true);
			MerchandisingPopupTriggers.Instance.UpdateBoosterPurchase();

			StartCoroutine(delayPurchase());
		}
	}

	IEnumerator delayPurchase()
	{		
		yield return new WaitForSeconds(0.05f);
		// newId starts as this row's id and is replaced by a random draw for mystery box entries.
		int newId = id;
		System.Action act = delegate
		{
			if(purchName == "AccelerationPercentIncrease" || purchName == "BrakingPercentIncrease")
			{
				// Bike upgrades go through their own endpoint together with bikeId and economyId.
				Endpoints.Instance.PurchasePerfBoostAcceleration(currencyVal, amountVal, bikeId, economyId, delegate 
				{
					if(purchName == "AccelerationPercentIncrease")
					{
						Bikes.Instance.equippedBike.BetterAccelCount += 1;
					}
					if(purchName == "BrakingPercentIncrease")
					{
						Bikes.Instance.equippedBike.BetterBrakingCount += 1;
					}
					// Re-initializing with the same record picks up the next level's stat code and
					// price.
					InitializePurchaseItem(storedCompPurch, boostersprite.spriteName);
					Store.Instance.CheckCompulsiveItemRelations();
					Menu.Instance.ShowProcessingPopup(false);
					Audio.Instance.PlayTrack("SFX/Purchase");
				}, delegate 
				{
					Menu.Instance.ShowProcessingPopup(false);
				});
			}
			else
			{
				CompulsivePurchase.BoxId tempId;
				// tempId is assigned inside the condition. An item drawn from a box is first
				// consumed on the server and then redrawn, while a box itself is drawn directly.
				if((tempId = storedCompPurch.isMysteryBoxItem) != CompulsivePurchase.BoxId.None)
				{
					Endpoints.Instance.ConsumePerfBoost(storedCompPurch.id.ToString(), delegate 
					{
					});
					newId = Store.Instance.RandomBoxItem(tempId, id);
				}
				else if((tempId = storedCompPurch.isMysteryBox) != CompulsivePurchase.BoxId.None)
				{
					newId = Store.Instance.RandomBoxItem(tempId, id);
				}
				// The drawn record supplies the id and code, but the price sent is still this
				// row's currencyVal and amountVal.
				CompulsivePurchase compname = Store.Instance.compulsivePurch.Find(o => o.id == newId);
				Endpoints.Instance.PurchasePerfBoost(newId, compname.code, currencyVal, amountVal, delegate 
				{
					// Regular items stack; box items are set to exactly 1.
					if(compname.isMysteryBoxItem == CompulsivePurchase.BoxId.None)
					{
						compname.count++;
					}
					else
					{
						compname.count = 1;
					}
					// The row rebinds to the bought record, so after a box purchase it shows the
					// drawn item.
					InitializePurchaseItem(compname, boostersprite.spriteName);
					Debug.Log(compname.code + " ?? " + compname.count);
					Store.Instance.CheckCompulsiveItemRelations();
					Menu.Instance.ShowProcessingPopup(false);
					Audio.Instance.PlayTrack("SFX/Purchase");
				}, delegate 
				{
					Menu.Instance.ShowProcessingPopup(false);
				});

			}
		};
		act();
	}

	/// <summary>
	/// Toggles the collider and UIButton on this object and on BuyButton, skipping any that are
	/// missing. BuyButton and DisableObj must be assigned.
	/// </summary>
	void EnableButton(bool isEnabled =  true)
	{
		if(!mainButtonCollider)
		{
			mainButtonCollider = GetComponent<BoxCollider2D>();
		}
		if(mainButtonCollider)
		{
			mainButtonCollider.enabled = isEnabled;
		}
		if(!mainButton)
		{
			mainButton = GetComponent<UIButton>();
		}
		if(mainButton)
		{
			mainButton.isEnabled = isEnabled;
		}
		if(!actualButtonCollider)
		{
			actualButtonCollider = BuyButton.GetComponent<BoxCollider2D>();
		}
		if(actualButtonCollider)
		{
			actualButtonCollider.enabled = isEnabled;
		}
		if(!actualButton)
		{
			actualButton = BuyButton.GetComponent<UIButton>();
		}
		if(actualButton)
		{
			actualButton.isEnabled = isEnabled;
			// Sets the visual state as well, so the button's colour matches its enabled flag.
			actualButton.state = (isEnabled == false) ? UIButtonColor.State.Disabled : UIButtonColor.State.Normal; 
		}
		DisableObj.SetActive(!isEnabled);
	}
	#endregion
}
