/*
 * Drives one entry in the tournament selection list. Initialize fills the name, the prize image
 * and either the top player or the entrant count from a TournamentEntry, and seeds a countdown to
 * the tournament end. Update ticks that countdown each frame. At zero it requests a fresh
 * tournament list, then either returns to the home screens or rebuilds the owning
 * TournamentSelectionController's list. Pausing the app records the time, and resuming adds the
 * paused span to the counter. Tapping the item sends its tournament id to the controller.
 */
using UnityEngine;
using System.Collections;
using System.Linq;
using TimeStamper;
using System;

public class TournamentSelectItem : MonoBehaviour
{
    public int refId;

    [SerializeField]
    private UITexture entryFeePaidImage;

    [SerializeField]
    private UILabel tournamentName;

    [SerializeField]
    private UILabel tournamentDuration;

    [SerializeField]
    private UITexture prize;

    [SerializeField]
    private UISprite prizeBg;

    [SerializeField]
    private GameObject highlight;

    [SerializeField]
    private GameObject scoreToBeat;

    [SerializeField]
    private UILabel scoreToBeatLabel;

    [SerializeField]
    private GameObject topPlayer;

    [SerializeField]
    private UILabel playerHeader;

    [SerializeField]
    private UILabel playerLabel;

    [SerializeField]
    private UITexture playerImage;

    [SerializeField]
    private TournamentEntry tournEn;

    [SerializeField]
    private TournamentSelectionController tournCon;

    /// <summary>
    /// tournLbIsActive and tournLbIsEnded together gate Update. isStartCheckingLeaderboard lets the
    /// last-second check clear tournLbIsActive only once.
    /// </summary>
    [SerializeField]
    private bool tournLbIsActive;

    [SerializeField]
    private bool isStartCheckingLeaderboard;

    [SerializeField]
    private bool tournLbIsEnded;

    private int startidletime;

    private int endidletime;
    private float currentTime;
    private float tournamentEndTime;
    public TimeStamper.TimeCounter timeCounter = new TimeCounter();

    /// <summary>
    /// Subscribed while enabled so the texts are rebuilt when the language changes.
    /// </summary>
    void OnEnable()
    {
        Game.localizationUpdated += UpdateLocalization;
    }

    void OnDisable()
    {
        if (Singleton<Game>.Instance)
            Game.localizationUpdated -= UpdateLocalization;
    }

    private void UpdateLocalization()
    {
        // Winning condition 1 shows the player to beat. Otherwise a non-negative entrant count is
        // shown, and a negative one clears the label.
        if (tournEn.winningCondition == 1)
            scoreToBeatLabel.text = Singleton<Game>.Instance.GetTranslatedText("playertobeat") + " " + tournEn.currentTop.username;
        else if (tournEn.numEntrants >= 0)
            scoreToBeatLabel.text = tournEn.numEntrants + " " + Singleton<Game>.Instance.GetTranslatedText("playingnow");
        else
            scoreToBeatLabel.text = string.Empty;

        if (tournEn != null)
            tournamentName.text = tournEn.tournamentDisplayName();
    }

