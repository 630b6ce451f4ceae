/*
 * Gives the rest of the game one scene object through which every server request goes. On Awake it
 * collects the EndpointController children into a dictionary keyed by settings name.
 * Inspector-assigned typed controllers take the request calls, progress subscriptions and field
 * edits. Most public methods forward their arguments and callbacks to one controller. The startup
 * path runs InitializeGUID, then an anonymous or Facebook login, then LoadStartup, then
 * AfterInitialize. AfterInitialize chains the remaining loads one after another.
 * Game.Instance.hasInitialized goes true only when that chain ends; FailedLoad clears it and sends
 * the player back to the Start scene.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using System.IO;

public class Endpoints : Singleton<Endpoints> {

    /// <summary>
    /// These typed controllers are set in the inspector and are separate from the dictionary built
    /// in Awake. The routing, progress and wrapper methods below use them directly, so each one
    /// must be assigned or those calls throw a NullReferenceException.
    /// </summary>
    [SerializeField]
    private UserEndpointController userEndpoint;

    [SerializeField]
    private ChallengeEndpointController challengeEndpoint;

    [SerializeField]
    private SocialEndpointController socialEndpoint;

    [SerializeField]
    private TournamentEndpointController tournamentEndpoint;

    [SerializeField]
    private BikeEndpointController bikeEndpoint;

    [SerializeField]
    private EconomyEndpointController economyEndpoint;

    [SerializeField]
    private FwcEndpointController fwcEndpoint;

    [SerializeField]
    private RanksEndpointController ranksEndpoint;


    /// <summary>
    /// Filled once in Awake from the child controllers and read only by GetEndpoint.
    /// </summary>
    Dictionary<string, EndpointController> endpoints = new Dictionary<string, EndpointController>();

    /// <summary>
    /// After InitializeCert, certFile holds the certificate's path or URL, not its bytes, while
    /// certKey holds the key file's text.
    /// </summary>
    public string certFile = string.Empty;
    public string certKey = string.Empty;

    /// <summary>
    /// Only active children (and this object itself) are found, because includeInactive defaults to
    /// false. Dictionary.Add throws ArgumentException if two controllers share a SettingsName,
    /// which stops the rest of Awake.
    /// </summary>
    void Awake() {
        EndpointController[] controllers = gameObject.GetComponentsInChildren<EndpointController>();

        for (int i = 0; i < controllers.Length; i++) {
            endpoints.Add(controllers[i].SettingsName, controllers[i]);
        }

    }

    /// <summary>
    /// A coroutine, so it does nothing unless started with StartCoroutine; certFile and certKey
    /// stay empty until it finishes. The two file names are resolved under StreamingAssets.
    /// </summary>
    public IEnumerator InitializeCert() {

        string certPath = Path.Combine(Application.streamingAssetsPath, "staging_client_crt.p12");
        string keyPath = Path.Combine(Application.streamingAssetsPath, "staging_client_key.key");

        // On platforms where StreamingAssets is reached through a URL, the files can't be read
        // with System.IO, so WWW loads them. Each yield waits for its download to complete before
        // the next line runs.
        if(certPath.Contains("://")) {
            WWW www = new WWW(certPath);
            yield return www;
            // Only the URL is kept for the certificate; the downloaded bytes are not stored.
            certFile = www.url;

            www = new WWW(keyPath);
            yield return www;
            certKey = www.text;
        }else {
            certFile = certPath;
            // A direct file read; it throws if the key file is absent, which ends the coroutine
            // with an exception.
            certKey = File.ReadAllText( keyPath);
        }

    }

    /// <summary>
    /// Returns null and logs a warning for an unknown name, so callers must null-check the result.
    /// </summary>
    public EndpointController GetEndpoint(string name) {
        if ( endpoints.ContainsKey(name) ) {
            return endpoints[name];
        }

        Debug.LogWarning(name + " does not exist");

        return null;
    }

    /// <summary>
    /// Converts any value to a string through ToString; a null reference-type value throws here
    /// before any lookup happens.
    /// </summary>
    public void EditEndpointFieldValue<T>(string lookup, string key, T value) {
        EditEndpointFieldValue(lookup, key, value.ToString());
    }

    /// <summary>
    /// Asks the controllers in a fixed order whether they own the lookup entry and edits only the
    /// first that says yes. A lookup known to two controllers therefore only ever reaches the
    /// earlier one. An unmatched lookup is only logged.
    /// </summary>
    public void EditEndpointFieldValue(string lookup, string key, string value){
        if (userEndpoint.EndpointEntryChecker (lookup)) {
			userEndpoint.EditEndpointFieldValue(lookup, key, value);
        } else if (challengeEndpoint.EndpointEntryChecker (lookup)) {
			challengeEndpoint.EditEndpointFieldValue(lookup, key, value);
        } else if (socialEndpoint.EndpointEntryChecker (lookup)) {
			socialEndpoint.EditEndpointFieldValue(lookup, key, value);
        } else if (tournamentEndpoint.EndpointEntryChecker (lookup)) {
			tournamentEndpoint.EditEndpointFieldValue(lookup, key, value);
        } else if (bikeEndpoint.EndpointEntryChecker (lookup)) {
			bikeEndpoint.EditEndpointFieldValue(lookup, key, value);
		} else if (economyEndpoint.EndpointEntryChecker (lookup)) {
			economyEndpoint.EditEndpointFieldValue(lookup, key, value);
		} else if (fwcEndpoint.EndpointEntryChecker (lookup)) {
			fwcEndpoint.EditEndpointFieldValue(lookup, key, value);
        } else if (ranksEndpoint.EndpointEntryChecker (lookup)) {
			ranksEndpoint.EditEndpointFieldValue(lookup, key, value);
		} else {
			Debug.LogError("key ["+lookup+"] not found!! ");
		}
	}

    /// <summary>
    /// Adds the same delegate to all eight controllers. Registering it twice makes it fire twice
    /// per progress event.
    /// </summary>
    public void RegisterProgressChecker(IxraLiaEndpointController.Progress onprogress) {
        userEndpoint.onProgress += onprogress;
        challengeEndpoint.onProgress += onprogress;
        socialEndpoint.onProgress += onprogress;
        tournamentEndpoint.onProgress += onprogress;
        bikeEndpoint.onProgress += onprogress;
        economyEndpoint.onProgress += onprogress;
        fwcEndpoint.onProgress += onprogress;
        ranksEndpoint.onProgress += onprogress;
    }

    /// <summary>
    /// Removal needs the same delegate instance that was registered; a new lambda with the same
    /// body removes nothing.
    /// </summary>
    public void UnRegisterProgressChecker(IxraLiaEndpointController.Progress onprogress) {
        userEndpoint.onProgress -= onprogress;
        challengeEndpoint.onProgress -= onprogress;
        socialEndpoint.onProgress -= onprogress;
        tournamentEndpoint.onProgress -= onprogress;
        bikeEndpoint.onProgress -= onprogress;
        economyEndpoint.onProgress -= onprogress;
        fwcEndpoint.onProgress -= onprogress;
        ranksEndpoint.onProgress -= onprogress;
    }

    /// <summary>
    /// Entry point of startup. The callback parameter is not invoked here; completion goes through
    /// AfterInitialize or FailedLoad instead.
    /// </summary>
    public void InitializeGUID(System.Action callback = null) {
        Singleton<Audio>.Instance.PlayGameBGM();

        // A freshly generated GUID is passed as the fallback for the stored "guid" value.
        Player.Instance.GUID = SecurePrefs.GetString("guid", Guid.NewGuid().ToString());

        // Falls back to an anonymous account unless Facebook is both initialized and logged in.
        // Both branches then run LoadStartup and AfterInitialize; they differ only in how
        // FriendsRankingInvalidated is set.
        if ( !FacebookApi.IsLoggedIn || !FacebookApi.IsInitialized ) {
            userEndpoint.CreateAnonymous(delegate{
                LoadStartup(AfterInitialize, FailedLoad);

                Game.Instance.FriendsRankingInvalidated = false;
            }, FailedLoad);

        }else {
            Singleton<SocialFeats>.Instance.InitializeFBUser(delegate {
                LoadStartup(AfterInitialize, FailedLoad);

                Game.Instance.FriendsRankingInvalidated = true;
            });
        
        }
    }

    /// <summary>
    /// The shared failure handler for the startup chain. It marks the game as not initialized and
    /// reloads the Start scene, so the player goes back through startup.
    /// </summary>
    public void FailedLoad() {
        Game.Instance.hasInitialized = false;


        UnityEngine.SceneManagement.SceneManager.LoadScene( "Start" );
    }

    /// <summary>
    /// Runs six requests strictly one after another, each starting only from the previous one's
    /// success callback. The order is bonus goals, sponsors, diamond store, coin store, performance
    /// boosts, bike prices. Any failure goes to FailedLoad and callback is never reached.
    /// </summary>
    public void LoadSystemData(System.Action callback) {
        GetBonusGoalList(delegate() {
            GetSponsors(delegate() {
                GetStoreDiamond(delegate() {
                    GetStoreCoins(delegate() {
                        GetPerfBoostList(delegate() {
                            GetBikePrices(delegate() {
                                if ( callback != null ) {
                                    callback();
                                }
                            }, FailedLoad);
                        }, FailedLoad);
                    }, FailedLoad);
                }, FailedLoad);
            }, FailedLoad);

        }, FailedLoad);
    }
    /// <summary>
    /// A single request whose failure also goes to FailedLoad.
    /// </summary>
    public void LoadSocialData(Action callback) {
        GetFriendChallengeLeaderboard(delegate () {
            if (callback != null) {
                callback();
            }
        }, FailedLoad);
    }

    /// <summary>
    /// The failure callbacks of LoadSystemData and LoadSocialData already route to FailedLoad, so
    /// only the success path is written out here.
    /// </summary>
    public void AfterInitialize(){
        LoadSystemData(delegate () {
            LoadSocialData( delegate() {
                // GetUserSecret gets the same delegate for success and failure, so the chain
                // continues whatever the outcome.
                GetUserSecret(delegate {
                    PostTournamentList(delegate() {
                        Game.Instance.hasInitialized = true;

                        IAP.Manager.ReviewReceipts();
                        SetLanguage();
                    }, delegate() {
                        Game.Instance.hasInitialized = true;

                        IAP.Manager.ReviewReceipts();
                        SetLanguage();
                    });



                });
            });
        });
    }

     /// <summary>
     /// The one callback serves as both success and failure handler; callers can't tell the two
     /// outcomes apart.
     /// </summary>
     public void GetUserSecret(Action callback = null) {
        userEndpoint.UserSecret(callback, callback);
    } 

    /// <summary>
    /// The coin and diamond variants differ only in the constant passed ahead of amount.
    /// </summary>
    public void LuckyPickFeeCoins(int amount, Action cb = null, Action fcb = null) {
        userEndpoint.LuckyPickFeeCoins(1, amount, cb, fcb);
    }

    public void LuckyPickFeeDiamonds(int amount, Action cb = null, Action fcb = null) {
        userEndpoint.LuckyPickFeeDiamonds(2, amount, cb, fcb);
    }

    public void ConsumeUserRaceTickets(int amount, Action cb = null, Action fcb = null) {
        userEndpoint.ConsumeUserRaceTickets(amount, cb, fcb);
    }

    public void GetPlayerTrophies(Action callback) {
        userEndpoint.GetPlayerTrophies(callback, null);
    }

    public void UserProfile(Action callback = null, Action failedCallback = null) {
        userEndpoint.UserProfile(callback, failedCallback);
    }

    /// <summary>
    /// Sends the new total, not the increment, together with the level computed from that total.
    /// Example: UserXp 100 and amount 50 send 150 and CalculateXpLevel(150). A negative amount
    /// wraps when cast to ulong, so 100 plus (ulong)(-5) gives 95, but a drop below zero wraps to a
    /// huge value. Player.UserXp itself is not changed here.
    /// </summary>
    public void UpdatePlayerExp(int amount, Action callback = null, Action failedCallback = null) {
        ulong xp = Singleton<Player>.Instance.UserXp + (ulong)amount;
        userEndpoint.SendUserLevel( xp, Singleton<Game>.Instance.CalculateXpLevel(xp), callback, failedCallback );
    }

    public void LoadStartup(Action callback = null, Action failedCallback = null) {
        userEndpoint.LoadStartup(callback, failedCallback);
    }

    public void ServerFbLogin(Action callback = null, Action failedCallback = null) {
        socialEndpoint.ServerFbLogin(callback, failedCallback);
    }

    /// <summary>
    /// callback runs on both success and failure.
    /// </summary>
    public void FacebookFriends(string fbIds, Action callback = null) {
        socialEndpoint.FacebookFriends(fbIds, callback, callback);
    }

    public void FriendsRanking( Action<Dictionary<string, object>> callback = null, Action failedCallback = null ) {
        socialEndpoint.FriendsRanking( callback, failedCallback );
    }

    public void SetInsecurePurchase(int insecureCurrency, int insecureAmount) {
        economyEndpoint.SetInsecurePurchase(insecureCurrency, insecureAmount);
    }

    public void DailyQuestionCheck(Action callback = null, Action failedCallback = null) {
        economyEndpoint.DailyQuestionCheck(callback, failedCallback);
    }

    public void GenerateDailyQuestion(Action callback = null, Action failedCallback = null) {
        economyEndpoint.GenerateDailyQuestion(callback, failedCallback);
    }

    /// <summary>
    /// One callback handles both outcomes and receives two strings in each case.
    /// </summary>
    public void GetDailyQuestionAward(int questionId, int answerId, Action<string, string> callback = null) {
        economyEndpoint.GetDailyQuestionAward(questionId, answerId, callback, callback);
    }

    public void UpdateCurrencyAmount(int currencyId, int amount, string operation, Action callback = null, Action failedCallback = null) {
        economyEndpoint.CurrencyAmountUpdate(currencyId, amount, operation, callback, failedCallback);
    }

    public void GenerateLoginRewardList(Action callback = null, Action failedCallback = null) {
        economyEndpoint.GenerateLoginRewardList(callback, failedCallback);
    }

    /// <summary>
    /// Passes the single callback as both the success and the failure handler.
    /// </summary>
    public void GetDailyLoginRewardAward(int rewardId, Action<string, string> callback = null){
        GetDailyLoginRewardAward(rewardId, callback, callback);
    }

    public void GetDailyLoginRewardAward(int rewardId, Action<string, string> callback, Action<string, string> failedCallback){
        economyEndpoint.GetDailyRewardAward(rewardId, callback, failedCallback);
    }

    /// <summary>
    /// The same delegate is used for success and failure.
    /// </summary>
    public void CheckHourlyReward(Action<string> callback = null) {
        economyEndpoint.CheckHourlyReward(callback, callback);
    }

    public void GetHourlyReward( Action<string, string> callback = null ) {
        economyEndpoint.GetHourlyReward( callback, callback );
    }

    /// <summary>
    /// Builds the open-bike list locally from BikeTables; nothing is sent to the server, and page,
    /// per_page and failedCallback have no effect.
    /// </summary>
    public void GetOpenBikeList(int page, int per_page, Action callback = null, Action failedCallback = null) {

        List<BikeInfoTable> openBikeList = BikeTables.itemList.FindAll( o => o.category == "Open" );

        // Sorts ascending by sortOrder, so new entries are appended in that order. Existing
        // entries keep their position.
        openBikeList.Sort((x, y)=> x.sortOrder.CompareTo(y.sortOrder));

        foreach(var bit in openBikeList) {

            // Rows with sortOrder -1 are skipped entirely: they are neither added nor refreshed.
            if( bit.sortOrder != -1 ) {

                // Upserts by ID. An existing bike is replaced in place with a fresh template and a
                // new one is appended. Example: rows with sortOrder 3, -1 and 1 become -1, 1, 3;
                // the -1 row is skipped, then 1 and 3 are added or replaced.
                int index = Bikes.Instance.openBikes.FindIndex( bike => bike.ID == bit.id );

                if(index == -1) {
                    Bikes.Instance.openBikes.Add( new BikeTemplate(bit) );
                }else {
                    Bikes.Instance.openBikes[index] = new BikeTemplate(bit);
                }
            }
        }

        // The total counts every entry in openBikes, including ones added earlier that are no
        // longer in the table.
        Bikes.Instance.openBikesTotal = Bikes.Instance.openBikes.Count;

        if ( callback != null ) {
            callback();
        }
    }

    /// <summary>
    /// The same upsert as the open list, for category "Team", creating TeamBikeTemplate instances
    /// in Bikes.Instance.teamBikes.
    /// </summary>
    public void GetTeamBikeList(int page, int per_page, Action callback = null, Action failedCallback = null) {
        List<BikeInfoTable> teamBikeList = BikeTables.itemList.FindAll( o => o.category == "Team" );

        teamBikeList.Sort((x, y)=> x.sortOrder.CompareTo(y.sortOrder));

        foreach(var bit in teamBikeList) {

            if( bit.sortOrder != -1 ) {

                int index = Bikes.Instance.teamBikes.FindIndex( bike => bike.ID == bit.id );

                if(index == -1) {
                    Bikes.Instance.teamBikes.Add( new TeamBikeTemplate(bit) );
                }else {
                    Bikes.Instance.teamBikes[index] = new TeamBikeTemplate(bit);
                }
            }
        }

        Bikes.Instance.teamBikesTotal = Bikes.Instance.teamBikes.Count;

        if ( callback != null ) {
            callback();
        }
    }

    /// <summary>
    /// The same upsert again, for category "Pro Team", creating ProBikeTemplate instances.
    /// </summary>
    public void GetProBikeList(int page, int per_page, Action callback = null, Action failedCallback = null) {
        List<BikeInfoTable> proBikeList = BikeTables.itemList.FindAll( o => o.category == "Pro Team" );

        proBikeList.Sort((x, y)=> x.sortOrder.CompareTo(y.sortOrder));

        foreach(var bit in proBikeList) {

            if( bit.sortOrder != -1 ) {

                int index = Bikes.Instance.proBikes.FindIndex( bike => bike.ID == bit.id );

                if(index == -1) {
                    Bikes.Instance.proBikes.Add( new ProBikeTemplate(bit) );
                }else {
                    Bikes.Instance.proBikes[index] = new ProBikeTemplate(bit);
                }
            }
        }
        Bikes.Instance.proBikesTotal = Bikes.Instance.proBikes.Count;

        if ( callback != null ) {
            callback();
        }
    }

    /// <summary>
    /// Resolves the equipped bike from the locally held owned list: it takes the first bike flagged
    /// as equipped. With no match, EquippedBikeId becomes -1 and failedCallback runs.
    /// </summary>
    public void GetEquippedBikeLocal(Action callback = null, Action failedCallback = null) {
        Bikes.Instance.equippedBike = Bikes.Instance.ownedBikes.Find(o => o.IsEquippedByPlayer == true);

        if ( Bikes.Instance.equippedBike != null ) {
            Bikes.Instance.EquippedBikeId = Bikes.Instance.equippedBike.UserBikeId;
            if (callback != null) {
                callback();
            }
        } else {
            Bikes.Instance.EquippedBikeId = -1;
            if (failedCallback != null) {
                failedCallback();
            }
        }
    }

    public void EquipBike(int bike_id, Action callback = null, Action failedCallback = null) {
        bikeEndpoint.EquipBike(bike_id, callback, failedCallback);
    }

    public void UserBikeInfo(int bike_id, Action callback = null, Action failedCallback = null) {
        bikeEndpoint.UserBikeInfo(bike_id, callback, failedCallback);
    }

    public void GetSponsors(Action callback = null, Action failedCallback = null) {
        economyEndpoint.GetSponsors(callback, failedCallback);
    }

    public void CollectSponsorPayment(int goal_id, Action callback = null, Action failedCallback = null) {
        economyEndpoint.CollectSponsorPayment(goal_id, callback, failedCallback);
    }

    public void AttachSponsor(Action callback = null, Action failedCallback = null) {
        economyEndpoint.AttachSponsor(callback, failedCallback);
    }

    /// <summary>
    /// The diamond and coin store fetches differ only in the constant passed to GetStoreItems.
    /// </summary>
    public void GetStoreDiamond(Action callback = null, Action failedCallback = null) {
        economyEndpoint.GetStoreItems(1, callback, failedCallback);
    }

    public void GetStoreCoins(Action callback = null, Action failedCallback = null) {
        economyEndpoint.GetStoreItems(2, callback, failedCallback);
    }

    public void PurchasePerfBoost(int purchId, string namecode, string currency, int amount, Action callback = null, Action failedCallback = null) {
        bikeEndpoint.PurchasePerfBoost(purchId, namecode, currency, amount, callback, failedCallback);
    }

    /// <summary>
    /// The boost list is passed as a single pipe-delimited string, and callback serves for both
    /// outcomes.
    /// </summary>
    public void ConsumePerfBoost(string pipeDelimited, Action callback = null) {
        bikeEndpoint.ConsumePerfBoost(pipeDelimited, callback, callback);
    }

    /// <summary>
    /// The acceleration and braking wrappers reach the same AccBrake controller calls. Only
    /// economy_id tells them apart, so it must name the right boost. The acceleration versions also
    /// log user_bike_id at error level.
    /// </summary>
    public void PurchasePerfBoostAcceleration(string currency, int amount, int user_bike_id, int economy_id, Action callback = null, Action failedCallback = null) {
        Debug.LogError("PurchasePerfBoostAcceleration >>> "+user_bike_id);
        bikeEndpoint.PurchasePerfBoostAccBrake(currency, amount, user_bike_id, economy_id, callback, failedCallback);
    }

    public void ConsumePerfBoostAcceleration(int user_bike_id, int economy_id, Action callback = null, Action failedCallback = null) {
        Debug.LogError("ConsumePerfBoostAcceleration >>> "+user_bike_id);
        bikeEndpoint.ConsumePerfBoostAccBrake(user_bike_id, economy_id, callback, failedCallback);
    }

    public void PurchasePerfBoostBreaking(string currency, int amount, int user_bike_id, int economy_id, Action callback = null, Action failedCallback = null) {
        bikeEndpoint.PurchasePerfBoostAccBrake(currency, amount, user_bike_id, economy_id, callback, failedCallback);
    }

    public void ConsumePerfBoostBreaking(int user_bike_id, int economy_id, Action callback = null, Action failedCallback = null) {
        bikeEndpoint.ConsumePerfBoostAccBrake(user_bike_id, economy_id, callback, failedCallback);
    }

    public void ConsumeAllBoosts(string pipeDelimited, int userBikeId, Action callback = null, Action failedCallback = null) {

        bikeEndpoint.ConsumeAllBoosts(pipeDelimited, userBikeId, callback, failedCallback);
    }

    public void GetPerfBoostList(Action callback = null, Action failedCallback = null) {
        bikeEndpoint.GetPerfBoostList(callback, failedCallback);
    }

    public void GetBikePrices(Action callback = null, Action failedCallback = null) {
        bikeEndpoint.GetBikePrices(callback, failedCallback);
    }

    public void GetBonusGoalList(Action callback = null, Action failedCallback = null) {
        economyEndpoint.GetBonusGoalList(callback, failedCallback);
    }

    public void RaceTicketGetInfo(Action callback = null, Action failedCallback = null) {
        userEndpoint.RaceTicketGetInfo(callback, failedCallback);
    }

    /// <summary>
    /// Defaults send rt 0 and operation 1 when the caller omits them.
    /// </summary>
    public void RaceTicketUpdateInfo(int rt = 0, int operation = 1, Action callback = null, Action failedCallback = null) {
        userEndpoint.RaceTicketUpdateInfo(rt, operation, callback, failedCallback);
    }

    public void SendUserLevel(ulong xppoints = 0, int level = 1, Action callback = null, Action failedCallback = null) {
        userEndpoint.SendUserLevel( xppoints, level, callback, failedCallback );
    }

    /// <summary>
    /// The default asks for all four sections in one comma-separated request.
    /// </summary>
    public void GetFWC(string modes = "current_rounds,riders,contributors,season_entries", Action callback = null, Action failedCallback = null) {
		fwcEndpoint.GetFWC( modes, callback, failedCallback );
	}


    /// <summary>
    /// The FWC leaderboard wrappers differ only in the selector passed first. TopRiderContributors
    /// also passes the rider id.
    /// </summary>
    public void GetFwcRidersLeaderBoard(Action callback = null, Action failedCallback = null) {
		fwcEndpoint.GetLeaderboard( 0, callback, failedCallback );
	}

    public void TopRiderContributors(int rider, Action callback = null, Action failedCallback = null) {
		fwcEndpoint.GetLeaderboard( 1, rider, callback, failedCallback );
	}

    public void GetFwcContributorsLeaderboard(Action callback = null, Action failedCallback = null) {
		fwcEndpoint.GetLeaderboard( 2, callback, failedCallback );
	}


    public void GetFwcSeasonLeaderboard(Action callback = null, Action failedCallback = null) {
		fwcEndpoint.GetLeaderboard( 3, callback, failedCallback );
    }

    public void GetFwcRound(Action callback = null, Action failedCallback = null) {
		fwcEndpoint.GetRound( callback, failedCallback );
	}

	public void ClaimFWCSeason(string receipt, string email, string shippingAddress, Action callback = null, Action failedCallback = null) {
		fwcEndpoint.ClaimFWCSeason( receipt, email, shippingAddress, callback, failedCallback );
	}

	public void ClaimFWCSeasonRound(string receipt, string email, string shippingAddress, Action callback = null, Action failedCallback = null) {
		fwcEndpoint.ClaimFWCSeasonRound( receipt, email, shippingAddress, callback, failedCallback );
	}

	public void RanksPurchaseScoreCardUnlock(int userId, Action callback = null, Action failedCallback = null) {
		ranksEndpoint.RanksPurchaseScoreCardUnlock( callback, failedCallback );
	}

	public void RanksScoreCard(int userId, int userBikeId, string tableName, Action callback = null, Action failedCallback = null) {
		ranksEndpoint.RanksScoreCard( userId, userBikeId, tableName, callback, failedCallback );
	}

	/// <summary>
	/// Forwards division, number and scoreLT unchanged; scoreLT defaults to int.MaxValue.
	/// </summary>
	public void RanksLeaderBoardDivision(int division, int number = 20, int scoreLT = int.MaxValue, Action callback = null, Action failedCallback = null) {
		ranksEndpoint.RanksLeaderBoardDivision( division, number, scoreLT, callback, failedCallback );
	}

	public void RanksLeaderBoardPlayer(int userId, int numberGE = 10, int numberLT = 10, Action callback = null, Action failedCallback = null) {
		ranksEndpoint.RanksLeaderBoardPlayer( userId, numberGE, numberLT, callback, failedCallback );
	}

    private void GetFriendChallengeLeaderboard(Action callback = null, Action failedCallback = null) {
        challengeEndpoint.GetFriendChallengeLeaderboard(callback, failedCallback);
    }

    /// <summary>
    /// The inbox and news wrappers below pass one callback as both success and failure handler.
    /// </summary>
    public void GetInboxList(Action callback = null) {
        socialEndpoint.GetMessageList(callback, callback);
    }

    private void GetNewsRounds(Action callback = null) {
        socialEndpoint.GetNewsFeed(1, callback, callback);
    }

    private void GetNewsSeason(Action callback = null) {
        socialEndpoint.GetNewsFeed(2, callback, callback);
    }

    public void DeleteInboxMessage(Action callback = null) {
        socialEndpoint.DeleteInboxMessage(callback, callback);
    }

    public void MarkAsReadMessage(int msgId, Action callback = null ) {
        socialEndpoint.MarkAsReadMessage( msgId, callback, callback);
    }

    public void SendInboxMessage(Action callback = null) {
        socialEndpoint.SendInboxMessage(callback, callback);
    }

    public void SecretCodeInvite(string sCode, Action callback = null, Action failedCallback = null) {
        socialEndpoint.SecretCodeInvite(sCode, callback, failedCallback);
    }

    public void FollowPlayer(int followee_user_id, Action callback = null, Action failedCallback = null) {
        socialEndpoint.FollowPlayer(followee_user_id, callback, failedCallback);
    }

    public void GetFriendsList(Action callback = null, Action failedCallback = null) {
        socialEndpoint.FriendsList(callback, failedCallback);
    }

    public void ToggleFavoriteFriends(int fId, Action callback = null, Action failedCallback = null) {
        socialEndpoint.ToggleFriends(fId, callback, failedCallback);
    }

    public void DeleteFriends(int fId, Action callback = null, Action failedCallback = null) {
        socialEndpoint.DeleteUserFriends(fId, callback, failedCallback);
    }

    public void GetChallengeFriendsList(Action callback = null, Action failedCallback = null) {
        socialEndpoint.ChallengeFriendsList(callback, failedCallback);
    }

    public void PurchaseUpgrade(string userBikeId, string statKey, Action callback = null, Action failedCallback = null) {
        bikeEndpoint.PurchaseUpgrade(userBikeId, statKey, callback, failedCallback);
    }

    public void PurchaseUpgrade(string statKey, string currency, int amount, Action<string, int> callback = null, Action failedCallback = null) {
        bikeEndpoint.PurchaseUpgrade(statKey, currency, amount, callback, failedCallback);
    }

    public void UpgradeList(Action callback = null) {
        bikeEndpoint.UpgradeList(callback, callback);
    }

    public void PurchaseBike(int bike_id, int economy_id, string currency, Action callback = null, Action failedCallback = null) {
        bikeEndpoint.PurchaseBike(bike_id, economy_id, currency, callback, failedCallback);
    }

    /// <summary>
    /// Both UserBikes and UpdateUserBikes give callback for success and failure, so failedCallback
    /// is not used.
    /// </summary>
    public void UserBikes(Action callback = null, Action failedCallback = null) {
        bikeEndpoint.UserBikes(callback, callback);
    }

    public void UpdateUserBikes(Action callback = null, Action failedCallback = null) {
        bikeEndpoint.UpdateUserBikes(callback, callback);
    }

    public void FriendInfo(int id, Action callback = null, Action failedCallback = null) {
        socialEndpoint.FriendInfo(id, callback, failedCallback);
    }

    public void TournamentFriendInfo(int id, Action callback = null, Action failedCallback = null) {
        socialEndpoint.TournamentFriendInfo(id, callback, failedCallback);
    }

    public void ChallengeFriend(int circuitid, int opponentid, int score, Action callback = null, Action failedCallback = null) {
        challengeEndpoint.ChallengeFriend(circuitid, opponentid, score, callback, failedCallback);
    }

    public void AcceptChallengeFriend(int challengeId, Action callback = null, Action failedCallback = null) {
        challengeEndpoint.AcceptChallengeFriend(challengeId, callback, failedCallback);
    }

    public void RejectChallengeFriend(int challengeId, Action callback = null, Action failedCallback = null) {
        challengeEndpoint.RejectChallengeFriend(challengeId, callback, failedCallback);
    }

    public void FinishChallengeFriend(int challengeId, int score, Action callback = null, Action failedCallback = null) {
        challengeEndpoint.FinishChallenge(challengeId, score, callback, failedCallback);
    }

    public void UserChallengeInfo(Action callback = null, Action failedCallback = null) {
        challengeEndpoint.UserChallenges(callback, failedCallback);

    }

    public void SetLanguage(Action callback = null, Action failedCallback = null) {
        userEndpoint.SetLanguage(callback, failedCallback);
    }


    public void PostQuickRaceScore(string dataToSend, Action<Dictionary<string, object>, string> callback = null) {
        tournamentEndpoint.PostQuickRaceScore(dataToSend, callback);
    }

    public void PostTournamentList(Action callback = null, Action failedCallback = null) {
        tournamentEndpoint.PostTournamentList(callback, failedCallback);
    }

    public void PostTournamentLeaderboard(Action callback = null, Action failedCallback = null) {
        tournamentEndpoint.PostTournamentLeaderboard(callback, failedCallback);
    }

    public void PostTournamentJoin(Action callback = null, Action failedCallback = null) {
        tournamentEndpoint.PostTournamentJoin(callback, failedCallback);
    }

    public void PostTournamentRace(string dataToSend, int score, int userBikeId, Action callback = null, Action failedCallback = null) {
        tournamentEndpoint.PostTournamentRace(dataToSend, score, userBikeId, callback, failedCallback);
    }

    public void PostRaceAnalytics(string dataToSend, Action callback = null, Action failedCallback = null) {
        tournamentEndpoint.PostRaceAnalytics(dataToSend, callback, failedCallback);
    }

    /// <summary>
    /// Every optional string defaults to null and is forwarded as given.
    /// </summary>
    public void ClaimTournamentReward(string name, string receipt = null, string email = null, string shipping_address = null, string msgId = null, Action callback = null, Action failedCallback = null) {
        tournamentEndpoint.ClaimTournamentReward(name, receipt, email, shipping_address, msgId, callback, failedCallback);
    }

    /// <summary>
    /// The failure handler receives the response dictionary, while the success handler gets no
    /// arguments.
    /// </summary>
    public void PostIapReceiptCheck(string receiptCode, Action callback = null, Action<Dictionary<string, object>> failedCallback = null) {
        economyEndpoint.PostIapReceiptCheck(receiptCode, callback, failedCallback);
    }

    public void SendEncodedIap(string dataToSend, string receiptCode, int insecCurrency, int insecAmount, Action callback = null, Action<Dictionary<string, object>> failedCallback = null) {
        economyEndpoint.SendEncodedIap(dataToSend, receiptCode, insecCurrency, insecAmount, callback, failedCallback);
    }
}
