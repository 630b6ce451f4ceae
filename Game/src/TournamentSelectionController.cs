/*
 * Drives a tournament selection screen. On transition in, it rebuilds a scrollable list with one
 * item for each tournament that is currently running, and it restores or picks the stored
 * selection. It then fills a detail panel for the selected tournament: win condition, boost
 * warning, entry fee, allowed bikes, prize artwork and prize tiers. The selected tournament id is
 * not held here. It is read from and written to the shared Tournament singleton, so it carries
 * over between visits. Entering a tournament may lend the player a provided bike before the menus
 * switch to the leaderboard.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class TournamentSelectionController : IxraLiaTweenPopup , IMenuTransition 
{
	/// <summary>
	/// Backed by Tournament.storedEntryId, so the value outlives this screen. A value of -1 makes
	/// PopulateTournList adopt the first running tournament.
	/// </summary>
	public int entryId
	{
		get{return Singleton<Tournament>.Instance.storedEntryId;}
		set{Singleton<Tournament>.Instance.storedEntryId = value;}
	}

	private TournamentEntry tournament
	{
		get{return Singleton<Tournament>.Instance.selectedTournament;}
	}

	[SerializeField] private GameObject seePrizeBtn = null;
	[SerializeField] private GameObject tournSelItemPrefab = null;
	[SerializeField] private List<TournamentSelectItem> entries = new List<TournamentSelectItem>();
	[SerializeField] public UIGrid grid;
	[SerializeField] public UIScrollView scrollView;
	[SerializeField] private UICenterOnChild centeredChild;
	[SerializeField] private MerchandisingPopUpController merchPopupController = null;
	public float milliseconds = 0f;
	public string currentTime = string.Empty;

	void Start () 
	{
		this.currentTime = Singleton<Player>.Instance.raceTicketTimerValues.currentDate;
	}

	/// <summary>
	/// Advances the currentTime string by one second for each second of frame time. The accumulator
	/// is reset to zero, not reduced by one, so overshoot is dropped. For example, frames of 0.6
	/// and then 0.5 reach 1.1 and add one second, and the extra 0.1 is lost.
	/// </summary>
	void Update () 
	{
		if (string.IsNullOrEmpty(this.currentTime))
			return;
		milliseconds+=Time.deltaTime;
		if (milliseconds>=1f)
		{
			currentTime = System.DateTime.Parse(currentTime).AddSeconds(1).ToString();
			milliseconds = 0f;
		}
	}

	/// <summary>
	/// Subscribes so the detail panel is rebuilt when translations change.
	/// </summary>
	protected override void OnEnable()
	{
		base.OnEnable();
		Game.localizationUpdated += PopulateTournamentInfo;
	}

	protected override void OnDisable()
	{
		base.OnDisable();
		// Unsubscribes only while a Game instance still exists.
		if(Singleton<Game>.Instance != null)
		{
			Game.localizationUpdated -= PopulateTournamentInfo;
		}
	}

	public override void TransitionIn (Action callback)
	{
		// The flag is set before the empty check, so PopulateTournamentInfo is allowed to run even
		// when no list is built.
		Singleton<Game>.Instance.isTournament = true;
		
		if(Singleton<Tournament>.Instance.tournaments.Count == 0)
		{
			return;
		}
		// Destroys items left from a previous visit so the list is never duplicated. It also drops
		// any provided bike lent by an earlier entry.
		ClearTournList();
		
		Singleton<Bikes>.Instance.RemoveProvidedBike();
		
		Singleton<Menu>.Instance.TransitionKeys("BuyBikesBtn",TransitionState.In);
		PopulateTournList();
		base.TransitionIn(callback);
	}
	public override void TransitionOut (Action callback)
	{
		ClearTournList();
		base.TransitionOut(callback);
	}

	/// <summary>
	/// Instantiates one item per tournament whose start and end strictly bracket its own
	/// currentTimeStamp. Each item is named with its index padded to three digits, so 7 becomes
	/// "007". The method then selects the stored entry.
	/// </summary>
	public void PopulateTournList()
	{
		List<TournamentSelectItem> items = new List<TournamentSelectItem>();
		int i = 0;

		foreach(TournamentEntry tourn in Singleton<Tournament>.Instance.tournaments)
		{
			// Strict comparisons, so a tournament whose start or end equals the current timestamp
			// is excluded.
			if(DateTime.Parse(tourn.endTimestamp) > DateTime.Parse(tourn.currentTimeStamp) && DateTime.Parse(tourn.startTimestamp) < DateTime.Parse(tourn.currentTimeStamp))
			{
				GameObject ins = (GameObject)GameObject.Instantiate(tournSelItemPrefab, Vector3.zero, Quaternion.identity);
				ins.transform.parent = grid.transform;
				ins.transform.localScale = Vector3.one;
				ins.name = i.ToString("000");
				items.Add(ins.GetComponent<TournamentSelectItem>());
				if(entryId == -1)
				{
					entryId = tourn.tournamentId;
					Singleton<Tournament>.Instance.updateLeaderboards = true;
				}
				// i counts only added items, so it matches the index in items.
				items[i].Initialize(i, tourn, this);
				i++;
			}
		}


		entries = items;

		// A stored id that is no longer running falls back to the first entry. With no running
		// tournament the list stays empty and nothing is selected.
		if(entries.Count == 0)
		{
			return;
		}
		if(entries.Find(o => o.refId == entryId) == null)
		{
			entryId = entries[0].refId;
			// With more than three items, the view centres on the third item.
			if(entries.Count > 3)
			{
				centeredChild.CenterOn(entries[2].transform);
			}
		}
		scrollView.ResetPosition();
		grid.Reposition();
		SelectTourn(entryId);
	}

	public void SelectTourn(int refId)
	{
		// Deselects the item for the currently stored id before highlighting the item for refId.
		// Both are located by refId within entries.
		entries.Find(o => o.refId == entryId).SelectItem(false);
		entries.Find(o => o.refId == refId).SelectItem(true);
		Singleton<Tournament>.Instance.SelectTournament(refId);
		PopulateTournamentInfo();
	}

	/// <summary>
	/// Destroys every item's GameObject and empties the list, then resets scroll and grid layout so
	/// the next populate starts from the top.
	/// </summary>
	public void ClearTournList()
	{
		for(int i = 0; i < entries.Count; i++)
		{
			NGUITools.Destroy(entries[i].gameObject);
		}
		entries.Clear();
		scrollView.ResetPosition();
		grid.Reposition();
	}

	[SerializeField] private UILabel tournamentTitle = null;
	[SerializeField] private UILabel tournamentCondition = null;
	[SerializeField] private UITexture tournamentPrize = null;
	[SerializeField] private UITexture tournamentRider = null;
	[SerializeField] private UITexture paddockPass = null;
	[SerializeField] private UISprite prizeBg = null;
	[SerializeField] private UILabel perfBoostWarning = null;
	[SerializeField] private UILabel bikeList = null;
	[SerializeField] private UILabel paddockPitchLabel = null;
	[SerializeField] private UILabel paddockRequirementLabel = null;
	[SerializeField] private GameObject payEntryBtn = null;
	[SerializeField] private GameObject raceBtn = null;
	[SerializeField] private UILabel entryFee = null;
	[SerializeField] private UISprite entryIcon = null;
	[SerializeField] private PrizesDisplayController[] prizes = new PrizesDisplayController[0];
	
	// Flag for checking if the current tournament select has a provided bike or not.
	[SerializeField] private bool isProvided = false;
	
	/// <summary>
	/// Rebuilds the detail panel from the tournament selected in the Tournament singleton. It
	/// returns early unless the game is in tournament mode, because this method is also invoked
	/// from localizationUpdated.
	/// </summary>
	private void PopulateTournamentInfo()
	{
		if(!Singleton<Game>.Instance.isTournament)
		{
			return;
		}
		seePrizeBtn.SetActive(false);
		isProvided = false;
		tournamentTitle.text = tournament.tournamentDisplayName();
		tournamentCondition.text = string.Empty;

		// Conditions 1 to 5 each get their own colour and translation key. Any other value leaves
		// the label empty.
		if(tournament.winningCondition==1)
		{
			tournamentCondition.text = "[b][20CDB3]" + Singleton<Game>.Instance.GetTranslatedText("win1") +"[-][/b]";
		}
		else if(tournament.winningCondition==2)
		{
			tournamentCondition.text = "[b][B5DFFF]" + Singleton<Game>.Instance.GetTranslatedText("win2") +"[-][/b]";
		}
		else if(tournament.winningCondition==3)
		{
			tournamentCondition.text = "[b][B7B4F1]" + Singleton<Game>.Instance.GetTranslatedText("win3") +"[-][/b]";
		}
		else if(tournament.winningCondition==4)
		{
			tournamentCondition.text = "[b][209ACD]" + Singleton<Game>.Instance.GetTranslatedText("win4") +"[-][/b]";
		}
		else if(tournament.winningCondition==5)
		{
			tournamentCondition.text = "[b][CD9A9A]" + Singleton<Game>.Instance.GetTranslatedText("win5") +"[-][/b]";
		}

		if(tournament.isCompulsivesAllowed.Contains("none"))
		{
			perfBoostWarning.text = "[BA0439]" + Singleton<Game>.Instance.GetTranslatedText("boosts_n") + "[-]";
		}
		else
		{
			perfBoostWarning.text = string.Empty;
		}
		
		payEntryBtn.SetActive(false);
		raceBtn.SetActive(true);
		
		// A positive minIAP shows the paddock pass and its requirement label. The pitch text is
		// shown instead of the plain label only when the player's IAP is 0.
		bool providedBike = tournament.minIAP > 0 ? true : false;
		paddockPass.gameObject.SetActive(providedBike);
		paddockRequirementLabel.gameObject.SetActive(providedBike);
		
		paddockPitchLabel.text = providedBike && Singleton<Player>.Instance.IAP == 0 ? Singleton<Game>.Instance.TranslateString("paddock_club_pitch") : Singleton<Game>.Instance.TranslateString("paddock_club");
		
		// Currency 1 shows the coins icon and 2 shows the diamonds icon. Other values keep
		// whatever sprite was set before.
		if(tournament.entryCurrency == 1)
		{
			entryIcon.spriteName = "icon_coins";
		}
		else if(tournament.entryCurrency == 2)
		{
			entryIcon.spriteName = "icon_diamonds";
		}
		entryIcon.MakePixelPerfect();
		entryFee.text = tournament.entryCost + string.Empty;
		
		string missingBike = string.Empty;
		List<string> bikeNames = new List<string>();
		// Builds one display name per restriction entry. Non-numeric entries are matched by
		// substring, so one entry containing both "open" and "team" concatenates both
		// translations. Numeric entries are looked up as bike ids and named by category.
		for(int c = 0; c <tournament.bikeRestriction.Count; c++)
		{
			
			string bikeName = string.Empty;
			int bikeID;
			if(!int.TryParse(tournament.bikeRestriction[c], out bikeID))
			{
				if(tournament.bikeRestriction[c].Contains("none"))
				{
					bikeName+=Singleton<Game>.Instance.GetTranslatedText("tr_none");
				}
				if(tournament.bikeRestriction[c].Contains("open"))
				{
					bikeName+=Singleton<Game>.Instance.GetTranslatedText("tr_rookie");
				}
				if(tournament.bikeRestriction[c].Contains("team"))
				{
					bikeName+=Singleton<Game>.Instance.GetTranslatedText("tr_team");
				}
				if(tournament.bikeRestriction[c].Contains("pro_bike"))
				{
					bikeName+=Singleton<Game>.Instance.GetTranslatedText("tr_pro");
				}
				if(tournament.bikeRestriction[c].Contains("provided"))
				{
					// Marks the tournament as using a provided bike. This later switches the prize
					// background to its highlighted style.
					isProvided = true;
					// Get Provided bike here
					bikeName+= "[0A7899]" + Singleton<Game>.Instance.GetTranslatedText("t_provided") + "[-] ";
					BikeInfoTable bikeInfo = BikeTables.itemList.Find(o => o.id == Convert.ToInt32(tournament.bikeProvided));
					// Bike id 60 appends the bike name after the team name. Other provided bikes
					// show only the team name.
					if(bikeInfo.id == 60)
						bikeName += bikeInfo.team_name + " " + bikeInfo.name;
					else
						bikeName += bikeInfo.team_name;
				}
			}
			else
			{
				
				BikeInfoTable bikeInfo = BikeTables.itemList.Find(o => o.id == Convert.ToInt32(tournament.bikeRestriction[c]));
				if(bikeInfo.category == "Open")
				{
					bikeName = Singleton<Game>.Instance.GetTranslatedText("open_label") + " " + bikeInfo.name;
				}
				if(bikeInfo.category == "Team")
				{
					bikeName = bikeInfo.team_name;
				}
				if(bikeInfo.category == "Pro Team")
				{
					bikeName = bikeInfo.first_name + " " +bikeInfo.last_name;
				}
			}
			
			// Check if the bike isn't already in our list
			bool isAdded = false;
			// Duplicate names are skipped. For example, restrictions "open", "12", "open" yield
			// two names, joined as "A , B".
			for(int b = 0; b < bikeNames.Count; b++)
			{
				if(bikeNames[b] == bikeName)
				{
					isAdded = true;
					break;
				}
			}
			if(!isAdded)
			{
				bikeNames.Add(bikeName);
			}
		}
		
		for(int i = 0; i < bikeNames.Count; i++)
		{
			if(i < bikeNames.Count - 1)
			{
				missingBike += bikeNames[i] + " , ";
			}
			else
			{
				missingBike += bikeNames[i];
			}
		}
		
		bikeList.text = missingBike;
		
		
		// Default prize size. The coins, diamonds, bike and URL cases override it. Class 0 keeps
		// the previous texture at this size.
		tournamentPrize.width = 164;
		tournamentPrize.height = 174;
		// Cleared every time, so a rider image appears only for bike prizes (class 3).
		tournamentRider.mainTexture = null;
		string folder = string.Empty;
		string picture = string.Empty;
		if(tournament.prizes[0].prizeClassID == 0)
		{
			folder = string.Empty;
			picture = string.Empty;
		}
		else if(tournament.prizes[0].prizeClassID == 1)
		{
			folder = "Prizes";
			picture = "coins";
			tournamentPrize.width = 234;
			tournamentPrize.height = 130;
			tournamentPrize.mainTexture = Singleton<Images>.Instance.GetTexture2(folder, picture);
		}
		else if(tournament.prizes[0].prizeClassID == 2)
		{
			folder = "Prizes";
			picture = "diamonds";
			tournamentPrize.width = 234;
			tournamentPrize.height = 130;
			tournamentPrize.mainTexture = Singleton<Images>.Instance.GetTexture2(folder, picture);
		}
		else if(tournament.prizes[0].prizeClassID == 3)
		{
			folder = "BikesAndRiders/Bikes";
			// Class 3 shows both the bike image and the rider image. Both are looked up in
			// BikeTables by the same prizeClassNumber.
			var bikeInfo = BikeTables.itemList.Find(o=>o.id == tournament.prizes[0].prizeClassNumber);
			picture = bikeInfo.image_url;
			tournamentPrize.mainTexture = Singleton<Images>.Instance.GetTexture2(folder, picture);
			tournamentPrize.height = 228;
			tournamentPrize.width = 228;
			
			folder = "BikesAndRiders/Riders";
			var riderInfo = BikeTables.itemList.Find(o=>o.id == tournament.prizes[0].prizeClassNumber);
			picture = riderInfo.rider_image_url;
			tournamentRider.mainTexture = Singleton<Images>.Instance.GetTexture2(folder, picture);
			tournamentRider.height = 228;
			tournamentRider.width = 228;
		}
		else if(tournament.prizes[0].prizeClassID == 4)
		{
			// Class 4 uses a named image loaded through GetTextureUtils and enables the see-prize
			// button, which SeePrizes serves.
			seePrizeBtn.SetActive(true);
			folder = "Prizes";
			picture = tournament.prizes[0].prizeClassURL;
			tournamentPrize.width = 234;
			tournamentPrize.height = 130;
			tournamentPrize.keepAspectRatio = UIWidget.AspectRatioSource.Free;
			GetTextureUtils.LoadTextureFromAnywhere(tournamentPrize, folder, picture);
		}
		
		prizeBg.color = ColorToHex.HexToColor("0D1518");
		prizeBg.spriteName = "white-placeholder";
		if(isProvided)
		{
			prizeBg.color = ColorToHex.HexToColor("ffffff");
			prizeBg.spriteName = "btn_grdnt";
		}
		
		// Each prize slot covers a rank range that starts one after the previous tier's rank. For
		// example, tier ranks 1, 3 and 10 give the ranges 1–1, 2–3 and 4–10. tournament.prizes
		// must have at least as many entries as the prizes array.
		int start = 0;
		int startingPos = 1;
		foreach(PrizesDisplayController prize in prizes)
		{
			prize.Initialize(startingPos, tournament.prizes[start]);
			startingPos = tournament.prizes[start].prizeClassRank + 1;
			start++;
		}
		
		// Items beyond the second are centred after a 0.2 s delay, so the grid layout can settle
		// first.
		if(GetIndex() > 1)
		{
			Invoke("CenterObj", 0.2f);
		}
		
	}
	
	/// <summary>
	/// Returns the position of the stored entry in entries, or -1 if it is absent.
	/// </summary>
	private int GetIndex()
	{
		int index = -1;
		for(int i = 0; i < entries.Count; i++)
		{
			if(entries[i].refId == entryId)
			{
				index = i;
				break;
			}
		}
		return index;
	}
	
	private void CenterObj()
	{
		centeredChild.CenterOn(entries[GetIndex()].transform);
	}

	public void SeePrizes()
	{
		HelpShift.Manager.showSingleFAQ(tournament.helpshiftLinkDisplay);
	}

	public void EnterTournLeaderboard()
	{
		// If the tournament provides a bike, any earlier loan is removed first. A TeamBikeTemplate
		// is then built from the bike table, its ids are recorded in Bikes, and it is added to the
		// owned bikes. The currently equipped bike is kept so it can be restored later.
		Action onFinish = delegate 
		{
			
			if(tournament.bikeProvided != 0)
			{
				Singleton<Bikes>.Instance.RemoveProvidedBike();
				var selectedBike = BikeTables.itemList.Find(o => o.id == tournament.bikeProvided);
				TeamBikeTemplate loanedBike = new TeamBikeTemplate(selectedBike);
				loanedBike.ID = tournament.bikeProvided;
				loanedBike.UserBikeId = tournament.userBikeId;
				Singleton<Bikes>.Instance.ProvidedBikeId = loanedBike.ID;
				Singleton<Bikes>.Instance.ProvidedUserBikeId = loanedBike.UserBikeId;
				Singleton<Bikes>.Instance.ownedBikes.Add(loanedBike);
				Singleton<Bikes>.Instance.storedEquippedBike = Singleton<Bikes>.Instance.equippedBike;
			}
			Singleton<Menu>.Instance.ShowProcessingPopup(false);
			
			// The selected item's timeCounter.CurrentTime, in seconds, is added to the
			// tournament's currentTimeStamp so the leaderboard starts from the elapsed clock.
			DateTime tournDate = DateTime.Parse(Singleton<Tournament>.Instance.selectedTournament.currentTimeStamp);
			string newCurrentDate = tournDate.AddSeconds(entries.Find(o => o.refId == entryId).timeCounter.CurrentTime).ToString();
			Singleton<Tournament>.Instance.UpdateSelectedTournCurrentDate(newCurrentDate);
			Singleton<Menu>.Instance.TransitionKeys("TourLeaderToTourEntryBack",TransitionState.In);
			Singleton<Menu>.Instance.TransitionKeys("TournamentLeaderboard",TransitionState.In);
			
			Singleton<Menu>.Instance.TransitionKeys("TourSelectToHomeBack",TransitionState.Out);
			Singleton<Menu>.Instance.TransitionKeys("TournamentSelect",TransitionState.Out);
		};
		
		Singleton<Menu>.Instance.ShowProcessingPopup(true);
		// Both branches run onFinish at once, so the processing popup is shown and hidden within
		// the same call.
		if(!tournament.isJoined)
		{
			onFinish();
		}
		else
		{
			onFinish();
		}
	}
}
