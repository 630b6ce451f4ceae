/*
 * Counts down the selected tournament while its popup is shown and locks entry near the end.
 * InitializeTournCheck sets timeCounter from the gap between the tournament's current and end
 * timestamps. Update then shows the remaining time, advances the counter by frame time and writes
 * the derived current time back to the tournament. Below the last-entry window the enableBtns
 * buttons are disabled, and at zero endTournament fires once to show an "ended" message. Pause and
 * resume add the time spent away to the counter.
 */
using System;
using UnityEngine;
using System.Collections;

public class TournamentCheckController : IxraLiaTweenPopup, IMenuTransition {

	private delegate void EndTournament();

	[SerializeField]
	private bool uiActive = false;
	[SerializeField]
	private bool isStartCheckingLeaderboard = false;

	[SerializeField]
	private float tournamentDuration;
	[SerializeField]
	private float m_lastEntrySeconds;

	[SerializeField]
	private UILabel leaderboardTimer;

    [SerializeField]
    private TournamentSelectionController tournSelCon;

	[SerializeField]
	private TimeStamper.TimeCounter timeCounter = new TimeStamper.TimeCounter();

	[SerializeField]
	private UIButton[] enableBtns = new UIButton[0];
	private EndTournament endTournament;

    private int startidletime;
    private int endidletime;
    private float currentTime;

	/// <summary>
	/// Converts the tournament's lastEntryInMinutes to seconds, for example 5 minutes to 300, and
	/// also stores the result in m_lastEntrySeconds.
	/// </summary>
	private float lastEntrySeconds { 
		get { 
			m_lastEntrySeconds = tournament.lastEntryInMinutes * 60;
			return m_lastEntrySeconds;
		} 
	}

	protected TournamentEntry tournament {
		get {
			return Singleton<Tournament>.Instance.selectedTournament;
		}
	}

	// Update is called once per frame
	void Update () {
		if (!isStartCheckingLeaderboard || !Singleton<Game>.Instance.isTournament) {
			return;
		}
		// Remaining seconds, clamped to 0..EndTime. For example, EndTime 3600 and CurrentTime 3500
		// give 100.
		tournamentDuration = Mathf.Clamp(timeCounter.EndTime - timeCounter.CurrentTime, 0, timeCounter.EndTime);
		if (leaderboardTimer != null) {
			leaderboardTimer.text = TimeStamper.FunUtility.ConvertTime(tournamentDuration, TimeStamper.typeOfTimer.hms).ToString();
		}
		timeCounter.CurrentTime += Time.deltaTime;
		TimeSpan currentDuration = TimeSpan.FromSeconds(tournamentDuration);
		// Keeps the tournament's current timestamp in step with the countdown: end time minus
		// remaining time, formatted with DateTime.ToString.
		tournament.currentTimeStamp = DateTime.Parse(tournament.endTimestamp).Subtract(currentDuration).ToString();
		if (!uiActive) {
			return;
		}
		// Inside the last-entry window, the buttons are turned off again on every frame until the
		// end.
		if (tournamentDuration < lastEntrySeconds) {
			EnableButtons(false);
		}
		if (tournamentDuration <= 0) {
			// Clearing uiActive first stops later frames from firing the end again.
			uiActive = false;
			if (endTournament != null) {
				endTournament();
			}
		}
	}

	protected void InitializeTournCheck() {
        // A current time from the selection controller takes priority over the stored timestamp.
        if (!string.IsNullOrEmpty(tournSelCon.currentTime))
            tournament.currentTimeStamp = tournSelCon.currentTime;
		DateTime currentTime = DateTime.Parse(tournament.currentTimeStamp);
		TimeSpan ts;
		DateTime endTimestamp = DateTime.Parse(tournament.endTimestamp);
		ts = endTimestamp.Subtract(currentTime);
		float duration = (float)ts.TotalSeconds;
		timeCounter.CurrentTime = 0;
		// A start already past the end gives EndTime 0, so the countdown reads zero at once.
		timeCounter.EndTime = (duration > 0 ? duration : 0);
		tournamentDuration = Mathf.Clamp(timeCounter.EndTime - timeCounter.CurrentTime, 0, timeCounter.EndTime);
		isStartCheckingLeaderboard = true;
		// If the window has already been reached, the buttons go off now and no end popup is
		// wired, since uiActive stays false.
		if (tournamentDuration < lastEntrySeconds) {
			EnableButtons(false);
		}
		else {
			uiActive = true;
			endTournament += TournamentEndPopUp;
		}
	}

