/*
 * Drives leaderboards, score cards, the lucky pick, settings, the rate prompt and back navigation
 * through Play. Each test starts with new Play().ToHome() in a using block and feeds it command
 * strings such as "send <object> <method> [argument]" and "wait <n>". It then asserts on fragments
 * of play.Screen, a text dump of "object/label: text" lines and "[ScreenName]" markers. Some
 * checks read singletons, PlayerPrefs or SecurePrefs directly.
 */
using UnityEngine;
using Xunit;

/// <summary>Jobs 16-18: leaderboards and the score card, the lucky pick, settings.</summary>
public class RanksSettingsTests
{
	[Fact]
	public void DivisionFriendAndTournamentRows_OpenThatRidersScoreCard()
	{
		using (Play play = new Play().ToHome())
		{
			// The home board opens on the division leaderboard, so a division rider's row is there
			// before any toggle.
			Assert.Contains("HomeScreenRankThin(Clone)/username: Rider Eli", play.Screen);
			// The wait lets the score card open. The dump is copied into card so the five checks
			// read one snapshot.
			play.Do("send HomeScreenRankThin(Clone) OnClick", "wait 3");
			string card = play.Screen;
			Assert.Contains("OpenScoreCard/titleDesc: Division 3", card);
			Assert.Contains("OpenScoreCard/playerName: Rider Eli", card);
			Assert.Contains("OpenScoreCard/playerLevel: 6", card);
			Assert.Contains("OpenScoreCard/goldTrophy: 1", card);
			Assert.Contains("OpenScoreCard/playerScore: 6,500", card);

			// A friend's row on the friends board, then a tournament row.
			play.Do("send Open OpenScoreCard", "send Open OpenFriends", "wait 3", "send OpenFriends CloseFriendsScreen", "wait 2",
				"send HomePage OnLBToggleClicked", "wait 2", "send HomeScreenRankThin(Clone) OnClick", "wait 3");
			// Before this tap the card is closed, the friends screen is opened and closed, and the
			// home board is toggled to friends, so the tapped row is a friend's.
			Assert.Contains("OpenScoreCard/playerName: Rider Ana", play.Screen);
			Assert.Contains("OpenScoreCard/playerLevel: 10", play.Screen);
			// A tournament board row answers OnClickLB rather than OnClick, and 001 is the first
			// tournament in the select list.
			play.Do("send Open OpenScoreCard", "send Open OpenTournamentSelect", "wait 3", "send 001 OnClick", "wait 2",
				"send TournamentSelect EnterTournLeaderboard", "wait 3", "send 001 OnClickLB", "wait 3");
			Assert.Contains("OpenScoreCard/title: Weekend Trophy", play.Screen);
			Assert.Contains("OpenScoreCard/playerName: Rider Ben", play.Screen);
			Assert.Contains("OpenScoreCard/playerScore: 5,133", play.Screen);
		}
	}

	[Fact]
	public void LeaderboardToggle_SwitchesToFriendsAndBack()
	{
		using (Play play = new Play().ToHome())
		{
			play.Do("send HomePage OnLBToggleClicked", "wait 2");
			// On the friends board the row shows the add-a-friend label, and no division rider is
			// listed.
			Assert.Contains("HomeScreenRankThin(Clone)/socialLabel: Add a friend", play.Screen);
			Assert.DoesNotContain("Rider Eli", play.Screen);
			// A second toggle restores the division board.
			play.Do("send HomePage OnLBToggleClicked", "wait 2");
			Assert.Contains("HomeScreenRankThin(Clone)/username: Rider Eli", play.Screen);
		}
	}

	[Fact]
	public void LuckyPick_WithCoins_ChargesTheFeeAndRevealsThePickedPrize()
	{
		using (Play play = new Play().ToHome())
		{
			play.Do("send Open OpenGatchaScreen", "wait 1", "send gachaPitboardController OnGatchaButtonCoinClicked", "wait 15",
				"send gachaPitboardItemPrefab(Clone) OnClick", "wait 5");
			Assert.Contains("HUD/coinsLabel: 5,400", play.Screen);
			// The prize label is any number followed by "x", so the regex accepts whatever
			// quantity was picked.
			Assert.Matches(@"gachaPitboardItemPrefab\(Clone\)/label: \d+x", play.Screen);
			// After the pick, exactly one item remains in the pitboard grid.
			Assert.Single(GachaScreenController.Instance.gachaPitboardController.grid.GetComponentsInChildren<GatchaPitboardItem>());
		}
	}

	[Fact]
	public void LuckyPick_WithTooFewDiamonds_ShowsTheErrorAndChargesNothing()
	{
		using (Play play = new Play().ToHome())
		{
			play.Do("send Open OpenGatchaScreen", "wait 1", "send gachaPitboardController OnGatchaButtonDiamondClicked", "wait 2");
			Assert.Contains("Not enough diamonds.", play.Screen);
			// The balance stays at a new player's 50 diamonds.
			Assert.Contains("HUD/diamondLabel: 50", play.Screen);
		}
	}

