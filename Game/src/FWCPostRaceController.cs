/*
 * Shows a post-race FWC summary: the equipped pro rider's picture, a caption with that rider's
 * name and the race score, a colour-coded round line and a ranked contributor list. Opening runs
 * the base transition and then builds everything in one pass from the Leaderboard singleton and
 * the linked PostGameController.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class FWCPostRaceController : IxraLiaPopup 
{
    [SerializeField]
    private UITexture riderTexture;
    [SerializeField]
    private UILabel roundLabel;
    [SerializeField]
    private UILabel bottomDescription;
    [SerializeField]
    private PostGameController postgamecontroller;
    [SerializeField]
    private UIScrollView scrollview;
    [SerializeField]
    private UIGrid grid;
    /// <summary>
    /// Loaded from Resources on the first setup and reused on later openings.
    /// </summary>
    protected GameObject prefab;

    public override void TransitionIn(System.Action callback = null)
    {
        base.TransitionIn(callback);
        SetUpFWCPostRace();
    }

    public override void TransitionOut(System.Action callback = null)
    {
        base.TransitionOut(callback);
    }

    /// <summary>
    /// The equipped bike is cast to ProBikeTemplate for the name, so a bike of any other type makes
    /// this throw InvalidCastException.
    /// </summary>
    private void SetUpFWCPostRace()
    {
        if (!prefab)
        {
            prefab = Resources.Load("Prefab/FWCRightContainer") as GameObject;
        }

        ShowRider();

        string proriderName = ((ProBikeTemplate)Singleton<Bikes>.Instance.equippedBike).FirstName + " " + ((ProBikeTemplate)Singleton<Bikes>.Instance.equippedBike).LastName;
        string score = string.Empty;
        // "n0" adds group separators and no decimals, so 1234567 becomes 1,234,567 under an
        // English culture.
        score = postgamecontroller.score.ToString("n0");
        string bottomdescription = Singleton<Game>.Instance.TranslateString("caption_contribution_new");
    
        this.bottomDescription.text = bottomdescription.Replace("<PRORIDERNAME>", proriderName).Replace("<PLAYERSCORE>", score); 
        this.roundLabel.text = string.Empty;
        // PopulteFWC hides this popup straight away, since it runs in the same call.
        Singleton<Menu>.Instance.ShowProcessingPopup(true);

        PopulteFWC();
    }

    private void PopulteFWC()
    {
        Singleton<Menu>.Instance.ShowProcessingPopup(false);
        string currentRound = Singleton<Leaderboard>.Instance.roundInfo.round.ToString();
        string maxRound = Singleton<Leaderboard>.Instance.roundInfo.maxRound.ToString();
        string timeLeft = Singleton<Leaderboard>.Instance.roundInfo.timeLeft;

        // NGUI colour tags: [000000] starts black text, [FF0000] starts red and [-] ends the
        // colour. Round 2 of 5 with "3h" left shows "<caption> 2/5: " in black, then "3h Left" in
        // red.
        string fwcRoundString = "[000000]" + Singleton<Game>.Instance.TranslateString("fwc_round_winner_message_content_round") + " " + currentRound + "/" + maxRound + ": [-]"
                                + "[FF0000]" + timeLeft + " Left[-]";
        roundLabel.text = fwcRoundString;

        UnPopulate();
        List<ContributorEntry> teams = new List<ContributorEntry>(Singleton<Leaderboard>.Instance.fwcContributors.contributorList);

        for (int i = 0; i < teams.Count; i++)
        {
            GameObject go = NGUITools.AddChild(grid.gameObject, prefab) as GameObject;
            go.transform.parent = grid.gameObject.transform;
            go.transform.localScale = Vector3.one;

            FWCContrainerItemView item = go.GetComponent<FWCContrainerItemView>();

            // Unlike the main FWC screen, every contributor is listed and ranked by list position,
            // i + 1, with nothing skipped.
            teams[i].rank = i + 1;
            item.SetDetails(teams[i]);
        }
        StartCoroutine(delayPosition());
    }

    private void UnPopulate()
    {
        Transform[] transformArray = grid.gameObject.GetComponent<UIGrid>().GetChildList();
        foreach (Transform transform1 in transformArray)
        {
            NGUITools.Destroy(transform1);
        }
    }

    /// <summary>
    /// Waits 0.2 s before repositioning the grid and another 0.2 s before resetting the scroll
    /// view, so the view fits the laid-out rows.
    /// </summary>
    IEnumerator delayPosition()
    {
        yield return new WaitForSeconds(0.2f);
        if (!grid.gameObject)
        {
            grid = grid.gameObject.GetComponent<UIGrid>();
        }
        grid.Reposition();

        yield return new WaitForSeconds(0.2f);
        scrollview.ResetPosition();
    }

    /// <summary>
    /// The image URL comes from the same ProBikeTemplate cast, and the texture is sized to its
    /// pixels; an unassigned riderTexture only logs a warning.
    /// </summary>
    private void ShowRider()
    {
        if (riderTexture != null)
        {
            riderTexture.mainTexture = postgamecontroller.GetRiderTexture(((ProBikeTemplate)Singleton<Bikes>.Instance.equippedBike).ImageUrl);       
            riderTexture.MakePixelPerfect();
        }
        else
        {
            Debug.LogWarning("FWCPostRaceController: riderTexture is not assigned.");
        }
    }

    public void CloseFwcPostRace()
    {
        Singleton<Menu>.Instance.TransitionKeys("FWCPostRace", TransitionState.Out);
    }
}
