/*
 * Holds game-wide configuration and session state in a singleton that survives scene loads, and
 * provides localization, circuit lookups, XP level arithmetic and race-ticket spending. Awake sets
 * the SecurePrefs keys, the audio mute state and the first scene; Start chooses a welcome tip,
 * seeds first-run flags and parses the circuit JSON. Server configuration arrives through
 * PopulateConfigAtLoad, and PopulateCoinAwards later turns the chosen pipe-separated string into
 * coinAward. Language setup runs from InitialLanguage through the LanguageID setter into
 * LoadLanguage, which fills the translatedTexts that GetTranslatedText and TranslateString read,
 * and then raises localizationUpdated. ProceedRace checks tickets with canBuy, reports the new
 * count to the server, updates the refill timer and lets StartPlayRace pick SceneName.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Linq;

public class Game : Singleton<Game>
{
	// Config Properties
	public string buildVersion = string.Empty;
	public string SceneName;
	public int raceTicketRefillPrice = 2000;
	/// <summary>
	/// Has 24 slots that PopulateCoinAwards overwrites by position from one of the three pipe
	/// strings below. Any slot the string does not reach keeps its value from here.
	/// </summary>
	public int[] coinAward = new int[24] { 120, 110, 103, 97, 90, 85, 81, 76, 72, 67, 63, 60, 58, 56, 53, 50, 48, 46, 45, 44, 43, 42, 41, 40 };
	/// <summary>
	/// These defaults are replaced when the server config supplies "car", "cat" and "cap"
	/// respectively.
	/// </summary>
	string coinAwardStringRookie = "100|90|79|70|61|56|50|45|42|38|36|34|33|32|31|30|29|28|27|26|25|24|23|22";
	string coinAwardStringTeam = "100|90|79|70|61|56|50|45|42|38|36|34|33|32|31|30|29|28|27|26|25|24|23|22";
	string coinAwardStringPro = "100|90|79|70|61|56|50|45|42|38|36|34|33|32|31|30|29|28|27|26|25|24|23|22";
	public int scoreCardUnlocked = 0;
	/// <summary>
	/// Returned through the out parameter of GetUnlockScoreCardPrice, while scoreCardCurrency is
	/// that method's return value. Both can be replaced by PopulateConfigAtLoad.
	/// </summary>
	int scoreCardPrice = 100;
	int scoreCardCurrency = 2;

	public int bikeSale = 0;
	public int enableTribul = 0;

	// Tournament / Challenges
	public TournamentObject TournamentReference;
	public string RaceID;
	// The score of the player's last race, as PostGameController sent it.
	public int LastRaceScore;

	// DQ/Login Bonus
	public int SessionOrdinal;

	public int alwaysVisibleIAPThreshold = 1000;

	// Languages
	[SerializeField] private string selectedLang;

    [SerializeField] private string mCountryCode;
    static public event UpdateCountryCode updateCountryCode;
    public string countryCode
    {
        get
        {
            return mCountryCode;
        }
        set
        {
            // Null or empty codes are normalised to "ALL", so listeners and readers never see an
            // empty code from this setter. The event fires on every set, even when the value does
            // not change.
            if (string.IsNullOrEmpty(value))
                mCountryCode = "ALL";
            else
                mCountryCode = value;
            if (updateCountryCode != null)
                updateCountryCode(mCountryCode);
        }
    }
    
    /// <summary>
    /// Comma-separated translation keys for tips. WelcomeTip resets it and splits it, and Randomtip
    /// and GetTip split it again on each read.
    /// </summary>
    string tipkey = "RPD_1,RPD_2,RPD_3,RPD_4";
    public List<string> LoadingTips = new List<string>();
    public Dictionary<string, object> translatedTexts = new Dictionary<string, object>();
    /// <summary>
    /// Index of the tip WelcomeTip chose, so GetTip can return the same one later. It stays -1
    /// until WelcomeTip runs, and Start calls WelcomeTip first.
    /// </summary>
    int tipValue = -1;
    [SerializeField] int langId = -1;

    public List<languagecode> LanguageCodeList = new List<languagecode>();
    public List<circuitproperties> Circuit = new List<circuitproperties>();
    public List<boosterIcon> BoosterIcons = new List<boosterIcon>();
    public List<sponsorCollect> SponsorCollectProperties = new List<sponsorCollect>();

    [Serializable]
    public class languagecode
    {
        public string language;
        public int id;
        public string code;
    }

    [Serializable]
	public class circuitproperties{
		public string name;
		public int id;
		public string imageUrl;
		public string shortName;
		public string countryCode;
		public string countryName;
		public string countryImageUrl;
        public String trackName;
        public String trackSubName;
        public String flagName;
	}

    [Serializable]
    public class boosterIcon
    {
        public string spriteName;
        public int id;
        public int sortOrder;
    }

    [Serializable]
    public class sponsorCollect
    {
        public int amount;
        public string currencyId;
        public string currencyName;
        public string preBaseAmount;
        public string postBaseAmount;
    }

	[Serializable]
	public class userChallengeInfo
	{
		public int challengeId;
		public string username;
		public int score;
		public int circuitId;
		public string circuitName;
		public string state;
		public int challengerUserId; 
	}

	[Serializable]
	public class fwcReawardInfo
	{
		public string name;
		public string email;
		public string address;
		public string receipt;
		public string type;
		public string messageId;
	}
	public userChallengeInfo UserChallengeInfo;
	public fwcReawardInfo FWCRewardInfo;
	public fwcReawardInfo TournamentRewardInfo;
	public bool isExistingChallenge = false;
	public bool isHourlyRewarded = false;

	public bool isHelpshifted = false;
    public bool isHelpshiftReady = false;

	public bool isServerTimerConvert = false;
	public bool isUpdateTickets = false;

	public float RaceTicketMaxTime = 3600;
	public bool isUsedServerCurrentTime = true;
	[SerializeField] int m_circuitId = 0;

	public bool isPlayingAds = false;
	public bool isOnPostRaceSFX = false;
	public bool isRTAdWatch = false;
	/// <summary>
	/// Plain wrapper around _showFirstWatchAd with no side effects.
	/// </summary>
	public bool showFirstWatchAd
	{
		get 
		{
			return _showFirstWatchAd;
		}
		set
		{
			_showFirstWatchAd = value;
		}
	}
	bool _showFirstWatchAd = false;

	static public event TournamentCheck tournamentCheck;
	public bool isTournament
	{
		get
		{
			return _isTournament;
		}
		set
		{
			// Listeners on tournamentCheck are told on every assignment, including ones that
			// repeat the current value.
			_isTournament = value;
			if (tournamentCheck != null)
				tournamentCheck(value);
		}
	}
	[SerializeField] bool _isTournament = false;
	public bool isMainLeaderboard = false;

	static public event InitializeCheck initializeCheck;
    public bool hasInitialized
	{
		get
		{
			return _hasInitialized;
		}
		set
		{
			// initializeCheck fires on every assignment. ChangeLanguage reads this flag to decide
			// whether the server also needs the language change.
			_hasInitialized = value;
			if (initializeCheck != null)
				initializeCheck(value);
		}
	}
    [SerializeField] bool _hasInitialized = false;
    [SerializeField] bool _isfirsttip = false;
    public bool isFirstTip
    {
        get
        {
            return _isfirsttip;
        }
        set
        {
            // The flag is written straight to SecurePrefs as 1 or 0, so it persists across
            // sessions. Start reads it back into this property.
            _isfirsttip = value;
            if (_isfirsttip)
                SecurePrefs.SetInt("FirstTip", (int)1);
            else
                SecurePrefs.SetInt("FirstTip", (int)0);
        }
    }

    [SerializeField] bool friendsRankingInvalidated = true;
    public bool FriendsRankingInvalidated
    {
        get
        {
            return friendsRankingInvalidated;
        }
        set
        {
            friendsRankingInvalidated = value;
        }
    }

    public int NumberOfFriends = 0;
    [SerializeField] bool friendInfoInvalidated = false;
    public bool FriendInfoInvalidated {
        get
        {
            return friendInfoInvalidated;
        }
        set
        {
            friendInfoInvalidated = value;
        }
    }

    public bool storedOpened = false;
    
    void Awake()
    {
            // The ticket total is fixed at 5 here. The clamps in DeductRaceTicket and ProceedRace
            // use that same ceiling.
            Singleton<Player>.Instance.PlayerRaceTicketsTotal = 5;
            DontDestroyOnLoad(this);

            // SecurePrefs needs its keys before any read or write. Awake runs before Start, where
            // the first SecurePrefs calls in this class are made.
            SecurePrefs.keys = new string[5]
            {
                "KEY_PLACEHOLDER_1",
                "KEY_PLACEHOLDER_2",
                "KEY_PLACEHOLDER_3",
                "KEY_PLACEHOLDER_4",
                "KEY_PLACEHOLDER_5"
            };

            // Mute settings are kept in PlayerPrefs rather than SecurePrefs, and an absent value
            // (0) means unmuted.
            Singleton<Audio>.Instance.MuteAllBgm(((PlayerPrefs.GetInt("MuteBgm", 0) == 1) ? true : false));
            Singleton<Audio>.Instance.MuteAllSfx(((PlayerPrefs.GetInt("MuteSfx", 0) == 1) ? true : false));
            // A launch that lands in the Loader scene moves on to Start. DontDestroyOnLoad above
            // keeps this object alive across that load.
            if (SceneManager.GetActiveScene().name == "Loader")
                SceneManager.LoadScene("Start");			
    }
	
	void Start()
	{
        // The returned text is discarded here. The call only fixes tipValue for later GetTip
        // reads, and because no language has been loaded yet, the translation lookup may be empty.
        WelcomeTip();
        if (!SecurePrefs.HasKey("FirstTip"))
        {
            SecurePrefs.SetInt("FirstTip", 0);
        }
        // A fresh install gets FirstLanguage 0, which makes the first LanguageID assignment use
        // the device language instead of the value passed in.
        if (!SecurePrefs.HasKey("FirstLanguage"))
        {
            SecurePrefs.SetInt("FirstLanguage", 0);
        }
        int getTip = SecurePrefs.GetInt("FirstTip");
        // Routing the stored value through the isFirstTip setter writes the same value back to
        // SecurePrefs.
        if (SecurePrefs.GetInt("FirstTip") == 1)
        {
            isFirstTip = true;
        }
        else
        {
            isFirstTip = false;
        }
        if (SecurePrefs.GetInt("Rated") == 1)
        {

            int rated = SecurePrefs.GetInt("Rated",0);
        }
        // Parses JSONCircuit into Circuit so the lookup methods below work from the first frame.
        ShowCircuit();
	}

    /// <summary>
    /// Copies only the keys that are present, and anything missing keeps its current value. Numeric
    /// entries go through Convert.ToInt32, which throws if the value cannot be converted.
    /// </summary>
    public void PopulateConfigAtLoad(Dictionary<string, object> dict)
    {
        if (dict.ContainsKey("car"))
            coinAwardStringRookie = dict["car"].ToString();

        if (dict.ContainsKey("cat"))
            coinAwardStringTeam = dict["cat"].ToString();

        if (dict.ContainsKey("cap"))
            coinAwardStringPro = dict["cap"].ToString();

        if (dict.ContainsKey("scoreCardUnlocked"))
            scoreCardUnlocked = System.Convert.ToInt32(dict["scoreCardUnlocked"]);

        if (dict.ContainsKey("scoreCardPrice"))
            scoreCardPrice = System.Convert.ToInt32(dict["scoreCardPrice"]);

        if (dict.ContainsKey("scoreCardCurrency"))
            scoreCardCurrency = System.Convert.ToInt32(dict["scoreCardCurrency"]);

        if (dict.ContainsKey("bikeSale"))
            bikeSale = System.Convert.ToInt32(dict["bikeSale"]);

		if(dict.ContainsKey("enableTribul"))
			enableTribul = System.Convert.ToInt32(dict["enableTribul"]);

        if (dict.ContainsKey("cdnUrl"))
            GetTextureUtils.SetCdnUrl(dict["cdnUrl"].ToString());
        
        if (dict.ContainsKey("tournamentIAPThreshold"))
            alwaysVisibleIAPThreshold = System.Convert.ToInt32(dict["tournamentIAPThreshold"]);     
    }

   
    /// <summary>
    /// Chooses the string by the equipped bike's category: "Team" uses the team string, "Pro Team"
    /// the pro string, and every other category the rookie string. For example, "100|90|79" sets
    /// coinAward[0]=100, [1]=90 and [2]=79, leaving slots 3 to 23 unchanged. A string with more
    /// than 24 entries would index past the array.
    /// </summary>
    public void PopulateCoinAwards(string category)
    {
        string selectedString = coinAwardStringRookie;
        if (Singleton<Bikes>.Instance.equippedBike.Category == "Team")
        {
            selectedString = coinAwardStringTeam;
        }
        else if (Singleton<Bikes>.Instance.equippedBike.Category == "Pro Team")
        {
            selectedString = coinAwardStringPro;
        }
        string[] selectedCoinAwardStrings = GameUtils.SplitString(selectedString, '|', StringSplitOptions.None);
        for (int i = 0; i < selectedCoinAwardStrings.Length; i++)
        {
            // Each entry must be numeric, because Convert.ToInt32 throws on text such as "" or
            // "abc".
            int value = System.Convert.ToInt32(selectedCoinAwardStrings[i]);
            coinAward[i] = value;
        }
    }

	/// <summary>
	/// Linear scan over Circuit with no early exit, so when ids repeat the last match wins, and an
	/// unknown id gives an empty string. This method also records cId in CircuitId as a side
	/// effect.
	/// </summary>
	public string CircuitName( int cId)
	{
		string cName = string.Empty;
		for (int j = 0; j < Circuit.Count; j++)
		{
			if(Circuit[j].id == cId)
			{
				cName = Circuit[j].name;
			}
		}
		CircuitId = cId;
		return cName;
	}

	/// <summary>
	/// Same scan as CircuitName, returning the short name instead, and it also stores cId in
	/// CircuitId.
	/// </summary>
	public string CircuitShortName( int cId)
	{
		string cShortName = string.Empty;
		for (int j = 0; j < Circuit.Count; j++)
		{
			if(Circuit[j].id == cId)
			{
				cShortName = Circuit[j].shortName;
			}
		}
		CircuitId = cId;
		return cShortName;
	}

	/// <summary>
	/// Unlike CircuitName and CircuitShortName, this lookup and CircuitCountry leave CircuitId
	/// unchanged.
	/// </summary>
	public string CircuitImageUrl( int cId)
	{
		string image = string.Empty;
		for (int j = 0; j < Circuit.Count; j++)
		{
			if(Circuit[j].id == cId)
			{
				image = Circuit[j].imageUrl;
			}
		}
		return image;
	}

	public string CircuitCountry( int cId)
	{
		string country = string.Empty;
		for (int j = 0; j < Circuit.Count; j++)
		{
			if(Circuit[j].id == cId)
			{
				country = Circuit[j].countryName;
			}
		}
		return country;
	}
	
	void OnApplicationPause(bool pauseStatus)
	{
	}
	
	void OnApplicationQuit()
    {
        // Flushes PlayerPrefs, which hold the mute flags read in Awake, before the process ends.
        PlayerPrefs.Save();

				string sceneName = SceneManager.GetActiveScene().name;
				if(sceneName == "Start" || sceneName == "Loader" || sceneName == "Main" || sceneName == "Game" || sceneName == "empty")
				{
				}
    }

    /// <summary>
    /// Returns the currency identifier and passes the price out separately, so callers need both
    /// values to present the unlock cost.
    /// </summary>
    public int GetUnlockScoreCardPrice(out int price)
    {
        price = scoreCardPrice;
        return scoreCardCurrency;
    }

    string WelcomeTip()
    {
        tipkey = "RPD_1,RPD_2,RPD_3,RPD_4";
        string[] tiparr = GameUtils.SplitString(tipkey, ',', StringSplitOptions.RemoveEmptyEntries);
        // UnityEngine.Random.Range with int arguments excludes the upper bound. With the four keys
        // here, the index comes out as 0, 1 or 2.
        int value = UnityEngine.Random.Range(0, tiparr.Length - 1);
        string selectedTips = tiparr[value];
        tipValue = value;
        return GetTranslatedText(selectedTips);
    }

    public string Randomtip
    {
        get
        {
            string[] tiparr = GameUtils.SplitString(tipkey, ',', StringSplitOptions.RemoveEmptyEntries);
            int value = UnityEngine.Random.Range(0, tiparr.Length - 1);
            string selectedTips = tiparr[value];
            return GetTranslatedText(selectedTips);
        }
    }

    public string GetTip
    {
        get
        {
            string[] tiparr = GameUtils.SplitString(tipkey, ',', StringSplitOptions.RemoveEmptyEntries);
            // Returns the tip WelcomeTip chose instead of rolling a new one as Randomtip does.
            string selectedTips = tiparr[tipValue];
            return GetTranslatedText(selectedTips);
        }
    }
		
    static public event UpdateSelectedCode updateLangCode;
    static public event UpdateSelectedLanguage updateSelLang;
    public string SelectedLanguage
    {
        get
        {
            return selectedLang;

        }
        set
        {
            selectedLang = value;
            if (updateSelLang != null)
                updateSelLang(selectedLang);
        }
    }

    /// <summary>
    /// Each read goes back to SecurePrefs, defaulting to 1, so the langId field only mirrors the
    /// last read or write.
    /// </summary>
    public int LanguageID
    {
        get
        {
            langId = SecurePrefs.GetInt("LanguageID", 1); ;
            return langId;
        }
        protected set
        {
            // Only the first assignment after install is overridden: it stores deviceLanguage()
            // and flips FirstLanguage to 1. Every later assignment stores the passed value. The
            // result is persisted and copied into the DailyQuestion endpoint's language_id field.
            if (SecurePrefs.GetInt("FirstLanguage") == 0)
            {
                langId = deviceLanguage();
                SecurePrefs.SetInt("FirstLanguage", 1);
            }
            else
                langId = value;

            SecurePrefs.SetInt("LanguageID", langId);
            Singleton<Endpoints>.Instance.EditEndpointFieldValue("DailyQuestion", "language_id", langId);
        }
    }

    static public event LocalizationUpdated localizationUpdated;
    /// <summary>
    /// Maps the OS language to a numeric id used in the translation file names. Russian has no
    /// return of its own and falls through to Ukrainian, so both give 6. Unlisted languages default
    /// to 1.
    /// </summary>
    public int deviceLanguage()
    {
        switch (Application.systemLanguage)
        {
            case SystemLanguage.English:
                return 1;
            case SystemLanguage.French:
                return 2;
            case SystemLanguage.Italian:
                return 3;
            case SystemLanguage.German:
                return 4;
            case SystemLanguage.Spanish:
                return 5;
            case SystemLanguage.Russian:

            case SystemLanguage.Ukrainian:
                return 6;
            case SystemLanguage.Portuguese:
                return 7;
            case SystemLanguage.Chinese:
                return 8;
            case SystemLanguage.Indonesian:
                return 9;
            case SystemLanguage.Korean:
                return 10;
            case SystemLanguage.Japanese:
                return 11;
            case SystemLanguage.Vietnamese:
                return 13;
            default:
                return 1;
        }
    }

    /// <summary>
    /// ShowLanguageList must run first, because ChangeLanguage looks up the new id in
    /// LanguageCodeList.
    /// </summary>
    public void InitialLanguage(System.Action callback = null)
    {
        ShowLanguageList();
        ChangeLanguage(callback, LanguageID);
    }

    public void ChangeLanguage(System.Action callback = null, int langId = -1)
    {
        if (langId != -1)
        {
            // The setter may swap in the device language on first run, so the lines below read
            // LanguageID back rather than using the argument. Find returns null for an id missing
            // from LanguageCodeList, and .language would then throw.
            LanguageID = langId;
            SelectedLanguage = LanguageCodeList.Find(o => o.id == LanguageID).language;

            if (updateLangCode != null)
            {
                updateLangCode(LanguageCodeList.Find(o => o.id == LanguageID).code);
            }
            // The server is told about the change only after initialization. Before that, the
            // stored LanguageID is all that changes.
            if (hasInitialized)
            {
                Singleton<Endpoints>.Instance.SetLanguage(null, null);
            }
        }
        // A call with the default langId of -1 skips the block above and only reloads texts for
        // the stored language before notifying listeners.
        LoadLanguage();
        if (callback != null)
            callback();
        if (localizationUpdated != null)
            localizationUpdated();
    }

    /// <summary>
    /// Retries LoadLanguage once per frame until it reports success, then runs the callback and
    /// raises localizationUpdated, like ChangeLanguage does.
    /// </summary>
    IEnumerator LoadingLanguage(System.Action callback)
    {
        while (!LoadLanguage())
        {
            yield return new WaitForEndOfFrame();
        }
        if (callback != null)
            callback();
        if (localizationUpdated != null)
            localizationUpdated();
    }

    [SerializeField] private string JSONLanguageCode;
    [SerializeField] private string JSONCircuit;

    private bool LoadLanguage()
    {

        // Names a Resources text asset by id, lower-cased. For example, LanguageID 3 gives
        // "translationlist3".
        string fileOpener = "translationlist" + LanguageID;
        string inputString = Resources.Load<TextAsset>(fileOpener.ToLower()).text;
        // An empty asset returns false and leaves the previous translations in place, because the
        // clears below have not run yet.
        if (string.IsNullOrEmpty(inputString))
        {
            return false;
        }

        string[] rawdata = GameUtils.SplitString(inputString, '\n', StringSplitOptions.RemoveEmptyEntries);
        translatedTexts.Clear();
        LoadingTips.Clear();
        for (int i = 0; i < rawdata.Length; i++)
        {
            // Each line must split into at least three '#'-separated fields: field 1 is the key
            // and field 2 the text. Shorter lines make a[1] or a[2] throw.
            string[] a = GameUtils.SplitString(rawdata[i], '#', StringSplitOptions.RemoveEmptyEntries);
            // Loading-screen tips are collected into LoadingTips instead of the lookup table. The
            // daily-question keys and the two other keys listed are dropped.
            if (a[1] == "loadingscreen_tips")
            {
                LoadingTips.Add(a[2]);
            }
            else if (a[1] == "question_of_the_day")
                continue;
            else if (a[1] == "question_of_the_day_answers")
                continue;
            else if (a[1] == "bigbox_sub_powerup4" || a[1] == "entry_button")
                continue;
            else
            {
                // Dictionary.Add throws on a repeated key, so each key may appear only once per
                // file.
                translatedTexts.Add(a[1], a[2]);
            }
        }
        return true;
    }

	public string GetTranslatedText(string key)
	{
		if(key == null)
			return "NULL KEY";
		
		// A leading '*' marks literal text: "*Retry" returns "Retry" without a lookup.
		if(key[0] == '*')
			return key.Substring(1);
		
		if(translatedTexts.ContainsKey(key))
			return translatedTexts[key].ToString();
		
		// A missing key gives an empty string. TranslateString turns that empty result into a
		// visible marker instead.
		return string.Empty;
	}
		
    [ContextMenu("Check")]
    void CheckTranslatedTexts()
    {
        foreach (var json in translatedTexts.Keys)
        {
            Debug.LogError("Checking... " + json + " :: " + translatedTexts[json]);
        }
    }
    
    
	public int CircuitId
    {
        get 
		{
				 return m_circuitId;
		 }
        set 
		{
				m_circuitId = value;
		 }
    }

	private void OnApplicationFocus(bool focusStatus)  
	{  
		if(!focusStatus)
		{
			Singleton<Audio>.Instance.RemoveSound();
		}
		else
		{
			Singleton<Audio>.Instance.ReturnSound();
		}
	}

    public string TranslateString(string key)
    {
        string btnLabel = GetTranslatedText(key);
        // Untranslated keys show as "not in MST:" plus the key, so missing entries can be spotted
        // on screen.
        if (string.IsNullOrEmpty(btnLabel))
            btnLabel = "not in MST:" + key;
        return btnLabel;
    }

	void ShowCircuit()
	{
		// Expects a JSON list of objects with id, name, image_url, short_name, country_code,
		// country_name and country_image_url. A missing key throws, and the track and flag fields
		// are not filled here. Circuit is cleared first, so repeated calls do not add duplicates.
		var jsonDecode = WwwHandler.ConvertStringToJson(JSONCircuit);
		var d = WwwHandler.ConvertJsonToDict(jsonDecode);
		var ls = WwwHandler.ConvertJsonToList(jsonDecode);
		Dictionary<string, object> r = null;
		Circuit.Clear();
		foreach (object item in ls)
		{
			r = item as Dictionary<string, object>;
			circuitproperties cProps = new circuitproperties();
			cProps.id = int.Parse(r["id"].ToString());			
			cProps.name = r["name"].ToString();
			cProps.imageUrl = r["image_url"].ToString();
			cProps.shortName = r["short_name"].ToString();
			cProps.countryCode = r["country_code"].ToString();
			cProps.countryName = r["country_name"].ToString();
			cProps.countryImageUrl = r["country_image_url"].ToString();

		    
			Circuit.Add(cProps);
		}
	}

	void ShowLanguageList()
	{
		// Expects a JSON list of objects with id, code and language, which ChangeLanguage later
		// searches by id. The list is cleared first, so repeated calls replace it instead of
		// appending.
		var jsonDecode = WwwHandler.ConvertStringToJson(JSONLanguageCode);
		var d = WwwHandler.ConvertJsonToDict(jsonDecode);
		var ls = WwwHandler.ConvertJsonToList(jsonDecode);
		Dictionary<string, object> r = null;
		// languages.
		LanguageCodeList.Clear();
		foreach (object item in ls)
		{
			r = item as Dictionary<string, object>;
			languagecode codeObj = new languagecode();
			codeObj.id = int.Parse(r["id"].ToString());
			codeObj.code = r["code"].ToString();
			codeObj.language = r["language"].ToString();
			LanguageCodeList.Add(codeObj);
		}
	}
	
	public void PlayGarageClip()
	{
        HelpShift.Manager.showSingleFAQ("53");
	}

	public void PlayCompulsiveClip()
	{
        HelpShift.Manager.showSingleFAQ("59");
	}
	
	public void PlayBikeRiderClip()
	{
        HelpShift.Manager.showSingleFAQ("57");
	}
	

	public void PlayFWCClip()
	{
		HelpShift.Manager.showSingleFAQ("9");
	}


	public void PlayHomeClip()
	{
        HelpShift.Manager.showSingleFAQ("55");
	}

	public void PlaySponsorClip()
	{
        HelpShift.Manager.showSingleFAQ("62");
	}

	public void FWCPrizes()
	{
		HelpShift.Manager.showSingleFAQ("70");
	}

	public void TournamentHelp()
	{
		HelpShift.Manager.ShowFAQSection("14");
	}

	public void ScorecardHelpDivision()
	{
		HelpShift.Manager.showSingleFAQ("156");
	}

	public void ScorecardHelpTourny()
	{
		HelpShift.Manager.showSingleFAQ("162");
	}

	public void ScorecardHelpFWC()
	{
		HelpShift.Manager.showSingleFAQ("161");
	}

	public void showRateMyApp()
	{
		HelpShift.Manager.showAlertToRateAppWithURL("play store link");
	}
        
    /// <summary>
    /// Returns the cumulative XP at which uLevel begins. Levels 0 to 2 give the base XP. Each later
    /// level adds the previous increment times UserXpMultiplier, rounded. With base 100 and
    /// multiplier 1.5, level 3 gives 100+150=250 and level 4 gives 250+225=475.
    /// </summary>
    public ulong CalculatePrevXp(int uLevel)
	{	
		int Level = uLevel;
		ulong userBaseXp = Singleton<Player>.Instance.UserBaseXp;
		ulong prevXp = 0;
		ulong prevPrevXp = userBaseXp;
		
		for (int i = 0; i < Level; i++)
		{
			if (i == 0)
		        prevXp = 0;							
			else if (i == 1)
			{
			    prevXp = userBaseXp;
			    userBaseXp = prevXp;
			    prevPrevXp = userBaseXp;
			}
			else
			{
			    prevXp = (ulong)Math.Round((float)prevPrevXp * Singleton<Player>.Instance.UserXpMultiplier);
			    userBaseXp = prevXp + userBaseXp;
			    prevPrevXp = prevXp;
			}
		}
		return userBaseXp;
	}

    /// <summary>
    /// Walks the same series as CalculatePrevXp. isPrev returns the XP where uLevel starts and
    /// otherwise returns where it ends. With base 100 and multiplier 1.5, level 2 gives 100 or 250,
    /// and level 3 gives 250 or 475. Level 1 gives 0 for the start, and the end falls back to the
    /// base, 100.
    /// </summary>
    public ulong CalculatePrevNextXp(int uLevel,bool isPrev)
	{	
		int Level = uLevel;
		ulong userBaseXp = Singleton<Player>.Instance.UserBaseXp;
		ulong prevXp = userBaseXp;
		ulong prevPrevXp = 0;
		ulong nextXp = 0;
		string result = string.Empty;

		float mult = Singleton<Player>.Instance.UserXpMultiplier;
		for (int i = 0; i < Level; i++)
		{
			if (i == 0)
		        prevPrevXp = 0;							
			else if (i == 1)
			{
				prevPrevXp = userBaseXp;
				userBaseXp = prevPrevXp;
				prevXp = userBaseXp;
				nextXp = (ulong)Math.Round((float)userBaseXp * mult) + prevXp;
			}
			else
			{
			    prevPrevXp = (ulong)Math.Round((float)prevXp * mult);
			    userBaseXp = prevPrevXp + userBaseXp;
				prevXp = prevPrevXp;
			    nextXp = (ulong)Math.Round((float)prevPrevXp * mult) + nextXp;
			}

			if (i == 0)
				result = "0 Level: " + (i + 1) + " PrevXP: " + prevPrevXp + " Next XP: " + userBaseXp + "\n";
			else
				result = "Level: " + (i + 1) + " PrevXP: " + userBaseXp + " Next XP: " + nextXp + "\n";	
		}

		if(isPrev)
		{
			if(prevPrevXp <= 0)
				userBaseXp = prevPrevXp;
			return userBaseXp;
		}
		else
		{
			if(nextXp <= 0)
				nextXp = userBaseXp;
			return nextXp;
		}
		
	}
	
	/// <summary>
	/// Accumulates the same thresholds (base, then each increment times the multiplier) until the
	/// running total exceeds totalxp, and returns that level. With base 100, multiplier 1.5 and
	/// totalxp 300, the totals run 100, 250 and 475, so the result is 3. The loop also stops once i
	/// reaches totalxp.
	/// </summary>
	public int CalculateXpLevel(ulong totalxp)
	{	
		int i = 1;
		ulong tmp = 0;
		ulong userBaseXp = Singleton<Player>.Instance.UserBaseXp;
		ulong myNextXp = 0;
		ulong myTotalXp = 0;
		ulong prevXp = 0;
		float mult = Singleton<Player>.Instance.UserXpMultiplier;
		do
		{
			// The comparison holds on every pass because tmp is set to prevXp just after, so each
			// level computes a new increment from the previous one.
			if (prevXp == tmp) 
			{
				if (i == 1)
				{
					prevXp = userBaseXp;
				}
				else
				{
					prevXp = (ulong)Math.Round((float)tmp * mult);
				}
			}
			tmp = prevXp;

			if (i == 1)
			{
				myTotalXp = userBaseXp;
			}
			else
			{
				myTotalXp += tmp;
			}
			myNextXp = myTotalXp;

			if (myTotalXp > totalxp) break;
			i++;
		} while ((ulong)i < totalxp);

		Debug.Log("Level: " + i + " CurrentXP: " + totalxp + " NextXp: " + myNextXp);

		return i;
	}
	
	
	/// <summary>
	/// Returns how far uXp has moved between the start and end XP of uLevel, clamped to 0..1. Level
	/// 1 measures from 0 against the nxtXp passed in. With base 100, multiplier 1.5, level 3 and
	/// uXp 300, the bar is (300-250)/(475-250), about 0.22.
	/// </summary>
	public float UpdateProgressBar(int uLevel, ulong nxtXp, ulong uXp)
	{		
		ulong levelStartXp = 0;
		if(uLevel <= 1)
		{
			nxtXp = nxtXp;
		}
	    else if(Singleton<Player>.Instance.UserBaseXp <= nxtXp)
	    {
			nxtXp = CalculatePrevNextXp(uLevel,false);
	    }	
	
		ulong nXpLimit = nxtXp - levelStartXp;
		ulong xpIntoLevel = uXp - levelStartXp;
	
		if(uLevel > 1)
		{
			levelStartXp = CalculatePrevNextXp(uLevel,true);
			nXpLimit = nxtXp - levelStartXp;
			xpIntoLevel = uXp - levelStartXp;		
		}
	
		float f = 0;
		if(xpIntoLevel > 0)
		{
			f = (float)xpIntoLevel/(float)nXpLimit;
		}
	
		float pgBarValue = Mathf.Clamp(f, 0, 1);
	
		// Any nonzero progress of at most 10% is shown as 0.1, so a small gain stays visible,
		// while exactly 0 stays empty.
		if (pgBarValue <= 0.1f && pgBarValue>0)
		{
			pgBarValue = 0.1f;
		}		
		return pgBarValue;
	}
	
	/// <summary>
	/// A date change restarts the refill schedule from now, with the next refill RaceTicketMaxTime
	/// seconds ahead (3600 by default). The ticket count is then lowered by one, never below 0 or
	/// above 5, and mirrored into the timer values.
	/// </summary>
	public void DeductRaceTicket(bool isDateChange)
	{
		if(isDateChange)
		{
			Singleton<Player>.Instance.raceTicketTimerValues.currentDate = DateTime.Now.ToString();
			Singleton<Player>.Instance.raceTicketTimerValues.lastUpdateDate = DateTime.Now.ToString();
			Singleton<Player>.Instance.raceTicketTimerValues.nextUpdateDate = DateTime.Now.AddSeconds(RaceTicketMaxTime).ToString();
		}
		Singleton<Player>.Instance.PlayerRaceTickets = Mathf.Clamp(Singleton<Player>.Instance.PlayerRaceTickets - 1, 0, 5);
		Singleton<Player>.Instance.raceTicketTimerValues.raceTicket = Singleton<Player>.Instance.PlayerRaceTickets;
	} 
	
	/// <summary>
	/// A shortfall in coins or diamonds shows an error popup whose button opens the matching shop,
	/// but only in the Main scene. Running out of race tickets sets isRTAdWatch and opens the
	/// ticket shop directly, with no popup. An unknown currency type returns false and shows
	/// nothing.
	/// </summary>
	public bool canBuy(string currencyType, int amountValue)
	{
		bool canAfford = false;
		if(currencyType == "Coins")
		{
			if(Singleton<Player>.Instance.PlayerCoins < amountValue)
			{
				Singleton<Menu>.Instance.UpdateErrorMessage(
					Singleton<Game>.Instance.TranslateString("attention_label"), 
					Singleton<Game>.Instance.TranslateString("notenoughcoins_label"), 
					()=>{
						if(SceneManager.GetActiveScene().name == "Main")
							Singleton<Menu>.Instance.TransitionKeys("CoinShop", TransitionState.In);
					}, false, Singleton<Game>.Instance.TranslateString("error_popup_purchase_failed"));
			}
			else
			{
				canAfford = true;
			}
		}
		else if(currencyType == "Diamonds")
		{
			if(Singleton<Player>.Instance.PlayerDiamond < amountValue)
			{
				Singleton<Menu>.Instance.UpdateErrorMessage(
					Singleton<Game>.Instance.TranslateString("attention_label"), 
					Singleton<Game>.Instance.TranslateString("notenoughdiamonds_label"), 
					()=>{
						if(SceneManager.GetActiveScene().name == "Main")
							Singleton<Menu>.Instance.TransitionKeys("DiamondShop", TransitionState.In);
					}, false, Singleton<Game>.Instance.TranslateString("error_popup_purchase_failed"));	
			}
			else
			{
				canAfford = true;
			}
		}
		else if(currencyType == "RaceTickets")
		{
			if(Singleton<Player>.Instance.PlayerRaceTickets <= 0)
			{
				isRTAdWatch =true;

				if(SceneManager.GetActiveScene().name == "Main")
					Singleton<Menu>.Instance.TransitionKeys("TicketShop", TransitionState.In);
			}
			else
			{
				canAfford = true;
			}
		}
		
		return canAfford;
	}
	
	/// <summary>
	/// Read fresh from the selected tournament each time. It holds circuit ids as strings, or
	/// "random".
	/// </summary>
	List<string> circuitRestriction
	{
		get
		{
			return Singleton<Tournament>.Instance.selectedTournament.circuitRestriction;
		}
	}

	public void ProceedRace(int bikeId, Action successCallback = null, Action failedCallback = null)
	{
		// For race tickets canBuy checks only whether the count is above zero, so the amount
		// passed here does not change the outcome.
		if(!canBuy("RaceTickets", Singleton<Player>.Instance.PlayerRaceTickets))
		{
			if(failedCallback != null)
				failedCallback();
			return;
		}
		
		// The count to report is one less than the current count, within 0..5. For example, 5
		// tickets give 4.
		int deductRaceTicket = Mathf.Clamp(Singleton<Player>.Instance.PlayerRaceTickets - 1, 0, 5);
		
		//this is for tourney that will have no race ticket requirements
		if(isTournament && Singleton<Tournament>.Instance.selectedTournament.rulesModification.Contains("free_ticket"))
		{
			StartPlayRace();
			if(successCallback != null)
				successCallback();
			return;
		}
			
		Singleton<Endpoints>.Instance.RaceTicketUpdateInfo(deductRaceTicket, 0, ()=>
		{
			if(!isTournament)
			{
				Singleton<Endpoints>.Instance.EquipBike(bikeId);
			}
			
			if(Singleton<Player>.Instance.raceTicketTimerValues.isEnable)
			{
				// A value of 4 means the player was at the 5-ticket ceiling, so no refill timer
				// was running. The timer is restarted from the current time. Any other value keeps
				// the existing schedule.
				if(deductRaceTicket == 4)
				{
					isUsedServerCurrentTime = true;
					DeductRaceTicket(true);
				}
				else
				{
					isUsedServerCurrentTime = false;
					DeductRaceTicket(false);
				}
			}	
			
			// StartPlayRace only picks SceneName. Loading that scene is left to the caller or the
			// success callback.
			StartPlayRace();
			
			if(successCallback != null)
				successCallback();
		}, ()=>
		{
			if(failedCallback != null)
				failedCallback();
		});
	}
	
	public void StartPlayRace()
	{
		if(isTournament)
		{		
			if(circuitRestriction.Contains("random"))
			{
				// Select the next game scene using cyclic ordering.
				SceneName = GameSceneSelection.GetNextGameScene();
			}
			else
			{
				// Select random circuit from list of circuits that are allowed to be played.
				int id = int.Parse(circuitRestriction[UnityEngine.Random.Range(0, circuitRestriction.Count)]);
				SceneName = GameSceneSelection.GameSceneName(GameSceneSelection.GetCircuitIndex(id));
			}
		}
		else
		{
			// Select the next game scene using cyclic ordering.
			SceneName = GameSceneSelection.GetNextGameScene();
		}
	}

	/// <summary>
	/// An empty url shows defaultPic, which may itself be null. A cached texture is applied at
	/// once. Otherwise the download runs asynchronously, caches the result and applies it only if
	/// the request succeeded. A failed request leaves the destination unchanged.
	/// </summary>
	public void LoadProfilePicture(UITexture destination, string url, Texture2D defaultPic = null)
	{
		if (string.IsNullOrEmpty(url))
		{
			if(destination != null)
				destination.mainTexture = defaultPic;

			return;
		}
		
		var image = ProfilePictureCache.RetrieveFromCache(url);
		if (image != null)
		{
			if(destination != null)
				destination.mainTexture = image as Texture2D;
		}
		else
		{
			WwwHandler.GetNonSslRequest<Texture2D>(
			ProfilePictureCache.FullURL(url),
			(obj, isError) => {
				if (!isError && obj != null)
				{
					ProfilePictureCache.AddToCache(url, obj);
					if(destination != null)
					{
						// The widget is deactivated while its texture and aspect-ratio source
						// change and reactivated afterwards. destination is checked again because
						// the callback runs after the request completes.
						destination.gameObject.SetActive(false);
						destination.mainTexture = obj as Texture2D;
						destination.keepAspectRatio = UIWidget.AspectRatioSource.Free;
						destination.gameObject.SetActive(true);
					}
				}
			});
		}
    }
    /// <summary>
    /// Signatures for the static events above. Each event is raised only when it has at least one
    /// subscriber.
    /// </summary>
    public delegate void InitializeCheck(bool boo);
    public delegate void LocalizationUpdated();
    public delegate void TournamentCheck(bool boo);
    public delegate void UpdateCountryCode(string code);
    public delegate void UpdateSelectedCode(string code);
    public delegate void UpdateSelectedLanguage(string lang);
}
