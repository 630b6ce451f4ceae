using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The race rules. The player brakes at each corner's brake marker and opens the throttle again at
/// its accelerate marker; every press is timed against its marker in seconds. Within
/// gTimingPerfectThreshold it is a perfect, within gTimingThreshold a good one: both add to the combo
/// and score points times the multiplier, which grows with the combo. A press outside the window, or
/// a marker passed without its press, is a miss and ends the combo. Passing a rider counts once the
/// passing meter has run down, and pays points and coins. Each corner exit is a checkpoint that adds
/// time to the checkpoint timer; when the timer runs out the race stops, to go on only if the player
/// continues. After gMaxLaps laps the race is finished.
/// </summary>
public class IxraLiaGameplay : MonoBehaviour
{
	public static IxraLiaGameplay Instance;

	// Timing windows in seconds, tutorial flag and bike upgrades (0 to 1; SceneLoader sets them
	// from the equipped bike's stats).
	public static float gTimingThreshold = 0.15f;
	public static float gTimingPerfectThreshold = 0.05f;
	public static bool gEnableFTUE = false;
	public static float gAccelUpgrade = 0.5f;
	public static float gBrakingUpgrade = 0.5f;
	public static float gHandlingUpgrade = 0.5f;

	public IxraLiaPlayerGameState gPlayerGameState;
	public IxraLiaPlayerSettings gPlayerSettings;
	public IxraLiaCameraState gCameraState;

	public bool gAccelButtonPressed = false;
	public bool gBrakeButtonPressed = false;

	public int gGameScore = 0;
	public int gGameCombo = 0;
	public int gMaxCombo = 0;
	public float gGameScoreMultiplier = 1f;
	public int gPerfectScore = 0;
	public int gMaxPerfects = 0;
	public int gMaxPassing = 0;
	public int gMaxSpeed = 0;
	public int gCoinCount = 0;
	public float gCoinPassMultiplier = 1f;
	public string gPassString = "0";
	public int mRacerType = 0;

	/// <summary>Seconds left to reach the next checkpoint; -1000 before the green light.</summary>
	public float gCheckpointTimer = -1000f;
	public int gCheckpointReached = 0;
	/// <summary>1-based number of the checkpoint being raced to (the continue price follows it).</summary>
	public int gCheckpointOrdinal = 1;
	public bool gPurchasedContinue = false;
	public int gMaxLaps = 3;

	public float gDefaultAIAssist = 0.5f;
	public float gSteerMultiplier = 3.5f;

	public const float kStartTime = 20f;
	public const float kTimeExtension = 15f;
	public const float kContinueTime = 10f;
	public const float kPassMeterTime = 2f;
	/// <summary>A press further than this (seconds) from its marker is not timed at all.</summary>
	public const float kTimingWindow = 1f;
	const int kPointsForGood = 50;
	const int kPointsForPass = 200;
	const int kCoinsForPass = 10;
	const int kMaxContinuePrices = 16;

	enum RaceState { Countdown, Racing, TimeUp, Finished }
	RaceState raceState = RaceState.Countdown;
	float countdown = 3.5f;
	bool readyShown = false;
	bool launchJudged = false;
	float timeSinceGo = 0f;
	int brakeCorner = 0;	// corner number of the race whose brake press is due next
	int accelCorner = 0;	// corner number of the race whose throttle press is due next
	float lastDistance;
	int continuesUsed = 0;
	int numInteractions, numGood, numPerfect;
	bool brakeLessonStarted = false;

	/// <summary>The boosts brought to the race, as Store.GetBoostsPipeDelimited lists them.</summary>
	public string gBoosts = string.Empty;
	IxraLiaLogOverview boostLog;
	float startTime = kStartTime, launchWindow = 1f;
	int perfectPercent = 0, launchCombo = 1, shieldCombo = 0, insurancesUsed = 0;
	bool comboInsured = false;
	List<CompulsivePurchase> bets = new List<CompulsivePurchase>();