    public void Initialize(int refId, TournamentEntry tournEn, TournamentSelectionController tournCon)
    {
        highlight.SetActive(false);
        tournLbIsEnded = false;
        // refId is taken from the entry's tournamentId; OnClick sends it to the controller to
        // select this tournament.
        this.refId = tournEn.tournamentId;
        this.tournEn = tournEn;
        this.tournCon = tournCon;

        // Default prize box size. The coins and diamonds cases shrink it to 128 by 71, and a
        // provided-bike restriction later overrides it to 96 by 21.
        prize.keepAspectRatio = UIWidget.AspectRatioSource.Free;
        prize.width = 158;
        prize.height = 88;

        string folder = string.Empty;
        string texture = string.Empty;
        // Only the first prize decides the image. Class 1 loads the coins texture, 2 loads
        // diamonds, 3 loads the thumbnail of the bike whose id equals prizeClassNumber, and 4
        // loads from prizeClassURL. Class 0 requests an empty folder and name.
        if (tournEn.prizes[0].prizeClassID == 0)
        {
            folder = string.Empty;
            texture = string.Empty;
            prize.mainTexture = Singleton<Images>.Instance.GetTexture2(folder, texture);
        }
        else if (tournEn.prizes[0].prizeClassID == 1)
        {
            folder = "Prizes";
            texture = "coins";
            prize.width = 128;
            prize.height = 71;
            prize.mainTexture = Singleton<Images>.Instance.GetTexture2(folder, texture);
        }
        else if (tournEn.prizes[0].prizeClassID == 2)
        {
            folder = "Prizes";
            texture = "diamonds";
            prize.width = 128;
            prize.height = 71;
            prize.mainTexture = Singleton<Images>.Instance.GetTexture2(folder, texture);
        }
        else if (tournEn.prizes[0].prizeClassID == 3)
        {
            folder = "BikesAndRiders/Thumbs";
            BikeInfoTable item = BikeTables.itemList.Find(o => o.id == tournEn.prizes[0].prizeClassNumber);
            texture = item.image_url;
            prize.mainTexture = Singleton<Images>.Instance.GetTexture2(folder, texture);
            prize.MakePixelPerfect();
        }
        else if (tournEn.prizes[0].prizeClassID == 4)
        {
            folder = "Prizes";
            texture = tournEn.prizes[0].prizeClassURL;
            GetTextureUtils.LoadTextureFromAnywhere(prize, folder, texture);
            prize.keepAspectRatio = UIWidget.AspectRatioSource.Free;
        }

        prizeBg.color = ColorToHex.HexToColor("28353D");
        prizeBg.spriteName = "01";

        // A restriction containing "provided" replaces the default background sprite and tint set
        // just above.
        if (tournEn.bikeRestriction.Contains("provided"))
        {
            prizeBg.color = ColorToHex.HexToColor("ffffff");
            prizeBg.spriteName = "btn_btthumb";
            prize.width = 96;
            prize.height = 21;
        }

        tournamentName.text = tournEn.tournamentDisplayName();

        // The top player box needs a non-zero id, a username and winning condition 1. The
        // score-to-beat box is shown exactly when the top player box is hidden.
        bool showPlayer = tournEn.currentTop.id != 0 && !string.IsNullOrEmpty(tournEn.currentTop.username) && tournEn.winningCondition == 1;
        topPlayer.SetActive(showPlayer);
        scoreToBeat.SetActive(!topPlayer.activeSelf);

        UpdateLocalization();

        playerLabel.text = tournEn.currentTop.username;

        Singleton<Game>.Instance.LoadProfilePicture(playerImage, tournEn.currentTop.profile_picture, PlayerStats.defaultPic);

        if (tournEn.isJoined)
        {
            Singleton<Game>.Instance.LoadProfilePicture(entryFeePaidImage, Singleton<Player>.Instance.UserInfo.profilePic, PlayerStats.defaultPic);
        }

        tournLbIsActive = true;
        isStartCheckingLeaderboard = true;

        // The controller's time, when set, overrides the entry's timestamp, so the countdown
        // starts from the controller's clock.
        if (!string.IsNullOrEmpty(tournCon.currentTime))
        {
            tournEn.currentTimeStamp = tournCon.currentTime;
        }

        // Remaining seconds are end minus current, clamped at 0. Current 10:00:00 and end 10:05:00
        // give EndTime 300 with CurrentTime 0. An end already passed gives 0, which Update treats
        // as ended on its first frame.
        System.DateTime curTime = DateTime.Parse(tournEn.currentTimeStamp);
        TimeSpan time;

        DateTime endTime = DateTime.Parse(tournEn.endTimestamp);
        time = endTime.Subtract(curTime);

        float endTimeinSeconds = (float)time.TotalSeconds;
        timeCounter.CurrentTime = 0;
        timeCounter.EndTime = endTimeinSeconds >= 0 ? endTimeinSeconds : 0;
        tournamentEndTime = timeCounter.EndTime;
    }

    public void SelectItem(bool isSelected)
    {
        highlight.SetActive(isSelected);
    }

    public void OnClick()
    {
        tournCon.SelectTourn(refId);
    }

