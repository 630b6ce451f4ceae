/*
 * Fills one leaderboard row from a TournamentLeaderboardEntry and fetches that player's score card
 * when the row is tapped. Rank text and plate sprite depend on whether the selected tournament in
 * the Tournament singleton is a lottery. The entry is kept so the click handler can read its user
 * id, score and rank. Rows with no score hide the rank plate and the info object.
 */
using UnityEngine;
using System;

public class TournamentLbItem : MonoBehaviour
{
	[SerializeField]
	private UILabel name;
	[SerializeField]
	private UILabel score;
	[SerializeField]
	private UILabel rank;
	[SerializeField]
	private UITexture picture;
	[SerializeField]
	private UITexture bike;
	[SerializeField]
	private UISprite rankSprite;
	/// <summary>
	/// Stored by Initialize for OnClickLB, so a click before Initialize has no entry to use.
	/// </summary>
	[SerializeField]
	private TournamentLeaderboardEntry tournLeadEn;
	[SerializeField]
	private GameObject infoObj;

	private void EnableRankPlate(bool isEnable)
	{
		rank.gameObject.SetActive(isEnable);
		rankSprite.gameObject.SetActive(isEnable);
	}

	public void Initialize(TournamentLeaderboardEntry tle, int minRank)
	{
		// Visibility is reset first because a non-positive score, a non-positive rank or a lottery
		// rank of 0 hides parts further down.
		EnableRankPlate(true);

		tournLeadEn = tle;
		name.text = tle.username;
		score.text = tle.score.ToString("n0") + string.Empty;
		infoObj.SetActive(true);

        // A score of 0 or less replaces the formatted score with the translated not-raced label.
        if(tle.score <= 0){
            score.text = Singleton<Game>.Instance.TranslateString("not_raced_label");
            EnableRankPlate(false);
            infoObj.SetActive(false);
        }


		if (Singleton<Tournament>.Instance.selectedTournament.winningCondition != (int)TournamentType.Lottery) {
			// A rank of 0 or below shows ">200" and also hides the info object.
			rank.text = tle.rank > 0 ? tle.rank + string.Empty : ">" + 200;

			if (tle.rank <= 0) {
				infoObj.SetActive (false);
			}

			rankSprite.color = ColorToHex.HexToColor("FFFFFF");

			// Finds the first prize whose prizeClassRank is at or above this rank; its position 1
			// to 3 picks sprite 08, 09 or 10. Example: ranks 1, 3, 10 with player rank 2 match the
			// second prize, giving 09. A match at position 4 or later keeps the current sprite,
			// and no match gives sprite 01 with another tint.
			bool passedMinRank = false;

			int i = 1;
			foreach (var prize in Singleton<Tournament>.Instance.selectedTournament.prizes) {
				if (tle.rank <= 0) {
					passedMinRank = false;
					break;
				}
				if (prize.prizeClassRank >= tle.rank) {
					if (i == 1) {
						rankSprite.spriteName = "08";
					} else if (i == 2) {
						rankSprite.spriteName = "09";
					} else if (i == 3) {
						rankSprite.spriteName = "10";
					}
					passedMinRank = true;
					break;
				}
				i++;

				if (passedMinRank)
					break;
			}
			if (!passedMinRank) {
				rankSprite.color = ColorToHex.HexToColor ("767676");
				rankSprite.spriteName = "01";
			}
		} else {
			// Lottery rows show a positive rank with a plus sign, hide the plate at 0, show a
			// negative rank as it is, and always use sprite 11.
			if (tle.rank > 0) {
				rank.text = "+" + tle.rank;
			}else if(tle.rank == 0){
				rankSprite.gameObject.SetActive(false);
			}else 
			{
				rank.text = tle.rank.ToString();
			}
			rankSprite.color = Color.white;
			rankSprite.spriteName = "11";
		}

		int bikeId = tle.bikeId;
		BikeInfoTable bike = BikeTables.itemList.Find(o => o.id == bikeId);
		// A bikeId of 0 clears the thumbnail; any other id must exist in BikeTables.
		this.bike.mainTexture = bikeId != 0 ? Singleton<Images>.Instance.GetTexture2("BikesAndRiders/Thumbs", bike.image_url) : null;
		this.bike.MakePixelPerfect();

		Singleton<Game>.Instance.LoadProfilePicture(picture, tle.profilePicture, PlayerStats.defaultPic);

	}

	private void OnClick()
	{
		OnClickLB();
	}

	public void OnClickLB()
	{



		// Non-lottery rows with no score or no rank ignore taps, and so do lottery rows with no
		// score.
		if ((tournLeadEn.score == 0 || tournLeadEn.rank == 0) && Singleton<Tournament>.Instance.selectedTournament.winningCondition != (int)TournamentType.Lottery)
			return;

		if (tournLeadEn.score == 0 && Singleton<Tournament>.Instance.selectedTournament.winningCondition == (int)TournamentType.Lottery)
			return;
		
		Action onDone = () =>
		{
			Singleton<Menu>.Instance.ShowProcessingPopup(true);
			// userId must be numeric text for Convert.ToInt32. On success the tapped player fills
			// the score card, titled by division when tableType is "default" and by tournament
			// name otherwise.
			Singleton<Endpoints>.Instance.RanksScoreCard(Convert.ToInt32(tournLeadEn.userId), 0, Singleton<Tournament>.Instance.selectedTournament.tournamentInstanceId,
				() =>
				{
					Singleton<SocialFeats>.Instance.RankedFriendInfo = new PlayerInfo(tournLeadEn);
					Singleton<SocialFeats>.Instance.ScoreCardInfo.UpdateGeneralInfo(Singleton<SocialFeats>.Instance.RankedFriendInfo);
					TournamentEntry tourn = Singleton<Tournament>.Instance.selectedTournament;
					if (Singleton<SocialFeats>.Instance.ScoreCardInfo.tableType == "default") 
					{
						Singleton<SocialFeats>.Instance.ScoreCardInfo.titleDesc = Singleton<Game>.Instance.TranslateString("scorecard_division") + " " + Singleton<SocialFeats>.Instance.ScoreCardInfo.division.ToString();
						Singleton<SocialFeats>.Instance.ScoreCardInfo.scoreCardType = ScoreCard.ScoreCardType.Division;
					}
					else
					{
						Singleton<SocialFeats>.Instance.ScoreCardInfo.title = tourn.tournamentDisplayName();
						Singleton<SocialFeats>.Instance.ScoreCardInfo.scoreCardType = ScoreCard.ScoreCardType.Tourny;
					}
					Singleton<Menu>.Instance.TransitionKeys("OpenScoreCard", TransitionState.In, null);
					Singleton<Menu>.Instance.ShowProcessingPopup(false);
				}, () =>
				{
					Singleton<Menu>.Instance.ShowProcessingPopup(false);
				});
		};
		onDone();

	}
}
