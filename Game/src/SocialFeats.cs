/*
 * Links a Facebook account to the game server and builds the social data the menus read: the
 * player's profile, a friends leaderboard, a division leaderboard, a list of invitable friends and
 * the inbox. Facebook Graph responses and server replies are parsed into dictionaries, copied into
 * Endpoints fields or Player values, and turned into the public lists on this singleton. The main
 * friends flow runs as a chain of callbacks: Graph friend ids, then the server FacebookFriends
 * call, then FriendsRanking, then PopulateRankedFriends, then the invitable-friends fetch, and
 * only then the caller's callback. rankList stays sorted by score with 1-based ranks after every
 * method that changes it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Facebook.Unity;
using Random = UnityEngine.Random;

/// <summary>
/// Reached through Singleton&lt;SocialFeats&gt;.Instance; its public lists are replaced or refilled
/// by the methods below.
/// </summary>
public class SocialFeats : Singleton<SocialFeats>
{
    public string inboxWriteMessage;
    /// <summary>
    /// Starts as the server's unreadMessageCount, then is recounted from inboxList when a non-empty
    /// message list arrives and that count is above zero.
    /// </summary>
    public int unreadMessages;
    /// <summary>
    /// Items go into inboxList or popupList by whether they carry a type_id key, not by which
    /// server array they came from.
    /// </summary>
    public List<MessageList> inboxList = new List<MessageList>();
    public List<MessageList> popupList = new List<MessageList>();
    public MessageList inboxMessage = new MessageList();

    /// <summary>
    /// Replaced as a whole by GetFbInvitableFriends; GetAdditionalInvitableFriends appends to it.
    /// </summary>
    public List<InvitableFriends> invitableFriends = new List<InvitableFriends>();
    /// <summary>
    /// Inserted as the limit(...) value of the invitable_friends Graph query.
    /// </summary>
    public int maxInvitableFriends = 10;
    /// <summary>
    /// Page cap for GetAdditionalInvitableFriends: iteratorCtr is reset to 0 in
    /// GetFbInvitableFriends and incremented once per extra page, so with a limit of 4 and a "next"
    /// link each time, four extra requests are made (the counter reaches 4 and 4 &gt; 4 fails).
    /// </summary>
    private int iteratorLimit = 4;
    private int iteratorCtr;

    public List<MenuFriendsList> friendsList = new List<MenuFriendsList>();
    public List<MenuFriendsList> challengeFriendsList = new List<MenuFriendsList>();
    /// <summary>
    /// After any update it is sorted by score from high to low and each entry's rank is set from 1
    /// upward.
    /// </summary>
    public List<RankList> rankList = new List<RankList>(); //coming from PopulateRankedFriends

    [SerializeField]
    public PlayerInfo RankedFriendInfo;
    [SerializeField]
    public ScoreCard ScoreCardInfo;

    public CategorizedStandings standingRounds;
    public CategorizedStandings standingSeasons;
    /// <summary>
    /// Holds the seconds left until the weekly friends leaderboard ends, not a date.
    /// </summary>
    public float WeeklyLeaderboardEndDate;
    /// <summary>
    /// Ranks here follow the server's order; the list is never sorted.
    /// </summary>
    public List<DivisionListEntry> divisionRankList = new List<DivisionListEntry>(); //coming from PopulateDivisionRanks

    public Texture2D adminPics;
    /// <summary>
    /// Set by UpdateLeaderboardScore.
    /// </summary>
    public bool higherScore;
    
    #region Connect To Facebook
    //01)ConnectToFacebook
    public void ConnectToFacebook(Action callback)
    {
        // The error branches below and the completion lambdas of PlayerFbInfo hide this popup
        // again.
        Singleton<Menu>.Instance.ShowProcessingPopup(true);
        // The callback reports success as an empty e string; any error text takes the else branch.
        FacebookApi.Login("email,public_profile,user_friends", (string s, string e) =>
        {
            Debug.Log("s:" + s + ",e:" + e);
            if (string.IsNullOrEmpty(e))
            {
                // Requests the profile fields PlayerFbInfo parses, with the picture sized 90 by
                // 56.
                FacebookApi.CallApi("me?fields=id,first_name,last_name,email,picture.width(90).height(56)", HttpMethod.GET, (ss, ee) =>
                {
                    // Both checks must pass: an empty error alone is not enough if the SDK reports
                    // no logged-in user.
                    if (FB.IsLoggedIn && string.IsNullOrEmpty(ee))
                    {
                        PlayerFbInfo(ss, ee, callback);
                    }
                    else
                    {
                        Debug.LogError("Facebook Login Attempt Failed!");
                        Debug.Log("Facebook Error: " + ee + "     PlayerID: " + Singleton<Player>.Instance.Id + "");
                        Singleton<Menu>.Instance.ShowProcessingPopup(false);
                    }
                }, null);
            }
            else
            {
                Debug.Log("Facebook Error: " + e + "     PlayerID: " + Singleton<Player>.Instance.Id + "");
                Singleton<Menu>.Instance.ShowProcessingPopup(false);
            }
        });
    }

    /// <summary>
    /// Runs the same profile query without a login step and hands the result to PlayerFbInfoLoadf;
    /// on an error it hides the popup but never invokes callback.
    /// </summary>
    public void InitializeFBUser(Action callback)
    {
        FacebookApi.CallApi("me?fields=id,first_name,last_name,email,picture.width(90).height(56)", HttpMethod.GET, (ss, ee) =>
        {
            if (string.IsNullOrEmpty(ee))
            {
                PlayerFbInfoLoadf(ss, ee, callback);
            }
            else
            {
                Singleton<Menu>.Instance.ShowProcessingPopup(false);
            }
        }, null);
    }

    /// <summary>
    /// Copies the profile into the Endpoints "Facebook" fields and Player, then calls
    /// ServerFbLogin; success and failure both hide the popup and invoke callback, with no startup
    /// loading after it.
    /// </summary>
    public void PlayerFbInfoLoadf(string s, string e, Action callback)
    {
        Dictionary<string, object> dict = WwwHandler.ConvertJsonToDict(s);

        // id, first_name and last_name must be present; a missing key throws KeyNotFoundException.
        Singleton<Endpoints>.Instance.EditEndpointFieldValue<object>("Facebook", "facebook_id", dict["id"]);
        Singleton<Endpoints>.Instance.EditEndpointFieldValue<object>("Facebook", "first_name", dict["first_name"]);
        Singleton<Endpoints>.Instance.EditEndpointFieldValue<object>("Facebook", "last_name", dict["last_name"]);
        // The username is both names joined with every space removed, so first name "A B" and last
        // name "C" give "ABC".
        Singleton<Endpoints>.Instance.EditEndpointFieldValue("Facebook", "username", (dict["first_name"].ToString() + dict["last_name"].ToString()).Replace(" ", string.Empty));

        // Email is optional in the response; when it is absent the endpoint gets an empty string
        // but Player.FBEmail keeps whatever value it had.
        if (dict.ContainsKey("email"))
        {
            Singleton<Endpoints>.Instance.EditEndpointFieldValue<object>("Facebook", "email", dict["email"]);
            Singleton<Player>.Instance.FBEmail = dict["email"].ToString();
        }
        else
        {
            Singleton<Endpoints>.Instance.EditEndpointFieldValue("Facebook", "email", string.Empty);
        }

        // Uses the current Player values; Id plus string.Empty turns the id into a string.
        HelpShift.Manager.Login(Singleton<Player>.Instance.Id + string.Empty, Singleton<Player>.Instance.Username, Singleton<Player>.Instance.FBEmail);

        // The URL sits under picture.data.url; if either level is not a dictionary the as cast
        // yields null and the next indexing throws.
        Dictionary<string, object> pictureDict = dict["picture"] as Dictionary<string, object>;
        Dictionary<string, object> dataDict = pictureDict["data"] as Dictionary<string, object>;
        Singleton<Player>.Instance.ProfilePicUrl = dataDict["url"].ToString();
        Singleton<Endpoints>.Instance.EditEndpointFieldValue<object>("Facebook", "profile_image_url", dataDict["url"]);

        // Both lambdas do the same thing, so the caller's callback runs whether the server login
        // succeeds or fails.
        Singleton<Endpoints>.Instance.ServerFbLogin(
                () =>
                {
                    Singleton<Menu>.Instance.ShowProcessingPopup(false);
                    if (callback != null)
                    {
                        callback();
                    }
                },
                () =>
                {
                    Singleton<Menu>.Instance.ShowProcessingPopup(false);
                    if (callback != null)
                    {
                        callback();
                    }
                });
    }
    
    /// <summary>
    /// Parses the profile exactly as PlayerFbInfoLoadf does, but after a successful server login it
    /// runs a chain of server calls in a set order, each one started only from the success lambda
    /// of the one before.
    /// </summary>
    public void PlayerFbInfo(string s, string e, Action callback)
    {
        Dictionary<string, object> dict = WwwHandler.ConvertJsonToDict(s);

        Singleton<Endpoints>.Instance.EditEndpointFieldValue<object>("Facebook", "facebook_id", dict["id"]);
        Singleton<Endpoints>.Instance.EditEndpointFieldValue<object>("Facebook", "first_name", dict["first_name"]);
        Singleton<Endpoints>.Instance.EditEndpointFieldValue<object>("Facebook", "last_name", dict["last_name"]);
        Singleton<Endpoints>.Instance.EditEndpointFieldValue("Facebook", "username", (dict["first_name"].ToString() + dict["last_name"].ToString()).Replace(" ", string.Empty));

        if (dict.ContainsKey("email"))
        {
            Singleton<Endpoints>.Instance.EditEndpointFieldValue<object>("Facebook", "email", dict["email"]);
            Singleton<Player>.Instance.FBEmail = dict["email"].ToString();
        }
        else
        {
            Singleton<Endpoints>.Instance.EditEndpointFieldValue("Facebook", "email", string.Empty);
        }

        HelpShift.Manager.Login(Singleton<Player>.Instance.Id + string.Empty, Singleton<Player>.Instance.Username, Singleton<Player>.Instance.FBEmail);

        Dictionary<string, object> pictureDict = dict["picture"] as Dictionary<string, object>;
        Dictionary<string, object> dataDict = pictureDict["data"] as Dictionary<string, object>;
        Singleton<Player>.Instance.ProfilePicUrl = dataDict["url"].ToString();
        Singleton<Endpoints>.Instance.EditEndpointFieldValue<object>("Facebook", "profile_image_url", dataDict["url"]);

        Singleton<Endpoints>.Instance.ServerFbLogin(
        () =>
        {
            // Order of the chain: LoadStartup, GetEquippedBikeLocal, two UpdateCurrencyAmount
            // calls, GetUserSecret, then PostTournamentList; a failure at any step hides the
            // popup, invokes callback and skips the steps after it.
            Singleton<Endpoints>.Instance.LoadStartup(
               () =>
               {
                   // Cleared once startup data has loaded.
                   Singleton<Game>.Instance.FriendsRankingInvalidated = false;
                   Singleton<Endpoints>.Instance.GetEquippedBikeLocal(
                   () =>
                   {
                       // Both currency calls pass an amount of 0 with "add".
                       Singleton<Endpoints>.Instance.UpdateCurrencyAmount(1, 0, "add",
                       () =>
                       {
                           Singleton<Endpoints>.Instance.UpdateCurrencyAmount(2, 0, "add",
                           () =>
                           {
                               // GetUserSecret is given only a success lambda here.
                               Singleton<Endpoints>.Instance.GetUserSecret(
                               () =>
                               {
                                   // Set before PostTournamentList is called.
                                   Singleton<Tournament>.Instance.updateLeaderboards = true;
                                   Singleton<Endpoints>.Instance.PostTournamentList(
                                   () =>
                                   {
                                       Singleton<Menu>.Instance.ShowProcessingPopup(false);
                                       if (callback != null)
                                       {
                                           callback();
                                       }
                                   },
                                   () =>
                                   {
                                       Singleton<Menu>.Instance.ShowProcessingPopup(false);
                                       if (callback != null)
                                       {
                                           callback();
                                       }
                                   });
                               });
                           },
                           () =>
                           {
                               Singleton<Menu>.Instance.ShowProcessingPopup(false);
                               if (callback != null)
                               {
                                   callback();
                               }
                           });
                       },
                       () =>
                       {
                           Singleton<Menu>.Instance.ShowProcessingPopup(false);
                           if (callback != null)
                           {
                               callback();
                           }
                       });
                   },
                   () =>
                   {
                       Singleton<Menu>.Instance.ShowProcessingPopup(false);
                       if (callback != null)
                       {
                           callback();
                       }
                   });
               },
               () =>
               {
                   Singleton<Menu>.Instance.ShowProcessingPopup(false);
                   if (callback != null)
                   {
                       callback();
                   }
               });
        },
        () =>
        {
            Singleton<Menu>.Instance.ShowProcessingPopup(false);
            if (callback != null)
            {
                callback();
            }
        });
    }

    #endregion

    #region Facebook Friends List

    /// <summary>
    /// Fetches the ranking from the server and passes it to PopulateRankedFriends, which invokes
    /// getRankingCallback once rankList is rebuilt.
    /// </summary>
    public void FriendsRanking(Action getRankingCallback)
    {
        Singleton<Endpoints>.Instance.FriendsRanking((Dictionary<string, object> rankedFriends) =>
        {
            PopulateRankedFriends(rankedFriends, getRankingCallback);
        }, null);
    }

    /// <summary>
    /// The callback runs only at the end of the chain: FacebookFriends, FriendsRanking,
    /// PopulateRankedFriends, then GetFbInvitableFriends.
    /// </summary>
    public void GetFbFriendsWhoAllowedIxraLia(Action callback)
    {
        FacebookApi.CallApi("me?fields=friends", HttpMethod.GET, (s, e) =>
        {
            // Builds a comma-separated id list, for example three friends with ids 1, 2 and 3 give
            // "1,2,3"; the error string e is not checked, and without a "friends" key an empty
            // string is still sent.
            string fbIds = string.Empty;
            Dictionary<string, object> dict = WwwHandler.ConvertJsonToDict(s);

            if (dict.ContainsKey("friends"))
            {
                Dictionary<string, object> friendsDict = dict["friends"] as Dictionary<string, object>;
                List<object> data = friendsDict["data"] as List<object>;
                for (int i = 0; i < data.Count; i++)
                {
                    Dictionary<string, object> idDict = data[i] as Dictionary<string, object>;

                    fbIds += idDict["id"].ToString();
                    // The comma is added after every id but the last, so there is no trailing
                    // separator.
                    if (i < data.Count - 1)
                    {
                        fbIds += ",";
                    }
                }
            }

            // The ranking is fetched only after the server has taken the id list.
            Singleton<Endpoints>.Instance.FacebookFriends(fbIds, () =>
            {
                Debug.Log("FacebookFriends " + fbIds);
                Singleton<Endpoints>.Instance.FriendsRanking((Dictionary<string, object> rankedFriends) =>
                {
                    PopulateRankedFriends(rankedFriends, () =>
                    {
                        GetFbInvitableFriends(callback);
                    });
                }, null);
            });
        }, null);
    }

    /// <summary>
    /// Rebuilds rankList from the "friends" array, makes sure it is not empty, sorts and ranks it,
    /// invokes callback, then reads the weekly end time.
    /// </summary>
    public void PopulateRankedFriends(Dictionary<string, object> rankedFriends, Action callback = null)
    {
        List<object> data = new List<object>();
        if (rankedFriends.ContainsKey("friends"))
        {
            data = rankedFriends["friends"] as List<object>;
        }

        // With an empty array rankList keeps its earlier contents rather than being cleared.
        if (data.Count != 0)
        {
            rankList = ListUtils.RankListExt(new List<RankList>(), data);
        }

        // If nothing is left, a single entry for the player is added, with bike details only when
        // a bike is equipped, so the list holds at least one entry after this method.
        if (rankList.Count == 0)
        {
            RankList listEntry = new RankList();
            listEntry.userId = Singleton<Player>.Instance.Id;
            listEntry.name = Singleton<Player>.Instance.Username;
            if (Singleton<Bikes>.Instance.equippedBike != null)
            {
                listEntry.bikeImage = Singleton<Bikes>.Instance.equippedBike.ImageUrl;
                listEntry.upgradesCount = Singleton<Bikes>.Instance.equippedBike.UpgradeCount;
                listEntry.upgradesTotal = Singleton<Bikes>.Instance.equippedBike.TotalUpgrades;
            }
            rankList.Add(listEntry);
        }

        // Sorts from high to low score; List.Sort is not stable, so entries with equal scores may
        // come out in any order.
        rankList.Sort(delegate (RankList x, RankList y) {
            return y.score.CompareTo(x.score);
        });

        // Ties still get distinct ranks: scores 500, 300, 300 become ranks 1, 2, 3.
        int rankCtr = 1;
        foreach (RankList entry in rankList)
        {
            entry.rank = rankCtr;
            rankCtr++;
        }

        // The callback runs before WeeklyLeaderboardEndDate is updated below, so it still sees the
        // earlier value.
        if (callback != null)
        {
            callback();
        }

        // endDate must be present whenever currentDateTime is; for example 10:00 and 12:30 on the
        // same day give 9000 seconds; both are parsed with the current culture.
        if (rankedFriends.ContainsKey("currentDateTime"))
        {
            DateTime currentDateTime = DateTime.Parse(rankedFriends["currentDateTime"].ToString());
            TimeSpan timeSpan = DateTime.Parse(rankedFriends["endDate"].ToString()).Subtract(currentDateTime);
            WeeklyLeaderboardEndDate = (float)timeSpan.TotalSeconds;
            Singleton<Counter>.Instance.NewEndDateFriendLeaderBoard = rankedFriends["endDate"].ToString();
        }
    }

    /// <summary>
    /// Reapplies the same sort and 1-based ranking as PopulateRankedFriends without fetching, for
    /// use after scores change in place.
    /// </summary>
    public void SortRankList()
    {
        rankList.Sort(delegate (RankList x, RankList y) {
            return y.score.CompareTo(x.score);
        });

        int rankCtr = 1;
        foreach (RankList entry in rankList)
        {
            entry.rank = rankCtr;
            rankCtr++;
        }
    }

    /// <summary>
    /// Fills divisionRankList from the "leaderBoard" array and numbers entries in the order
    /// received; an empty array keeps the previous list, which is then renumbered.
    /// </summary>
    public void PopulateDivisionRanks(Dictionary<string, object> rankedFriends, Action callback = null)
    {
        List<object> data = new List<object>();
        if (rankedFriends.ContainsKey("leaderBoard"))
        {
            data = rankedFriends["leaderBoard"] as List<object>;
        }

        if (data.Count != 0)
        {
            divisionRankList = ListUtils.DivisionListExt(new List<DivisionListEntry>(), data);
        }

        int rankCtr = 1;
        foreach (DivisionListEntry entry in divisionRankList)
        {
            entry.rank = rankCtr;
            rankCtr++;
        }

        if (callback != null)
        {
            callback();
        }
    }
    #endregion

    #region  Facebook Invitable Friends List
    /// <summary>
    /// Resets the page counter, then replaces invitableFriends with the first page; callback runs
    /// whether or not the response has the invitable_friends key, and the error string is not
    /// checked.
    /// </summary>
    private void GetFbInvitableFriends(Action callback)
    {
        iteratorCtr = 0;
        // With maxInvitableFriends at 10 the query ends in "limit(10)".
        FacebookApi.CallApi("me?fields=invitable_friends.fields(name,picture.width(90).height(56)).limit(" + maxInvitableFriends + ")", HttpMethod.GET, (s, e) =>
        {
            Dictionary<string, object> dict = WwwHandler.ConvertJsonToDict(s);


            if (dict.ContainsKey("invitable_friends"))
            {
                Dictionary<string, object> invitableDict = dict["invitable_friends"] as Dictionary<string, object>;
                Dictionary<string, object> paging = invitableDict["paging"] as Dictionary<string, object>;
                invitableFriends = ListUtils.InvitableFriendsExt(new List<InvitableFriends>(), invitableDict["data"] as List<object>);

                if (callback != null)
                {
                    callback();
                }
            }
            else
            {
                if (callback != null)
                {
                    callback();
                }
            }
        }, null);
    }

    /// <summary>
    /// Follows a paging "next" URL, appends that page's friends to invitableFriends and recurses
    /// until the page cap is reached or no "next" link remains, then invokes callback once.
    /// </summary>
    private void GetAdditionalInvitableFriends(string url, Action callback)
    {
        iteratorCtr++;
        WwwHandler.GetRequest<string>(url, (object obj, bool isError) =>
        {
            Dictionary<string, object> dict = WwwHandler.ConvertJsonToDict(obj);
            Dictionary<string, object> paging = dict["paging"] as Dictionary<string, object>;

            foreach (Dictionary<string, object> item in dict["data"] as List<object>)
            {
                invitableFriends.Add(new InvitableFriends(item));
            }

            // The counter was already incremented at entry, so this test decides whether another
            // request fits under the cap.
            if (iteratorLimit > iteratorCtr && paging.ContainsKey("next"))
            {
                GetAdditionalInvitableFriends(paging["next"].ToString(), callback);
            }
            else
            {
                if (callback != null)
                {
                    callback();
                }
            }
        }, null, null);
    }
    #endregion

    #region Update LeaderboardScore
    /// <summary>
    /// Expects rankList to hold an entry for the player (PopulateRankedFriends adds one when the
    /// server sends none); Find returns null otherwise.
    /// </summary>
    public void UpdateLeaderboardScore(int score)
    {
        RankList list = rankList.Find(delegate (RankList o) {
            return o.userId == Singleton<Player>.Instance.Id;
        });

        // Level and XP are copied every time, even when the score does not improve.
        list.userLevel = Singleton<Player>.Instance.UserLevel;
        list.userXp = Singleton<Player>.Instance.UserXp;

        // Only a strictly higher score replaces the stored one; an equal score takes the else
        // branch and clears higherScore.
        if (list.score < score)
        {
            list.UpdateRankList(Singleton<Player>.Instance.UserInfo, score);

            // A higher score with RaceOrdinal below 3 leaves higherScore at its previous value.
            if (Singleton<Player>.Instance.RaceOrdinal >= 3)
            {
                higherScore = true;
            }
        }
        else
        {
            higherScore = false;
        }

        // Re-sorts so the player's new score moves them to the right rank.
        rankList.Sort(delegate (RankList x, RankList y) {
            return y.score.CompareTo(x.score);
        });

        int rankCtr = 1;
        foreach (RankList entry in rankList)
        {
            entry.rank = rankCtr;
            rankCtr++;
        }
    }
    #endregion

    #region Inbox Messages
    /// <summary>
    /// Parses the raw reply, updates the player's coins and diamonds when those keys are present,
    /// then hands the dictionary to the other overload.
    /// </summary>
    public void PopulateInboxMessages(object obj)
    {
        Dictionary<string, object> dict = WwwHandler.ConvertJsonToDict(obj);

        if (dict.ContainsKey("coins"))
        {
            Singleton<Player>.Instance.PlayerCoins = System.Convert.ToInt32(dict["coins"]);
        }
        if (dict.ContainsKey("diamonds"))
        {
            Singleton<Player>.Instance.PlayerDiamond = System.Convert.ToInt32(dict["diamonds"]);
        }
        PopulateInboxMessages(dict);
    }
    //3)Inbox Messages
    public void PopulateInboxMessages(Dictionary<string, object> dict)
    {
        // Without this key the previous count is kept.
        if (dict.ContainsKey("unreadMessageCount"))
        {
            unreadMessages = System.Convert.ToInt32(dict["unreadMessageCount"]);
        }
        List<object> dataList = new List<object>();
        List<object> popupDataList = new List<object>();

        if (dict.ContainsKey("data"))
        {
            dataList = dict["data"] as List<object>;
        }

        if (dict.ContainsKey("unreadPopUpMessages"))
        {
            popupDataList = dict["unreadPopUpMessages"] as List<object>;
        }

        // Each list is cleared only when its array is non-empty, so an empty or missing array
        // leaves the old messages in place.
        if (popupDataList.Count > 0)
        {
            popupList.Clear();
            // ConstructMessageList sends each item to popupList or inboxList by its own keys, so
            // this call can also add to inboxList.
            ConstructMessageList(popupDataList);
        }

        if (dataList.Count > 0)
        {
            inboxList.Clear();
            ConstructMessageList(dataList);

            // Replaces the server count with the number of entries in inboxList whose isRead is
            // false, so a server count of 5 with 3 unread entries gives 3.
            if (unreadMessages > 0)
            {
                unreadMessages = 0;

                foreach (var item in inboxList)
                {
                    if (item.isRead == false)
                    {
                        unreadMessages++;
                    }
                }
                Singleton<SocialFeats>.Instance.unreadMessages = unreadMessages;
            }
        }
        else
        {
            Singleton<SocialFeats>.Instance.unreadMessages = unreadMessages;
        }
    }

    /// <summary>
    /// Turns each raw item into a MessageList: items with type_id go to popupList with a few
    /// fields, all others go to inboxList with sender, read state and a mapped message type.
    /// </summary>
    private void ConstructMessageList(List<object> obj)
    {
        MessageList tempdata;
        foreach (object item in obj)
        {
            Dictionary<string, object> j = item as Dictionary<string, object>;
            tempdata = new MessageList();

            if (j.ContainsKey("type_id"))
            {
                // Numbers are parsed from their string form, so a missing key or a non-numeric
                // value throws and stops the rest of the list.
                tempdata.typeId = int.Parse(j["type_id"].ToString());
                tempdata.id = int.Parse(j["id"].ToString());
                tempdata.subject = j["subject"].ToString();
                tempdata.message = j["message"].ToString();
                tempdata.userId = int.Parse(j["from_user_id"].ToString());
                popupList.Add(tempdata);
            }
            else
            {
                tempdata.id = int.Parse(j["id"].ToString());
                tempdata.userId = int.Parse(j["sender_user_id"].ToString());
                tempdata.subject = j["subject"].ToString();
                tempdata.message = j["message"].ToString();
                tempdata.username = j["sender_username"].ToString();
                tempdata.senderImageUrl = j["sender_profile_picture"].ToString();
                tempdata.elapseTime = j["elapse_time"].ToString();
                // Only an is_read value of 1 marks the message read; any other integer leaves it
                // unread.
                tempdata.isRead = int.Parse(j["is_read"].ToString()) == 1 ? true : false;

                // The state key must exist; a null value becomes an empty string.
                if (j["state"] != null)
                    tempdata.state = j["state"].ToString();
                else
                    tempdata.state = string.Empty;

                // Ids without a branch here, such as 8 or 12, fall through to Normal, the same as
                // id 1.
                int msgTypeId = int.Parse(j["message_type_id"].ToString());
                if (msgTypeId == 1)
                {
                    tempdata.messageTypeId = InboxMessageType.Normal;
                }
                else if (msgTypeId == 2)
                {
                    tempdata.messageTypeId = InboxMessageType.ChallengeInvitation;
                }
                else if (msgTypeId == 3)
                {
                    tempdata.messageTypeId = InboxMessageType.ChallengeRejected;
                }
                else if (msgTypeId == 4)
                {
                    tempdata.messageTypeId = InboxMessageType.ChallengeAccepted;
                }
                else if (msgTypeId == 5)
                {
                    tempdata.messageTypeId = InboxMessageType.Reward;
                }
                else if (msgTypeId == 6)
                {
                    tempdata.messageTypeId = InboxMessageType.Leaderboard;
                }
                else if (msgTypeId == 7)
                {
                    tempdata.messageTypeId = InboxMessageType.TournamentReward;
                }
                else if (msgTypeId == 9)
                {
                    tempdata.messageTypeId = InboxMessageType.ChallengeFinished;
                }
                else if (msgTypeId == 10)
                {
                    tempdata.messageTypeId = InboxMessageType.FWCSeason;
                }
                else if (msgTypeId == 11)
                {
                    tempdata.messageTypeId = InboxMessageType.FWCRound;
                }
                else if (msgTypeId == 14)
                {
                    tempdata.messageTypeId = InboxMessageType.HackerNotification;
                }
                else if (msgTypeId == 15)
                {
                    tempdata.messageTypeId = InboxMessageType.DivisionPromotion;
                }
                else if (msgTypeId == 16)
                {
                    tempdata.messageTypeId = InboxMessageType.DivisionRelegation;
                }
                else if (msgTypeId == 17)
                {
                    tempdata.messageTypeId = InboxMessageType.BikesOnSale;
                }
                else if (msgTypeId == 20)
                {
                    tempdata.messageTypeId = InboxMessageType.PaddockClubJoin;
                }
                else if (msgTypeId == 25)
                {
                    tempdata.messageTypeId = InboxMessageType.Generic;
                }
                else
                {
                    tempdata.messageTypeId = InboxMessageType.Normal;
                }
                inboxList.Add(tempdata);
            }
            // Runs for both kinds of item; any earlier social entries on the message are cleared
            // and replaced by a single "facebook" entry.
            if (j.ContainsKey("social"))
            {
                var social = j["social"] as Dictionary<string, object>;
                if (social != null && social.ContainsKey("facebook"))
                {
                    var facebook = social["facebook"] as Dictionary<string, object>;
                    tempdata.social.Clear();
                    SocialFriendsList socData = new SocialFriendsList();
                    socData.type = "facebook";
                    // Each Facebook field is copied only when its key is present, leaving the
                    // others at their defaults.
                    if (facebook.ContainsKey("facebook_id"))
                    {
                        socData.id = facebook["facebook_id"].ToString();
                    }
                    if (facebook.ContainsKey("facebook_username"))
                    {
                        socData.username = facebook["facebook_username"].ToString();
                    }
                    if (facebook.ContainsKey("facebook_first_name"))
                    {
                        socData.fname = facebook["facebook_first_name"].ToString();
                    }
                    if (facebook.ContainsKey("facebook_last_name"))
                    {
                        socData.lname = facebook["facebook_last_name"].ToString();
                    }
                    if (facebook.ContainsKey("facebook_email"))
                    {
                        socData.email = facebook["facebook_email"].ToString();
                    }

                    if (facebook.ContainsKey("facebook_profile_image_url"))
                    {
                        socData.imageUrl = facebook["facebook_profile_image_url"].ToString();
                    }

                    tempdata.social.Add(socData);
                }
            }
        }
    }
    #endregion
}
