/// <summary>
/// What the score card popup shows: the player (UpdateGeneralInfo), the table it was read from
/// ("default" for the division table, or a tournament instance id), the division, and the title
/// and kind the opening screen sets.
/// </summary>
public class ScoreCard
{
	public enum ScoreCardType
	{
		Division,
		Tourny,
		FWCSeason,
		FWCRound
	}

	public ScoreCardType scoreCardType;
	public string tableType;
	public int division;
	public string title;
	public string titleDesc;
	/// <summary>
	/// Set when the player came from a division entry, which carries no XP or level.
	/// </summary>
	public bool needXP;
	public PlayerInfo generalInfo;

	public void UpdateGeneralInfo(PlayerInfo info)
	{
		generalInfo = info;
	}
}