    void Update()
    {
        // Runs while active or not yet ended, so it keeps ticking after the last-second check
        // clears tournLbIsActive and stops once tournLbIsEnded is set.
        if (tournLbIsActive || tournLbIsEnded == false)
        {
            float value = Mathf.Clamp(timeCounter.EndTime - timeCounter.CurrentTime, 0, timeCounter.EndTime);

            tournamentDuration.text = Singleton<Game>.Instance.GetTranslatedText("tournament_endsin_label") + ": " + FunUtility.ConvertTime(value, typeOfTimer.hms);
            timeCounter.CurrentTime += Time.deltaTime;

            if (timeCounter.CurrentTime >= (timeCounter.EndTime - 1.0f) && isStartCheckingLeaderboard)
            {
                tournLbIsActive = false;
                isStartCheckingLeaderboard = false;
            }

            // At zero the item marks itself ended and reloads the tournament list. With none left,
            // it runs the transitions back to the home screens; otherwise it clears the selection,
            // removes the provided bike and rebuilds the controller's list.
            if (value <= 0)
            {
                tournLbIsEnded = true;
                Singleton<Menu>.Instance.ShowProcessingPopup(true);
                Singleton<Endpoints>.Instance.PostTournamentList(new Action(() =>
                {
                    if (Singleton<Tournament>.Instance.tournaments.Count == 0)
                    {
                        Singleton<Menu>.Instance.TransitionKeys("HomeToWelcomeBack", TransitionState.In);
                        Singleton<Menu>.Instance.TransitionKeys("TourSelectToHomeBack", TransitionState.Out);
                        Singleton<Game>.Instance.isTournament = false;
                        Singleton<Menu>.Instance.TransitionKeys("HomePage", TransitionState.In);
                        Singleton<Menu>.Instance.TransitionKeys("TournamentSelect", TransitionState.Out);
                        Singleton<Menu>.Instance.TransitionKeys("TournamentBottomScreen", TransitionState.Out);
                        Singleton<Menu>.Instance.TransitionKeys("FWCpopup", TransitionState.In);
                        Singleton<Menu>.Instance.ShowProcessingPopup(false);
                    }
                    else
                    {
                        tournCon.entryId = -1;
                        tournCon.ClearTournList();
                        Singleton<Bikes>.Instance.RemoveProvidedBike();
                        tournCon.PopulateTournList();
                        tournCon.scrollView.ResetPosition();
                        tournCon.grid.repositionNow = true;
                        Singleton<Menu>.Instance.ShowProcessingPopup(false);
                    }
                }), new Action(() =>
                {
                    Singleton<Menu>.Instance.ShowProcessingPopup(false);
                }));
            }
            else
            {
                // The entry's timestamp is rewritten as end minus remaining time: end 10:05:00
                // with 120 seconds left gives 10:03:00. A later Initialize without a controller
                // time resumes from that point.
                TimeSpan t = TimeSpan.FromSeconds(value);
                tournEn.currentTimeStamp = DateTime.Parse(tournEn.endTimestamp).Subtract(t).ToString();
            }
        }
    }

    /// <summary>
    /// Only active items track pauses; the pause start is stored as an int from FunUtility.ToInt.
    /// </summary>
    void OnApplicationPause(bool pauseStatus)
    {
        if (gameObject.activeSelf == true)
        {
            if (pauseStatus == true)
            {
                if (tournLbIsActive == true)
                    startidletime = FunUtility.ToInt(System.DateTime.Now);
            }
            else
            {
                if (tournLbIsActive == true)
                    CalculateIdleTime();
            }
        }
    }

    private void CalculateIdleTime()
    {
        // The difference is added directly to CurrentTime, which Update advances by Time.deltaTime
        // seconds. A difference of 30 at CurrentTime 100 gives 130.
        endidletime = FunUtility.ToInt(System.DateTime.Now) - startidletime;
        currentTime = timeCounter.CurrentTime + endidletime;
        timeCounter.CurrentTime = currentTime;
        StartCoroutine(DelayTimer());
    }

    /// <summary>
    /// Waits 0.1 seconds before reactivating the item and restoring the counter.
    /// </summary>
    IEnumerator DelayTimer()
    {
        yield return new WaitForSeconds(0.1f);
        tournLbIsActive = true;
        SetUpTimer();
    }

    /// <summary>
    /// Restores CurrentTime from the value CalculateIdleTime computed and EndTime from the one
    /// saved in Initialize, then activates the counter's holder object.
    /// </summary>
    void SetUpTimer()
    {
        timeCounter.holderObj.SetActive(true);
        timeCounter.active = true;
        timeCounter.TimerID = 2;
        timeCounter.CurrentTime = currentTime;
        timeCounter.EndTime = tournamentEndTime;
    }

}
