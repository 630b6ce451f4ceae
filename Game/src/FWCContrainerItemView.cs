/*
 * Fills one leaderboard row from a rider, a round contributor or a season entry, and sets the rank
 * badge and top-three colours through SetRankBG. The contributor overloads also store a new
 * ContributorEntry built from their input, for use on click. OnClick branches on which entry is
 * stored. A season rider with a score and no contributor opens that rider's contributors in
 * FWCController. Other rows request the contributor's score card from Endpoints, and on success
 * fill SocialFeats' score card data and transition to it.
 */
using UnityEngine;

public class FWCContrainerItemView : MonoBehaviour {
	[SerializeField] private UILabel username;
	[SerializeField] private UILabel pointsLabel;
	[SerializeField] private UILabel rankLabel;
	[SerializeField] private UISprite rankBG;
	[SerializeField] private UITexture profilePicture;
	[SerializeField] private UILabel riderName;
	[SerializeField] private UILabel riderPointsLabel;
	[SerializeField] private Color[] rankColor;
	
	public FWCController seasonController;
	
	/// <summary>
	/// Set by the rider and season overloads; OnClick checks it before contributorEntry.
	/// </summary>
	private SeasonEntry seasonEntry;
	[SerializeField] public ContributorEntry contributorEntry;
	
	public void HideRank()
	{
		rankLabel.enabled = false;
	}
	
	public void SetDetails(RiderEntry riderEntry)
	{
		seasonEntry = new SeasonEntry();
		seasonEntry.rider = riderEntry;
		username.text = riderEntry.riderName;
		pointsLabel.text = GameUtils.ConvertNumber(riderEntry.score);
		
		// A zero score shows a translated not-raced label instead; the check compares the
		// formatted text, so anything ConvertNumber renders as "0" counts.
		if(GameUtils.ConvertNumber(riderEntry.score) == "0")
		{
			pointsLabel.text = Game.Instance.TranslateString("not_raced_label");
		}
		
		int rank = riderEntry.rank;
		
		SetRankBG(rank);
		
		if(!string.IsNullOrEmpty(riderEntry.imageUrl))
			profilePicture.mainTexture = Singleton<Images>.Instance.GetTexture("ProRider",riderEntry.imageUrl);
	}
	
	//Round
	public void SetDetails(ContributorEntry contributorEntry, System.Collections.Generic.List<string> rankings = null)
	{
		username.text = contributorEntry.userName;
		// A positive score fills the template, replacing <PLAYER_SCORE> with the formatted score
		// and <RIDER_LASTNAME> with riderName; zero or less uses the no-score text.
		pointsLabel.text = contributorEntry.score > 0 ?
			Game.Instance.TranslateString("fwc_leftpage_with_score")
			.Replace("<PLAYER_SCORE>", GameUtils.ConvertNumber(contributorEntry.score))
			.Replace("<RIDER_LASTNAME>", contributorEntry.riderName)
			:
			Game.Instance.TranslateString("fwc_leftpage_no_score");
		
		int rank = contributorEntry.rank;
		
		// A user in rankings gets a badge from their position there (index 0 is rank 1), while the
		// label keeps the entry's own rank; an unlisted user gets the plain badge. E.g. index 1
		// and rank 7 give sprite "13" and label "7".
		if(rankings!=null)
		{
			if(rankings.Contains(contributorEntry.userName))
			{
				SetRankBG(rankings.IndexOf(contributorEntry.userName) + 1,false, contributorEntry.rank);
			}
			else
			{
				SetRankBG(rank,true);
			}
		}
		else
			SetRankBG(rank);
		
		Game.Instance.LoadProfilePicture(profilePicture, contributorEntry.profilePicture, PlayerStats.defaultPic);
		
		this.contributorEntry = new ContributorEntry(contributorEntry);
	}
	
