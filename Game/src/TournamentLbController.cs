/*
 * Drives the tournament leaderboard screen. On transition in, it picks the entry or race button
 * from the selected tournament's join and payment state and fills in the prize and ranked-by
 * header. It then refreshes the leaderboard from the server if needed and builds one row per
 * entry. Every method reads the selected tournament from the Tournament singleton, so they all
 * share that state. The processing popup goes up at the start of the transition and comes down
 * once rows are built or the refresh fails. ProceedToRace and ProceedToGarage post a tournament
 * join and mark it joined before leaving for a race or the garage.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class TournamentLbController : TournamentCheckController,IMenuTransition
{
	[SerializeField]
	protected BikeDetails bikeDetails;

	[SerializeField]
	private GameObject[] prizeType;
	[SerializeField]
	private PrizesDisplayController prizesType1;
	[SerializeField]
	private PrizesDisplayController[] prizesType2 = new PrizesDisplayController[0];
	[SerializeField]
	private UILabel tournamentTitle;
	[SerializeField]
	private UITexture tournamentPrize;
	[SerializeField]
	private UISprite prizeBg;

	[SerializeField]
	private UITexture riderImage;
	[SerializeField]
	private UITexture bikeImage;
	[SerializeField]
	private GameObject[] bikeRiders;

	[SerializeField]
	private GameObject seePrizeBtn;
	[SerializeField]
	private UIGrid grid;
	[SerializeField]
	private UIScrollView scrollView;
	[SerializeField]
	private GameObject tournEntryPrefab;
	[SerializeField]
	private GameObject lotteryTournEntryPrefab;
	[SerializeField]
	private List<TournamentLbItem> entries = new List<TournamentLbItem>();
	[SerializeField]
	private UILabel rankedbyLabel;
	[SerializeField]
	private MerchandisingPopUpController merchPopupController;
	[SerializeField]
	private UIButton garageScreenBtn;
	[SerializeField]
	private UIButton raceBtn;
	[SerializeField]
	private UIButton entryFeeBtn;
	[SerializeField]
	private UIButton raceAndEntryFeeBtn;
	[SerializeField]
	private UILabel[] entryFeeLabel;
	[SerializeField]
	private UISprite[] entryFeeCurrencySprite;
	[SerializeField]
	private UIScrollBar scrollbar;
	[SerializeField]
	private List<BikeTemplate> restrictedBikes = new List<BikeTemplate>();
	[SerializeField]
	protected GameObject ColliderObj;

	/// <summary>
	/// Not cached: every read goes to the Tournament singleton, so a selection change elsewhere
	/// changes what this screen shows and what the join callbacks mark as joined or paid.
	/// </summary>
	private TournamentEntry tournament
	{
		get
		{
			return Singleton<Tournament>.Instance.selectedTournament;
		}
	}


	protected override void OnEnable()
	{
		base.OnEnable();
		// Rebuilds the prize header when localization changes, so the translated title and
		// ranked-by text refresh; OnDisable removes the same handler, so it is added once per
		// enable.
		Game.localizationUpdated += PopulateTournamentInfo;
	}

	protected override void OnDisable()
	{
		base.OnDisable();
		// Skips unsubscribing once the Game singleton object no longer exists, as can happen
		// during teardown.
		if (Singleton<Game>.Instance)
		{
			Game.localizationUpdated -= PopulateTournamentInfo;
		}
	}

	/// <summary>
	/// Needs at least two entries in bikeRiders; both are hidden while the screen comes in and
	/// shown again only after the rows are built.
	/// </summary>
	private void EnableBikeDetails(bool isEnable)
	{
		bikeRiders[0].SetActive(isEnable);
		bikeRiders[1].SetActive(isEnable);
	}

	public override void TransitionIn(System.Action callback)
	{
		// Hidden until onDone in TransitionInCallback has run LoadEquippedBike, so the bike and
		// rider images appear only after they are refreshed.
		EnableBikeDetails(false);
		base.TransitionIn(callback);
	}

	protected override void TransitionInCallback()
	{
		foreach (var item in entryFeeLabel) {
			// Appending string.Empty turns the numeric cost into label text.
			item.text = tournament.entryCost + string.Empty;
		}

		// The coins icon is the default, so any currency other than Diamonds shows it.
		string currencySprite = "coins";

		if (tournament.entryCurrency == (int)CurrencyType.Diamonds) {
			currencySprite = "icon_diamonds";
		} 

		foreach (var item in entryFeeCurrencySprite) {
			item.spriteName = currencySprite;
		}

		// Exactly one of the four buttons ends up active. Entry-once tournaments decide by
		// isJoined, others by entriesPaid. A restriction containing "provided" leads to the race
		// buttons, otherwise to the entry-fee or garage buttons. Example: entry-once, not joined,
		// restriction containing "provided" shows only raceAndEntryFeeBtn.
		if (tournament.isEntryOnce) {
			raceAndEntryFeeBtn.gameObject.SetActive(!tournament.isJoined && tournament.bikeRestriction.Contains("provided"));
			entryFeeBtn.gameObject.SetActive (!tournament.isJoined && !tournament.bikeRestriction.Contains ("provided"));
			raceBtn.gameObject.SetActive(tournament.isJoined && tournament.bikeRestriction.Contains("provided"));
			garageScreenBtn.gameObject.SetActive (tournament.isJoined && !tournament.bikeRestriction.Contains ("provided"));
		} else {
			if(!tournament.entriesPaid){
				raceAndEntryFeeBtn.gameObject.SetActive(tournament.bikeRestriction.Contains("provided"));
				entryFeeBtn.gameObject.SetActive (!tournament.bikeRestriction.Contains ("provided"));
				raceBtn.gameObject.SetActive(false);
				garageScreenBtn.gameObject.SetActive (false);
			} else {
				raceAndEntryFeeBtn.gameObject.SetActive(false);
				entryFeeBtn.gameObject.SetActive (false);
				// entriesPaid is already true in this branch, so only the restriction check
				// decides between race and garage.
				raceBtn.gameObject.SetActive(tournament.bikeRestriction.Contains("provided") && tournament.entriesPaid);
				garageScreenBtn.gameObject.SetActive (!tournament.bikeRestriction.Contains ("provided") && tournament.entriesPaid);
			}
		}
			
		base.TransitionInCallback();
		if(Singleton<Game>.Instance.isTournament){
			Singleton<Menu>.Instance.TransitionKeys("BuyBikesBtn", TransitionState.In, null);
		}
		// Stays up until PopulateTournamentLb finishes or the leaderboard request fails.
		Singleton<Menu>.Instance.ShowProcessingPopup(true);
		PopulateTournamentInfo();
		// Clearing updateLeaderboards means the next visit reuses the current leaderboard data
		// unless something sets the flag again.
		Action onDone = () =>
		{
			Singleton<Tournament>.Instance.updateLeaderboards = false;
			LoadEquippedBike();
			PopulateTournamentLb();
			EnableBikeDetails(true);
		};

		// The server is called only when the flag is set. On failure the popup is hidden but
		// onDone never runs, so the bike images stay hidden and the grid, emptied on
		// TransitionOut, stays empty.
		if (Singleton<Tournament>.Instance.updateLeaderboards)
		{
			Singleton<Endpoints>.Instance.PostTournamentLeaderboard(onDone, () =>
			{
				Singleton<Menu>.Instance.ShowProcessingPopup(false);
			});
		}
		else
		{
			onDone();
		}
	}

	public override void TransitionOut(System.Action callback)
	{
		// Resetting the scroll and destroying the rows on leaving makes the next visit start at
		// the top with an empty grid.
		scrollbar.value = 0f;
		ClearTournList();
		base.TransitionOut(callback);
	}

	/// <summary>
	/// Destroys the GameObject of every row in entries and then empties the list; grid children not
	/// tracked in entries are left alone.
	/// </summary>
	private void ClearTournList()
	{
		for (int i = 0; i < entries.Count; i++)
		{
			Destroy(entries[i].gameObject);
		}
		entries.Clear();
	}

	/// <summary>
	/// Shows the equipped bike's image, rider texture and stats panel; an equipped bike must be
	/// set.
	/// </summary>
	private void LoadEquippedBike()
	{
		
		ProBikeTemplate pro = Singleton<Bikes>.Instance.equippedBike as ProBikeTemplate;
		TeamBikeTemplate team = Singleton<Bikes>.Instance.equippedBike as TeamBikeTemplate;

		bikeImage.mainTexture = Singleton<Images>.Instance.GetTexture("Bikes", Singleton<Bikes>.Instance.equippedBike.ImageUrl);

		Singleton<Bikes>.Instance.LoadRiderTextureFromAnywhere(riderImage, Singleton<Bikes>.Instance.equippedBike);

		bikeDetails.InitializeBikeDetails(Singleton<Bikes>.Instance.equippedBike);
	}

	private void ForceEquippedBike() {
		List<BikeTemplate> bikes = new List<BikeTemplate> (Singleton<Bikes>.Instance.ownedBikes);
		restrictedBikes = Singleton<Tournament>.Instance.CheckRestrictedBikes (bikes);

		bool equipBikesFound = false;

		for (int i = 0; i < Singleton<Bikes>.Instance.ownedBikes.Count; i++) {
			
			foreach (BikeTemplate bike in restrictedBikes) {
				
				if (Singleton<Bikes> .Instance.ownedBikes[i].UserBikeId == bike.UserBikeId) {
					equipBikesFound = Singleton<Bikes>.Instance.ownedBikes [i].IsEquippedByPlayer;
					if (equipBikesFound) {
						Singleton<Bikes>.Instance.equippedBike.IsEquippedByPlayer = false;
						Singleton<Bikes>.Instance.equippedBike = bike;
						Singleton<Bikes>.Instance.EquippedBikeId = bike.ID;
						Singleton<Bikes>.Instance.equippedBike.IsEquippedByPlayer = true;
						bikeImage.mainTexture = Singleton<Images>.Instance.GetTexture("Bikes", bike.ImageUrl);
						break;
					}
				}
			}
			if (equipBikesFound)
				break;
		}
		if (!equipBikesFound) {
			for (int i = 0; i < Singleton<Bikes>.Instance.ownedBikes.Count; i++) {
				foreach (BikeTemplate bike in restrictedBikes) {
					if (Singleton<Bikes> .Instance.ownedBikes[i].UserBikeId == bike.UserBikeId) {
						Singleton<Bikes>.Instance.equippedBike.IsEquippedByPlayer = false;
						Singleton<Bikes>.Instance.equippedBike = bike;
						Singleton<Bikes>.Instance.EquippedBikeId = bike.ID;
						Singleton<Bikes>.Instance.equippedBike.IsEquippedByPlayer = true;  
						bikeImage.mainTexture = Singleton<Images>.Instance.GetTexture("Bikes", bike.ImageUrl);
						equipBikesFound = true;
						break;
					} 
				}
				if (equipBikesFound) {
					break;
				}
			}
		}

		Singleton<Bikes>.Instance.LoadRiderTextureFromAnywhere(riderImage, Singleton<Bikes>.Instance.equippedBike);
		bikeDetails.InitializeBikeDetails(Singleton<Bikes>.Instance.equippedBike);
	}

	//POPULATE TOURNAMENT PRIZES
	private void PopulateTournamentInfo()
	{
		// Outside tournament mode the header is left as it is, including when a localization
		// update triggers this method.
		if (!Singleton<Game>.Instance.isTournament)
			return;
		
		seePrizeBtn.SetActive (false);

		// Prizes with class ID 0 are not counted. Example: class IDs 1, 0, 0 give 1 and show the
		// single-prize layout; 1, 2, 0 give 2 and show the multi-prize layout; all zero leaves
		// both layouts hidden.
		int significantPrizes = 0;

		foreach (var prize in tournament.prizes) {
			if (prize.prizeClassID != 0)
				significantPrizes++;
		}

		prizeType [0].SetActive (significantPrizes == 1);
		prizeType [1].SetActive (significantPrizes > 1);      

		tournamentTitle.text = tournament.tournamentDisplayName();
		// Default prize image size. Coin and diamond prizes shrink it, bike prizes take the
		// texture's own size through MakePixelPerfect, and a provided-bike tournament with
		// bikeProvided 60 overrides it further down.
		tournamentPrize.keepAspectRatio = UIWidget.AspectRatioSource.Free;
		tournamentPrize.width = 155;
		tournamentPrize.height = 86;
		string className = string.Empty;
		string spriteName = string.Empty;

		// Only the first prize picks the header image, so prizes must not be empty. Class 0 loads
		// with empty names, classes 1 and 2 show currency art, class 3 looks up a bike, and class
		// 4 loads the prize's URL and shows the see-prize button.
		if (tournament.prizes [0].prizeClassID == 0) {
			className = string.Empty;
			spriteName = string.Empty;
			tournamentPrize.mainTexture = Singleton<Images>.Instance.GetTexture2(className, spriteName);
		} else if (tournament.prizes [0].prizeClassID == 1) {
			className = "Prizes";
			spriteName = "coins";
			tournamentPrize.width = 128;
			tournamentPrize.height = 71;
			tournamentPrize.mainTexture = Singleton<Images>.Instance.GetTexture2(className, spriteName);
		} else if (tournament.prizes [0].prizeClassID == 2) {
			className = "Prizes";
			spriteName = "diamonds";
			tournamentPrize.width = 128;
			tournamentPrize.height = 71;
			tournamentPrize.mainTexture = Singleton<Images>.Instance.GetTexture2(className, spriteName);
		} else if (tournament.prizes [0].prizeClassID == 3) {//if bike
			className = "BikesAndRiders/Thumbs";
			// prizeClassNumber must match an id in BikeTables, since the row found is used without
			// a null check.
			BikeInfoTable bike = BikeTables.itemList.Find (o => o.id == tournament.prizes [0].prizeClassNumber);
			spriteName = bike.image_url;
			tournamentPrize.mainTexture = Singleton<Images>.Instance.GetTexture2(className, spriteName);
			tournamentPrize.MakePixelPerfect ();
		} else if (tournament.prizes [0].prizeClassID == 4) {
			seePrizeBtn.SetActive (true);
			className = "Prizes";
			spriteName = tournament.prizes[0].prizeClassURL;
			tournamentPrize.keepAspectRatio = UIWidget.AspectRatioSource.Free;
			GetTextureUtils.LoadTextureFromAnywhere(tournamentPrize, className, spriteName);
		}

		// Default background; a restriction containing "provided" swaps in the btn_btthumb sprite
		// with another tint.
		prizeBg.color = ColorToHex.HexToColor("28353D");
		prizeBg.spriteName = "01";

		if (tournament.bikeRestriction.Contains ("provided")) {
			prizeBg.color = ColorToHex.HexToColor("ffffff");
			prizeBg.spriteName = "btn_btthumb";

			if(tournament.bikeProvided == 60)
			{
				tournamentPrize.width = 96;
				tournamentPrize.height = 21;
			}
		}

		// startRank walks the prizes in order, and significantPrizeCount holds the first rank each
		// display covers: 1 for the first, then one past the previous prize's prizeClassRank.
		// Example: ranks 1, 3, 10 give displays starting at 1, 2 and 4. prizes needs at least as
		// many items as prizesType2.
		int startRank = 0;
		int significantPrizeCount = 1;
        
        if (significantPrizes == 1) {
            prizesType1.Initialize (significantPrizeCount, tournament.prizes [startRank]);
		} else {
			foreach (var prizesType in prizesType2) {
                prizesType.Initialize (significantPrizeCount, tournament.prizes [startRank]);
				significantPrizeCount = tournament.prizes [startRank].prizeClassRank + 1;
				startRank++;
			}
		}		

		// Conditions 1 to 4 and Lottery each get their own translated text in bold and color tags;
		// any other value leaves the label empty.
		rankedbyLabel.text = String.Empty;
		if (tournament.winningCondition == 1) {
			rankedbyLabel.text = "[b][20CDB3]" + Singleton<Game> .Instance.GetTranslatedText("win1") + "[-][/b]";
		} else if (tournament.winningCondition == 2) {
			rankedbyLabel.text = "[b][B5DFFF]" + Singleton<Game> .Instance.GetTranslatedText("win2") + "[-][/b]";
		} else if (tournament.winningCondition == 3) {
			rankedbyLabel.text = "[b][B7B4F1]" + Singleton<Game> .Instance.GetTranslatedText("win3") + "[-][/b]";
		} else if (tournament.winningCondition == 4) {
			rankedbyLabel.text = "[b][209ACD]" + Singleton<Game> .Instance.GetTranslatedText( "win4") + "[-][/b]";
		} else if (tournament.winningCondition == (int)TournamentType.Lottery) {
			rankedbyLabel.text = "[b][CD9A9A]" + Singleton<Game> .Instance.GetTranslatedText( "win5") + "[-][/b]";
		}
	}

	private void PopulateTournamentLb()
	{
        // Reset before building so the new rows show from the top.
        scrollView.ResetPosition();
        scrollbar.value = 0f;
		// New rows go into a separate list, which replaces entries only after ClearTournList has
		// destroyed the old rows.
		var populatedEntries = new List<TournamentLbItem>();

		int itemName = 0;
		foreach (TournamentLeaderboardEntry item in Singleton<Tournament>.Instance.tournamentLeaderboards)
		{	

			GameObject ob = null;

			// Lottery tournaments use their own row prefab; every other winning condition shares
			// the standard one.
			if (tournament.winningCondition != (int)TournamentType.Lottery) {
				ob = Instantiate (tournEntryPrefab, Vector3.zero, Quaternion.identity) as GameObject;
			} else {
				ob = Instantiate (lotteryTournEntryPrefab, Vector3.zero, Quaternion.identity) as GameObject;
			}

			ob.transform.parent = grid.transform;
			ob.transform.localScale = Vector3.one;
			// Zero-padded names (000, 001, …) sort by name in the same order as the leaderboard.
			ob.name = itemName.ToString("000");

			populatedEntries.Add(ob.GetComponent<TournamentLbItem>());

            // minRank is the prizeClassRank of the last prize before the first rank-0 prize.
            // Example: ranks 1, 3, 10, 0 give 10, and a first prize with rank 0 leaves 0. The
            // value does not depend on the row, so every row gets the same one.
            int minRank = 0;
			foreach (PrizeEntry prize in tournament.prizes) {
				if (prize.prizeClassRank == 0)
					break;
                minRank = prize.prizeClassRank;
            }
            
            // itemName equals the index just added, so this is the row created above; the prefab
            // must carry a TournamentLbItem.
            populatedEntries [itemName].Initialize(item, minRank);
			itemName++;
		}
		ClearTournList();
		entries = populatedEntries;
		grid.Reposition();

		if (Singleton<Game>.Instance.isTournament) {
			InitializeTournCheck ();
		}

		// Hides the popup shown in TransitionInCallback on the path where the rows were built.
		Singleton<Menu>.Instance.ShowProcessingPopup(false);

	}

	//CHECK IF BIKE IN USE IS ALLOWED
	private bool CheckAllowedBike()
	{
		// On a disallowed bike, shows the restricted-bike message, whose button opens the bike
		// shop; callers must stop when false is returned.
		if (!Singleton<Tournament>.Instance.CheckAllowedBikes())
		{
			Debug.LogError(">>>> " + Singleton<Tournament>.Instance.CheckAllowedBikes());
			Singleton<Menu>.Instance.UpdateTournamentErrorMessage(string.Empty, Singleton<Game>.Instance.GetTranslatedText("restrictedbike"), () =>
				{
				Singleton<Menu>.Instance.TransitionKeys("OpenBuyBikes", TransitionState.In, null);
				Singleton<Menu>.Instance.ShowProcessingPopup(false);
				}, false, Singleton<Game>.Instance.GetTranslatedText("browse_bikes_button"));
			return false;
		}
		return true;
	}
    /// <summary>
    /// Steps run in order: ticket check, popup and ColliderObj, bike check, join, race. ColliderObj
    /// is turned off again on a failed bike check or a failed join or race call; on success
    /// ShowReloadScreen runs and ColliderObj stays active.
    /// </summary>
    public void ProceedToRace() {
        Singleton<Audio>.Instance.PlayTrack("SFX/Neutral");

        // When canBuy returns false for race tickets, nothing else runs and the popup is never
        // shown.
        if(!Singleton<Game>.Instance.canBuy("RaceTickets", Singleton<Player>.Instance.PlayerRaceTickets)){
            return;
        }

        Singleton<Menu>.Instance.ShowProcessingPopup(true);
        // Deactivated again when the bike check fails, or in the join or ProceedRace failure callbacks.
        ColliderObj.SetActive(true);
        if (!CheckAllowedBike())
        {
            ColliderObj.SetActive(false);
            return;
        }

        Action proceedRace = () =>
        {
            Singleton<Game>.Instance.ProceedRace(Singleton<Bikes>.Instance.equippedBike.UserBikeId, ShowReloadScreen, () =>
            {
                Singleton<Menu>.Instance.ShowProcessingPopup(false);
                ColliderObj.SetActive(false);
            });
        };

        // The join is posted on every race, even when already joined. On success, tournaments that
        // are not entry-once are marked paid and every tournament is marked joined, which
        // TransitionInCallback reads next time to pick buttons.
        Singleton<Endpoints>.Instance.PostTournamentJoin(() =>
            {
                
                if (!tournament.isEntryOnce) {
                    tournament.entriesPaid = true;
                }
                tournament.isJoined = true;
                proceedRace();

            }, () =>
                {
                    Singleton<Menu>.Instance.ShowProcessingPopup(false);
                    ColliderObj.SetActive(false);
                    // On a failed join, canBuy is called with the entry currency and cost and its
                    // result is not used; currencies other than coins and diamonds pass an empty
                    // name.
                    string currency = string.Empty;

                    if (tournament.entryCurrency == (int)CurrencyType.Coins) {
                        currency = "Coins";
                    } else if (tournament.entryCurrency == (int)CurrencyType.Diamonds) {                       
                        currency = "Diamonds";                      
                    }

                    Singleton<Game>.Instance.canBuy(currency, tournament.entryCost );

                });
        
    }

    /// <summary>
    /// Unlike ProceedToRace, there is no ticket check and no processing popup. When minIAP is
    /// positive and the player's IAP is 0, the paddock_club_pitch message is shown instead of
    /// joining.
    /// </summary>
    public void ProceedToGarage(){
        Singleton<Audio>.Instance.PlayTrack("SFX/Neutral");

        if(!CheckAllowedBike()){
            return;
        }

        if (tournament.minIAP > 0 && Singleton<Player>.Instance.IAP == 0) {
            Singleton<Menu>.Instance.UpdateDylanMessage(string.Empty, "paddock_club_pitch", () =>
                {
                }, true);
            
            return;
        }

        // On success, the garage and its back button come in, and this leaderboard and its back
        // button go out.
        Singleton<Endpoints> .Instance.PostTournamentJoin (() => {
            if (!tournament.isEntryOnce) {
                tournament.entriesPaid = true;
            }
            tournament.isJoined = true;
            Singleton<Menu> .Instance.TransitionKeys ("OpenGarage", TransitionState.In);
            Singleton<Menu> .Instance.TransitionKeys ("TournamentLeaderboard", TransitionState.Out);
            Singleton<Menu> .Instance.TransitionKeys ("GarageToHomeBack", TransitionState.In);
            Singleton<Menu> .Instance.TransitionKeys ("TourLeaderToTourEntryBack", TransitionState.Out);
        }, () => {
            string currency = string.Empty;

            if (tournament.entryCurrency == (int)CurrencyType.Coins) {
                currency = "Coins";
            } else if (tournament.entryCurrency == (int)CurrencyType.Diamonds) {                       
                currency = "Diamonds";                      
            }

            Singleton<Game> .Instance .canBuy(currency, tournament.entryCost );

        } );
    }

    /// <summary>
    /// Runs after ProceedRace succeeds. A missing PlayerFTUE key is stored as 0, so a first-time
    /// player gets the tutorial video, and a stored non-zero value goes straight to the reload
    /// screen.
    /// </summary>
    private void ShowReloadScreen()
    {
        Singleton<Menu>.Instance.ShowProcessingPopup(false);
        bool isFTUE = true;

        if(!PlayerPrefs.HasKey("PlayerFTUE"))
            PlayerPrefs.SetInt("PlayerFTUE", 0);

        isFTUE = PlayerPrefs.GetInt("PlayerFTUE") == 0 ? true : false;

        if(!isFTUE) {
            Singleton<Menu>.Instance.ShowProcessingPopup(false);
            Singleton<Menu>.Instance.TransitionKeys("ReloadScreen", TransitionState.In);
            return;
        }

        PlayTutorialVideo();
    }

    /// <summary>
    /// Either result leads to the reload screen through WatchingStatus.
    /// </summary>
    private void PlayTutorialVideo()
    {
        if(UnityAdsManager.Manager.PlayTutorialVideo()){
            StartCoroutine(WatchingStatus(true));
        }else{
            StartCoroutine(WatchingStatus(false));
        }
    }

    private IEnumerator WatchingStatus(bool isCompleted)
    {
        yield return new WaitForSeconds(0.1f);

        if(isCompleted){

        }

        Singleton<Menu>.Instance.ShowProcessingPopup(false);
        Singleton<Menu>.Instance.TransitionKeys("ReloadScreen", TransitionState.In);
    }

	/// <summary>
	/// Opens a single HelpShift FAQ chosen by the tournament's helpshiftLinkDisplay; its button is
	/// shown only for class-4 prizes.
	/// </summary>
	public void SeePrizes()
	{
		HelpShift.Manager.showSingleFAQ(tournament.helpshiftLinkDisplay);
	}

}
