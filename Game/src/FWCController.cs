/*
 * Runs the FWC leaderboard popup. On opening it fetches contributor and season data if the
 * Leaderboard singleton lacks it, then rebuilds three NGUI grids from that singleton's lists:
 * riders, contributors and season entries. A fourth grid lists one rider's top contributors on
 * demand. Each populate method clears its grid, instantiates one prefab item per kept entry,
 * writes a consecutive rank into the shared entry objects and schedules a delayed layout pass. The
 * left grid must be built before the right one, because the right grid picks top contributors by
 * the rider ranks the left pass has just rewritten. Profile picture changes arrive through a
 * static event while the popup is enabled.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class FWCController : IxraLiaTweenPopup, TimeStamper.ITimedObject 
{
    [SerializeField]
    protected UILabel roundLabel;
    [SerializeField]
    protected int fwcContributorLimit = 40;
    [SerializeField]
    protected GameObject extraLeftObj;
    [SerializeField]
    protected GameObject extraLeftContainerObj;
    [SerializeField]
    protected GameObject socialObj;
    /// <summary>
    /// Translated round caption with the literal tokens currentRound and maxRound appended;
    /// UpdateRound replaces both with numbers.
    /// </summary>
    [SerializeField]
    protected string roundStringFormat
    {
        get
        {
            return Singleton<Game>.Instance.TranslateString("fwc_round_winner_message_content_round") + " currentRound/maxRound:";
        }
    }

    [SerializeField]
    protected UILabel timeLeftLabel;
    /// <summary>
    /// UpdateRound swaps this text's &lt;TIME&gt; token for the round's remaining time.
    /// </summary>
    [SerializeField]
    protected string timeStringFormat
    {
        get 
        {
            return Singleton<Game>.Instance.TranslateString("fwc_leftpage_remaining_time_label");
        }
    }

    [SerializeField]
    protected UILabel liveRoundLabel;
    /// <summary>
    /// UpdateRound swaps this text's &lt;ROUND&gt; token for the current round number.
    /// </summary>
    [SerializeField]
    protected string liveRoundStringFormat
    {
        get 
        {
            return Singleton<Game>.Instance.TranslateString("liveround_header");
        }
    }
    //Season
    [SerializeField]
    protected UILabel seasonRoundLabel;
    [SerializeField]
    protected UILabel seasonTimeLeftLabel;
    // NGUI SCROLLIST
    [SerializeField]
    protected GameObject leftGrid;
    [SerializeField]
    protected GameObject fwcLeftContainerPrefab;
    [SerializeField]
    protected UIScrollView leftScrollviewObj;
    private UIGrid leftGridObj;

    [SerializeField]
    private UILabel playerUsername;
    [SerializeField]
    private UILabel playerPoints;
    [SerializeField]
    private UILabel playerRank;
    [SerializeField]
    private UITexture profilePic;

    [SerializeField]
    protected GameObject rightGrid;
    [SerializeField]
    protected GameObject fwcRightContainerPrefab;
    [SerializeField]
    protected UIScrollView rightScrollviewObj;
    private UIGrid rightGridObj;

    [SerializeField]
    protected GameObject extraRightObj;
    [SerializeField]
    protected GameObject extraRightContainerObj;

    [SerializeField]
    protected GameObject seasonGrid;
    [SerializeField]
    protected GameObject fwcSeasonContainerPrefab;
    [SerializeField]
    protected UIScrollView seasonScrollviewObj;
    private UIGrid seasonGridObj;

    [SerializeField]
    protected GameObject contributorObj;
    [SerializeField]
    protected GameObject contributorGrid;
    [SerializeField]
    protected GameObject fwcContributorContainerPrefab;
    [SerializeField]
    protected UIScrollView contributorScrollviewObj;
    private UIGrid contributorGridObj;
    [SerializeField]
    protected UILabel ContributorPopUp;
    /// <summary>
    /// Looked up from contributorObj on the first season-button click and reused afterwards.
    /// </summary>
    private ContributorController contributorcontroller = null;

    /// <summary>
    /// Right-grid item views from the current opening; emptied before each rebuild, and each view
    /// is added at most once.
    /// </summary>
    protected List<FWCContrainerItemView> contributorGridItems = new List<FWCContrainerItemView>();

    /// <summary>
    /// User names of the contributors matched to riders ranked 3 or better; refilled by
    /// PopulteRightGrid and handed to every right-grid and contributor-grid item.
    /// </summary>
    public List<string> topContributors;

   /// <summary>
   /// Timed-object hooks required by TimeStamper.ITimedObject; OnEndTime takes no action here.
   /// </summary>
   public void OnEndTime() { }

   public float CurrentTime
   { 
      get; 
      set; 
   }

   public float EndTime
   { 
      get; 
      set;
   }

   public int TimerID
   { 
      get; 
      set;
   }

   /// <summary>
   /// True while this popup is registered in MainUpdate's timed-object list.
   /// </summary>
   public bool isLoading
   {
       get
       {
           return MainUpdate.Manager.TimedObjects.Contains(this);
       }
   }

   /// <summary>
   /// Reset to false each time the popup finishes opening.
   /// </summary>
   public bool isShowingContributors = false;
   public GameObject GatchaObj;
   public GameObject WelcomeObj;
   public TransitionButton xTButton;
   public TransitionButton transitionbutton;

    /// <summary>
    /// Subscribes for later picture changes and also applies the current picture at once, so the
    /// texture is up to date when the popup appears.
    /// </summary>
    protected override void OnEnable()
    {
        base.OnEnable();
        Player.updatePic += UpdateProfilePic;
        UpdateProfilePic(Singleton<Player>.Instance.ProfilePix);
    }
   
    /// <summary>
    /// Unsubscribing stops the static event from calling into a disabled popup.
    /// </summary>
    protected override void OnDisable()
    {
        base.OnDisable();
        Player.updatePic -= UpdateProfilePic;
    }

    protected virtual void UpdateProfilePic(Texture playerPx)
    {
        this.profilePic.mainTexture = playerPx;
        // Free lets the widget keep its own width and height whatever the incoming texture's
        // proportions.
        this.profilePic.keepAspectRatio = UIWidget.AspectRatioSource.Free;
    }
    
    /// <summary>
    /// Opening takes one of two paths. If the Leaderboard has no contributors yet, a processing
    /// popup covers a GetFWC request and the screen opens only on success. Otherwise the screen
    /// opens at once. Either way contribsCallback runs the base transition, then hands the grid
    /// rebuild to UpdateLocalFWC as its completion callback.
    /// </summary>
    public override void TransitionIn(System.Action callback = null)
    {
       
        System.Action contribsCallback = delegate()
        {
            base.TransitionIn(callback);
            System.Action wasCalled = delegate()
            {
                // Cleared first so right-grid views from a previous opening don't stay in the
                // list.
                contributorGridItems.Clear();                                             
                PopulteLeftGrid();                              
                PopulteRightGrid();                                                           
                PopulteSeasonGrid();
                UpdateRound();
                SetCover();
                Debug.Log("act: " + extraLeftObj.transform.position.x + " " + extraRightObj.transform.position.y);
            };                                         

            // The grids are rebuilt only when UpdateLocalFWC invokes wasCalled, not at this point.
            Singleton<Leaderboard>.Instance.UpdateLocalFWC(wasCalled);

            Singleton<Counter>.Instance.SetUpFWC();

            isShowingContributors = false;
        };

        if (!Singleton<Leaderboard>.Instance.contributorsObtained)
        {
            Singleton<Menu>.Instance.ShowProcessingPopup(true);
            // Requests contributors and season entries in a single call.
            Singleton<Endpoints>.Instance.GetFWC("contributors,season_entries", delegate()
            {               
                contribsCallback();
                Singleton<Menu>.Instance.ShowProcessingPopup(false);
            },
            delegate()
            {
                // On failure only the processing popup is hidden; the screen is not transitioned
                // in and the grids stay as they were.
                Singleton<Menu>.Instance.ShowProcessingPopup(false);
            });
        }
        else 
        {
            contribsCallback();
        }
        
    }
    
    /// <summary>
    /// Fills the live-round, round, time-left and season labels from Leaderboard.roundInfo.
    /// </summary>
    private void UpdateRound()
    {
        liveRoundLabel.text = liveRoundStringFormat.Replace("<ROUND>", Singleton<Leaderboard>.Instance.roundInfo.round.ToString());

        string currentRound = Singleton<Leaderboard>.Instance.roundInfo.round.ToString();
        string maxRound = Singleton<Leaderboard>.Instance.roundInfo.maxRound.ToString();
        string timeLeft = Singleton<Leaderboard>.Instance.roundInfo.timeLeft;

        // For example, round 3 of 10 turns the caption's "currentRound/maxRound:" into "3/10:".
        string fwcRoundString = roundStringFormat.Replace("currentRound", currentRound).Replace("maxRound", maxRound);
        roundLabel.text = fwcRoundString;

        timeLeftLabel.text = timeStringFormat.Replace("<TIME>", timeLeft);

        // Round 3 of 10 gives "<season caption>(3/10)".
        seasonRoundLabel.text = Singleton<Game>.Instance.TranslateString("label_season_overall") + "(" + currentRound + "/" + maxRound + ")";
        // Copies timeLeftLabel, so this must come after that label is set.
        seasonTimeLeftLabel.text = timeLeftLabel.text;


    }

    /// <summary>
    /// Entries with id 12 or 16 are left out, and the rest are ranked consecutively in list order,
    /// so ids [5, 12, 7] get ranks 1 and 2. The list is a shallow copy of RiderEntry objects, which
    /// must be a class because a field is assigned through the list indexer. The rank writes
    /// therefore land on the Leaderboard's own entries.
    /// </summary>
    private void PopulteLeftGrid()
    {
        UnPopulate(leftGrid);
        List<RiderEntry> riders = new List<RiderEntry>(Singleton<Leaderboard>.Instance.fwcRiders);     

        int arrangedRank = 0;
        for (int i = 0; i < riders.Count; i++)
        { 
            if(riders[i].id == 12)
            {
                continue; 
            }
            else if(riders[i].id == 16)
            {
                continue; 
            }
     
            GameObject go = GameObject.Instantiate(fwcLeftContainerPrefab, Vector3.zero, Quaternion.identity) as GameObject;
            go.transform.parent = leftGrid.transform;
            // Setting the parent keeps the world transform, so localScale is reset to one so the
            // item scales with the grid.
            go.transform.localScale = Vector3.one;
            
            FWCContrainerItemView item = go.GetComponent<FWCContrainerItemView>();
            item.seasonController = this;
            arrangedRank ++;
            riders[i].rank = arrangedRank;
            item.SetDetails(riders[i]);
        }

        StartCoroutine(delayPosition(leftGrid, this.leftGridObj, this.leftScrollviewObj));
    }

    /// <summary>
    /// Fills the player's own row, gathers topContributors, then builds one item for each
    /// contributor that has a usable rider name.
    /// </summary>
    private void PopulteRightGrid()
    {
        UnPopulate(rightGrid);

        socialObj.SetActive(true);
        ContributorEntry player = Singleton<Leaderboard>.Instance.fwcContributors.player;
        // Names over 18 characters are cut by SetShortenUI; an empty name from the entry falls
        // back to the local account's username.
        string playerName = (!string.IsNullOrEmpty(player.userName)) ? SetShortenUI(player.userName, 18) : SetShortenUI(Singleton<Player>.Instance.UserInfo.username, 18);
        playerUsername.text = playerName;
        // With a positive score, the translation's <PLAYER_SCORE> and <RIDER_LASTNAME> tokens are
        // filled from the player entry; a zero or negative score uses the no-score text.
        playerPoints.text = player.score > 0 ? Singleton<Game>.Instance.TranslateString("fwc_leftpage_with_score").Replace("<PLAYER_SCORE>", GameUtils.ConvertNumber(player.score))
                                                                                                                  .Replace("<RIDER_LASTNAME>", player.lastName)
                                            : Singleton<Game>.Instance.TranslateString("fwc_leftpage_no_score");
        // A rank of zero or below counts as unranked: the label reads n/a and the social object is
        // hidden.
        playerRank.text = player.rank > 0 ? player.rank.ToString() : "n/a";
        if (player.rank <= 0)
        {
            socialObj.SetActive(false);
        }

        List<ContributorEntry> contributorLists = new List<ContributorEntry>(Singleton<Leaderboard>.Instance.fwcContributors.contributorList);       
        topContributors.Clear();
        
        // Reads rank from the same objects PopulteLeftGrid just renumbered, so the first three
        // kept riders qualify; riders skipped there keep whatever rank they had. For each
        // qualifying rider, the first contributor with a matching rider name supplies a user name,
        // unless that name is empty or equals a fixed excluded string.
        List<RiderEntry> topRider = Singleton<Leaderboard>.Instance.fwcRiders.FindAll(o => o.rank <= 3);
        if (topRider.Count > 0)
        {
            foreach (RiderEntry rider in topRider)
            {
                ContributorEntry contributor = contributorLists.Find(o => o.riderName == rider.riderName);
                if (contributor != null)
                {
                    if (contributor.riderName == "SMITH" || contributor.riderName == string.Empty || string.IsNullOrEmpty(contributor.riderName))
                    {
                        continue;
                    }

                    topContributors.Add(contributor.userName);
                }
            }
        }

        // Only contributors that get a row consume a rank number.
        int arrangedRank = 0;
        for (int i = 0; i < contributorLists.Count; i++)
        {           
            // Entries whose rider name equals a fixed string are left out of the grid.
            if (contributorLists[i].riderName == "Smith")
            {
                continue;
            }

            if (contributorLists[i].riderName == string.Empty || string.IsNullOrEmpty(contributorLists[i].riderName))
            {
                continue;
            }

            Debug.Log("contributorList riderName: " + contributorLists[i].riderName );

            GameObject go = NGUITools.AddChild(rightGrid, fwcRightContainerPrefab) as GameObject;
            go.transform.parent = rightGrid.transform;
            go.transform.localScale = Vector3.one;

            FWCContrainerItemView item = go.GetComponent<FWCContrainerItemView>();
           
            arrangedRank++;
            contributorLists[i].rank = arrangedRank;

            item.SetDetails(contributorLists[i], topContributors);
            // A zero score still gets a row and a rank number, but the rank is hidden on the item.
            if (contributorLists[i].score == 0)
            {
                item.HideRank();
            }

            if (!contributorGridItems.Contains(item))
            {
                contributorGridItems.Add(item);
            }
        }

        StartCoroutine(delayPosition(rightGrid, this.rightGridObj, this.rightScrollviewObj));
    }
    
    public void LoadMoreContributor()
    {
        for (int i = 0; i < contributorGridItems.Count; i++)
        {
        
        }
    }

    /// <summary>
    /// Follows the same pattern as PopulteLeftGrid over the season entries: riders with id 12 or 16
    /// are skipped, and the consecutive rank is written to each kept entry's rider object.
    /// </summary>
    private void PopulteSeasonGrid()
    {
        UnPopulate(seasonGrid);
        List<SeasonEntry> seasons = new List<SeasonEntry>(Singleton<Leaderboard>.Instance.fwcSeason);

        int arrangedRank = 0;
        for (int i = 0; i < seasons.Count; i++)
        {
            if (seasons[i].rider.id == 12)
            {
                continue;
            }
            else if (seasons[i].rider.id == 16)
            {
                continue;
            }

            GameObject go = GameObject.Instantiate(fwcSeasonContainerPrefab, Vector3.zero, Quaternion.identity) as GameObject;
            go.transform.parent = seasonGrid.transform;
            go.transform.localScale = Vector3.one;

            FWCContrainerItemView item = go.GetComponent<FWCContrainerItemView>();
            item.seasonController = this;
            arrangedRank++;
            seasons[i].rider.rank = arrangedRank;
            item.SetDetails(seasons[i]);
        }

        StartCoroutine(delayPosition(seasonGrid, this.seasonGridObj, this.seasonScrollviewObj));

        Debug.Log("season: " + extraLeftObj.transform.position.x + " " + extraRightObj.transform.position.y);
    }

    /// <summary>
    /// Destroys every child that the grid's UIGrid lists; each populate method calls this first so
    /// items are not stacked on old ones.
    /// </summary>
    private void UnPopulate(GameObject grid)
    {
        Transform[] transformArray = grid.GetComponent<UIGrid>().GetChildList();
        foreach (Transform transform1 in transformArray)
        {
            NGUITools.Destroy(transform1);
        }
    }

    /// <summary>
    /// Waits 0.2 s so the children created and destroyed this frame settle, then repositions the
    /// UIGrid, taking it from grid when the passed reference is null. After another 0.2 s it resets
    /// the scroll view so it measures the new layout.
    /// </summary>
    IEnumerator delayPosition(GameObject grid, UIGrid gridObj, UIScrollView scrollviewObj)
    {
        yield return new WaitForSeconds(0.2f);
        if (!gridObj)
        {
            gridObj = grid.GetComponent<UIGrid>();
        }
        gridObj.Reposition();

        yield return new WaitForSeconds(0.2f);
        scrollviewObj.ResetPosition();
    }

    /// <summary>
    /// Opens the contribution screen for one rider. The heading becomes the upper-cased surname
    /// plus "'S " and ContributorPopUp's text, so "abc" gives "ABC'S &lt;text&gt;". The grid is
    /// then emptied and TopRiderContributors is requested for the rider id. Success fills the grid;
    /// failure closes the screen again and hides the processing popup.
    /// </summary>
    public void OnClickSeasonButton(int id, string riderlastname)
    {
        Menu.Instance.ShowProcessingPopup(true);
        Menu.Instance.TransitionKeys("ContributionScreen", TransitionState.In);

        // If contributorObj has no ContributorController, the heading is simply left unchanged.
        if (!contributorcontroller)
        {
            contributorcontroller = contributorObj.GetComponent<ContributorController>();
        }

        if (contributorcontroller)
        {
            contributorcontroller.RacerSurnameLabel.text = riderlastname.ToUpper() + "'S " + ContributorPopUp.text;
        }

        UnPopulate(contributorGrid);
        Singleton<Endpoints>.Instance.TopRiderContributors(id,
        delegate()
        {
            PopulateContributorGrid();
        },
        delegate()
        {
            Menu.Instance.TransitionKeys("ContributionScreen", TransitionState.Out);
            Menu.Instance.ShowProcessingPopup(false);
        });
    }

    /// <summary>
    /// Keeps contributors with a score of at least 5000000, plus the local player's own entry
    /// whatever its score. Ranks start at 1 and advance only for kept rows, so scores of 6000000,
    /// 4000000 (another player) and 3000000 (this player) yield ranks 1 and 2. The grid is not
    /// cleared here, because OnClickSeasonButton empties it before the request.
    /// </summary>
    private void PopulateContributorGrid()
    {
        Menu.Instance.ShowProcessingPopup(false);
        List<ContributorEntry> contributors = new List<ContributorEntry>(Singleton<Leaderboard>.Instance.fwcTopContributors);
        int arrangedRank = 1;
        for (int i = 0; i < contributors.Count; i++)
        {
            if (contributors[i].score < 5000000 && contributors[i].id != Singleton<Player>.Instance.Id)
            {
                continue;
            }

            GameObject go = GameObject.Instantiate(fwcContributorContainerPrefab, Vector3.zero, Quaternion.identity) as GameObject;
            go.transform.parent = contributorGrid.transform;
            go.transform.localScale = Vector3.one;

            FWCContrainerItemView item = go.GetComponent<FWCContrainerItemView>();
            item.seasonController = this;
            contributors[i].rank = arrangedRank;
            arrangedRank++;

            item.SetContributorDetails(contributors[i], topContributors);
        }

        StartCoroutine(delayPosition(contributorGrid, this.contributorGridObj, this.contributorScrollviewObj));
    }

    public void PlayFWCClip()
    {
        Singleton<Game>.Instance.PlayFWCClip();
    }

    /// <summary>
    /// Always calls OpenFWCScreen on xTButton; the main navigation button is opened only when
    /// neither GatchaObj nor WelcomeObj is active.
    /// </summary>
    public void CloseFWC()
    {
        xTButton.OpenFWCScreen();
        if (GatchaObj.activeSelf || WelcomeObj.activeSelf)
        {
        }
        else 
        {
            transitionbutton.OpenMainNavBtn();
        }
    }

    /// <summary>
    /// Truncates to maxnum characters and appends "...", so a 25-character name with maxnum 18
    /// becomes 21 characters in all. Shorter names pass through unchanged, and a null label throws
    /// on Length.
    /// </summary>
    private string SetShortenUI(string tlabel, int maxnum)
    {
        if (tlabel.Length > maxnum)
        {
            tlabel = tlabel.Substring(0, maxnum) + "...";
        }
        return string.Format("{0}", tlabel);
    }

    public void ShowFWCPrizes()
    {
        Singleton<Game>.Instance.FWCPrizes();
    }

    /// <summary>
    /// Picks the visible side from extraLeftObj's world x: one fixed x selects the left panel and
    /// another the right, using Mathf.Approximately to tolerate float error. Any other position
    /// leaves both panels as they are.
    /// </summary>
    public void SetCover()
    {
        Debug.Log("extraLeft:" + extraLeftObj.transform.position.x);
        if (Mathf.Approximately(extraLeftObj.transform.position.x, 2.383333f))
        {
            LeftButton();
        }
        else if (Mathf.Approximately(extraLeftObj.transform.position.x, -1.172222f))
        {
            RightButton();
        }

        Debug.Log("SetCover: " + extraLeftObj.transform.position.x + " " + extraRightObj.transform.position.y);
    }

    /// <summary>
    /// The left and right panels are mutually exclusive: each button activates its own side's two
    /// objects and deactivates the other side's two.
    /// </summary>
    public void LeftButton()
    {
        extraLeftContainerObj.SetActive(true);
        extraRightContainerObj.SetActive(false);

        extraLeftObj.SetActive(true);
        extraRightObj.SetActive(false);
    }

    public void RightButton()
    {
        extraLeftContainerObj.SetActive(false);
        extraRightContainerObj.SetActive(true);

        extraLeftObj.SetActive(false);
        extraRightObj.SetActive(true);
    }
}
