/*
 * Fills the shop detail panel for a pro bike. It reads the bike currently on display from the
 * Bikes singleton and casts it to ProBikeTemplate to get the rider's name, portrait, flag and
 * number. Each texture is loaded from the Images singleton by folder and key. TransitionIn runs
 * the base transition first and then overwrites labels and textures. It shows only the price
 * badges whose cost is positive, and last it computes the sponsor payment label from a translated
 * percentage and the sponsors list.
 */
using UnityEngine;
using System.Collections.Generic;

public class ProBikeShopInfo : BikeShopInfo
{
    [SerializeField]
    protected UILabel playerLastName;
    [SerializeField]
    protected UILabel playerFirstName;
    [SerializeField]
    protected UITexture countryFlag;
    [SerializeField]
    protected UITexture riderImage;
    [SerializeField]
    protected UITexture riderNumber;
    [SerializeField]
    protected UILabel sponsorpayment;

    public override void TransitionIn(System.Action callback = null)
    {
        base.TransitionIn(callback);

        // Both price badges start hidden, so a bike that costs only coins or only diamonds shows
        // just that badge; the checks below turn a badge back on when its cost is above zero.
        coins.SetActive(false);
        diamonds.SetActive(false);

        this.playerFirstName.text = (Singleton<Bikes>.Instance.bikeShopDisplay as ProBikeTemplate).FirstName;
        this.playerLastName.text = (Singleton<Bikes>.Instance.bikeShopDisplay as ProBikeTemplate).LastName;

        //Retrieves all the text for the description and bolds the title, then format them accordingly
        string main = Singleton<Game>.Instance.TranslateString("teambike_longtext_1");
        string bonus = Singleton<Game>.Instance.TranslateString("bonuses_label");
        string text1 = Singleton<Game>.Instance.TranslateString("pro_bike_longtext_new_1");
        string text2 = Singleton<Game>.Instance.TranslateString("pro_bike_longtext_new_2");
        string text3 = Singleton<Game>.Instance.TranslateString("pro_bike_longtext_new_3");
        // The body is the main text, a blank line, the bonus heading in bold NGUI [b] markup, then
        // the three bonus lines, each on its own line.
        this.bikeDesc.text = main + "\n" + "\n" + "[b]" + bonus + "[/b]" + "\n" + text1 + "\n" + text2 + "\n" + text3;

        bikeImage.mainTexture = Singleton<Images>.Instance.GetTexture("Bikes", Singleton<Bikes>.Instance.bikeShopDisplay.ImageUrl);

        this.bikeImage.MakePixelPerfect();

        this.riderImage.mainTexture = Singleton<Images>.Instance.GetTexture("Riders", (Singleton<Bikes>.Instance.bikeShopDisplay as ProBikeTemplate).ImageUrl);
        this.riderImage.MakePixelPerfect();

        this.countryFlag.mainTexture = Singleton<Images>.Instance.GetTexture("Flags", (Singleton<Bikes>.Instance.bikeShopDisplay as ProBikeTemplate).Nationality);

        // Number textures are keyed by the season and the rider number joined with an underscore.
        this.riderNumber.mainTexture = Singleton<Images>.Instance.GetTexture("Numbers", BikeTables.IxraLiaSeason + "_" + (Singleton<Bikes>.Instance.bikeShopDisplay as ProBikeTemplate).RiderNumber);

        if (Singleton<Bikes>.Instance.bikeShopDisplay.CoinCost > 0)
        {
            this.coinCost.text = GameUtils.ConvertNumber(Singleton<Bikes>.Instance.bikeShopDisplay.CoinCost);
            this.coins.SetActive(true);
        }
        if (Singleton<Bikes>.Instance.bikeShopDisplay.DiamondCost > 0)
        {
            this.diamondCost.text = GameUtils.ConvertNumber(Singleton<Bikes>.Instance.bikeShopDisplay.DiamondCost);
            this.diamonds.SetActive(true);
        }
        ChangeSponsorPayment();
    }

    /// <summary>
    /// Only a sponsor with category 4 counts. If several match, the last one in the list sets the
    /// result, and if none match the label shows 0. Example: an amount of 700 and a translated
    /// level of 20 give 100 per day and an upgrade of 0.2, so the result is (0.2 × 100 + 100) × 4 =
    /// 480.
    /// </summary>
    void ChangeSponsorPayment()
    {
        int newValue = 0;

        float baseLevel = 0;

        int sponsorUpgrade = 0;

        baseLevel = GetTranslatedNumber("sponsor_payment_team_manager_upgrade_lvl_1");

        List<SponsorInfo> sponsors = new List<SponsorInfo>(Singleton<Bikes>.Instance.sponsors);
        for (int i = 0; i < sponsors.Count; i++)
        {
            if (sponsors[i].categoryId == 4)
            {
                float dailySponsor = sponsors[i].sponsorBase.amount / 7;
                float total = dailySponsor + newValue;
                float upgrade = baseLevel / 100;
                sponsorUpgrade = Mathf.RoundToInt((upgrade * total + total) * 4);
            }
        }
        // The n0 format adds group separators and drops decimals, so 4800 shows as 4,800 in an
        // English culture.
        sponsorpayment.text = sponsorUpgrade.ToString("n0");
    }

    /// <summary>
    /// float.Parse throws if the translated text is not a number in the current culture's format.
    /// </summary>
    float GetTranslatedNumber(string k)
    {
        string sponsorlevelup = Singleton<Game>.Instance.GetTranslatedText(k);

        float cal = float.Parse(sponsorlevelup);

        return cal;
    }

}
