using Xunit;

public class GarageShopTests
{
	static Play ToGarage()
	{
		return new Play().ToHome().Do("send Close OpenHomePage", "send Open OpenGarageScreen", "send Open OpenGarageToHomeBackBtn", "wait 3");
	}

	[Fact]
	public void BackButton_TakesTheGarageBackToTheHomeScreen()
	{
		using (Play play = ToGarage().Do("send Open RegisterBackBtn GarageToHomeBack", "wait 1"))
		{
			Assert.Contains("[OpenGarage]", play.Screen);
			play.Do("send Menu TriggerBackButton", "wait 2");
			Assert.Contains("[HomePage]", play.Screen);
			Assert.DoesNotContain("[OpenGarage]", play.Screen);
			Assert.DoesNotContain("[GarageToHomeBack]", play.Screen);
		}
	}

	[Fact]
	public void Garage_ShowsTheOwnedBike_AndAStatUpgradeIsPaidInCoins()
	{
		using (Play play = ToGarage())
		{
			Assert.Contains("bikeDetails/bikeName: Yamaha YZR-M1", play.Screen);
			Assert.Contains("OpenGarage/currency0: 1,000", play.Screen);
			play.Do("send OpenGarage OpenBuyStat 1", "wait 1");
			Assert.Contains("GarageBuyStat/TitleLabel: Top Speed", play.Screen);
			Assert.Contains("GarageBuyStat/RightLowerLabel: Lv.2", play.Screen);
			play.Do("send OpenGarage UpdateStat", "wait 3");
			Assert.DoesNotContain("[GarageBuyStat]", play.Screen);
			Assert.Contains("HUD/coinsLabel: 4,500", play.Screen);
			Assert.Equal(2, Singleton<Bikes>.Instance.equippedBike.Braking);
		}
	}

	[Fact]
	public void BikeShop_ShowsProBikesAndTheirInfo_AndRefusesABikeThePlayerCannotAfford()
	{
		using (Play play = new Play().ToHome().Do("send HomePage OpenBuyBikes", "wait 3"))
		{
			Assert.Contains("OpenBuyBikes/ProTeamRiderNameLabel: [/b]Valentino[b] Rossi", play.Screen);
			play.Do("send OpenBuyBikes BuyInfo", "wait 1");
			Assert.Contains("[ProBikeShopInfo]", play.Screen);
			play.Do("send Close ProBikeShopInfo", "send OpenBuyBikes GenerateBikesList 1", "wait 1", "send OpenBuyBikes FindBrand Honda", "wait 1");
			Assert.Contains("OpenBuyBikes/bikeName: Honda RC213V", play.Screen);
			Assert.Contains("OpenBuyBikes/rookieCoinPrice: 7,000", play.Screen);
			play.Do("send OpenBuyBikes BuyUsingCoins", "wait 3");
			Assert.Contains("ErrorPopup/msgContent: You do not have enough coins.", play.Screen);
			Assert.Contains("HUD/coinsLabel: 5,500", play.Screen);
			Assert.Single(Singleton<Bikes>.Instance.ownedBikes);
		}
	}

	[Fact]
	public void BoostsBeforeARace_ABoxIsBoughtForCoins_ThenTheRaceLoads()
	{
		using (Play play = ToGarage().Do("send OpenGarage EquipCenteredBike", "wait 2"))
		{
			Assert.Contains("02/name: Mystery Box", play.Screen);
			Assert.Contains("02/count: 0", play.Screen);
			play.Do("send 02 PurchaseBoost", "wait 3");
			Assert.Contains("02/count: 1", play.Screen);
			Assert.Contains("HUD/coinsLabel: 5,100", play.Screen);
			play.Do("send CompulsivePurchase EquipCenteredBike", "wait 2");
			Assert.Contains("[ReloadScreen]", play.Screen);
			play.Do("wait 12");
			Assert.Equal(Singleton<Game>.Instance.SceneName, UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
		}
	}

	[Fact]
	public void Garage_StaffRowsShowTheBillingPrice_AndAPaidUnlockTakesNoCoinsAndShowsTheManagersUpgrade()
	{
		using (Play play = ToGarage())
		{
			Assert.Contains("OpenGarage/currency3: $2.99", play.Screen);
			InAppPurchase.IapBase.AnswerPaid = true;
			try { play.Do("send OpenGarage OpenBuyStat 4", "wait 1", "send GarageUnlockStat UnlockStat", "wait 3"); }
			finally { InAppPurchase.IapBase.AnswerPaid = false; }
			Assert.Equal(1, Singleton<Bikes>.Instance.equippedBike.GeneralManager);
			Assert.Contains("HUD/coinsLabel: 5,500", play.Screen);
			string errors = "";
			UnityEngine.Engine.LogHandler = line => { if (line.StartsWith("ERROR:")) errors += line; };
			play.Do("send OpenGarage OpenBuyStat 4", "wait 1");
			Assert.Empty(errors);
			Assert.Contains("[GarageBuyStat]", play.Screen);
		}
	}

	[Fact]
	public void BikeShop_AnOpenBikeIsBoughtWithCoins_NotForDiamonds_AndOpensOnlyTheHomeScreen()
	{
		System.Environment.SetEnvironmentVariable("GAME_START_COINS", "20000");
		try
		{
			using (Play play = new Play().ToHome().Do("send HomePage OpenBuyBikes", "wait 3", "send Close ProBikeShopInfo",
				"send OpenBuyBikes GenerateBikesList 1", "wait 1", "send brandHonda OnClick", "wait 1", "send OpenBuyBikes BuyUsingDiamonds", "wait 3"))
			{
				Assert.Contains("ErrorPopup/msgContent: bike not sold for Diamonds", play.Screen);
				play.Do("send ErrorPopup OnClickButton", "send OpenBuyBikes BuyUsingCoins", "wait 3");
				Assert.Contains("HUD/coinsLabel: 13,500", play.Screen);
				Assert.Equal(2, Singleton<Bikes>.Instance.ownedBikes.Count);
				Assert.Contains("[HomePage]", play.Screen);
				Assert.DoesNotContain("[TournamentSelect]", play.Screen);
				Assert.False(Singleton<Game>.Instance.isTournament);

				// The other owned bike, equipped from the shop's owned list, is the one card with the checkmark.
				play.Do("send HomePage OpenBuyBikes", "wait 3", "send Close ProBikeShopInfo", "send OpenBuyBikes GenerateBikesList 0",
					"wait 1", "send OpenBuyBikes ScrollRight", "wait 1", "send OpenBuyBikes EquipBike", "wait 3");
				BikeItems[] cards = System.Array.FindAll(UnityEngine.Object.FindObjectsOfType<BikeItems>(), b => b.transform.parent.name == "grid");
				Assert.Equal(2, cards.Length);
				BikeItems[] checkmarked = System.Array.FindAll(cards, b => b.checkmark.activeSelf);
				Assert.Single(checkmarked);
				Assert.Same(Singleton<Bikes>.Instance.equippedBike, checkmarked[0].bikeTemp);
			}
		}
		finally { System.Environment.SetEnvironmentVariable("GAME_START_COINS", null); }
	}
}
