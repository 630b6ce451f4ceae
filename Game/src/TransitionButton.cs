/*
 * Collects handlers for UI events that play sounds, set audio mutes, and open or close menu
 * screens by string key through Menu.TransitionKeys. The public isOpen field picks the direction:
 * in most Open methods false sends In and true sends Out, but OpenScoreCard, OpenPlayerStats and
 * OpenLoginPanel use the opposite mapping. Some methods also close sibling panels or branch on
 * Game.isTournament. Others read or write Menu's previousScreen and currentScreen using the str
 * field. The remaining calls reach the Audio, Game, SecurePrefs, SocialFeats, Player and Endpoints
 * singletons.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System;

public class TransitionButton : MonoBehaviour {

	/// <summary>
	/// Direction flag read by the Open methods. For example, OpenSettings with isOpen false sends
	/// TransitionState.In for its key, and with isOpen true it sends Out.
	/// </summary>
	public bool isOpen;
	/// <summary>
	/// Screen key that RegisterPreviousScreen and RegisterCurrentScreen copy into Menu.
	/// </summary>
	public string str;


    /// <summary>
    /// Each sound method passes a fixed track path to Audio.PlayTrack.
    /// </summary>
    public void PlaySoundNegative() {
        Singleton<Audio>.Instance.PlayTrack("SFX/Negative");
    }

    public void PlaySoundNeutral()
    {
        Singleton<Audio>.Instance.PlayTrack("SFX/Neutral");
    }
	public void PlayRaceSound()
	{
		Singleton<Audio>.Instance.PlayTrack("SFX/Neutral1");
	}
    public void PlaySoundAffirmative() {
        Singleton<Audio>.Instance.PlayTrack("SFX/Affirmative");
    }

    public void PlayMenuAppear() {
		Singleton<Audio>.Instance.PlayTrack("SFX/Menu Open");
    }
    public void PlayMenuDisappear() {
		Singleton<Audio>.Instance.PlayTrack("SFX/Menu Close");
    }

    public void PlaySoundPopUp() {
        Singleton<Audio>.Instance.PlayTrack("SFX/PopUp");
    }
    public void PlayPurchase() {
        Singleton<Audio>.Instance.PlayTrack("SFX/Purchase");
    }

    /// <summary>
    /// The flag is inverted before it reaches Audio, so ToggleBgmMute(true) calls
    /// MuteAllBgm(false).
    /// </summary>
    public void ToggleBgmMute(bool isMute)
    {
        Singleton<Audio>.Instance.MuteAllBgm(!isMute);
    }

    /// <summary>
    /// Same inversion as ToggleBgmMute, applied to sound effects.
    /// </summary>
    public void ToggleSfxMute(bool isMute)
    {
        Singleton<Audio>.Instance.MuteAllSfx(!isMute);
    }

	public void RegisterBackBtn(GameObject backBtn) {
        Singleton<Menu>.Instance.SetBackButton(backBtn);
	}

    /// <summary>
    /// Passes null so Menu has no back button registered.
    /// </summary>
    public void RegisterNullBtn() {
        Singleton<Menu>.Instance.SetBackButton(null);
    }

	public void ShowProcessingPopup(bool willShow) {
		Singleton<Menu>.Instance.ShowProcessingPopup(willShow);
	}

    /// <summary>
    /// Inbox follows isOpen, while Friends and News are sent Out, so opening the inbox also closes
    /// those two panels.
    /// </summary>
    public void OpenInbox() {
		Singleton<Menu>.Instance.TransitionKeys("OpenInbox",(isOpen) ? TransitionState.Out : TransitionState.In);
		Singleton<Menu>.Instance.TransitionKeys("OpenFriends",TransitionState.Out);
		Singleton<Menu>.Instance.TransitionKeys("OpenNews",TransitionState.Out);
    }

	public void OpenInboxMessage() {
		Singleton<Menu>.Instance.TransitionKeys("OpenInboxMessage",(isOpen) ? TransitionState.Out : TransitionState.In);
	}

    public void OpenInboxScrollView() {
		Singleton<Menu>.Instance.TransitionKeys("OpenInboxScrollView",(isOpen) ? TransitionState.Out : TransitionState.In);
    }

    public void OpenReadMessage() {
		Singleton<Menu>.Instance.TransitionKeys("OpenReadMessage",(isOpen) ? TransitionState.Out : TransitionState.In);
    }

    public void OpenWriteMessage() {
		Singleton<Menu>.Instance.TransitionKeys("OpenWriteMessage",(isOpen) ? TransitionState.Out : TransitionState.In);
    }

    /// <summary>
    /// Friends follows isOpen, and Inbox, BuyBikes and News are sent Out alongside it.
    /// </summary>
    public void OpenFriends() {
		Singleton<Menu>.Instance.TransitionKeys("OpenFriends",(isOpen) ? TransitionState.Out : TransitionState.In);
		Singleton<Menu>.Instance.TransitionKeys("OpenInbox",TransitionState.Out);
		Singleton<Menu>.Instance.TransitionKeys("OpenBuyBikes",TransitionState.Out);
		Singleton<Menu>.Instance.TransitionKeys("OpenNews",TransitionState.Out);
    }

	/// <summary>
	/// Friends is sent Out whichever way BuyBikes goes.
	/// </summary>
	public void OpenBuyBikes() {
        Singleton<Menu>.Instance.TransitionKeys("OpenBuyBikes",(isOpen) ? TransitionState.Out : TransitionState.In);
		Singleton<Menu>.Instance.TransitionKeys("OpenFriends",TransitionState.Out);
	}

    public void OpenSettings() {
		Singleton<Menu>.Instance.TransitionKeys("OpenSettings",(isOpen) ? TransitionState.Out : TransitionState.In);
    }

    /// <summary>
    /// News follows isOpen, while Inbox and Friends are closed with it.
    /// </summary>
    public void OpenNews() {
		Singleton<Menu>.Instance.TransitionKeys("OpenNews",(isOpen) ? TransitionState.Out : TransitionState.In);
		Singleton<Menu>.Instance.TransitionKeys("OpenInbox",TransitionState.Out);
		Singleton<Menu>.Instance.TransitionKeys("OpenFriends",TransitionState.Out);
    }

	public void OpenWelcomePage() {
		Singleton<Menu>.Instance.TransitionKeys("WelcomePage",(isOpen) ? TransitionState.Out : TransitionState.In);
    }

	public void OpenHomePage() {
		Singleton<Menu>.Instance.TransitionKeys("HomePage",(isOpen) ? TransitionState.Out : TransitionState.In);
	}

	public void OpenHomePageAlt() {
		// Routes to the tournament leaderboard while a tournament is active and to the home page
		// otherwise. Both targets use this component's isOpen.
		if (Singleton<Game>.Instance.isTournament) 
        OpenTournamentLeaderboard();
		else
        OpenHomePage();
	}

    public void OpenTopHUD() {
		Singleton<Menu>.Instance.TransitionKeys("TopHUDpopup",(isOpen) ? TransitionState.Out : TransitionState.In);
    }

	public void OpenFWC() {
		Singleton<Menu>.Instance.TransitionKeys("FWCpopup",(isOpen) ? TransitionState.Out : TransitionState.In);
    }
	public void OpenFWCScreen() {
		Singleton<Menu>.Instance.TransitionKeys("FWCScreen",(isOpen) ? TransitionState.Out : TransitionState.In);
    }

	public void OpenFWCContributorPopup() {
		Singleton<Menu>.Instance.TransitionKeys("FWCContributorPopup",(isOpen) ? TransitionState.Out : TransitionState.In);
    }

	public void OpenMainBackBtn() {
		Singleton<Menu>.Instance.TransitionKeys("MainBackBtn",(isOpen) ? TransitionState.Out : TransitionState.In);
	}

	public void OpenMainNavBtn() {
		Singleton<Menu>.Instance.TransitionKeys("MainNavBtn",(isOpen) ? TransitionState.Out : TransitionState.In);
	}
		
	public void OpenGatchaScreen()
	{
		Singleton<Menu>.Instance.TransitionKeys("GatchaScreen",(isOpen) ? TransitionState.Out : TransitionState.In);
	}

    public void OpenGarageScreen() {
		Singleton<Menu>.Instance.TransitionKeys("OpenGarage",(isOpen) ? TransitionState.Out : TransitionState.In);
    }

	public void OpenCompulsiveShop() {
		Singleton<Menu>.Instance.TransitionKeys("CompulsivePurchase",(isOpen) ? TransitionState.Out : TransitionState.In);
	}

	public void OpenTournamentSelect() {
		Singleton<Menu>.Instance.TransitionKeys("TournamentSelect",(isOpen) ? TransitionState.Out : TransitionState.In);
	}

	public void OpenTournamentBottomScreen() {
		Singleton<Menu>.Instance.TransitionKeys("TournamentBottomScreen",(isOpen) ? TransitionState.Out : TransitionState.In);
	}

	public void OpenTournamentEntry() {
		Singleton<Menu>.Instance.TransitionKeys("TournamentEntry",(isOpen) ? TransitionState.Out : TransitionState.In);
	}

	public void OpenTournamentLeaderboard() {
		Singleton<Menu>.Instance.TransitionKeys("TournamentLeaderboard",(isOpen) ? TransitionState.Out : TransitionState.In);
	}


    public void OpenTicketShop() {
		Singleton<Menu>.Instance.TransitionKeys("TicketShop",(isOpen) ? TransitionState.Out : TransitionState.In);
    }

	public void OpenCoinShop() {
		Singleton<Menu>.Instance.TransitionKeys("CoinShop",(isOpen) ? TransitionState.Out : TransitionState.In);
	}

	public void OpenDiamondShop() {
		Singleton<Menu>.Instance.TransitionKeys("DiamondShop",(isOpen) ? TransitionState.Out : TransitionState.In);
	}

    public void OpenGarageUnlockStat() {
		Singleton<Menu>.Instance.TransitionKeys("GarageUnlockStat",(isOpen) ? TransitionState.Out : TransitionState.In);
    }

    public void OpenCollectSponsor() {
		Singleton<Menu>.Instance.TransitionKeys("CollectSponsor",(isOpen) ? TransitionState.Out : TransitionState.In);
    }

	public void OpenSponsorSelect() {
		Singleton<Menu>.Instance.TransitionKeys("SponsorSelect",(isOpen) ? TransitionState.Out : TransitionState.In);
	}


	//backbuttons

	public void OpenInboxBackBtn() {
		Singleton<Menu>.Instance.TransitionKeys("InboxBackBtn",(isOpen) ? TransitionState.Out : TransitionState.In);
	}

	public void OpenInboxMsgBackBtn() {
		Singleton<Menu>.Instance.TransitionKeys("InboxMsgBackBtn",(isOpen) ? TransitionState.Out : TransitionState.In);
	}

	public void OpenHomeToWelcomeBackBtn() {
		Singleton<Menu>.Instance.TransitionKeys("HomeToWelcomeBack",(isOpen) ? TransitionState.Out : TransitionState.In);
	}

	public void OpenHomeToWelcomeBackBtnAlt() {
		// Back-button counterpart of OpenHomePageAlt: during a tournament it steps back from the
		// leaderboard to tournament entry instead of from home to welcome.
		if (Singleton<Game>.Instance.isTournament) 
			OpenTourLeaderToTourEntryBackBtn();
		else
		OpenHomeToWelcomeBackBtn();
	}

	public void OpenGarageToHomeBackBtn() {
		Singleton<Menu>.Instance.TransitionKeys("GarageToHomeBack",(isOpen) ? TransitionState.Out : TransitionState.In);
	}

	public void OpenCompulsiveToGarageBackBtn() {
		Singleton<Menu>.Instance.TransitionKeys("CompulsiveToGarageBack",(isOpen) ? TransitionState.Out : TransitionState.In);
	}

	public void OpenTourSelectToHomeBackBtn() {
		// When isOpen is false, which is the In direction here, the current tournament reference
		// is cleared before the transition runs.
		if (!isOpen)
			Singleton<Game>.Instance.TournamentReference = null;
		
		Singleton<Menu>.Instance.TransitionKeys("TourSelectToHomeBack",(isOpen) ? TransitionState.Out : TransitionState.In);
	}

	public void OpenTourEntryToTourSelectBackBtn() {
		Singleton<Menu>.Instance.TransitionKeys("TourEntryToTourSelectBack",(isOpen) ? TransitionState.Out : TransitionState.In);
	}

	public void OpenTourLeaderToTourEntryBackBtn() {
		Singleton<Menu>.Instance.TransitionKeys("TourLeaderToTourEntryBack",(isOpen) ? TransitionState.Out : TransitionState.In);
	}

	public void OpenCollectSponsorToGarageBackBtn() {
		Singleton<Menu>.Instance.TransitionKeys("CollectSponsorToGarageBack",(isOpen) ? TransitionState.Out : TransitionState.In);
	}

	public void OpenSponsorSelectToCollectSponsorBackBtn() {
		Singleton<Menu>.Instance.TransitionKeys("SponsorSelectToCollectSponsorBack",(isOpen) ? TransitionState.Out : TransitionState.In);
	}

	public void OpenBikeShopInfo() {
		Singleton<Menu>.Instance.TransitionKeys("OpenBikeShopInfo",(isOpen) ? TransitionState.Out : TransitionState.In);
	}

	public void TeamBikeShopInfo() {
		Singleton<Menu>.Instance.TransitionKeys("TeamBikeShopInfo",(isOpen) ? TransitionState.Out : TransitionState.In);
	}

	public void ProBikeShopInfo() {
		Singleton<Menu>.Instance.TransitionKeys("ProBikeShopInfo",(isOpen) ? TransitionState.Out : TransitionState.In);
	}

	// FOR WORLD CUP SEASON EVENT 2 //

	public void FWCPrizePanel() {
		Singleton<Menu>.Instance.TransitionKeys("FWCPrizePanel",(isOpen) ? TransitionState.Out : TransitionState.In);
	}

	public void CreditPanel() {
		Singleton<Menu>.Instance.TransitionKeys("CreditPanel",(isOpen) ? TransitionState.Out : TransitionState.In);
	}

	public void HamburgerMenu() {
		Singleton<Menu> .Instance.TransitionKeys("HamburgerMenu", (isOpen) ? TransitionState.Out : TransitionState.In);
	}

	public void BuyBikesBtn() {
		// The buy-bikes button is left untouched while a tournament is active.
		if (!Singleton<Game>.Instance.isTournament)
			Singleton<Menu>.Instance.TransitionKeys("BuyBikesBtn",(isOpen) ? TransitionState.Out : TransitionState.In);
	}
		
	public void SetIsTournament() {
		// Uses isOpen as the stored value rather than as a direction.
		Singleton<Game>.Instance.isTournament = isOpen;
	}

    public void OpenPreviousScreen() {
        // Swaps two screens. With isOpen false the previous screen goes In and the current one
        // goes Out; with isOpen true both directions flip. Both keys come from the Register
        // methods below, so those must run first.
        Singleton<Menu>.Instance.TransitionKeys(Singleton<Menu>.Instance.previousScreen, isOpen ? TransitionState.Out : TransitionState.In);
        Singleton<Menu>.Instance.TransitionKeys(Singleton<Menu>.Instance.currentScreen, isOpen ? TransitionState.In : TransitionState.Out);
    }

    public void RegisterPreviousScreen() {
        Singleton<Menu>.Instance.previousScreen = str;
    }

    public void RegisterCurrentScreen() {
        Singleton<Menu>.Instance.currentScreen = str;
    }

    public void ClearRegisteredScreens() {
        Singleton<Menu>.Instance.previousScreen = string.Empty;
        Singleton<Menu>.Instance.currentScreen = string.Empty;
    }

	public void OpenScoreCard() {
		// The processing popup is shown, then hidden right after TransitionKeys returns in either
		// branch. Here isOpen true means In, the reverse of most Open methods.
		ShowProcessingPopup(true);
		if (isOpen) 
		{
			Singleton<Menu>.Instance.TransitionKeys("OpenScoreCard",TransitionState.In);
			ShowProcessingPopup(false);
		}
		else 
		{
			Singleton<Menu>.Instance.TransitionKeys("OpenScoreCard",TransitionState.Out);
			ShowProcessingPopup(false);
		}

	}

	public void OpenPlayerStats() {
		// Same pattern and same inverted isOpen mapping as OpenScoreCard.
		ShowProcessingPopup(true);
		if (isOpen) 
		{
			Singleton<Menu>.Instance.TransitionKeys("OpenPlayerStats",TransitionState.In);
			ShowProcessingPopup(false);
		}
		else 
		{
			Singleton<Menu>.Instance.TransitionKeys("OpenPlayerStats",TransitionState.Out);
			ShowProcessingPopup(false);
		}

	}

    public void OpenRankedFriendStats() {
		Singleton<Menu>.Instance.TransitionKeys("OpenRankedFriendStats",(isOpen) ? TransitionState.Out : TransitionState.In);
    }

	public void OpenLoginPanel()
	{
		// With isOpen true the login panel is brought In. Otherwise it goes Out, and
		// TransitionKeys receives an action that brings in WelcomePage and stores LoginSession as
		// 1 in SecurePrefs.
		if (isOpen)
		{
			Singleton<Menu>.Instance.TransitionKeys("LoginPanel",TransitionState.In);
		}
		else
		{
			Action loginSuccess = () => {
				Singleton<Menu>.Instance.TransitionKeys("WelcomePage",TransitionState.In);
				SecurePrefs.SetInt("LoginSession",1);
			};
			Singleton<Menu>.Instance.TransitionKeys("LoginPanel",TransitionState.Out, loginSuccess);
		}
	}

	public void LoadGame() {
		// Loads the scene named Game by name.
		SceneManager.LoadScene("Game");
	}

	public void ConnectToFacebook()
	{
		// On Facebook success, the friends ranking is marked invalidated and OpenLoginPanel runs
		// with this component's isOpen, so the panel is shown or closed as this button is
		// configured.
		Action loginSuccess = () => {
            Singleton<Game>.Instance.FriendsRankingInvalidated = true;
			OpenLoginPanel();
		};

		Singleton<SocialFeats>.Instance.ConnectToFacebook(loginSuccess);
	}

	public void ConsumeRaceTicket()
	{
		// Requires at least one ticket. With 0 tickets, 0 - 1 = -1 < 0, so an error pop-up appears
		// whose action opens TicketShop. With 3 tickets, one is consumed through Endpoints.
		if (Singleton<Player>.Instance.PlayerRaceTickets - 1 < 0) {
			Action action = () => {
				Singleton<Menu>.Instance.TransitionKeys("TicketShop",TransitionState.In);
			};
			Singleton<Menu>.Instance.UpdateErrorMessage("Insufficient Tickets","You ran out of tickets!", action,true, "OK");

		} else 
			Singleton<Endpoints>.Instance.ConsumeUserRaceTickets(1);

	}

    public void RegisterDdnaFindFbFriends()
    {
    }
}
