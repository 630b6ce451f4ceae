using System.Collections.Generic;
using System.Linq;
using Facebook.Unity;
using UnityEngine;
using Xunit;

// Popups, notices and errors; Facebook, rewarded ads; secure preferences; debug tools.
public class PopupsServicesTests
{
	/// <summary>Runs the action and returns the error lines the game logged meanwhile.</summary>
	static List<string> Errors(System.Action action)
	{
		List<string> errors = new List<string>();
		System.Action<string> old = Engine.LogHandler;
		Engine.LogHandler = line => { if (line.StartsWith("ERROR:")) errors.Add(line); };
		try { action(); }
		finally { Engine.LogHandler = old; }
		return errors;
	}

	[Fact]
	public void ServerPopup_ShowsOnTheHomeScreenOnce_AndIsMarkedReadWhenDismissed()
	{
		using (Play play = new Play().ToHome())
		{
			// The inbox refresh brings the server's popup messages; the home screen shows them when it opens.
			play.Do("send OpenInbox UpdateInbox", "wait 2", "send Close OpenHomePage", "wait 2", "send Open OpenHomePage", "wait 4");
			Assert.Contains("[GlobalDylan]", play.Screen);
			Assert.Contains("GlobalDylan/msgContent: Your garage is open. Pick a bike and start racing!", play.Screen);
			Assert.Contains("Dylan Grey", play.Screen);

			play.Do("send GlobalDylan OnClickButton", "wait 2");
			Assert.DoesNotContain("[GlobalDylan]", play.Screen);
			Assert.Empty(Singleton<SocialFeats>.Instance.popupList);

			// Read on the server: the next refresh brings no popup back.
			play.Do("send OpenInbox UpdateInbox", "wait 2", "send Close OpenHomePage", "wait 2", "send Open OpenHomePage", "wait 4");
			Assert.DoesNotContain("[GlobalDylan]", play.Screen);
		}
	}

	[Fact]
	public void OutOfTickets_ShowsTheErrorPopup_AndConsumesNothing()
	{
		using (Play play = new Play().ToHome())
		{
			for (int i = 0; i < 5; i++) play.Do("send Open ConsumeRaceTicket", "wait 1");
			Assert.Contains("HUD/raceTickets: 0/5", play.Screen);
			Assert.DoesNotContain("[ErrorPopup]", play.Screen);

			play.Do("send Open ConsumeRaceTicket", "wait 1");
			Assert.Contains("ErrorPopup/msgContent: You ran out of tickets!", play.Screen);
			Assert.Contains("HUD/raceTickets: 0/5", play.Screen);

			play.Do("send ErrorPopup OnClickButton", "wait 1");
			Assert.DoesNotContain("[ErrorPopup]", play.Screen);
		}
	}

	[Fact]
	public void FacebookLogin_FromTheLoginPanel_SignsInAndOffersInvites()
	{
		using (Play play = new Play())
		{
			play.Do("wait 15", "send Open ConnectToFacebook", "wait 5", "send Open OpenHomePage", "wait 5",
				"send DailyReward SelectAnswer", "wait 3");
			Assert.True(FB.IsLoggedIn);
			Assert.Contains("HomeScreenRankThin(Clone)/username: " + Singleton<Player>.Instance.UserInfo.username, play.Screen);
			Assert.NotEqual("Player" + Singleton<Player>.Instance.Id, Singleton<Player>.Instance.UserInfo.username);

			// On the friends board a Facebook friend who doesn't play yet gets an invite row; tapping it sends the request.
			play.Do("send HomePage OnLBToggleClicked", "wait 3");
			FriendScoreItemView invite = Object.FindObjectsOfType<FriendScoreItemView>()
				.First(v => v.transform.Find("inviteButton") != null && v.transform.Find("inviteButton").gameObject.activeSelf);
			Assert.Empty(Errors(() => { invite.SendMessage("OnClick"); Engine.Frame(); }));
		}
	}

	[Fact]
	public void RewardedAd_ForTheSponsorPayment_IsWatchedToTheEnd()
	{
		using (Play play = new Play().ToHome())
		{
			play.Do("send Open OpenCollectSponsor", "wait 2", "send CollectSponsor ShowAds");
			Assert.True(Singleton<Game>.Instance.isPlayingAds);
			play.Do("wait 2");
			Assert.Equal(2, UnityAdsManager.Manager.resultValue);
			Assert.False(Singleton<Game>.Instance.isPlayingAds);
			Assert.Equal(1, SecurePrefs.GetInt("FirsAdWatch"));
		}
	}

	[Fact]
	public void PopupCounters_AreKeptEncryptedUnderHiddenNames_AndReadBackAtStart()
	{
		using (Play play = new Play().ToHome())
		{
			MerchandisingPopupTriggers triggers = MerchandisingPopupTriggers.Instance;
			for (int i = 0; i < 4; i++) triggers.UpdateRaceStart();
			play.Do("send MerchandisingPopupTriggers OnApplicationQuit");
			triggers.UpdateRaceStart();
			Assert.Equal(5, triggers.TotalRaces());

			Assert.False(PlayerPrefs.HasKey("totalRaces"));
			string stored = PlayerPrefs.GetString(SecurePrefs.Md5(SecurePrefs.keys[0] + "totalRaces"));
			Assert.NotEmpty(stored);
			Assert.NotEqual("4", stored);

			// Start reads what the quit saved: counters since then are lost.
			play.Do("send MerchandisingPopupTriggers Start");
			Assert.Equal(4, triggers.TotalRaces());
			Assert.True(triggers.HasMoreThanThreeRaces());
		}
	}

	[Fact]
	public void DebugPanel_InARace_ShowsTheFrameRateAndButtons_UntilToggledOff()
	{
		using (Play play = new Play().ToHome().Do(RaceTests.ToRace).Do("wait 14", "send AccelerateButton OnPress true"))
		{
			Assert.Contains("DebugUIObj/FPSLabel: 30f ac: 1 bk: 0", play.Screen);
			play.Do("send DebugUI OnDebugUIToggle");
			Assert.DoesNotContain("FPSLabel", play.Screen);
		}
	}
}
