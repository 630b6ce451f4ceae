/*
 * Sends the game's social requests (login, friends, inbox, following, news standings) and stores
 * their results on shared singletons. Awake subscribes to Player events so that a new GUID or
 * access token is written into the stored fields of each endpoint. Each public method follows the
 * same order. It writes its per-call fields with EditEndpointFieldValue, then reads the endpoint's
 * URL and post fields, and sends the request through WwwHandler. The reply is parsed as JSON. An
 * error goes to ErrorPopup, and on success the data is saved to SocialFeats, Player or a callback
 * argument before the success callback runs.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SocialEndpointController : IxraLiaEndpointController
{
	/// <summary>
	/// The two handlers are anonymous, so they are never unsubscribed. They must be attached before
	/// the Player events fire; a value raised earlier is never copied into the endpoints.
	/// </summary>
	private void Awake()
	{
		// Whatever string the GUID event passes becomes the "guid" field of the "Facebook"
		// endpoint, which is the endpoint ServerFbLogin posts.
		Player.OnUpdateGUID += (Player.UpdateGUID)delegate(string accessToken)
		{
			EditEndpointFieldValue("Facebook", "guid", accessToken);
		};
		// The token goes into every endpoint this class uses except "Facebook", which is 16 names.
		// An endpoint left off this list keeps its old token, so a new authenticated endpoint
		// needs a line here. "UserFriendList", "NewsRounds" and "NewsSeason" are sent with
		// GetRequest, which receives only the URL.
		Player.OnUpdateAccessToken += (Player.UpdateAccessToken)delegate(string accessToken)
		{
			EditEndpointFieldValue("FriendInfo", "access_token", accessToken);
			EditEndpointFieldValue("TournamentFriendInfo", "access_token", accessToken);
			EditEndpointFieldValue("FacebookFriends", "access_token", accessToken);
			EditEndpointFieldValue("FriendsRanking", "access_token", accessToken);
			EditEndpointFieldValue("ListMessage", "access_token", accessToken);
			EditEndpointFieldValue("NewsRounds", "access_token", accessToken);
			EditEndpointFieldValue("NewsSeason", "access_token", accessToken);
			EditEndpointFieldValue("DeleteMessage", "access_token", accessToken);
			EditEndpointFieldValue("SendMessage", "access_token", accessToken);
			EditEndpointFieldValue("MessageMarkRead", "access_token", accessToken);
			EditEndpointFieldValue("FriendSecretInvite", "access_token", accessToken);
			EditEndpointFieldValue("FollowPlayer", "access_token", accessToken);
			EditEndpointFieldValue("UserFriendList", "access_token", accessToken);
			EditEndpointFieldValue("FavoriteFriendToggle", "access_token", accessToken);
			EditEndpointFieldValue("RemoveFriend", "access_token", accessToken);
			EditEndpointFieldValue("ChallengeFriendList", "access_token", accessToken);
		};
	}

	/// <summary>
	/// There are two error paths. If the transport reports isError, the raw reply text is shown. If
	/// the server answers with an "error" key, that value is shown. In both cases ErrorPopup
	/// receives failedCallback. On success the reply's "access_token" is stored on the Player
	/// singleton before callback runs.
	/// </summary>
	public void ServerFbLogin(Action callback = null, Action failedCallback = null)
	{
		WwwHandler.PostRequest<string>(endpointSettings.GetUrl("Facebook"), endpointSettings.GetPostFields("Facebook"), delegate(object obj, bool isError)
		{
			// The reply is parsed before isError is checked, so the conversion also runs on error
			// payloads, even though that branch never reads the result.
			Dictionary<string, object> dictionary2 = WwwHandler.ConvertJsonToDict(obj);
			if (!isError)
			{
				if (dictionary2.ContainsKey("error"))
				{
					ErrorPopup(dictionary2["error"].ToString(), failedCallback);
				}
				else
				{
					// This is a direct indexer, so a success reply without "access_token" throws
					// KeyNotFoundException inside the handler, and neither callback runs.
					Singleton<Player>.Instance.AccessToken = dictionary2["access_token"].ToString();
					callback?.Invoke();
				}
			}
			else
			{
				ErrorPopup(obj.ToString(), failedCallback);
			}
		}, TimedCallback);
	}

	/// <summary>
	/// fbIds is passed through unchanged as "fb_ids". The reply is checked only for an "error" key
	/// and is not stored.
	/// </summary>
	public void FacebookFriends(string fbIds, Action callback = null, Action failedCallback = null)
	{
		EditEndpointFieldValue("FacebookFriends", "fb_ids", fbIds);
		WwwHandler.PostRequest<string>(endpointSettings.GetUrl("FacebookFriends"), endpointSettings.GetPostFields("FacebookFriends"), delegate(object obj, bool isError)
		{
			Dictionary<string, object> dictionary = WwwHandler.ConvertJsonToDict(obj);
			if (!isError)
			{
				if (dictionary.ContainsKey("error"))
				{
					ErrorPopup(dictionary["error"].ToString(), failedCallback);
				}
				else
				{
					callback?.Invoke();
				}
			}
			else
			{
				ErrorPopup(obj.ToString(), failedCallback);
			}
		}, TimedCallback);
	}

	/// <summary>
	/// The whole parsed reply goes to the caller, which must interpret the ranking itself. No copy
	/// is kept on SocialFeats.
	/// </summary>
	public void FriendsRanking(Action<Dictionary<string, object>> callback = null, Action failedCallback = null)
	{
		WwwHandler.PostRequest<string>(endpointSettings.GetUrl("FriendsRanking"), endpointSettings.GetPostFields("FriendsRanking"), delegate(object obj, bool isError)
		{
			Dictionary<string, object> response = WwwHandler.ConvertJsonToDict(obj);
			if (!isError)
			{
				if (response.ContainsKey("error"))
				{
					ErrorPopup(response["error"].ToString(), failedCallback);
				}
				else
				{
					callback?.Invoke(response);
				}
			}
			else
			{
				ErrorPopup(obj.ToString(), failedCallback);
			}
		}, TimedCallback);
	}

	/// <summary>
	/// Paging is overwritten on every call to page 1 with 10 entries, so later pages are never
	/// requested from here.
	/// </summary>
	public void GetMessageList(Action callback = null, Action failedCallback = null)
	{
		EditEndpointFieldValue("ListMessage", "per_page", 10);
		EditEndpointFieldValue("ListMessage", "page", 1);
		WwwHandler.PostRequest<string>(endpointSettings.GetUrl("ListMessage"), endpointSettings.GetPostFields("ListMessage"), delegate(object obj, bool isError)
		{
			Dictionary<string, object> serverInbox = WwwHandler.ConvertJsonToDict(obj);
			if (!isError)
			{
				if (serverInbox.ContainsKey("error"))
				{
					ErrorPopup(serverInbox["error"].ToString(), failedCallback);
				}
				else
				{
					// The inbox is populated before callback, so the callback can read SocialFeats
					// immediately.
					Singleton<SocialFeats>.Instance.PopulateInboxMessages(serverInbox);
					callback?.Invoke();
				}
			}
			else
			{
				ErrorPopup(obj.ToString(), failedCallback);
			}
		}, TimedCallback);
	}

	/// <summary>
	/// The sender and message id come from SocialFeats.inboxMessage, so the caller must select the
	/// message there first. The handler ignores its arguments and invokes callback once the request
	/// completes.
	/// </summary>
	public void DeleteInboxMessage(Action callback = null, Action failedCallback = null)
	{
		EditEndpointFieldValue("DeleteMessage", "from_user_id", Singleton<SocialFeats>.Instance.inboxMessage.userId);
		EditEndpointFieldValue("DeleteMessage", "message_id", Singleton<SocialFeats>.Instance.inboxMessage.id);
		WwwHandler.PostRequest<string>(endpointSettings.GetUrl("DeleteMessage"), endpointSettings.GetPostFields("DeleteMessage"), delegate
		{
			callback?.Invoke();
		}, TimedCallback);
	}

	/// <summary>
	/// The receiver and type come from the selected inboxMessage, and the text comes from
	/// inboxWriteMessage. Both must be set before calling. The message type is cast to int for the
	/// post field.
	/// </summary>
	public void SendInboxMessage(Action callback = null, Action failedCallback = null)
	{
		EditEndpointFieldValue("SendMessage", "receiver_user_id", Singleton<SocialFeats>.Instance.inboxMessage.userId);
		EditEndpointFieldValue("SendMessage", "type_id", (int)Singleton<SocialFeats>.Instance.inboxMessage.messageTypeId);
		EditEndpointFieldValue("SendMessage", "message", Singleton<SocialFeats>.Instance.inboxWriteMessage);
		WwwHandler.PostRequest<string>(endpointSettings.GetUrl("SendMessage"), endpointSettings.GetPostFields("SendMessage"), delegate(object obj, bool isError)
		{
			Dictionary<string, object> serverInbox = WwwHandler.ConvertJsonToDict(obj);
			callback?.Invoke();
		}, TimedCallback);
	}

	/// <summary>
	/// Only "message_id" changes per call. The reply goes to MarkAsReadMessageCallback rather than
	/// to an inline handler.
	/// </summary>
	public void MarkAsReadMessage(int msgId, Action callback = null, Action failedCallback = null)
	{
		EditEndpointFieldValue("MessageMarkRead", "message_id", msgId);
		WwwHandler.PostRequest<string>(endpointSettings.GetUrl("MessageMarkRead"), endpointSettings.GetPostFields("MessageMarkRead"), MarkAsReadMessageCallback, TimedCallback);
	}

	private void MarkAsReadMessageCallback(object obj, bool isError)
	{
	}

	/// <summary>
	/// The code is posted as "secret" exactly as given. Success is only signalled through callback.
	/// </summary>
	public void SecretCodeInvite(string secretCode, Action callback = null, Action failedCallback = null)
	{
		EditEndpointFieldValue("FriendSecretInvite", "secret", secretCode);
		WwwHandler.PostRequest<string>(endpointSettings.GetUrl("FriendSecretInvite"), endpointSettings.GetPostFields("FriendSecretInvite"), delegate(object obj, bool isError)
		{
			Dictionary<string, object> input = WwwHandler.ConvertJsonToDict(obj);
			if (!isError)
			{
				if (input.ContainsKey("error"))
				{
					ErrorPopup(input["error"].ToString(), failedCallback);
				}
				else
				{
					callback?.Invoke();
				}
			}
			else
			{
				ErrorPopup(obj.ToString(), failedCallback);
			}
		}, TimedCallback);
	}

	/// <summary>
	/// The followee id is written as "followee" before the post. The reply is checked only for an
	/// "error" key.
	/// </summary>
	public void FollowPlayer(int followee_user_id, Action callback = null, Action failedCallback = null)
	{
		EditEndpointFieldValue("FollowPlayer", "followee", followee_user_id);
		WwwHandler.PostRequest<string>(endpointSettings.GetUrl("FollowPlayer"), endpointSettings.GetPostFields("FollowPlayer"), delegate(object obj, bool isError)
		{
			Dictionary<string, object> response = WwwHandler.ConvertJsonToDict(obj);
			if (!isError)
			{
				if (response.ContainsKey("error"))
				{
					ErrorPopup(response["error"].ToString(), failedCallback);
				}
				else
				{
					callback?.Invoke();
				}
			}
			else
			{
				ErrorPopup(obj.ToString(), failedCallback);
			}
		}, TimedCallback);
	}

	/// <summary>
	/// This is a GET with only the URL, so no post fields are sent. The reply is parsed twice:
	/// first as an object to look for "error", then as an array of friend objects.
	/// </summary>
	public void FriendsList(Action callback = null, Action failedCallback = null)
	{
		WwwHandler.GetRequest<string>(endpointSettings.GetUrl("UserFriendList"), delegate(object obj, bool isError)
		{
			Dictionary<string, object> dictionary = WwwHandler.ConvertJsonToDict(obj);
			if (!isError)
			{
				if (dictionary.ContainsKey("error"))
				{
					// On an "error" key this branch only hides the processing popup.
					Singleton<Menu>.Instance.ShowProcessingPopup(false);
				}
				else
				{
					// Each array element is cast with "as". An element that is not a JSON object
					// becomes null, and ContainsKey on it then throws.
					List<object> list = WwwHandler.ConvertJsonToList(obj);
					// The list is replaced before any entry is parsed. A parse exception partway
					// through leaves only the friends added so far.
					Singleton<SocialFeats>.Instance.friendsList = new List<MenuFriendsList>();
					Singleton<SocialFeats>.Instance.friendsList.Clear();
					for (int i = 0; i < list.Count; i++)
					{
						Dictionary<string, object> dictionary2 = list[i] as Dictionary<string, object>;
						// Every key is optional. A missing key leaves the MenuFriendsList default.
						// int.Parse throws FormatException on non-integer text such as "abc".
						MenuFriendsList friendsList = new MenuFriendsList();
						if (dictionary2.ContainsKey("id"))
						{
							friendsList.id = int.Parse(dictionary2["id"].ToString());
						}
						if (dictionary2.ContainsKey("name"))
						{
							friendsList.name = dictionary2["name"].ToString();
						}
						if (dictionary2.ContainsKey("is_favorite"))
						{
							// The value is parsed as an integer, and any nonzero value counts as
							// favourite. For example, "1" or "5" gives true and "0" gives false.
							friendsList.isFavorite = ((int.Parse(dictionary2["is_favorite"].ToString()) != 0) ? true : false);
						}
						if (dictionary2.ContainsKey("level"))
						{
							friendsList.level = int.Parse(dictionary2["level"].ToString());
						}
						if (dictionary2.ContainsKey("recent_activity"))
						{
							friendsList.recentActivity = dictionary2["recent_activity"].ToString();
						}
						if (dictionary2.ContainsKey("profile_picture"))
						{
							friendsList.profilePic = dictionary2["profile_picture"].ToString();
						}
						if (dictionary2.ContainsKey("social"))
						{
							// If "social" is not an object, the cast yields null and the social
							// data is skipped. Only the "facebook" sub-entry is read. Clearing
							// first means each friend holds at most one social entry.
							Dictionary<string, object> dictionary3 = dictionary2["social"] as Dictionary<string, object>;
							if (dictionary3 != null && dictionary3.ContainsKey("facebook"))
							{
								Dictionary<string, object> dictionary4 = dictionary3["facebook"] as Dictionary<string, object>;
								friendsList.social.Clear();
								SocialFriendsList socialFriendsList = new SocialFriendsList();
								socialFriendsList.type = "facebook";
								if (dictionary4.ContainsKey("facebook_id"))
								{
									socialFriendsList.id = dictionary4["facebook_id"].ToString();
								}
								if (dictionary4.ContainsKey("facebook_username"))
								{
									socialFriendsList.username = dictionary4["facebook_username"].ToString();
								}
								if (dictionary4.ContainsKey("facebook_first_name"))
								{
									socialFriendsList.fname = dictionary4["facebook_first_name"].ToString();
								}
								if (dictionary4.ContainsKey("facebook_last_name"))
								{
									socialFriendsList.lname = dictionary4["facebook_last_name"].ToString();
								}
								if (dictionary4.ContainsKey("facebook_email"))
								{
									socialFriendsList.email = dictionary4["facebook_email"].ToString();
								}
								if (dictionary4.ContainsKey("facebook_profile_image_url"))
								{
									socialFriendsList.imageUrl = dictionary4["facebook_profile_image_url"].ToString();
								}
								friendsList.social.Add(socialFriendsList);
							}
						}
						// The friend is added whether or not social data was found, so the list
						// order follows the reply's order.
						Singleton<SocialFeats>.Instance.friendsList.Add(friendsList);
					}
					callback?.Invoke();
				}
			}
			else
			{
				ErrorPopup(obj.ToString(), failedCallback);
			}
		}, TimedCallback);
	}

	/// <summary>
	/// An id of 1 selects the rounds standings and 2 selects the season standings. The same id
	/// later chooses which SocialFeats object is rebuilt and which reply field fills points.
	/// </summary>
	public void GetNewsFeed(int id, Action callback = null, Action failedCallback = null)
	{
		string text = string.Empty;
		if (id == 1)
		{
			text = "NewsRounds";
		}
		if (id == 2)
		{
			text = "NewsSeason";
		}
		WwwHandler.GetRequest<string>(endpointSettings.GetUrl(text), delegate(object obj, bool isError)
		{
			Dictionary<string, object> dictionary = WwwHandler.ConvertJsonToDict(obj);
			if (!isError)
			{
				if (dictionary.ContainsKey("error"))
				{
					ErrorPopup(dictionary["error"].ToString(), failedCallback);
				}
				else
				{
					// The reply is an array of groups, and each group is an array of standing
					// rows.
					List<object> list = WwwHandler.ConvertJsonToList(obj);
					// The standings object is replaced before rows are read. If a row then throws,
					// it stays empty or partly filled.
					if (id == 1)
					{
						Singleton<SocialFeats>.Instance.standingRounds = new CategorizedStandings();
					}
					if (id == 2)
					{
						Singleton<SocialFeats>.Instance.standingSeasons = new CategorizedStandings();
					}
					// These collect rows for the "ixralia", second and third tab values, which are
					// stored as ixralia, ixralia2 and ixralia3.
					List<NewsTemplate> list2 = new List<NewsTemplate>();
					List<NewsTemplate> list3 = new List<NewsTemplate>();
					List<NewsTemplate> list4 = new List<NewsTemplate>();
					// Each outer entry is a group of standings. The three tab lists are never
					// reset between groups, so they grow across all of them. For example, groups
					// with 3 and 2 "ixralia" rows end with 5 rows in ixralia. The copies made after
					// the last group are the ones that remain.
					for (int i = 0; i < list.Count; i++)
					{
						List<object> list5 = list[i] as List<object>;
						for (int j = 0; j < list5.Count; j++)
						{
							Dictionary<string, object> dictionary2 = list5[j] as Dictionary<string, object>;
							// Every row must have "bike_rider", "rank" and "tab", plus "points"
							// for id 2 or "time_gap" for id 1. The rider needs "name", "team",
							// "number", "country" and "abbr". These are direct indexers, so any
							// missing key throws before callback runs.
							Dictionary<string, object> dictionary3 = dictionary2["bike_rider"] as Dictionary<string, object>;
							NewsTemplate newsTemplate = new NewsTemplate();
							newsTemplate.name = dictionary3["name"].ToString();
							newsTemplate.rank = int.Parse(dictionary2["rank"].ToString());
							newsTemplate.team = dictionary3["team"].ToString();
							newsTemplate.number = int.Parse(dictionary3["number"].ToString());
							newsTemplate.country = dictionary3["country"].ToString();
							// points carries two kinds of text: season points for id 2 and the
							// time gap for id 1.
							if (id == 2)
							{
								newsTemplate.points = dictionary2["points"].ToString();
							}
							if (id == 1)
							{
								newsTemplate.points = dictionary2["time_gap"].ToString();
							}
							newsTemplate.abbreviation = dictionary3["abbr"].ToString();
							// Tabs are lowercased before matching, so "Moto2" matches "moto2".
							// Rows with any other tab value are silently dropped.
							switch (dictionary2["tab"].ToString().ToLower())
							{
							case "ixralia":
								list2.Add(newsTemplate);
								break;
							case "moto2":
								list3.Add(newsTemplate);
								break;
							case "moto3":
								list4.Add(newsTemplate);
								break;
							}
						}
						// The stored lists are copies, so list2 to list4 can keep growing without
						// changing lists that were already assigned. An empty reply leaves the
						// fresh CategorizedStandings as it was constructed.
						if (id == 1)
						{
							Singleton<SocialFeats>.Instance.standingRounds.ixralia = new List<NewsTemplate>(list2);
							Singleton<SocialFeats>.Instance.standingRounds.ixralia2 = new List<NewsTemplate>(list3);
							Singleton<SocialFeats>.Instance.standingRounds.ixralia3 = new List<NewsTemplate>(list4);
						}
						if (id == 2)
						{
							Singleton<SocialFeats>.Instance.standingSeasons.ixralia = new List<NewsTemplate>(list2);
							Singleton<SocialFeats>.Instance.standingSeasons.ixralia2 = new List<NewsTemplate>(list3);
							Singleton<SocialFeats>.Instance.standingSeasons.ixralia3 = new List<NewsTemplate>(list4);
						}
					}
					callback?.Invoke();
				}
			}
			else
			{
				ErrorPopup(obj.ToString(), failedCallback);
			}
		}, TimedCallback);
	}

	/// <summary>
	/// The friend id goes in "friend_user_id". Only the server is told. The local friendsList
	/// entry's isFavorite is not changed here.
	/// </summary>
	public void ToggleFriends(int fId, Action callback = null, Action failedCallback = null)
	{
		EditEndpointFieldValue("FavoriteFriendToggle", "friend_user_id", fId);
		WwwHandler.PostRequest<string>(endpointSettings.GetUrl("FavoriteFriendToggle"), endpointSettings.GetPostFields("FavoriteFriendToggle"), delegate(object obj, bool isError)
		{
			Dictionary<string, object> input = WwwHandler.ConvertJsonToDict(obj);
			if (!isError)
			{
				if (input.ContainsKey("error"))
				{
					ErrorPopup(input["error"].ToString(), failedCallback);
				}
				else
				{
					callback?.Invoke();
				}
			}
			else
			{
				ErrorPopup(obj.ToString(), failedCallback);
			}
		}, TimedCallback);
	}

	/// <summary>
	/// The friend id goes in "friend_user_id" for the remove endpoint. SocialFeats.friendsList is
	/// not edited here.
	/// </summary>
	public void DeleteUserFriends(int fId, Action callback = null, Action failedCallback = null)
	{
		EditEndpointFieldValue("RemoveFriend", "friend_user_id", fId);
		WwwHandler.PostRequest<string>(endpointSettings.GetUrl("RemoveFriend"), endpointSettings.GetPostFields("RemoveFriend"), delegate(object obj, bool isError)
		{
			Dictionary<string, object> input = WwwHandler.ConvertJsonToDict(obj);
			if (!isError)
			{
				if (input.ContainsKey("error"))
				{
					ErrorPopup(input["error"].ToString(), callback);
				}
				else
				{
					callback?.Invoke();
				}
			}
			else
			{
				ErrorPopup(obj.ToString(), failedCallback);
			}
		}, TimedCallback);
	}

	/// <summary>
	/// The whole reply is handed to the PlayerInfo constructor. TournamentFriendInfo writes the
	/// same RankedFriendInfo field, so whichever reply arrives last wins.
	/// </summary>
	public void FriendInfo(int id, Action callback = null, Action failedCallback = null)
	{
		EditEndpointFieldValue("FriendInfo", "friend_user_id", id);
		WwwHandler.PostRequest<string>(endpointSettings.GetUrl("FriendInfo"), endpointSettings.GetPostFields("FriendInfo"), delegate(object obj, bool isError)
		{
			Dictionary<string, object> dictionary = WwwHandler.ConvertJsonToDict(obj);
			if (!isError)
			{
				if (dictionary.ContainsKey("error"))
				{
					ErrorPopup(dictionary["error"].ToString(), failedCallback);
				}
				else
				{
					Singleton<SocialFeats>.Instance.RankedFriendInfo = new PlayerInfo(dictionary);
					callback?.Invoke();
				}
			}
			else
			{
				ErrorPopup(obj.ToString(), failedCallback);
			}
		}, TimedCallback);
	}

	public void TournamentFriendInfo(int id, Action callback = null, Action failedCallback = null)
	{
		EditEndpointFieldValue("TournamentFriendInfo", "friend_user_id", id);
		// The tournament id is read when the call is made, so Game.TournamentReference must be set
		// before calling.
		EditEndpointFieldValue("TournamentFriendInfo", "tournament_id", Singleton<Game>.Instance.TournamentReference.Id);
		WwwHandler.PostRequest<string>(endpointSettings.GetUrl("TournamentFriendInfo"), endpointSettings.GetPostFields("TournamentFriendInfo"), delegate(object obj, bool isError)
		{
			Dictionary<string, object> dictionary = WwwHandler.ConvertJsonToDict(obj);
			if (!isError)
			{
				if (dictionary.ContainsKey("error"))
				{
					ErrorPopup(dictionary["error"].ToString(), failedCallback);
				}
				else
				{
					Singleton<SocialFeats>.Instance.RankedFriendInfo = new PlayerInfo(dictionary);
					callback?.Invoke();
				}
			}
			else
			{
				ErrorPopup(obj.ToString(), failedCallback);
			}
		}, TimedCallback);
	}

	/// <summary>
	/// This is a POST and rebuilds SocialFeats.challengeFriendsList. Unlike FriendsList, the name
	/// comes from "username", "is_favorite" is not read, and an "error" reply goes to ErrorPopup.
	/// </summary>
	public void ChallengeFriendsList(Action callback = null, Action failedCallback = null)
	{
		WwwHandler.PostRequest<string>(endpointSettings.GetUrl("ChallengeFriendList"), endpointSettings.GetPostFields("ChallengeFriendList"), delegate(object obj, bool isError)
		{
			Dictionary<string, object> dictionary = WwwHandler.ConvertJsonToDict(obj);
			if (!isError)
			{
				if (dictionary.ContainsKey("error"))
				{
					ErrorPopup(dictionary["error"].ToString(), failedCallback);
				}
				else
				{
					List<object> list = WwwHandler.ConvertJsonToList(obj);
					Singleton<SocialFeats>.Instance.challengeFriendsList = new List<MenuFriendsList>();
					Singleton<SocialFeats>.Instance.challengeFriendsList.Clear();
					for (int i = 0; i < list.Count; i++)
					{
						// An element that is not a JSON object becomes null here, and the
						// ContainsKey call that follows throws.
						Dictionary<string, object> dictionary2 = list[i] as Dictionary<string, object>;
						MenuFriendsList challengeFriendsList = new MenuFriendsList();
						if (dictionary2.ContainsKey("id"))
						{
							challengeFriendsList.id = int.Parse(dictionary2["id"].ToString());
						}
						if (dictionary2.ContainsKey("username"))
						{
							challengeFriendsList.name = dictionary2["username"].ToString();
						}
						if (dictionary2.ContainsKey("level"))
						{
							challengeFriendsList.level = int.Parse(dictionary2["level"].ToString());
						}
						if (dictionary2.ContainsKey("recent_activity"))
						{
							challengeFriendsList.recentActivity = dictionary2["recent_activity"].ToString();
						}
						if (dictionary2.ContainsKey("profile_picture"))
						{
							challengeFriendsList.profilePic = dictionary2["profile_picture"].ToString();
						}
						if (dictionary2.ContainsKey("social"))
						{
							// A "social" value that is not an object is skipped. Only the
							// "facebook" sub-entry is read, and clearing first leaves at most one
							// social entry per friend.
							Dictionary<string, object> dictionary3 = dictionary2["social"] as Dictionary<string, object>;
							if (dictionary3 != null && dictionary3.ContainsKey("facebook"))
							{
								Dictionary<string, object> dictionary4 = dictionary3["facebook"] as Dictionary<string, object>;
								challengeFriendsList.social.Clear();
								SocialFriendsList socialFriendsList = new SocialFriendsList();
								socialFriendsList.type = "facebook";
								if (dictionary4.ContainsKey("facebook_id"))
								{
									socialFriendsList.id = dictionary4["facebook_id"].ToString();
								}
								if (dictionary4.ContainsKey("facebook_username"))
								{
									socialFriendsList.username = dictionary4["facebook_username"].ToString();
								}
								if (dictionary4.ContainsKey("facebook_first_name"))
								{
									socialFriendsList.fname = dictionary4["facebook_first_name"].ToString();
								}
								if (dictionary4.ContainsKey("facebook_last_name"))
								{
									socialFriendsList.lname = dictionary4["facebook_last_name"].ToString();
								}
								if (dictionary4.ContainsKey("facebook_email"))
								{
									socialFriendsList.email = dictionary4["facebook_email"].ToString();
								}
								if (dictionary4.ContainsKey("facebook_profile_image_url"))
								{
									socialFriendsList.imageUrl = dictionary4["facebook_profile_image_url"].ToString();
								}
								challengeFriendsList.social.Add(socialFriendsList);
							}
						}
						Singleton<SocialFeats>.Instance.challengeFriendsList.Add(challengeFriendsList);
					}
					// The callback runs only after every element has been added. A parse exception
					// skips it and leaves a partial list.
					callback?.Invoke();
				}
			}
			else
			{
				ErrorPopup(obj.ToString(), failedCallback);
			}
		}, TimedCallback);
	}
}
