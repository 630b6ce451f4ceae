/// <summary>
/// Reply of joining a tournament: the currency the fee was paid in ("Coins" or "Diamonds") and the
/// player's new balance of it.
/// </summary>
public class TournamentJoinResult
{
	public string Currency;
	public int Amount;
}
