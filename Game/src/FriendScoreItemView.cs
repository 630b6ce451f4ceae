/*
 * Renders one row of a friend or division leaderboard, or turns the row into a social action
 * button. Both data overloads of SetDetails funnel into the full SetDetails. That method stores
 * the row's id, name, rank, score, URLs and invite flag in fields. localizationUpdated and OnClick
 * later read those fields back. SetSocialOnly hides the player parts and styles the row by
 * socialId. While the object is enabled, localizationUpdated listens for language changes and
 * redraws the row from the stored state. OnClick branches on socialId. A value of -1 fetches a
 * score card, 1 and 4 send Facebook app requests, and 5 invokes the callback registered through
 * setCallback.
 */
using UnityEngine;
using Facebook.Unity;


public class FriendScoreItemView : MonoBehaviour {

	[SerializeField]
	private UILabel username;
	
	[SerializeField]
	private UILabel score;

	[SerializeField]
	private UILabel upgradeRatio;

	[SerializeField]
	private UILabel rankLabel;
	
	[SerializeField]
	public UISprite rankLayout;
	[SerializeField]
	public UISprite BGSprite;
	
	[SerializeField]
	private GameObject inviteButton;

	[SerializeField]
	private GameObject bikeImage;

	[SerializeField]
	private GameObject rankObj;

	[SerializeField]
	private UITexture bikeTexture;
	[SerializeField]
	private UITexture avatarTexture;

	private string profileurl;

	/// <summary>
	/// SetDetails never assigns these. OnClick's success callback reads whichever one has a
	/// non-empty name, so the code that builds the row must fill them.
	/// </summary>
	public RankList rankListItem;
	public DivisionListEntry divisionEntry;

	[SerializeField]
	private Color[] rankColor;

	[SerializeField]	
	private Color playerBGColor;

	[SerializeField]
	private string playersname;

	[SerializeField]
	private string ID;

	[SerializeField]
	private int ranknumber;

	[SerializeField]
	private int scorenumber;

	
	[SerializeField]
	private GameObject socialObj;

	[SerializeField]
	private UISprite socialIconSprite;

	[SerializeField]
	private UISprite socialBgColor;

	[SerializeField]
	private UILabel socialLabel;

	[SerializeField]
	private Color[] socialColor;

	[SerializeField]
	private GameObject sidebar;

	/// <summary>
	/// -1 marks a normal player row. The values 1 to 5 select the social button variants in
	/// SetSocialOnly and OnClick.
	/// </summary>
	[SerializeField]
	private int socialId;

	[SerializeField]
	private Texture alphaMask;


	[SerializeField]
	private string avatarUrl;

	[SerializeField]
	private string bikeImageUrl;

	private bool isInvite;

	private System.Action<object> Callback;

	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void SetDetails(RankList rankList) {
		upgradeRatio.gameObject.SetActive (false);
		// Formats values such as "3/10"; the label holding the text is left hidden.
		upgradeRatio.text = rankList.upgradesCount + "/" + rankList.upgradesTotal;
		SetDetails(rankList.userId.ToString(), rankList.name, rankList.score, rankList.profilePic, rankList.bikeImage, rankList.rank, false);
	}

	public void SetDetails(DivisionListEntry rankList) {
		upgradeRatio.gameObject.SetActive (true);
		upgradeRatio.gameObject.SetActive (false);
		// The cast truncates any fraction of globalScore. Passing isDivisionEntry = true makes
		// rank read as a change, and inviteType = -1 keeps the row a player row.
		SetDetails(rankList.userId.ToString(), rankList.userName, (int)rankList.globalScore, rankList.profilePicture, rankList.bikeImage, rankList.rank, false, -1, true);
	}

