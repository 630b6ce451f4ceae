/*
 * Offers a post-race video ad that doubles the coins earned. OpenAdwatchObj shows the offer.
 * ShowAds mutes audio, plays a full-screen clip and then asks UnityAdsManager for an ad. The ad's
 * result code routes either to OnFailedAndCancelled, which restores the overlay, audio and
 * Game.isPlayingAds, or to OnConfirmed. OnConfirmed restores the same state, posts an encrypted
 * score, animates the doubled total and closes the panel. fbbonus is recomputed at each of these
 * steps, so it follows the current login state.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Facebook.Unity;

public class RaceResultAdWatchController : MonoBehaviour {
	[SerializeField] GameObject adwatchObj;
	[SerializeField] UILabel contentLabel;		
	[SerializeField] GameObject blackObj;
	[SerializeField] GameObject tribulObj;
	[SerializeField] PostGameController postgamecontroller;

	private int fbbonus;
	private bool didWatchAd = false;
	
	void Start () 
	{
		// fbbonus is 100 when Facebook is logged in or the player has a social connection, and 0
		// otherwise.
		fbbonus = (!FB.IsLoggedIn && !Singleton<Player>.Instance.SocialConnection) ? 0 : 100;
	}
	
	void Update () 
	{
	
	}

	public void OpenAdwatchObj() {
		adwatchObj.SetActive(true);
		didWatchAd = false;

		fbbonus = (!FB.IsLoggedIn && !Singleton<Player>.Instance.SocialConnection) ? 0 : 100;

		// The bonus is left out of the doubled amount, and the clamp keeps the amount between 0
		// and the total: a total of 500 gives 400, while a total of 80 gives 0 instead of -20.
		int totalcoins = Mathf.Clamp(postgamecontroller.TotalCoinsEarn - fbbonus, 0, postgamecontroller.TotalCoinsEarn);

		if(Singleton<Game>.Instance.enableTribul == 1) {
			tribulObj.SetActive(true);
			contentLabel.text = Singleton<Game>.Instance.TranslateString("tribul_double").Replace("<TOTAL_EARNINGS>", totalcoins.ToString("n0"));
		} else {
			tribulObj.SetActive(false);
			contentLabel.text = Singleton<Game>.Instance.TranslateString("postrace_coindoubleoffer").Replace("<TOTAL_EARNINGS>", totalcoins.ToString("n0"));
		}
	}

	public void CloseAdwatchObj() {
		adwatchObj.SetActive(false);
		// didWatchAd is true only when OnConfirmed found coins to double, so the analytics record
		// whether the reward was granted.
		IxraLiaGameplay.Instance.LogAnalytics(didWatchAd, postgamecontroller.paidSocialBonus, postgamecontroller.totalbetearn);
		StartCoroutine(postgamecontroller.ShowBelowButtons());
	}

	public void ShowAds() {
		Singleton<Audio>.Instance.RemoveSound();

		if(blackObj != null) {
			blackObj.SetActive(true);
        }

		Singleton<Game>.Instance.isPlayingAds = true;

		// If the clip fails to play, the overlay, audio and isPlayingAds are restored at once and
		// no ad is requested.
		var didPlay = Handheld.PlayFullScreenMovie("clip/motogplogo.mp4", Color.black, FullScreenMovieControlMode.Hidden, FullScreenMovieScalingMode.AspectFill);

		if(didPlay) {
			StartCoroutine(delayShowAdplacement());
		} else {
			Singleton<Game>.Instance.isPlayingAds = false;
			if(blackObj != null) {
				blackObj.SetActive(false);
			}
			Singleton<Audio>.Instance.ReturnSound();
		}
	}

	static System.Action<Dictionary<string, object>, string> aax;



    /// <summary>
    /// The first callback maps resultValue 0 to OnFailed, 1 to OnCancelled and 2 to OnConfirmed.
    /// The second callback restores the overlay, audio and flag, and shows a notice built from the
    /// video_not_ready string.
    /// </summary>
    IEnumerator delayShowAdplacement() {
		yield return new WaitForSeconds(0.1f);

		UnityAdsManager.Manager.ShowAd(()=>{
			
			if(UnityAdsManager.Manager.resultValue == 0) {
                OnFailed();
			} 

            if(UnityAdsManager.Manager.resultValue == 1) {
               OnCancelled();
            }

            if(UnityAdsManager.Manager.resultValue == 2) {
            	OnConfirmed();
            }
		}, ()=>{
            if(blackObj != null) {
    			blackObj.SetActive(false);
            }
    		Singleton<Audio>.Instance.ReturnSound();
    		Singleton<Game>.Instance.isPlayingAds = false;
    		Singleton<Menu>.Instance.UpdateNoticeMessage(Singleton<Game>.Instance.TranslateString("notice_advisory"), Singleton<Game>.Instance.TranslateString("video_not_ready"), null, true, "OK", true, -1);
		});
	}

	/// <summary>
	/// OnFailed and OnCancelled both call this shared restore, which undoes what ShowAds set up.
	/// </summary>
	void OnFailedAndCancelled() {
		Singleton<Audio>.Instance.ReturnSound();
    	Singleton<Menu>.Instance.ShowProcessingPopup(false);
		if(blackObj != null) {
			blackObj.SetActive(false);
    	}

		Singleton<Game>.Instance.isPlayingAds = false;
	}

    void OnCompleted() {
    	Singleton<Menu>.Instance.ShowProcessingPopup(true);
		if(blackObj != null) {
			blackObj.SetActive(false);
        }
    }

    void OnFailed() {
    	OnFailedAndCancelled();
    }

    void OnCancelled() {
    	OnFailedAndCancelled();
    }

    void OnConfirmed() {
    	Singleton<Audio>.Instance.ReturnSound();
    	Singleton<Menu>.Instance.ShowProcessingPopup(true);

    	if(blackObj != null) {
			blackObj.SetActive(false);
    	}

		Singleton<Game>.Instance.isPlayingAds = false;

    	Singleton<Menu>.Instance.ShowProcessingPopup(false);

    	// The bonus is recomputed here, so the amount posted matches the login state when the ad
    	// finished.
    	if(!FB.IsLoggedIn && !Singleton<Player>.Instance.SocialConnection) {
			fbbonus = 0;
		} else {
			fbbonus = 100;
		}

    	int totalcoins = Mathf.Clamp(postgamecontroller.TotalCoinsEarn - fbbonus, 0, postgamecontroller.TotalCoinsEarn);

    	// With nothing left after removing the bonus, no score is posted and didWatchAd stays
    	// false; only the below-buttons sequence starts.
    	if(totalcoins > 0) {
    		didWatchAd = true;
    		
			IxraLiaGameplay thegameplay = IxraLiaGameplay.Instance;
    		// The payload joins its fields with '+'. The timestamp is UTC shifted by 8 hours.
    		// didWatchAd is always "1" here, because it was set just above. The coin multiplier is
    		// scaled by 100 and truncated, so 1.5 becomes 150. The whole string is AES-encrypted
    		// before posting.
    		string s1 = Singleton<Player>.Instance.Id + "+" + 
						Singleton<Game>.Instance.CircuitId + "+" + 
						Singleton<Bikes>.Instance.equippedBike.UserBikeId + 
						"+0+0+" + 
						DateTime.UtcNow.AddHours(8).ToString("yyyy-MM-dd HH:mm:ss") + "+" + 
						Singleton<Player>.Instance.Nonce + "+" + 
						((didWatchAd) ? "1" : "0") + "+" + 
						thegameplay.mRacerType + "+" + 
						((int)(thegameplay.gCoinPassMultiplier * 100)) + "+" + 
						((postgamecontroller.paidSocialBonus) ? 1 : 0) + "+0+0+" +
						thegameplay.gPassString + 
						"+0+0";

			string s2 = AesEncryptionWrapper.AES_encrypt(s1);
			// The response overwrites the player's coins and diamonds only when those keys are
			// present.
			Singleton<Endpoints>.Instance.PostQuickRaceScore(s2, new System.Action<Dictionary<string, object>, string> ((dict, errorMessage) => {
				if(dict.ContainsKey("coins")) {
					Singleton<Player>.Instance.PlayerCoins = Convert.ToInt32(dict["coins"]);
				}
				
				if(dict.ContainsKey("diamonds")) {
					Singleton<Player>.Instance.PlayerDiamond = Convert.ToInt32(dict["diamonds"]);
				}
			}));


    		StartCoroutine(delayAnimateTotalEarnCoins(totalcoins));
    	} else {
    		PostCallback();
    	}
		
    	CloseAdwatchObj();
    }

    void PostCallback() {
    	StartCoroutine(postgamecontroller.ShowBelowButtons());
    }

    /// <summary>
    /// The half-second wait starts the count-up after CloseAdwatchObj has hidden the panel.
    /// </summary>
    IEnumerator delayAnimateTotalEarnCoins(int totalcoins) {
    	yield return new WaitForSeconds(0.5f);

		fbbonus = (!FB.IsLoggedIn && !Singleton<Player>.Instance.SocialConnection) ? 0 : 100;

		// Example: totalcoins 400 with a 100 bonus animates from 500 to 900, so only the non-bonus
		// part is doubled.
		postgamecontroller.AnimateTotalEarnCoins((totalcoins + fbbonus), (totalcoins * 2 + fbbonus), PostCallback);
    }


}
