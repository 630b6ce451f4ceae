/// <summary>
/// A row of a TournamentObject's leaderboard: the player, their score and rank, and the bike they
/// raced with (image and upgrade levels as "current" of "total").
/// </summary>
public class TournamentLeaderboardEntry2
{
	public int UserId;
	public string UserName;
	public ulong Score;
	public int Rank;
	public string ProfilePic;
	public string BikeImage;
	public string BikeStatsCurrent;
	public string BikeStatsTotal;
}