	//Season
	public void SetDetails(SeasonEntry seasonEntry)
	{
		this.seasonEntry = new SeasonEntry();
		this.seasonEntry = seasonEntry;
		
		// Names longer than 25 characters are cut to 25 and end in "...".
		username.text = SetShortenUI(seasonEntry.contributor.userName, 25);
		pointsLabel.text = GameUtils.ConvertNumber(seasonEntry.contributor.score);
		
		int rank = seasonEntry.rider.rank;
		SetRankBG(rank);
		
		riderName.text = seasonEntry.rider.riderName;
		// Refreshes the rider's score before it is formatted into the label.
		seasonEntry.rider.UpdateScore();
		riderPointsLabel.text = GameUtils.ConvertNumber(seasonEntry.rider.score);
		
		Game.Instance.LoadProfilePicture(profilePicture, seasonEntry.contributor.profilePicture, PlayerStats.defaultPic);
		
		contributorEntry = new ContributorEntry(this.seasonEntry.contributor);
	}
	
	public void SetContributorDetails(ContributorEntry contributorEntry, System.Collections.Generic.List<string> rankings = null)
	{
		this.contributorEntry = new ContributorEntry(contributorEntry);
		// ResizeFreely lets the label grow with the text, after SetShortenUI cuts names to 18
		// characters plus "...".
		riderName.overflowMethod = UILabel.Overflow.ResizeFreely;
		riderName.text = SetShortenUI(contributorEntry.userName, 18);
		riderPointsLabel.text = GameUtils.ConvertNumber(contributorEntry.score);
		
		int rank = contributorEntry.rank;
		
		if(rankings!=null)
		{
			if(rankings.Contains(contributorEntry.userName))
			{
				SetRankBG(rankings.IndexOf(contributorEntry.userName) + 1,false, contributorEntry.rank);
			}
			else
			{
				SetRankBG(rank,true);
			}
		}
		else
			SetRankBG(rank);
		
		Game.Instance.LoadProfilePicture(profilePicture, contributorEntry.profilePicture, PlayerStats.defaultPic);
	}
	
	/// <summary>
	/// Null or empty input gives an empty string; e.g. a 30-character name with maxnum 25 returns
	/// its first 25 characters plus "...", 28 in all.
	/// </summary>
	private string SetShortenUI(string tlabel, int maxnum)
	{
		if(string.IsNullOrEmpty(tlabel))
		{
			return tlabel = string.Empty;
		}
		if (tlabel.Length > maxnum)
		{	
			tlabel = tlabel.Substring (0, maxnum) + "...";
		}
		return string.Format("{0}",tlabel);
	}
	
