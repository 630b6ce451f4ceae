/*
 * Fills the shop panel for a team bike from Bikes.bikeShopDisplay: name, team name, a translated
 * description, bike and team logo textures, prices and a sponsor payment figure. It runs
 * BikeShopInfo's transition first and then sets these fields.
 */
using UnityEngine;
using System.Collections.Generic;

public class TeamBikeShopInfo : BikeShopInfo {

	[SerializeField]
	protected UILabel teamName;

	[SerializeField]
	protected UITexture teamIcon;

	[SerializeField]
	protected UILabel sponsorpayment;

	public override void TransitionIn (System.Action callback = null) {
		base.TransitionIn(callback);
		// Both price blocks start hidden, and each reappears only for a cost above zero, so a free
		// bike shows neither.
		coins.SetActive (false);
		diamonds.SetActive (false);
		bikeName.text = Singleton<Bikes>.Instance.bikeShopDisplay.Name;
		// The cast assumes the displayed bike is a TeamBikeTemplate; any other type throws
		// InvalidCastException.
		teamName.text = ((TeamBikeTemplate)Singleton<Bikes>.Instance.bikeShopDisplay).Name;
		string str0 = Singleton<Game>.Instance.TranslateString("probike_longtext_1");
		string str1 = Singleton<Game>.Instance.TranslateString("bonuses_label");
		string str2 = Singleton<Game>.Instance.TranslateString("team_bike_longtext_new_1");
		string str3 = Singleton<Game>.Instance.TranslateString("team_bike_longtext_new_2");
		// The [b] tags are NGUI markup that bolds the bonuses heading.
		bikeDesc.text = str0 + "\n\n" + "[b]" + str1 + "[/b]" + "\n" + str2 + "\n" + str3;
		bikeImage.mainTexture = Singleton<Images>.Instance.GetTexture("Bikes", Singleton<Bikes>.Instance.bikeShopDisplay.ImageUrl);
		bikeImage.MakePixelPerfect();
		brandImage.mainTexture = Singleton<Images>.Instance.GetTexture("TeamLogo", Singleton<Bikes>.Instance.bikeShopDisplay.BikeLogo);
		brandImage.MakePixelPerfect();
		if (Singleton<Bikes>.Instance.bikeShopDisplay.CoinCost > 0) { //COST IN COINS
			coinCost.text = GameUtils.ConvertNumber(Singleton<Bikes>.Instance.bikeShopDisplay.CoinCost);
			coins.SetActive(true);
		}
		if (Singleton<Bikes>.Instance.bikeShopDisplay.DiamondCost > 0) { //COST IN DIAMONDS
			diamondCost.text = GameUtils.ConvertNumber(Singleton<Bikes>.Instance.bikeShopDisplay.DiamondCost);
			diamonds.SetActive(true);
		}

		ChangeSponsorPayment ();
	}

	private void ChangeSponsorPayment()
	{
		int finalPayment = 0;

		float totalBonus = 0;
		
		int calculateSponsorPayment = 0;

		List<SponsorInfo> sponsorInfos = new List<SponsorInfo>(Singleton<Bikes>.Instance.sponsors);
				
		// Each category 3 sponsor overwrites the result, so the last one in the list sets the
		// shown value; with none, 0 is shown.
		for (int i = 0; i < sponsorInfos.Count; i++) {
			if(sponsorInfos[i].categoryId == 3)
			{
				float racePayoutMain = sponsorInfos[i].sponsorBase.amount/7;
				float racePayout = racePayoutMain + finalPayment;
				float partnerPerc = (totalBonus / 100.0f);
				// With finalPayment and totalBonus both 0, this reduces to four times amount/7.
				// For example, racePayoutMain 100 gives 400.
				calculateSponsorPayment = Mathf.RoundToInt((partnerPerc * racePayout + racePayout) * 4);
			}
		}
		// "n0" formats with group separators and no decimals, for example 12345 as 12,345 in an
		// English culture.
		sponsorpayment.text = calculateSponsorPayment.ToString("n0");
	}

	float GetTranslatedNumber (string k){
		return float.Parse(Singleton<Game>.Instance.GetTranslatedText(k));
	}
}
