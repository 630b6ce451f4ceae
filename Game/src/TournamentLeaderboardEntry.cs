using System;
using System.Collections.Generic;

/// <summary>
/// A row of a tournament leaderboard (TournamentLeaderboard reply, or the top player of a
/// tournament): the player, their score and rank, level and trophies, and the bike they raced with
/// (catalogue id and the seven stat levels). Keys as in the rank lists: "id", "userId",
/// "username", "profilePicture" / "profile_picture", "score", "rank", "bikeId", "level", "xp",
/// "trophy_count_challenge|gold|silver|bronze", "speed", "acceleration", "handling",
/// "personalTrainer", "generalManager", "headMechanic", "publicist". Missing keys leave 0 or empty
/// text.
/// </summary>
public class TournamentLeaderboardEntry
{
	public int id;
	public int userId;
	public string username = string.Empty;
	public string profilePicture = string.Empty;
	public string profile_picture = string.Empty;
	public ulong score;
	public int rank;
	public int userLevel;
	public ulong userXp;

	public int challenge;
	public int gold;
	public int silver;
	public int bronze;

	public int bikeId;
	public int speed;
	public int acceleration;
	public int handling;
	public int personalTrainer;
	public int generalManager;
	public int headMechanic;
	public int publicist;

	public TournamentLeaderboardEntry(Dictionary<string, object> dict)
	{
		id = Int(dict, "id");
		userId = Int(dict, "userId");
		if (dict.ContainsKey("username")) username = dict["username"].ToString();
		if (dict.ContainsKey("profilePicture")) profilePicture = dict["profilePicture"].ToString();
		if (dict.ContainsKey("profile_picture")) profile_picture = dict["profile_picture"].ToString();
		if (dict.ContainsKey("score")) score = Convert.ToUInt64(dict["score"]);
		rank = Int(dict, "rank");
		userLevel = Int(dict, "level");
		if (dict.ContainsKey("xp")) userXp = Convert.ToUInt64(dict["xp"]);

		challenge = Int(dict, "trophy_count_challenge");
		gold = Int(dict, "trophy_count_gold");
		silver = Int(dict, "trophy_count_silver");
		bronze = Int(dict, "trophy_count_bronze");

		bikeId = Int(dict, "bikeId");
		speed = Int(dict, "speed");
		acceleration = Int(dict, "acceleration");
		handling = Int(dict, "handling");
		personalTrainer = Int(dict, "personalTrainer");
		generalManager = Int(dict, "generalManager");
		headMechanic = Int(dict, "headMechanic");
		publicist = Int(dict, "publicist");
	}

	/// <summary>
	/// A copy, so ranks can be worked out on it without changing the row.
	/// </summary>
	public TournamentLeaderboardEntry(TournamentLeaderboardEntry other)
	{
		id = other.id;
		userId = other.userId;
		username = other.username;
		profilePicture = other.profilePicture;
		profile_picture = other.profile_picture;
		score = other.score;
		rank = other.rank;
		userLevel = other.userLevel;
		userXp = other.userXp;
		challenge = other.challenge;
		gold = other.gold;
		silver = other.silver;
		bronze = other.bronze;
		bikeId = other.bikeId;
		speed = other.speed;
		acceleration = other.acceleration;
		handling = other.handling;
		personalTrainer = other.personalTrainer;
		generalManager = other.generalManager;
		headMechanic = other.headMechanic;
		publicist = other.publicist;
	}

	private static int Int(Dictionary<string, object> dict, string key)
	{
		return dict.ContainsKey(key) ? Convert.ToInt32(dict[key]) : 0;
	}
}