	public void SetDetails(string id, string name, int points, string avatarurl, string bikeImageUrl, int rank, bool isInvite = false, int inviteType = -1, bool isDivisionEntry = false) 
	{

		// The default of -1 routes OnClick to the score card path.
		socialId = inviteType;

		socialObj.SetActive(false);
		rankObj.SetActive(true);
		// These fields are what localizationUpdated uses to rebuild the row.
		this.isInvite = isInvite;
		this.avatarUrl = avatarurl;
		this.bikeImageUrl = bikeImageUrl;
		ID = id;
		playersname = name;
		ranknumber = rank;
		scorenumber = points;

		SetUsernameUI(name);
		
		ScoreTextContent(isDivisionEntry);
		
		// Compares the row's id string with the local player's id string and highlights the match.
		if(ID == Singleton<Player>.Instance.Id.ToString()) {
			BGSprite.spriteName = "bar-light-gray";
			BGSprite.color = playerBGColor;
		}
		
		rankLabel.text = rank.ToString();		
		// In normal lists a rank of 1 to 3 picks the sprite named 11 + rank, so rank 2 gives "13".
		// Higher ranks use "11", and a rank of -1 hides the badge.
		if (!isDivisionEntry) {
			if (rank == -1) {
				rankObj.SetActive(false);
			}
			rankLayout.color = Color.white;
			
			if(rank > 3) {
				rankLayout.spriteName = "11";
			} else {
				rankLayout.spriteName = (11+rank).ToString ();
			}
		} else {
			// In division rows rank is a change: 5 shows "+5", -2 shows "-2", and 0 hides the
			// badge sprite.
			if (rank > 0) {
				rankLabel.text =  "+"+rankLabel.text;
			}
			rankLayout.color = Color.white;
			rankLayout.spriteName = "11";
			
			if (rank == 0) {
				rankLayout.gameObject.SetActive (false);
			}
		}
		
		inviteButton.SetActive( isInvite );
		bikeTexture.gameObject.SetActive( !isInvite );
		// An empty URL leaves whatever texture bikeTexture already had.
		if(!string.IsNullOrEmpty(bikeImageUrl))
		{
			bikeTexture.mainTexture = Singleton<Images>.Instance.GetTexture2("BikesAndRiders/Thumbs", bikeImageUrl);
			bikeTexture.MakePixelPerfect();
		}
		
		Singleton<Game>.Instance.LoadProfilePicture (avatarTexture, avatarUrl, PlayerStats.defaultPic);
	}
	
	private void OnEnable () {
		// The add and the remove are paired. The removal works because delegate equality compares
		// the target and the method, not the delegate instance.
		Game.localizationUpdated += new Game.LocalizationUpdated (localizationUpdated);
	}
	
	private void OnDisable () {
		Game.localizationUpdated -= new Game.LocalizationUpdated (localizationUpdated);
	}
	
	private void localizationUpdated () {

		// Rank -1 rows are rebuilt completely, without the division flag. Social rows are
		// restyled, and other rows only retranslate the score text.
		if (ranknumber == -1) {
			SetDetails(ID, playersname, scorenumber, avatarUrl, bikeImageUrl, ranknumber, isInvite, socialId);
		} else if (socialId != -1) {
			SetSocialOnly(socialId);
		} else {
			ScoreTextContent();
		}
	}

	private void ScoreTextContent(bool isDivisionItem = false) {
		// "n0" adds group separators from the current culture, so 12345 becomes "12,345" in en-US.
		// Zero or a negative score becomes the translated not-raced label.
		string ss = scorenumber.ToString ("n0");
		if(scorenumber <= 0) {
			ss = Singleton<Game>.Instance.TranslateString("not_raced_label");;
		}
		
		if(ranknumber == -1 && !isDivisionItem) {
			ss = string.Empty;
		}
		
		score.text = ss;
	}

	public void SetSocialOnly(int socialId) {
		this.socialId = socialId;
		socialObj.SetActive(true);
		rankObj.SetActive(false);
		username.gameObject.SetActive(false);
		score.gameObject.SetActive(false);
		upgradeRatio.gameObject.SetActive(false);
		
		inviteButton.SetActive(false);
		bikeImage.SetActive(false);
		sidebar.SetActive(false);
		
		// socialColor needs at least three entries, and ids 1 and 4 share the first colour. An id
		// outside 1 to 5 still hides the player parts but leaves the social visuals as they were.
		if(socialId == 1) {
			socialBgColor.color = socialColor[0];
			socialIconSprite.spriteName = "icon-f";
			socialLabel.text = Singleton<Game>.Instance.TranslateString("find_friends_facebook_button");
		}
		
		if(socialId == 2) {
			socialBgColor.color = socialColor[1];
			socialIconSprite.spriteName = "icon-twitterbird";
			socialLabel.text = Singleton<Game>.Instance.TranslateString("find_friends_twitter_button");
		}
		
		if(socialId == 3) {		
			socialBgColor.color = socialColor[2];
			
			socialIconSprite.spriteName = "icon-contacts";
			socialLabel.text = Singleton<Game>.Instance.TranslateString("find_friends_contacts_button");
		}
		
		if(socialId == 4) {
			socialBgColor.color = socialColor[0];
			socialIconSprite.spriteName = "icon-f";
			socialLabel.text = Singleton<Game>.Instance.TranslateString("search_facebook_friends_label");
		}
		
		if(socialId == 5) {
			socialBgColor.color = Color.white;
			// Only id 5 changes the background sprite, and no other branch changes it back.
			socialBgColor.spriteName = "btn-skyblue";
			
			socialIconSprite.spriteName = "ico-addfriend";
			socialLabel.text = Singleton<Game>.Instance.TranslateString("add_friend_manual_button");
		}
		socialIconSprite.MakePixelPerfect();
	}
	
