/*
 * Drives the home screen. On entry it reloads the friend or division leaderboard into one shared
 * NGUI grid, shows the equipped bike, runs first-visit help popups and queued server messages, and
 * counts down the friend leaderboard timer. TransitionIn leads to SetHomeScreen, which may refresh
 * friend data first. FinalTransitionIn then fetches division ranks and picks whether
 * PopuplateFriendsRank or PopulateDivisionRank builds the grid, before LoadEquippedBike runs. Both
 * builders put their rows in friendRanks, so ClearFriendRank must run before a rebuild to destroy
 * the old rows. The leaderboard choice lives in showGlobalLeaderboard, is mirrored into
 * Player.HomeScreenPreference and is saved to SecurePrefs on TransitionOut.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Facebook.Unity;

public class HomeScreenController : IxraLiaTweenPopup, IMenuTransition {
	[SerializeField] private GameObject rankPrefab;
	[SerializeField] private UIScrollView scrollView;
	[SerializeField] private UIGrid rankGrid;
	[SerializeField] private UILabel taplabel;
	[SerializeField] private UILabel FriendToggleLabel, DivisionToggleLabel;
	[SerializeField] private UISprite FrinedToggleSprite, DivisionToggleSprite;
	[SerializeField] private UITexture bikeImage, riderImage;
	[SerializeField] private GameObject hasEquipped, noImage;
	[SerializeField] private Color shadedColor, normalColor;
	[SerializeField] private GameObject ArrowObj;
	[SerializeField] private GameObject InfoObj;
    [SerializeField] private UILabel Infolabel;
    [SerializeField] private GameObject CloseInfo;
	[SerializeField] private GameObject OkInfo;
	public MerchandisingPopUpController merchPopupController;

    [SerializeField]protected BikeDetails bikeDetails;
    private GameObject prefThin;
	private GameObject playerItem;
	[SerializeField] protected UICenterOnChild centerOnChild;
	[SerializeField] private List<FriendScoreItemView> friendRanks = new List<FriendScoreItemView>();
	[SerializeField] private List<FriendScoreItemView> divisionsRanks = new List<FriendScoreItemView>();
	
	public Color toggleOnColor = Color.white;
	public Color toggleOffColor;
	/// <summary>
	/// True means the division list is shown and false the friend list; SetHomeScreen overwrites it
	/// from SecurePrefs on every entry.
	/// </summary>
	bool showGlobalLeaderboard = true;

	/// <summary>
	/// Set by FinalTransitionIn to whether friend data was just refetched; SetUpTimer does nothing
	/// unless it is true.
	/// </summary>
	private bool isReload;
	/// <summary>
	/// Used both as the page size sent to the ranks request and as the row count above which the
	/// division grid is centred on the player.
	/// </summary>
	public int divisionLeaderboardLength = 10;
	/// <summary>
	/// Set when the home screen finishes loading; cleared by SetUITimer when the countdown reaches
	/// its last second, or by TransitionOut.
	/// </summary>
	private bool isStartCheckingLeaderboard;
	[SerializeField]private UIButton tournBtn, garageBtn;
	[SerializeField]private UILabel tournLabel, garageLabel;
	[SerializeField]private bool hasRegistered;
	public TimeStamper.TimeCounter timeCounter = new TimeStamper.TimeCounter();
	public float maxTime = 360;
	public UILabel label;
	public float currentTime;
	public TimeStamper.typeOfTimer TimerType;
	/// <summary>
	/// Gates the countdown in Update; delayTimer sets it and SetUITimer clears it at the end of the
	/// countdown.
	/// </summary>
	bool isStart;
	/// <summary>
	/// startidletime holds the pause timestamp and endidletime the measured pause length, both used
	/// by CalculateIdleTime.
	/// </summary>
	int startidletime;
	int endidletime;
	public override void TransitionIn(Action callback = null)
    {
		// Entering the home screen clears any chosen tournament and any lent bike before the
		// leaderboards load.
		Singleton<Tournament>.Instance.selectedTournament = new TournamentEntry();
		Singleton<Bikes>.Instance.RemoveProvidedBike();
		Singleton<Menu>.Instance.TransitionKeys("BuyBikesBtn",TransitionState.In);
		SetHomeScreen(callback);
	}

	/// <summary>
	/// Runs callback after a short wait; the toggle uses it so the colours and the processing popup
	/// change a moment after the grid is rebuilt.
	/// </summary>
	IEnumerator delayLeaderboardToggle(float seconds, Action callback = null){
		yield return new WaitForSeconds(seconds);
		if(callback != null)
			callback();
	}
	/// <summary>
	/// Does nothing when there are no division ranks, so the friend list stays on screen.
	/// </summary>
	public void OnLBToggleClicked(){
		if(Singleton<SocialFeats>.Instance.divisionRankList.Count == 0)
			return;
			
		Singleton<Menu>.Instance.ShowProcessingPopup (true);
		// The old rows must go before either builder adds new ones, since both append to
		// friendRanks.
		ClearFriendRank ();

		// A true flag means the division list is showing, so this branch switches to friends and
		// stores preference 0; the else branch switches to division and stores 1.
		if (showGlobalLeaderboard) {
			Action cb = () => {
				StartCoroutine(delayLeaderboardToggle(.1f, ()=>
				{
						// The flag flips only inside the delayed callback, after the new rows
						// exist.
						showGlobalLeaderboard = !showGlobalLeaderboard;
						Singleton<Player>.Instance.HomeScreenPreference = 0;

					DivisionToggleLabel.color = toggleOffColor;
					DivisionToggleSprite.color = toggleOffColor;
					FriendToggleLabel.color = toggleOnColor;
					FrinedToggleSprite.color = toggleOnColor;
									Singleton<Menu>.Instance.ShowProcessingPopup (false);
				}));
			};

			PopuplateFriendsRank(cb);

		} else {
			Action cb = () => {
				StartCoroutine(delayLeaderboardToggle(.1f, ()=>
				{
					showGlobalLeaderboard = !showGlobalLeaderboard;
						Singleton<Player>.Instance.HomeScreenPreference = 1;

					DivisionToggleLabel.color = toggleOnColor;
					DivisionToggleSprite.color = toggleOnColor;
					FriendToggleLabel.color = toggleOffColor;
					FrinedToggleSprite.color = toggleOffColor;
									Singleton<Menu>.Instance.ShowProcessingPopup (false);

				}));
			};
			PopulateDivisionRank (cb);
		}
	}

	void PopulateDivisionRank (Action callback = null)
	{
		// Division rows use a thinner prefab and a 70-unit cell height, where friend rows use 100.
		prefThin = Resources.Load ("Prefab/HomeScreenRankThin") as GameObject;
		
		divisionsRanks = new List<FriendScoreItemView>();
		
		// Copies the shared list so the loop reads a fixed snapshot.
		var dList = new List<DivisionListEntry>(Singleton<SocialFeats>.Instance.divisionRankList);
		int playerIndex = 0;

		rankGrid.cellHeight = 70;
		for (int i = 0; i < dList.Count; i++) {
			// Rows spawn below the view; Reposition then places them in the grid.
			GameObject _entry = GameObject.Instantiate (prefThin, new Vector3 (0f, -500f, 0f), Quaternion.identity);
			_entry.transform.parent = rankGrid.transform;
			_entry.transform.localScale = Vector3.one;
			FriendScoreItemView item = _entry.GetComponent <FriendScoreItemView> ();
			item.SetDetails (dList [i]);
			item.divisionEntry = new DivisionListEntry ();
			item.divisionEntry = dList[i];
			// Division rows are added to friendRanks, so ClearFriendRank destroys them along with
			// friend rows.
			friendRanks.Add (item);

			// playerIndex stays 0 when the player's id is not in the list, so centring then falls
			// on the first row.
			if (dList[i].userId == Singleton<Player>.Instance.Id)
				playerIndex = i;
		}
		
		rankGrid.repositionNow = true;
		rankGrid.Reposition ();
		scrollView.ResetPosition();

		// With divisionLeaderboardLength 10, a list of 11 or more rows is centred on the player;
		// shorter lists keep the scroll reset to the top.
		if (friendRanks.Count > divisionLeaderboardLength)
			centerOnChild.CenterOn(friendRanks[playerIndex].transform);

		if(callback != null)
			callback();
	}

	void SetHomeScreen(Action callback = null)
	{
		Singleton<Menu>.Instance.ShowProcessingPopup (true);
		// The first visit seeds the saved choice from the player's preference.
		if (!SecurePrefs.HasKey ("showGlobalLeaderboard"))
			SecurePrefs.SetInt ("showGlobalLeaderboard", Singleton<Player>.Instance.HomeScreenPreference);
		
		// Only a stored 1 selects the division list; 0 or any other value selects friends.
		showGlobalLeaderboard = (SecurePrefs.GetInt ("showGlobalLeaderboard") != 1 ? false : true);
		
		// When friend rankings are marked stale they are refetched, through Facebook if logged in
		// and from the game's own ranking otherwise, and FinalTransitionIn gets true; otherwise
		// cached data is reused with false.
		if (FB.IsLoggedIn) {
			if (Singleton<Game>.Instance.FriendsRankingInvalidated) {
				Singleton<SocialFeats>.Instance.GetFbFriendsWhoAllowedIxraLia(() =>{
					FinalTransitionIn(true,callback);
				});
				// The stale flag is cleared right after the request starts, before its callback
				// runs.
				Singleton<Game>.Instance.FriendsRankingInvalidated = false;
			}else{
				FinalTransitionIn(false,callback);	
			}
		} else {
			if (Singleton<Game>.Instance.FriendsRankingInvalidated) {
				Singleton<SocialFeats>.Instance.FriendsRanking(()=>{
					FinalTransitionIn(true,callback);
				});
				Singleton<Game>.Instance.FriendsRankingInvalidated = false;
			}else{
				FinalTransitionIn(false,callback);
			}
		}

	}

    void FinalTransitionIn(bool isload = false, Action callback = null){
        Singleton<Game>.Instance.isMainLeaderboard = true;
		isReload = isload;
		GameObject.Find("HUD").GetComponent<HudController>().CheckHumberMenu();
		Action callback2 = () => {
			// Requests division ranks around the player. Success rebuilds the chosen list, and
			// failure falls back to the friend list; both paths end in LoadEquippedBike.
			Singleton<Endpoints>.Instance.RanksLeaderBoardPlayer (Singleton<Player>.Instance.UserInfo.id, divisionLeaderboardLength + 1, divisionLeaderboardLength, () => {
                ClearFriendRank();

                for(int i = 0; i < Singleton<SocialFeats>.Instance.divisionRankList.Count;i++){
                    // Turns each rank into (L + 1) - rank, with L = divisionLeaderboardLength;
                    // with L = 10, a rank of 3 becomes 3 - 11 = -8, then 8.
                    Singleton<SocialFeats>.Instance.divisionRankList[i].rank -= (divisionLeaderboardLength + 1);
                    Singleton<SocialFeats>.Instance.divisionRankList[i].rank *= -1;
                }
                
                // An empty division list forces the friend list even when division was preferred,
                // though showGlobalLeaderboard itself is left unchanged.
                if (!showGlobalLeaderboard || Singleton<SocialFeats>.Instance.divisionRankList.Count == 0) {
                    Debug.Log("Transition leader board");
                    Action cb = () => {
                        DivisionToggleLabel.color = toggleOffColor;
                        DivisionToggleSprite.color = toggleOffColor;
                        FriendToggleLabel.color = toggleOnColor;
                        FrinedToggleSprite.color = toggleOnColor;

					};
					
                    PopuplateFriendsRank(cb);
                } else {
					Action cb = () => {
						DivisionToggleLabel.color = toggleOnColor;
						DivisionToggleSprite.color = toggleOnColor;
						FriendToggleLabel.color = toggleOffColor;
						FrinedToggleSprite.color = toggleOffColor;

					};
                    PopulateDivisionRank(cb);
				}


				LoadEquippedBike();
            },()=>{
                ClearFriendRank();

                // On failure the flag is forced to friends so a later toggle starts from the list
                // actually shown.
                showGlobalLeaderboard = false;

				Action cb = () => {
					DivisionToggleLabel.color = toggleOffColor;
					DivisionToggleSprite.color = toggleOffColor;
					FriendToggleLabel.color = toggleOnColor;
					FrinedToggleSprite.color = toggleOnColor;
				};
				PopuplateFriendsRank(cb);
				LoadEquippedBike();
            });								
		};
		
		// The rank request and the server popups start only after the DailyQuestion transition
		// completes and the base transition-in has run.
		Singleton<Menu>.Instance.TransitionKeys("DailyQuestion", TransitionState.In,()=>{
			base.TransitionIn(callback);		
			callback2();
			ShowServerDefinedPopupMessages();
		});
			
		// Set at once, before the DailyQuestion transition finishes.
		isStartCheckingLeaderboard = true;
	}
		
		

	/// <summary>
	/// Shows the first queued server message. Dismissing it marks it read on the server, removes it
	/// from the queue and, after a short delay, shows the next one until the queue is empty.
	/// </summary>
	protected void ShowServerDefinedPopupMessages() {
		if (Singleton<SocialFeats>.Instance.popupList.Count == 0)
			return;
		
		Singleton<Menu>.Instance.UpdateDylanMessage(Singleton<SocialFeats>.Instance.popupList[0].subject,
		                         Singleton<SocialFeats>.Instance.popupList[0].message, () => {
			Singleton<Endpoints>.Instance.MarkAsReadMessage(Singleton<SocialFeats>.Instance.popupList[0].id, () => {});

			// The read request was sent with popupList[0].id before this removal, so it refers to
			// the message that was shown.
			Singleton<SocialFeats>.Instance.popupList.Remove(Singleton<SocialFeats>.Instance.popupList[0]);
			StartCoroutine(delayDylan());
		}, true,null,true, Singleton<SocialFeats>.Instance.popupList[0].typeId);
	}

	IEnumerator delayDylan(){
		yield return new WaitForSeconds(.1f);
		if(Singleton<SocialFeats>.Instance.popupList.Count > 0)
			ShowServerDefinedPopupMessages();

	}

	protected override void TransitionOutCallback() {
		base.TransitionOutCallback();
	}

	public override void TransitionOut(Action callback = null)
	{
        Singleton<Game>.Instance.isMainLeaderboard = false;
		// Saves the current leaderboard choice so SetHomeScreen restores it on the next entry.
		SecurePrefs.SetInt ("showGlobalLeaderboard", Singleton<Player>.Instance.HomeScreenPreference);

		base.TransitionOut (callback);
		ClearFriendRank ();
		isStartCheckingLeaderboard = false;
	}

	/// <summary>
	/// Builds the friend list. Ranked friends come first, then two social action rows and invitable
	/// friends when logged in to Facebook; logged-out players get two different social rows. The
	/// parameter is System.Object so the method can be handed to rows through setCallback, and it
	/// is invoked only when it is an Action.
	/// </summary>
	void PopuplateFriendsRank(System.Object responseCallback = null)
	{
		// The old list is replaced without destroying its rows; callers run ClearFriendRank first.
		friendRanks = new List<FriendScoreItemView>(); 
		rankGrid.cellHeight = 100;

		if (FB.IsLoggedIn || Singleton<SocialFeats>.Instance.rankList != null) 
		{
			var rList = new List<RankList> (Singleton<SocialFeats>.Instance.rankList);
			
			for(int i = 0; i < rList.Count;i++){

				GameObject _entry = Instantiate (rankPrefab, new Vector3(0f,-1000f,0f), Quaternion.identity) as GameObject;
				_entry.transform.parent = rankGrid.transform;
				_entry.transform.localScale = Vector3.one;
				FriendScoreItemView item = _entry.GetComponent<FriendScoreItemView> ();
				item.SetDetails(rList[i]);
				item.rankListItem = new RankList();
				item.rankListItem = rList[i];
				// Lets a ranked row ask for the friend list to be rebuilt through this method.
				item.setCallback(PopuplateFriendsRank);

				friendRanks.Add(item); 
			}
			if (FB.IsLoggedIn)  {
				GameObject _entry = Instantiate (rankPrefab, new Vector3(0f,-1000f,0f), Quaternion.identity) as GameObject;
				_entry.transform.parent = rankGrid.transform;
				_entry.transform.localScale = Vector3.one;
				FriendScoreItemView item = _entry.GetComponent<FriendScoreItemView>();
				// Social-only row type 4 opens the friend list; type 5 starts the secret-code
				// flow.
				item.SetSocialOnly(4);
				item.setCallback(OpenFriendList);
				friendRanks.Add(item);            

				_entry = Instantiate (rankPrefab, new Vector3(0f,-1000f,0f), Quaternion.identity) as GameObject;
				_entry.transform.parent = rankGrid.transform;
				_entry.transform.localScale = Vector3.one;
				item = _entry.GetComponent<FriendScoreItemView>();
				item.SetSocialOnly(5);
				item.setCallback(SetOpenFriendCode);
				friendRanks.Add(item);            
			}


			var iList = new List<InvitableFriends> (Singleton<SocialFeats>.Instance.invitableFriends);
			for(int i = 0; i < iList.Count;i++){
				
				GameObject _entry = Instantiate (rankPrefab, new Vector3(0f,-1000f,0f), Quaternion.identity) as GameObject;
				_entry.transform.parent = rankGrid.transform;
				_entry.transform.localScale = Vector3.one;
				FriendScoreItemView item = _entry.GetComponent<FriendScoreItemView> ();
				item.SetDetails(iList[i].id, iList[i].name, 0, iList[i].picture , String.Empty, -1, true, 1 );
				friendRanks.Add(item); 
			}

		}


		if (!FB.IsLoggedIn) {

			// Logged-out players get row types 1 and 5, and only type 5 is given an action here.
			int[] socialType = new int[2]{
				1,
				5
			};

			for (int n = 0; n < socialType.Length; n++) {

				GameObject _entry = Instantiate (rankPrefab, new Vector3 (0f, -1000f, 0f), Quaternion.identity) as GameObject;
				_entry.transform.parent = rankGrid.transform;
				_entry.transform.localScale = Vector3.one;
				FriendScoreItemView item = _entry.GetComponent<FriendScoreItemView> ();
				item.SetSocialOnly (socialType [n]);

				if(socialType [n] == 5)
					item.setCallback(SetOpenFriendCode);
				
				friendRanks.Add (item);
			}
		}

		rankGrid.repositionNow = true;
		rankGrid.Reposition ();
		scrollView.ResetPosition();

        // Turns the countdown on a short moment after the list is built.
        StartCoroutine(delayTimer());

		if (responseCallback != null && responseCallback is Action)
			((Action)responseCallback)();
	}

	/// <summary>
	/// The first call explains secret codes in an info popup and opens the code screen when that
	/// popup closes; later calls open the screen directly. The "firstmanualadd" key records that
	/// the help was shown.
	/// </summary>
	void SetOpenFriendCode(System.Object obj){
		if (!SecurePrefs.HasKey ("firstmanualadd"))
			SecurePrefs.SetInt ("firstmanualadd", 0);
		
		int i = SecurePrefs.GetInt ("firstmanualadd");

		if (i == 0) {
			SecurePrefs.SetInt ("firstmanualadd", 1);
			string s = TranslationKeys( "dylanpopup_add_friend_manual");
			
			if (string.IsNullOrEmpty(s))           
				s = "Manually add a friend by trading Secret Codes! When you add a friend's secret code, both you and them will officially see each other's scores as friends in IxraLia!";
			
			SetInfoPopUp(s, true, OpenFriendCode);  
		}else{
			OpenFriendCode();
		}
	}

	void OpenFriendCode()
	{
		Singleton<Menu>.Instance.TransitionKeys("PlayerSecretCode", TransitionState.In);	
	}

	void OpenFriendList(System.Object obj)
	{
		Singleton<Menu>.Instance.TransitionKeys("OpenFriends", TransitionState.In);	
	}
		
	/// <summary>
	/// Hides the bike, rider and status objects, then shows the equipped bike. When no bike id is
	/// known locally it asks the server first; if that fails, it disables the race buttons, shades
	/// the image and shows the no-bike state.
	/// </summary>
	public void LoadEquippedBike(){
		bikeImage.gameObject.SetActive (false);
		riderImage.gameObject.SetActive (false);
		
		if (hasEquipped != null) {
			hasEquipped.SetActive (false);
		}
		
		if (noImage != null) {
			noImage.SetActive (false);			
		}

		// -1 means no equipped bike is known yet.
		if(Singleton<Bikes>.Instance.EquippedBikeId == -1){
			Singleton<Endpoints>.Instance.GetEquippedBikeLocal(()=> {
				ShowBike();				
				
			}, ()=> {
				if(tournBtn.gameObject.activeSelf)
				{
					tournBtn.isEnabled = false;
					tournLabel.color = tournBtn.disabledColor;
				}
				garageBtn.isEnabled = false;
				garageLabel.color = garageBtn.disabledColor;
				
				if(bikeImage)
					bikeImage.color = shadedColor;
				if (noImage != null) {
					noImage.SetActive (true);			
				}
				// On the no-bike path the first-visit check can still show the welcome popup,
				// because ShowBike, which marks FirstHome, did not run.
				CheckFirstHomeFTUE();
			});	
		}else{
			ShowBike();	
		}
	}

	protected override void OnEnable()
	{
		base.OnEnable();
		Game.localizationUpdated += CheckRaceButton;
		// hasRegistered limits this label refresh to once per enable and only once the Game
		// singleton exists; later changes arrive through localizationUpdated.
		if(Singleton<Game>.Instance && !hasRegistered)
		{
			hasRegistered = true;
			CheckRaceButton();
		}
	}
	
	protected override void OnDisable()
	{
		base.OnDisable();
		hasRegistered = false;
		// Removes the handler added in OnEnable, so each enable leaves exactly one subscription.
		Game.localizationUpdated -= CheckRaceButton;
	}
	
	void CheckRaceButton()
	{
		ChangeRaceLabel(Singleton<Bikes>.Instance.equippedBike.Category);
	}

	/// <summary>
	/// Picks the race button's text from the bike category. "Pro Team" and "Team" have their own
	/// keys, and any other category, including null, uses the quick-race label.
	/// </summary>
	void ChangeRaceLabel (string type)
	{
		if(type == "Pro Team") {
			garageLabel.text = Singleton<Game>.Instance.TranslateString("fwcrace_label");
		} else if(type == "Team"){
			garageLabel.text = Singleton<Game>.Instance.TranslateString("race_caption");
		} else {
			garageLabel.text = Singleton<Game>.Instance.TranslateString("quickrace_label");
		}
	}
	
	void ShowBike() {
		garageLabel.color = normalColor;
		tournLabel.color = normalColor;
		
		if(tournBtn.gameObject.activeSelf)
		{
			// The tournament button is enabled only when at least one tournament exists, and its
			// alpha tween runs only while it is enabled.
			tournBtn.isEnabled = (Singleton<Tournament>.Instance.tournaments.Count > 0);
			tournBtn.GetComponent<TweenAlpha>().enabled = tournBtn.isEnabled;
			tournLabel.color = (!tournBtn.isEnabled) ? tournBtn.disabledColor : tournBtn.defaultColor;
		}
		garageBtn.isEnabled = true;
		
		if(bikeImage)
		{
			bikeImage.mainTexture = Singleton<Images>.Instance.GetTexture ("Bikes", Singleton<Bikes>.Instance.equippedBike.ImageUrl);
			bikeImage.color = normalColor;
			bikeImage.MakePixelPerfect();
			bikeImage.gameObject.SetActive (true);	
		}
		
		ChangeRaceLabel(Singleton<Bikes>.Instance.equippedBike.Category);
		
		Singleton<Bikes>.Instance.LoadRiderTextureFromAnywhere(riderImage, Singleton<Bikes>.Instance.equippedBike);

		if (hasEquipped != null) {
			hasEquipped.SetActive (true);
			bikeDetails.InitializeBikeDetails(Singleton<Bikes>.Instance.equippedBike);
		}
		
		// FirstHome is marked before the check, so a player with a bike skips the welcome popup
		// and moves on to the later help steps.
		SecurePrefs.SetInt ("FirstHome", 1);
		CheckFirstHomeFTUE ();
	}

	/// <summary>
	/// Destroys every row object in friendRanks and empties the list; both builders rely on this
	/// having run before they add rows.
	/// </summary>
	void ClearFriendRank()
	{
		for (int i = 0; i < friendRanks.Count; i++) {
			Destroy (friendRanks[i].gameObject);		
		}
		friendRanks.Clear ();			
	}

	/// <summary>
	/// Sets the countdown length from the gap between two server-supplied date strings; with no end
	/// date the counter is left as it is.
	/// </summary>
	void Start() 
	{
		if (String.IsNullOrEmpty (Singleton<Counter>.Instance.NewEndDateFriendLeaderBoard) || Singleton<Counter>.Instance.NewEndDateFriendLeaderBoard == string.Empty)
		    return;

		timeCounter.CurrentTime = 0;
		DateTime dtNow = DateTime.Parse (Singleton<Player>.Instance.raceTicketTimerValues.currentDate);
		TimeSpan dtDuration;
		DateTime futureDate = DateTime.Parse (Singleton<Counter>.Instance.NewEndDateFriendLeaderBoard);
		
		dtDuration = futureDate.Subtract (dtNow);
	    float timeGap = (float)dtDuration.TotalSeconds;
		// A gap of 7200 seconds gives EndTime 7200; an end date that has already passed gives 0.
		timeCounter.EndTime = (timeGap <= 0) ? 0 : timeGap;
	}
	
	void Update() {
		if (isStart) {
			SetUITimer ();
        }
	}

    IEnumerator delayTimer(){
        yield return new WaitForSeconds(.1f);
        isStart = true;
    }

    /// <summary>
    /// Acts only after a friend-data reload: it points the counter at the weekly leaderboard end
    /// and resumes from currentTime.
    /// </summary>
    void SetUpTimer() {
		if (!isReload)
			return;

		timeCounter.holderObj.SetActive (true);
		timeCounter.active = true;
		timeCounter.TimerID = 2;
		timeCounter.CurrentTime = currentTime;
		timeCounter.EndTime = Singleton<SocialFeats>.Instance.WeeklyLeaderboardEndDate;
		Debug.Log("SetUpTimer: "+timeCounter.CurrentTime+" "+timeCounter.EndTime);
	}

	/// <summary>
	/// When the screen is showing, reloads it through SetHomeScreen.
	/// </summary>
	private void CheckLeaderBoardTimer() {
		if (animatorObject.activeSelf) {
			timeCounter.holderObj.SetActive(true);
			SetHomeScreen();
		}
	}

	public virtual void OnEnd(bool boo){
		// Removes itself from OnStateEnd before reloading, so each subscription fires once.
		timeCounter.OnStateEnd -=OnEnd;
		if (animatorObject.activeSelf) {
			timeCounter.holderObj.SetActive(true);
			SetHomeScreen();
		}
	}

	public virtual void SetUITimer() {
		// Remaining time is clamped to 0..EndTime; with EndTime 3600 and CurrentTime 3700 the
		// label shows 0.
		float timeLeft = Mathf.Clamp (timeCounter.EndTime - timeCounter.CurrentTime, 0.0f, timeCounter.EndTime);
		label.text = TimeStamper.FunUtility.ConvertTime (timeLeft,TimerType).ToString ();
		timeCounter.CurrentTime += Time.deltaTime;

		// Stops one second early, for example at CurrentTime 3599 with EndTime 3600. This happens
		// only while isStartCheckingLeaderboard is set; otherwise the counter keeps advancing.
		if (timeCounter.CurrentTime >= timeCounter.EndTime - 1 && isStartCheckingLeaderboard) {
			isStart = false;
			isStartCheckingLeaderboard = false;
		}
	}



	/// <summary>
	/// Applies only while the screen is visible and counting. Pausing records a timestamp, and
	/// resuming adds the elapsed time to the counter.
	/// </summary>
	void OnApplicationPause(bool pauseStatus)
	{
		if (animatorObject.activeSelf) {
			if (pauseStatus) {
				if(isStart)
					startidletime = TimeStamper.FunUtility.ToInt(DateTime.Now);
			} else {
				if(isStart)
					CalculateIdleTime();
			}
		}
	}
	/// <summary>
	/// Advances the counter by the gap between the two FunUtility.ToInt readings, then restarts
	/// counting after delayTimer's short wait.
	/// </summary>
	void CalculateIdleTime() {
		endidletime = TimeStamper.FunUtility.ToInt (DateTime.Now) - startidletime;
		currentTime = timeCounter.CurrentTime + endidletime;
		timeCounter.CurrentTime = currentTime;
        StartCoroutine(delayTimer());
    }

    public void SetFirstWatchAdFTUE()
	{
		Singleton<Game>.Instance.showFirstWatchAd = true;
	}


    /// <summary>
    /// The action run when the info popup is closed; it is cleared at the start of each
    /// SetInfoPopUp.
    /// </summary>
    System.Action InfoCallback;
    /// <summary>
    /// Shows the info popup with either the close (X) button or the OK button, never both, plus an
    /// optional arrow.
    /// </summary>
    public void SetInfoPopUp(string content = "", bool showX = true, System.Action callback = null, bool showArrow = false)
	{
		InfoCallback = null;
		InfoObj.SetActive (true);
		OkInfo.SetActive (false);
		CloseInfo.SetActive (false);
		ArrowObj.SetActive (false);
		Infolabel.text = content;
		if (showArrow) {
			ArrowObj.SetActive(true);			
		}
		if (showX) {
			CloseInfo.SetActive (true);
		} else {
			OkInfo.SetActive(true);
		}
		
		if(callback!=null)
		InfoCallback = callback;
	}
	
	public void CloseInfoPopUp()
	{
		Singleton<Audio>.Instance.PlayTrack ("SFX/" + "Negative");
		// The stored callback is not cleared here, so it stays set until the next SetInfoPopUp.
		if (InfoCallback != null) {
			 InfoCallback();
		}
		InfoObj.SetActive (false);
		ArrowObj.SetActive (false);
	}
	    
	public void HomeHelp()
	{
		InfoObj.SetActive (false);
		ArrowObj.SetActive (false);
		Singleton<Game>.Instance.PlayHomeClip ();
		}
	
	/// <summary>
	/// First step of the help chain. A FirstHome value of 0 shows the welcome popup with an OK
	/// button that leads to OpenBuyBikes; any other value moves on to the second step. Both paths
	/// end the loading sequence by hiding the processing popup.
	/// </summary>
	private void CheckFirstHomeFTUE()
	{
		if (!SecurePrefs.HasKey ("FirstHome"))
			SecurePrefs.SetInt ("FirstHome", 0);
		
		int i = SecurePrefs.GetInt ("FirstHome");
		
		if(i == 0) {
			SecurePrefs.SetInt ("TrackSelectMysteryBoxDisabled", 1);
			taplabel.gameObject.SetActive(false);
			string s = TranslationKeys( "dylan_popup_1");
			
			if (string.IsNullOrEmpty(s))           
				s = "Welcome! I've given you 10,000 coins. Use it to buy a Rookie bike so you can start racing in IxraLia!";
			
			SetInfoPopUp(s, false, OpenBuyBikes);  
		} else {
			taplabel.gameObject.SetActive(true);
			CheckSecondHomeFTUE();
		}

		Singleton<Menu>.Instance.ShowProcessingPopup(false);
	}
    [SerializeField]RiderShopController ridershop;

    /// <summary>
    /// Needs the PopupChecker2 key to exist. When it equals 1 and SecondHome is 0, the
    /// friend-scores help shows once; otherwise the third step is checked. With PopupChecker2
    /// absent, nothing more is shown.
    /// </summary>
    private void CheckSecondHomeFTUE()
	{
		if (SecurePrefs.HasKey ("PopupChecker2")) {
			int _popupChecker2 = SecurePrefs.GetInt ("PopupChecker2");
			if (_popupChecker2 == 1) {				
				if (!SecurePrefs.HasKey ("SecondHome"))
					SecurePrefs.SetInt ("SecondHome", 0);
				
				int i = SecurePrefs.GetInt ("SecondHome");
				
				if(i == 0) {
					SecurePrefs.SetInt ("SecondHome", 1);
					string s2 = TranslationKeys( "dylan_popup_2");
					
					if (string.IsNullOrEmpty(s2))           
						s2 = "You and your friends\' live scores will appear on this screen. See if you can get the best score for the week! If you Find Friends via Facebook, any of your Facebook Friends who are also playing IxraLia will automatically show up in your leaderboard!";               
					
					SetInfoPopUp(s2, true);    
				} else {           
					CheckThirdHomeFTUE ();
				}
			} else {
				CheckThirdHomeFTUE();	
			}
		}
	}

	/// <summary>
	/// Shows the help-button tip once, with the arrow, and only when the ThirdHomeChecker key
	/// exists.
	/// </summary>
	private void CheckThirdHomeFTUE(){
		if (SecurePrefs.HasKey ("ThirdHomeChecker")) {
			if (!SecurePrefs.HasKey ("ThirdHome"))
				SecurePrefs.SetInt ("ThirdHome", 0);
			
			int i = SecurePrefs.GetInt ("ThirdHome");	
			
			if(i == 0) {
				SecurePrefs.SetInt ("ThirdHome", 1);  
				string s3 = TranslationKeys( "dylan_popup_3");
				
				if (string.IsNullOrEmpty(s3))           
					s3 = "If you're ever confused, just press this ? button on any screen to get more info and help on that screen.";
				
				SetInfoPopUp(s3, true, null, true);           
			}
		}
	}
    
	/// <summary>
	/// Opens bike purchase while closing the friends and main navigation panels.
	/// </summary>
	public void OpenBuyBikes()
    {
        Singleton<Menu>.Instance.TransitionKeys("OpenBuyBikes", TransitionState.In);
        Singleton<Menu>.Instance.TransitionKeys("OpenFriends", TransitionState.Out);
        Singleton<Menu>.Instance.TransitionKeys("MainNavBtn", TransitionState.Out);

        if(ridershop)
            ridershop.CheckEquippedBike();
	}

	private string TranslationKeys(string keys)
	{
		return Singleton<Game>.Instance.GetTranslatedText(keys);
	}
}
