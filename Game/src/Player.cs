/*
 * Holds the signed-in player's state as a singleton: currencies, race tickets, XP and level,
 * profile picture, bonus goals and daily questions. Most setters store the value and then raise a
 * static event with it, so UI code can subscribe without holding the instance. Server data comes
 * in through PopulateUserInfo (wrapped by PopulateUserInfoAtLoad, which also sets the XP curve
 * values) and PopulateRaceTicketInfo, and those setters fire their events as each field is
 * assigned. Setting a non-empty profile picture URL starts a cache lookup or web fetch, whose
 * callback stores the texture and raises updatePic. The GUID and the chosen bonus goal id are
 * persisted through SecurePrefs; LoadGeneratedGoal reads the goal id back and needs bonusGoalList
 * filled first.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Character info.
/// </summary>
public class Player : Singleton<Player> {


	public delegate void UpdateGUID(string guid);

	/// <summary>
	/// Raised after the GUID has been stored and written to SecurePrefs, with the new value.
	/// </summary>
	static public event UpdateGUID OnUpdateGUID = null;

	public int HomeScreenPreference = 1;


	/// <summary>
	/// Set by PopulateUserInfo from the "bl" key and then the "wl" key; when both keys are present,
	/// "wl" is applied last and decides the value.
	/// </summary>
	public bool BlackListed = false;

	/// <summary>
	/// Only ever set to true here, by PopulateUserInfo, when ProfilePicUrl is non-empty; nothing in
	/// this class sets it back to false.
	/// </summary>
	public bool SocialConnection = false;

	[SerializeField]
	private string guid;

	[SerializeField]
	private string accessToken;



	/// <summary>
	/// Updated only when the server dictionary has "race_count"; otherwise the previous value
	/// stays.
	/// </summary>
	public int RaceOrdinal;
	public List<QuestionTemplate> dailyQuestions = new List<QuestionTemplate>();
	public List<DailyReward> dailyRewardList = new List<DailyReward>();

	/// <summary>
	/// Starts as an empty BonusGoalList so that GenerateNewGoal can compare against its id before
	/// any goal has been chosen.
	/// </summary>
	public BonusGoalList generatedGoal = new BonusGoalList();
	public List<BonusGoalList> bonusGoalList = new List<BonusGoalList>();




	public delegate void UpdateAccessToken(string token);

	static public event UpdateAccessToken OnUpdateAccessToken = null;

	public string GUID {
		get { return guid; }
		// Persists the value before notifying, so listeners can rely on the stored value already
		// matching.
		set {
			guid = value;
			SecurePrefs.SetString("guid", guid);
			if (OnUpdateGUID != null) {
                OnUpdateGUID(guid);
            }
		}
	}

	public string AccessToken {
        get
        {
			return accessToken;
        }
		set
		{
			accessToken = value;
			// Writes the token into the "access_token" field of the "FriendChallengeLeaderboard"
			// endpoint, so later requests on that endpoint carry it; unlike GUID, nothing is
			// persisted.
			Singleton<Endpoints>.Instance.EditEndpointFieldValue("FriendChallengeLeaderboard", "access_token", accessToken);
			if (OnUpdateAccessToken != null)
			{
				OnUpdateAccessToken(accessToken);
			}
		}
	}

	public string Nonce { get; set; }

	

	public delegate void UpdateCoinsUI(int value);
	static public event UpdateCoinsUI updateCoinsUI = null;

	public int PlayerCoins {
		get { return playerCoins; }	
		// The event fires on every assignment, including an unchanged value; there is no range
		// check, so negative amounts are stored as given.
		set {
			playerCoins = value;
			if (updateCoinsUI != null) {
				updateCoinsUI (value);
			}
		}
	}

	public delegate void UpdateDiamondUI(int value);
	static public event UpdateDiamondUI updateDiamondUI = null;

	[SerializeField] private int playerCoins = 0;
	[SerializeField]
	private int playerDiamond=0;
	public int PlayerDiamond {
		get { return playerDiamond; }
		set {
			playerDiamond = value;
			if (updateDiamondUI != null) {
				updateDiamondUI (value);
			}
		}
	}

	public UILabel TEMPSTRING;

	#region RaceTicket
	public delegate void UpdateTicketsUI(int value);
	static public event UpdateTicketsUI updateTicketsUI = null;

	[SerializeField]
	private int raceTickets=0;
	[SerializeField]
	private int raceTicketsTotal=0;


	public int PlayerRaceTickets
    {
		get { return raceTickets; }
		set
        {
			raceTickets = value;
			if (updateTicketsUI != null)
			{
				updateTicketsUI(raceTickets);
			}
		}
    }

	/// <summary>
	/// Unlike PlayerRaceTickets, setting the total raises no event.
	/// </summary>
	public int PlayerRaceTicketsTotal
    {
        get { return raceTicketsTotal; }
        set
        {
            raceTicketsTotal = value;
        }
    }
	#endregion

	#region RaceTicketTimer
	public RaceTicketTimer raceTicketTimerValues;
	public delegate void UpdateRaceTicketTimer(RaceTicketTimer raceTicketTimer);
	static public event UpdateRaceTicketTimer updateRaceTicketTimer = null;

	[SerializeField]
	public void PlayerUpdateRaceTicketTimer(RaceTicketTimer raceTicketTimer)
	{
        if (updateRaceTicketTimer != null)
        {
			updateRaceTicketTimer(raceTicketTimer);
        }
    }
	#endregion


	/// <summary>
	/// Backing store for Id, Username, XP, level, trophies and the picture URL; it must be assigned
	/// before any of those properties is read or set.
	/// </summary>
	public PlayerInfo UserInfo;

	public delegate void UpdateUserId(int id);
	static public event UpdateUserId updateUserId = null;

	public int Id {
		get { return UserInfo.id; }
		set {
			UserInfo.id = value;
			if (updateUserId != null) {
				updateUserId (value);
			}
		}
	}

	public string Username {
		get { return UserInfo.username; }
		set { UserInfo.username = value; }
	}

	public string Secret {
		get { return UserInfo.secret; }
		set { UserInfo.secret = value; }
	}

	public int Rank {
		get { return UserInfo.rank; }
		set { UserInfo.rank = value; }
	}

	public int Division {
		get { return UserInfo.division; }
		set { UserInfo.division = value; }
	}

	public int IAP {
		get { return UserInfo.iap; }
		set { UserInfo.iap = value; }
	}

	public ulong Score {
		get { return UserInfo.score; }
		set { UserInfo.score = value; }
	}

	public ulong UserXp
	{
		get { return UserInfo.xp; }
		set { UserInfo.xp = value; }
	}

	public ulong UserNextXp
	{
		get { return UserInfo.nextXp; }
		set { UserInfo.nextXp = value; }
	}

	public ulong UserBaseXp
	{
		get { return UserInfo.baseXp; }
		set { UserInfo.baseXp = value; }
	}

	public float UserXpMultiplier
	{
		get { return UserInfo.multiplier; }
		set { UserInfo.multiplier = value; }
	}

	[System.Serializable]
	public class PostRaceResultContainer {
		public ulong OldXp;
		public ulong OldNextXp;
		public int OldLevel;
	}

	public PostRaceResultContainer PostRaceResult;

	#region Profile Picture

	public delegate void UpdateProfilePic (Texture playerPx);
	static public event UpdateProfilePic updatePic = null;

	public string ProfilePicUrl {
		get { return UserInfo.profilePic; }
		// A null or empty URL is stored but no load starts, so the previous texture stays in
		// place.
		set {
			UserInfo.profilePic = value;
			if (!string.IsNullOrEmpty(UserInfo.profilePic)) {
				UpdatePic(UserInfo.profilePic);
			}
        }
	}

	[SerializeField]
	Texture profilePicTexture = new Texture ();

	/// <summary>
	/// When the texture is null it starts a reload from UserInfo.profilePic, but still returns the
	/// current value right away, because a web fetch finishes later in its callback.
	/// </summary>
	public Texture ProfilePix { 
		get {
			if (profilePicTexture == null) {
				UpdatePic(UserInfo.profilePic);
			}
			return profilePicTexture;
		}
	}

	/// <summary>
	/// On a cache hit the texture is set and updatePic is raised before returning. On a miss it
	/// issues a non-SSL GET for ProfilePictureCache.FullURL(url); on success the texture is cached
	/// and the event is raised, while on an error or null result nothing changes and no event
	/// fires.
	/// </summary>
	void UpdatePic (string url) {
		
		object cached = ProfilePictureCache.RetrieveFromCache(url);
		
		if (cached != null) {
			profilePicTexture = (cached as Texture);
			
			if (updatePic != null) {
				updatePic(profilePicTexture);
			}
			
		}
		else {
			WwwHandler.GetNonSslRequest<Texture2D> (ProfilePictureCache.FullURL (url), (obj, isError) => {
				if ((!isError) && (obj != null)) {
					// Cached under the short url rather than the full URL, which matches the key
					// that RetrieveFromCache(url) looks up.
					ProfilePictureCache.AddToCache(url, obj);
					profilePicTexture = (obj as Texture);
					
					if (updatePic != null) {
						updatePic(profilePicTexture);
					}
				}
			});
		}
	}
		#endregion

	#region User Level

	public delegate void UpdateLevelUI(int value);
	static public event UpdateLevelUI updateLevelUI = null;

	public int UserLevel
    {
        get { return UserInfo.level; }
        set
        {
			UserInfo.level = value;
			if (updateLevelUI != null) {
				updateLevelUI (value);
			}
		}
	}

	#endregion User Level

	#region Trophies

	public Trophies PlayerTrophies
	{
		get { return UserInfo.trophies; }
		set { UserInfo.trophies = value; }
	}

	#endregion Trophies
	#region Bonus Goals

	public void LoadGeneratedGoal(){

		// Find returns null when no goal in the list has the persisted id, for example on first
		// run or after the list changed.
		generatedGoal = bonusGoalList.Find(o => o.id == SecurePrefs.GetInt("GeneratedGoal"));

		if(generatedGoal == null){
			// Reset before drawing, because GenerateNewGoal reads generatedGoal.id.
			generatedGoal = new BonusGoalList();
			GenerateNewGoal();
		}


	}
	/// <summary>
	/// Draws a random goal and, when more than one goal exists, redraws until its id differs from
	/// the current one, then persists the
	/// id under "GeneratedGoal". Expects bonusGoalList to be non-empty, since Random.Range(0, 0)
	/// yields index 0 and the indexer then throws.
	/// </summary>
	public void GenerateNewGoal(){
		BonusGoalList temp = bonusGoalList[Random.Range(0, bonusGoalList.Count)];
		// Example: with goal ids 3 and 5 and current id 3, drawing 3 recurses and drawing 5 is
		// stored; with a single goal the check is skipped and that goal is kept.
		if(temp.id == generatedGoal.id && bonusGoalList.Count > 1){
			
			GenerateNewGoal();
		}else{
			
			generatedGoal = temp;
			SecurePrefs.SetInt("GeneratedGoal",generatedGoal.id);
		}
		
	}

	#endregion Bonus Goals

	#region Daily Questions

	public QuestionTemplate GetDailyQuestion(){
        // Random.Range with ints excludes the upper bound, so a count of 4 gives an index from 0
        // to 3; the same question can come up on consecutive calls.
        return dailyQuestions[Random.Range(0, dailyQuestions.Count)];
    }

	#endregion Daily Questions

	public DailyReward dailyReward;

	/// <summary>
	/// Replaced, not merged, on each PopulateUserInfo call.
	/// </summary>
	public Dictionary<string, object> storedPlayerDict = new Dictionary<string, object>();
	/// <summary>
	/// When non-empty, it is passed to the HelpShift login instead of UserInfo.email.
	/// </summary>
	public string FBEmail = string.Empty;
	/// <summary>
	/// The keys id, username, profile_picture, coins, diamonds, xpPoints and level are read by
	/// indexer, so a missing one throws KeyNotFoundException; the remaining keys are checked first
	/// and skipped when absent.
	/// </summary>
	public void PopulateUserInfo(Dictionary<string,object> dict) {
		
		Id = System.Convert.ToInt32 (dict["id"]);
		Username = dict["username"].ToString();
		// The URL is only overwritten when the server value is non-empty, so an empty value keeps
		// the earlier URL.
		if(!string.IsNullOrEmpty(dict["profile_picture"].ToString()) || dict["profile_picture"].ToString() != string.Empty){
			ProfilePicUrl = dict["profile_picture"].ToString();
		}
		if(ProfilePicUrl != string.Empty)
		{
			SocialConnection = true;
		}
		PlayerCoins = System.Convert.ToInt32 (dict["coins"]);
		PlayerDiamond = System.Convert.ToInt32(dict["diamonds"]);
		UserXp = System.Convert.ToUInt64 (dict["xpPoints"]);
		// Clamps to at least 1: "0" or "-2" give 1, and "7" gives 7.
		UserLevel = int.Parse(dict["level"].ToString()) > 1 ? int.Parse(dict["level"].ToString()) : 1;
		if (dict.ContainsKey("login_count")) {
            Singleton<Game>.Instance.SessionOrdinal = System.Convert.ToInt32(dict["login_count"]);
        }

		if (dict.ContainsKey("race_count") ) {
			RaceOrdinal = System.Convert.ToInt32(dict["race_count"]);
        }

		if(dict.ContainsKey("bl"))
        {
			// "bl" of 1 gives true, and any other number gives false.
			BlackListed = System.Convert.ToInt32(dict["bl"]) == 1 ? true : false;
        }

		if (dict.ContainsKey("wl"))
		{
			// Inverted: "wl" of 1 gives false, and any other number gives true.
			BlackListed = System.Convert.ToInt32(dict["wl"]) == 1 ? false : true;
		}
		// The rank is not in this dictionary, so it is reset to -1 on every population.
		Rank = -1;
		storedPlayerDict = dict;
		HelpShift.Manager.onAddPropertiesDictionary(dict);
		// Id + "" turns the numeric id into a string for the login call.
		HelpShift.Manager.Login(Singleton<Player>.Instance.Id + "", Singleton<Player>.Instance.Username, FBEmail != string.Empty ? FBEmail: Singleton<Player>.Instance.UserInfo.email);
	}

	public void PopulateUserInfoAtLoad(Dictionary<string,object> dict){
		PopulateUserInfo(dict);
		// These XP curve values are assigned before CalculatePrevNextXp runs for the newly set
		// level.
		UserBaseXp = 1000000;
		UserXpMultiplier = 1.2f;
		UserNextXp = Singleton<Game>.Instance.CalculatePrevNextXp(Player.Instance.UserLevel, false);
	}


	/// <summary>
	/// The keys current_tickets, last_updated, server_datetime and next_regen_at are required. When
	/// "is_enabled" is absent, rt.isEnable keeps whatever default RaceTicketTimer gives it.
	/// </summary>
	public void PopulateRaceTicketInfo(Dictionary<string, object> dict)
    {
		RaceTicketTimer rt = new RaceTicketTimer();
		rt.raceTicket = int.Parse(dict["current_tickets"].ToString());
		rt.lastUpdateDate = dict["last_updated"].ToString();
		rt.currentDate = dict["server_datetime"].ToString();
		rt.nextUpdateDate = dict["next_regen_at"].ToString();
        if (dict.ContainsKey("is_enabled"))
        {
			rt.isEnable = int.Parse(dict["is_enabled"].ToString()) == 1 ? true : false;
        }
        

		// raceTicketTimerValues must already be assigned; the current date and ticket count are
		// copied on every call.
		raceTicketTimerValues.currentDate = rt.currentDate;
		raceTicketTimerValues.raceTicket = rt.raceTicket;
		// The dates and enabled flag are copied, and listeners notified, only while
		// Game.isUsedServerCurrentTime is set. Clearing it afterward means later calls refresh
		// only the count and current date until it is set again.
		if (Singleton<Game>.Instance.isUsedServerCurrentTime)
        {
			raceTicketTimerValues.lastUpdateDate = rt.lastUpdateDate;
			raceTicketTimerValues.nextUpdateDate = rt.nextUpdateDate;
			raceTicketTimerValues.isEnable = rt.isEnable;
			PlayerUpdateRaceTicketTimer(rt);
            Singleton<Game>.Instance.isUsedServerCurrentTime = false;

        }
        
		// Set last, so updateTicketsUI fires after the timer values have been updated.
		PlayerRaceTickets = rt.raceTicket;
	}
}