	IxraLiaGamePlugin plugin;

	void Awake()
	{
		Instance = this;
		gPlayerSettings.pointsForPerfect = 100;
		gPlayerSettings.otherEnableSettings = new int[2];
		gPerfectScore = gPlayerSettings.pointsForPerfect;
		gPlayerGameState.mPassingMeterValue = 1f;
		// The tutorial runs until a race has recorded "PlayerFTUE".
		gEnableFTUE = PlayerPrefs.GetInt("PlayerFTUE", 0) == 0;
	}

	void Start()
	{
		plugin = IxraLiaGamePlugin.Instance;
		if (Singleton<Game>.Instance != null)
			mRacerType = Singleton<Game>.Instance.isTournament ? 1 : (Singleton<Game>.Instance.isExistingChallenge ? 2 : 0);
		// The boosts the player holds, and the coins each finishing position pays for the bike.
		if (Singleton<Store>.Instance != null && Singleton<Bikes>.Instance != null && Singleton<Bikes>.Instance.equippedBike != null)
		{
			UseBoosts();
			Singleton<Game>.Instance.PopulateCoinAwards(Singleton<Bikes>.Instance.equippedBike.Category);
		}
		lastDistance = plugin.vehicleDistance[0];
		UpdatePlayerGameState();
	}

	void OnDestroy()
	{
		if (Instance == this)
			Instance = null;
	}

	void Update()
	{
		GetInput();

		if (!IxraLiaGamePlugin.gPauseSimulation)
		{
			if (raceState == RaceState.Countdown)
				UpdateCountdown();
			else if (raceState == RaceState.Racing)
				UpdateRace();
		}

		UpdatePlayerGameState();
		UpdateButtonSprites();
	}

	void UpdateCountdown()
	{
		if (!readyShown)
		{
			readyShown = true;
			StartRaceController start = FindStartRace();
			if (start)
				start.ReadyLaunchLabelWithoutDelay();
		}

		countdown -= Time.deltaTime;
		if (countdown > 0f)
			return;

		// Green light.
		raceState = RaceState.Racing;
		plugin.raceStarted = true;
		gCheckpointTimer = startTime;
		timeSinceGo = 0f;
		StartRaceController startRace = FindStartRace();
		if (startRace)
			startRace.GoLaunchLabel();
	}

	void UpdateRace()
	{
		float dt = Time.deltaTime;
		timeSinceGo += dt;
		gPlayerGameState.mTimeElapsedSinceRaceStart = timeSinceGo;

		if (!launchJudged && timeSinceGo > gTimingPerfectThreshold * launchWindow)
			launchJudged = true;

		float distance = plugin.vehicleDistance[0];
		float speed = Mathf.Max(plugin.vehicleSpeed[0], 1f);

		while (distance >= MarkerAt(plugin.brakeMarkers, gPlayerGameState.mBrakeMarkerCount))
			gPlayerGameState.mBrakeMarkerCount++;
		while (distance >= MarkerAt(plugin.accelMarkers, gCheckpointReached))
			ReachCheckpoint();

		// A marker left behind without its press is a miss: the brake once the timing window has
		// gone by or the corner is over, the throttle likewise or at the next brake marker.
		float brakeAt = MarkerAt(plugin.brakeMarkers, brakeCorner);
		if ((distance - brakeAt) / speed > kTimingWindow || distance >= MarkerAt(plugin.accelMarkers, brakeCorner))
		{
			brakeCorner++;
			Miss();
		}
		float accelAt = MarkerAt(plugin.accelMarkers, accelCorner);
		if ((distance - accelAt) / speed > kTimingWindow || distance >= MarkerAt(plugin.brakeMarkers, accelCorner + 1))
		{
			accelCorner++;
			Miss();
		}

		// Laps and the finish.
		int lapBefore = LapOf(lastDistance);
		int lap = LapOf(distance);
		lastDistance = distance;
		if (lap > lapBefore)
		{
			if (lap > gMaxLaps)
			{
				Finish();
				return;
			}
			if (GameplayHUDController.Instance)
				GameplayHUDController.Instance.gLapChangeDisplayTime = 30;
		}

		UpdatePassing(dt);

		int kmh = (int)(plugin.vehicleSpeed[0] * 3.6f);
		if (kmh > gMaxSpeed)
			gMaxSpeed = kmh;

		// The tutorial's brake lesson stops the race one frame before the first brake marker, so that
		// the press it asks for is on time.
		if (gEnableFTUE && !brakeLessonStarted && MarkerBillboard.BrakeMarkerDistance <= plugin.vehicleSpeed[0] * dt)
		{
			brakeLessonStarted = true;
			FTUEBrakeThrottle lesson = FindObjectOfType<FTUEBrakeThrottle>();
			if (lesson)
				lesson.StartBrakeFTUE();
		}

		gCheckpointTimer -= dt;
		if (gCheckpointTimer <= 0f)
			TimeUp();
	}

