using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The race is built as the host builds it: the simulation and the rules on one object, the two
// buttons that NGUI presses, and the finish line banner.
public class RaceTests
{
	static IxraLiaGameplay NewRace()
	{
		Engine.Reset();
		PlayerPrefs.SetInt("PlayerFTUE", 1);
		IxraLiaGamePlugin.gPauseSimulation = false;
		GameObject race = new GameObject("Race");
		race.AddComponent<IxraLiaGamePlugin>();
		return race.AddComponent<IxraLiaGameplay>();
	}

	static void RunToGreenLight(IxraLiaGameplay race)
	{
		race.OnAccelerateButtonDown();
		while (race.gCheckpointTimer < 0f)
			Engine.Frame();
	}

	static float Step()
	{
		return IxraLiaGamePlugin.Instance.vehicleSpeed[0] * Engine.FixedStep;
	}

	/// <summary>Runs frames until the player is within one frame of the next marker of a kind.</summary>
	static void RunToMarker(bool brake)
	{
		while ((brake ? MarkerBillboard.BrakeMarkerDistance : MarkerBillboard.AccelMarkerDistance) > Step())
			Engine.Frame();
	}

	[Fact]
	public void Accelerating_and_braking_at_the_markers_finishes_the_laps_with_a_score()
	{
		IxraLiaGameplay race = NewRace();
		GameObject accel = new GameObject("AccelerateButton");
		accel.AddComponent<AccelerateButtonController>();
		GameObject brake = new GameObject("BrakeButton");
		brake.AddComponent<BrakeButtonController>();
		FinishLineController finishLine = new GameObject("FinishLine").AddComponent<FinishLineController>();
		accel.SendMessage("OnPress", true);
		brake.SendMessage("OnPress", true);
		Engine.Frame();
		// The brake goes at the green light, then each marker gets its button.
		while (race.gCheckpointTimer < 0f)
			Engine.Frame();
		brake.SendMessage("OnPress", false);

		for (int frames = 0; frames < 30 * 400 && race.gPlayerGameState.mCurrentLap <= race.gMaxLaps; frames++)
		{
			if (MarkerBillboard.BrakeMarkerDistance <= Step() && race.gAccelButtonPressed)
			{
				accel.SendMessage("OnPress", false);
				brake.SendMessage("OnPress", true);
			}
			else if (MarkerBillboard.AccelMarkerDistance <= Step() && race.gBrakeButtonPressed)
			{
				brake.SendMessage("OnPress", false);
				accel.SendMessage("OnPress", true);
			}
			Engine.Frame();
		}

		Assert.Equal(race.gMaxLaps + 1, race.gPlayerGameState.mCurrentLap);
		Assert.True(race.gCheckpointTimer > 0f);
		Assert.Equal(race.gMaxLaps * 8, race.gMaxPerfects);
		// Letting the brake go at the green light was a perfect start.
		Assert.Equal(race.gMaxPerfects + 1, race.gMaxCombo);
		Assert.True(race.gGameScore > race.gMaxPerfects * race.gPlayerSettings.pointsForPerfect);
		Assert.Equal(race.gPlayerGameState.mOfficialPosition.ToString(), finishLine.finalPosLAbel.text);
	}

	[Fact]
	public void A_perfect_brake_extends_the_combo_and_a_miss_or_a_passed_marker_ends_it()
	{
		IxraLiaGameplay race = NewRace();
		RunToGreenLight(race);
		RunToMarker(true);
		int score = race.gGameScore;

		race.OnAccelerateButtonRelease();
		race.OnBrakeButtonDown();

		Assert.Equal(1, race.gMaxPerfects);
		Assert.Equal(1, race.gGameCombo);
		Assert.Equal(score + (int)(race.gPlayerSettings.pointsForPerfect * race.gGameScoreMultiplier), race.gGameScore);

		// The throttle half a second before its marker is outside the timing window.
		while (MarkerBillboard.AccelMarkerDistance > IxraLiaGamePlugin.Instance.vehicleSpeed[0] * 0.5f)
			Engine.Frame();
		race.OnBrakeButtonRelease();
		race.OnAccelerateButtonDown();
		Assert.Equal(0, race.gGameCombo);
		Assert.Equal(1f, race.gGameScoreMultiplier);

		// A marker passed without its press.
		RunToMarker(true);
		race.OnAccelerateButtonRelease();
		race.OnBrakeButtonDown();
		Assert.Equal(1, race.gGameCombo);
		Engine.Run(IxraLiaGameplay.kTimingWindow + 3f);
		Assert.Equal(0, race.gGameCombo);
	}

