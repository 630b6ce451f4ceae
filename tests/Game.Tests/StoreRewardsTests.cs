/*
 * Runs the coin and diamond store, the daily and hourly rewards, and sponsors through Play command
 * strings, checking HUD balances after each step. Coin totals chain: 5,000 at start, plus 500
 * daily and 150 hourly, gives 5,650. Each sponsor payment is added to that. ToSponsors logs out of
 * Facebook, collects the hourly reward and opens the sponsor collect screen, so each sponsor test
 * starts disconnected. Count tallies literal occurrences of a label in the dump.
 */
using System.Text.RegularExpressions;
using Xunit;

// Jobs 6, 9 and 10 from the start, as a player taps them: the coin and diamond store with the
// billing stand-in (unpaid), the daily and hourly rewards, and the sponsors.
public class StoreRewardsTests
{
	static int Count(string screen, string text)
	{
		// Regex.Escape makes parentheses and dots literal, so "prefab(Clone)/itemAmount" matches
		// as written.
		return Regex.Matches(screen, Regex.Escape(text)).Count;
	}

	[Fact]
	public void Store_ListsThePacks_AndAPurchaseEndsUnpaid()
	{
		using (Play play = new Play().ToHome().Do("send Open OpenDiamondShop", "wait 2"))
		{
			Assert.Contains("DiamondShop/HeaderLabel: Get diamonds", play.Screen);
			Assert.Contains("prefab(Clone)/costAmount: $ 0.99", play.Screen);
			Assert.Contains("HUD/diamondLabel: 50", play.Screen);

			System.IO.TextWriter stdout = System.Console.Out;
			System.IO.StringWriter log = new System.IO.StringWriter();
			// Console output is captured to read the purchase log line. The finally block restores
			// the original writer even if Do throws.
			System.Console.SetOut(log);
			try { play.Do("send prefab(Clone) PurchaseItem", "wait 3"); }
			finally { System.Console.SetOut(stdout); }
			// The purchase is logged as unpaid for pack diamonds_1, and the balance stays at 50.
			Assert.Contains("[Billing stand-in] PurchaseItem 7 diamonds_1 -> unpaid", log.ToString());
			Assert.Contains("HUD/diamondLabel: 50", play.Screen);
			// No processing popup is left blocking the screen after the unpaid purchase.
			Assert.DoesNotContain("[ProcessingPopup]", play.Screen);
		}
	}

	[Fact]
	public void Store_ReopenedBuildsItsRowsOnce()
	{
		using (Play play = new Play().ToHome())
		{
			play.Do("send Open OpenCoinShop", "wait 2", "send Close OpenCoinShop", "wait 2", "send Open OpenCoinShop", "wait 2");
			// Three packs after two opens: rows built again on reopen would make six.
			Assert.Equal(3, Count(play.Screen, "prefab(Clone)/itemAmount"));
		}
	}

	[Fact]
	public void Rewards_DailyThenHourly_PayOnceEach()
	{
		// This test skips ToHome and goes through the login panel to home, so the daily reward
		// screen is still shown.
		using (Play play = new Play().Do("wait 15", "send Open OpenLoginPanel", "wait 3", "send Open OpenHomePage", "wait 5"))
		{
			Assert.Contains("[DailyReward]", play.Screen);
			Assert.Contains("rewardContainers0/dayLabel: Day 1", play.Screen);
			Assert.Contains("HUD/coinsLabel: 5,000", play.Screen);

			play.Do("send DailyReward SelectAnswer", "wait 3");
			Assert.Contains("[HourlyReward]", play.Screen);
			// The daily reward pays 500: 5,000 to 5,500.
			Assert.Contains("HUD/coinsLabel: 5,500", play.Screen);

			play.Do("send HourlyReward SelectAnswer", "wait 3");
			Assert.DoesNotContain("[HourlyReward]", play.Screen);
			// The hourly reward pays 150: 5,500 to 5,650.
			Assert.Contains("HUD/coinsLabel: 5,650", play.Screen);

			// Home again the same hour: neither reward is offered and home comes up.
			play.Do("send Open OpenHomePage", "wait 5");
			Assert.Contains("[HomePage]", play.Screen);
			Assert.DoesNotContain("[DailyReward]", play.Screen);
			Assert.DoesNotContain("[HourlyReward]", play.Screen);
		}
	}