	int LapOf(float distance)
	{
		return (distance < 0f) ? 1 : (int)(distance / plugin.trackLength) + 1;
	}

	/// <summary>
	/// Seconds since the player passed the last marker of the list (large when it is far behind).
	/// </summary>
	float TimeFromMarker(float[] markers)
	{
		float behind = plugin.trackLength - plugin.DistanceToNext(markers, plugin.vehicleDistance[0]);
		for (int c = 0; c < markers.Length; c++)
		{
			float d = plugin.Wrap(plugin.vehicleDistance[0]) - markers[c];
			if (d >= 0f && d < behind)
				behind = d;
		}
		return behind / Mathf.Max(plugin.vehicleSpeed[0], 1f);
	}

	/// <summary>
	/// Where the marker of the list for corner number k of the race lies, counted from the start line.
	/// </summary>
	float MarkerAt(float[] markers, int k)
	{
		return (k / markers.Length) * plugin.trackLength + markers[k % markers.Length];
	}

	/// <summary>
	/// Times a press against the marker it is due at: negative seconds before it, positive past it.
	/// A press earlier than the timing window is not timed. Returns true when it was timed.
	/// </summary>
	bool TimePress(float markerAt)
	{
		if (raceState != RaceState.Racing)
			return false;
		float error = (plugin.vehicleDistance[0] - markerAt) / Mathf.Max(plugin.vehicleSpeed[0], 1f);
		if (error < -kTimingWindow)
			return false;
		Judge(error);
		return true;
	}

	void Judge(float error)
	{
		numInteractions++;
		float abs = Mathf.Abs(error);
		if (abs > gTimingThreshold)
		{
			Miss();
			ShowTiming("MISS", error, 2);
			return;
		}

		gGameCombo++;
		if (gGameCombo > gMaxCombo)
			gMaxCombo = gGameCombo;
		UpdateMultiplier();
		numGood++;

		if (abs <= gTimingPerfectThreshold)
		{
			numPerfect++;
			gMaxPerfects++;
			gPerfectScore = (int)(gPlayerSettings.pointsForPerfect * gGameScoreMultiplier * (100 + perfectPercent) / 100f);
			gGameScore += gPerfectScore;
			ShowTiming("PERFECT", error, 0);
			if (GameplayHUDController.Instance)
				GameplayHUDController.Instance.ShowPerfectCombo(true);
		}
		else
		{
			gGameScore += (int)(kPointsForGood * gGameScoreMultiplier);
			ShowTiming("GOOD", error, 1);
		}
	}

	/// <summary>
	/// Ends the combo; a combo insurance keeps it once, a shield keeps it up to shieldCombo.
	/// </summary>
	void Miss()
	{
		if (comboInsured && gGameCombo > 0)
		{
			comboInsured = false;
			return;
		}
		gGameCombo = Mathf.Min(gGameCombo, shieldCombo);
		UpdateMultiplier();
	}

