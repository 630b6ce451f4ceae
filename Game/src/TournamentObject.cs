using System;
using TimeStamper;

/// <summary>
/// A tournament of the newer tournament screens (LoadTournaments): its circuit, the time left, the
/// three prizes and the entry fee with their currencies ("Coins", "Diamonds"), whether the player
/// has entered (On_race), and its leaderboard once loaded.
/// </summary>
public class TournamentObject
{
	public int Id;
	public string Name;
	public int Circuit_id;
	public string Circuit_name;
	public string Time_left;
	public bool On_race;
	public DateTime startDate;
	public DateTime endDate;

	public int Amount_1st;
	public int Amount_2nd;
	public int Amount_3rd;
	public string Currency_1st;
	public string Currency_2nd;
	public string Currency_3rd;
	public int Competitors;
	public int Entry_fee;
	public string Currency_entry_fee;

	public TournamentLeaderboardEntry2[] leaderboard;

	/// <summary>
	/// Time left as the countdown labels show it.
	/// </summary>
	public string ConvertTime(float seconds, typeOfTimer type)
	{
		return FunUtility.ConvertTime(seconds, type);
	}
}
