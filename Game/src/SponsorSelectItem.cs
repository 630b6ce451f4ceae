/*
 * Displays one sponsor card in the selection list. SetSelectSponsor loads the bike and logo
 * textures by the lowercased sponsor name and fills the pay-rate text. It also keeps the
 * SponsorInfo so that a click can store it in Bikes.selectedSponsor. Highlighting is done by
 * toggling every object in SelectObj.
 */
using UnityEngine;
using System.Collections.Generic;

public class SponsorSelectItem : MonoBehaviour {
	[SerializeField] GameObject[] SelectObj;
	[SerializeField] UITexture BikeTexture;
	[SerializeField] UITexture SponsorTexture;
	[SerializeField] UILabel payRateLabel;
	[SerializeField] UILabel payRatePrize;
	[SerializeField] UISprite payRateIcon;
	public SponsorSelectController sponsorSelect;

	SponsorInfo sponsorInfo;

	public void SetSelectSponsor (SponsorInfo sponsorinfo) {
		GetTextureUtils.LoadTextureFromAnywhere (BikeTexture, "Sponsors/SponsorsBikes", sponsorinfo.name.ToLower (), null);
		GetTextureUtils.LoadTextureFromAnywhere (SponsorTexture, "Sponsors/SponsorsLogo", sponsorinfo.name.ToLower (), null);

		string payrateLine = Singleton<Game>.Instance.GetTranslatedText ("weekly_sponsor_payment");

		// If the translation comes back null or empty, a fixed English line is used instead.
		if (string.IsNullOrEmpty (payrateLine)) {
			payrateLine = "Daily Sponsor Payment: up to";
		}

		payRateLabel.text = payrateLine;
		payRatePrize.text = ChangeSponsorPayment (sponsorinfo.sponsorBase.amount);

		sponsorInfo = sponsorinfo;
	}

	public void OnSponsorClicked () {
		// Must run before SelectSponsor(true), because OnSponsorChange clears all highlights,
		// including this one.
		sponsorSelect.OnSponsorChange (this);
		Singleton<Bikes>.Instance.selectedSponsor = sponsorInfo;
		SelectSponsor (true);
	}

	public void SelectSponsor (bool value) {
		foreach (GameObject go in SelectObj) {
			go.SetActive (value);
		}
	}

	string ChangeSponsorPayment (int amount) {
		int fee = 0;
		float taxrate = 0;
		int totalAmountAfterCurrencyExchange = 0;

		List<SponsorInfo> sponsorList = new List<SponsorInfo> (Singleton<Bikes>.Instance.sponsors);

		// Integer division happens before the float conversion. With fee and taxrate at 0, the
		// result is round(amount / 7 * 4). For example, 700 gives 100 and then "400", and 10 gives
		// 1 and then "4".
		float totalAmountByWeek = amount / 7;

		float totalFeeWithFee = totalAmountByWeek + fee;

		float taxRateFinal = taxrate / 100;

		totalAmountAfterCurrencyExchange = Mathf.RoundToInt ((((taxRateFinal * totalFeeWithFee) + totalFeeWithFee) * 4));
		return totalAmountAfterCurrencyExchange.ToString ("n0");
	}

	float GetTranslatedNumber (string k) {
		float value = float.Parse (Singleton<Game>.Instance.GetTranslatedText (k));
		return value;
	}
}