	[Fact]
	public void The_checkpoint_timer_running_out_stops_the_race()
	{
		IxraLiaGameplay race = NewRace();
		RunToGreenLight(race);
		race.OnAccelerateButtonRelease();

		Engine.Run(IxraLiaGameplay.kStartTime + 1f);
		float distance = IxraLiaGamePlugin.Instance.vehicleDistance[0];
		race.OnAccelerateButtonDown();
		Engine.Run(2f);

		Assert.True(IxraLiaGamePlugin.gPauseSimulation);
		Assert.Equal(0f, race.gCheckpointTimer);
		Assert.Equal(distance, IxraLiaGamePlugin.Instance.vehicleDistance[0]);
	}

	[Fact]
	public void Passing_a_rider_counts_once_the_passing_meter_has_run_down()
	{
		IxraLiaGameplay race = NewRace();
		RunToGreenLight(race);
		int start = race.gPlayerGameState.mOfficialPosition;
		while (race.gPlayerGameState.mStanding == start)
			Engine.Frame();

		Assert.True(race.gPlayerGameState.mShowPassingMeter);
		Assert.Equal(start, race.gPlayerGameState.mOfficialPosition);
		Assert.Equal(0, race.gMaxPassing);

		Engine.Run(IxraLiaGameplay.kPassMeterTime + 0.1f);

		Assert.True(race.gPlayerGameState.mOfficialPosition < start);
		Assert.Equal(start - race.gPlayerGameState.mOfficialPosition, race.gMaxPassing);
		Assert.Equal(10 * race.gMaxPassing, race.gCoinCount);
	}

	[Fact]
	public void The_hosts_circuit_scene_plays_by_typed_presses_from_the_start_lights_to_the_result_screen()
	{
		using (Play play = new Play().ToHome())
		{
			// Job 8: the player is a race short of level 2 (base XP 1,000,000); the race's score is its XP.
			Singleton<Endpoints>.Instance.SendUserLevel(999000, 1);
			play.Do("wait 1");
			int coins = Player.Instance.PlayerCoins;
			// The circuit the reload screen loads; a new player's first race carries the tutorial.
			SceneManager.LoadScene("qatar");
			play.Do(Race).Do("wait 160");

			IxraLiaGameplay race = IxraLiaGameplay.Instance;
			Assert.Equal(race.gMaxLaps + 1, race.gPlayerGameState.mCurrentLap);
			Assert.Contains("lowerObj/finalPosLAbel: " + race.gPlayerGameState.mOfficialPosition, play.Screen);
			Assert.Contains("PostScreen/scoreLabel: " + race.gGameScore.ToString("n0"), play.Screen);
			// The result's buttons come up once the coins have counted up.
			Assert.NotNull(GameObject.Find("HomeButton"));

			// Job 8: the server read the encrypted result and credited its coins and XP: a new level.
			PostGameController result = Object.FindObjectOfType<PostGameController>();
			int earned = result.TotalCoinsEarn, bonus = result.paidSocialBonus ? 100 : 0;
			Assert.Contains("PostScreen/coinsLabel: " + earned.ToString("n0"), play.Screen);
			Assert.Equal(coins + earned, Player.Instance.PlayerCoins);
			Assert.Contains("You reached level 2!", play.Screen);
			// A watched ad doubles the race's coins, the social bonus once.
			play.Do("send PostScreen OpenAdwatchObj", "send PostScreen ShowAds", "wait 2");
			Assert.Contains("PostScreen/coinsLabel: " + ((earned - bonus) * 2 + bonus).ToString("n0"), play.Screen);
			play.Do("send HomeButton SetUpNextScene", "wait 12");
			Assert.Contains("HUD/coinsLabel: " + (coins + 2 * earned - bonus).ToString("n0"), play.Screen);
			Assert.Contains("HUD/levelLabel: 2", play.Screen);
		}
	}