	/// <summary>
	/// 1 with no combo, up to 4 at a combo of 30.
	/// </summary>
	void UpdateMultiplier()
	{
		gGameScoreMultiplier = 1f + Mathf.Min(gGameCombo, 30) / 10f;
	}

	void ShowTiming(string message, float error, int colorIndex)
	{
		GameplayHUDController hud = GameplayHUDController.Instance;
		if (!hud || hud.disableTimingMessage)
			return;
		hud.TimingHUDMessage.text = message;
		hud.TimingHUDValue.text = string.Format("{0:+0.00;-0.00}", error);
		if (hud.gTimingController)
		{
			hud.gTimingController.changeTimingColor(colorIndex);
			hud.gTimingController.entranceTiming();
		}
	}

	void ReachCheckpoint()
	{
		gCheckpointReached++;
		gCheckpointOrdinal++;
		gCheckpointTimer += kTimeExtension;
		gPurchasedContinue = false;
		if (GameplayHUDController.Instance)
			GameplayHUDController.Instance.ShowTimeExtended(true);
	}

	/// <summary>
	/// The standing on the track becomes the official position once the passing meter has run down
	/// from 1 to 0 with the player still there; each rider passed then pays points and coins.
	/// </summary>
	void UpdatePassing(float dt)
	{
		UpdatePlayerGameState();
		if (gPlayerGameState.mStanding == gPlayerGameState.mOfficialPosition)
		{
			gPlayerGameState.mShowPassingMeter = false;
			gPlayerGameState.mPassingMeterValue = 1f;
			return;
		}

		gPlayerGameState.mShowPassingMeter = true;
		gPlayerGameState.mPassingMeterValue -= dt / kPassMeterTime;
		if (gPlayerGameState.mPassingMeterValue > 0f)
			return;

		int passed = gPlayerGameState.mOfficialPosition - gPlayerGameState.mStanding;
		gPlayerGameState.mOfficialPosition = gPlayerGameState.mStanding;
		gPlayerGameState.mShowPassingMeter = false;
		gPlayerGameState.mPassingMeterValue = 1f;
		if (passed <= 0)
			return;

		gMaxPassing += passed;
		gPassString = gMaxPassing.ToString();
		gGameScore += (int)(kPointsForPass * passed * gGameScoreMultiplier);
		int coins = (int)(kCoinsForPass * passed * gCoinPassMultiplier);
		gCoinCount += coins;

		GameplayHUDController hud = GameplayHUDController.Instance;
		if (hud)
		{
			hud.gPassPlayerDisplayTime = 30;
			if (hud.StuckMeterController)
				hud.StuckMeterController.ShowCoins(coins);
		}
	}

	void TimeUp()
	{
		gCheckpointTimer = 0f;
		raceState = RaceState.TimeUp;
		IxraLiaGamePlugin.gPauseSimulation = true;

		GameplayHUDController hud = GameplayHUDController.Instance;
		if (!hud)
			return;
		// A continue is offered while the checkpoint has a price.
		if (gCheckpointOrdinal <= kMaxContinuePrices)
			hud.ShowContinueScreen();
		else
			hud.ShowTimeUpScreen();
	}

	void Finish()
	{
		raceState = RaceState.Finished;
		gPlayerGameState.mCurrentLap = gMaxLaps + 1;
		gPlayerGameState.mOfficialPosition = gPlayerGameState.mStanding;
		gPlayerGameState.mShowPassingMeter = false;
		plugin.playerAccelerate = false;
		plugin.playerBrake = false;

		// The finishing position's coins (Game.coinAward), and each bet won: twice its price.
		if (Singleton<Game>.Instance != null)
			gCoinCount += Singleton<Game>.Instance.coinAward[gPlayerGameState.mOfficialPosition - 1];
		foreach (CompulsivePurchase bet in bets)
		{
			if (gPlayerGameState.mOfficialPosition <= NumberIn(bet.code))
				gCoinCount += 2 * bet.amount;
		}

		FinishLineController finishLine = FindObjectOfType<FinishLineController>();
		if (finishLine)
			finishLine.ShowFinalPosition(gPlayerGameState.mOfficialPosition.ToString());
		else if (GameplayHUDController.Instance)
			GameplayHUDController.Instance.ShowPostScreen();
	}