	static Play ToSponsors()
	{
		// The sign-in stand-in keeps its login across starts in one process; a new player is not connected.
		Facebook.Unity.FB.LogOut();
		// Collecting the hourly reward here is why sponsor totals start from 5,650.
		return new Play().ToHome().Do("send HourlyReward SelectAnswer", "wait 2", "send Open OpenGarageScreen", "wait 3",
			"send Open OpenCollectSponsor", "wait 2");
	}

	[Fact]
	public void Sponsor_Chosen_PaysAfterTheVideo()
	{
		using (Play play = ToSponsors())
		{
			Assert.Contains("changeButtonLabel/label: Get sponsored", play.Screen);

			play.Do("send Open OpenSponsorSelect", "wait 2");
			// The first sponsor row pays 400.
			Assert.Contains("sponsorSelectPrefab(Clone)/payRatePrize: 400", play.Screen);

			play.Do("send sponsorSelectPrefab(Clone) OnSponsorClicked", "send SponsorSelect ConfirmSponsor", "wait 3");
			Assert.DoesNotContain("[SponsorSelect]", play.Screen);
			Assert.Contains("changeButtonLabel/label: Change sponsor", play.Screen);
			Assert.Contains("CollectSponsor/payRatePrize: 400", play.Screen);

			// InitialCollect then ShowAds: the payment is credited after the video.
			play.Do("send CollectSponsor InitialCollect", "send CollectSponsor ShowAds", "wait 3");
			Assert.Contains("coinUIObj/coinLabel: 400", play.Screen);
			// 5,650 plus 400.
			Assert.Contains("HUD/coinsLabel: 6,050", play.Screen);
		}
	}

	[Fact]
	public void Sponsor_FacebookBonusGoal_RaisesThePayment()
	{
		using (Play play = ToSponsors().Do("send Open OpenSponsorSelect", "wait 2",
			"send sponsorSelectPrefab(Clone) OnSponsorClicked", "send SponsorSelect ConfirmSponsor", "wait 3"))
		{
			Assert.Contains("bonusPrefab(Clone)/headerLabel: Find friends on Facebook", play.Screen);

			try
			{
				// Tapping the goal connects Facebook. The finally block logs out so later tests
				// start disconnected.
				play.Do("send bonusPrefab(Clone) OnClick", "wait 3");
				// Connected riders get 70 more a day before the four days are paid: (700 / 7 + 70) * 4.
				Assert.Contains("CollectSponsor/payRatePrize: 680", play.Screen);
				// The server pays what the screen shows.
				play.Do("send CollectSponsor InitialCollect", "send CollectSponsor ShowAds", "wait 3");
				// 5,650 plus the 680 shown.
				Assert.Contains("HUD/coinsLabel: 6,330", play.Screen);
			}
			finally { Facebook.Unity.FB.LogOut(); }
		}
	}

	[Fact]
	public void Sponsor_SecondRowTapped_IsChosen_AndItsCollectPopupCloses()
	{
		using (Play play = ToSponsors().Do("send Open OpenSponsorSelect", "wait 2", "send sponsorSelectPrefab(Clone)#2 OnSponsorClicked",
			"send SponsorSelect ConfirmSponsor", "wait 3", "send CollectSponsor InitialCollect"))
		{
			// The second row's sponsor pays 600, distinct from the first row's 400.
			Assert.Contains("CollectSponsor/payRatePrize: 600", play.Screen);
			Assert.Contains("TeamManagerObj/ContentLabel: Watch a video", play.Screen);
			play.Do("send CollectSponsor CloseCollect");
			Assert.DoesNotContain("ContentLabel", play.Screen);
		}
	}
}