	protected virtual void TournamentEndPopUp() {
		// Unsubscribes itself so the message is shown once per initialization.
		endTournament -= TournamentEndPopUp;
		Singleton<Menu>.Instance.UpdateErrorMessage(Singleton<Game>.Instance.TranslateString("attention_label"), Singleton<Game>.Instance.TranslateString("tournament_ended"), null, true, "OK", true, -1);
		EnableButtons(false);
	}

	private void EnableButtons(bool foo) {
		for (int i = 0; i < enableBtns.Length; i++) {
			enableBtns[i].isEnabled = foo;
			UILabel[] allLabel = enableBtns[i].gameObject.GetComponentsInChildren<UILabel>();
			UISprite[] allSprite = enableBtns[i].gameObject.GetComponentsInChildren<UISprite>();
			for (int j = 0; j < allLabel.Length; j++) {
				// Labels, and only the coin and diamond sprites, take the button's disabled or
				// default colour; other sprites keep their own colours.
				allLabel[j].color = !enableBtns[i].isEnabled ? enableBtns[i].disabledColor : enableBtns[i].defaultColor;
			}
			for (int j = 0; j < allSprite.Length; j++) {
				if (allSprite[j].spriteName == "coins" || allSprite[j].spriteName == "icon_diamonds") {
					allSprite[j].color = !enableBtns[i].isEnabled ? enableBtns[i].disabledColor : enableBtns[i].defaultColor;
				}
			}
		}

	}

	#region TRANSITIONS
	public override void TransitionIn (System.Action callback) {
		// Buttons are reset before the transition, since an earlier visit may have left them
		// disabled.
		EnableButtons(true);
		base.TransitionIn (callback);
	}

	public override void TransitionOut (System.Action callback) {
		base.TransitionOut (callback);
		uiActive = false;
		isStartCheckingLeaderboard = false;
		// Stops the countdown and drops the end handler, so a hidden popup does not report the
		// end.
		endTournament -= TournamentEndPopUp;
	}

	protected override void TransitionOutCallback (){
		EnableButtons(true);
		base.TransitionOutCallback ();
	}

	protected override void OnEnable() {
		// Set before the base call so the checks stay off until InitializeTournCheck runs.
		uiActive = false;
		base.OnEnable();
	}

	#endregion

    void OnApplicationPause(bool pauseStatus)
    {
        // Idle time is only tracked while the popup's animator object is active and the checks are
        // live.
        if (animatorObject.activeSelf)
        {
            if (pauseStatus)
            {
                if (uiActive) startidletime = TimeStamper.FunUtility.ToInt(DateTime.Now);
            }
            else
            {
                if (uiActive) CalculateIdleTime();
            }
        }
    }
  
    void CalculateIdleTime()
    {
        // The difference of two FunUtility.ToInt values is added straight to CurrentTime, which
        // Update advances in seconds.
        endidletime = TimeStamper.FunUtility.ToInt(DateTime.Now) - startidletime;
        currentTime = timeCounter.CurrentTime + endidletime;
        timeCounter.CurrentTime = currentTime;
        StartCoroutine(DelayTimer());
    }

    IEnumerator DelayTimer()
    {
        yield return new WaitForSeconds(0.1f);
        // After a short wait the checks resume, and SetUpTimer restores the counter to the
        // adjusted time.
        uiActive = true;
        SetUpTimer();
    }

    void SetUpTimer()
    {
        timeCounter.holderObj.SetActive(true);
        timeCounter.active = true;
        timeCounter.TimerID = 2;
        timeCounter.CurrentTime = currentTime;
    }
}