	/// <summary>
	/// The race goes on after time up with kContinueTime seconds on the clock.
	/// </summary>
	public void OnContinueButtonClicked()
	{
		if (raceState != RaceState.TimeUp)
			return;
		continuesUsed++;
		// While a checkpoint insurance is held the continue is free (ContinueController offers up
		// to three a race), and uses one up.
		if (insurancesUsed < 3 && Singleton<Store>.Instance != null && Singleton<Store>.Instance.CheckpointCount > 0
			&& Singleton<Store>.Instance.ConsumeCheckpoint())
			insurancesUsed++;
		gCheckpointTimer = kContinueTime;
		gPurchasedContinue = true;
		raceState = RaceState.Racing;
		IxraLiaGamePlugin.gPauseSimulation = false;
	}

	/// <summary>
	/// Uses up the boosts the player holds (Store.GetBoostsPipeDelimited, and the bike's acceleration
	/// and braking boosts) and applies each as its name says: seconds more at the start (5 when the
	/// name gives none), perfects scoring a percentage more (5), a perfect start worth a combo of N,
	/// a start window N times as wide, a start from grid row N (three riders a row), a shield keeping
	/// the combo after a miss up to a tenth of its number (Maxi 20, Mini 10), an insurance keeping
	/// the combo at one miss, a bet paying at a finish in the top N, and one stat level more of
	/// acceleration or braking. A held track was already raced to (GameSceneSelection).
	/// </summary>
	void UseBoosts()
	{
		Store store = Singleton<Store>.Instance;
		BikeTemplate bike = Singleton<Bikes>.Instance.equippedBike;
		gBoosts = store.GetBoostsPipeDelimited();
		foreach (string id in GameUtils.SplitStringList(gBoosts, '|'))
		{
			CompulsivePurchase boost = store.compulsivePurch.Find(o => o.id.ToString() == id);
			string code = boost.code;
			int n = NumberIn(code);
			boostLog.mCompulsivesUsed++;
			boostLog.mSmallMystery += (boost.isMysteryBoxItem == CompulsivePurchase.BoxId.SmallBox) ? 1 : 0;
			boostLog.mBigMystery += (boost.isMysteryBoxItem == CompulsivePurchase.BoxId.BigBox) ? 1 : 0;
			if (code.EndsWith("AtRaceStart"))
			{
				startTime += (n > 0) ? n : 5;
				boostLog.mMoreTimeRaceStart++;
			}
			else if (code.StartsWith("PerfectsScore") || code == "PerfectScoreIncrease")
			{
				perfectPercent = (n > 0) ? n : 5;
				boostLog.mPerfectScoreMore++;
			}
			else if (code.StartsWith("PerfectStartEarns"))
			{
				launchCombo = n;
				boostLog.mPerfectStartCombo++;
			}
			else if (code.EndsWith("RaceStartAccuracy"))
			{
				launchWindow = n;
				boostLog.m2XRaceStart++;
			}
			else if (code.Contains("Shield"))
			{
				shieldCombo = (n > 0) ? n / 10 : (code.StartsWith("Maxi") ? 20 : 10);
				boostLog.mComboShield++;
			}
			else if (code.Contains("_Row"))
				plugin.PlaceOnGrid((n - 1) * 3);
			else if (code.Contains("ComboInsurance"))
				comboInsured = true;
			else if (code.StartsWith("Bet"))
				bets.Add(boost);
		}
		store.ConsumeAllBoostsClientSide(gBoosts);
		Singleton<Endpoints>.Instance.ConsumeAllBoosts(gBoosts, bike.UserBikeId);

		if (bike.BetterAccelCount > 0)
		{
			plugin.accelBoost = 0.1f;
			boostLog.mBetterAcceleration = 1;
			store.ConsumeAcceleration();
		}
		if (bike.BetterBrakingCount > 0)
		{
			plugin.brakingBoost = 0.1f;
			boostLog.mBetterBraking = 1;
			store.ConsumeBraking();
		}
	}

