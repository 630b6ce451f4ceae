using System;
using System.Collections;
using UnityEngine;
using Facebook.Unity;

/// <summary>
/// The race result screen. Enabling the result object (postgamescreenEnable) starts it: it reads
/// the race's score and coins, sends them, counts the coins up and then shows the buttons below.
/// A quit race (PauseController sets isQuit) earns and sends nothing.
/// </summary>
public class PostGameController : MonoBehaviour {
	[SerializeField]
	private UILabel scoreLabel;
	[SerializeField]
	private UILabel coinsLabel;
	[SerializeField]
	private GameObject belowButtons;
	[SerializeField]
	private float coinsAnimationTime = 1f;

	public bool isQuit;
	// The 100-coin bonus for a Facebook login or a social connection, as RaceResultAdWatchController counts it.
	public bool paidSocialBonus;
	// Coins earned in the race itself, without the bonus.
	public int totalbetearn;
	public ulong score;
	// The encrypted result as sent, which a tournament race sends again with its score.
	private string data;

	public int TotalCoinsEarn {
		get { return totalbetearn + (paidSocialBonus ? 100 : 0); }
	}

	public void StartPostRaceAnimation() {
		belowButtons.SetActive(false);
		IxraLiaGameplay gameplay = IxraLiaGameplay.Instance;
		score = isQuit ? 0 : (ulong)gameplay.gGameScore;
		totalbetearn = isQuit ? 0 : gameplay.gCoinCount;
		paidSocialBonus = !isQuit && (FB.IsLoggedIn || Singleton<Player>.Instance.SocialConnection);
		scoreLabel.text = score.ToString("n0");

		if (!isQuit) {
			SendScore(gameplay);
			HandOnResult();
		}
		AnimateTotalEarnCoins(0, TotalCoinsEarn, () => { StartCoroutine(ShowBelowButtons()); });
	}

	/// <summary>
	/// Same '+'-joined, AES-encrypted payload as the coin doubling of RaceResultAdWatchController,
	/// with the score and the coins in the two fields after the bike id and no ad watched.
	/// </summary>
	private void SendScore(IxraLiaGameplay gameplay) {
		string s1 = Singleton<Player>.Instance.Id + "+" +
					Singleton<Game>.Instance.CircuitId + "+" +
					Singleton<Bikes>.Instance.equippedBike.UserBikeId + "+" +
					score + "+" + TotalCoinsEarn + "+" +
					DateTime.UtcNow.AddHours(8).ToString("yyyy-MM-dd HH:mm:ss") + "+" +
					Singleton<Player>.Instance.Nonce + "+0+" +
					gameplay.mRacerType + "+" +
					((int)(gameplay.gCoinPassMultiplier * 100)) + "+" +
					(paidSocialBonus ? 1 : 0) + "+0+0+" +
					gameplay.gPassString +
					"+0+0";

		data = AesEncryptionWrapper.AES_encrypt(s1);
		Singleton<Game>.Instance.LastRaceScore = (int)score;
		Singleton<Endpoints>.Instance.PostQuickRaceScore(data, (dict, errorMessage) => {
			if (dict.ContainsKey("coins")) {
				Singleton<Player>.Instance.PlayerCoins = Convert.ToInt32(dict["coins"]);
			}
			if (dict.ContainsKey("diamonds")) {
				Singleton<Player>.Instance.PlayerDiamond = Convert.ToInt32(dict["diamonds"]);
			}
			if (dict.ContainsKey("xpPoints")) {
				UpdateLevel(Convert.ToUInt64(dict["xpPoints"]));
			}
		});
	}