	private void SetUsernameUI(string name) {
	  	
		// Longer names are cut to 12 characters plus "...". A 15-character name therefore shows as
		// 15 characters: 12 kept and 3 dots.
		if(name.Length > 12) {
			name = name.Substring(0, 12) + "...";
		}
		
		username.text = string.Format("{0}", name);
	}

	private void OnClick() {
		if(socialId == -1) {
			// Convert.ToInt32 throws FormatException when ID is not numeric text.
			RankList foundRank = Singleton<SocialFeats>.Instance.rankList.Find(o => o.userId == System.Convert.ToInt32(ID));

			System.Action showingbikeItems = ()=>
			{
				Singleton<Menu>.Instance.ShowProcessingPopup(true);
				
				// The processing popup is hidden in both the success and the failure callback.
				// Success fills the score card from the friend data and then opens it.
				Singleton<Endpoints>.Instance.RanksScoreCard(System.Convert.ToInt32(ID), 0,"default",()=>{
					if(!string.IsNullOrEmpty(rankListItem.name)) {
						Singleton<SocialFeats>.Instance.RankedFriendInfo.UpdateWithRankList(rankListItem);
					} else if (!string.IsNullOrEmpty(divisionEntry.userName)) {
						Singleton<SocialFeats>.Instance.RankedFriendInfo.UpdateWithDivision(divisionEntry);
					}
					Singleton<SocialFeats>.Instance.ScoreCardInfo.UpdateGeneralInfo(Singleton<SocialFeats>.Instance.RankedFriendInfo);
					
					Singleton<SocialFeats>.Instance.ScoreCardInfo.titleDesc=Singleton<Game>.Instance.TranslateString("scorecard_division")+" "+Singleton<SocialFeats>.Instance.ScoreCardInfo.division;
					Singleton<SocialFeats>.Instance.ScoreCardInfo.scoreCardType 			  =ScoreCard.ScoreCardType.Division;
					Singleton<Menu>.Instance.TransitionKeys("OpenScoreCard", TransitionState.In, null);
					
					Singleton<Menu>.Instance.ShowProcessingPopup(false);
				}
				,()=>
				{
					Singleton<Menu>.Instance.ShowProcessingPopup(false);
				});

			};

			showingbikeItems();
		}
		
		if(socialId == 1) {
			// With an ID, this sends a Facebook app request to that user. Without one, it connects
			// to Facebook, flags the friends ranking as stale and goes back to the home page.
			if(!string.IsNullOrEmpty(ID))
			{
				Singleton<Menu>.Instance.ShowProcessingPopup(true);
				string[] suggestfriend=(string.IsNullOrEmpty(ID))?null:new string[]{ID};
				FB.AppRequest(message:"Play IxraLia Now!",to:suggestfriend);
				Singleton<Menu>.Instance.ShowProcessingPopup(false);
			}
			else
			{
				Singleton<SocialFeats>.Instance.ConnectToFacebook(()=>
				{
					Singleton<Game>.Instance.FriendsRankingInvalidated = true;
					Singleton<Menu>.Instance.TransitionKeys("HomePage", TransitionState.In);
				});
			}
		}
		
		if(socialId == 4) {
			Singleton<Menu>.Instance.ShowProcessingPopup(true);
			// This request names no recipients.
			FB.AppRequest(message:"Play IxraLia Now!");
			Singleton<Menu>.Instance.ShowProcessingPopup(false);
		}
		
		if(socialId == 5) {
			// Passes null as the argument; nothing happens when no callback is registered.
			if(Callback != null)
				Callback(null);
		}
	}

	public void setCallback(System.Action<object> callback = null)
	{
		// Calling it with no argument clears the callback.
		this.Callback = callback;
	}

}
