/// <summary>
/// A tournament's winningCondition. Conditions 1 to 4 are ranked by score and have no name in the
/// code; 5 is the lottery.
/// </summary>
public enum TournamentType
{
	Lottery = 5
}
