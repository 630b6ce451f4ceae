/*
 * Covers tournament entry, the FWC screens, and tournament and round prize claims, driving the app
 * through Play. ToTournamentLeaderboard opens the tournament list from home, selects the row whose
 * object name is given ("001", "002" or "003"), and enters that tournament's leaderboard. Race
 * tests then send ProceedToRace, wait for the circuit to load, play RaceTests.Race and wait 160 to
 * finish. Environment variables are set just around the Play start they configure and cleared
 * afterwards, so other tests get defaults.
 */
using Xunit;

public class TournamentFwcTests
{
	static Play ToTournamentLeaderboard(string item)
	{
		// OpenTournamentSelect is sent before home is closed; the wait lets the list build before
		// the row is tapped.
		return new Play().ToHome().Do("send Open OpenTournamentSelect", "send Close OpenHomePage", "wait 3",
			"send " + item + " OnClick", "wait 1", "send TournamentSelect EnterTournLeaderboard", "wait 3");
	}

	[Fact]
	public void Tournament_ListEnterPayAndRace_RequestsTheTournamentsCircuit()
	{
		using (Play play = ToTournamentLeaderboard("001"))
		{
			Assert.Contains("[TournamentLeaderboard]", play.Screen);
			Assert.Contains("TournamentLeaderboard/tournamentTitle: Weekend Trophy", play.Screen);
			Assert.Contains("000/name: Rider Ana", play.Screen);
			Assert.Contains("prizesType20/prizeAmount: 2000", play.Screen);

			// Proceeding pays the entry and queues the tournament's circuit behind the reload
			// screen.
			play.Do("send TournamentLeaderboard ProceedToRace", "wait 3");
			Assert.True(Singleton<Tournament>.Instance.selectedTournament.isJoined);
			Assert.Equal("riohondo", Singleton<Game>.Instance.SceneName);
			Assert.Contains("[ReloadScreen]", play.Screen);
			// The entry takes coins (5,300 left) and one race ticket (4/5).
			Assert.Contains("HUD/coinsLabel: 5,300", play.Screen);
			Assert.Contains("HUD/raceTickets: 4/5", play.Screen);
			// After the wait the reload screen has loaded the circuit.
			play.Do("wait 12");
			Assert.Equal("riohondo", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
		}
	}

	[Fact]
	public void Tournament_EntryFeeNotAffordable_NoRace()
	{
		// The third tournament costs 300 diamonds; a new player has 50.
		using (Play play = ToTournamentLeaderboard("002"))
		{
			play.Do("send TournamentLeaderboard ProceedToRace", "wait 3");
			// The unaffordable fee leaves the tournament unjoined, shows an error, and keeps
			// diamonds at 50.
			Assert.False(Singleton<Tournament>.Instance.selectedTournament.isJoined);
			Assert.DoesNotContain("[ReloadScreen]", play.Screen);
			Assert.Contains("[ErrorPopup]", play.Screen);
			Assert.Contains("HUD/diamondLabel: 50", play.Screen);
			// The refused join unlocks the screen again.
			Assert.DoesNotContain("[ProcessingPopup]", play.Screen);
			// An inactive ColliderObj means the leaderboard takes input again.
			Assert.False(UnityEngine.Object.FindObjectOfType<TournamentLbController>().transform.Find("ColliderObj").gameObject.activeSelf);
		}
	}

	[Fact]
	public void Fwc_Screen_ShowsRidersAndContributorStandings()
	{
		using (Play play = new Play().ToHome().Do("send Open OpenFWCScreen", "wait 3"))
		{
			Assert.Contains("[FWCScreen]", play.Screen);
			Assert.Contains("FWCScreen/playerUsername: Player" + Singleton<Player>.Instance.Id, play.Screen);
			Assert.Contains("FWCRightContainer(Clone)/pointsLabel: 2,450 points", play.Screen);
			Assert.Contains("FWCRightContainer(Clone)/riderName: Dovizioso", play.Screen);
			Assert.Matches(@"FWCScreen/roundLabel: Round \d+/18", play.Screen);
			play.Do("send Open OpenFWC", "wait 1");
			// In the regex, "\d+" accepts any round and " +" one or more spaces before "1.".
			Assert.Matches(@"FWCpopup/tickerLabel: Round \d+/18 leaders: +1\. Dovizioso", play.Screen);
		}
	}

	[Fact]
	public void BackKey_WalksBackFromTheLeaderboardToTheHomeScreen()
	{
		// RegisterBackBtn sets the back target from leaderboard to entry screen; a second back
		// press then reaches home.
		using (Play play = ToTournamentLeaderboard("001").Do("send Open RegisterBackBtn TourLeaderToTourEntryBack", "send Menu TriggerBackButton", "wait 3"))
		{
			Assert.Contains("[TournamentSelect]", play.Screen);
			Assert.DoesNotContain("[TournamentLeaderboard]", play.Screen);
			play.Do("send Menu TriggerBackButton", "wait 3");
			Assert.Contains("[HomePage]", play.Screen);
			Assert.DoesNotContain("[TournamentSelect]", play.Screen);
			// Backing out to home also clears the tournament flag.
			Assert.False(Singleton<Game>.Instance.isTournament);
		}
	}

	[Fact]
	public void Tournament_Raced_TheBoardShowsThePlayersScoreAndRank()
	{
		// The wait after ProceedToRace lets the circuit load before the race presses.
		using (Play play = ToTournamentLeaderboard("001").Do("send TournamentLeaderboard ProceedToRace", "wait 12").Do(RaceTests.Race))
		{
			play.Do("wait 160");
			// The score is read from the result screen before SetUpNextScene leaves it.
			string score = UnityEngine.Object.FindObjectOfType<PostGameController>().score.ToString("n0");
			play.Do("send HomeButton SetUpNextScene", "wait 12");
			// Row 000, the board's top row, is the player's after the race.
			Assert.Contains("000/name: Player" + Singleton<Player>.Instance.Id, play.Screen);
			Assert.Contains("000/score: " + score, play.Screen);
			// The rank plate shows only for a rider who has raced.
			Assert.Contains("000/rank: ", play.Screen);
		}
	}

	[Fact]
	public void Fwc_RaceOnAProBike_CountsTheRidersContributionAndShowsThePostRace()
	{
		// The start coins are set only for this Play's construction and cleared right after, so
		// other tests keep the default balance.
		System.Environment.SetEnvironmentVariable("GAME_START_COINS", "2000000");
		Play play = new Play();
		System.Environment.SetEnvironmentVariable("GAME_START_COINS", null);
		// The coins buy a bike. The garage scrolls right to centre it, equips it and starts the
		// race.
		using (play.ToHome().Do("send HomePage OpenBuyBikes", "wait 3", "send OpenBuyBikes BuyUsingCoins", "wait 3", "send Close OpenBuyBikes",
			"send Close OpenHomePage", "send Open OpenGarageScreen", "wait 3", "send OpenGarage RightScroll", "wait 2",
			"send OpenGarage EquipCenteredBike", "wait 2", "send CompulsivePurchase EquipCenteredBike", "wait 12").Do(RaceTests.Race))
		{
			play.Do("wait 160");
			ulong score = UnityEngine.Object.FindObjectOfType<PostGameController>().score;
			Assert.Contains("animatorObject/bottomDescription: You scored " + score.ToString("n0") + " points for Valentino Rossi.", play.Screen);
			// The contribution is matched by last name and by the same ulong score the result
			// screen shows.
			Assert.Contains(Singleton<Leaderboard>.Instance.fwcContributors.playerContributions, c => c.lastName == "Rossi" && c.score == score);
		}
	}

	[Fact]
	public void FwcRoundPrize_TheOpenClaimFormIsFilledAndSent_TheServersRefusalShowsUnderTheErrorHeader()
	{
		using (Play play = new Play().ToHome())
		{
			// As the round-prize message's OpenSendReplyReward leaves it; the tournament claim form stays closed.
			Singleton<Game>.Instance.FWCRewardInfo.type = "FWCRound";
			Singleton<Game>.Instance.FWCRewardInfo.receipt = "18";
			// The reward info is filled as the round-prize message would leave it, and the sender
			// screen is brought in directly.
			Singleton<Menu>.Instance.TransitionKeys("RewardFWCSender", TransitionState.In);
			// "type" commands fill the claim form's fields before it is sent.
			play.Do("wait 1", "type email rider@example.com", "type address 1 Paddock Road", "send RewardFWCSender SendRewardReply", "wait 3");
			Assert.Contains("ErrorPopup/msgHeader: Your request could not be completed.", play.Screen);
			// The server's refusal text shows under the error header.
			Assert.Contains("ErrorPopup/msgContent: no round prize to claim", play.Screen);
		}
	}

	[Fact]
	public void TournamentPrize_TheEndedCupsWinnerClaimsItOnceFromTheInbox()
	{
		// The Quick Cup (the fourth tournament) ends 40 s after the server starts (the screens count it down in game time).
		System.Environment.SetEnvironmentVariable("GAME_QUICK_CUP_SECONDS", "40");
		// end is 42 s from now, 2 s past the cup's 40 s end on the server.
		System.DateTime end = System.DateTime.UtcNow.AddSeconds(42);
		try
		{
			using (Play play = ToTournamentLeaderboard("003").Do("send TournamentLeaderboard ProceedToRace", "wait 15")
				.Do(RaceTests.Race).Do("wait 160", "send HomeButton SetUpNextScene", "wait 12"))
			{
				// The leaderboard counted the cup down in game time, which runs ahead of the server's clock.
				Assert.Contains("ErrorPopup/msgContent: This tournament has ended.", play.Screen);
				// Sleeps in real time until end so the server sees the cup ended. Max(0, …) keeps
				// the span from going negative when end has passed.
				System.Threading.Thread.Sleep(System.TimeSpan.FromTicks(System.Math.Max(0, (end - System.DateTime.UtcNow).Ticks)));
				play.Do("send ErrorPopup OnClickButton", "send Open OpenInbox", "wait 3", "send inboxItemPrefab(Clone) OnClick", "wait 2");
				// The ended cup's winner gets an inbox message naming place, cup and prize.
				Assert.Contains("InboxMessageView/messageLabel: You finished 1st in Quick Cup and won 500 coins!", play.Screen);
				play.Do("send InboxMessageView OpenSendReplyReward", "wait 1", "type name Local Rider",
					"type email rider@example.com", "type address 1 Paddock Road", "send RewardTournamentSender SendRewardReply", "wait 3");
				Assert.DoesNotContain("[ErrorPopup]", play.Screen);
				// A successful claim marks the inbox message claimed.
				Assert.Equal("claimed", Singleton<SocialFeats>.Instance.inboxList[0].state);
				play.Do("send RewardTournamentSender SendRewardReply", "wait 3");
				// Sending the claim again is refused.
				Assert.Contains("ErrorPopup/msgContent: tournament reward already claimed", play.Screen);
			}
		}
		finally { System.Environment.SetEnvironmentVariable("GAME_QUICK_CUP_SECONDS", null); }
	}
}