	/// <summary>The number a boost's name carries ("Plus3secAtRaceStart" 3, "Bet12th" 12), else 0.</summary>
	static int NumberIn(string code)
	{
		string digits = new string(System.Array.FindAll(code.ToCharArray(), char.IsDigit));
		return (digits.Length > 0) ? int.Parse(digits) : 0;
	}

	public void OnBrakeButtonDown()
	{
		gBrakeButtonPressed = true;
		if (plugin && TimePress(MarkerAt(plugin.brakeMarkers, brakeCorner)))
			brakeCorner++;
	}

	public void OnBrakeButtonRelease()
	{
		gBrakeButtonPressed = false;

		// Launch: letting the brake go right at the green light, throttle held, is a perfect start.
		if (launchJudged || !gAccelButtonPressed)
			return;
		float error = (raceState == RaceState.Countdown) ? countdown : timeSinceGo;
		if (raceState == RaceState.Racing || error <= gTimingPerfectThreshold * launchWindow)
		{
			launchJudged = true;
			if (error <= gTimingPerfectThreshold * launchWindow)
			{
				gGameCombo += launchCombo;
				gMaxCombo = Mathf.Max(gMaxCombo, gGameCombo);
				UpdateMultiplier();
				gGameScore += gPlayerSettings.pointsForPerfect;
				if (GameplayHUDController.Instance)
					GameplayHUDController.Instance.ShowPerfectStartUI(true);
			}
		}
	}

	public void OnAccelerateButtonDown()
	{
		gAccelButtonPressed = true;
		if (plugin && TimePress(MarkerAt(plugin.accelMarkers, accelCorner)))
			accelCorner++;
	}

	public void OnAccelerateButtonRelease()
	{
		gAccelButtonPressed = false;
	}

	/// <summary>
	/// 0: off, 1: held by the player, 2: applied for the player by auto-brake in a corner.
	/// </summary>
	public int GetBrakeButtonState()
	{
		if (gBrakeButtonPressed)
			return 1;
		if (gPlayerSettings.enableAutoBrake == 1 && plugin && plugin.IsInBrakeZone(plugin.vehicleDistance[0]))
			return 2;
		return 0;
	}

	/// <summary>
	/// 0: off, 1: held by the player, 2: applied for the player by auto-accelerate while not braking.
	/// </summary>
	public int GetAccelerateButtonState()
	{
		if (gAccelButtonPressed)
			return 1;
		if (gPlayerSettings.enableAutoAccelerate == 1 && GetBrakeButtonState() == 0)
			return 2;
		return 0;
	}

	/// <summary>Past a brake marker by more than the timing window and not braking.</summary>
	public bool GetBrakeHoldState()
	{
		return IsRacing() && plugin.IsInBrakeZone(plugin.vehicleDistance[0]) && GetBrakeButtonState() == 0
			&& TimeFromMarker(plugin.brakeMarkers) > gTimingThreshold;
	}

	/// <summary>Past an accelerate marker by more than the timing window and still braking.</summary>
	public bool GetBrakeReleaseState()
	{
		return IsRacing() && !plugin.IsInBrakeZone(plugin.vehicleDistance[0]) && GetBrakeButtonState() > 0
			&& TimeFromMarker(plugin.accelMarkers) > gTimingThreshold;
	}

	/// <summary>Past an accelerate marker by more than the timing window and no throttle.</summary>
	public bool GetAccelerateHoldState()
	{
		return IsRacing() && !plugin.IsInBrakeZone(plugin.vehicleDistance[0]) && GetAccelerateButtonState() == 0
			&& GetBrakeButtonState() == 0 && TimeFromMarker(plugin.accelMarkers) > gTimingThreshold;
	}