	/// <summary>
	/// The label shows originalRank when above 0, otherwise rank. Without override, ranks 1 to 3
	/// pick sprites "12" to "14" and tint each present label with rankColor[rank - 1], so rankColor
	/// needs at least three entries. Other ranks and overrides use "11".
	/// </summary>
	private void SetRankBG(int rank,bool isOverride = false, int originalRank = 0)
	{
		rankBG.color = Color.white;
		if(originalRank > 0)
			rankLabel.text = originalRank.ToString();
		else
			rankLabel.text = rank.ToString();
		
		if(isOverride)
			rankBG.spriteName = "11";
		else
		{
			
			if(rank <= 3)
			{
				rankBG.spriteName = (11+rank).ToString();
				
				if(username)
					username.color = rankColor[rank-1];
				
				if(pointsLabel)
					pointsLabel.color = rankColor[rank-1];
				
				if(riderName)
					riderName.color = rankColor[rank-1];
				
				if(riderPointsLabel)
					riderPointsLabel.color = rankColor[rank-1];
			}
			else
			{
				rankBG.spriteName = "11";
			}
		}
	}
	#region OnView for others
	public void OnClick()
	{
		if(seasonEntry!=null)
		{
			// A rider row with a score and no contributor drills into that rider's contributors;
			// every other season row opens a score card built from contributorEntry.
			if(seasonEntry.rider.score != 0 && seasonEntry.contributor == null)
			{
				seasonController.OnClickSeasonButton(seasonEntry.rider.id, seasonEntry.rider.lastName);
				seasonController.isShowingContributors = true;
			}
			else
			{
				// The processing popup stays up until either the success or the failure callback
				// hides it.
				Menu.Instance.ShowProcessingPopup(true);
				
				PlayerInfo profile = new PlayerInfo();
				
				profile.id = contributorEntry.id;
				profile.rank = contributorEntry.rank;
				profile.score = contributorEntry.score;
				profile.username = contributorEntry.userName;
				profile.profilePic = contributorEntry.profilePicture;
				
				SocialFeats.Instance.RankedFriendInfo = new PlayerInfo(profile);
				
				// Ids are converted to int for the request; the string argument differs from the
				// round branch, matching the scoreCardType set on success.
				Endpoints.Instance.RanksScoreCard(
					System.Convert.ToInt32(contributorEntry.id),
					System.Convert.ToInt32(contributorEntry.userBikeId),
					"fwc_season",
					()=>{
					SocialFeats.Instance.ScoreCardInfo.UpdateGeneralInfo(SocialFeats.Instance.RankedFriendInfo);
					SocialFeats.Instance.ScoreCardInfo.scoreCardType = ScoreCard.ScoreCardType.FWCSeason;
					
					var currentRound = Leaderboard.Instance.roundInfo.round.ToString();
					var maxRound = Leaderboard.Instance.roundInfo.maxRound.ToString();
					
					SocialFeats.Instance.ScoreCardInfo.titleDesc = Game.Instance.TranslateString("label_season_overall");
					Menu.Instance.TransitionKeys("OpenScoreCard", TransitionState.In);
					
					Menu.Instance.ShowProcessingPopup(false);
				},
				()=>{
					Menu.Instance.ShowProcessingPopup(false);
				}
				);
			}
			
		}
		else if(contributorEntry!=null)
		{
			// Round rows follow the same request flow, but also pass first and last names and use
			// the round score card type and title.
			Menu.Instance.ShowProcessingPopup(true);
			PlayerInfo profile = new PlayerInfo();
			
			profile.id = contributorEntry.id;
			profile.lastname = contributorEntry.userLastName;
			profile.firsname = contributorEntry.userFirstName;
			profile.rank = contributorEntry.rank;
			profile.score = contributorEntry.score;
			profile.username = contributorEntry.userName;
			profile.profilePic = contributorEntry.profilePicture;
			
			SocialFeats.Instance.RankedFriendInfo = new PlayerInfo(profile);
			
			Endpoints.Instance.RanksScoreCard(
				System.Convert.ToInt32(contributorEntry.id),
				System.Convert.ToInt32(contributorEntry.userBikeId),
				"fwc_round",
				()=>{
				SocialFeats.Instance.ScoreCardInfo.UpdateGeneralInfo(SocialFeats.Instance.RankedFriendInfo);
				SocialFeats.Instance.ScoreCardInfo.scoreCardType = ScoreCard.ScoreCardType.FWCRound;
				
				var currentRound = Leaderboard.Instance.roundInfo.round.ToString();
				var maxRound = Leaderboard.Instance.roundInfo.maxRound.ToString();
				
				// " currentRound/maxRound" is appended and both words then replaced; e.g. round 3
				// of 10 ends the title with " 3/10".
				var tstring = Game.Instance.TranslateString("fwc_round_winner_message_content_round") + " currentRound/maxRound"; 
				SocialFeats.Instance.ScoreCardInfo.titleDesc = tstring.Replace("currentRound", currentRound).Replace("maxRound", maxRound);
				
				Menu.Instance.TransitionKeys("OpenScoreCard", TransitionState.In);
					
					Menu.Instance.ShowProcessingPopup(false);
				},
				()=>{
					Menu.Instance.ShowProcessingPopup(false);
				}
				);
		}
		
	}
	#endregion
}