	[Fact]
	public void Settings_PickLanguage_AndMutedMusicShowsOnReopen()
	{
		using (Play play = new Play().ToHome())
		{
			// The true argument opens the language list.
			play.Do("send Open OpenSettings", "wait 1", "send OpenSettings OpenLanguageFile true", "wait 1");
			Assert.Contains("languagePrefab(Clone)/languageLabel: English", play.Screen);
			play.Do("send languagePrefab(Clone) OnClick", "wait 2");
			// Choosing a language closes the list, so no language row remains.
			Assert.DoesNotContain("languagePrefab(Clone)", play.Screen);
			Assert.Contains("OpenSettings/selectedLang: English", play.Screen);

			// The settings are closed and reopened so the toggles are rebuilt from the stored mute
			// state.
			play.Do("send Audio MuteAllBgm true", "send Close OpenSettings", "wait 1", "send Open OpenSettings", "wait 1");
			Assert.Equal(1, PlayerPrefs.GetInt("MuteBgm"));
			// The music row shows its off toggle while the sound-effects row still shows on.
			Assert.True(Host.Scenes.FindAny("bgmMute").transform.Find("toggleOff").GetComponent<UIToggle>().value);
			Assert.True(Host.Scenes.FindAny("sfxMute").transform.Find("toggleOn").GetComponent<UIToggle>().value);
		}
	}

	[Fact]
	public void RateApp_NotEnjoying_LeadsToHelpAndMarksRated()
	{
		using (Play play = new Play().ToHome())
		{
			play.Do("send RateMyDylan TransitionIn", "wait 1");
			Assert.Contains("RateMyDylan/MessageA: Do you enjoy the game?", play.Screen);
			// Answering the first question this way leads to the second message.
			play.Do("send RateMyDylan OpenSecondMessageA", "send RateMyDylan OpenRateMyApp", "wait 1");
			Assert.Contains("RateMyDylan/MessageB: Tell us how we can do better.", play.Screen);
			// This path stores 2 under "Rated".
			Assert.Equal(2, SecurePrefs.GetInt("Rated"));
			Assert.True(Singleton<Game>.Instance.isHelpshifted);
		}
	}

	[Fact]
	public void Settings_SpanishRelabelsTheHomeScreen_AndTheSoundSwitchMutes()
	{
		using (Play play = new Play().ToHome())
		{
			string errors = "";
			// Every logged line starting with "ERROR:" is collected, so errors during the language
			// switch fail the test even if the labels come out right.
			Engine.LogHandler = line => { if (line.StartsWith("ERROR:")) errors += line; };
			// "#2" addresses the second object with that name: the second language row, and the
			// second toggleOff, which the asserts show mutes sound effects.
			play.Do("send Open OpenSettings", "wait 1", "send OpenSettings OpenLanguageFile true", "wait 1",
				"send languagePrefab(Clone)#2 OnClick", "wait 2", "send toggleOff#2 OnClick", "send Close OpenSettings", "wait 1");
			Assert.Empty(errors);
			Assert.Contains("HomePage/garageLabel: Carrera rápida", play.Screen);
			Assert.True(Singleton<Audio>.Instance.muteSfx);
			// Only sound effects are muted; music stays on.
			Assert.False(Singleton<Audio>.Instance.muteBgm);
		}
	}

	[Fact]
	public void PreviousScreen_ClosesTheScoreCardBackToTheHomeScreen()
	{
		// Home is registered as the previous screen before the card opens, and the card as current
		// after it opens. OpenPreviousScreen then returns home.
		using (Play play = new Play().ToHome().Do("send HomePageKey RegisterPreviousScreen", "send HomeScreenRankThin(Clone) OnClick", "wait 3",
			"send OpenScoreCardKey RegisterCurrentScreen", "send Open OpenPreviousScreen", "wait 2"))
		{
			Assert.DoesNotContain("[OpenScoreCard]", play.Screen);
			Assert.Contains("[HomePage]", play.Screen);
		}
	}

	[Fact]
	public void RatePrompt_AfterANewBestFromTheThirdRace_NotWithoutANewBest()
	{
		// The friends screen loads the friends leaderboard with the player's row.
		using (Play play = new Play().ToHome().Do("send Open OpenFriends", "wait 3"))
		{
			// Two races behind the player.
			Singleton<Player>.Instance.RaceOrdinal = 2;
			// The circuit is loaded directly after RaceOrdinal is set to 2, so this race counts as
			// the player's third.
			UnityEngine.SceneManagement.SceneManager.LoadScene("qatar");
			play.Do(RaceTests.Race).Do("wait 160");
			int score = IxraLiaGameplay.Instance.gGameScore;
			// The player's row on the friends leaderboard, found by user id, carries this race's
			// score.
			Assert.Equal(score, Singleton<SocialFeats>.Instance.rankList.Find(r => r.userId == Player.Instance.Id).score);
			// A new best on the third race brings up the rate prompt.
			Assert.Contains("animatorObject/MessageA: Do you enjoy the game?", play.Screen);

			UnityEngine.SceneManagement.SceneManager.LoadScene("qatar");
			play.Do(RaceTests.Race).Do("wait 160");
			// The second race is no new best.
			Assert.True(IxraLiaGameplay.Instance.gGameScore <= score);
			// Without a new best no prompt shows.
			Assert.DoesNotContain("MessageA", play.Screen);
		}
	}
}