	/// <summary>Past a brake marker by more than the timing window with the throttle still open.</summary>
	public bool GetAccelerateReleaseState()
	{
		return IsRacing() && plugin.IsInBrakeZone(plugin.vehicleDistance[0]) && GetAccelerateButtonState() > 0
			&& TimeFromMarker(plugin.brakeMarkers) > gTimingThreshold;
	}

	bool IsRacing()
	{
		return raceState == RaceState.Racing && plugin;
	}

	/// <summary>
	/// Hands the buttons, with auto-accelerate and auto-brake, to the simulation, and moves the
	/// marker distances on.
	/// </summary>
	public void GetInput()
	{
		if (!plugin)
			return;
		bool racing = raceState == RaceState.Racing;
		plugin.playerBrake = racing && GetBrakeButtonState() > 0;
		plugin.playerAccelerate = racing && GetAccelerateButtonState() > 0;
		MarkerBillboard.BrakeMarkerDistance = plugin.DistanceToNext(plugin.brakeMarkers, plugin.vehicleDistance[0]);
		MarkerBillboard.AccelMarkerDistance = plugin.DistanceToNext(plugin.accelMarkers, plugin.vehicleDistance[0]);
	}

	/// <summary>
	/// Speed, gear, lap, standing and the gaps to the riders around the player.
	/// </summary>
	public void UpdatePlayerGameState()
	{
		if (!plugin)
			return;
		float[] distance = plugin.vehicleDistance;
		float speed = plugin.vehicleSpeed[0];
		gPlayerGameState.mSpeedometerSpeed = speed * 3.6f;
		gPlayerGameState.mGear = Mathf.Clamp(1 + (int)(speed * 3.6f / 50f), 1, 6);
		if (raceState == RaceState.Racing || raceState == RaceState.TimeUp)
			gPlayerGameState.mCurrentLap = Mathf.Min(LapOf(distance[0]), gMaxLaps);

		int standing = 1;
		int ahead = -1, behind = -1;
		for (int i = 1; i < IxraLiaGamePlugin.numberOfVehicles; i++)
		{
			if (distance[i] > distance[0])
			{
				standing++;
				if (ahead < 0 || distance[i] < distance[ahead])
					ahead = i;
			}
			else if (behind < 0 || distance[i] > distance[behind])
				behind = i;
		}
		gPlayerGameState.mStanding = standing;
		if (gPlayerGameState.mOfficialPosition == 0)
			gPlayerGameState.mOfficialPosition = standing;

		float pace = Mathf.Max(speed, 10f);
		gPlayerGameState.mAheadPlayerAI = Mathf.Max(ahead, 0);
		gPlayerGameState.mTimeAhead = (ahead < 0) ? 0f : (distance[ahead] - distance[0]) / pace;
		gPlayerGameState.mBehindPlayerAI = Mathf.Max(behind, 0);
		gPlayerGameState.mTimeBehind = (behind < 0) ? 0f : (distance[0] - distance[behind]) / pace;
	}

	/// <summary>
	/// The plugin camera: behind and above the followed rider, looking at it, leaning with it.
	/// </summary>
	public void UpdateCameraState()
	{
		if (!plugin)
			return;
		int i = IxraLiaGamePlugin.GetFollowedVehicle();
		Vector3 bike = IxraLiaGamePlugin.gVehiclePosition[i];
		Vector3 dir = plugin.GetVehicleDirection(i);
		Vector3 eye = bike - dir * 4f + Vector3.up * 1.5f;
		gCameraState.mCameraPosition = new Vector4(eye.x, eye.y, eye.z, 1f);
		gCameraState.mCameraLookAt = new Vector4(bike.x, bike.y + 1f, bike.z, 1f);
		gCameraState.mCameraFOV = 0.9f + 0.5f * IxraLiaGamePlugin.gCameraFOVScale;
		gCameraState.mCameraRoll = -0.5f * IxraLiaGamePlugin.gVehicleState[i].rollAngle;
		gCameraState.mCameraNearPlane = 0.1f;
	}

