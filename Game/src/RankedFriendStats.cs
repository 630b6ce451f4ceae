/*
 * Fills a stats panel from SocialFeats.RankedFriendInfo: the friend's profile picture, trophy
 * counts, name, level, rank and score, XP progress bar and equipped bike stats. When the panel
 * finishes transitioning in, it registers the back button and, only if the equipped bike has a
 * name, runs InitializeStats and then PlayerStatInfo; otherwise it only shades the bike image.
 * TransitionFailCondition reports true when the equipped bike's UserBikeId is 0.
 */
using UnityEngine;

public class RankedFriendStats : PlayerStats, IMenuTransition
{
	protected override bool TransitionFailCondition()
	{
		return Singleton<SocialFeats>.Instance.RankedFriendInfo.equippedBike.UserBikeId == 0;
	}

	protected override void PlayerStatInfo()
	{
		if (defaultPic != null)
			UpdateProfilePic(defaultPic);

		// nextXp is stored on the shared friend info here because UpdateProgressBar, called at the
		// end of this method, reads it back.
		Singleton<SocialFeats>.Instance.RankedFriendInfo.nextXp = Singleton<Game>.Instance.CalculatePrevNextXp(Singleton<SocialFeats>.Instance.RankedFriendInfo.level, false);
		// The "n0" format adds group separators and drops decimals, so 12345 shows as "12,345"
		// under an en-US culture.
		challengeTrophy.text = Singleton<SocialFeats>.Instance.RankedFriendInfo.trophies.challenge.ToString("n0");
		goldTrophy.text = Singleton<SocialFeats>.Instance.RankedFriendInfo.trophies.gold.ToString("n0");
		silverTrophy.text = Singleton<SocialFeats>.Instance.RankedFriendInfo.trophies.silver.ToString("n0");
		bronzeTrophy.text = Singleton<SocialFeats>.Instance.RankedFriendInfo.trophies.bronze.ToString("n0");
		// Appending string.Empty converts the value to a string, and a null username becomes an
		// empty string.
		playerName.text = Singleton<SocialFeats>.Instance.RankedFriendInfo.username + string.Empty;
		playerLevel.text = Singleton<SocialFeats>.Instance.RankedFriendInfo.level + string.Empty;

		Singleton<Game>.Instance.LoadProfilePicture(profilePic, Singleton<SocialFeats>.Instance.RankedFriendInfo.profilePic, defaultPic);

		// A rank of -1 means unranked. rankScore is hidden for an unranked friend.
		if (Singleton<SocialFeats>.Instance.RankedFriendInfo.rank != -1)
		{
			rankScore.SetActive(true);
			playerRank.text = Singleton<SocialFeats>.Instance.RankedFriendInfo.rank + string.Empty;
			var scoreString = Singleton<SocialFeats>.Instance.RankedFriendInfo.score.ToString("n0");
			// A score of zero or less shows the translated not-raced label instead of the number,
			// or the English fallback if the translation is null or empty.
			if (Singleton<SocialFeats>.Instance.RankedFriendInfo.score <= 0)
			{
				scoreString = Singleton<Game>.Instance.GetTranslatedText("not_raced_label");
				if(string.IsNullOrEmpty(scoreString))
				{
					scoreString = "Not Raced Yet";
				}
			}
			playerScore.text = scoreString;
		}
		else
		{
			rankScore.SetActive(false);
		}

		UpdateProgressBar();
	}

	protected override void TransitionInCallback()
	{
		RegisterBackButton();
		transitionFinished = true;

		// With no bike name, neither stats method runs, so the text fields keep their previous
		// contents.
		if (!string.IsNullOrEmpty(Singleton<SocialFeats>.Instance.RankedFriendInfo.equippedBike.Name))
		{
			InitializeStats();
			PlayerStatInfo();
		}
		else
		{
			bikeImage.color = shadedColor;
		}
	}

	protected override void UpdateProgressBar()
	{
		progressbar.value = 0.5f;
		var value = Singleton<Game>.Instance.UpdateProgressBar(Singleton<SocialFeats>.Instance.RankedFriendInfo.level, Singleton<SocialFeats>.Instance.RankedFriendInfo.nextXp, Singleton<SocialFeats>.Instance.RankedFriendInfo.xp);
		progressbar.value = value;
	}

	protected override void InitializeStats()
	{
		var bike = Singleton<SocialFeats>.Instance.RankedFriendInfo.equippedBike;
		bikedetails.InitializeBikeDetails(Singleton<SocialFeats>.Instance.RankedFriendInfo.equippedBike);

		// Each stat gets its block count from the Max value first, then its current level.
		topspeed.InitializeBlocks(bike.MaxBraking);
		acceleration.InitializeBlocks(bike.MaxAcceleration);
		handling.InitializeBlocks(bike.MaxHandling);
		teamManager.InitializeBlocks(bike.MaxGeneralManager);
		chiefEngineer.InitializeBlocks(bike.MaxHeadMechanic);
		personalTrainer.InitializeBlocks(bike.MaxPersonalTrainer);
		publicityManager.InitializeBlocks(bike.MaxPublicist);
		topspeed.SetLevel(bike.Braking, 0.1f);
		acceleration.SetLevel(bike.Acceleration, 0.1f);
		handling.SetLevel(bike.Handling, 0.1f);
		teamManager.SetLevel(bike.GeneralManager, 0.1f);
		chiefEngineer.SetLevel(bike.HeadMechanic, 0.1f);
		personalTrainer.SetLevel(bike.PersonalTrainer, 0.1f);
		publicityManager.SetLevel(bike.Publicist, 0.1f);

		bikeImage.mainTexture = Singleton<Images>.Instance.GetTexture("Bikes", bike.ImageUrl);
		bikeImage.color = normalColor;

		if (riderImage)
		{
			Singleton<Bikes>.Instance.LoadRiderTextureFromAnywhere(riderImage, bike);
		}

		// The four locks follow the order of the last four stats, and each lock shows when that
		// stat is 0.
		locks[0].SetActive(bike.GeneralManager == 0);
		locks[1].SetActive(bike.HeadMechanic == 0);
		locks[2].SetActive(bike.PersonalTrainer == 0);
		locks[3].SetActive(bike.Publicist == 0);
	}
}
