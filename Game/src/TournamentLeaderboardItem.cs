/*
 * Fills one leaderboard row from a TournamentLeaderboardEntry2 and opens that player's stats when
 * tapped. Init can run again on the same row to refresh it, which TournamentLeaderboardController
 * does for user ids it already knows.
 */
using UnityEngine;

public class TournamentLeaderboardItem : MonoBehaviour
{
    [SerializeField]
    private UILabel nameLbl;
    [SerializeField]
    private UILabel scoreLbl;
    [SerializeField]
    private UILabel rankLbl;
    [SerializeField]
    private UILabel upgradeRatioLbl;
    [SerializeField]
    private UISprite rankLayout;

    [SerializeField]
    private UITexture bikeTexture;
    [SerializeField]
    private UITexture avatarTexture;

    [SerializeField]
    private GameObject inviteButton;

    [SerializeField]
    private GameObject bikeImage;

    [SerializeField]
    private GameObject rankObj;

    [SerializeField]
    private Color[] rankColor;

    [SerializeField]
    private Color[] socialColor;
    public TournamentLeaderboardEntry2 entryRef { get; private set; }

    public void Init(TournamentLeaderboardEntry2 entryRef)
    {
        this.entryRef = entryRef;

        SetUsernameUI(this.entryRef.UserName);

        // The n0 format adds group separators and no decimals, so 12345 shows as 12,345 in an
        // English culture.
        scoreLbl.text = this.entryRef.Score.ToString("n0");
        rankLbl.text = this.entryRef.Rank.ToString();
        upgradeRatioLbl.text = entryRef.BikeStatsCurrent + "/" + entryRef.BikeStatsTotal;
        // Ranks 1 to 3 take rankColor[rank-1], and any rank above 3 takes the last color. With
        // four colors, rank 2 gets index 1 and rank 7 gets index 3; a rank of 0 or below leaves
        // the color as it was.
        for (int i = 0; i < rankColor.Length; i++)
        {
            if (this.entryRef.Rank == i + 1)
            {
                rankLayout.color = rankColor[i];
            }
            else if (this.entryRef.Rank > 3)
            {
                rankLayout.color = rankColor[rankColor.Length - 1];
            }
        }

        if(!string.IsNullOrEmpty(this.entryRef.BikeImage))
        {
            bikeTexture.mainTexture = Singleton<Images>.Instance.GetTexture2("BikesAndRiders/Thumbs", this.entryRef.BikeImage);
            bikeTexture.MakePixelPerfect();
        }

        Singleton<Game>.Instance.LoadProfilePicture(avatarTexture, this.entryRef.ProfilePic, PlayerStats.defaultPic);
    }

    void SetUsernameUI(string name)
    {
        // Names over 12 characters are cut to 12 plus an ellipsis, so "AlexanderTheGreat" becomes
        // "AlexanderThe...".
        if (name.Length > 12)
        {
            name = name.Substring(0, 12) + "...";
        }

        nameLbl.text = string.Format("{0}", name);
    }

    /// <summary>
    /// Success opens the ranked friend stats screen for this row's user; failure only hides the
    /// processing popup.
    /// </summary>
    void OnClick()
    {
        Singleton<Menu>.Instance.ShowProcessingPopup(true);
        Singleton<Endpoints>.Instance.TournamentFriendInfo(entryRef.UserId, () =>
        {
            Singleton<Menu>.Instance.TransitionKeys("OpenRankedFriendStats", TransitionState.In);
            Singleton<Menu>.Instance.ShowProcessingPopup(false);
        }, () =>
        {
            Singleton<Menu>.Instance.ShowProcessingPopup(false);
        });
    }
}
