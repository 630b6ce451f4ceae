/*
 * Serializable data rows for inbox messages, news standings, invitable friends, division
 * leaderboard entries, race rankings and menu friends. Constructors that take a dictionary read
 * required keys by indexer, which throws when a key is missing, and fall back to defaults for keys
 * checked with ContainsKey or TryGetValue. A RankList can be built from a server dictionary or a
 * TournamentLeaderboardEntry, or refreshed from a PlayerInfo. All three paths look up the bike in
 * BikeTables.itemList by bikeId to fill the rider and bike images and to sum the upgrade levels
 * against the bike's maximums.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class MessageList {
    public int id;
    public int typeId;
    public int userId;
    public string subject;
    public string message;
    public string username;
    public string senderImageUrl;
    public string elapseTime;
    public bool isRead;
    public string state;
    public InboxMessageType messageTypeId;
    /// <summary>
    /// Initialized so the list is never null after construction, even when nothing is added.
    /// </summary>
    public List<SocialFriendsList> social = new List<SocialFriendsList>();
}

[Serializable]
public class NewsTemplate {

	public string name;
	public int rank;
	public string team;
	public int number;
	public string country;
	public string points;
	public string abbreviation;

}

[Serializable]
public class InvitableFriends
{
	public string name;
	public string id;
	public string picture;
	public InvitableFriends()
	{
	}
	/// <summary>
	/// Expects a nested shape: {"name":"A","id":"9","picture":{"data":{"url":"u"}}} gives picture
	/// "u". If "picture" or "data" is not a dictionary, the as-cast yields null and the next lookup
	/// throws.
	/// </summary>
	public InvitableFriends(Dictionary<string, object> dict)
	{
		var picDict = dict["picture"] as Dictionary<string, object>;
		var dataDict = picDict["data"] as Dictionary<string, object>;
		name = dict["name"].ToString();
		id = dict["id"].ToString();
		picture = dataDict["url"].ToString();
	}
}

[Serializable]
public class DivisionListEntry  {
    public int userId;
    public int division;
    public ulong globalScore;
    public int rank;
    public string userFirstName;
    public string userLastName;
    public string userName;
    public string profilePicture;
    /// <summary>
    /// Defaults to empty because the dictionary constructor does not set it.
    /// </summary>
    public string bikeImage = string.Empty;
    public DivisionListEntry() {
    }
    /// <summary>
    /// Fills only userId, division, globalScore, userName and profilePicture; rank and the first
    /// and last names keep their defaults. Convert.ToString turns a null userName into an empty
    /// string, while profilePicture uses ToString and needs a non-null value.
    /// </summary>
    public DivisionListEntry(Dictionary<string, object> dict) {
        userId = System.Convert.ToInt32(dict["userId"]);
        division = System.Convert.ToInt32(dict["division"]);
        globalScore = System.Convert.ToUInt64(dict["globalScore"]);
        userName = System.Convert.ToString(dict["userName"]);
        profilePicture = dict["profilePicture"].ToString();
    }
}

[Serializable]
public class RankList {
	public int userId;
	public int userLevel;
	public ulong userXp;
	public int userBikeId;
	public int bikeId;
	public string name;
	public int rank;
	public int score;
	public string profilePic;
	public string bikeImage;
	public string riderImage;
	public string riderName;
	public int speed;
	public int acceleration;
	public int handling;
	public int personalTrainer;
	public int generalManager;
	public int headMechanic;
	public int publicist;
	public int upgradesCount;
	public int upgradesTotal;
	public int challenge;
	public int gold;
	public int silver;
	public int bronze;

	public RankList() {
	}

	public RankList (Dictionary<string,object> dict) {

		// The keys id, bikeId and userId are required; the other keys are optional.
		userBikeId = System.Convert.ToInt32(dict["id"]);
		bikeId = System.Convert.ToInt32(dict["bikeId"]);
		userId = System.Convert.ToInt32 (dict["userId"]);

		if (dict.ContainsKey ("userName"))
			name = dict["userName"].ToString ();
		// Both spellings are accepted; when both are present, "username" is read last and wins.
		if (dict.ContainsKey ("username"))
			name = dict["username"].ToString ();

		object obj;
		if (dict.TryGetValue ("userProfilePicture", out obj)) {
			profilePic = dict["userProfilePicture"].ToString ();
		}

		if (dict.TryGetValue ("level", out obj)) {
			userLevel = Convert.ToInt32(dict["level"]);
		}
		else {
			// The level defaults to 1 when absent, while xp, score and the trophy counts default
			// to 0.
			userLevel = 1;
		}

		userXp = dict.ContainsKey ("xp") ? Convert.ToUInt64 (dict["xp"]) : 0;

		if (dict.TryGetValue("score", out obj)) {
			score = Convert.ToInt32 (dict["score"]);
		}

		challenge = dict.ContainsKey("trophy_count_challenge") ? Convert.ToInt32(dict["trophy_count_challenge"]): 0;
		gold = dict.ContainsKey("trophy_count_gold") ? Convert.ToInt32(dict["trophy_count_gold"]) : 0;
		silver = dict.ContainsKey("trophy_count_silver") ? Convert.ToInt32(dict["trophy_count_silver"]) : 0;
		bronze = dict.ContainsKey("trophy_count_bronze") ? Convert.ToInt32(dict["trophy_count_bronze"]) : 0;

		// The bike's fields are read directly, so bikeId must match an entry in
		// BikeTables.itemList.
		BikeInfoTable bike = BikeTables.itemList.Find(o => o.id == bikeId);
		riderName = bike.last_name;
		bikeImage = bike.image_url;
		riderImage = bike.rider_image_url;

		speed = dict.ContainsKey("speed") ? Convert.ToInt32(dict["speed"]):0;
		acceleration = dict.ContainsKey("acceleration") ? Convert.ToInt32(dict["acceleration"]) : 0;
		handling = dict.ContainsKey("handling") ? Convert.ToInt32(dict["handling"]) : 0;
		personalTrainer = dict.ContainsKey("personalTrainer") ? Convert.ToInt32(dict["personalTrainer"]) : 0;
		generalManager = dict.ContainsKey("generalManager") ? Convert.ToInt32(dict["generalManager"]) : 0;
		headMechanic = dict.ContainsKey("headMechanic") ? Convert.ToInt32(dict["headMechanic"]) : 0;
		publicist = dict.ContainsKey("publicist") ? Convert.ToInt32(dict["publicist"]) : 0;
		// Example: speed 2, acceleration 3 and the other levels 0 give upgradesCount 5; if each of
		// the seven maximums is 5, upgradesTotal is 35, so the display shows 5 of 35.
		upgradesCount = speed + acceleration + handling + personalTrainer + generalManager + headMechanic + publicist;
		upgradesTotal = bike.speed_max + bike.acceleration_max + bike.handling_max + bike.personal_trainer_max + bike.general_manager_max + bike.head_mechanic_max + bike.publicist_max;

	}

	/// <summary>
	/// userBikeId is not set here and stays 0.
	/// </summary>
	public RankList(TournamentLeaderboardEntry tle)
    {
		bikeId = tle.bikeId;
		userId = tle.userId;
		name = tle.username;
		profilePic = tle.profilePicture.ToString();
		// A score outside the int range makes Convert throw OverflowException.
		score = Convert.ToInt32(tle.score);
		userLevel = tle.userLevel;
		userXp = tle.userXp;
		BikeInfoTable bike = BikeTables.itemList.Find(o => o.id == bikeId);
		riderName = bike.last_name;
		bikeImage = bike.image_url;
		riderImage = bike.rider_image_url;
		speed = tle.speed;
		acceleration = tle.acceleration;
		handling = tle.handling;
		personalTrainer = tle.personalTrainer;
		generalManager = tle.generalManager;
		headMechanic = tle.headMechanic;
		publicist = tle.publicist;
		challenge = tle.challenge;
		gold = tle.gold;
		silver = tle.silver;
		bronze = tle.bronze;
		upgradesCount = speed + acceleration + handling + personalTrainer + generalManager + headMechanic + publicist;
		upgradesTotal = bike.speed_max + bike.acceleration_max + bike.handling_max + bike.personal_trainer_max + bike.general_manager_max + bike.head_mechanic_max + bike.publicist_max;
	}

	/// <summary>
	/// Refreshes this row in place from the player's equipped bike and the given score. The trophy
	/// counts are not touched and keep their previous values.
	/// </summary>
	public void UpdateRankList(PlayerInfo playerInfo, int score){
		userBikeId = playerInfo.equippedBike.UserBikeId;
		bikeId = playerInfo.equippedBike.ID;
		userId = playerInfo.id;
		userLevel = playerInfo.level;
		userXp = playerInfo.xp;
		this.score = score;
		name = playerInfo.username;
		// profilePic must be non-null, because ToString is called on it.
		profilePic = playerInfo.profilePic.ToString ();

		BikeInfoTable bike = BikeTables.itemList.Find(o => o.id == bikeId);
		riderName = bike.last_name;
		bikeImage = bike.image_url;
		riderImage = bike.rider_image_url;
		speed = playerInfo.equippedBike.Braking;
		acceleration = playerInfo.equippedBike.Acceleration;
		handling = playerInfo.equippedBike.Handling;
		personalTrainer = playerInfo.equippedBike.PersonalTrainer;
		generalManager = playerInfo.equippedBike.GeneralManager;
		headMechanic = playerInfo.equippedBike.HeadMechanic;
		publicist = playerInfo.equippedBike.Publicist;
		upgradesCount = speed + acceleration + handling + personalTrainer + generalManager + headMechanic + publicist;
		upgradesTotal = bike.speed_max + bike.acceleration_max + bike.handling_max + bike.personal_trainer_max + bike.general_manager_max + bike.head_mechanic_max + bike.publicist_max;
	}
}

[Serializable]
public class MenuFriendsList {
	public string name;
	public int id;
	public bool isFavorite;
    public int level;
    public string recentActivity;
    public string profilePic;
    public List<SocialFriendsList> social = new List<SocialFriendsList>();
}

[Serializable]
public class SocialFriendsList
{
    public string type;
    public string id;
    public string username;
    public string fname;
    public string lname;
    public string email;
    public string imageUrl;
}

[Serializable]
public class CategorizedStandings
{
    /// <summary>
    /// Each of the three lists starts empty rather than null.
    /// </summary>
    public List<NewsTemplate> ixralia = new List<NewsTemplate>();
    public List<NewsTemplate> ixralia2 = new List<NewsTemplate>();
    public List<NewsTemplate> ixralia3 = new List<NewsTemplate>();
}
