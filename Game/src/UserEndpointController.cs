using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Client calls for the player's account: anonymous sign-in, startup data, profile, level, race
/// tickets, trophies and fees. A reply with an "error" key, or a failed request, runs
/// failedCallback and changes nothing.
/// </summary>
public class UserEndpointController : IxraLiaEndpointController
{
	private void Awake()
	{
		// CreateAnonymous signs in with the guid, so it is written as soon as Player gets one.
		Player.OnUpdateGUID += delegate(string guid)
		{
			EditEndpointFieldValue("CreateAnonymous", "guid", guid);
		};
		// Every endpoint here that sends access_token is listed, so each picks up a new token.
		Player.OnUpdateAccessToken += delegate(string accessToken)
		{
			EditEndpointFieldValue("UserSecret", "access_token", accessToken);
			EditEndpointFieldValue("LuckyPickFee", "access_token", accessToken);
			EditEndpointFieldValue("ConsumeRaceTickets", "access_token", accessToken);
			EditEndpointFieldValue("UserTrophies", "access_token", accessToken);
			EditEndpointFieldValue("UserProfile", "access_token", accessToken);
			EditEndpointFieldValue("UserLevel", "access_token", accessToken);
			EditEndpointFieldValue("Startup", "access_token", accessToken);
			EditEndpointFieldValue("RaceTicketInfo", "access_token", accessToken);
			EditEndpointFieldValue("RaceTicketUpdate", "access_token", accessToken);
			EditEndpointFieldValue("UserLevelUpdate", "access_token", accessToken);
			EditEndpointFieldValue("SetLanguage", "access_token", accessToken);
		};
	}

	/// <summary>
	/// Signs in with the stored guid; the reply's access_token is handed to Player, which passes
	/// it to every endpoint.
	/// </summary>
	public void CreateAnonymous(Action callback = null, Action failedCallback = null)
	{
		Post("CreateAnonymous", false, delegate(Dictionary<string, object> dict)
		{
			Singleton<Player>.Instance.AccessToken = dict["access_token"].ToString();
		}, callback, failedCallback);
	}

	/// <summary>
	/// Loads the startup data: "user" (required), and "config", "race_tickets", "user_bikes" and
	/// "nonce" when present.
	/// </summary>
	public void LoadStartup(Action callback = null, Action failedCallback = null)
	{
		Post("Startup", false, delegate(Dictionary<string, object> dict)
		{
			Player player = Singleton<Player>.Instance;
			if (player.UserInfo == null) player.UserInfo = new PlayerInfo();
			player.PopulateUserInfoAtLoad(dict["user"] as Dictionary<string, object>);

			if (dict.ContainsKey("config"))
				Singleton<Game>.Instance.PopulateConfigAtLoad(dict["config"] as Dictionary<string, object>);
			if (dict.ContainsKey("race_tickets"))
				PopulateRaceTickets(dict["race_tickets"] as Dictionary<string, object>);
			if (dict.ContainsKey("user_bikes"))
				BikeEndpointController.PopulateOwnedBikes(WwwHandler.ConvertJsonToList(dict["user_bikes"]));
			if (dict.ContainsKey("nonce"))
				player.Nonce = dict["nonce"].ToString();
		}, callback, failedCallback);
	}

	/// <summary>
	/// Reads "secret", the code friends use to invite the player.
	/// </summary>
	public void UserSecret(Action callback = null, Action failedCallback = null)
	{
		Post("UserSecret", false, delegate(Dictionary<string, object> dict)
		{
			Singleton<Player>.Instance.Secret = dict["secret"].ToString();
		}, callback, failedCallback);
	}

	public void LuckyPickFeeCoins(int currencyType, int amount, Action callback = null, Action failedCallback = null)
	{
		LuckyPickFee(currencyType, amount, callback, failedCallback);
	}

	public void LuckyPickFeeDiamonds(int currencyType, int amount, Action callback = null, Action failedCallback = null)
	{
		LuckyPickFee(currencyType, amount, callback, failedCallback);
	}

	/// <summary>
	/// The fee is charged by the server; the reply's "currency_id" and "amount" are the new balance
	/// (1 coins, 2 diamonds).
	/// </summary>
	private void LuckyPickFee(int currencyType, int amount, Action callback, Action failedCallback)
	{
		EditEndpointFieldValue("LuckyPickFee", "currency_id", currencyType);
		EditEndpointFieldValue("LuckyPickFee", "amount", amount);
		Post("LuckyPickFee", false, SetBalance, callback, failedCallback);
	}

