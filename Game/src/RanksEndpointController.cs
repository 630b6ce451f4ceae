using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Client calls for the division leaderboards and score cards. A reply with an "error" key or a
/// failed request runs failedCallback; buying the score card shows the error popup first.
/// </summary>
public class RanksEndpointController : IxraLiaEndpointController
{
	private void Awake()
	{
		// Every endpoint here that sends access_token is listed, so each picks up a new token.
		Player.OnUpdateAccessToken += delegate(string accessToken)
		{
			EditEndpointFieldValue("ScoreCardUnlock", "access_token", accessToken);
			EditEndpointFieldValue("ScoreCard", "access_token", accessToken);
			EditEndpointFieldValue("LeaderboardDivision", "access_token", accessToken);
			EditEndpointFieldValue("LeaderboardPlayer", "access_token", accessToken);
		};
	}

	/// <summary>
	/// Buys the score card; reads the new balance ("currency_id", "amount") and marks it unlocked.
	/// </summary>
	public void RanksPurchaseScoreCardUnlock(Action callback = null, Action failedCallback = null)
	{
		Post("ScoreCardUnlock", true, delegate(Dictionary<string, object> dict)
		{
			UserEndpointController.SetBalance(dict);
			Singleton<Game>.Instance.scoreCardUnlocked = 1;
		}, callback, failedCallback);
	}

	/// <summary>
	/// tableName is "default" (division), "fwc_season", or a tournament instance id. Reads
	/// "division" into a new SocialFeats.ScoreCardInfo, whose tableType is tableName; the player the
	/// card shows is SocialFeats.RankedFriendInfo, which gets the reply's level, XP and trophies (a
	/// division row carries none) and the bike of the card ("user_bike": userBikeId's, or the
	/// equipped one for 0) as its equipped bike; the caller fills in the rest.
	/// </summary>
	public void RanksScoreCard(int userId, int userBikeId, string tableName, Action callback = null, Action failedCallback = null)
	{
		EditEndpointFieldValue("ScoreCard", "user_id", userId);
		EditEndpointFieldValue("ScoreCard", "user_bike_id", userBikeId);
		EditEndpointFieldValue("ScoreCard", "table_name", tableName);
		Post("ScoreCard", false, delegate(Dictionary<string, object> dict)
		{
			ScoreCard card = new ScoreCard();
			card.tableType = tableName;
			card.division = Convert.ToInt32(dict["division"]);
			Singleton<SocialFeats>.Instance.ScoreCardInfo = card;
			PlayerInfo player = Singleton<SocialFeats>.Instance.RankedFriendInfo;
			player.level = Convert.ToInt32(dict["current_level"]);
			player.xp = Convert.ToUInt64(dict["xp"]);
			player.trophies.challenge = Convert.ToInt32(dict["trophy_count_challenge"]);
			player.trophies.gold = Convert.ToInt32(dict["trophy_count_gold"]);
			player.trophies.silver = Convert.ToInt32(dict["trophy_count_silver"]);
			player.trophies.bronze = Convert.ToInt32(dict["trophy_count_bronze"]);
			card.UpdateGeneralInfo(player);
			if (dict.ContainsKey("user_bike"))
				player.equippedBike = BikeEndpointController.ParseUserBike(dict["user_bike"] as Dictionary<string, object>);
		}, callback, failedCallback);
	}

	/// <summary>
	/// The reply's "leaderBoard" list goes to SocialFeats.PopulateDivisionRanks.
	/// </summary>
	public void RanksLeaderBoardDivision(int division, int number, int scoreLT, Action callback = null, Action failedCallback = null)
	{
		EditEndpointFieldValue("LeaderboardDivision", "division", division);
		EditEndpointFieldValue("LeaderboardDivision", "number", number);
		EditEndpointFieldValue("LeaderboardDivision", "score_lt", scoreLT);
		Post("LeaderboardDivision", false, PopulateDivision, callback, failedCallback);
	}

	/// <summary>
	/// The players around userId in their division: numberGE at or above and numberLT below.
	/// </summary>
	public void RanksLeaderBoardPlayer(int userId, int numberGE, int numberLT, Action callback = null, Action failedCallback = null)
	{
		EditEndpointFieldValue("LeaderboardPlayer", "user_id", userId);
		EditEndpointFieldValue("LeaderboardPlayer", "number_ge", numberGE);
		EditEndpointFieldValue("LeaderboardPlayer", "number_lt", numberLT);
		Post("LeaderboardPlayer", false, PopulateDivision, callback, failedCallback);
	}

	private void PopulateDivision(Dictionary<string, object> dict)
	{
		Singleton<SocialFeats>.Instance.PopulateDivisionRanks(dict);
	}
}