	/// <summary>
	/// Setting A: the throttle is applied for the player.
	/// </summary>
	public void ToggleSettingA()
	{
		gPlayerSettings.otherEnableSettings[0] = 1 - gPlayerSettings.otherEnableSettings[0];
		gPlayerSettings.enableAutoAccelerate = gPlayerSettings.otherEnableSettings[0];
	}

	/// <summary>
	/// Setting B: the brake is applied for the player too.
	/// </summary>
	public void UpdateOtherSettingBState()
	{
		gPlayerSettings.enableAutoBrake = gPlayerSettings.otherEnableSettings[1];
	}

	void UpdateButtonSprites()
	{
		GameplayHUDController hud = GameplayHUDController.Instance;
		if (!hud || IxraLiaGamePlugin.gPauseSimulation)
			return;
		int brake = GetBrakeButtonState();
		int accel = GetAccelerateButtonState();
		if (brake != lastBrakeState && hud.BrakeButtonController)
		{
			if (brake > 0) hud.BrakeButtonController.StateActivated(); else hud.BrakeButtonController.StateEnabled();
		}
		if (accel != lastAccelState && hud.AccelerateButtonController)
		{
			if (accel > 0) hud.AccelerateButtonController.StateActivated(); else hud.AccelerateButtonController.StateEnabled();
		}
		lastBrakeState = brake;
		lastAccelState = accel;
	}
	int lastBrakeState = -1, lastAccelState = -1;

	StartRaceController FindStartRace()
	{
		GameObject go = GameObject.Find("StartRaceScreen");
		return go ? go.GetComponent<StartRaceController>() : null;
	}

	/// <summary>
	/// Sends the race overview to the analytics endpoint once the race result has been seen.
	/// </summary>
	public void LogAnalytics(bool didWatchAd, bool paidSocialBonus, int totalBetEarn)
	{
		IxraLiaLogOverview log = boostLog;
		log.mAccelerationQuality = (int)(gAccelUpgrade * 10f);
		log.mBrakingQuality = (int)(gBrakingUpgrade * 10f);
		log.mHandlingQuality = (int)(gHandlingUpgrade * 10f);
		log.mSceneName = UnityEngine.SceneManagement.SceneManager.GetActiveScene().name;
		log.mCurrentLap = gPlayerGameState.mCurrentLap;
		log.mFinalPosition = gPlayerGameState.mOfficialPosition;
		log.mContinuesUsed = continuesUsed;
		log.mNumInteractions = numInteractions;
		log.mNumGoodOrBetter = numGood;
		log.mNumGreatOrBetter = numPerfect;
		log.mNumPerfect = numPerfect;
		log.mRaceTerminationType = (int)raceState;
		log.mRacerType = mRacerType;
		log.mScore = gGameScore;
		log.mCheckpoints = gCheckpointReached;
		log.mLaps = gMaxLaps;
		log.mMaxCombo = gMaxCombo;
		log.mOvertakes = gMaxPassing;
		log.mCoinsAwarded = gCoinCount;
		if (Singleton<Game>.Instance != null)
			log.mRaceId = Singleton<Game>.Instance.CircuitId.ToString();

		Dictionary<string, object> dict = log.dictionary;
		dict.Add("didWatchAd", didWatchAd ? 1 : 0);
		dict.Add("paidSocialBonus", paidSocialBonus ? 1 : 0);
		dict.Add("totalBetEarn", totalBetEarn);
		string data = MiniJSON.Json.Serialize(dict);
		Debug.Log("Race analytics " + data);
		if (Singleton<Endpoints>.Instance != null)
			Singleton<Endpoints>.Instance.PostRaceAnalytics(data);
	}
}
