/*
 * Drives the top HUD: coins, diamonds, level and XP bar, profile picture, message badge, and race
 * tickets that regenerate one per maxTime seconds up to five. OnEnable subscribes to Player change
 * events and pushes the current values at once. UpdateRaceTicketTimer catches up from the stored
 * server dates and starts a countdown. Update advances timeCounter, and when it runs out a ticket
 * is granted and UpdateRaceTicketInfo shifts the stored dates forward by maxTime and restarts the
 * countdown. Pause and resume add the wall-clock time spent away.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using TimeStamper;
using System.Collections.Generic;
using System;

public class HudController : MonoBehaviour
{
	#region Variables
	public UILabel coinsLabel;
	public UILabel diamondLabel;
	public UILabel levelLabel;
	public UILabel raceTickets;
	public UITexture profilePic;
	public GameObject raceTicketTimerHolder;
	public UILabel raceTicketTimerLabel;
	public UIProgressBar progressbar;
	DateTime lastUpdate;
	DateTime currentDate;
	TimeSpan difference;
	public UILabel label;
	/// <summary>
	/// Holds the running countdown: CurrentTime counts up toward EndTime.
	/// </summary>
	public TimeCounter timeCounter = new TimeCounter();
	/// <summary>
	/// Seconds per ticket, replaced by the game's configured value in Start and OnEnable.
	/// </summary>
	public float maxTime = 3600;
	int maxdelay = 10000;
	public float currentTime;
	public TimeStamper.typeOfTimer TimerType;
	/// <summary>
	/// Gates TickTimer; it is cleared when a ticket is granted or the player is already at five.
	/// </summary>
	bool isStart;
	int countdelay;
	/// <summary>
	/// Wall-clock stamp taken at pause, converted with FunUtility.ToInt.
	/// </summary>
	int startidletime;
	int endidletime;

	public GameObject[] redObj;
	public UILabel[] redLabel;

	public GameObject hudRedObj;
	public UILabel hudRedLabel;
	#endregion

	#region Event Functions
	void Start()
	{
		maxTime = Game.Instance.RaceTicketMaxTime;
		Debug.Log("Start");
		maxdelay = 1000;
		CheckHumberMenu();
	}

	void OnEnable()
	{
		maxTime = Game.Instance.RaceTicketMaxTime;
		// Current values are pushed right after subscribing so the labels are not stale. InitCheck
		// removes its own subscription after the first call.
		Player.updateCoinsUI += UpdateCoinsUI;
		Player.updateDiamondUI += UpdateDiamondUI;
		Player.updateLevelUI += UpdateLevelUI;
		Player.updateTicketsUI += UpdateTickets;
		Player.updatePic += UpdateProfilePic;
		UpdateCoinsUI(Player.Instance.PlayerCoins);
		UpdateDiamondUI(Player.Instance.PlayerDiamond);
		UpdateLevelUI(Player.Instance.UserLevel);
		UpdateTickets (Player.Instance.PlayerRaceTickets);
		UpdateProfilePic(Player.Instance.ProfilePix);

		Game.initializeCheck += InitCheck;
		UpdateRaceTicketTimer();
	}

	void OnDisable()
	{
		Player.updateCoinsUI -= UpdateCoinsUI;
		Player.updateDiamondUI -= UpdateDiamondUI;
		Player.updateLevelUI -= UpdateLevelUI;
		Player.updateTicketsUI -= UpdateTickets;
		Player.updatePic -= UpdateProfilePic;
	}

	void Update()
	{
		// Refresh the label first, then the timer visibility, then advance the countdown.
		SetUITimer ();
		ComputeRemainingTime();
		TickTimer();
	}

	void TickTimer()
	{
		if(isStart)
		{
			timeCounter.CurrentTime += Time.deltaTime;
			// Fires one second early, e.g. at 3599 when EndTime is 3600. isStart is cleared first
			// so the grant runs once, and UpdateRaceTicketInfo restarts the countdown.
			if(timeCounter.CurrentTime >= timeCounter.EndTime - 1)
			{
				isStart = false;
				CheckRaceTicket();
			}
		}
	}
	#endregion

	#region Event Methods
	public void UpdateCoinsUI(int value)
	{
		coinsLabel.text = value.ToString("n0");
	}

	public void UpdateDiamondUI(int value)
	{
		diamondLabel.text = value.ToString("n0");
	}

	public void UpdateLevelUI(int value)
	{
		levelLabel.text = value.ToString();
		UpdateProgressBar();
	}

	void UpdateProgressBar()
	{
		progressbar.value = 0.5f;
		float progress = Game.Instance.UpdateProgressBar(Player.Instance.UserLevel, Player.Instance.UserNextXp, Player.Instance.UserXp);
		progressbar.value = progress;
	}

	void UpdateTickets(int value)
	{
		// Shown as held over total, e.g. "3/5".
		raceTickets.text = value.ToString() + "/" + Player.Instance.PlayerRaceTicketsTotal;
		raceTicketTimerHolder.SetActive(false);
		ComputeRemainingTime();
	
		// The flag is consumed once and reset before the timer is recomputed.
		if (Game.Instance.isUpdateTickets)
		{
			Game.Instance.isUpdateTickets = false;
			UpdateRaceTicketTimer();
		}
	}

	void UpdateProfilePic(Texture playerPx)
	{
		profilePic.mainTexture = playerPx;
	}

	void UpdateRaceTicketTimer()
	{
		if(Player.Instance.raceTicketTimerValues.isEnable)
		{
			ComputeTicket();
		}
		else
		{
			// When the timer is disabled, tickets are simply filled to five.
			Player.Instance.raceTicketTimerValues.raceTicket = 5;
			Player.Instance.PlayerRaceTickets = 5;
		}
		countdelay = 0;
	}

	void ComputeRemainingTime()
	{
		// The cap of five is hard-coded here rather than read from PlayerRaceTicketsTotal.
		if(Player.Instance.PlayerRaceTickets < 5)
		{
			if(raceTicketTimerHolder != null)
			raceTicketTimerHolder.SetActive(true);
		}
		else
		{
			if(raceTicketTimerHolder != null)
			raceTicketTimerHolder.SetActive(false);
		}
	}

	void InitCheck(bool boo)
	{
		ComputeRemainingTime();
		Game.initializeCheck -= InitCheck;
	}
	#endregion


	#region API
	void AddRaceTicket()
	{

	}
	#endregion

	#region Event Methods
	public void GarageHelp()
	{
		Game.Instance.PlayGarageClip();
	}
	public void CompulsiveHelp()
	{
		Game.Instance.PlayCompulsiveClip();
	}
	public void HomeHelp()
	{
		Game.Instance.PlayHomeClip();
	}
	public void SponsorHelp()
	{
		Game.Instance.PlaySponsorClip();
	}
	public void BikesHelp()
	{
		Game.Instance.PlayBikeRiderClip();
	}
	public void TournamentHelp()
	{
		Game.Instance.TournamentHelp();
	}
	IEnumerator delayTimer(float numSecondsTillNextTicket)
	{
		yield return new WaitForSeconds(0.1f);
		// A destroyed MonoBehaviour compares equal to null, so a destroyed HUD does not restart
		// the timer.
		if(this != null)
		{
			isStart = true;
			StartSetTimer(numSecondsTillNextTicket);
		}
	}
	public void StartSetTimer(float numSecondsTillNextTicket)
	{
		isStart = true;
		SetUpTimer(numSecondsTillNextTicket);
	}
	void SetUpTimer(float numSecondsTillNextTicket)
	{
		// At the cap the countdown stops instead of resetting.
		if(Player.Instance.PlayerRaceTickets >= 5)
		{
			isStart = false;
			return;
		}
		timeCounter.TimerID = 1;
		timeCounter.active = true;
		timeCounter.holderObj = null;
		timeCounter.CurrentTime = 0;
		timeCounter.EndTime = numSecondsTillNextTicket;
	}
	void CheckRaceTicket()
	{
		string loadedScene = SceneManager.GetActiveScene().name;

		if(Player.Instance.PlayerRaceTickets < 5)
		{
			// Tickets are granted only in these scenes. Elsewhere isStart stays false, so the
			// countdown halts until something restarts it.
			if(loadedScene == "Main" || loadedScene == "Loader" || loadedScene == "Start")
			{
				Player.Instance.PlayerRaceTickets += 1;
				UpdateRaceTicketInfo(Player.Instance.PlayerRaceTickets);
			}
		}
	}
	public virtual void OnEnd(bool boo)
	{
		timeCounter.OnStateEnd -= OnEnd;
		string loadedScene = SceneManager.GetActiveScene().name;
		
		if(Player.Instance.PlayerRaceTickets < 5)
		{
			if(loadedScene == "Main" || loadedScene == "Loader" || loadedScene == "Start")
			{
				Player.Instance.PlayerRaceTickets += 1;
				UpdateRaceTicketInfo(Player.Instance.PlayerRaceTickets);
			}
		}
	}

	public virtual void SetUITimer()
	{
		// Remaining time is clamped to [0, EndTime], e.g. EndTime 3600 and CurrentTime 3700 show
		// 0.
		float currentTimer = Mathf.Clamp(timeCounter.EndTime - timeCounter.CurrentTime, 0.0f, timeCounter.EndTime);
		if(raceTicketTimerHolder.active)
		{
			raceTicketTimerLabel.text = FunUtility.ConvertTime(currentTimer, TimeStamper.typeOfTimer.nexthinmins);
		}
	}

	void OnApplicationPause(bool pauseStatus)
	{
		if(pauseStatus)
		{
			if(isStart)
			{
				startidletime = FunUtility.ToInt(DateTime.Now);
			}
		}
		else
		{
			if(isStart)
			{
				CalculateIdleTime();
				countdelay = 0;
			}
		}
	}

	/// <summary>
	/// Adds idle seconds and grants one ticket per elapsed period, keeping the remainder. For
	/// example, with CurrentTime 100, 4000 s idle and EndTime 3600, the total is 4100: one ticket
	/// is granted and the restarted countdown resumes at 500.
	/// </summary>
	void CalculateIdleTime()
	{
		endidletime = FunUtility.ToInt(DateTime.Now) - startidletime;
		currentTime = timeCounter.CurrentTime + endidletime;
		while(isStart && currentTime >= timeCounter.EndTime)
		{
			currentTime -= timeCounter.EndTime;
			isStart = false;
			CheckRaceTicket();
		}
		if(isStart)
		{
			timeCounter.CurrentTime = currentTime;
		}
	}
	void ConvertServerTimeToLocal()
	{
	}
	public void ComputeTicket()
	{
		raceTickets.text = Player.Instance.PlayerRaceTickets.ToString() + "/" + Player.Instance.PlayerRaceTicketsTotal;

		raceTicketTimerHolder.SetActive(Player.Instance.PlayerRaceTickets < 5);
		
		if (Player.Instance.PlayerRaceTickets >= 5)
		{
			return;
		}

		// The seconds until the next ticket are nextUpdateDate minus currentDate, both parsed with
		// the current culture.
		difference = DateTime.Parse(Player.Instance.raceTicketTimerValues.nextUpdateDate).Subtract(DateTime.Parse(Player.Instance.raceTicketTimerValues.currentDate));
		
		var numSecond = (float)difference.TotalSeconds;
		// A negative gap means the next ticket date has passed, so missed tickets are caught up. A
		// positive gap is capped below maxTime, e.g. 4000 becomes 3599 when maxTime is 3600.
		if (numSecond < 0)
		{
			float absnumsecond = -numSecond;
			int numSecondsTillNextTicket = ComputeSecondsTillNextTicket(absnumsecond);
			
			StartSetTimer(numSecondsTillNextTicket);
		}
		else
		{
			if(numSecond > maxTime){
				numSecond = maxTime - 1;
			}
			StartSetTimer(numSecond);
		}
	}
	int ComputeSecondsTillNextTicket(float diff)
	{
		// With maxTime 3600 and an overdue gap of 5000, this grants floor(1.39)+1 = 2 tickets,
		// capped at five. The next ticket then comes in 2*3600-5000 = 2200 s, and nextUpdateDate
		// is set to currentDate plus that.
		int raceticketAdd = (int)Mathf.Floor(diff / maxTime) + 1;
		Player.Instance.PlayerRaceTickets += raceticketAdd;

		if(Player.Instance.PlayerRaceTickets > 5)
		{
			Player.Instance.PlayerRaceTickets = 5;
		}

		Debug.Log("ComputeSecondsTillNextTicket");
		Endpoints.Instance.RaceTicketUpdateInfo(Player.Instance.PlayerRaceTickets, 1);
		
		int numSecondsTillNextTicket = (raceticketAdd * (int)maxTime) - (int)diff;

		DateTime temp = DateTime.Parse(Player.Instance.raceTicketTimerValues.currentDate).AddSeconds(numSecondsTillNextTicket);
		Player.Instance.raceTicketTimerValues.nextUpdateDate = temp.ToString();
		raceTickets.text = Player.Instance.PlayerRaceTickets.ToString() + "/" + Player.Instance.PlayerRaceTicketsTotal;
		
		raceTicketTimerHolder.SetActive(Player.Instance.PlayerRaceTickets < 5);
		
		return numSecondsTillNextTicket;
	}
	/// <summary>
	/// Reports the count to the server. The old nextUpdateDate becomes the current and last dates,
	/// and the next date moves a full maxTime later, with the countdown restarted to match.
	/// </summary>
	public void UpdateRaceTicketInfo(int raceticket) {

		Debug.Log("UpdateRaceTicketInfo");
		Endpoints.Instance.RaceTicketUpdateInfo(raceticket, 1);

		DateTime temp = DateTime.Parse(Player.Instance.raceTicketTimerValues.nextUpdateDate);
		Player.Instance.raceTicketTimerValues.currentDate = temp.ToString();
		Player.Instance.raceTicketTimerValues.lastUpdateDate = temp.ToString();
		Player.Instance.raceTicketTimerValues.nextUpdateDate = temp.AddSeconds((double) maxTime).ToString();

		Player.Instance.PlayerRaceTickets = raceticket;

		StartSetTimer(maxTime);
	}
	void HideRedObj()
	{
		for(int i = 0; i < redObj.Length; i++)
		{
			redObj[i].SetActive(false);
		}
		hudRedObj.SetActive(false);
	}
	/// <summary>
	/// Every badge is hidden first, so only badges with unread counts come back on.
	/// </summary>
	public void CheckHumberMenu()
	{
		Debug.Log("Check humberger");
		HideRedObj();
		CheckHumbergerNotif();
	}
	void CheckHumbergerNotif()
	{
		int totalnotif = 0;

		// Only the first menu badge and the HUD badge are driven, both by the unread message
		// count.
		totalnotif = SocialFeats.Instance.unreadMessages;
		if(totalnotif > 0)
		{
			redObj[0].SetActive(true);
			redLabel[0].text = totalnotif.ToString("n0");

			hudRedObj.SetActive(true);
			hudRedLabel.text = totalnotif.ToString("n0");
		}
	}
	public void OnPlayerProfileClick()
	{
		// Your own profile opens through the friend scorecard path. Both callbacks close the
		// processing popup.
		SocialFeats.Instance.RankedFriendInfo = new PlayerInfo(Player.Instance.UserInfo);
		System.Action act = delegate
		{
			Menu.Instance.ShowProcessingPopup(true);
			Endpoints.Instance.RanksScoreCard(System.Convert.ToInt32(Player.Instance.UserInfo.id), 0, "default",
				delegate
				{
					SocialFeats.Instance.ScoreCardInfo.titleDesc = Game.Instance.TranslateString("scorecard_division") + " " + SocialFeats.Instance.ScoreCardInfo.division.ToString();
					SocialFeats.Instance.ScoreCardInfo.scoreCardType = ScoreCard.ScoreCardType.Division;
					Menu.Instance.TransitionKeys("OpenScoreCard", TransitionState.In);
					Menu.Instance.ShowProcessingPopup(false);
				},
				delegate 
				{
					Menu.Instance.ShowProcessingPopup(false);
				});
		};
		act();
	}
	#endregion
}
