/*
 * Drives the in-race HUD from IxraLiaGameplay state. Awake keeps the first instance and seeds the
 * start countdown. Start caches controller components, fills fixed labels such as track name,
 * score to beat and bonus goal name, and then enables updates. Each Update rewrites scores,
 * timers, position, gaps, lap and control prompts, while short highlights are timed by public
 * frame counters that other code sets and Update counts down. Other scripts call the Show methods
 * for popups and one-off animations, and elements are often hidden by zero scale rather than
 * deactivation.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Singleton HUD. Once Start has run, it refreshes every label each frame from IxraLiaGameplay.
/// </summary>
public class GameplayHUDController : MonoBehaviour
{
	
	/// <summary>
	/// Stays false until Start has cached gGameplay, which keeps Update from using it earlier.
	/// </summary>
	public bool EnableHUDUpdate = false;
	public GameObject HUDObject;
	
	public UILabel TrackName;
	public UILabel ScoreLabel;
	public UILabel MultiplierLabel;
	
	public UILabel CoinHUDLabel;
	
	public UILabel ScoreToBeatLabel;
	public UILabel TimeSecondsLabel;
	public UILabel TimeMSLabel;
	public UILabel StandingLabel;
	
	public Color StandingLabelColor;
	public GameObject PassingUI;
	public UILabel GearLabel;

	public TimingController gTimingController;
	
	public GameObject TimingContainer;
	public GameObject GreenCombo;
	public GameObject PerfectCombo;
	public UILabel PerfectScoreLabel;
	public UILabel GreenComboLabel;

	public GameObject TimingHUD;
	public GameObject PerfectStartUI;
	public UILabel TimingHUDValue;
	public UILabel TimingHUDMessage;
	public UILabel CheckpointReachedLabel;
	public UILabel SpeedLabel;
	public UILabel PassingUILabel;

	public GameObject ContinuePopupObject;
	public GameObject AccelerateButtonObj;
	public GameObject BrakeButtonObj; 

	private IxraLiaGameplay gGameplay;

	/// <summary>
	/// Both display counters are in frames, not seconds. Update subtracts one per frame, highlights
	/// while the value is positive and restores the normal style only at exactly 0. For example, 30
	/// gives 30 highlighted frames and then white; further negative values leave the style alone.
	/// </summary>
	public float gPassPlayerDisplayTime = 0;
	public float gLapChangeDisplayTime = 0;
	
	/// <summary>
	/// Seconds for the pre-race countdown, shown only while gGameplay.gCheckpointTimer is at or
	/// below -100.
	/// </summary>
	float countDownTimer;
	public GameObject PostScreenHolder;
	public GameObject timeExtendedHolder;
	
	public UILabel aheadAILabel;
	public UILabel behindAILabel;
	
	public GameObject aheadAIGameObject;
	public GameObject behindAIGameObject;
	
	public GameObject StuckMeterBar; // Passing Meter
	public StuckMeterController StuckMeterController;
	
	public GameObject scoreToBeatObj;
	
	private GreenComboController greencombocontroller;
	
	/// Returns the singleton instance of this class.
	private static GameplayHUDController instance;
	
	
	public static GameplayHUDController Instance { get { return instance; } }
	
	private PerfectController PerfectController;
	public GameObject MultiplierContainer;
	private MultiplierCenter gMultiplierCenter;
	
	public GameObject BrakeButton;
	public GameObject AccelerateButton;
	public BrakeButtonController BrakeButtonController;
	public AccelerateButtonController AccelerateButtonController;
	
	// Lap Counter
	public GameObject LapObject;
	public UILabel LapLabel;
	public UILabel LapCaptionLabel;
	
	// FTUE
	public GamePlayFTUEController gFtueController;

	public UILabel bonusTargetLabel;
	public UILabel bonusTargetNameLabel;
	
	/// Awake event.
	void Awake()
	{
		if (instance == null){
			instance = this;}
		else if (instance != this){
			// Only the object is destroyed; Initialize below still runs on the duplicate during
			// this call.
			Destroy(gameObject);
		}
		
		Initialize ();
	}
	
	void Initialize()
	{
		countDownTimer = 3.5f;	
	}
	
	private AnimateGameUI animategameui;
	private TimeExtendedController timeextendedcontroller;
	
	public bool disableTimingMessage = true;
	
	/// Start event.
	void Start()
	{

		if(Singleton<Game>.Instance != null)
		{
			string trackfullName = Singleton<Game>.Instance.CircuitShortName(Singleton<Game>.Instance.CircuitId);
			trackfullName = trackfullName.ToUpper();
			
			if(TrackName != null)
				TrackName.text = trackfullName;
			
		}
				
		// IxraLiaGameplay must exist by now; Update uses it without a null check once updates are
		// enabled below.
		gGameplay 		= IxraLiaGameplay.Instance;

		EnableHUDUpdate = true;
		
		gTimingController = TimingContainer.GetComponent<TimingController>();	

		gMultiplierCenter = MultiplierContainer.GetComponent<MultiplierCenter>();
		PerfectController = PerfectCombo.GetComponent<PerfectController>();
		
		// Falls back to the UILabel on perfectObj only when pLabel is empty. The points value
		// written here lasts until the first Update overwrites it with gPerfectScore.
		if(PerfectController.pLabel == null) PerfectScoreLabel = PerfectController.perfectObj.GetComponent<UILabel>();
		PerfectScoreLabel.text  = gGameplay.gPlayerSettings.pointsForPerfect.ToString();

		if(StuckMeterBar != null)
			StuckMeterController = StuckMeterBar.GetComponent<StuckMeterController>();
		
		if(BrakeButton != null)
			BrakeButtonController = BrakeButton.GetComponent<BrakeButtonController>() ;
		
		if(AccelerateButton != null)
			AccelerateButtonController = AccelerateButton.GetComponent<AccelerateButtonController>();

		// Requires a scene object named FTUE with a GamePlayFTUEController, since UpdateHoldUI
		// uses it every frame.
		GameObject ftueObject = GameObject.Find("FTUE");
		gFtueController = ftueObject.GetComponent<GamePlayFTUEController>();

		// scoreToBeatObj
		if(Singleton<Game>.Instance != null)
		{
			if(Singleton<Game>.Instance.isExistingChallenge){
				scoreToBeatObj.SetActive(true);
				ScoreToBeatLabel.text = Singleton<Game>.Instance.UserChallengeInfo.score.ToString("n0");
			}
		}

		// The bonus goal of the boosts screen, followed by Update.
		bonusTargetNameLabel.text = Singleton<Player>.Instance.generatedGoal.name;
		
		
		// Lap
		if(LapObject)
		{
			// The lap caption is taken from the first child of LapObject, and Update enlarges it
			// together with LapLabel.
			Transform lapcaption = LapObject.transform.GetChild(0);
			
			if(lapcaption)
			{
				GameObject lapcaptionObj = lapcaption.gameObject;
			
				if(lapcaptionObj)
					LapCaptionLabel = lapcaptionObj.GetComponent<UILabel>();
			}
		}
	}

	/// <summary>
	/// Picks the gameplay statistic that matches the current goal type. Unknown types fall back to
	/// the checkpoint count, and without a Player it returns "none". Update appends the target, so
	/// a combo of 12 against a target of 20 shows 12/20.
	/// </summary>
	public string bonusCounter()
	{
		if(Singleton<Player>.Instance == null)
		{
			return "none";
		}

		string bonustarget = gGameplay.gCheckpointReached.ToString();

		
		switch(Singleton<Player>.Instance.generatedGoal.goalType)
		{
		case "comboGoal":
			bonustarget = gGameplay.gMaxCombo.ToString();
			break;
		case "scoreGoal":
			bonustarget = gGameplay.gGameScore.ToString();
			break;
		case "checkpointGoal":
			bonustarget = gGameplay.gCheckpointReached.ToString();
			break;
		case "speedGoal":
			bonustarget = gGameplay.gMaxSpeed.ToString();
			break;
		case "perfectGoal":
			bonustarget = gGameplay.gMaxPerfects.ToString();
			break;
		case "passGoal":
			bonustarget = gGameplay.gMaxPassing.ToString();
			break;
		default:
			bonustarget = gGameplay.gCheckpointReached.ToString();
			break;
		}
		return bonustarget;
	}
	
	/// OnAccelerateButtonDown event.
	public void OnAccelerateButtonDown(GameObject go,bool state)
	{		
		gGameplay.OnAccelerateButtonDown();
	}
	
	public void ShowContinueScreen()
	{
		GameUIContinueScreenController contscreen = ContinuePopupObject.GetComponent<GameUIContinueScreenController>();	
		contscreen.ShowScreen();
			
	}
	
	/// <summary>
	/// Sets the time-up-only flag before ShowScreen, which copies it onto the popup.
	/// </summary>
	public void ShowTimeUpScreen()
	{
		GameUIContinueScreenController contscreen = ContinuePopupObject.GetComponent<GameUIContinueScreenController>();	
		contscreen.isOnlyTimeUP = true;
		contscreen.ShowScreen();
			
	}
	
	public void ShowPostScreen()
	{
		PostScreenHolder.SetActive(true);
	}
	
	/// OnAccelerateButtonUp event.
	public void OnAccelerateButtonRelease(GameObject go)
	{
		gGameplay.OnAccelerateButtonRelease();
	}
	
	/// OnBrakeButtonUp event.
	public void OnBrakeButtonRelease()
	{
		gGameplay.OnBrakeButtonRelease();
	}
	
	/// Update event.
	void Update()
	{
		if (EnableHUDUpdate == false) return;
		
		// ScoreLabel
		if(ScoreLabel)
		  ScoreLabel.text = gGameplay.gGameScore.ToString("n0"); 
		
		// The combo is converted through its string form to the float the animation expects.
		gMultiplierCenter.MultiplierAnimation( float.Parse(gGameplay.gGameCombo.ToString()) );
		
		//PerfectScoreLabel
		if(PerfectScoreLabel)
		{
		   PerfectScoreLabel.text = gGameplay.gPerfectScore.ToString("n0");
		}
		
		
		// Countdown
		if(gGameplay.gCheckpointTimer > -100)
		{	
			float secondRemaining = gGameplay.gCheckpointTimer;
			int secondRemInt = (int)secondRemaining;
			int millisecRemInt = (int)((secondRemaining - secondRemInt) * 10.0f);

			if(gGameplay.gPurchasedContinue)
			{
				TimeSecondsLabel.text = "- -";
				TimeMSLabel.text = string.Empty;
			}
			else
			{
				TimeSecondsLabel.text = secondRemInt.ToString();
				TimeMSLabel.text = "." + millisecRemInt.ToString();
			}
			
			// At 6 seconds or less the timer turns red and large. The fontSize check below
			// restores the normal style once instead of every frame.
			if(secondRemaining <= 6.0f)
			{
				TimeSecondsLabel.fontSize = 101;
				TimeMSLabel.fontSize = 71;
				TimeSecondsLabel.color = Color.red;
				TimeMSLabel.color = Color.red;
				

			}
			else
			{
				if(TimeSecondsLabel.fontSize > 71)
				{
					TimeSecondsLabel.fontSize = 71;
					TimeMSLabel.fontSize = 41;
					TimeSecondsLabel.color = Color.white;
					TimeMSLabel.color = Color.white;
				}
				
			}
		}
		else if(countDownTimer > 0)
		{
				TimeSecondsLabel.text = string.Format("{0:F0}", countDownTimer);
		}
		// Runs every frame whichever branch was taken, so the countdown keeps draining while the
		// checkpoint timer is shown.
		countDownTimer -= Time.deltaTime;
		
		GreenComboLabel.text = gGameplay.gGameCombo.ToString();
		SpeedLabel.text = string.Format("{0:F0}", gGameplay.gPlayerGameState.mSpeedometerSpeed);
		

		CoinHUDLabel.text = gGameplay.gCoinCount.ToString("n0");
		bonusTargetLabel.text = bonusCounter() + "/" + Singleton<Player>.Instance.generatedGoal.goalTarget;

		// A combo of 0 plays the break animation, above 1 plays the scale pulse, and any other
		// value, such as 1, plays the start animation. The controller is looked up lazily in each
		// branch.
		if(gGameplay.gGameCombo == 0)
		{
			if(greencombocontroller == null)
					greencombocontroller = GreenCombo.GetComponent<GreenComboController>();
				
				if(greencombocontroller)
					greencombocontroller.ComboBreak();
		}
		else if(gGameplay.gGameCombo > 1)
		{
			if(greencombocontroller == null)
				greencombocontroller = GreenCombo.GetComponent<GreenComboController>();
			
			if(greencombocontroller)
			{					
				greencombocontroller.MoveOffScreen(false);
				greencombocontroller.ScaleAnimate();
			}
		}
		else
		{
			if(greencombocontroller == null)
				greencombocontroller = GreenCombo.GetComponent<GreenComboController>();
			
			if(greencombocontroller)
			{
				greencombocontroller.MoveOffScreen(false);
				greencombocontroller.InitAnimate();
			}
			
			
		}
		
		// The timing panel is visible whenever either of its labels holds text.
		if(TimingHUDMessage.text == string.Empty && TimingHUDValue.text == string.Empty)
		{
			TimingHUD.SetActive(false);
		}
		else
		{
			TimingHUD.SetActive(true);
		}

		
		// Every branch yields the position number as text, so 2 gives "2".
		switch(gGameplay.gPlayerGameState.mOfficialPosition)
		{
		case 1:
			StandingLabel.text = "1";
			break;
		case 2:
			StandingLabel.text = "2";
			break;
		case 3:
			StandingLabel.text = "3";
			break;
		default:
			StandingLabel.text = gGameplay.gPlayerGameState.mOfficialPosition.ToString();
			break;
		}
		
		if(gPassPlayerDisplayTime > 0)
			StandingLabel.color = StandingLabelColor;
		
		if(gPassPlayerDisplayTime == 0)
			StandingLabel.color = Color.white;
		
		gPassPlayerDisplayTime -= 1;
		
		

		// GearLabel
		GearLabel.text = gGameplay.gPlayerGameState.mGear.ToString();
		
		// Gaps to neighbouring riders appear only after the first checkpoint, and a zero gap hides
		// its panel by zero scale. Times show two decimals, so 1.234 becomes 1.23.
		if(gGameplay.gCheckpointReached > 0)
		{
			
			if(gGameplay.gPlayerGameState.mTimeAhead != 0)
				ScaleObj(aheadAIGameObject, true);
				
			else
				ScaleObj(aheadAIGameObject, false);
			
			if(gGameplay.gPlayerGameState.mTimeBehind != 0)
				ScaleObj(behindAIGameObject, true);
			else
				ScaleObj(behindAIGameObject, false);
			
			
			aheadAILabel.text = IxraLiaGamePlugin.Instance.lookupRiderAbbreviation (gGameplay.gPlayerGameState.mAheadPlayerAI) 
				                + " " 
				                +string.Format("{0:F2}", gGameplay.gPlayerGameState.mTimeAhead);
			
			behindAILabel.text =  IxraLiaGamePlugin.Instance.lookupRiderAbbreviation (gGameplay.gPlayerGameState.mBehindPlayerAI)
				                + " + "  + string.Format("{0:F2}", gGameplay.gPlayerGameState.mTimeBehind);
		}
		else
		{
			ScaleObj(aheadAIGameObject, false);
			ScaleObj(behindAIGameObject, false);
		}
		
		if(StuckMeterController)
		{
			if(gGameplay.gPlayerGameState.mShowPassingMeter)
			{
				// The bar receives the inverted meter value, so 0.3 fills it to 0.7.
				StuckMeterController.ShowStuckMeterBar(true, (1.0f - gGameplay.gPlayerGameState.mPassingMeterValue));
				
				bool isdown = false;
				
				 
				// Official position minus standing. For official 5 and standing 3, diff is 2 and
				// isdown becomes true; for 0 or less, isdown stays false.
				int diff = gGameplay.gPlayerGameState.mOfficialPosition - gGameplay.gPlayerGameState.mStanding;
				
				if(diff > 0)
					isdown = true;
				
				
				StuckMeterController.ShowArrow(true, isdown, diff);
			}
			else
			{
				StuckMeterController.ShowStuckMeterBar(false, gGameplay.gPlayerGameState.mPassingMeterValue);
				StuckMeterController.ShowArrow(false, false, 0);
			}
		}
		
		
		// Lap UI
		if(LapObject)
		{
			if(gGameplay.gPlayerGameState.mCurrentLap > 0)
			{
				LapObject.SetActive(true);
				
				int laplevel = gGameplay.gPlayerGameState.mCurrentLap;
				
				// Clamps the shown lap, so lap 4 in a 3-lap race displays 3/3. Lap 0 hides the
				// counter.
				if(laplevel > gGameplay.gMaxLaps)
				{
					laplevel = gGameplay.gMaxLaps;
				}
				
				LapLabel.text = laplevel.ToString() + "/"+ gGameplay.gMaxLaps;
			}
			else
			{
				LapObject.SetActive(false);
			}
		}
		
		if(gLapChangeDisplayTime > 0)
		{
			LapLabel.color = Color.green;
			LapLabel.fontSize = 45;
			
			if(LapCaptionLabel)
			{
				LapCaptionLabel.color = Color.green;
				LapCaptionLabel.fontSize = 45;	
			}
		}
		
		if(gLapChangeDisplayTime == 0)
		{
			LapLabel.color = Color.white;
			LapLabel.fontSize = 35;
			
			if(LapCaptionLabel)
			{
				LapCaptionLabel.color = Color.white;
				LapCaptionLabel.fontSize = 35;	
			}
		}
		
		gLapChangeDisplayTime--;

		UpdateHoldUI();
	}
	
	public void UpdateHoldUI()
	{
			// For each control, hold prompts take precedence over release prompts. When neither
			// applies, all three brake or throttle hints are hidden.
			if(gGameplay.GetBrakeHoldState() == true)
			{
				gFtueController.ShowBrakeArrow(true);
				gFtueController.ShowHoldBrake(true);
			}
			else if(gGameplay.GetBrakeReleaseState() == true)
			{
				gFtueController.ShowBrakeArrow(true);
				gFtueController.ShowReleaseBrake(true);
			}
			else
			{
				gFtueController.ShowBrakeArrow(false);
				gFtueController.ShowReleaseBrake(false);
				gFtueController.ShowHoldBrake(false);
			}

			if(gGameplay.GetAccelerateHoldState() == true)
			{
				gFtueController.ShowThrottleArrow(true);
				gFtueController.ShowHoldThrottle(true);
			}
			else if(gGameplay.GetAccelerateReleaseState() == true)
			{
				gFtueController.ShowThrottleArrow(true);
				gFtueController.ShowReleaseThrottle(true);
			}
			else
			{
				gFtueController.ShowHoldThrottle(false);
				gFtueController.ShowThrottleArrow(false);
				gFtueController.ShowReleaseThrottle(false);
			}
	}

	
	
	/// <summary>
	/// The object is scaled down, optionally animated, then scaled back up. With isShow false it
	/// still ends at full scale, just without the animation.
	/// </summary>
	public void ShowPerfectStartUI(bool isShow)
	{
		if(animategameui == null)
			animategameui = PerfectStartUI.GetComponent<AnimateGameUI>();
		
		if(animategameui)
			animategameui.ScaleObject(false);
			
		if(isShow == true && animategameui)
		{
			animategameui.StartAnimation();
		}
		
		if(animategameui)
			animategameui.ScaleObject(true);
	}
	
	/// <summary>
	/// With isShow false the combo stays scaled down; true scales it back and starts it.
	/// </summary>
	public void ShowPerfectCombo(bool isShow)
	{
		if(PerfectController == null)
			PerfectController = PerfectCombo.GetComponent<PerfectController>();
		
		if(PerfectController)
			PerfectController.ScaleDown (true);
		
		if(isShow == true && PerfectController)
		{
			if(PerfectController)
				PerfectController.ScaleDown (false);
			
			PerfectController.StartEnable();
			
		}
	}
	
	public void ShowComboInsuranceActivated()
	{
		Debug.Log("*************** COMBO INSURANCE ****************");
		
		if(greencombocontroller == null)
			greencombocontroller = GreenCombo.GetComponent<GreenComboController>();
		
		if(greencombocontroller)
			greencombocontroller.ComboInsuranceActivated ();
	}
	
	/// <summary>
	/// The scale is reset to zero first, so a repeated call restarts from hidden. The delayed
	/// animation runs as a coroutine on this HUD object.
	/// </summary>
	public void ShowTimeExtended(bool isShow)
	{
		if(timeextendedcontroller == null)
			timeextendedcontroller = timeExtendedHolder.GetComponent<TimeExtendedController>();
		
		if(timeextendedcontroller)
		{
			ScaleObj(timeextendedcontroller.TimeExtObj, false);
			
			if(isShow == true)
			{
				ScaleObj(timeextendedcontroller.TimeExtObj, true);
				StartCoroutine(timeextendedcontroller.delayAnimateTimeExtended(true));
			}
		}
	}

	/// <summary>
	/// Hides or shows by scale, so the object stays active and its components keep running.
	/// </summary>
	private void ScaleObj(GameObject go,bool isScale)
	{
		go.transform.localScale = (isScale == true) ? Vector3.one : Vector3.zero;
	}
}