	/// <summary>
	/// What the result hands on besides the score, each under its own condition: the tournament
	/// board, the championship contribution of a Pro bike's rider, the accepted challenge, the
	/// friends leaderboard (a new best may ask for a rating) and the bonus goal.
	/// </summary>
	private void HandOnResult() {
		Game game = Singleton<Game>.Instance;
		BikeTemplate bike = Singleton<Bikes>.Instance.equippedBike;
		if (game.isTournament) {
			Singleton<Endpoints>.Instance.PostTournamentRace(data, (int)score, bike.UserBikeId);
			Singleton<Tournament>.Instance.UpdateTournLeaderboards(score);
		}
		if (bike is ProBikeTemplate) {
			Action contribute = () => {
				Singleton<Leaderboard>.Instance.UpdatePlayerContributions(bike.ID, score);
				Singleton<Menu>.Instance.TransitionKeys("FWCPostRace", TransitionState.In);
			};
			if (Singleton<Leaderboard>.Instance.contributorsObtained) {
				contribute();
			} else {
				Singleton<Endpoints>.Instance.GetFWC(callback: contribute);
			}
		}
		if (game.isExistingChallenge) {
			game.isExistingChallenge = false;
			bool won = (int)score > game.UserChallengeInfo.score;
			Singleton<Endpoints>.Instance.FinishChallengeFriend(game.UserChallengeInfo.challengeId, (int)score, () => {
				FindObjectOfType<ChallengeResolutionController>().SetStatus(won);
				Singleton<Menu>.Instance.TransitionKeys("ChallengeResolution", TransitionState.In);
			});
		}

		// The player's race count, as the server counts it, decides whether a new best asks for a rating.
		// The friends leaderboard is there once it was loaded (an anonymous player's is not at start-up).
		Singleton<Player>.Instance.RaceOrdinal++;
		SocialFeats social = Singleton<SocialFeats>.Instance;
		if (social.rankList.Exists(o => o.userId == Singleton<Player>.Instance.Id)) {
			social.UpdateLeaderboardScore((int)score);
			if (social.higherScore && SecurePrefs.GetInt("Rated") == 0) {
				Singleton<Menu>.Instance.TransitionKeys("RateMyDylan", TransitionState.In);
			}
		}

		BonusGoalList goal = Singleton<Player>.Instance.generatedGoal;
		if (int.Parse(GameplayHUDController.Instance.bonusCounter()) >= goal.goalTarget) {
			int currency = goal.rewardCurrency.Contains("Coin") ? 1 : goal.rewardCurrency.Contains("Diamond") ? 2 : 4;
			Singleton<Endpoints>.Instance.UpdateCurrencyAmount(currency, goal.rewardAmount, "add");
			Singleton<Player>.Instance.GenerateNewGoal();
		}
	}

	/// <summary>
	/// The server credits the race's XP; the level is worked out here from the new total, sent, and
	/// a new level is announced by the level-up popup.
	/// </summary>
	private void UpdateLevel(ulong xp) {
		Player player = Singleton<Player>.Instance;
		int oldLevel = player.UserLevel;
		player.UserXp = xp;
		int level = Singleton<Game>.Instance.CalculateXpLevel(xp);
		if (level <= oldLevel) {
			return;
		}
		Singleton<Endpoints>.Instance.SendUserLevel(xp, level, () => {
			Singleton<Menu>.Instance.TransitionKeys("LevelUpPopUp", TransitionState.In);
			LevelUpController levelUp = FindObjectOfType<LevelUpController>();
			if (levelUp != null) {
				levelUp.SetUpLevelUp(oldLevel, level);
			}
		});
	}

	/// <summary>
	/// Counts the coins label from one amount to the other over coinsAnimationTime, then calls
	/// onFinished.
	/// </summary>
	public void AnimateTotalEarnCoins(int from, int to, Action onFinished) {
		StartCoroutine(CountCoins(from, to, onFinished));
	}

	IEnumerator CountCoins(int from, int to, Action onFinished) {
		float t = 0;
		while (t < coinsAnimationTime) {
			coinsLabel.text = Mathf.RoundToInt(Mathf.Lerp(from, to, t / coinsAnimationTime)).ToString("n0");
			t += Time.deltaTime;
			yield return null;
		}
		coinsLabel.text = to.ToString("n0");
		if (onFinished != null) {
			onFinished();
		}
	}

	public IEnumerator ShowBelowButtons() {
		yield return new WaitForSeconds(0.5f);
		belowButtons.SetActive(true);
	}

	public Texture GetRiderTexture(string imageUrl) {
		return Singleton<Images>.Instance.GetTexture("Riders", imageUrl);
	}
}
