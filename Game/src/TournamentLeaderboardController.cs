/*
 * Shows the leaderboard popup for the tournament held in
 * Singleton<Game>.Instance.TournamentReference. TransitionIn fills the header labels from that
 * tournament, shows the equipped bike, destroys any existing rows and then calls LoadLeaderboard.
 * The popup opens only in that call's callback. LoadLeaderboard asks the tournament endpoint for
 * entries, stores them on the shared tournament object and creates or re-initializes one
 * TournamentLeaderboardItem row per user id under the grid. The countdown in durationLbl comes
 * from EndTime and CurrentTime, which TransitionIn seeds and Update renders each frame.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using UnityEngine;
using Debug = UnityEngine.Debug;
using Random = UnityEngine.Random;

public class TournamentLeaderboardController : IxraLiaTweenPopup , IMenuTransition, TimeStamper.ITimedObject
{
    
    [SerializeField]
    private GameObject leaderboarEntryPrefab;
    
    [SerializeField]
    private UIGrid grid;

    [SerializeField]
    private UIScrollView scrollview;

    [SerializeField]
    private UILabel durationLbl;
    [SerializeField]
    private UILabel tournamentNameLbl;
    [SerializeField]
    private UILabel firstPrizeLbl;
    [SerializeField]
    private UILabel secondPrizeLbl;
    [SerializeField]
    private UILabel thirdPrizeLbl;

    [SerializeField]
    private UISprite firstAmountCurrency;
    [SerializeField]
    private UISprite secondAmountCurrency;
    [SerializeField]
    private UISprite thirdAmountCurrency;

    /// <summary>
    /// Rows keyed by UserId.ToString(), so LoadLeaderboard can reuse a row for a user it already
    /// built instead of instantiating another.
    /// </summary>
    private Dictionary<string, TournamentLeaderboardItem> leaderboardEntry = new Dictionary<string, TournamentLeaderboardItem>();

    [SerializeField]
    protected BikeDetails bikeDetails;

    [SerializeField]
    private UITexture bikeImage;

    [SerializeField]
    private UITexture riderImage;

    [SerializeField]
    private GameObject hasEquipped;

    [SerializeField]
    private GameObject noImage;

    /// <summary>
    /// Reads and writes go straight through to the Game singleton, so every screen using
    /// TournamentReference sees the same tournament and the leaderboard stored on it.
    /// </summary>
    public TournamentObject tournamentRef { 
        get 
        {
            return Singleton<Game>.Instance.TournamentReference;
        }
        set
        {
            Singleton<Game>.Instance.TournamentReference = value;
        }
    }

    public override void TransitionIn(Action callback = null)
    {
        Debug.LogError("TournamentLeaderboardController");

        System.DateTime endtDate = tournamentRef.endDate;
        System.DateTime startDate = tournamentRef.startDate;
        System.DateTime currentDate = System.DateTime.Now;
        // Both timer values are seconds counted from the tournament start. For example, start
        // 10:00, end 12:00 and now 11:30 give EndTime 7200 and CurrentTime 5400, so Update shows
        // 1800 seconds remaining.
        EndTime = (float)endtDate.Subtract(startDate).TotalSeconds;
        CurrentTime = (float)currentDate.Subtract(startDate).TotalSeconds;


        // Guarded so repeated transitions do not register this object with the main update manager
        // twice.
        if (!MainUpdate.Manager.Contains(this))
        {
            this.AddToMainUpdate();
        }

        tournamentNameLbl.text = tournamentRef.Name.ToString();
        firstPrizeLbl.text = ConvertAmountToString(tournamentRef.Amount_1st);
        secondPrizeLbl.text = ConvertAmountToString(tournamentRef.Amount_2nd);
        thirdPrizeLbl.text = ConvertAmountToString(tournamentRef.Amount_3rd);

        // Sprite names are built from the lower-cased currency code, so each currency needs a
        // matching icon_ sprite.
        firstAmountCurrency.spriteName = "icon_" + tournamentRef.Currency_1st.ToLower();
        secondAmountCurrency.spriteName = "icon_" + tournamentRef.Currency_2nd.ToLower();
        thirdAmountCurrency.spriteName = "icon_"+ tournamentRef.Currency_3rd.ToLower();

        firstAmountCurrency.MakePixelPerfect();
        secondAmountCurrency.MakePixelPerfect();
        thirdAmountCurrency.MakePixelPerfect();

        LoadEquippedBike();
        Singleton<Menu>.Instance.ShowProcessingPopup(true);

        // Old rows are destroyed and the map cleared before loading, so after a transition in
        // every row is freshly instantiated from the new response.
        foreach (KeyValuePair<string, TournamentLeaderboardItem> obj in leaderboardEntry)
        {
            UnityEngine.Object.Destroy(obj.Value.gameObject);
        }

        leaderboardEntry.Clear();

        // The base transition and hiding the processing popup both run inside the callback, so the
        // popup only animates in after the server answers. An error is just logged, and the popup
        // still opens.
        LoadLeaderboard((errorMessage) => {
            if (!string.IsNullOrEmpty(errorMessage))
            {
                Debug.Log(errorMessage);
            }
            base.TransitionIn(callback);
            Singleton<Menu>.Instance.ShowProcessingPopup(false);
            return;
        });
    }

    /// <summary>
    /// Abbreviates prize amounts: 2500000 gives "2.5M", 1500 gives "1.5k" and 999 gives "999". Any
    /// value under 1000, negatives included, is printed as is. Float formatting keeps every digit,
    /// so 1234 shows as "1.234k".
    /// </summary>
    private string ConvertAmountToString(int amount) 
    {
        string converted = string.Empty;

        if (amount >= 1000000)
        {
            converted = (amount / 1000000f) + "M";
        }
        else if (amount >= 1000)
        {
            converted = (amount / 1000f) + "k";
        }
        else if (amount < 1000)
        {
            converted = amount.ToString();
        }

        return converted;
    }

    public override void TransitionOut(Action callback = null)
    {
        base.TransitionOut(callback);
    }

    [ContextMenu("LoadLeaderboard")]
    public void LoadLeaderboard()
    {
        LoadLeaderboard(null);
    }

    public void LoadLeaderboard(Action<string> callback) 
    {
        TournamentEndpointController controller = (TournamentEndpointController)Singleton<Endpoints>.Instance.GetEndpoint("TournamentEndpointSettings");

        // On success the response replaces tournamentRef.leaderboard on the shared tournament
        // object before rows are built from it.
        controller.LoadLeaderboard(tournamentRef.Id, (TournamentLeaderboardEntry2[] entries, string errorMessage) => {
            if (string.IsNullOrEmpty(errorMessage))
            {
                if (entries != null)
                {
                    tournamentRef.leaderboard = entries;

                    for (int i = 0; i < tournamentRef.leaderboard.Length; i++)
                    {
                        // A user id seen before, whether in an earlier load or earlier in this
                        // same response, reuses that row and calls Init again with the new entry.
                        if (!leaderboardEntry.ContainsKey(tournamentRef.leaderboard[i].UserId.ToString()))
                        {
                            TournamentLeaderboardItem temp = UnityEngine.Object.Instantiate<GameObject>(leaderboarEntryPrefab).GetComponent<TournamentLeaderboardItem>();
                            temp.transform.parent = grid.transform;
                            temp.transform.localScale = Vector3.one;
                            temp.Init(tournamentRef.leaderboard[i]);
                            leaderboardEntry.Add(tournamentRef.leaderboard[i].UserId.ToString(), temp);
                        }
                        else
                        {
                            leaderboardEntry[tournamentRef.leaderboard[i].UserId.ToString()].Init(tournamentRef.leaderboard[i]);
                        }
                    }

                    // Rows are laid out immediately, then the scroll view returns to its start so
                    // the first ranks are visible.
                    grid.repositionNow = true;
                    grid.Reposition();
                    scrollview.ResetPosition();
                }

                // The callback gets null on success even when entries is null.
                if (callback != null)
                    callback(null);
            }
            else
            {
                if (callback != null)
                    callback(errorMessage);
            }

        });
    }

    /// <summary>
    /// Hides the bike, rider and status images; ShowBike then turns the bike image back on. The two
    /// optional objects are null-checked because they may be unassigned.
    /// </summary>
    private void LoadEquippedBike()
    {
        Singleton<Menu>.Instance.ShowProcessingPopup(true);
        bikeImage.gameObject.SetActive(false);
        riderImage.gameObject.SetActive(false);
        if(hasEquipped != null)
        {
            hasEquipped.SetActive(false);
        }
        if (noImage != null)
        {
            noImage.SetActive(false);
        }
        ShowBike();
    }

    private void ShowBike()
    {
        if (bikeImage)
        {
            bikeImage.mainTexture = Singleton<Images>.Instance.GetTexture("Bikes", Singleton<Bikes>.Instance.equippedBike.ImageUrl);
            bikeImage.color = normalColor;
            bikeImage.MakePixelPerfect();
            bikeImage.gameObject.SetActive(true);
        }
        Singleton<Bikes>.Instance.LoadRiderTextureFromAnywhere(riderImage, Singleton<Bikes>.Instance.equippedBike);

        bikeDetails.InitializeBikeDetails(Singleton<Bikes>.Instance.equippedBike);
        // Hides the processing popup that LoadEquippedBike showed; TransitionIn shows it again
        // right after for the leaderboard request.
        Singleton<Menu>.Instance.ShowProcessingPopup(false);
    }

    #region NEW TOURNAMENT SEEN
    
    [SerializeField]
    private Color shadedColor;
    [SerializeField]
    private Color normalColor;

    #endregion

    #region NEW STUFF
    public void OnEndTime()
    {
    }
    #endregion
    #region TIMESTAMPER

    public float EndTime { get; set; }
    public float CurrentTime { get; set; }
    public int TimerID { get; set; }

    public bool isLoading
    {
        get
        {
            return MainUpdate.Manager.TimedObjects.Contains(this);
        }
    }

    /// <summary>
    /// Renders EndTime minus CurrentTime as hours, minutes and seconds each frame, and does nothing
    /// while no tournament is set.
    /// </summary>
    void Update()
    {
        if (tournamentRef != null)
        {
            durationLbl.text = tournamentRef.ConvertTime(EndTime - CurrentTime, TimeStamper.typeOfTimer.hms);
        }
    }
    #endregion
}