	[Fact]
	public void Three_races_from_one_launch_carry_the_bikes_stat_and_boost_and_spend_a_ticket_each()
	{
		string toBoosts = "send Close OpenHomePage|send Open OpenGarageScreen|send Open OpenGarageToHomeBackBtn|wait 3";
		using (Play play = new Play().ToHome().Do(toBoosts.Split('|')))
		{
			// A level of acceleration (to 2) and a qualifying position are bought before the first race.
			play.Do("send OpenGarage OpenBuyStat 2", "wait 1", "send OpenGarage UpdateStat", "wait 3",
				"send OpenGarage EquipCenteredBike", "wait 2", "send 04 PurchaseBoost", "wait 3");
			Assert.Contains("04/count: 1", play.Screen);
			for (int race = 1; race <= 3; race++)
			{
				play.Do("send CompulsivePurchase EquipCenteredBike", "wait 14");
				Assert.Equal(0.2f, IxraLiaGameplay.gAccelUpgrade, 3);
				Assert.Equal(race == 1, IxraLiaGameplay.Instance.gPlayerGameState.mStanding < IxraLiaGamePlugin.numberOfVehicles);
				play.Do("send PauseScreen ShowPostGame", "wait 3", "send HomeButton SetUpNextScene", "wait 12");
				Assert.Contains("HUD/raceTickets: " + (5 - race) + "/5", play.Screen);
				// The server's tickets and boosts, asked again, are the same.
				Singleton<Endpoints>.Instance.RaceTicketGetInfo();
				Singleton<Endpoints>.Instance.GetPerfBoostList();
				play.Do(toBoosts.Split('|')).Do("send OpenGarage EquipCenteredBike", "wait 2");
				Assert.Contains("HUD/raceTickets: " + (5 - race) + "/5", play.Screen);
				Assert.Contains("04/count: 0", play.Screen);
			}
		}
	}

	/// <summary>From the home screen to the race with the equipped bike: the garage, then the boosts screen's go; a wait then loads the race.</summary>
	internal static readonly string[] ToRace = { "send Close OpenHomePage", "send Open OpenGarageScreen", "wait 3", "send OpenGarage EquipCenteredBike",
		"wait 2", "send CompulsivePurchase EquipCenteredBike" };

	/// <summary>A race's presses from its scene's start (brake and throttle held, the tutorial's brake); "wait 160" then finishes it.</summary>
	internal static readonly string[] Race = { "send BrakeButton OnPress true", "send AccelerateButton OnPress true", "wait 8",
		"send BrakeButton OnPress false", "wait 12", "send BrakeButton OnPress true", "wait 3", "send BrakeButton OnPress false" };

	[Fact]
	public void The_HUD_follows_the_bonus_goal_and_a_reached_goal_pays_its_reward_and_draws_the_next()
	{
		using (Play play = new Play().ToHome())
		{
			// The race-ticket goal, within reach of one perfect.
			Player player = Player.Instance;
			player.generatedGoal = player.bonusGoalList.Find(g => g.rewardCurrency == "RaceTickets");
			player.generatedGoal.goalTarget = 1;
			int tickets = player.PlayerRaceTickets;
			SceneManager.LoadScene("qatar");
			play.Do(Race);
			Assert.Contains("GameplayHUD/bonusTargetNameLabel: Perfectionist", play.Screen);
			Assert.Contains("GameplayHUD/bonusTargetLabel: " + IxraLiaGameplay.Instance.gMaxPerfects + "/1", play.Screen);

			play.Do("wait 160");
			Assert.Equal(tickets + 1, player.PlayerRaceTickets);
			Assert.NotEqual("Perfectionist", player.generatedGoal.name);
		}
	}
}