	/// <summary>
	/// Sets a balance from the reply's "currency_id" (1 coins, 2 diamonds, 4 race tickets) and
	/// "amount" (the new total).
	/// </summary>
	public static void SetBalance(Dictionary<string, object> dict)
	{
		if (!dict.ContainsKey("currency_id") || !dict.ContainsKey("amount")) return;
		int amount = Convert.ToInt32(dict["amount"]);
		switch (Convert.ToInt32(dict["currency_id"]))
		{
		case 1:
			Singleton<Player>.Instance.PlayerCoins = amount;
			break;
		case 2:
			Singleton<Player>.Instance.PlayerDiamond = amount;
			break;
		case 4:
			Singleton<Player>.Instance.PlayerRaceTickets = amount;
			break;
		}
	}

	/// <summary>
	/// The reply is the race ticket state after the tickets are spent.
	/// </summary>
	public void ConsumeUserRaceTickets(int amount, Action callback = null, Action failedCallback = null)
	{
		EditEndpointFieldValue("ConsumeRaceTickets", "amount", amount);
		Post("ConsumeRaceTickets", false, PopulateRaceTickets, callback, failedCallback);
	}

	public void RaceTicketGetInfo(Action callback = null, Action failedCallback = null)
	{
		Post("RaceTicketInfo", false, PopulateRaceTickets, callback, failedCallback);
	}

	/// <summary>
	/// Sends the new ticket count; operation 0 when tickets were spent, 1 when they refilled. The
	/// reply to spent tickets is not applied: the game takes the ticket off itself (Game.ProceedRace).
	/// </summary>
	public void RaceTicketUpdateInfo(int raceTickets, int operation, Action callback = null, Action failedCallback = null)
	{
		EditEndpointFieldValue("RaceTicketUpdate", "race_tickets", raceTickets);
		EditEndpointFieldValue("RaceTicketUpdate", "operation", operation);
		Post("RaceTicketUpdate", false, (operation == 0) ? null : (Action<Dictionary<string, object>>)PopulateRaceTickets, callback, failedCallback);
	}

	private void PopulateRaceTickets(Dictionary<string, object> dict)
	{
		if (Singleton<Player>.Instance.raceTicketTimerValues == null)
			Singleton<Player>.Instance.raceTicketTimerValues = new RaceTicketTimer();
		Singleton<Player>.Instance.PopulateRaceTicketInfo(dict);
	}

	/// <summary>
	/// Reads "trophy_count_challenge", "trophy_count_gold", "trophy_count_silver" and
	/// "trophy_count_bronze".
	/// </summary>
	public void GetPlayerTrophies(Action callback = null, Action failedCallback = null)
	{
		Post("UserTrophies", false, delegate(Dictionary<string, object> dict)
		{
			Trophies trophies = new Trophies();
			trophies.challenge = Convert.ToInt32(dict["trophy_count_challenge"]);
			trophies.gold = Convert.ToInt32(dict["trophy_count_gold"]);
			trophies.silver = Convert.ToInt32(dict["trophy_count_silver"]);
			trophies.bronze = Convert.ToInt32(dict["trophy_count_bronze"]);
			Singleton<Player>.Instance.PlayerTrophies = trophies;
		}, callback, failedCallback);
	}

	/// <summary>
	/// The reply is the same user object as the startup "user".
	/// </summary>
	public void UserProfile(Action callback = null, Action failedCallback = null)
	{
		Post("UserProfile", false, delegate(Dictionary<string, object> dict)
		{
			Singleton<Player>.Instance.PopulateUserInfo(dict);
		}, callback, failedCallback);
	}

	/// <summary>
	/// Reads "xpPoints" and "level"; the next level's xp is worked out again from the level.
	/// </summary>
	public void GetUserLevel(Action callback = null, Action failedCallback = null)
	{
		Post("UserLevel", false, PopulateLevel, callback, failedCallback);
	}

	public void SendUserLevel(ulong xppoints, int level, Action callback = null, Action failedCallback = null)
	{
		EditEndpointFieldValue("UserLevelUpdate", "xp_points", xppoints);
		EditEndpointFieldValue("UserLevelUpdate", "level", level);
		Post("UserLevelUpdate", false, PopulateLevel, callback, failedCallback);
	}

	private void PopulateLevel(Dictionary<string, object> dict)
	{
		Player player = Singleton<Player>.Instance;
		player.UserXp = Convert.ToUInt64(dict["xpPoints"]);
		player.UserLevel = Math.Max(1, Convert.ToInt32(dict["level"]));
		player.UserNextXp = Singleton<Game>.Instance.CalculatePrevNextXp(player.UserLevel, false);
	}

	public void SetLanguage(Action callback = null, Action failedCallback = null)
	{
		EditEndpointFieldValue("SetLanguage", "language_id", Singleton<Game>.Instance.LanguageID);
		Post("SetLanguage", false, null, callback, failedCallback);
	}
}
