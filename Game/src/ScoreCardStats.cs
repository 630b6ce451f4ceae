using UnityEngine;

/// <summary>
/// The score card (key OpenScoreCard): the title and title line of SocialFeats.ScoreCardInfo, the
/// table it was opened from, over its player (generalInfo) and that player's bike, as
/// RankedFriendStats shows a friend.
/// </summary>
public class ScoreCardStats : PlayerStats, IMenuTransition
{
	[SerializeField]
	protected UILabel title;
	[SerializeField]
	protected UILabel titleDesc;

	protected override bool TransitionFailCondition()
	{
		// Nothing to show before a score card was read.
		return Singleton<SocialFeats>.Instance.ScoreCardInfo == null;
	}

	protected override void PlayerStatInfo()
	{
		ScoreCard card = Singleton<SocialFeats>.Instance.ScoreCardInfo;
		PlayerInfo info = card.generalInfo;
		title.text = card.title + string.Empty;
		titleDesc.text = card.titleDesc + string.Empty;

		if (defaultPic != null)
			UpdateProfilePic(defaultPic);

		info.nextXp = Singleton<Game>.Instance.CalculatePrevNextXp(info.level, false);
		challengeTrophy.text = info.trophies.challenge.ToString("n0");
		goldTrophy.text = info.trophies.gold.ToString("n0");
		silverTrophy.text = info.trophies.silver.ToString("n0");
		bronzeTrophy.text = info.trophies.bronze.ToString("n0");
		playerName.text = info.username + string.Empty;
		playerLevel.text = info.level + string.Empty;

		Singleton<Game>.Instance.LoadProfilePicture(profilePic, info.profilePic, defaultPic);

		// A rank of -1 means unranked; a score of zero or below shows the not-raced label.
		if (info.rank != -1)
		{
			rankScore.SetActive(true);
			playerRank.text = info.rank + string.Empty;
			playerScore.text = info.score > 0 ? info.score.ToString("n0") : Singleton<Game>.Instance.GetTranslatedText("not_raced_label");
		}
		else
		{
			rankScore.SetActive(false);
		}

		progressbar.value = Singleton<Game>.Instance.UpdateProgressBar(info.level, info.nextXp, info.xp);
	}

	protected override void TransitionInCallback()
	{
		RegisterBackButton();
		transitionFinished = true;

		// Without a bike name the stats are left as they are and the bike image is only shaded.
		if (!string.IsNullOrEmpty(Singleton<SocialFeats>.Instance.ScoreCardInfo.generalInfo.equippedBike.Name))
			InitializeStats();
		else
			bikeImage.color = shadedColor;
		PlayerStatInfo();
	}

	protected override void InitializeStats()
	{
		BikeTemplate bike = Singleton<SocialFeats>.Instance.ScoreCardInfo.generalInfo.equippedBike;
		bikedetails.InitializeBikeDetails(bike);
		InitializeBars(bike);

		bikeImage.mainTexture = Singleton<Images>.Instance.GetTexture("Bikes", bike.ImageUrl);
		bikeImage.color = normalColor;
		if (riderImage)
			Singleton<Bikes>.Instance.LoadRiderTextureFromAnywhere(riderImage, bike);

		// A crew slot with level 0 shows its lock.
		locks[0].SetActive(bike.GeneralManager == 0);
		locks[1].SetActive(bike.HeadMechanic == 0);
		locks[2].SetActive(bike.PersonalTrainer == 0);
		locks[3].SetActive(bike.Publicist == 0);
	}
}
